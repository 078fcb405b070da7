using UnityEngine;

// The MB run: a component of the ball's view that builds the run and feeds the ball its contacts, ground, steering, finish and rank.
public class MoveBallManage : MonoBehaviour
{
	const string BALL_PATH = "Prefabs/MoveBall/MoveBall";
	const string CAMERA_PATH = "Prefabs/MoveBall/MoveBallCamera";

	static MoveBallManage mInstance;
	public static MoveBallManage Instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = Instantiate(Resources.Load<GameObject>(BALL_PATH)).GetComponent<MoveBallManage>();
			}
			return mInstance;
		}
	}

	public MoveBallPlayer pMoveBallPlayer { get; private set; }

	float m_fLevelLength;
	float m_fMoveX = 0;
	bool m_bPassed = false;

	void Awake()
	{
		mInstance = this;
		pMoveBallPlayer = GetComponent<MoveBallPlayer>();
	}

	// The scene's content; the kept canvas still shows the last run's panels, so they go first.
	public void InitScene()
	{
		foreach (UIBoxBase box in UIManager.Instance.pCanvase.GetComponentsInChildren<UIBoxBase>())
		{
			box.Hide();
		}
		int levelID = MBPlayerData.Instance.pLevelID;
		SceneSectionManager.Instance.Init(levelID);
		SceneSectionManager.Instance.pRunner = transform;
		m_fLevelLength = SceneSectionManager.Instance.GetLevelLength();

		pMoveBallPlayer.InitSpeed(levelID);
		pMoveBallPlayer.SetIsStartRun(false);

		MoveBallCamera camera = Instantiate(Resources.Load<GameObject>(CAMERA_PATH)).GetComponent<MoveBallCamera>();
		camera.pTarget = transform;

		UIManager.Instance.CreateAndGetUIPage<MBStartPanel>().Show();
	}

	public void StartRun()
	{
		pMoveBallPlayer.SetIsStartRun(true);
		SceneSectionManager.Instance.SetActionStart(true);
	}

	void Update()
	{
		pMoveBallPlayer.SetGround(Physics.RaycastAll(transform.position, Vector3.down, 1, 1 << (int)Layers.RayGround).Length > 0);

		m_fMoveX = Mathf.Clamp(m_fMoveX + Input.GetAxis("Horizontal") * 10 * Time.deltaTime, -3, 3);
		pMoveBallPlayer.LRMove(m_fMoveX);

		// The place among (pLevelID+1)*20 players follows the share of the level run: last at the start, first at the finish.
		float share = m_fLevelLength > 0 ? Mathf.Clamp01(pMoveBallPlayer.pCurDis / m_fLevelLength) : 0;
		int count = (MBPlayerData.Instance.pLevelID + 1) * 20;
		pMoveBallPlayer.pRankNum = count - (int)((count - 1) * share);

		if (share >= 1 && !m_bPassed)
		{
			m_bPassed = true;
			pMoveBallPlayer.SetPassGame(true);
		}
	}

	void OnTriggerEnter(Collider other)
	{
		pMoveBallPlayer.TriggerEnter(other);
	}
}

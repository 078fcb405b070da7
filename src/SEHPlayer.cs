using UnityEngine;

// The racer the player drives: runs along the road once the start countdown ends, changes lane, boosts, picks up the props it touches, prompts the steering guide on a first race, and passes the finish at the road's length. Its lanes are MainSceneDef.pRoadPosID; it starts in the middle one.
[RequireComponent(typeof(CharacterController))]
public class SEHPlayer : MonoBehaviour
{
	const float GUIDE_DIS = 50f;

	public float Speed = 20f;
	public float BoostSpeed = 32f;
	public float BoostTime = 3f;
	public float LaneSpeed = 12f;

	CharacterController mController;
	float[] mLanes = SingletonNoMono<MainSceneDef>.Instance.pRoadPosID;
	int mLane;
	float mBoostTime;
	float mStartZ;
	int mGuideStep;

	public int pCurRanking { get; private set; }
	public float pGroundHeight { get; private set; }
	public bool pIsPassGame { get; private set; }
	public float pDistance { get; private set; }

	void Start()
	{
		mController = GetComponent<CharacterController>();
		mLane = mLanes.Length / 2;
		pGroundHeight = transform.position.y;
		mStartZ = transform.position.z;
		mGuideStep = RCPlayerData.Instance.pIsFinishGuide ? 2 : 0;
		RefreshRanking();
	}

	void Update()
	{
		float dt = Time.deltaTime;
		if (pIsPassGame || !SEHGameBeginManage.Instance.pIsRun)
		{
			return;
		}
		if (mBoostTime > 0 && (mBoostTime -= dt) <= 0)
		{
			SEHCameraManage.Instance.ShowSpeedLineClickJet(false);
			SEHCameraManage.Instance.ResetFOV();
		}
		float x = transform.position.x;
		mController.Move(new Vector3(Mathf.MoveTowards(x, mLanes[mLane], LaneSpeed * dt) - x, 0, (mBoostTime > 0 ? BoostSpeed : Speed) * dt));
		pDistance = transform.position.z - mStartZ;
		RefreshRanking();

		// The first race stops twice for the guide: steer left, then right.
		if (mGuideStep < 2 && pDistance >= GUIDE_DIS * (mGuideStep + 1))
		{
			mGuideStep++;
			CMGuideMamager.Instance.DisplayMoveGuide(mGuideStep);
		}

		float length = RCPlayerData.Instance.GetRoadLength();
		pIsPassGame = length > 0 && pDistance >= length;
	}

	void RefreshRanking()
	{
		int rank = 1;
		foreach (SEHAIPlayer ai in SEHCharacterManager.Instance.pLstAIPlayer)
		{
			if (ai.transform.position.z > transform.position.z)
			{
				rank++;
			}
		}
		pCurRanking = rank;
	}

	public void CallLMove()
	{
		mLane = Mathf.Max(mLane - 1, 0);
	}

	public void CallRMove()
	{
		mLane = Mathf.Min(mLane + 1, mLanes.Length - 1);
	}

	public void CallClickSpeedUp()
	{
		mBoostTime = BoostTime;
		SEHCameraManage.Instance.StartCameraShake(CameraShakeType.SpeedUp);
		SEHCameraManage.Instance.ShowSpeedLineClickJet(true);
		SEHCameraManage.Instance.SetFOV(75f);
	}

	// A prop (coin or fruit) it touches fills the HUD's energy meter and goes back to the track.
	void OnTriggerEnter(Collider other)
	{
		for (Transform tf = other.transform; tf != null; tf = tf.parent)
		{
			PropBase prop = tf.GetComponent<PropBase>();
			if (prop != null)
			{
				RCUILogic.Instance.GetGamePanel().PickUp();
				prop.RecycleParent();
				return;
			}
		}
	}
}

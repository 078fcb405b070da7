using UnityEngine;

// The RB game: builds the level and the ball on its path, shows the game panel, and starts, revives and clears the ball.
public class RotationBallManager : SingletonNoMono<RotationBallManager>
{
	const string BALL_PATH = "Prefabs/RotationBall/RotationBall";

	RotationPathState m_ball;

	// The scene's content: the level 20+pLevelID, the ball and the game panel; the kept canvas still shows the last game's panels, so they go first.
	public void InitScene()
	{
		foreach (UIBoxBase box in UIManager.Instance.pCanvase.GetComponentsInChildren<UIBoxBase>())
		{
			box.Hide();
		}
		SceneSectionManager.Instance.Init(20 + RBPlayerData.Instance.pLevelID);
		Init();
		SceneSectionManager.Instance.SetActionStart(true);
		UIManager.Instance.CreateAndGetUIPage<RBGamePanel>().Show();
	}

	public void Init()
	{
		m_ball = Object.Instantiate(Resources.Load<GameObject>(BALL_PATH)).GetComponent<RotationPathState>();
		SceneSectionManager.Instance.pRunner = m_ball.transform;
	}

	public void StartGame()
	{
		RBPlayerDataGameData.Instance.Score = 0;
		RBPlayerDataGameData.Instance.FreeRevive = 0;
		int key = 20 + RBPlayerData.Instance.pLevelID;
		m_ball.Ready(CfgCollectorManager.Instance.pRotationIDListEditor[key], CfgCollectorManager.Instance.pRotationIDQuaListEditor[key]);
	}

	public void StartRun()
	{
		m_ball.Run();
	}

	public void Revive()
	{
		m_ball.Revive();
	}

	public void Recycle()
	{
		if (m_ball != null)
		{
			Object.Destroy(m_ball.gameObject);
			m_ball = null;
		}
	}
}

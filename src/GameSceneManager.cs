// The game's scene loader: loads the scene a ParamTable names, then runs the current state's load steps.
using System.Collections.Generic;
using UnityEngine;

public class GameSceneManager : SingletonNoMono<GameSceneManager>
{
	string mPendingScene;
	bool mAgain;

	// Every progress value set since the last load began.
	public List<int> pProcessList = new List<int>();

	public void LoadAsyncScene(ParamTable param)
	{
		mPendingScene = param.GetString(GameState.SCENE_TAG);
		mAgain = mPendingScene == Application.loadedLevelName;
		pProcessList.Clear();
		GameInterface.Instance.LevelGoingUnload();
		Application.LoadLevel(mPendingScene);
	}

	public void SetTargetProcess(int process)
	{
		pProcessList.Add(process);
	}

	// Called by GameInterface when a scene has loaded.
	public void OnLevelWasLoaded(int levelId)
	{
		if (mPendingScene == null)
			return;
		mPendingScene = null;
		GameState gs = GameStateManager.Instance.pCurrentGS;
		if (gs != null)
			GameInterface.Instance.StartCoroutine(gs.LoadScene(levelId, mAgain));
	}
}

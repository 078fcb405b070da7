// The game's root object: starts the systems, drives them and the states, makes each scene's content.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameInterface : MonoBehaviour
{
	public static GameInterface Instance;

	/// <summary>
	/// The systems in the order they are initialised, updated each frame, told of scene changes and
	/// destroyed; a system added here gets every one of those calls.
	/// </summary>
	List<SystemBase> mSystems = new List<SystemBase>();

	void Awake()
	{
		Instance = this;
		// Kept across scene loads, so OnLevelWasLoaded keeps firing and coroutines started on this
		// object outlive each scene.
		DontDestroyOnLoad(gameObject);
		mSystems.Add(CfgCollectorManager.Instance);
		mSystems.Add(GameSpawnManager.Instance);
		mSystems.Add(DLGuideManager.Instance);
		mSystems.Add(MiscUIAnimationManager.Instance);
		foreach (SystemBase system in mSystems)
			system.SystemInit();
		ConfigDataT<DLGameGlobalData>.LoadRow(SingletonNoMono<DLGameGlobalData>.Instance, "Data/XML/DLXML/DLGameGlobalData");
	}

	void Update()
	{
		foreach (SystemBase system in mSystems)
			system.SystemUpdate(Time.deltaTime);
		GameStateManager.Instance.Update(Time.deltaTime);
	}

	void LateUpdate()
	{
		GameStateManager.Instance.LateUpdate(Time.deltaTime);
	}

	void OnDestroy()
	{
		foreach (SystemBase system in mSystems)
			system.SystemDestroy();
	}

	// Before GameSceneManager leaves the scene.
	public void LevelGoingUnload()
	{
		foreach (SystemBase system in mSystems)
			system.SystemLevelGoingUnload();
		if (GameStateManager.Instance.pCurrentGS != null)
			GameStateManager.Instance.pCurrentGS.GoingUnload();
	}

	void OnLevelWasLoaded(int level)
	{
		foreach (SystemBase system in mSystems)
			system.SystemLevelWasLoaded(level);
		// The scene's content, including any jump to GSMenu, comes first, so the load steps
		// GameSceneManager then starts run on whichever state MakeScene left current.
		MakeScene(Application.loadedLevelName);
		GameSceneManager.Instance.OnLevelWasLoaded(level);
	}

	// What each scene file would hold.
	void MakeScene(string scene)
	{
		// On Main, any other state is replaced and destroyed by a new menu; a current GSMenu is
		// kept.
		if (scene == "Main" && !(GameStateManager.Instance.pCurrentGS is GSMenu))
			GameStateManager.Instance.JumpGS(new GSMenu());
		else if (scene == "Empty")
			MoveBallManage.Instance.InitScene();
		else if (scene == "RotationEmpty")
			RotationBallManager.Instance.InitScene();
	}

	public void DoCoroutine(Func<ParamTable, IEnumerator> routine)
	{
		// Each routine gets a fresh, empty ParamTable and runs on this kept object.
		StartCoroutine(routine(new ParamTable()));
	}
}

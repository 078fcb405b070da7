/*
 * Game state for playing a level. JumpGS starts an async load of the GameScreen scene. Preloading
 * reports progress at 40, 60, 80 and 100 while it sets up the skybox, the sections, the scene and
 * the character and effect resources. When loading finishes, it picks background music and an
 * intro panel from the level's configured type. After the scene loads, every canvas panel that is
 * not an in-game panel is hidden. ClearRes releases the sections and the skybox when the state
 * unloads or is destroyed.
 */
using UnityEngine;
using System.Collections;

public class GSDCar : GameState
{
    private const string SCENE_NAME = "GameScreen";

    /// <summary>
    /// Building the state already releases the effect and character managers and stops background
    /// audio, before any scene load starts.
    /// </summary>
    public GSDCar()
    {
        mGameMode = EGameMode.NormalGame;
        mGameState = EGameState.GSGame;

		SEHEffectManage.Instance.Release();
		SEHCharacterManager.Instance.Release();
		SEHAudioManager.Instance.StopBackground ();
    }

    public override void JumpGS()
    {
        base.JumpGS();

        // The scene name travels to the scene manager under SCENE_TAG in the parameter table.
        ParamTable param = new ParamTable();
        param.SetString(SCENE_TAG, SCENE_NAME);
        GameSceneManager.Instance.LoadAsyncScene(param);
    }

    protected override void OnActivity()
    {
        base.OnActivity();
        
    }
    protected override void OnDeactivity()
    {
        base.OnDeactivity();
    }

    protected override void OnGameStateWasLoaded(int levelId)
    {
        base.OnGameStateWasLoaded(levelId);

        // Any canvas child whose UIBoxBase type is outside the in-game panel list below is hidden,
        // which leaves only gameplay UI visible.
        Transform tmpTf = UIManager.Instance.pCanvase.transform;
        int cnt = tmpTf.childCount;
        for (int i = 0; i < cnt; i++)
        {
            Transform childTf = tmpTf.GetChild(i);
            System.Type nodeType = childTf.GetComponent<UIBoxBase>().GetType();

            if (nodeType != typeof(CMGetPanel) && nodeType != typeof(CJLoadingPanel) && nodeType != typeof(CMGiftPanel)
                && nodeType != typeof(CMTipPanel) && nodeType != typeof(CMGameBuyPanel) && nodeType != typeof(CMGamePanel)
                && nodeType != typeof(CMPausePanel) && nodeType != typeof(CMRebornPanel) && nodeType != typeof(CMVictoryPanel)
                && nodeType != typeof(CMVSPanel) && nodeType != typeof(CMGuidePanel))
            {
                childTf.GetComponent<UIBoxBase>().Hide();
            }
        }
    }

    protected override IEnumerator OnPreloadingRes()
    {
        yield return new WaitForEndOfFrame();
        Preloading_Action();
    }

    protected override IEnumerator OnPreloadingResAgain()
    {
        yield return new WaitForEndOfFrame();
        Preloading_Action();
    }

    /// <summary>
    /// Shared by the first preload and by preload-again, so both paths rebuild the skybox, the
    /// sections, the scene and the resources in the same order.
    /// </summary>
    private void Preloading_Action()
    {
        GameSceneManager.Instance.SetTargetProcess(40);

        // The skybox is created only once and survives scene loads through DontDestroyOnLoad;
        // later calls reuse it but still run InitSkyBox.
        if (SkyBoxLogic.Instance == null)
        {
            GameObject tmpSkyBox = GameObject.Instantiate(Resources.Load("Prefabs/Camera/Main Camera/SkyBoxPlane")) as GameObject;
            Object.DontDestroyOnLoad(tmpSkyBox);
            SkyBoxLogic.Instance = tmpSkyBox.GetComponent<SkyBoxLogic>();
        }
        SkyBoxLogic.Instance.InitSkyBox();

        GameSceneManager.Instance.SetTargetProcess(60);

        SectionInit();

        int tmpSceneID = 0;

        int tmpLevelID = RCPlayerData.Instance.pCurUniqueLevelID;
        // For example, unique level 5 with difficulty 2 gives scene ID 52. StartLevel below builds
        // the same value.
        tmpSceneID = tmpLevelID*10 + MonoSingleton<ActivityOnlineCtl>.Instance.pLevelDiffculty;

      

        Debug.Log("Level ID=" + tmpSceneID);
        sceneManager.Init(tmpSceneID);

        GameSceneManager.Instance.SetTargetProcess(80);
        SEHCharacterManager.Instance.AdvanceResLoad();
        SEHEffectManage.Instance.AdvanceResLoad();

        SEHCharacterManager.Instance.Start();

        GameSceneManager.Instance.SetTargetProcess(100);


    }

    protected override void OnFinishLoadingScene()
    {
        base.OnFinishLoadingScene();
		SEHAudioManager.Instance.ClearAllAudio ();
        SEHAudioManager.Instance.PlayAudio("Background2", true, true, AudioType.BgMusic);
        MonoSingleton<ActivityOnlineCtl>.Instance.pIsGameBack = true;

        MonoSingleton<ActivityOnlineCtl>.Instance.ResetTempData();

        int tmpLev = RCPlayerData.Instance.pCurUniqueLevelID;
        // Levels missing from the config map keep typeFlag 3, which is then matched against
        // EGameType like any other value.
        int typeFlag = 3;
        if(ConfigDataT<CMLevelData>.dataMap.ContainsKey(tmpLev))
        {
            typeFlag = ConfigDataT<CMLevelData>.dataMap[tmpLev].pLevelType;
        }

		SEHAudioManager.Instance.StopBackground ();


        // Background music was stopped just above, so if no case matches, the level runs with no
        // background track.
        switch (typeFlag)
        {
            case (int)EGameType.Start:
                SEHAudioManager.Instance.PlayAudio("Background4", true, true, AudioType.BgMusic);
                break;
            case (int)EGameType.Challenge:
                SEHAudioManager.Instance.PlayAudio("Background3", true, true, AudioType.BgMusic);
                break;
            case (int)EGameType.Endless:
                SEHAudioManager.Instance.PlayAudio("Background5", true, true, AudioType.BgMusic);
                break;
        }

        SEHGameBeginManage.Instance.SetStatus(EGameBeginStatus.None);
        CMGamePanel tmpPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<CMGamePanel>();
        if (tmpPanel != null)
        {
            SingletonNoMono<SystemCaller>.Instance.StartLevel((tmpLev * 10 + MonoSingleton<ActivityOnlineCtl>.Instance.pLevelDiffculty).ToString()); //用来添加级数的，
            // This sets pEGameType to the enum member whose integer equals typeFlag; if none
            // matches, the panel keeps its current value.
            foreach (EGameType tmpType in System.Enum.GetValues(typeof(EGameType)))
            {
                if (typeFlag == (int)tmpType)
                {
                    tmpPanel.pEGameType = tmpType;
                }
            }

            // Both branches hold the main game panel hidden until the intro panel closes. The hide
            // callback shows it and then starts the begin sequence, which is EndlessCount for
            // endless levels and Show status for the others. The callback ignores its bool
            // argument.
            if (typeFlag == (int)EGameType.Endless)
            {
                CMGameBuyPanel tmpBuyPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<CMGameBuyPanel>();
                if (tmpBuyPanel != null)
                {
                    tmpBuyPanel.pHideAction = delegate(bool flag)
                    {
                        tmpPanel.Show();
                        SEHGameBeginManage.Instance.EndlessCount();
                    };
                    tmpBuyPanel.Show();
                }
            }
            else
            {
                CMVSPanel tmpVSPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<CMVSPanel>();
                if (tmpVSPanel != null)
                {
                    tmpVSPanel.pHideAction = delegate(bool flag)
                    {
                        tmpPanel.Show();
                        SEHGameBeginManage.Instance.SetStatus(EGameBeginStatus.Show);
                    };
                    tmpVSPanel.Show();
                }
            }
        }

    }

    protected override void OnGameStateUpdate(float deltaTime)
    {
        base.OnGameStateUpdate(deltaTime);
    }
    protected override void OnGameStateLateUpdate(float deltaTime)
    {
        base.OnGameStateLateUpdate(deltaTime);
    }

    protected override void OnGameStateGoingUnload()
    {
        base.OnGameStateGoingUnload();

        ClearRes();
    }

    protected override void OnGameStateDestroy()
    {
        base.OnGameStateDestroy();

        ClearRes();
    }

    /// <summary>
    /// Called on both unload and destroy, so the null checks let it run safely whichever comes
    /// first or if it runs twice.
    /// </summary>
    public void ClearRes()
    {
        if (SceneSectionManager.Instance != null)
        {
            SceneSectionManager.Instance.Release();
        }
        if (SkyBoxLogic.Instance != null)
        {
            SkyBoxLogic.Instance.Release();
        }
    }
}

using UnityEngine;

// The car game's menu state, entered on scene Main and again when the race state is popped: the main panel over a clean canvas.
public class GSMenu : GameState
{
    public GSMenu()
    {
        mGameMode = EGameMode.NormalGame;
    }

    protected override void OnActivity()
    {
        base.OnActivity();
        if (Application.loadedLevelName != "Main")
        {
            ParamTable param = new ParamTable();
            param.SetString(SCENE_TAG, "Main");
            GameSceneManager.Instance.LoadAsyncScene(param);
        }
        // Hides every panel, again while hiding one shows another (a race panel's hide action shows the HUD).
        Transform canvas = UIManager.Instance.pCanvase.transform;
        for (bool isHid = true; isHid; )
        {
            isHid = false;
            for (int i = 0; i < canvas.childCount; i++)
            {
                UIBoxBase panel = canvas.GetChild(i).GetComponent<UIBoxBase>();
                if (panel != null && panel.pIsShow)
                {
                    panel.Hide();
                    isHid = true;
                }
            }
        }
        SEHAudioManager.Instance.PlayAudio("Background1", true, true, AudioType.BgMusic);
        RCUILogic.Instance.GetMainPanel().Show();
        // Back from a race with a recorded gain: the level panel plays it.
        if (!string.IsNullOrEmpty(RCPlayerData.Instance.pRecordUniqueDegree))
        {
            UIManager.Instance.CreateAndGetUIPage<CMLevelPanel>().Show();
        }
    }
}

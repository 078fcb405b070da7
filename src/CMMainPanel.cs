using UnityEngine;

// The car game's main menu panel (RCUILogic.GetMainPanel): the role and car in use, the first start's guide, the race start.
public class CMMainPanel : UIBoxBase
{
    private UIRawImage mRawImg;
    private RenderIdleUnit mIdleUnit;

    protected override void OnCreate()
    {
        mRawImg = GetElement<UIRawImage>("RawImage");
    }

    protected override void OnShow()
    {
        base.OnShow();
        Render3DRoleAndCar();
        if (!RCPlayerData.Instance.pIsFinishGuide)
        {
            CMGuidePanel guide = CMGuideMamager.Instance.GetGuidePanel();
            guide.Show();
            guide.Main();
        }
    }

    // Renders the role manager's role and car side by side.
    public void Render3DRoleAndCar()
    {
        if (mIdleUnit == null)
        {
            mIdleUnit = new RenderIdleUnit(mRawImg);
        }
        mIdleUnit.ClearIdles(-1f);
        CMRoleManager roleMan = RCUILogic.Instance.GetRoleManager();
        mIdleUnit.AddIdle(int.Parse(roleMan.GetCurModelName()), new Vector3(-0.8f, 0f, 0f), "Prefabs/UIRole/{0}");
        mIdleUnit.AddIdle(roleMan.pCarManager.pCurCar, new Vector3(0.8f, 0f, 0f), "Prefabs/UICar/{0}");
    }

    // Enters the race state over the menu state (PopSwitchGS comes back) and loads its scene.
    public void SimpleStart()
    {
        GameStateManager.Instance.SwitchGS(new GSDCar());
        ParamTable param = new ParamTable();
        param.SetString(GameState.SCENE_TAG, "GameScreen");
        GameSceneManager.Instance.LoadAsyncScene(param);
    }
}

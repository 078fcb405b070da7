// The coins, diamonds and stamina bar of a panel, refreshed through RCUILogic.SetPlayerData while shown.
public class UICostInfo : UIElement, IUpdateInfo
{
    /// <summary>
    /// Prop ids read from the player data, matched to mTxts by index: the first fills Coin/Text,
    /// the second Diamond/Text and the third Phy/Text.
    /// </summary>
    private static readonly int[] IDS = new int[] { 20004, 20005, 20006 };
    private UIText[] mTxts;

    protected override void OnCreate()
    {
        mTxts = new UIText[] { GetElement<UIText>("Coin/Text"), GetElement<UIText>("Diamond/Text"), GetElement<UIText>("Phy/Text") };
    }

    protected override void OnShow()
    {
        base.OnShow();
        RCUILogic.Instance.RegisterNotify(this);
        // Fills the texts at once instead of waiting for the next notify.
        UpdatePlayerInfo(RCPlayerData.Instance);
    }

    protected override void OnHide()
    {
        base.OnHide();
        RCUILogic.Instance.UnregisterNotify(this);
    }

    public void UpdatePlayerInfo(RCPlayerData pd)
    {
        // mTxts is indexed by the same i, so both arrays must keep the same length and order.
        for (int i = 0; i < IDS.Length; i++)
        {
            mTxts[i].SetText(pd.GetPropNum(IDS[i]));
        }
    }
}

/*
 * Offers a revive, either once for free or for a diamond cost, and otherwise opens the failure
 * page. OnShow reads the diamond balance and a free-revive flag, then chooses which button and
 * text are visible. It also starts an ad notice, and OnHide ends that notice with the same key.
 * Update keeps the diamond label matched to the balance, and BtnClick spends diamonds, saves, and
 * calls the manager's Revive.
 */
using UnityEngine;
using UnityEngine.UI;


public class RBRevivePanel : UIBoxBase
{
    private UIButton m_btnBack;
    private UIButton m_btnRevive;

    private UIButton m_btnFree;

    private UIText m_DiamondTxt;
    private UIText m_Text;

    /// <summary>
    /// Last balance written to the label; Update compares against it so the text is set only when
    /// the balance changes.
    /// </summary>
    private int CurDiamond;

    public RBRevivePanel()
    {
    }

#region View

    protected override void OnCreate()
    {
        base.OnCreate();

        m_btnBack = this.GetElement<UIButton>("BtnBack");
        m_btnBack.OnBindEventClick(BtnClick);
        m_btnRevive = this.GetElement<UIButton>("BtnRevive");
        m_btnRevive.OnBindEventClick(BtnClick);
        m_btnFree = this.GetElement<UIButton>("BtnRevive2");
        m_btnFree.OnBindEventClick(BtnClick);

        m_DiamondTxt = this.GetElement<UIText>("Diamond/Txt");
        m_Text = this.GetElement<UIText>("Text");
    }

    protected override void OnHide()
    {
        base.OnHide();
        SingletonNoMono<SystemCaller>.Instance.HideADNotify("3");
    }

    protected override void OnShow()
    {
        base.OnShow();
        CurDiamond = RBPlayerData.Instance.pDiamond;
        m_DiamondTxt.SetText(CurDiamond);

        // The flag is set to 1 when the free button is shown, not when it is pressed. Only a show
        // that finds the flag at 0 offers the free revive, and leaving with Back still uses it up.
        if (RBPlayerDataGameData.Instance.FreeRevive == 0)
        {
            RBPlayerDataGameData.Instance.FreeRevive = 1;
            m_btnFree.gameObject.SetActive(true);
            m_btnRevive.gameObject.SetActive(false);
            m_Text.gameObject.SetActive(false);
        }
        else
        {
            m_btnFree.gameObject.SetActive(false);
            m_btnRevive.gameObject.SetActive(true);
            m_Text.gameObject.SetActive(true);
        }

        SingletonNoMono<SystemCaller>.Instance.DisplayADNotify("3");
    }

    private void Update()
    {
        if (RBPlayerData.Instance.pDiamond != CurDiamond)
        {
            CurDiamond = RBPlayerData.Instance.pDiamond;
            m_DiamondTxt.SetText(CurDiamond);
        }
    }

    private void BtnClick(GameObject _obj)
    {
        // The panel hides before any branch runs; without enough diamonds the failure page opens.
        Hide();
        if (m_btnBack.gameObject == _obj)
        {
            UIManager.Instance.CreateAndGetUIPage<RBFailurePanel>(null, null).Show();
        }
        else if (m_btnRevive.gameObject == _obj)
        {
           // Example: with 120 diamonds and a cost of 100, the balance drops to 20 and is saved
           // before the revive starts; with 80 diamonds the balance is left untouched.
           if (RBPlayerData.Instance.pDiamond >= RBPlayerDataGlobal.ReviveNeedDiamond)
           {
                RBPlayerData.Instance.pDiamond -= RBPlayerDataGlobal.ReviveNeedDiamond;
                RBPlayerData.Instance.Save();
                RotationBallManager.Instance.Revive();
            }
           else
           {
                UIManager.Instance.CreateAndGetUIPage<RBFailurePanel>(null, null).Show();
           }
        }
        else if (m_btnFree.gameObject == _obj)
        {
            // The free path charges nothing and saves nothing, because the flag was already set in
            // OnShow.
            RotationBallManager.Instance.Revive();
        }
    }

#endregion
}

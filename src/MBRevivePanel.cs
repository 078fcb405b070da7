/*
 * Revive panel that shows the same rank, level and player-count summary as the end panel. Its one
 * button hides the panel and hands over to MBBlackPanel to reload the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class MBRevivePanel : UIBoxBase
{
    UIButton m_btn2;

    Text m_textRank;
    Text m_textLevelNum;
    Text m_textPlayerCount;
    Text m_textNextTips;

    protected override void OnCreate()
    {
        base.OnCreate();

        m_btn2 = transform.Find("Btn2").gameObject.AddComponent<UIButton>();
        m_btn2.OnBindEventClick(ClickBtn);

        m_textRank = transform.Find("TextRank").GetComponent<Text>();
        m_textLevelNum = transform.Find("TextLevelNum").GetComponent<Text>();
        m_textPlayerCount = transform.Find("TextPlayerCount").GetComponent<Text>();
        m_textNextTips = transform.Find("TextNextTips").GetComponent<Text>();
    }

    public override void Hide()
    {
        base.Hide();
    }

    public override void Show()
    {
        base.Show();
        m_textRank.text = MoveBallManage.Instance.pMoveBallPlayer.pRankNum.ToString() + "名";
        m_textLevelNum.text = "当期关卡：" + (MBPlayerData.Instance.pLevelID + 1).ToString();
        // The player count is the one-based level times 20, so pLevelID 0 shows 20 players and 40
        // on the next-level line.
        m_textPlayerCount.text ="玩家："+ ((MBPlayerData.Instance.pLevelID + 1) * 20).ToString();
        if (MBPlayerData.Instance.pLevelID >= 4)
        {
            m_textNextTips.gameObject.SetActive(false);
        }
        else
        {
            m_textNextTips.text = "下一关玩家：" + ((MBPlayerData.Instance.pLevelID + 2) * 20).ToString();
        }
        
    }

    private void ClickBtn(GameObject _obj)
    {
        // Hide runs for any click on a bound object before the button check, so the panel closes
        // even if the click did not come from Btn2.
        Hide();
        if (m_btn2.gameObject == _obj)
        {
            UIManager.Instance.CreateAndGetUIPage<MBBlackPanel>(null).Show();
        }
    }

    void Update()
    {
        
    }
}

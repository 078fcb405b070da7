/*
 * End-of-level panel. On Show it fills the rank, level and player-count texts from MoveBallManage
 * and MBPlayerData. Its buttons either open the pause panel or advance the saved level and hand
 * over to MBBlackPanel, which reloads the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class MBEndPanel : UIBoxBase
{
    UIButton m_btnPause;
    UIButton m_btnNext;

    Text m_textRank;
    Text m_textLevelNum;
    Text m_textPlayerCount;
    Text m_textNextTips;


    protected override void OnCreate()
    {
        base.OnCreate();

        m_btnPause = GetElement<UIButton>("BtnPause");
        m_btnPause.OnBindEventClick(ClickBtn);
        m_btnNext = GetElement<UIButton>("BtnNext");
        m_btnNext.OnBindEventClick(ClickBtn);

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
        // The player count is the one-based level times 20. For pLevelID 2 this shows level 3 with
        // 60 players, and 80 on the next-level line.
        m_textPlayerCount.text = "玩家：" + ((MBPlayerData.Instance.pLevelID + 1) * 20).ToString();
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
        if (m_btnPause.gameObject == _obj)
        {
            UIManager.Instance.CreateAndGetUIPage<MBPausePanel>(null).Show();
        }

        else if (m_btnNext.gameObject == _obj)
        {
            // Advancing raises the level by one and caps it at 5. It then saves before
            // MBBlackPanel releases the scene, so the new level survives the reload.
            MBPlayerData.Instance.pLevelID++;
            if (MBPlayerData.Instance.pLevelID >= 5)
            {
                MBPlayerData.Instance.pLevelID = 5;
            }
            MBPlayerData.Instance.Save();
            UIManager.Instance.CreateAndGetUIPage<MBBlackPanel>(null).Show();
        }
    }
}

/*
 * Shows the failure screen. On show it reports the failed level to SystemCaller, fills in the
 * current and best scores and shows ad notice "4", which is hidden again on hide. Back releases
 * the level, stores a new best score and opens the black transition page. Replay rebuilds the same
 * level and restarts the game panel.
 */
using UnityEngine;

public class RBFailurePanel : UIBoxBase {
    private UIButton m_btnBack;
    private UIButton m_btnReplay;
    private UIText Score;
    private UIText HistoryScore;

    protected override void OnCreate()
    {
        base.OnCreate();
        m_btnBack = GetElement<UIButton>("BtnBack");
        m_btnBack.OnBindEventClick(BtnClick);
        m_btnReplay = GetElement<UIButton>("BtnReplay");
        m_btnReplay.OnBindEventClick(BtnClick);
        Score = GetElement<UIText>("Score");//本次得分
        HistoryScore = GetElement<UIText>("HistoryScore");//最高得分
        
    }

    protected override void OnShow()
    {
        base.OnShow();
        // The level key is 20 plus pLevelID, so pLevelID 3 gives "23". StartLevel uses the same
        // key on replay.
        SingletonNoMono<SystemCaller>.Instance.FailLevel((20 + RBPlayerData.Instance.pLevelID).ToString());
        // The cast to int drops any fraction, so a score of 12.8 displays as 12.
        Score.SetText((int)RBPlayerDataGameData.Instance.Score);
        HistoryScore.SetText("历史最高分:" + RBPlayerData.Instance.HistoryScore);
        SingletonNoMono<SystemCaller>.Instance.DisplayADNotify("4");
    }

    protected override void OnHide()
    {
        base.OnHide();
        SingletonNoMono<SystemCaller>.Instance.HideADNotify("4");
    }
    void BtnClick(GameObject go)
    {
        // Hide runs before either branch, so OnHide clears the ad notice first.
        Hide();
        if (m_btnBack.gameObject == go)
        {
            SceneSectionManager.Instance.Release();
            RotationBallManager.Instance.Recycle();
            // The best score is written only when it is strictly beaten; an equal score leaves the
            // saved data untouched.
            if ((int)RBPlayerDataGameData.Instance.Score > RBPlayerData.Instance.HistoryScore)
            {
                RBPlayerData.Instance.HistoryScore = (int)RBPlayerDataGameData.Instance.Score;
                RBPlayerData.Instance.Save();
            }
            UIManager.Instance.CreateAndGetUIPage<RBBlackPanel>().Show();
        }
        else if (m_btnReplay.gameObject == go)
        {
            // Replay order: release the old sections, report the start, rebuild the sections for
            // the same level, recycle and reinit the balls, then enable section actions.
            SceneSectionManager.Instance.Release();
            SingletonNoMono<SystemCaller>.Instance.StartLevel((20 + RBPlayerData.Instance.pLevelID).ToString());
            SceneSectionManager.Instance.Init(20 + RBPlayerData.Instance.pLevelID);
            RotationBallManager.Instance.Recycle();
            if ((int)RBPlayerDataGameData.Instance.Score > RBPlayerData.Instance.HistoryScore)
            {
                RBPlayerData.Instance.HistoryScore = (int)RBPlayerDataGameData.Instance.Score;
                RBPlayerData.Instance.Save();
            }
            RotationBallManager.Instance.Init();
            SceneSectionManager.Instance.SetActionStart(true);
            // Hiding and then showing makes RBGamePanel's OnShow run again, which resets its
            // diamond display, start button, countdown and music.
            UIManager.Instance.CreateAndGetUIPage<RBGamePanel>().Hide();
            UIManager.Instance.CreateAndGetUIPage<RBGamePanel>().Show();
        }
    }
}

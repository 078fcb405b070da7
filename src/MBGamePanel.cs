/*
 * In-run HUD. Show reveals the start button and caches the level length from SceneSectionManager.
 * Pressing start begins the run, starts the background music and hides the button. Update turns
 * the player's distance into a fill bar and a moving marker, and the pause button opens
 * MBPausePanel.
 */
using UnityEngine;
using UnityEngine.UI;

public class MBGamePanel : UIBoxBase
{
    UIButton m_btnPause;
    Image m_imageJourney;
    float m_fLevelLength;//关卡长度

    RectTransform m_imagePointRT;
    UIButton m_btnStart;

    protected override void OnCreate()
    {
        base.OnCreate();

        m_btnPause = GetElement<UIButton>("BtnPause");
        m_btnPause.OnBindEventClick(ClickBtn);

        m_btnStart = GetElement<UIButton>("BtnStart");
        m_btnStart.OnBindEventClick(ClickBtn);

        m_imageJourney = transform.Find("JourneyBG/JourneyImage").GetComponent<Image>();
        m_imageJourney.fillAmount = 0;
        m_imagePointRT = m_imageJourney.transform.GetChild(0).GetComponent<RectTransform>();
        // The marker starts at the left end of the track, 28 units down, matching the empty bar
        // set just above.
        m_imagePointRT.anchoredPosition3D = new Vector3(0,-28,0);
    }

    public override void Hide()
    {
        base.Hide();
    }

    public override void Show()
    {
        base.Show();
        m_btnStart.gameObject.SetActive(true);

        m_fLevelLength = SceneSectionManager.Instance.GetLevelLength();
    }

    private void ClickBtn(GameObject _obj)
    {
        if (m_btnPause.gameObject == _obj)
        {
            UIManager.Instance.CreateAndGetUIPage<MBPausePanel>(null).Show();
        }

        else if (m_btnStart.gameObject == _obj)
        {
            MoveBallManage.Instance.StartRun();

            SEHAudioManager.Instance.PlayAudio("background4", true, true, AudioType.BgMusic);

            m_btnStart.gameObject.SetActive(false);
        }
    }

    void Start()
    {
        
    }

    void Update()
    {


        // Skipped until a player exists and a positive length is known, which also avoids dividing
        // by zero.
        if (MoveBallManage.Instance.pMoveBallPlayer != null && m_fLevelLength > 0)
        {
            float _progress = MoveBallManage.Instance.pMoveBallPlayer.pCurDis / m_fLevelLength;
            m_imageJourney.fillAmount = _progress;

            if (_progress <= 0)
            {
                _progress = 0;
            }

            // The marker moves across a 472-unit track. At half the level length the progress is
            // 0.5 and the marker sits at x 236.
            m_imagePointRT.anchoredPosition3D = new Vector3(_progress * 472, -28, 0);
        }
    }
}

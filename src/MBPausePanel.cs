/*
 * Pause panel for the ball game. Showing it freezes game time and closing it resumes time. The
 * second button also resumes time and hands over to MBBlackPanel to leave the scene. Three toggle
 * buttons flip the vibrate, music and sound flags on MBPlayerData between 0 and 1, refresh their
 * icons through the matching Set method and save the data after each change.
 */
using UnityEngine;
using UnityEngine.UI;

public class MBPausePanel : UIBoxBase
{
    UIButton m_btnClose;
    UIButton m_btnVibrate;
    UIButton m_btnMusic;
    UIButton m_btnSound;
    UIButton m_btn2;

    /// <summary>
    /// Each pair holds the open and closed icon of one toggle. After its Set method runs, exactly
    /// one of the pair is active.
    /// </summary>
    GameObject m_vibrateOpen;
    GameObject m_vibrateClose;
    GameObject m_musicOpen;
    GameObject m_musicClose;
    GameObject m_soundOpen;
    GameObject m_soundClose;


    protected override void OnCreate()
    {
        base.OnCreate();

        // Buttons are attached with AddComponent when the panel is created, so the child objects
        // named here only need to exist in the hierarchy.
        m_btnClose = transform.Find("BtnClose").gameObject.AddComponent<UIButton>();
        m_btn2 = transform.Find("Btn2").gameObject.AddComponent<UIButton>();
        m_btnVibrate = transform.Find("BtnVibrate").gameObject.AddComponent<UIButton>();
        m_btnMusic = transform.Find("BtnMusic").gameObject.AddComponent<UIButton>();
        m_btnSound = transform.Find("BtnSound").gameObject.AddComponent<UIButton>();

        m_vibrateOpen = m_btnVibrate.transform.Find("ImageOpen").gameObject;
        m_vibrateClose = m_btnVibrate.transform.Find("ImageClose").gameObject;
        m_musicOpen = m_btnMusic.transform.Find("ImageOpen").gameObject;
        m_musicClose = m_btnMusic.transform.Find("ImageClose").gameObject;
        m_soundOpen = m_btnSound.transform.Find("ImageOpen").gameObject;
        m_soundClose = m_btnSound.transform.Find("ImageClose").gameObject;

        // The icons are synced with the saved flags before any click is handled, so the panel
        // opens showing the stored settings.
        VibrateSet();
        MusicSet();
        SoundSet();

        m_btnClose.OnBindEventClick(ClickBtn);
        m_btn2.OnBindEventClick(ClickBtn);
        m_btnVibrate.OnBindEventClick(ClickBtn);
        m_btnMusic.OnBindEventClick(ClickBtn);
        m_btnSound.OnBindEventClick(ClickBtn);
    }

    public override void Hide()
    {
        base.Hide();
    }

    public override void Show()
    {
        base.Show();
        // A time scale of 0 stops time-scaled movement while the panel is up. The close and leave
        // paths below set it back to 1.
        Time.timeScale = 0;
    }

    private void ClickBtn(GameObject _obj)
    {
        if (m_btnClose.gameObject == _obj)
        {
            Time.timeScale = 1;
            Hide();
        }
        else if (m_btn2.gameObject == _obj)
        {
            Time.timeScale = 1;
            UIManager.Instance.CreateAndGetUIPage<MBBlackPanel>(null).Show();
        }
        else if (m_btnVibrate.gameObject == _obj)
        {
            // Only 0 counts as off. Any other stored value is treated as on and flips to 0.
            if (MBPlayerData.Instance.pVibrate == 0)
            {
                MBPlayerData.Instance.pVibrate = 1;
            }
            else
            {
                MBPlayerData.Instance.pVibrate = 0;
            }

            VibrateSet();
            MBPlayerData.Instance.Save();
        }
        else if (m_btnMusic.gameObject == _obj)
        {
            if (MBPlayerData.Instance.pMusic == 0)
            {
                MBPlayerData.Instance.pMusic = 1;
                // Turning music on also restarts the background track at once, and turning it off
                // stops the track, so playback matches the flag immediately.
                SEHAudioManager.Instance.PlayAudio("background4", true, true, AudioType.BgMusic);
            }
            else
            {
                MBPlayerData.Instance.pMusic = 0;
                SEHAudioManager.Instance.StopBackground();
            }

            MusicSet();
            MBPlayerData.Instance.Save();
        }
        else if (m_btnSound.gameObject == _obj)
        {
            // Sound changes only the saved flag and its icon here. Nothing else is called.
            if (MBPlayerData.Instance.pSound == 0)
            {
                MBPlayerData.Instance.pSound = 1;
            }
            else
            {
                MBPlayerData.Instance.pSound = 0;
            }

            SoundSet();
            MBPlayerData.Instance.Save();
        }
    }

    /// <summary>
    /// A flag of 0 shows the closed icon, and any other value shows the open one.
    /// </summary>
    private void VibrateSet()
    {
        if (MBPlayerData.Instance.pVibrate == 0)
        {
            m_vibrateOpen.SetActive(false);
            m_vibrateClose.SetActive(true);
        }
        else
        {
            m_vibrateOpen.SetActive(true);
            m_vibrateClose.SetActive(false);
        }
    }

    private void MusicSet()
    {
        if (MBPlayerData.Instance.pMusic == 0)
        {
            m_musicOpen.SetActive(false);
            m_musicClose.SetActive(true);
        }
        else
        {
            m_musicOpen.SetActive(true);
            m_musicClose.SetActive(false);
        }
    }

    private void SoundSet()
    {
        if (MBPlayerData.Instance.pSound == 0)
        {
            m_soundOpen.SetActive(false);
            m_soundClose.SetActive(true);
        }
        else
        {
            m_soundOpen.SetActive(true);
            m_soundClose.SetActive(false);
        }
    }

    void Update()
    {

    }

    

    
}

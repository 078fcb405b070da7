/*
 * Shows and toggles the music and sound settings stored on the player data. Each toggle button
 * holds an open image and a closed image. MusicSet and SoundSet show the image that matches the
 * stored flag, where 0 means off and any other value means on. They run at creation and on every
 * show, so the icons follow changes made elsewhere. A click flips the flag, refreshes the icons
 * and saves at once, so Close and Sure both simply hide.
 */
using UnityEngine;

public class RBSettingPanel : UIBoxBase
{
    private UIButton m_btnClose;
    private UIButton m_btnSure;
    private UIButton m_btnMusic;
    private UIButton m_btnSound;
    GameObject m_musicOpen;
    GameObject m_musicClose;
    GameObject m_soundOpen;
    GameObject m_soundClose;

    public RBSettingPanel()
    {
    }

#region View

    protected override void OnCreate()
    {
        base.OnCreate();

        m_btnClose = this.GetElement<UIButton>("BtnClose");
        m_btnClose.OnBindEventClick(BtnClick);
        m_btnSure = this.GetElement<UIButton>("BtnSure");
        m_btnSure.OnBindEventClick(BtnClick);
        m_btnMusic = this.GetElement<UIButton>("Ctl/Music");
        m_btnMusic.OnBindEventClick(BtnClick);
        m_btnSound = this.GetElement<UIButton>("Ctl/Audio");
        m_btnSound.OnBindEventClick(BtnClick);

        // Each button must have children named ImageOpen and ImageClose. If a child is missing,
        // Find returns null and reading gameObject then throws.
        m_musicOpen = m_btnMusic.transform.Find("ImageOpen").gameObject;
        m_musicClose = m_btnMusic.transform.Find("ImageClose").gameObject;
        m_soundOpen = m_btnSound.transform.Find("ImageOpen").gameObject;
        m_soundClose = m_btnSound.transform.Find("ImageClose").gameObject;

        MusicSet();
        SoundSet();
    }

    protected override void OnHide()
    {
        base.OnHide();
    }

    protected override void OnShow()
    {
        base.OnShow();
        MusicSet();
        SoundSet();
    }

    private void MusicSet()
    {
        if (RBPlayerData.Instance.pMusic == 0)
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
        if (RBPlayerData.Instance.pSound == 0)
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

    private void BtnClick(GameObject go)
    {
        if (m_btnClose.gameObject == go)
        {
            Hide();
        }
        else if (m_btnSure.gameObject == go)
        {
            Hide();
        }
        else if (m_btnMusic.gameObject == go)
        {
            // Turning music on starts the bgm_main background track right away. Turning it off
            // stops the background before clearing the flag.
            if (RBPlayerData.Instance.pMusic == 0)
            {
                RBPlayerData.Instance.pMusic = 1;
                SEHAudioManager.Instance.PlayAudio("bgm_main", true, true, AudioType.BgMusic);
            }
            else
            {
                SEHAudioManager.Instance.StopBackground();
                RBPlayerData.Instance.pMusic = 0;
            }
            MusicSet();
            RBPlayerData.Instance.Save();
        }
        else if (m_btnSound.gameObject == go)
        {
            // Sound only changes the stored flag; no audio is started or stopped here.
            if (RBPlayerData.Instance.pSound == 0)
            {
                RBPlayerData.Instance.pSound = 1;
            }
            else
            {
                RBPlayerData.Instance.pSound = 0;
            }
            SoundSet();
            RBPlayerData.Instance.Save();
        }
    }

#endregion

}

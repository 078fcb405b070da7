/*
 * Settings page with close, about, music and sound buttons. OnShow copies the music and sound
 * flags from RCPlayerData into the toggle visuals. It shows the about button only when
 * SystemCaller reports about text. Each toggle click flips the matching flag and redraws its
 * toggle, and the player data is saved after every click.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 登录设置
/// </summary>
public class CMSettingPanel : UIBoxBase
{
    private UIButton mBtnClose;//关闭按钮
    private UIButton mBtnMusic;
    private UIButton mBtnSound;
    private UIButton mBtnAbout;

    private RCPlayerData pd;

    private CMUIAbout mCMUIAbout;
    protected override void OnCreate()
    {
        mBtnClose = GetElement<UIButton>("Content/CloseContent/BtnClose");
        mBtnClose.OnBindEventClick(OnButtonClick);

        mBtnAbout = GetElement<UIButton>("Content/BtnAbout");
        mBtnAbout.OnBindEventClick(OnButtonClick);

        mBtnMusic = GetElement<UIButton>("Content/Paper/Music/BtnMusic");
        mBtnMusic.NeedAnimate = false;
        mBtnMusic.OnBindEventClick(OnButtonClick);
        mBtnSound = GetElement<UIButton>("Content/Paper/Sound/BtnSound");
        mBtnSound.NeedAnimate = false;
        mBtnSound.OnBindEventClick(OnButtonClick);

        mCMUIAbout = GetElement<CMUIAbout>("CMUIAbout");
        mCMUIAbout.Hide();
    }

    protected override void OnShow()
    {
        base.OnShow();
        pd = RCPlayerData.Instance;

        CommonRefresh(mBtnMusic.transform, pd.pIsMusic);
        CommonRefresh(mBtnSound.transform, pd.pIsSound);
         mBtnAbout.Show();
        // A null or empty about text hides the about button again right after it was shown.
        if(string.IsNullOrEmpty(SystemCaller.Instance.AboutInfo()))
        {
            mBtnAbout.Hide();
        }
        

    }

    /// <summary>
    /// Each toggle's transform needs at least two children. Every child is deactivated, then child
    /// 0 is shown for on and child 1 for off.
    /// </summary>
    private void CommonRefresh(Transform go, bool isOpen = true)
    {
        for (int i = 0, max = go.childCount; i < max; i++)
        {
            go.GetChild(i).gameObject.SetActive(false);
        }
        if (isOpen)
        {
            //开启
            go.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            //关闭
            go.GetChild(1).gameObject.SetActive(true);
        }
    }

    protected override void OnButtonClick(GameObject go)
    {
        if (go == mBtnClose.gameObject)
        {
            Hide();
        }
        else if (go == mBtnMusic.gameObject)
        {
            pd.pIsMusic = !pd.pIsMusic;
            CommonRefresh(mBtnMusic.transform, pd.pIsMusic);
            // Only the music toggle calls into the audio manager, passing the new flag.
            SEHAudioManager.Instance.ResumeBGM(pd.pIsMusic);
        }
        else if (go == mBtnSound.gameObject)
        {
            pd.pIsSound = !pd.pIsSound;
            CommonRefresh(mBtnSound.transform, pd.pIsSound);
        }
        else if (go == mBtnAbout.gameObject)
        {
            if (mCMUIAbout != null)
            {
                mCMUIAbout.Show();               
            }
        }
        // Save runs after every click, whichever branch ran, including close and about.
        pd.Save();
    }



    
}

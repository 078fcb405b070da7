/*
 * Detail pane for the selected mode. Ids other than 3 show the CMUISelectInfo difficulty list, and
 * id 3 shows CMUIRank with an editor button. Either start button reports the mode and a difficulty
 * through OnStartEvent: the list's selected slot, or 0 for mode 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class CMUILevelInfo : UIElement
{
    private const string PATH = "Image/CM/CMLevelPanel/{0}";

    private UIButton mBtnStartNormal;
    private UIButton mBtnStartRank;
    private UIButton mBtnEditor;
    private UIImage mImgBG;

    /// <summary>
    /// Starts at 0, so the first RefreshUI with id 1, 2 or 3 always runs.
    /// </summary>
    private int mId;
    // 1.2合集
    private CMUISelectInfo mCMUISelectInfo;

    // 3.刷脸合集
    private CMUIRank mCMUIRank;

    public delegate void VoidDelegate(int type, int id);
    public VoidDelegate OnStartEvent;

    protected override void OnCreate()
    {
        mBtnStartNormal = GetElement<UIButton>("CMUISelectInfo/BtnStartNormal");
        mBtnStartNormal.OnBindEventClick(ButtonClick);

        mBtnStartRank = GetElement<UIButton>("CMUIRank/BtnStartRank");
        mBtnStartRank.OnBindEventClick(ButtonClick);

        mBtnEditor = GetElement<UIButton>("BtnEditor");
        mBtnEditor.OnBindEventClick(ButtonClick);

        mImgBG = GetElement<UIImage>("BG");

        mCMUISelectInfo = GetElement<CMUISelectInfo>("CMUISelectInfo");
        mCMUIRank = GetElement<CMUIRank>("CMUIRank");
    }

    public void RefreshUI(int id, bool isHandMode)
    {
        // Re-selecting the shown id returns here, so isHandMode is ignored and the list keeps its
        // current selection.
        if (mId == id) return;

        mId = id;

        mBtnEditor.Hide();

        if (mId != 3)
        {
            if (mCMUISelectInfo != null)
            {
                mCMUISelectInfo.Show();
                mCMUISelectInfo.RefreshUI(mId, isHandMode);
            }
            if (mCMUIRank != null)
            {
                mCMUIRank.Hide();
            }
        }
        else
        {
            mBtnEditor.Show();

            if (mCMUIRank != null)
            {
                mCMUIRank.Show();

                if(isHandMode)
                {
                    // The rank view's appear animation plays only for a hand selection.
                    mCMUIRank.DisplayAppear();
                }
            }
            if (mCMUISelectInfo != null)
            {
                mCMUISelectInfo.Hide();
            }
       
        }
    }

    private void ButtonClick(GameObject go)
    {
        if (go == mBtnStartNormal.gameObject || go == mBtnStartRank.gameObject)
        {
            if (mId != 3)
            {
                // Without a difficulty list there is no selected slot to report, so the start is
                // dropped.
                if (mCMUISelectInfo == null)
                {
                    return;
                }

                if (OnStartEvent != null)
                {
                    OnStartEvent(mId, mCMUISelectInfo.pSelectId);
                }
            }
            else
            {
                if (OnStartEvent != null)
                {
                    OnStartEvent(mId, 0);
                }
            }
        }
        else if (go == mBtnEditor.gameObject)
        {
            if (mCMUIRank != null)
            {
                mCMUIRank.DisplayRankEditorPanel();
            }
        }
    }

    /// <summary>
    /// The degree is the new 1-based rank and is passed to the list unchanged.
    /// </summary>
    public void DisplayDegreeEft(int degree)
    {
        if (mCMUISelectInfo != null)
        {
            mCMUISelectInfo.DisplayDegreeEft(degree);
        }
    }
}

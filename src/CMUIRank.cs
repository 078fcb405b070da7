/*
 * Rank board element. OnCreate pre-creates pMaxRankItem CMRankItem rows, sizes the scroll content
 * to fit them and collects every Graphic for the fade-in. OnShow loads the top entries and the
 * player's rank from RCPlayerData, fills the personal info panel and the rows, and opens the rank
 * editor on first use. DisplayAppear zeroes all alphas and Update fades them back toward 1. The
 * editor's save callback redraws the rows and the info panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 排行榜
/// </summary>
public class CMUIRank : UIElement
{

    private UIButton mBtnEditor;//修改按钮
    private CMUIRankInfo mCMUIRankInfo;//个人信息面板

    private RCPlayerData pd;
    private Dictionary<int, string> mDicRank;

    private GameObject mObjOrigin;

    private List<CMRankItem> mListRankItem = new List<CMRankItem>();

    private int mPlayRank;//玩家排名
    private List<Graphic> mGraphics = new List<Graphic>();
    private bool mIsAppear;
    public bool pIsAppear { set { mIsAppear = value; } }

    protected override void OnCreate()
    {
        mCMUIRankInfo = GetElement<CMUIRankInfo>("Rank/Board/CMUIRankInfo");

        mObjOrigin = transform.FindChild("Rank/Board/ScrollView/Viewport/Content/Item").gameObject;
        mObjOrigin.SetActive(false);

        CMRankItem mRankItem = null;
        for (int i = 0, max = GlobalInitValue.pMaxRankItem; i < max; i++)
        {
            mRankItem = AddElement<CMRankItem>(mObjOrigin, "item" + i);
            mListRankItem.Add(mRankItem);
        }

        RectTransform rectTransform = transform.FindChild("Rank/Board/ScrollView/Viewport/Content").GetComponent<RectTransform>();
        GridLayoutGroup gridLayoutGroup = rectTransform.GetComponent<GridLayoutGroup>();

        Vector2 mSizeDelta = rectTransform.sizeDelta;
        // The content height fits every row: top padding, n cells and n-1 gaps. For example, 20
        // rows of 100 with 10 spacing and padding 5 give 5 + 2000 + 190 = 2195.
        mSizeDelta.y = gridLayoutGroup.padding.top + mListRankItem.Count * gridLayoutGroup.cellSize.y + (mListRankItem.Count - 1) * gridLayoutGroup.spacing.y;
        rectTransform.sizeDelta = mSizeDelta;

        mGraphics.AddRange(transform.FindChild("Rank/Board").GetComponentsInChildren<Graphic>());

        for (int i = 0, max = mListRankItem.Count; i < max; i++)
        {
            mGraphics.AddRange(mListRankItem[i].transform.GetComponentsInChildren<Graphic>());
        }
    }

    private void Update()
    {
        if (mIsAppear)
        {
            for (int i = 0, max = mGraphics.Count; i < max; i++)
            {
                Color color = mGraphics[i].color;
                // Each frame, alpha moves a deltaTime share of the remaining gap toward 1, so the
                // fade eases out. At 60 fps an alpha of 0 becomes about 0.017.
                color.a = Mathf.Lerp(color.a, 1, Time.deltaTime);
                mGraphics[i].color = color;
                // Only the last collected graphic is tested. Once its alpha reaches 0.95, every
                // graphic snaps to 1 and the fade stops.
                if (i == max - 1)
                {
                    if (color.a >= 0.95f)
                    {
                        mIsAppear = false;
                        ResetAllGraphic();
                    }
                }

            }
        }
    }

    protected override void OnShow()
    {
        base.OnShow();
        pd = RCPlayerData.Instance;
        mPlayRank = 0;
        // GetRankTop20 returns the board entries and writes the player's position into mPlayRank.
        // The info panel and the save callback both reuse that value.
        mDicRank = pd.GetRankTop20(out mPlayRank);

        if (mCMUIRankInfo != null)
        {
            mCMUIRankInfo.RefreshUI(mPlayRank);
            mCMUIRankInfo.Show();
        }

        RefreshUI();

        // Snaps every graphic to full alpha and stops any fade left running from an earlier
        // showing.
        ResetDateInfo();

        if (!pd.pIsFirstRankEditor)
        {
            DisplayRankEditorPanel();
        }
    }


    /// <summary>
    /// 刷新UI
    /// </summary>
    private void RefreshUI()
    {
        int i = 0;
        foreach (var item in mDicRank)
        {
            // 23012|20160622
            string[] mArraySelf = item.Value.Split('|');
            // Rows are filled in dictionary enumeration order with rank i + 1. The key becomes the
            // name index and the text before '|' becomes the score. The dictionary must hold no
            // more entries than there are rows.
            mListRankItem[i].InitItem(i + 1, item.Key, int.Parse(mArraySelf[0]), mArraySelf[1]);
            mListRankItem[i].Show();

            i++;
        }
    }

    /// <summary>
    /// 重置时间
    /// </summary>
    private void ResetDateInfo()
    {
        ResetAllGraphic();
    }


    protected override void OnHide()
    {
        base.OnHide();
        mIsAppear = false;
    }


    private void OnButtonClick(GameObject go)
    {
        if (go == mBtnEditor.gameObject)
        {
            DisplayRankEditorPanel();
        }
    }

    /// <summary>
    /// 排行榜编辑器
    /// </summary>
    public void DisplayRankEditorPanel()
    {
        CMRankEditorPanel mCMRankEditorPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<CMRankEditorPanel>(null, null);
        if (mCMRankEditorPanel != null)
        {
            // The callback redraws the rows and the info panel with the mPlayRank read in OnShow;
            // the rank is not fetched again.
            mCMRankEditorPanel.SetSaveAction((bool flag) =>
            {
                RefreshUI();

                if (mCMUIRankInfo != null)
                {
                    mCMUIRankInfo.RefreshUI(mPlayRank);
                    mCMUIRankInfo.Show();
                }
            });
            mCMRankEditorPanel.Show();
        }
    }

    void OnDestroy()
    {
        for (int i = 0, max = mListRankItem.Count; i < max; i++)
        {
            Destroy(mListRankItem[i].gameObject);
        }
        mListRankItem.Clear();
    }


    private void ResetAllGraphic()
    {
        for (int i = 0, max = mGraphics.Count; i < max; i++)
        {
            Color color = mGraphics[i].color;
            color.a = 1;
            mGraphics[i].color = color;
        }
        mIsAppear = false;
    }


    /// <summary>
    /// 播放出现
    /// </summary>
    public void DisplayAppear()
    {
        for (int i = 0, max = mGraphics.Count; i < max; i++)
        {
            Color color = mGraphics[i].color;
            color.a = 0;
            mGraphics[i].color = color;
        }
        // Setting pIsAppear true starts the same fade, but from the current alphas and without
        // this zeroing.
        mIsAppear = true;
    }
}

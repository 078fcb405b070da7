/*
 * Personal rank card. RefreshUI shows the given rank as text when it is 100 or less, and the
 * unranked image otherwise. It then fills the best endless score, name, head and title sprite from
 * RCPlayerData and RCUILogic.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 排行榜个人履历
/// </summary>
public class CMUIRankInfo : UIElement
{

    private const string PATH = "Image/CM/CMRankPanel/{0}";
    private const string TASKPATH = "Image/CM/CMTaskPanel/{0}";

    private UIImage mImgUnRank;
    private UIText mTxtRank;
    private UIText mTxtScore;
    private UIText mTxtName;
    private UIImage mImgHead;
    private UIImage mImgTitle;


    protected override void OnCreate()
    {
        mImgUnRank = GetElement<UIImage>("ImgUnRank");
        mTxtRank = GetElement<UIText>("Rank");
        mTxtScore = GetElement<UIText>("Score");
        mTxtName = GetElement<UIText>("Name");
        mImgHead = GetElement<UIImage>("Head");
        mImgTitle = GetElement<UIImage>("Title");

    }

    public void RefreshUI(int rank)
    {
        RCPlayerData pd = RCPlayerData.Instance;

        mImgUnRank.Hide();
        mTxtRank.Hide();
        // Both markers are hidden first, so exactly one of them is visible afterwards. For
        // example, rank 101 shows only the unranked image.
        if (rank <= 100)
        {
            mTxtRank.SetText(rank);
            mTxtRank.Show();
        }
        else
        {
            mImgUnRank.Show();
        }

        mTxtScore.SetText(pd.pBestEndlessDis);

        mTxtName.SetText(pd.pRankName);

        mImgHead.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, pd.pRankHead)));

        int rankID = 0;
        int curRank = RCUILogic.Instance.GetRank(out rankID);
        // The title sprite name appends GetRank's result, so a result of 2 loads "ph_a_02".
        mImgTitle.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "ph_a_0" + curRank)));
    }
}

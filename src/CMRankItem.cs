/*
 * Fills one rank-board row: position, score, optional medal image, name, head and title sprite. A
 * nameIndex of -1 draws the player's own name, head and title from RCPlayerData and RCUILogic. Any
 * other index takes the name from CMRankInfoData and picks the head and title at random.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 排行榜子项
/// </summary>
public class CMRankItem : UIElement
{
    private const string PATH = "Image/CM/CMRankPanel/{0}";
    private const string TASKPATH = "Image/CM/CMTaskPanel/{0}";

    private UIText mTxtNO;
    private UIText mTxtName;
    private UIText mTxtScore;
    private UIImage mImgHead;
    private UIImage mImgNO;
    private UIImage mImgTitle;


    protected override void OnCreate()
    {
        mTxtNO = GetElement<UIText>("TxtNO");
        mTxtName = GetElement<UIText>("Name");
        mTxtScore = GetElement<UIText>("Text");
        mImgHead = GetElement<UIImage>("Head");
        mImgNO = GetElement<UIImage>("ImgNO");
        mImgTitle = GetElement<UIImage>("Title");
    }


    /// <summary>
    /// 初始化子项
    /// </summary>
    /// <param name="rank">排名</param>
    /// <param name="nameIndex">名字序列-1为自己</param>
    /// <param name="score">所得分数</param>
    public void InitItem(int rank, int nameIndex, int score, string name)
    {
        RCPlayerData pd = RCPlayerData.Instance;

        mTxtNO.SetText(rank.ToString());

        mTxtScore.SetText(score.ToString());

        //默认不显示
        mImgNO.Hide();
        mTxtNO.Show();

        // Any rank of 3 or less swaps the number text for a medal sprite sized to its native size.
        // The sprite name is built by appending the rank, so rank 2 loads "ph_jp_02".
        if (rank <= 3)
        {
            mImgNO.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "ph_jp_0" + rank)));
            mImgNO.Show();
            mImgNO.image.SetNativeSize();
            mTxtNO.Hide();
        }

        if (nameIndex == -1)
        {
            mTxtName.SetText(pd.pRankName);
            mImgHead.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, pd.pRankHead)));
            int rankID = 0;
            int curRank = RCUILogic.Instance.GetRank(out rankID);
            mImgTitle.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "ph_a_0" + curRank)));
        }
        else
        {
            if (!ConfigDataT<CMRankInfoData>.dataMap.ContainsKey(nameIndex))
            {
                Debug.Log("名字序列错误=" + nameIndex);
                // An unknown index returns after rank and score are set, leaving name, head and
                // title from the row's previous use.
                return;
            }

            mTxtName.SetText(ConfigDataT<CMRankInfoData>.dataMap[nameIndex].pName);

            string[] mArrayHeadImg = new string[] { "ph_tx_01", "ph_tx_02", "ph_tx_03", "ph_tx_04", "ph_tx_05" };
            mImgHead.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, mArrayHeadImg[Random.Range(0, mArrayHeadImg.Length)])));


            // Random.Range with ints excludes the upper bound, so the title index is 1, 2 or 3.
            // Head and title are rerolled on every InitItem call.
            int curRank = Random.Range(1, 4);
            mImgTitle.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "ph_a_0" + curRank)));
        }

    }


}

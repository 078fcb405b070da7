/*
 * One shop entry built from a CMShopData row. InitItem sets the content sprite, the price hint
 * text with its font size, visibility and alpha, the cost icon and value for spill-0 rows, and the
 * buy button sprite. Several of these choices are driven by SystemCaller switches. It ends by
 * calling DisplayHadUI, which swaps the buy button for a purchased mark. Clicking buy raises
 * OnItemBuy with the shop id.
 */
using UnityEngine;

/// <summary>
/// 商店注册子项
/// </summary>
public class CMShopItem : UIElement
{
    private const string HINTCONTENT = "信息费:{0}元";
    private const int BIGFONTSIZE = 25;
    private const int SMALLFONTSIZE = 20;
    private const string SHOPPATH = "Image/CM/CMShopPanel/{0}";
    private const string COMMONPATH = "Image/CM/CMCommon/{0}";
    private const string GETPATH = "Image/CM/CMGetPanel/{0}";
    private UIImage mContent;
    private UIImage mHad;
    private UIImage mImgBtn;
    private UIText mHint;
    private UIText mTxtCost;//升级所需金币
    private UIImage mImgCost;
    private UIButton mBtnBuy;
    private int mShopId;

    public int pShopId { get { return mShopId; } }

    public ItemDelegate OnItemBuy;

    protected override void OnCreate()
    {
        mContent = GetElement<UIImage>("Content");
        mHint = GetElement<UIText>("Hint");
        mHad = GetElement<UIImage>("Had");
        mBtnBuy = GetElement<UIButton>("BtnBuy");
        mBtnBuy.OnBindEventClick(ButtonClick);
        mImgBtn = GetElement<UIImage>("BtnBuy/Image");
        mImgCost = GetElement<UIImage>("Cost");
        mTxtCost = GetElement<UIText>("Cost/Text");
    }

    public void InitItem(int id)
    {
        mShopId = id;
        // InitItem expects id to be a key of the CMShopData table; it has no branch for a missing
        // row.
        mContent.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(SHOPPATH, ConfigDataT<CMShopData>.dataMap[mShopId].artId)));

        // PublishMentGame 1 uses the smaller font and any other value the larger. Both branches
        // format costHintId into the hint the same way.
        if(SystemCaller.Instance.PublishMentGame() == 1)
        {
            mHint.board.fontSize = SMALLFONTSIZE;
            mHint.SetText(string.Format(HINTCONTENT, ConfigDataT<CMShopData>.dataMap[mShopId].costHintId));
            if (SystemCaller.Instance.EAni_Function() == 1)
            {
                // costHintId is compared as a string, so only the exact text "29" is shown as 30
                // when EAni_Function returns 1.
                if (ConfigDataT<CMShopData>.dataMap[mShopId].costHintId == "29")
                {
                    mHint.SetText(string.Format(HINTCONTENT, 30));
                }
            }
        }
        else
        {
            mHint.board.fontSize = BIGFONTSIZE;
            mHint.SetText(string.Format(HINTCONTENT, ConfigDataT<CMShopData>.dataMap[mShopId].costHintId));

            if (SystemCaller.Instance.EAni_Function() == 1)
            {
                if (ConfigDataT<CMShopData>.dataMap[mShopId].costHintId == "29")
                {
                    mHint.SetText(string.Format(HINTCONTENT, 30));
                }
            }
        }

        //获取方式物品       
        if(ConfigDataT<CMShopData>.dataMap[mShopId].spill == 0)
        {
            mHint.Hide();
            mImgCost.Show();
            mImgCost.SetSprit(ObjectLoader.GetSpriteBySpriteHolder (string.Format(GETPATH,ConfigDataT<CMShopData>.dataMap[mShopId].costItem)));
            mTxtCost.SetText (ConfigDataT<CMShopData>.dataMap[mShopId].costValue);
        }
        else
        {
            mHint.Show();
            mImgCost.Hide();
        }

        // ShowTip_Function 0 hides the hint even for spill-1 rows. Otherwise only spill 1 forces
        // it visible, and other spill values keep the state set above.
        if(SystemCaller.Instance.ShowTip_Function() == 0)
        {
            mHint.Hide();
        }
        else
        {
            if(ConfigDataT<CMShopData>.dataMap[mShopId].spill == 1)
            {
                mHint.Show();
            }
        }

        // The hint alpha is 0.9, 0.5 or 1 for switch values 0, 1 and 2. Any other value leaves the
        // hint color unchanged.
        if(SystemCaller.Instance.ShowTipHD_Function() == 0)
        {
            mHint.SetColor(new Color(1,1,1,0.9f));
        }
        else if(SystemCaller.Instance.ShowTipHD_Function() == 1)
        {
            mHint.SetColor(new Color(1, 1, 1, 0.5f));
        }
        else if (SystemCaller.Instance.ShowTipHD_Function() == 2)
        {
            mHint.SetColor(new Color(1, 1, 1, 1));
        }

        // Buy_Function values 0, 1 and 2 select the three COMMONPATH button sprites. Other values
        // keep the current sprite.
        if(SystemCaller.Instance.Buy_Function() == 0) 
        {
            mImgBtn.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(COMMONPATH, "LQ")));
        }
        else if (SystemCaller.Instance.Buy_Function() == 1)
        { 
            mImgBtn.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(COMMONPATH, "GM")));
        }
        else if (SystemCaller.Instance.Buy_Function() == 2)
        {
            mImgBtn.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(COMMONPATH, "QG")));
        }

        DisplayHadUI();
    }

    private void ButtonClick(GameObject go)
    {
        if (OnItemBuy != null)
        {
            OnItemBuy(mShopId);
        }
    }

    /// <summary>
    /// 限制购买则显示
    /// </summary>
    public void DisplayHadUI()
    {
        // A limit value of exactly 1 counts as purchased; every other value shows the buy button.
        // Being public, this can be called again to refresh the item without re-running InitItem.
        int mLimitCount = RCPlayerData.Instance.GetShopLimit(mShopId);
        if (mLimitCount == 1)//显示已购买UI
        {
            mHad.Show();
            mBtnBuy.Hide();
        }
        else
        {
            mHad.Hide();
            mBtnBuy.Show();
        }
    }


    //要暴露出去的委托
    public delegate void ItemDelegate(int itemID);
}

/*
 * Displays one pre-game shop entry from CMShopData: a background, the owned count of the item it
 * grants, and either a used mark, a Use button, or a Buy button with a price or a purchase-mode
 * image. RefreshUI rebuilds the whole state from config and RCPlayerData, so it must run after mId
 * is set; SetItem does both. Button presses are forwarded to the owning panel through three int
 * callbacks, and Use also switches the item to its used state locally before its callback runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class CMGameBuyItem : UIElement
{
    private const string PATH = "Image/CM/CMGameBuyPanel/{0}";
    private const string GETPATH = "Image/CM/CMGetPanel/{0}";
    private UIImage mImgBG;
    private UIText mTxtNum;
    private UIButton mBtnBuy;
    private UIText mTxtCost;
    private UIImage mImgProp;
    private UIImage mImgBuy;
    private UIButton mBtnUse;
    private UIImage mImgHad;
    private UIButton mBtnDetail;
    private UIImage mImgDetail;
    public VoidDelegate OnItemBuy;
    public VoidDelegate2 OnItemUse;
    public VoidDelegate3 OnItemShow;
    private int mId;
    private RCPlayerData pd;
    private int mPropNum;
    private int mPropId;
    private bool mIsUse;

    public int pId
    {
        get
        {
            return mId;
        }
    }

    /// <summary>
    /// Write-only; the panel resets it to false on each show, and RefreshUI reads it to show only
    /// the used mark.
    /// </summary>
    public bool pIsUse
    {
        set
        {
            mIsUse = value;
        }
    }

    protected override void OnCreate()
    {
        mImgBG = GetElement<UIImage>(string.Empty);
        mTxtNum = GetElement<UIText>("Num/Text");
        mBtnBuy = GetElement<UIButton>("BtnBuy");
        mBtnBuy.OnBindEventClick(ButtonClick);
        mTxtCost = GetElement<UIText>("BtnBuy/TxtCost");
        mImgProp = GetElement<UIImage>("BtnBuy/TxtCost/ImgProp");
        mImgBuy = GetElement<UIImage>("BtnBuy/ImgBuy");
        mBtnUse = GetElement<UIButton>("BtnUse");
        mBtnUse.OnBindEventClick(ButtonClick);
        mImgHad = GetElement<UIImage>("ImgHad");
        mBtnDetail = GetElement<UIButton>("BtnDetail");
        mBtnDetail.OnBindEventClick(ButtonClick);
        mImgDetail = GetElement<UIImage>("Detail/Image");
    }

    /// <summary>
    /// Sets the shop id, rebuilds the display, and shows or hides the detail box.
    /// </summary>
    public void SetItem(int id,bool isNeedDetail = false)
    {
        mId = id;
        RefreshUI();
        DisplayDetail(isNeedDetail);
    }

    public void DisplayDetail(bool isActive)
    {
        // Toggles the detail image's parent, so the whole detail box shows or hides.
        mImgDetail.transform.parent.gameObject.SetActive(isActive);
    }

    private void DisplayNum()
    {
        mPropNum = pd.GetPropNum(mPropId);
        mTxtNum.SetText(mPropNum);
    }

    public void RefreshUI()
    {
        pd = RCPlayerData.Instance;
        mImgBG.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, ConfigDataT<CMShopData>.dataMap[mId].pImgGameBuy)));
        // The granted prop is the first key of getItem in the dictionary's enumeration order; any
        // further keys are not counted here.
        var list = new List<int>(ConfigDataT<CMShopData>.dataMap[mId].getItem.Keys);
        mPropId = list[0];
        DisplayNum();
        // Everything is hidden first so that exactly one of the states below ends up visible.
        mImgHad.Hide();
        mTxtCost.Hide();
        mImgBuy.Hide();
        mBtnUse.Hide();
        mBtnBuy.Hide();
        // A used item shows only its mark and returns early, leaving the detail sprite as it was.
        if (mIsUse)
        {
            mImgHad.Show();
            return;
        }
        else
        {
            if (mPropNum > 0)
            {
                mBtnUse.Show();
            }
            else
            {
                mBtnBuy.Show();
                // Entries with spill 1 show an image chosen by the Buy_Function result (0, 1 or
                // anything else) instead of a price; other entries show the cost item icon and
                // amount.
                if (ConfigDataT<CMShopData>.dataMap[mId].spill == 1)
                {
                    if (SingletonNoMono<SystemCaller>.Instance.Buy_Function() == 0)
                    {
                        mImgBuy.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "lq")));
                    }
                    else if (SingletonNoMono<SystemCaller>.Instance.Buy_Function() == 1)
                    {
                        mImgBuy.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "gm")));
                    }
                    else
                    {
                        mImgBuy.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "qg")));
                    }
                    mImgBuy.Show();
                }
                else
                {
                    mImgProp.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(GETPATH, ConfigDataT<CMShopData>.dataMap[mId].costItem)));
                    mTxtCost.SetText(ConfigDataT<CMShopData>.dataMap[mId].costValue);
                    mTxtCost.Show();
                }
            }
        }
        mImgDetail.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, ConfigDataT<CMShopData>.dataMap[mId].pImgGameBuy + "_A")));
    }

    private void ButtonClick(GameObject go)
    {
        if (go == mBtnBuy.gameObject)
        {
            if (OnItemBuy != null)
            {
                OnItemBuy(mId);
            }
        }
        else if (go == mBtnUse.gameObject)
        {
            // UseEvent runs only when a listener is set, so an item with no listener never changes
            // its own state.
            if (OnItemUse != null)
            {
                UseEvent();
                OnItemUse(mId);
            }
        }
        else if (go == mBtnDetail.gameObject)
        {
            if (OnItemShow != null)
            {
                OnItemShow(mId);
            }
        }
    }

    /// <summary>
    /// Marks the item used and hides both buttons; the IsPropEnough result is ignored, and the
    /// count is read again from player data afterward.
    /// </summary>
    private void UseEvent()
    {
        mIsUse = true;
        mBtnBuy.Hide();
        mBtnUse.Hide();
        mImgHad.Show();
        pd.IsPropEnough(mPropId, 1);
        DisplayNum();
    }

    /// <summary>
    /// Three delegate types share the same int signature, one for each callback.
    /// </summary>
    public delegate void VoidDelegate(int id);
    public delegate void VoidDelegate2(int id);
    public delegate void VoidDelegate3(int id);
}

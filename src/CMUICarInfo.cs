/*
 * Shows details for one car: its title image, four upgrade rows, and a button that selects, buys
 * or marks the car as in use. RefreshUI loads the car's unlock state and fills the rows, and
 * RefreshBtn then picks the button's look from that state and the player's current car. Row
 * upgrades come back through OnItemBuy, which checks the cost, raises the level, saves and plays
 * an effect, keeping pIsPlayEft true until the effect's callback. The main button passes the id
 * and unlock state to OnItemSelect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CMUICarInfo : UIElement
{
    private const string PATH = "Image/CM/CMCarPanel/{0}";
    private const string GETPATH = "Image/CM/CMGetPanel/{0}";
    private UIImage mImgTitle;
    private GameObject mOriginCarItem;
    private UIButton mBtnBuy;
    private List<CMCarItem> mListCarItem = new List<CMCarItem>();
    public VoidDelegate OnItemSelect;
    private bool mIsUnLock;
    private int mId;
    private UIText mTxtUse;
    private UIImage mImgHad;
    private UIText mTxtCost;
    private UIImage mImgProp;
    /// <summary>
    /// True while an upgrade effect plays; the car panel ignores its buttons during that time.
    /// </summary>
    private bool mIsPlayEft;
    private RCPlayerData pd;

    public bool pIsPlayEft
    {
        get
        {
            return mIsPlayEft;
        }
    }
    protected override void OnCreate()
    {
        mImgTitle = GetElement<UIImage>("BG/TitleContent/Title");
        mOriginCarItem = transform.FindChild("BG/CarItem").gameObject;
        mOriginCarItem.SetActive(false);
        var parentTrans = transform.FindChild("BG/CarInfo");
        CMCarItem carItem = null;
        // Four rows, one per upgrade type; row index i is the type number used in OnItemBuy, so
        // the order must match.
        for (int i = 0; i < 4; i++)
        {
            carItem = AddElement<CMCarItem>(mOriginCarItem, "item" + i);
            carItem.transform.SetParent(parentTrans);
            carItem.OnItemBuy = OnItemBuy;
            mListCarItem.Add(carItem);
        }
        mBtnBuy = GetElement<UIButton>("BtnBuy");
        mBtnBuy.OnBindEventClick(ButtonClick);
        mTxtUse = GetElement<UIText>("BtnBuy/Text");
        mTxtCost = GetElement<UIText>("BtnBuy/Cost");
        mImgProp = GetElement<UIImage>("BtnBuy/Cost/Image");
        mImgHad = GetElement<UIImage>("BtnBuy/ImgHad");
    }

    /// <summary>
    /// Sets pd, mId and mIsUnLock before RefreshBtn, which reads all three, then clears the effect
    /// flag.
    /// </summary>
    public void RefreshUI(int id)
    {
        mImgTitle.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, ConfigDataT<CMCarData>.dataMap[id].pImgName)));
        pd = RCPlayerData.Instance;
        mIsUnLock = pd.GetUnLockCar(id);
        mId = id;
        RefreshBtn();
        for (int i = 0, max = mListCarItem.Count; i < max; i++)
        {
            mListCarItem[i].InitItem(mId, i, mIsUnLock);
            mListCarItem[i].Show();
        }
        mIsPlayEft = false;
    }

    /// <summary>
    /// Relies on the state from the last RefreshUI; the car panel calls this on its own after
    /// changing the current car.
    /// </summary>
    public void RefreshBtn()
    {
        mTxtUse.Hide();
        mTxtCost.Hide();
        mImgHad.Hide();
        mBtnBuy.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "anniu_A")));
        // Owned cars show a mark: one sprite when this car is current, and another with the normal
        // button sprite when it is not.
        if (mIsUnLock)
        {
            var str = "yxz";
            if (pd.pInGameCarName != mId)
            {
                str = "xz_A";
                mBtnBuy.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "anniu")));
            }
            mImgHad.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, str)));
            mImgHad.image.SetNativeSize();
            mImgHad.Show();
        }
        else
        {
            // A cost of "0" shows a text label; otherwise "item:count" is split to show the item
            // icon and the amount.
            if (ConfigDataT<CMCarData>.dataMap[mId].pBuyCost.Equals("0"))
            {
                mTxtUse.SetText("购买");
                mTxtUse.Show();
            }
            else
            {
                var tempArr = ConfigDataT<CMCarData>.dataMap[mId].pBuyCost.Split(':');
                mImgProp.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(GETPATH, tempArr[0])));
                mTxtCost.SetText(tempArr[1]);
                mTxtCost.Show();
            }
        }
    }

    /// <summary>
    /// type picks which level indexes pUpCost: 0 speed, 1 acceleration, 2 NO2, 3 defense; the
    /// current level is the index, so level 2 reads the third cost entry.
    /// </summary>
    private void OnItemBuy(CMCarBase infoBase,int type)
    {
        string cost = string.Empty;
        switch (type)
        {
            case 0:
                cost = ConfigDataT<CMCarData>.dataMap[infoBase.pId].pUpCost[infoBase.pCurSpeedLvl];
                break;
            case 1:
                cost = ConfigDataT<CMCarData>.dataMap[infoBase.pId].pUpCost[infoBase.pCurAcceLvl];
                break;
            case 2:
                cost = ConfigDataT<CMCarData>.dataMap[infoBase.pId].pUpCost[infoBase.pCurNO2Lvl];
                break;
            case 3:
                cost = ConfigDataT<CMCarData>.dataMap[infoBase.pId].pUpCost[infoBase.pCurDefLvl];
                break;
        }
        // An empty or null cost entry, or a type outside 0 to 3, stops here without charging
        // anything.
        if (string.IsNullOrEmpty(cost))
        {
            return;
        }
        // Upgrade costs use '*' as the separator, unlike the ':' in buy costs; for example, "7*50"
        // checks item 7 for 50.
        var arr = cost.Split('*');
        if (pd.IsPropEnough(int.Parse(arr[0]), int.Parse(arr[1])))
        {
            //0:喷射击
            //1:加速
            //2:氮气
            //3:护盾

            SingletonNoMono<SystemCaller>.Instance.OnEvent("useract", "CMCarPanel", "2");
            // Set before the effect starts and cleared only in the effect callback, which blocks
            // car switching meanwhile.
            mIsPlayEft = true;
            pd.SetResetInfo(EGlobalResetDayInfo.DayCollectUpCar , 1);
            SEHAudioManager.Instance.PlayAudio("Car_Update", false, true, AudioType.Sound);
            switch (type)
            {
                case 0:
                    infoBase.pCurSpeedLvl++;
                    pd.SetCMCarBase(infoBase);

                    pd.Save();
                    mListCarItem[type].PlayUpEffect(infoBase.pCurSpeedLvl, (flag)=> 
                    {
                        mIsPlayEft = false;
                        mListCarItem[type].RefreshUI();
                    });
                    break;
                case 1:
                    infoBase.pCurAcceLvl++;
                    pd.SetCMCarBase(infoBase);

                    pd.Save();
                    mListCarItem[type].PlayUpEffect(infoBase.pCurAcceLvl, (flag) =>
                    {
                        mIsPlayEft = false;
                        mListCarItem[type].RefreshUI();
                    });
                    break;
                case 2:
                    infoBase.pCurNO2Lvl++;
                    pd.SetCMCarBase(infoBase);

                    pd.Save();
                    mListCarItem[type].PlayUpEffect(infoBase.pCurNO2Lvl, (flag) =>
                    {
                        mIsPlayEft = false;
                        mListCarItem[type].RefreshUI();
                    });
                    break;
                case 3:
                    infoBase.pCurDefLvl++;
                    pd.SetCMCarBase(infoBase);

                    pd.Save();
                    mListCarItem[type].PlayUpEffect(infoBase.pCurDefLvl, (flag) =>
                    {
                        mIsPlayEft = false;
                        mListCarItem[type].RefreshUI();
                    });
                    break;
                default:
                    mIsPlayEft = false;
                    break;
            }
            // Every row gets the updated levels, not only the upgraded one.
            for (int i = 0, max = mListCarItem.Count; i < max; i++)
            {
                mListCarItem[i].RefreshInfoBase(infoBase);
            }
            Debug.Log(infoBase.pCurSpeedLvl + "   " + infoBase.pCurAcceLvl + "  " + infoBase.pCurNO2Lvl + "   " + infoBase.pCurDefLvl);
        }
        else
        {
            // Same currency-word choice as in the car panel: cost item id 20004 gets the first
            // word.
            var str = arr[0].Equals("20004") ? "金币" : "钻石";
            UIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, str + "不足，请前往商店购买");
        }
    }
    /// <summary>
    /// Sends the shown car id and its unlock state to the car panel.
    /// </summary>
    private void ButtonClick(GameObject go)
    {
        if (go == mBtnBuy.gameObject)
        {
            if (OnItemSelect != null)
            {
                OnItemSelect(mId, mIsUnLock);
            }
        }
    }

    /// <summary>
    /// Releases and destroys each row, then empties the list.
    /// </summary>
    public void Release()
    {
        for (int i = 0, max = mListCarItem.Count; i < max; i++)
        {
            mListCarItem[i].Release();
            Destroy(mListCarItem[i].gameObject);
        }
        mListCarItem.Clear();
    }

    public delegate void VoidDelegate(int id,bool isUnLock);
}

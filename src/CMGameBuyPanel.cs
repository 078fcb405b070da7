/*
 * Runs a pre-game boost shop with four CMGameBuyItem entries for shop ids 51 to 54, built once
 * from a hidden template. Each show registers for player-data notifications, resets every item to
 * unused and opens the first item's detail. Buying either spends currency and adds the shop
 * rewards, or, for id 51, opens a gift purchase; using an item sets a matching temporary flag on
 * ActivityOnlineCtl. Hiding unregisters, fires the one-shot hide callback and plays the current
 * role's audio.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CMGameBuyPanel : UIBoxBase, IUpdateInfo
{
    private UIButton mBtnStart;
    private GameObject mObjOrigin;
    private List<CMGameBuyItem> mListGameBuyItem = new List<CMGameBuyItem>();
    private RCPlayerData pd;
    private Action<bool> mHideAction;
    private bool mIsPay;
    private int mBuyId;

    /// <summary>
    /// One-shot callback, run with true on the next hide and then cleared.
    /// </summary>
    public Action<bool> pHideAction
    {
        set
        {
            mHideAction = value;
        }
    }
    protected override void OnCreate()
    {
        mBtnStart = GetElement<UIButton>("Content/BtnStart");
        mBtnStart.OnBindEventClick(OnButtonClick);
        mObjOrigin = transform.FindChild("Content/ScrollView/Viewport/Content/Item").gameObject;
        mObjOrigin.SetActive(false);
        // Item i gets shop id arr[i], and only the first item starts with its detail box open.
        var arr = new int[] { 51, 52, 53, 54 };
        CMGameBuyItem item = null;
        for (int i = 0, max = arr.Length; i < max; i++)
        {
            item = AddElement<CMGameBuyItem>(mObjOrigin, "Item"+i);
            if (item != null)
            {
                item.SetItem(arr[i], i == 0);
                item.OnItemBuy = OnItemBuy;
                item.OnItemShow = OnItemShow;
                item.OnItemUse = OnItemUse;
                item.Show();
                mListGameBuyItem.Add(item);
            }
        }
    }

    protected override void OnShow()
    {
        base.OnShow();
        SingletonNoMono<RCUILogic>.Instance.RegisterNotify(this);
        pd = RCPlayerData.Instance;
        SEHAudioManager.Instance.PlayAudio("VO_5101_Sell2", false, true, AudioType.Sound);
        mIsPay = false;
        // Reset so that UpdatePlayerInfo before any purchase matches no item id and hides every
        // detail box.
        mBuyId = 0;
        for (int i = 0, max = mListGameBuyItem.Count; i < max; i++)
        {
            mListGameBuyItem[i].pIsUse = false;
            mListGameBuyItem[i].RefreshUI();
            mListGameBuyItem[i].DisplayDetail(i == 0);
        }
    }

    protected override void OnHide()
    {
        base.OnHide();
        SingletonNoMono<RCUILogic>.Instance.UnregisterNotify(this);
        if (mHideAction != null)
        {
            // Cleared after use, so a later hide does not call it again unless it is set anew.
            mHideAction(true);
            mHideAction = null;
        }
        SEHAudioManager.Instance.StopAudio("VO_5101_Sell2");
        // Plays the second audio entry of the current model's CMRoleInfoData, so that list needs
        // at least two entries.
        SEHAudioManager.Instance.PlayAudio(ConfigDataT<CMRoleInfoData>.dataMap[pd.pInGameModelName].pAudio[1], false, true, AudioType.Sound);
    }

    private void OnItemBuy(int id)
    {
        mBuyId = id;
        // Items with spill 0 are paid with currency; among other items only id 51 opens a gift
        // purchase, and the rest do nothing.
        if (ConfigDataT<CMShopData>.dataMap[id].spill == 0)
        {
            if (pd.IsPropEnough(ConfigDataT<CMShopData>.dataMap[id].costItem, ConfigDataT<CMShopData>.dataMap[id].costValue))
            {
                CommonBuy(mBuyId);
            }
            else
            {
                string str = ConfigDataT<CMShopData>.dataMap[id].costItem == 20004 ? "金币" : "钻石";
                UIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, string.Format("{0}不足，请前往商店购买", str));
            }
        }else if (id == 51)
        {
            UIManager.Instance.GiftClick(201, null, 1);
        }
    }

    /// <summary>
    /// Adds every reward pair from the shop entry, saves, then hands the player data to RCUILogic.
    /// </summary>
    private void CommonBuy(int id)
    {
        var dict = ConfigDataT<CMShopData>.dataMap[id].getItem;
        foreach (var pair in dict)
        {
            pd.AddAll(pair.Key, pair.Value);
        }
        pd.Save();
        SingletonNoMono<RCUILogic>.Instance.SetPlayerData(pd);
    }

    /// <summary>
    /// Each shop id turns on one temporary boost flag on ActivityOnlineCtl; an id outside 51 to 54
    /// sets nothing.
    /// </summary>
    private void OnItemUse(int id)
    {
        Debug.Log("后续 id=" + id);
        switch (id)
        {
            case 51:
                MonoSingleton<ActivityOnlineCtl>.Instance.pTempUpMaxSpeed = true;
                break;
            case 52:
                MonoSingleton<ActivityOnlineCtl>.Instance.pTempDoubleCoin = true;
                break;
            case 53:
                MonoSingleton<ActivityOnlineCtl>.Instance.pTempShield = true;
                break;
            case 54:
                MonoSingleton<ActivityOnlineCtl>.Instance.pTempPlusTime = true;
                break;
        }
    }

    /// <summary>
    /// Shows the detail box only on the item with the given id and hides all the others.
    /// </summary>
    private void OnItemShow(int id)
    {
        for (int i = 0, max = mListGameBuyItem.Count; i < max; i++)
        {
            mListGameBuyItem[i].DisplayDetail(mListGameBuyItem[i].pId == id);
        }
    }

    protected override void OnButtonClick(GameObject go)
    {
        if (go == mBtnStart.gameObject)
        {
            var arr = new List<int>();
            arr.Add(211);
            // The gift-list callback hides the panel whatever flag it receives.
            UIManager.Instance.GiftClickList(arr, (flag) => 
            {
                Hide();
            }, 1);
        }
    }

    public void onPurchaseFailed()
    {
        mIsPay = false;
    }

    /// <summary>
    /// Redraws only the last bought item and opens its detail; for example, after buying 52, item
    /// 52 redraws with the new count and the other three close their details.
    /// </summary>
    public void UpdatePlayerInfo(RCPlayerData pd)
    {
        for (int i = 0, max = mListGameBuyItem.Count; i < max; i++)
        {
            if (mListGameBuyItem[i].pId == mBuyId)
            {
                mListGameBuyItem[i].RefreshUI();
            }
            mListGameBuyItem[i].DisplayDetail(mListGameBuyItem[i].pId == mBuyId);
        }
    }
}

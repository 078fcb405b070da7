/*
 * Lists and sells the shop's goods. OnCreate clones one row from a hidden template for each config
 * entry that has art, once for the panel's life, and each OnShow refreshes every row. A row's buy
 * goes to OnItemBuy, which either pays through a gift purchase or checks the player's stock. Every
 * accepted purchase ends in Grant.
 */
using System.Collections.Generic;
using UnityEngine;

// The car game's shop: one CMShopItem per CMShopData entry with shop art; spill 0 pays with the cost item, spill 1 through payment.
public class CMShopPanel : UIBoxBase
{
    private UIButton mBtnClose;
    private UICostInfo mUICostInfo;
    private List<CMShopItem> mListItem = new List<CMShopItem>();

    protected override void OnCreate()
    {
        mBtnClose = GetElement<UIButton>("BtnClose");
        mBtnClose.OnBindEventClick(OnButtonClick);
        mUICostInfo = GetElement<UICostInfo>("UICostInfo");
        GameObject origin = transform.FindChild("Content/ScrollView/Viewport/Content/Item").gameObject;
        // The template stays hidden, so only its clones show.
        origin.SetActive(false);
        foreach (CMShopData data in ConfigDataT<CMShopData>.dataMap.Values)
        {
            if (!string.IsNullOrEmpty(data.artId))
            {
                CMShopItem item = AddElement<CMShopItem>(origin, "Item" + data.id);
                item.InitItem(data.id);
                item.OnItemBuy = OnItemBuy;
                item.Show();
                mListItem.Add(item);
            }
        }
    }

    protected override void OnShow()
    {
        base.OnShow();
        for (int i = 0; i < mListItem.Count; i++)
        {
            mListItem[i].DisplayHadUI();
        }
        mUICostInfo.Show();
    }

    protected override void OnHide()
    {
        base.OnHide();
        mUICostInfo.Hide();
    }

    protected override void OnButtonClick(GameObject go)
    {
        if (go == mBtnClose.gameObject)
        {
            Hide();
        }
    }

    private void OnItemBuy(int id)
    {
        CMShopData data = ConfigDataT<CMShopData>.dataMap[id];
        if (data.spill == 1)
        {
            // A gift purchase grants its items only when the callback reports it as paid.
            UIManager.Instance.GiftClick(data.pGiftId, (paid) =>
            {
                if (paid)
                {
                    Grant(data);
                }
            }, 1);
        }
        else if (RCPlayerData.Instance.IsPropEnough(data.costItem, data.costValue))
        {
            Grant(data);
        }
        else
        {
            // The tip's currency word is chosen by costItem: one word for 20004, and the other for
            // any other item.
            UIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, (data.costItem == 20004 ? "金币" : "钻石") + "不足");
        }
    }

    private void Grant(CMShopData data)
    {
        RCPlayerData pd = RCPlayerData.Instance;
        foreach (var pair in data.getItem)
        {
            pd.AddAll(pair.Key, pair.Value);
        }
        // Entries with pLimit 1 are added to pShopBought before the save; any other value adds
        // nothing.
        if (data.pLimit == 1)
        {
            pd.pShopBought.Add(data.id);
        }
        pd.Save();
        mListItem.Find(item => item.pShopId == data.id).DisplayHadUI();
    }
}

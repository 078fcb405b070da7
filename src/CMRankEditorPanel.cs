/*
 * Modal page where the player picks a rank-board head portrait and types a display name, then
 * stores both in RCPlayerData. OnCreate builds one CMHeadItem per CMRankEditorData key. OnShow
 * reselects the stored head, or on the very first opening forces the first item and hides the
 * close button. Item clicks go through OnItemSelect, which checks that the role is unlocked before
 * moving the selection. The Sure button checks the name, saves, hides the page and fires the
 * one-shot callback set by SetSaveAction.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

/// <summary>
/// 排行榜编辑器
/// </summary>
public class CMRankEditorPanel : UIBoxBase
{
    private UIButton mBtnClose;
    private UIButton mBtnSure;

    private RCPlayerData pd;

    private GameObject mObjOrigin;
    private InputField mInputName;
    private Action<bool> mSaveAction;
    private List<CMHeadItem> mListHeadItem = new List<CMHeadItem>();

    protected override void OnCreate()
    {
        mBtnClose = GetElement<UIButton>("Content/CloseContent/BtnClose");
        mBtnClose.OnBindEventClick(OnButtonClick);
        mBtnSure = GetElement<UIButton>("BtnSure");
        mBtnSure.OnBindEventClick(OnButtonClick);

        mObjOrigin = transform.FindChild("Content/ScrollView/Viewport/Content/Item").gameObject;
        mObjOrigin.SetActive(false);

        CMHeadItem mItem = null;
        // Items follow the dictionary's key enumeration order, so mListHeadItem[0], the default
        // head used in OnShow, is the first key enumerated. OnShow needs at least one entry in the
        // table.
        List<int> mListKey = new List<int>(ConfigDataT<CMRankEditorData>.dataMap.Keys);
        for (int i = 0, max = mListKey.Count; i < max; i++)
        {
            mItem = AddElement<CMHeadItem>(mObjOrigin, "item" + i);
            mItem.InitItem(mListKey[i]);
            mItem.OnItemSelect = OnItemSelect;
            mItem.Show();
            mListHeadItem.Add(mItem);
        }

        mInputName = transform.FindChild("InputName").GetComponent<InputField>();

    }


    protected override void OnShow()
    {
        base.OnShow();

        pd = RCPlayerData.Instance;

        mBtnClose.transform.parent.gameObject.SetActive(true);

        mInputName.text = pd.pRankName;
        // On the first opening the close button's container is hidden, so the page can only be
        // left through Sure. The flag is saved at once, so this branch runs only once.
        if (!pd.pIsFirstRankEditor)
        {
            mBtnClose.transform.parent.gameObject.SetActive(false);
            pd.pIsFirstRankEditor = true;
            // Called with the default empty name, this deselects every item whose head name is not
            // empty, before item 0 is selected.
            ResetHeadImg();
            mListHeadItem[0].ResetIsCurHead(true);
            pd.pRankHead = mListHeadItem[0].pHeadName;
            pd.Save();
        }
        else
        {
            ResetHeadImg(pd.pRankHead);
        }

    }

    private void ResetHeadImg(string headName = "")
    {
        for (int i = 0, max = mListHeadItem.Count; i < max; i++)
        {
            if (mListHeadItem[i].pHeadName.Equals(headName))
            {
                mListHeadItem[i].ResetIsCurHead(true);
            }
            else
            {
                mListHeadItem[i].ResetIsCurHead(false);
            }
        }
    }

    protected override void OnHide()
    {
        base.OnHide();
    }

    protected override void OnButtonClick(GameObject go)
    {
        if (go == mBtnClose.gameObject)
        {
            Hide();
        }
        else if (go == mBtnSure.gameObject)
        {
            if (RCUILogic.Instance.SensityWords(mInputName.text))
            {
                // When SensityWords reports true for the typed name, a confirm tip is shown and
                // nothing is saved or hidden.
                UIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "包含敏感词汇，请重新输入");
                return;
            }

            // Only the first selected item is saved. If no item is selected, an empty head name is
            // stored.
            string mRankHead = string.Empty;
            for (int i = 0, max = mListHeadItem.Count; i < max; i++)
            {
                if (mListHeadItem[i].pIsClick)
                {
                    mRankHead = mListHeadItem[i].pHeadName;
                    break;
                }
            }

            pd.pRankHead = mRankHead;
            pd.pRankName = mInputName.text;
            pd.Save();


            Hide();

            // The callback runs after Hide and is then cleared, so each SetSaveAction call gets at
            // most one save notification.
            if (mSaveAction != null)
            {
                mSaveAction(true);
                mSaveAction = null;
            }

        }

    }

    private void OnItemSelect(int id)
    {
        if (!ConfigDataT<CMRankEditorData>.dataMap.ContainsKey(id))
        {
            Debug.LogError("不存在该id=" + id);
            return;
        }

        if (!pd.GetRoleUnlock(ConfigDataT<CMRankEditorData>.dataMap[id].pRoleId))
        {
            UIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "请先购买该角色");
            return;
        }
        // Every item whose head name matches is selected and all others are deselected.
        ResetHeadImg(ConfigDataT<CMRankEditorData>.dataMap[id].pImgHead);
    }

    public void SetSaveAction(Action<bool> action)
    {
        this.mSaveAction = action;
    }


    public void OnDestroy()
    {
        for (int i = 0, max = mListHeadItem.Count; i < max; i++)
        {
            Destroy(mListHeadItem[i].gameObject);
        }
        mListHeadItem.Clear();
    }
}

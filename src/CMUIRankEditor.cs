/*
 * Embeddable head-and-name editor with the same flow as CMRankEditorPanel. It builds one
 * CMHeadItem per CMRankEditorData key and selects a default head on the first opening, with the
 * close button hidden. Item clicks pass a role-unlock check. The Sure button saves head and name
 * to RCPlayerData, hides the element and fires the one-shot save callback. Sure stores the typed
 * name directly, and the head items are destroyed by an explicit Release call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 排行榜编辑器
/// </summary>
public class CMUIRankEditor : UIElement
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
        mBtnClose.OnBindEventClick(ButtonClick);
        mBtnSure = GetElement<UIButton>("BtnSure");
        mBtnSure.OnBindEventClick(ButtonClick);

        mObjOrigin = transform.FindChild("Content/ScrollView/Viewport/Content/Item").gameObject;
        mObjOrigin.SetActive(false);

        CMHeadItem mItem = null;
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
        // The first opening selects item 0 as the default head and saves it together with the
        // flag. Later openings take the else branch and reselect pRankHead.
        if (!pd.pIsFirstRankEditor)
        {
            mBtnClose.transform.parent.gameObject.SetActive(false);
            pd.pIsFirstRankEditor = true;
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
            // Every item whose head name equals headName is selected, so duplicate head names in
            // the table are selected together.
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


    private void ButtonClick(GameObject go)
    {
        if (go == mBtnClose.gameObject)
        {
            Hide();
        }
        else if (go == mBtnSure.gameObject)
        {
            string mRankHead = string.Empty;
            for (int i = 0, max = mListHeadItem.Count; i < max; i++)
            {
                // Only the first selected item is used. An empty head name is stored when none is
                // selected.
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

            // The callback runs after Hide and is then cleared, so it fires at most once per
            // SetSaveAction call.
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

        // A locked role shows a confirm tip and leaves the current selection unchanged.
        if (!pd.GetRoleUnlock(ConfigDataT<CMRankEditorData>.dataMap[id].pRoleId))
        {
            UIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "请先购买该角色");
            return;
        }
        ResetHeadImg(ConfigDataT<CMRankEditorData>.dataMap[id].pImgHead);
    }

    public void SetSaveAction(Action<bool> action)
    {
        this.mSaveAction = action;
    }


    /// <summary>
    /// Destroys every created head item and empties the list, for use at teardown.
    /// </summary>
    public void Release()
    {
        for (int i = 0, max = mListHeadItem.Count; i < max; i++)
        {
            Destroy(mListHeadItem[i].gameObject);
        }
        mListHeadItem.Clear();
    }
}

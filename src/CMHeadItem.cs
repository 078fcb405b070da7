/*
 * One selectable head-portrait entry backed by a CMRankEditorData row. InitItem loads the row's
 * background sprite and head name. A click on the select button raises OnItemSelect with the row
 * id, unless the item is already marked selected. The owning editor then calls ResetIsCurHead to
 * switch the item between its selected and unselected sprites.
 */
using Ins;
using UnityEngine;
using UnityEngine.UI;


public class CMHeadItem : UIElement
{
    private const string PATH = "Image/CM/CMRankPanel/{0}";

    private UIImage mImgBG;
    private UIButton mBtnSelect;
    public VoidDelegate OnItemSelect;

    private RCPlayerData pd;

    private int mId;
    private string mHeadName;
    private bool mIsClick;

    public string pHeadName { get { return mHeadName; } }
    public bool pIsClick { get { return mIsClick; } }

    protected override void OnCreate()
    {
        mImgBG = GetElement<UIImage>(string.Empty);
        mBtnSelect = GetElement<UIButton>("BtnSelect");
        mBtnSelect.OnBindEventClick(ButtonClick);
    }

    public void InitItem(int id)
    {
        mId = id;
        // An unknown id returns before the head name is set, so pHeadName keeps whatever it held
        // before (null on a fresh item).
        if (!ConfigDataT<CMRankEditorData>.dataMap.ContainsKey(mId))
        {
            return;
        }

        mImgBG.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, ConfigDataT<CMRankEditorData>.dataMap[mId].pImgBG)));
        mHeadName = ConfigDataT<CMRankEditorData>.dataMap[mId].pImgHead;

        mIsClick = false;
    }

    //按钮事件
    private void ButtonClick(GameObject go)
    {
        if (go == mBtnSelect.gameObject)
        {
            if (OnItemSelect != null)
            {
                // An already selected item ignores the click, so picking the current head again
                // does not raise OnItemSelect.
                if (mIsClick)
                {
                    return;
                }
                OnItemSelect(mId);
            }
        }
    }

    public void ResetIsCurHead(bool isClick)
    {
        mIsClick = isClick;
        if (mIsClick)
        {
            mImgBG.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, ConfigDataT<CMRankEditorData>.dataMap[mId].pImgBG)));
        }
        else
        {
            // The unselected look uses the same sprite name with "_s" appended. For example, a
            // pImgBG of "a" loads "Image/CM/CMRankPanel/a_s".
            mImgBG.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, ConfigDataT<CMRankEditorData>.dataMap[mId].pImgBG + "_s")));
        }
    }

    //要暴露出去的委托
    public delegate void VoidDelegate(int id);
}

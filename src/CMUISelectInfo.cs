/*
 * Difficulty list for modes other than 3. It creates one CMSelectItem per entry of
 * GlobalInitValue.pLevelRankNeedExp, each placed under the matching child of the scroll content.
 * RefreshUI rebinds every item to the mode and selects the highest unlocked difficulty, which also
 * decides whether the tip image shows. pSelectId is what the pane reports on start.
 * DisplayDegreeEft plays the unlock effect on the slot for a newly reached rank and reselects the
 * newest slot when it finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CMUISelectInfo : UIElement
{
    private const string PATH = "Image/CM/CMLevelPanel/{0}";

    private ScrollRect mScroll;
    private RectTransform mRTContent;

    private GameObject mObjOrigin;

    private int mType;

    private int mSelectId;

    public int pSelectId
    {
        get { return mSelectId; }
    }

    private UIImage mImgLine;

    private UIImage mImgTip;

    private RCPlayerData pd;

    protected override void OnCreate()
    {
        mScroll = transform.FindChild("ScrollView").GetComponent<ScrollRect>();
        mRTContent = mScroll.transform.FindChild("Viewport/Content").GetComponent<RectTransform>();

        mObjOrigin = transform.FindChild("SelectItem").gameObject;
        mObjOrigin.SetActive(false);

        CMSelectItem tempSelectItem;
        // There is one slot per rank entry, so the content needs at least that many children or
        // GetChild throws.
        for (int i = 0, max = GlobalInitValue.pLevelRankNeedExp.Length; i < max; i++)
        {
            tempSelectItem = AddElement<CMSelectItem>(mObjOrigin, "Item" + i);
            tempSelectItem.transform.SetParent(mRTContent.GetChild(i));

            tempSelectItem.transform.localPosition = Vector3.zero;
            tempSelectItem.transform.localRotation = Quaternion.identity;

            // Bound to mode 1 here; RefreshUI rebinds each slot to the actual mode.
            tempSelectItem.InitItem(1, i);
            tempSelectItem.OnItemSelect = OnItemSelect;
            tempSelectItem.Show();

            mListSelectItem.Add(tempSelectItem);
        }

        mImgLine = GetElement<UIImage>("Line");

        mImgTip = GetElement<UIImage>("ImgTip");
    }

    private List<CMSelectItem> mListSelectItem = new List<CMSelectItem>();

    public void RefreshUI(int type = 1, bool isHandMode = false)
    {
        pd = RCPlayerData.Instance;

        // Stops a DisplayAppear left running by an earlier refresh.
        StopAllCoroutines();

        mSelectId = 0;
        mType = type;

        mImgLine.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, ConfigDataT<CMLevelData>.dataMap[type].pImgDetail)));

        for (int i = 0, max = mListSelectItem.Count; i < max; i++)
        {
            mListSelectItem[i].InitItem(mType, i);
            mListSelectItem[i].pIsSelect = (i == 0);

            mListSelectItem[i].RefrehsUI();
        }

        // The selection moves to the newest unlocked slot. For example, rank 2 selects slot 1,
        // overriding the slot-0 mark set above.
        OnItemSelect(RefreshNewOpenDiffcult());

        // Hand mode reveals the slots one by one; otherwise all are shown at once.
        if (isHandMode)
        {
            StartCoroutine(DisplayAppear());
        }
        else
        {
            for (int i = 0, max = mListSelectItem.Count; i < max; i++)
            {
                mListSelectItem[i].Show();
            }
        }
    }

    private IEnumerator DisplayAppear()
    {
        for (int i = 0, max = mListSelectItem.Count; i < max; i++)
        {
            mListSelectItem[i].Hide();
        }

        // The hides take effect for a frame before the staggered reveal begins.
        yield return new WaitForEndOfFrame();

        for (int i = 0, max = mListSelectItem.Count; i < max; i++)
        {
            mListSelectItem[i].pObjAppearEffect.SetActive(true);

            // Slots appear 0.4 s apart, so with n slots the last one appears after about 0.4 × n
            // seconds.
            yield return new WaitForSeconds(0.4f);

            mListSelectItem[i].Show();
            mListSelectItem[i].DisplayAppear();
        }
    }

    private void OnItemSelect(int id)
    {
        for (int i = 0, max = mListSelectItem.Count; i < max; i++)
        {
            mListSelectItem[i].pIsSelect = (mListSelectItem[i].pId == id);

            mListSelectItem[i].RefrehsUI();
        }

        mImgTip.Hide();

        // The tip shows only when the newest unlocked slot is selected and it is not index 4. For
        // example, a mode other than 1 with slot 1 loads "xg_bj_sgtj_02".
        if (id == RefreshNewOpenDiffcult() && id != 4)
        {
            string path = (mType == 1) ? ("xg_bj_gjtj_0" + (id + 1)) : ("xg_bj_sgtj_0" + (id + 1));
            mImgTip.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, path)));
            mImgTip.Show();
        }

        mSelectId = id;
    }

    public void DisplayDegreeEft(int degree)
    {
        // The degree is the 1-based rank, so rank 3 maps to slot index 2.
        int id = degree - 1;

        for (int i = 0, max = mListSelectItem.Count; i < max; i++)
        {
            if (mListSelectItem[i].pId == id)
            {
                mListSelectItem[i].DisplayDegreeEft();
                // The callback reselects the newest unlocked slot once the unlock effect ends.
                mListSelectItem[i].SetActionOpen((flag) =>
                {
                    OnItemSelect(RefreshNewOpenDiffcult());

                });
                break;
            }
        }
    }


    private int RefreshNewOpenDiffcult()
    {
        // Uses pd from RefreshUI, so it must run after at least one refresh.
        return pd.GetUniqueLevelRank(mType) - 1;
    }
}

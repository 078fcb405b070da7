/*
 * Shows one game-mode entry in the level list: a background sprite for the locked, selected or
 * unselected state, plus a rank number and an exp fill bar read from RCPlayerData. The panel calls
 * InitItem with the mode id, then RefreshUI to load lock state, rank and exp, then DisplaySelectUI
 * to choose the background. DisplayUpEft starts an exp-gain animation that Update eases frame by
 * frame. When the bar arrives, it either clears ActivityOnlineCtl's pIsDifDegreeEft flag or, after
 * a rank-up, plays a short effect through DealyDisplayEft and calls RefreshUI again. Clicks are
 * forwarded with the item's id through OnItemSelect and OnItemLockTip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CMLevelItem : UIElement
{
    /// <summary>
    /// Sprite path template. {0} receives a sprite name before the result goes to
    /// ObjectLoader.GetSpriteBySpriteHolder.
    /// </summary>
    private const string PATH = "Image/CM/CMLevelPanel/{0}";

    private UIImage mImgBg;

    private GameObject mObjUnLock;

    /// <summary>
    /// The unselected and selected groups get identical fill and rank values in RefreshUI.
    /// CommonObjActive decides which one is visible.
    /// </summary>
    private GameObject mObjUnSelect;
    private UIImage mImgFillUnSelect;
    private UIText mTxtLvlUnSelect;

    private GameObject mObjSelect;
    private UIImage mImgFillSelect;
    private UIText mTxtLvlSelect;

    private UIButton mBtnSelect;

    public delegate void VoidDelegate(int id);
    public VoidDelegate OnItemSelect;

    private int mId;

    private bool mIsSelect;

    private bool mIsOpen;

    /// <summary>
    /// Assigned in RefreshUI and read by DisplayUpEft, so RefreshUI must have run before an exp
    /// animation starts.
    /// </summary>
    private RCPlayerData pd;


    /// <summary>
    /// Parent of the effect objects. ResetInfoData deactivates all of its children, and
    /// DealyDisplayEft toggles the one named EUI_LvlP_02.
    /// </summary>
    private Transform mTransEffect;
    private UIImage mImgUpFill;

    /// <summary>
    /// mIsPlus drives the easing in Update. mIsUp marks that the gain crossed a rank. mTargetVal
    /// holds the target exp used to size both fills.
    /// </summary>
    private bool mIsUp;
    private bool mIsPlus;
    private int mTargetVal;

    public int pId
    {
        get { return mId; }
    }

    protected override void OnCreate()
    {
        mImgBg = GetElement<UIImage>(string.Empty);


        mObjUnLock = transform.FindChild("Content/ObjUnLock").gameObject;
    

        mObjUnSelect = transform.FindChild("Content/ObjUnLock/ObjUnSelect").gameObject;
        mImgFillUnSelect = GetElement<UIImage>("Content/ObjUnLock/ObjUnSelect/ImgFill");
        mTxtLvlUnSelect = GetElement<UIText>("Content/ObjUnLock/ObjUnSelect/TxtLvl");

        mObjSelect = transform.FindChild("Content/ObjUnLock/ObjSelect").gameObject;
        mImgFillSelect = GetElement<UIImage>("Content/ObjUnLock/ObjSelect/ImgFill");
        mTxtLvlSelect = GetElement<UIText>("Content/ObjUnLock/ObjSelect/TxtLvl");

        mBtnSelect = GetElement<UIButton>("Content/ObjUnLock/BtnSelect");
        // Both buttons share ButtonClick, which tells them apart by comparing GameObjects.
        mBtnSelect.OnBindEventClick(ButtonClick);

        mTransEffect = transform.FindChild("Content/Effect");
        mImgUpFill = GetElement<UIImage>("Content/ObjUnLock/ObjSelect/ImgUpFill");
        // The overlay starts hidden. DisplayUpEft shows it and ResetUpInfoData hides it again.
        mImgUpFill.Hide();

        mBtnTip = GetElement<UIButton>("BtnTip");
        mBtnTip.OnBindEventClick(ButtonClick);
    }

    public void InitItem(int id)
    {
        mId = id;
        ResetInfoData();
    }

    private void ResetInfoData()
    {
        // Switching off every effect child keeps a re-initialised item from showing a leftover
        // effect.
        for (int i = 0, max = mTransEffect.childCount; i < max; i++)
        {
            mTransEffect.GetChild(i).gameObject.SetActive(false);
        }

        mIsSelect = false;

        string path = string.Empty;
        // Mode 1 uses one fill sprite and every other id uses the other. The overlay takes the
        // same name with "_02" appended.
        if (mId == 1)
        {
            path = "xg_gj_t";
        }
        else
        {
            path = "xg_sg_t";
        }

        mImgFillSelect.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, path)));
        mImgFillUnSelect.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, path)));
        mImgUpFill.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, path + "_02")));

    }

    public void RefreshUI()
    {
        pd = RCPlayerData.Instance;

        // Hidden first, so a locked mode shows no fill or rank. It becomes visible only when
        // GetUniqueLevelUnLock returns true.
        mObjUnLock.SetActive(false);

        mIsOpen = pd.GetUniqueLevelUnLock(mId);
        if (mIsOpen)
        {
            mObjUnLock.SetActive(true);

            int rank = pd.GetUniqueLevelRank(mId);
            int exp = pd.GetUniqueLevelExp(mId);

            // Rank is 1-based, so rank 1 reads index 0. A rank of 0 or one past the table length
            // would throw. The 1.0f factor forces float division: if the entry were 100 and exp
            // 30, the fill is 0.3 rather than an integer 0.
            int needExp = GlobalInitValue.pLevelRankNeedExp[rank - 1];
            float frActive = exp * 1.0f / needExp;

            mImgFillSelect.image.fillAmount = frActive;
            mImgFillUnSelect.image.fillAmount = frActive;

            mTxtLvlSelect.SetText(rank);
            mTxtLvlUnSelect.SetText(rank);
        }

        // Refreshing also cancels any pending gain animation and hides the overlay.
        ResetUpInfoData();
    }

    private void CommonObjActive(bool isSelect = false)
    {
        // Mode 3 hides both fill/rank groups, so only its background shows.
        if (mId == 3)
        {
            mObjUnSelect.SetActive(false);
            mObjSelect.SetActive(false);
        }
        else
        {
            mObjUnSelect.SetActive(!isSelect);
            mObjSelect.SetActive(isSelect);
        }
    }

    public void DisplaySelectUI(bool isSelect)
    {
        mIsSelect = isSelect;

        // The tip button stays hidden unless the mode is locked.
        mBtnTip.Hide();

        if (mIsOpen)
        {
            if (isSelect)
            {
                // Each background is loaded on first use and reused afterwards. The "_y", plain
                // and "_x" names come from the CMLevelData entry's pImgLevel. A missing entry for
                // mId throws on dataMap.
                if (mSpLvlSelect == null)
                {
                    mSpLvlSelect = ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, ConfigDataT<CMLevelData>.dataMap[mId].pImgLevel + "_y"));
                }

                mImgBg.SetSprit(mSpLvlSelect);
            }
            else
            {
                if (mSpLvlUnSelect == null)
                {
                    mSpLvlUnSelect = ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, ConfigDataT<CMLevelData>.dataMap[mId].pImgLevel));
                }

                mImgBg.SetSprit(mSpLvlUnSelect);
            }
        }
        else
        {
            if (mSpLvlUnLock == null)
            {
                mSpLvlUnLock = ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, ConfigDataT<CMLevelData>.dataMap[mId].pImgLevel + "_x"));
            }

            mImgBg.SetSprit(mSpLvlUnLock);

            mBtnTip.Show();
        }

        // This also runs for locked modes, but both groups sit under mObjUnLock, which RefreshUI
        // hid, so nothing extra appears.
        CommonObjActive(isSelect);

    }

    private Sprite mSpLvlSelect;
    private Sprite mSpLvlUnSelect;
    private Sprite mSpLvlUnLock;

    private UIButton mBtnTip;

    public delegate void VoidLockDelegate(int id);
    public VoidLockDelegate OnItemLockTip;

    private void ButtonClick(GameObject go)
    {
        if (go == mBtnSelect.gameObject)
        {
            if (OnItemSelect != null)
            {
                OnItemSelect(mId);
            }
        }
        else if (go == mBtnTip.gameObject)
        {
            if (OnItemLockTip != null)
            {
                OnItemLockTip(mId);
            }
        }
    }


    private void ResetUpInfoData()
    {
        // Clearing mIsPlus stops Update's easing. Clearing mIsUp keeps a later animation from
        // playing the rank effect by mistake.
        mImgUpFill.Hide();

        mIsUp = false;
        mIsPlus = false;
        mTargetVal = 0;
    }

    /// <summary>
    /// Starts the rank-gain animation. The selected fill drops back to the pre-gain amount (current
    /// exp minus exp) and eases up toward mImgUpFill. Example: needExp 100, stored exp 70 and a
    /// gain of 30 give a start of 0.4 and a target of 0.7. Both ratios use lastRank's requirement;
    /// after a rank-up the stored exp counts on top of it, so the old bar fills to the end.
    /// </summary>
    public void DisplayUpEft(int exp, int lastRank, int newRank)
    {
        // The requirement comes from the rank before the gain. lastRank is 1-based like the table
        // index in RefreshUI.
        int needExp = GlobalInitValue.pLevelRankNeedExp[lastRank - 1];

        mIsPlus = true;
        // Example for a rank-up: needExp 100, stored exp 20 after the rank-up, gain 50. The target
        // is 120, so the start fill is 0.7 and the overlay gets 1.2, which Image.fillAmount clamps
        // to 1.
        mTargetVal = pd.GetUniqueLevelExp(mId) + (newRank > lastRank ? needExp : 0);

        mImgFillSelect.image.fillAmount = (mTargetVal - exp) * 1.0f / needExp;

        mImgUpFill.Show();
        mImgUpFill.image.fillAmount = mTargetVal * 1.0f / needExp;

        if (newRank > lastRank)
        {
            // Update checks this flag when the ease ends to choose between clearing the busy flag
            // and playing the rank effect.
            mIsUp = true;
        }
    }

    private void Update()
    {
        if(mIsPlus)
        {
            // Each frame covers a fraction of the remaining gap (about 5% at 60 fps), so the bar
            // slows as it approaches the overlay and never lands exactly on it.
            mImgFillSelect.image.fillAmount = Mathf.Lerp(mImgFillSelect.image.fillAmount, mImgUpFill.image.fillAmount, Time.deltaTime * 3);
            // The 0.02 tolerance ends the ease, and the next step snaps the bar to the exact
            // value.
            if(Mathf.Abs(mImgFillSelect.image.fillAmount - mImgUpFill.image.fillAmount) <= 0.02f)
            {
                mIsPlus = false;

                mImgFillSelect.image.fillAmount = mImgUpFill.image.fillAmount;
                if(!mIsUp)
                {
                    // With no rank-up, the animation is over and panel input is accepted again.
                    MonoSingleton<ActivityOnlineCtl>.Instance.pIsDifDegreeEft = false;
                }
                else
                {
                    // After a rank-up the busy flag stays set here. It is cleared by the
                    // difficulty-unlock effect the panel starts through
                    // CMUILevelInfo.DisplayDegreeEft.
                    GameInterface.Instance.StartCoroutine(DealyDisplayEft());
                }

                ResetUpInfoData();
            }
        }
    }

    private IEnumerator DealyDisplayEft()
    {
        yield return new WaitForSeconds(0.2f);

        // FindChild returns null if the child is absent, so accessing gameObject would throw.
        GameObject go = mTransEffect.FindChild("EUI_LvlP_02").gameObject;
        go.SetActive(true);

        yield return new WaitForSeconds(0.35f);

        go.SetActive(false);

        // Reloads rank and exp from player data, so the bar restarts at the new rank's ratio.
        RefreshUI();
    }
}

/*
 * Shows one upgrade stat of a car in the garage. InitItem reads the car's record from RCPlayerData
 * and draws the row through RefreshUI. Clicking the upgrade button passes that record and the stat
 * index to OnItemBuy; the row itself changes no data. RefreshInfoBase swaps in a newer record for
 * the next RefreshUI, and PlayUpEffect shows a level change for a second before calling its
 * callback.
 */
using System;
using System.Collections;
using UnityEngine;

// One stat row of the garage (0 speed, 1 acceleration, 2 nitro, 3 shield): level, upgrade cost and button, upgrade effect.
public class CMCarItem : UIElement
{
    private const string PATH = "Image/CM/CMCarPanel/{0}";
    private const string GETPATH = "Image/CM/CMGetPanel/{0}";
    private UIImage mImgType;
    private UIText mTxtLvl;
    private UIImage mImgFill;
    private UIButton mBtnUp;
    private UIText mTxtCost;
    private UIImage mImgProp;
    private UIImage mImgMax;
    private GameObject mObjEffect;
    private CMCarBase mInfo;
    private int mType;
    private bool mIsUnLock;
    public Action<CMCarBase, int> OnItemBuy;

    protected override void OnCreate()
    {
        mImgType = GetElement<UIImage>("ImgType");
        mTxtLvl = GetElement<UIText>("TxtLvl");
        mImgFill = GetElement<UIImage>("ImgFill");
        mBtnUp = GetElement<UIButton>("BtnUp");
        mBtnUp.OnBindEventClick(ButtonClick);
        mTxtCost = GetElement<UIText>("BtnUp/TxtCost");
        mImgProp = GetElement<UIImage>("BtnUp/TxtCost/ImgProp");
        mImgMax = GetElement<UIImage>("ImgMax");
        mObjEffect = transform.Find("Effect").gameObject;
    }

    public void InitItem(int carId, int type, bool isUnLock)
    {
        mInfo = RCPlayerData.Instance.GetCMCarBase(carId);
        mType = type;
        mIsUnLock = isUnLock;
        mObjEffect.SetActive(false);
        // The stat index picks the icon: type 2 loads "Image/CM/CMCarPanel/sx_02".
        mImgType.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, "sx_0" + type)));
        RefreshUI();
    }

    // Level and fill; the upgrade button with its next cost while the car is unlocked and below the last level.
    public void RefreshUI()
    {
        int lvl = GetLvl();
        var costs = ConfigDataT<CMCarData>.dataMap[mInfo.pId].pUpCost;
        mTxtLvl.SetText(lvl);
        // The length of the upgrade cost list is the number of levels: level 3 with five costs
        // fills 0.6, and level 5 shows the max mark instead of the button.
        mImgFill.image.fillAmount = lvl * 1.0f / costs.Count;
        mImgMax.Hide();
        mBtnUp.Hide();
        if (lvl >= costs.Count)
        {
            mImgMax.Show();
        }
        else if (mIsUnLock)
        {
            // The entry at the current level is the price of the next upgrade; the part before '*'
            // names its icon under GETPATH, and the part after is shown as the count.
            var arr = costs[lvl].Split('*');
            mImgProp.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(GETPATH, arr[0])));
            mTxtCost.SetText(arr[1]);
            mBtnUp.Show();
        }
    }

    public void RefreshInfoBase(CMCarBase info)
    {
        mInfo = info;
    }

    // Shows the new level and the row's effect for a second, then calls done.
    public void PlayUpEffect(int level, Action<bool> done)
    {
        mTxtLvl.SetText(level);
        mObjEffect.SetActive(true);
        StartCoroutine(EffectEnd(done));
    }

    private IEnumerator EffectEnd(Action<bool> done)
    {
        yield return new WaitForSeconds(1f);
        mObjEffect.SetActive(false);
        done(true);
    }

    public void Release()
    {
        // Stopping the coroutines means a pending PlayUpEffect callback never runs.
        StopAllCoroutines();
        OnItemBuy = null;
    }

    private int GetLvl()
    {
        // Only types 0 to 3 have a level; any other index throws.
        return new int[] { mInfo.pCurSpeedLvl, mInfo.pCurAcceLvl, mInfo.pCurNO2Lvl, mInfo.pCurDefLvl }[mType];
    }

    private void ButtonClick(GameObject go)
    {
        if (OnItemBuy != null)
        {
            OnItemBuy(mInfo, mType);
        }
    }
}

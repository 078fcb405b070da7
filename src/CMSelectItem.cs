/*
 * One difficulty slot in the detail list. It shows an info image when the player's rank in the
 * current mode has reached this slot and a mask otherwise, plus a tip image when selected.
 * InitItem binds the slot to a mode and index and stops animations; RefrehsUI then applies
 * selection and lock state from RCPlayerData. DisplayDegreeEft plays the unlock sequence through
 * EffectCtl, then clears ActivityOnlineCtl.pIsDifDegreeEft and invokes the one-shot callback
 * stored by SetActionOpen. DisplayAppear plays the entry animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CMSelectItem : UIElement
{
    private const string PATH = "Image/CM/CMLevelPanel/{0}";

    private UIButton mBtnSelect;

    private UIImage mImgBg;
    private UIImage mImgTip;
    private UIImage mImgInfo;

    private UIImage mImgMask;
    private UIImage mImgMaskInfo;

    /// <summary>
    /// mType is the mode id and mId the zero-based slot index.
    /// </summary>
    private int mType;
    private int mId;
    public int pId
    {
        get { return mId; }
    }

    private bool mIsSelect;
    public bool pIsSelect
    {
        get { return mIsSelect; }
        set { mIsSelect = value; }
    }

    public delegate void VoidDelegate(int id);
    public VoidDelegate OnItemSelect;

    private RCPlayerData pd;

    private UGUI.UITweenerBase mUITween;
    private Animator mUIAppear;

    private GameObject mObjEffect;
    private GameObject mObjAppearEffect;
    public GameObject pObjAppearEffect
    {
        get { return mObjAppearEffect; }
    }

    protected override void OnCreate()
    {
        mBtnSelect = GetElement<UIButton>("BtnSelect");
        mBtnSelect.OnBindEventClick(ButtonClick);

        mImgBg = GetElement<UIImage>(string.Empty);
        mImgTip = GetElement<UIImage>("ImgTip");
        mImgInfo = GetElement<UIImage>("ImgInfo");

        mImgMask = GetElement<UIImage>("Mask");
        mImgMaskInfo = GetElement<UIImage>("Mask/MaskInfo");

        mUITween = transform.GetComponent<UGUI.UITweenerBase>();

        mObjEffect = transform.FindChild("EUI_LvlP_01").gameObject;
        mObjAppearEffect = transform.FindChild("EUI_LvlP_03 1").gameObject;
        mUIAppear = GetComponent<Animator>();
    }

    public void InitItem(int type, int id)
    {
        // Stops only coroutines started on this item, such as DealyDisplay. EffectCtl runs on
        // GameInterface and is not affected.
        StopAllCoroutines();

        mType = type;
        mId = id;
        mIsSelect = false;

        mObjEffect.SetActive(false);
        mObjAppearEffect.SetActive(false);

        pd = RCPlayerData.Instance;

        // The sprite name is pImgSelect followed by id + 1, so slot 0 uses suffix 1. The mask
        // variant appends "_x".
        mImgInfo.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, ConfigDataT<CMLevelData>.dataMap[type].pImgSelect + (id + 1))));
        mImgMaskInfo.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, ConfigDataT<CMLevelData>.dataMap[type].pImgSelect + (id + 1) + "_x")));

        string path = string.Empty;
        // Mode 1 uses one background and every other mode the other. The tip uses the same name
        // with "_y".
        if (type == 1)
        {
            path = "xg_an_02";
        }
        else
        {
            path = "xg_an_03";
        }

        mImgBg.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, path)));
        mImgTip.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, path + "_y")));
        mImgTip.image.SetNativeSize();

        // Tween and animator are disabled, so the slot rests until an effect or appear call
        // enables them.
        if (mUITween != null)
        {
            mUITween.enabled = false;
        }

        if (mUIAppear != null)
        {
            mUIAppear.enabled = false;
            mUIAppear.Stop();
        }
    }

    public void RefrehsUI()
    {
        if (mIsSelect)
        {
            mImgTip.Show();
        }
        else
        {
            mImgTip.Hide();
        }

        mImgInfo.Show();

        int curRank = pd.GetUniqueLevelRank(mType);
        // A slot is unlocked when rank - 1 >= mId. For example, rank 3 unlocks slots 0, 1 and 2
        // and masks the rest.
        if (((curRank - 1) >= mId))
        {
            mImgMask.Hide();
        }
        else
        {
            mImgMask.Show();
            mImgInfo.Hide();
        }
    }

    

    private void ButtonClick(GameObject go)
    {
        if(go == mBtnSelect.gameObject)
        {
            if (OnItemSelect != null)
            {
                OnItemSelect(mId);
            }
        }
    }

    public void DisplayDegreeEft()
    {
        if (mUITween != null)
        {
            // Starting from the locked look makes the unlock visible when RefrehsUI later removes
            // the mask.
            mImgMask.Show();
            mImgInfo.Hide();

            GameInterface.Instance.StartCoroutine(EffectCtl());
        }
        else
        {
            // Without a tween there is no sequence to play, so the busy flag and callback are
            // handled at once.
            MonoSingleton<ActivityOnlineCtl>.Instance.pIsDifDegreeEft = false;

            if(mActionOpen != null)
            {
                mActionOpen(true);
                mActionOpen = null;
            }
        }
    }

    private IEnumerator EffectCtl()
    {
        // Timeline: wait 0.9 s, run the tween for 1.5 s, reset the transform and show the effect,
        // reveal the slot 0.2 s later, and hide the effect after another 0.5 s.
        yield return new WaitForSeconds(0.9f);

        mUITween.enabled = true;
        mUITween.ResetToBeginning();

        yield return new WaitForSeconds(1.5f);

        if(mUITween != null)
        {
            mUITween.enabled = false;
        }

        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;

        mObjEffect.SetActive(true);

        yield return new WaitForSeconds(0.2f);

        // Player data already holds the new rank, so this refresh hides the mask.
        RefrehsUI();

        yield return new WaitForSeconds(0.5f);

        mObjEffect.SetActive(false);

        MonoSingleton<ActivityOnlineCtl>.Instance.pIsDifDegreeEft = false;

        if (mActionOpen != null)
        {
            mActionOpen(true);
            // Clearing the callback makes it run once per SetActionOpen.
            mActionOpen = null;
        }
    }

    private System.Action<bool> mActionOpen;
    public void SetActionOpen(System.Action<bool> action)
    {
        mActionOpen = action;
    }

    protected override void OnHide()
    {
        base.OnHide();
    }

    public void DisplayAppear()
    {
        StartCoroutine(DealyDisplay());
    }

    private IEnumerator DealyDisplay()
    {
        // After 0.3 s the animator cross-fades instantly into the "LevelSelect" state. It is
        // stopped 0.5 s later, and the appear effect that CMUISelectInfo switched on is turned
        // off.
        yield return new WaitForSeconds(0.3f);

        if (mUIAppear != null)
        {
            mUIAppear.enabled = true;
            mUIAppear.CrossFadeInFixedTime("LevelSelect", 0);
        }

        yield return new WaitForSeconds(0.5f);

        if (mUIAppear != null)
        {
            mUIAppear.enabled = false;
            mUIAppear.Stop();
        }

        // Restores the slot's local origin and rotation after the animation.
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;

        mObjAppearEffect.SetActive(false);
    }
}

/*
 * Shows a car-selection panel with a rendered 3D car in a raw image, left and right buttons that
 * cycle through the car id list from MainSceneDef, one indicator dot per car, and a CMUICarInfo
 * child for stats and the select or buy button. OnShow starts from the player's saved car, and
 * ResetInfoData maps that id to an index and renders it. Every switch keeps the dot, the model and
 * the info child in step with mCurCarIndex. Selecting or buying goes through OnItemSelect, which
 * writes the choice to RCPlayerData, saves it and re-renders the main panel's role and car. Update
 * spins the model on its own, or follows horizontal mouse drag while the turn button is held.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CMCarPanel : UIBoxBase
{
    /// <summary>
    /// Car ids in display order; mCurCarIndex indexes this array and, through DisplayPoints and
    /// DisPlayRenderIdle, also mListPoints and mCarPos.
    /// </summary>
    private int[] mCarName = SingletonNoMono<MainSceneDef>.Instance.pCarName;
    private int mCurCarIndex;
    private GameObject mObjPoint;
    private UIButton mBtnRight;
    private UIButton mBtnLeft;
    private UIButton mBtnClose;
    private UIRawImage mRawImg;
    /// <summary>
    /// Render offset for each car index, passed to AddIdle; it is indexed with mCurCarIndex, so it
    /// needs at least as many entries as mCarName has.
    /// </summary>
    private Vector3[] mCarPos = new Vector3[]
    {
        new Vector3(-1.35f,-0.39f,0.36f),
        new Vector3(-1.25f,-0.39f,0.22f),
        new Vector3(-0.99f,-0.39f,0.17f),
        new Vector3(-0.73f,-0.39f,0.13f),
        new Vector3(0.08f,-0.39f,-0.01f),
        new Vector3(-2.04f,-0.39f,0.36f),
    };
    private RenderIdleUnit mIdleUnit;
    private List<GameObject> mListPoints = new List<GameObject>();
    private CMUICarInfo mCMUICarInfo;
    private UIButton mBtnTurn;
    /// <summary>
    /// Degrees of rotation per unit of mouse X movement while dragging.
    /// </summary>
    private float mTurnSpeed = 6f;
    private bool mIsAutoTurn;
    private bool mIsDrag;
    private float mAxisX = 1f;
    private RCPlayerData pd;
    private UICostInfo mUICostInfo;

    protected override void OnCreate()
    {
        mBtnRight = GetElement<UIButton>("Content/BtnRight");
        mBtnRight.OnBindEventClick(OnButtonClick);
        mBtnLeft = GetElement<UIButton>("Content/BtnLeft");
        mBtnLeft.OnBindEventClick(OnButtonClick);
        mBtnClose = GetElement<UIButton>("BtnClose");
        mBtnClose.OnBindEventClick(OnButtonClick);
        mRawImg = GetElement<UIRawImage>("Content/RawImage");
        mCMUICarInfo = GetElement<CMUICarInfo>("CMUICarInfo");
        mCMUICarInfo.OnItemSelect = OnItemSelect;
        mUICostInfo = GetElement<UICostInfo>("UICostInfo");
        // The first child under Points is a hidden template; one clone is made per car id, and
        // each clone's first child is kept so DisplayPoints can toggle it as the highlight.
        var trans = transform.FindChild("Content/Points");
        mObjPoint = trans.GetChild(0).gameObject;
        mObjPoint.SetActive(false);
        for (int i = 0, max = mCarName.Length; i < max; i++)
        {
            var obj = Instantiate(mObjPoint, mObjPoint.transform.parent);
            obj.SetActive(true);
            mListPoints.Add(obj.transform.GetChild(0).gameObject);
        }
        mBtnTurn = GetElement<UIButton>("Content/BtnTurn");
        mBtnTurn.OnBindEventDown(OnButtonDown);
        mBtnTurn.OnBindEventUp(OnButtonUp);
    }

    protected override void OnShow()
    {
        base.OnShow();
        SingletonNoMono<SystemCaller>.Instance.OnEvent("useract", "CMCarPanel", "1");
        pd = RCPlayerData.Instance;
        // Runs before RefreshUI below because ResetInfoData sets mCurCarIndex from the saved car.
        ResetInfoData();
        if (mCMUICarInfo != null)
        {
            mCMUICarInfo.RefreshUI(mCarName[mCurCarIndex]);
            mCMUICarInfo.Show();
        }
        if (mUICostInfo != null)
        {
            mUICostInfo.Show();
        }
        SingletonNoMono<MainSceneDef>.Instance.StopAllRoleAudio();
    }

    void ResetInfoData()
    {
        // If the saved car id is not in mCarName, SetCurCar leaves mCurCarIndex at its previous
        // value, which is 0 on the first show.
        SetCurCar(pd.pInGameCarName);
        DisplayPoints(mCurCarIndex);
        DisPlayRenderIdle(mCarName[mCurCarIndex]);
        mIsAutoTurn = true;
        mIsDrag = false;
    }

    protected override void OnHide()
    {
        base.OnHide();
        if (mCMUICarInfo != null)
        {
            mCMUICarInfo.Hide();
        }
        if (mUICostInfo != null)
        {
            mUICostInfo.Hide();
        }
        // The render unit is released on hide and rebuilt lazily by DisPlayRenderIdle on the next
        // show.
        if (mIdleUnit != null)
        {
            mIdleUnit.ReleaseSourse();
            mIdleUnit = null;
        }
        // int.Parse throws if the current model name is not numeric; the empty catch lets hiding
        // finish anyway, only without the switch audio.
        try
        {
            SingletonNoMono<MainSceneDef>.Instance.PlaySwitchRoleAudio(int.Parse(SingletonNoMono<RCUILogic>.Instance.GetRoleManager().GetCurModelName()));
        }
        catch (Exception)
        {
        }
    }

    protected override void OnButtonClick(GameObject go)
    {
        // Clicks are ignored while an upgrade effect plays, so the shown car cannot change under
        // the running animation.
        if (mCMUICarInfo != null)
        {
            if (mCMUICarInfo.pIsPlayEft)
            {
                return;
            }
        }
        if (go == mBtnLeft.gameObject)
        {
            SwitchAndRefresh();
        }
        else if (go == mBtnRight.gameObject)
        {
            SwitchAndRefresh(false);
        }
        else if (go == mBtnClose.gameObject)
        {
            Hide();
        }
    }

    protected override void OnButtonDown(GameObject go)
    {
        if (go == mBtnTurn.gameObject)
        {
            // Pressing the turn button hands rotation over to the drag branch in Update; the axis
            // is zeroed so no stale value is applied.
            mIsAutoTurn = false;
            mIsDrag = true;
            mAxisX = 0f;
        }
    }

    private void Update()
    {
        // Rotate(Vector3.up) turns the model by 1 degree per frame around the y axis.
        if (mIsAutoTurn && mIdleUnit != null)
        {
            mIdleUnit.pIdleTrans.Rotate(Vector3.up);
        }
        if (mIsDrag)
        {
            // Releasing the left mouse button anywhere ends the drag and resumes auto spin; this
            // frame's mouse delta is still applied below.
            if (Input.GetMouseButtonUp(0))
            {
                mIsDrag = false;
                mIsAutoTurn = true;
            }

            // Negated, so dragging right turns the model the other way; for example, Mouse X 0.5
            // gives -0.5 * 6 = -3 degrees this frame.
            mAxisX = -Input.GetAxis("Mouse X");
            if (mIdleUnit != null)
            {
                mIdleUnit.pIdleTrans.Rotate(Vector3.up * mAxisX * mTurnSpeed);
            }
        }
    }

    void DisplayPoints(int index)
    {
        for (int i = 0, max = mListPoints.Count; i < max; i++)
        {
            if (i == index)
            {
                mListPoints[i].SetActive(true);
            }
            else
            {
                mListPoints[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Linear search for the first matching id; with no match, mCurCarIndex is left unchanged.
    /// </summary>
    void SetCurCar(int carName)
    {
        for (int i = 0, max = mCarName.Length; i < max; i++)
        {
            if (mCarName[i] == carName)
            {
                mCurCarIndex = i;
                break;
            }
        }
    }

    /// <summary>
    /// Wraps around: with five cars, index 0 moves to 4.
    /// </summary>
    void MoveLeft()
    {
        if (mCurCarIndex == 0)
        {
            mCurCarIndex = mCarName.Length - 1;
        }
        else
        {
            mCurCarIndex--;
        }
    }

    /// <summary>
    /// Wraps the other way: the last index goes back to 0.
    /// </summary>
    void MoveRight()
    {
        if (mCurCarIndex == mCarName.Length - 1)
        {
            mCurCarIndex = 0;
        }
        else
        {
            mCurCarIndex++;
        }
    }

    /// <summary>
    /// The default direction is left, which the left button uses; the right button passes false.
    /// </summary>
    void SwitchAndRefresh(bool isLeft = true)
    {
        if (isLeft)
        {
            MoveLeft();
        }
        else
        {
            MoveRight();
        }
        DisplayPoints(mCurCarIndex);
        DisPlayRenderIdle(mCarName[mCurCarIndex]);
        if (mCMUICarInfo != null)
        {
            mCMUICarInfo.RefreshUI(mCarName[mCurCarIndex]);
        }
    }

    /// <summary>
    /// Reuses one RenderIdleUnit and clears earlier models before adding the car for id; camera
    /// size, position and angles come from that car's CMCarData entry.
    /// </summary>
    void DisPlayRenderIdle(int id)
    {
        if (mIdleUnit == null)
        {
            mIdleUnit = new RenderIdleUnit(mRawImg);
        }
        mIdleUnit.ClearIdles(-1.15f);
        mIdleUnit.pRenderTexObj.pCameraOrthographicSize = ConfigDataT<CMCarData>.dataMap[id].pCamSizeCarPanel;
        var anim = mIdleUnit.AddIdle(id, mCarPos[mCurCarIndex], "Prefabs/UICar/{0}");

        // Only this one car id starts its ShowIdle animation at once, with zero cross-fade time.
        if (id == 14101)
        {
            anim.CrossFadeInFixedTime("ShowIdle", 0f);
        }
        // The first three entries of each config list are used as x, y and z, so those lists need
        // at least three values.
        var list = ConfigDataT<CMCarData>.dataMap[id].pPosCarPanel;
        mIdleUnit.pIdleTrans.localPosition = new Vector3(list[0], list[1], list[2]);
        list = ConfigDataT<CMCarData>.dataMap[id].pAngCarPanel;
        mIdleUnit.pIdleTrans.localEulerAngles = new Vector3(list[0], list[1], list[2]);
    }

    /// <summary>
    /// Receives the info child's button press with the shown car id and whether the player owns
    /// that car.
    /// </summary>
    void OnItemSelect(int id,bool isUnLock)
    {
        // Pressing on the car that is already in use does nothing.
        if (pd.pInGameCarName == id)
        {
            return;
        }
        // While the current role model has this id, no car can be chosen and a confirm tip is
        // shown instead.
        if (int.Parse(SingletonNoMono<RCUILogic>.Instance.GetRoleManager().GetCurModelName()) == 4101)
        {
            UIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "当前角色不能使用座驾，请切换另一个角色");
            return;
        }
        // An owned car is only made current: it is saved, the button state is refreshed and the
        // main scene is updated.
        if (isUnLock)
        {
            pd.pInGameCarName = id;
            mCMUICarInfo.RefreshBtn();
            pd.Save();
            MainCarRefreshUI(id);
        }
        else
        {
            var cost = ConfigDataT<CMCarData>.dataMap[id].pBuyCost;
            // A cost of "0" means the car cannot be bought here, and the tip points the player
            // elsewhere.
            if (cost.Equals("0"))
            {
                UIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "请前往商店购买");
                return;
            }
            // The cost is item:count, so "7:300" checks item 7 for 300; if IsPropEnough passes,
            // the car is unlocked, made current and saved before the UI refresh.
            var arr = cost.Split(':');
            if (pd.IsPropEnough(int.Parse(arr[0]), int.Parse(arr[1])))
            {
                pd.pInGameCarName = id;
                pd.SetUnLockCar(id);
                pd.Save();
                mCMUICarInfo.RefreshUI(id);
                MainCarRefreshUI(id);
            }
            else
            {
                // The tip's currency word depends on whether the cost item id is 20004; any other
                // id gets the second word.
                var str = arr[0].Equals("20004") ? "金币" : "钻石";
                UIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, str + "不足，请前往商店购买");
            }
        }
    }
    /// <summary>
    /// Updates the main scene: it activates the car, and for one car id also switches to the role
    /// model linked in CMCarData and saves that model as current, then re-renders role and car.
    /// </summary>
    void MainCarRefreshUI(int carId)
    {
        var roleMan = SingletonNoMono<RCUILogic>.Instance.GetRoleManager();
        roleMan.pCarManager.ActiveCar(carId);
        if (carId == 14101)
        {
            roleMan.ActiveModel(ConfigDataT<CMCarData>.dataMap[carId].pRoleId.ToString());
            pd.pInGameModelName = int.Parse(roleMan.GetCurModelName());
            pd.Save();
        }
        SingletonNoMono<RCUILogic>.Instance.GetMainPanel().Render3DRoleAndCar();
        Debug.Log(pd.pInGameCarName + "   " + pd.pInGameModelName);
    }
    /// <summary>
    /// Releases the info child's car items and stops role audio when the panel object is destroyed.
    /// </summary>
    void OnDestroy()
    {
        if (mCMUICarInfo != null)
        {
            mCMUICarInfo.Release();
        }
        SingletonNoMono<MainSceneDef>.Instance.StopAllRoleAudio();
    }
}

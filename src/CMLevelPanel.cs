/*
 * Level-selection panel. It builds one CMLevelItem for each CMLevelData id of 1, 2 or 3, plus a
 * CMUILevelInfo detail pane, and starts a game when asked. OnShow refreshes every item, selects
 * the first, and replays any exp gain recorded in RCPlayerData.pRecordUniqueDegree as an
 * animation. While ActivityOnlineCtl.pIsDifDegreeEft is set, close, debug-start, item-selection
 * and start requests return early so the animation can't be interrupted. Starting goes through
 * CommonStartLogic, which checks a prop once the guide is done, stores mode and difficulty, saves,
 * and calls the main panel's SimpleStart.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CMLevelPanel : UIBoxBase
{
    private UIButton mBtnClose;

    /// <summary>
    /// Hidden at creation and toggled with the C key in Update. When clicked, it starts mode 9 at
    /// difficulty 9.
    /// </summary>
    private UIButton mBtn99;

    private GameObject mObjLevelItem;
    private ScrollRect mScroll;
    private RectTransform mRTContent;

    private CMUILevelInfo mCMUILevelInfo;

    private RCPlayerData pd;

    protected override void OnCreate()
    {
        mBtnClose = GetElement<UIButton>("BtnClose");
        mBtnClose.OnBindEventClick(OnButtonClick);

        mBtn99 = GetElement<UIButton>("Btn99");
        mBtn99.OnBindEventClick(OnButtonClick);
        mBtn99.Hide();

        // The template is deactivated and only used as the source that AddElement clones.
        mObjLevelItem = transform.FindChild("LevelInfo/LevelItem").gameObject;
        mObjLevelItem.SetActive(false);
        mScroll = transform.FindChild("LevelInfo/ScrollView").GetComponent<ScrollRect>();
        mRTContent = mScroll.transform.FindChild("Viewport/Content").GetComponent<RectTransform>();

        List<int> tempList = new List<int>(ConfigDataT<CMLevelData>.dataMap.Keys);
        CMLevelItem tempItem = null;
        for (int i = 0, max = tempList.Count; i < max; i++)
        {
            // Only ids 1, 2 and 3 get an item; other config entries are skipped. The name uses the
            // list index, not the id.
            if (tempList[i] == 1 || tempList[i] == 2 || tempList[i] == 3)
            {
                tempItem = AddElement<CMLevelItem>(mObjLevelItem, "Item" + i);
                // SetParent keeps the world position, so only the rotation is reset here.
                tempItem.transform.SetParent(mRTContent);
                tempItem.transform.localRotation = Quaternion.identity;

                tempItem.InitItem(tempList[i]);
                tempItem.OnItemSelect = OnItemSelect;
                tempItem.OnItemLockTip = OnItemLockTip;

                tempItem.Show();

                mListLevelItem.Add(tempItem);
            }
        }

        mCMUILevelInfo = GetElement<CMUILevelInfo>("CMUILevelInfo");
        mCMUILevelInfo.OnStartEvent = OnStartEvent;
    }

    /// <summary>
    /// Filled in creation order. OnShow treats index 0 as the default selection.
    /// </summary>
    private List<CMLevelItem> mListLevelItem = new List<CMLevelItem>();

    protected override void OnShow()
    {
        base.OnShow();

        pd = RCPlayerData.Instance;

        // Reports "1" when the panel is shown and "2" when it is hidden.
        SingletonNoMono<SystemCaller>.Instance.OnEvent("useract", "selectlevel", "1");

        MonoSingleton<ActivityOnlineCtl>.Instance.pLevelDiffculty = 0;

        UIManager.Instance.SwitchOrtPerCam(true);

        // 刷新
        for (int i = 0, max = mListLevelItem.Count; i < max; i++)
        {
            mListLevelItem[i].RefreshUI();
            // RefreshUI must come before DisplaySelectUI, because it sets the mIsOpen value that
            // DisplaySelectUI reads.
            mListLevelItem[i].DisplaySelectUI(i == 0);

        }
        if (mCMUILevelInfo != null)
        {
            mCMUILevelInfo.Show();
            // Assumes at least one item exists. CMUILevelInfo ignores the call if it already shows
            // this id.
            mCMUILevelInfo.RefreshUI(mListLevelItem[0].pId, false);
        }

        // Runs last, so the replay starts from fully refreshed items.
        DisplayDiffcultyEft();
    }

    protected override void OnHide()
    {
        base.OnHide();

        SingletonNoMono<SystemCaller>.Instance.OnEvent("useract", "selectlevel", "2");
    
        UIManager.Instance.SwitchOrtPerCam(false);

        if (mCMUILevelInfo != null)
        {
            mCMUILevelInfo.Hide();
        }
    }

    protected override void OnButtonClick(GameObject go)
    {
        if (MonoSingleton<ActivityOnlineCtl>.Instance.pIsDifDegreeEft)
        {
            Debug.Log("特效播放中");
            return;
        }

        if (go == mBtnClose.gameObject)
        {
            Hide();
        }
        else if(go == mBtn99.gameObject)
        {
            CommonStartLogic(9, 9);
        }
    }

    private void OnItemSelect(int id)
    {
        // Clicks pass hand mode, which lets the detail pane play its appear animations. Replays
        // pass false.
        ItemSelect(id, true);
    }

    private void ItemSelect(int id, bool isHandMode = false)
    {
        if (MonoSingleton<ActivityOnlineCtl>.Instance.pIsDifDegreeEft)
        {
            Debug.Log("特效播放中");
            return;
        }

        // The pane is refreshed first, then every item re-reads player data and shows the selected
        // state only on the matching id.
        mCMUILevelInfo.RefreshUI(id, isHandMode);

        for (int i = 0, max = mListLevelItem.Count; i < max; i++)
        {
            mListLevelItem[i].RefreshUI();
            mListLevelItem[i].DisplaySelectUI(mListLevelItem[i].pId == id);
        }
    }

    private void OnStartEvent(int type, int id)
    {
        if (MonoSingleton<ActivityOnlineCtl>.Instance.pIsDifDegreeEft)
        {
            Debug.Log("特效播放中");
            return;
        }

        CommonStartLogic(type, id);
    }

    private void OnItemLockTip(int id)
    {
        // Only ids 2 and 3 have an unlock hint; any other id does nothing.
        switch (id)
        {
            case 2:
                UIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "赢得冠军争夺赛前三名一次解锁水果争夺赛");
                break;
            case 3:
                UIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "成功切满水果一次解锁无尽限时赛");
                break;
            default:
                break;
        }
    }

    private void CommonStartLogic(int type, int id)
    {
        // The prop check applies only after the guide is finished.
        if (pd.pIsFinishGuide)
        {
            if (!pd.IsPropEnough(20006, 1))
            {
                UIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "体力不足，请前往商店购买");

                return;
            }
        }

        List<int> giftList = new List<int>();
        giftList.Add(202);
        UIManager.Instance.GiftClickList(giftList, (flag) =>
        {
            // These values are set and saved inside the GiftClickList callback, so nothing changes
            // until that callback runs. Save comes before SimpleStart.
            pd.pCurSelectLevel++;
            pd.pCurUniqueLevelID = type;
            
            MonoSingleton<ActivityOnlineCtl>.Instance.pLevelDiffculty = id;
           
            pd.Save();

            SingletonNoMono<RCUILogic>.Instance.GetMainPanel().SimpleStart();
        }, 0);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.C))
        {
            if (mBtn99.pIsShow)
            {
                mBtn99.Hide();
            }
            else
            {
                mBtn99.Show();
            }
        }
    }

    private void DisplayDiffcultyEft()
    {
        // The record has the form "type|exp", for example "2|35" for mode 2 gaining 35 exp.
        // int.Parse throws on non-numeric text, and a record without '|' throws on vals[1].
        if (!string.IsNullOrEmpty(pd.pRecordUniqueDegree))
        {
            string[] vals = pd.pRecordUniqueDegree.Split('|');

            int uniqueType = int.Parse(vals[0]);
            int exp = int.Parse(vals[1]);

            // The record is cleared and saved before the type check, so an unknown type is dropped
            // rather than replayed on the next show.
            pd.pRecordUniqueDegree = string.Empty;
            pd.Save();

            if(!ConfigDataT<CMLevelData>.dataMap.ContainsKey(uniqueType))
            {
                return;
            }

            NotifyDisplayEft(uniqueType, exp);

            // Set only after NotifyDisplayEft, because ItemSelect inside it would return early if
            // the flag were already set.
            MonoSingleton<ActivityOnlineCtl>.Instance.pIsDifDegreeEft = true;
        }
    }

    private void NotifyDisplayEft(int type, int exp)
    {
        // Selecting the mode first puts its item and detail pane on screen before the animation
        // starts.
        ItemSelect(type, false);

        // The rank is read before and after adding exp, and the difference decides whether a
        // rank-up effect follows.
        int lastRank = pd.GetUniqueLevelRank(type);

        pd.SetUniqueLevelExpByExp(type, exp);
        pd.Save();

        int curRank = pd.GetUniqueLevelRank(type);

        for (int i = 0, max = mListLevelItem.Count; i < max; i++)
        {
            if (mListLevelItem[i].pId == type)
            {
                mListLevelItem[i].DisplayUpEft(exp, lastRank, curRank);
                break;
            }
        }

        if(curRank > lastRank)
        {
            // Only a rank-up unlocks a new difficulty, so only then does the pane play its unlock
            // effect.
            mCMUILevelInfo.DisplayDegreeEft(curRank);
        }
    }
}

/*
 * Tutorial panel with one child section for each guide type other than None. Left and Right show
 * their section and pause time. Each hint's button hides the panel, calls the matching player move
 * and resumes time. The main section's start button instead clears the selected level and starts a
 * simple game. Completing the right hint records the guide as finished, saves player data, shows
 * the game panel's left/right buttons and queues delayed gift prompts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CMGuidePanel : UIBoxBase 
{
    private Transform mObjSection;

    private UIButton mBtnStart;
    private UIButton mBtnLeft;
    private UIButton mBtnRight;

    private List<GameObject> mSectionList = new List<GameObject>();
    private EGuideType mGuideType = EGuideType.None;

    protected override void OnCreate()
    {
        mObjSection = transform.FindChild("Section");
        mObjSection.gameObject.SetActive(true);

        GameObject section = null;
        // Sections are found under "Section" by the enum value's name, in enum declaration order.
        // So every type except None needs a child with exactly that name.
        foreach (EGuideType type in System.Enum.GetValues(typeof(EGuideType)))
        {
            if (type != EGuideType.None)
            {
                section = mObjSection.FindChild("" + type).gameObject;
                mSectionList.Add(section);
            }
        }

        mBtnStart = GetElement<UIButton>("Section/Main/BtnStart");
        mBtnStart.OnBindEventClick(OnButtonClick);

        mBtnLeft = GetElement<UIButton>("Section/Left/BtnLeft");
        mBtnLeft.OnBindEventClick(OnButtonClick);

        mBtnRight = GetElement<UIButton>("Section/Right/BtnRight");
        mBtnRight.OnBindEventClick(OnButtonClick);
    }

    protected override void OnHide()
    {
        base.OnHide();
        HideAllSection();
    }

    protected override void OnButtonClick(GameObject go)
    {
        if (go == mBtnStart.gameObject)
        {
            Hide();
            RCPlayerData.Instance.pCurSelectLevel = 0;
            RCPlayerData.Instance.pCurUniqueLevelID = 0;

            RCUILogic.Instance.GetMainPanel().SimpleStart();
        }
        else if (go == mBtnRight.gameObject)
        {
            // Only the right step ends the guide. GuideEnd calls Hide again, and RightGift runs
            // its prompts after a delay.
            Hide();
            SEHCharacterManager.Instance.pPlayer.CallRMove();
            GuideEnd();
            RightGift();
            RCUILogic.Instance.GetGamePanel().DisplayLRBtn(true);
            TimeManager.Instance.GameResume();
        }
        else if (go == mBtnLeft.gameObject)
        {
            // The left step only moves the player and resumes. It does not mark the guide as
            // finished.
            Hide();
            SEHCharacterManager.Instance.pPlayer.CallLMove();
            TimeManager.Instance.GameResume();
        }
    }

    public void HideAllSection()
    {
        for (int i = 0; i < mSectionList.Count; i++)
        {
            mSectionList[i].SetActive(false);
        }
    }

    private void CommonPart(EGuideType tempType)
    {
        HideAllSection();
        mSectionList[(int)tempType].SetActive(true);
        // Moving the panel to the last sibling draws it above the other UI under the same parent.
        transform.SetAsLastSibling();

        mGuideType = tempType;
        // Mirrors the shown type into the manager, so code outside the panel can read which guide
        // is active.
        CMGuideMamager.Instance.pCurGuideType = mGuideType;
    }
    public void Main()
    {
        CommonPart(EGuideType.Main);
        
        SystemCaller.Instance.OnEvent("useract", "guide", "1");
        StartCoroutine(GuideGift());
    }

	/// <summary>
	/// Waits 0.4 s and then checks DropC_Function. If that check passes, gift 206 opens, and its
	/// callback may open gift 240 when Customneeds_Function also returns 1.
	/// </summary>
	private IEnumerator GuideGift()
	{
		yield return new WaitForSeconds( 0.4f );
		if (SystemCaller.Instance.DropC_Function()==1)	
		{
			UIManager.Instance.GiftClick(206, (flag) => 
				{
					if (SystemCaller.Instance.Customneeds_Function()==1)
					{
						UIManager.Instance.GiftClick(240, null, 0);
					}
				},0 );
		}

	}
    public void Left()
    {
        CommonPart(EGuideType.Left);
        TimeManager.Instance.GamePause();
    }

    public void Right()
    {
        CommonPart(EGuideType.Right);
        TimeManager.Instance.GamePause();
    }

    private void RightGift()
    {
        // The coroutine runs on GameInterface rather than on this panel, which has just been
        // hidden.
        GameInterface.Instance.StartCoroutine(DealyRightGift());
    }

    private IEnumerator DealyRightGift()
    {
        yield return new WaitForSeconds(1.5f);
        List<int> tempList = new List<int>();
        tempList.Add(220);
        // The list always starts with 220. It then gets 230 when OSneeds_Function returns 3, and
        // 215 otherwise.
        if (SystemCaller.Instance.OSneeds_Function()==3)
        {
            tempList.Add(230);
        }
        else
        {
            tempList.Add(215);
        }
        UIManager.Instance.GiftClickList(tempList, null, 1);
    }

    public void GuideEnd()
    {
        Hide();

        SystemCaller.Instance.OnEvent("useract", "guide", "2");
        // The finish flag is saved right away, so it persists beyond this session.
        RCPlayerData.Instance.pIsFinishGuide = true;
        RCPlayerData.Instance.Save();
    }
}

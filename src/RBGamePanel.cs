/*
 * Drives the in-game HUD. On show it stops the current background track, starts the game on
 * RotationBallManager, shows the start button, hides the countdown objects and plays looping game
 * music. Update refreshes the diamond count only when it changes and rewrites the score every
 * frame. Pressing start hides the button and runs a countdown over the children of "Nums", after
 * which the ball manager's StartRun is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RBGamePanel : UIBoxBase
{
    private UIButton m_btnPause;
    private UIButton m_btnStart;
    private UIText m_txtScore;
    private UIText m_DiamondTxt;
    private int CurDiamond = 0;

    /// <summary>
    /// Filled from the children of "Nums" in hierarchy order; the child at index i is the one that
    /// DisplayNum(i + 1) activates.
    /// </summary>
    private List<GameObject> mListObjNums = new List<GameObject>();

    public List<GameObject> pListObjNums
    {
        get { return mListObjNums; }
    }

    protected override void OnCreate()
    {
        base.OnCreate();
        Transform tmpTransform = transform.FindChild("Nums");
        for (int i = 0, n = tmpTransform.childCount; i < n; i++)
        {
            mListObjNums.Add(tmpTransform.GetChild(i).gameObject);
        }
        m_btnPause = GetElement<UIButton>("BtnPause");
        m_btnPause.OnBindEventClick(BtnClick);
        m_btnStart = GetElement<UIButton>("BtnStart");
        m_btnStart.OnBindEventClick(BtnClick);
        m_txtScore = GetElement<UIText>("Score");
        m_DiamondTxt = GetElement<UIText>("Diamond/Txt");
    }

    protected override void OnHide()
    {
        base.OnHide();
        SingletonNoMono<SystemCaller>.Instance.HideADNotify("2");
    }

    protected override void OnShow() 
	{
		base.OnShow ();
        SEHAudioManager.Instance.StopBackground();
        // CurDiamond caches the value on screen so that Update calls SetText only when pDiamond
        // changes.
        CurDiamond = RBPlayerData.Instance.pDiamond;
        m_DiamondTxt.SetText(CurDiamond);
        RotationBallManager.Instance.StartGame();
		SetBtnStart(true);
		for (int i = 0, n = mListObjNums.Count; i < n; i++)
		{
			mListObjNums[i].SetActive(false);
		}

		ShowScore();

		int idx = Random.Range(1, 4);
		string bgMusicName = "bgm_game" + 3;
		SEHAudioManager.Instance.PlayAudio(bgMusicName, true, true, AudioType.BgMusic);
        SingletonNoMono<SystemCaller>.Instance.DisplayADNotify("2");
	}

	void Update()
	{
        if (RBPlayerData.Instance.pDiamond!=CurDiamond)
        {
            CurDiamond = RBPlayerData.Instance.pDiamond;
            m_DiamondTxt.SetText(CurDiamond);
        }
		ShowScore();
	}

	void ShowScore()
	{
		// Scores of 1 or less show as blank text, and larger scores are truncated, so 1.7 displays
		// as 1.
		if (RBPlayerDataGameData.Instance.Score > 1)
		{
			m_txtScore.SetText((int)RBPlayerDataGameData.Instance.Score);
		}
		else
		{
			m_txtScore.SetText(string.Empty);
		}
	}

	/// <summary>
	/// Activates only the child at index num - 1 and turns all the others off; a num of 0 or above
	/// the child count hides them all.
	/// </summary>
	public void DisplayNum(int num)
	{
		for (int i = 0, n = mListObjNums.Count; i < n; i++)
		{
			if (i + 1 == num)
			{
				mListObjNums[i].SetActive(true);
			}
			else
			{
				mListObjNums[i].SetActive(false);
			}
		}
	}

	public void HideDisplayNum()
	{
		for (int i = 0, n = mListObjNums.Count; i < n; i++)
		{
			mListObjNums[i].SetActive(false);
		}
	}

	/// <summary>
	/// Counts down from the child count to 1. With three children it shows index 2, then 1, then 0,
	/// playing "Count_down3", "Count_down2" and "Count_down1". Each child needs a UITweenerBase,
	/// whose duration sets how long that step waits.
	/// </summary>
	IEnumerator DealyResumeNumCount()
	{
		int i = mListObjNums.Count;
		while (i > 0)
		{
			DisplayNum(i);
			SEHAudioManager.Instance.PlayAudio("Count_down" + i, false, true, AudioType.Sound);
			float dur = mListObjNums[i - 1].GetComponent<UGUI.UITweenerBase>().duration;
			yield return new WaitForSeconds(dur);
			i--;
		}
		HideDisplayNum();
        RotationBallManager.Instance.StartRun();
        yield return new WaitForSeconds(0);
	}

	void BtnClick(GameObject go)
	{
		if (m_btnPause.gameObject == go)
		{
		    Debug.LogError("m_btnPause");
		}
		else if (m_btnStart.gameObject == go)
		{
            // The start button is hidden before the countdown begins, so it can't be pressed again
            // while the countdown runs.
            SetBtnStart(false);
		    StartCoroutine(DealyResumeNumCount());
		}
        
	}

	public void SetBtnStart(bool flag)
	{
		m_btnStart.gameObject.SetActive(flag);
	}
}

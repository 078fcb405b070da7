using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// The race HUD panel: hosts CMUIRaceInfo, the left/right buttons, the speed display, the symbol tip and its UI effects; once the player passes the finish it records the race and shows CMVictoryPanel.
public class CMGamePanel : UIBoxBase
{
	const string SYMBOL_PATH = "Image/CM/CMGamePanel/{0}";
	const string EFFECT_PATH = "Prefabs/Effects/";

	private CMUIRaceInfo mRaceInfo;
	private UIButton mBtnLeft;
	private UIButton mBtnRight;
	private UIImage mImgSymbol;
	private Dictionary<string, int> mEffects = new Dictionary<string, int>();
	private bool mIsLightsFull;
	private bool mIsEnd;

	public EGameType pEGameType { get; set; }
	public SEHPlayer pCharacter { get; private set; }
	public GameObject pObjSpeed { get; private set; }

	public float pDistance
	{
		get { return pCharacter == null ? 0 : pCharacter.pDistance; }
	}

	protected override void OnCreate()
	{
		pObjSpeed = transform.Find("ObjSpeed").gameObject;
		mBtnLeft = GetElement<UIButton>("BtnLeft");
		mBtnLeft.OnBindEventClick(OnButtonClick);
		mBtnRight = GetElement<UIButton>("BtnRight");
		mBtnRight.OnBindEventClick(OnButtonClick);
		mImgSymbol = GetElement<UIImage>("ImgSymbol");
		mRaceInfo = GetElement<CMUIRaceInfo>("CMUIRaceInfo");
		mRaceInfo.SetGamePanel(this);
	}

	protected override void OnShow()
	{
		base.OnShow();
		pCharacter = SEHCharacterManager.Instance.pPlayer;
		mIsLightsFull = false;
		mIsEnd = false;
		mImgSymbol.Hide();
		// On a first race the guide shows the buttons once the player has steered both ways.
		DisplayLRBtn(RCPlayerData.Instance.pIsFinishGuide);
		mRaceInfo.Show();
	}

	protected override void OnHide()
	{
		base.OnHide();
		mRaceInfo.Hide();
		foreach (int id in mEffects.Values)
		{
			MiscUIAnimationManager.Instance.StopEffect(id);
		}
		mEffects.Clear();
	}

	protected override void OnButtonClick(GameObject go)
	{
		if (go == mBtnLeft.gameObject)
		{
			pCharacter.CallLMove();
		}
		else if (go == mBtnRight.gameObject)
		{
			pCharacter.CallRMove();
		}
	}

	public void DisplayLRBtn(bool _isShow)
	{
		mBtnLeft.gameObject.SetActive(_isShow);
		mBtnRight.gameObject.SetActive(_isShow);
	}

	public void PlayEffect(string _name)
	{
		if (!mEffects.ContainsKey(_name))
		{
			mEffects[_name] = MiscUIAnimationManager.Instance.PlayEffect(transform, EFFECT_PATH + _name, Vector3.zero, this, true).EffectID;
		}
	}

	public void HideEffect(string _name)
	{
		int id;
		if (mEffects.TryGetValue(_name, out id))
		{
			MiscUIAnimationManager.Instance.StopEffect(id);
			mEffects.Remove(_name);
		}
	}

	public void BehaviourSymbolTip(string _key)
	{
		mImgSymbol.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(SYMBOL_PATH, _key)));
		mImgSymbol.Show();
		StopAllCoroutines();
		StartCoroutine(HideSymbol());
	}

	IEnumerator HideSymbol()
	{
		yield return new WaitForSeconds(1.5f);
		mImgSymbol.Hide();
	}

	public void PlusDayInfo(EGlobalResetDayInfo _info, int _num)
	{
		RCPlayerData.Instance.SetResetInfo(_info, _num);
	}

	// A prop the player picked up: one more light; the meter counts as filled once the speed button replaced it.
	public void PickUp()
	{
		mRaceInfo.PlusLighs();
		mIsLightsFull |= !pObjSpeed.activeSelf;
	}

	void Update()
	{
		if (!mIsEnd && pCharacter != null && pCharacter.pIsPassGame)
		{
			mIsEnd = true;
			GameEnd();
		}
	}

	// Records the race for the menu ("mode|exp" by difficulty, the next mode's unlock, an endless race's best),
	// saves, and shows the place.
	void GameEnd()
	{
		RCPlayerData pd = RCPlayerData.Instance;
		int mode = pd.pCurUniqueLevelID;
		int rank = pCharacter.pCurRanking;
		int[] exps = GlobalInitValue.pWinLevelExp;
		pd.pRecordUniqueDegree = mode + "|" + exps[Mathf.Clamp(MonoSingleton<ActivityOnlineCtl>.Instance.pLevelDiffculty, 0, exps.Length - 1)];
		pd.SetUniqueLevelUnLock(mode, rank, mIsLightsFull);
		if (pEGameType == EGameType.Endless)
		{
			pd.pBestEndlessDis = Mathf.Max(pd.pBestEndlessDis, (int)pDistance);
		}
		pd.Save();

		mRaceInfo.StopBottonHead();
		Hide();
		CMVictoryPanel panel = UIManager.Instance.CreateAndGetUIPage<CMVictoryPanel>();
		panel.SetRank(rank);
		panel.Show();
	}
}

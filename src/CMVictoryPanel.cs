using UnityEngine;

// The race's result: the player's place, and a button back to the menu state.
public class CMVictoryPanel : UIBoxBase
{
	private UIText mTxtRank;
	private UIButton mBtnOk;

	protected override void OnCreate()
	{
		mTxtRank = GetElement<UIText>("TxtRank");
		mBtnOk = GetElement<UIButton>("BtnOk");
		mBtnOk.OnBindEventClick(OnButtonClick);
	}

	public void SetRank(int _rank)
	{
		mTxtRank.SetText(_rank);
	}

	protected override void OnButtonClick(GameObject go)
	{
		if (go == mBtnOk.gameObject)
		{
			Hide();
			GameStateManager.Instance.PopSwitchGS();
		}
	}
}

using System;
using System.Collections;
using UnityEngine;

// The card before a race of modes 1-2: shown for 2 s, then it hides and calls pHideAction.
public class CMVSPanel : UIBoxBase
{
	public Action<bool> pHideAction { get; set; }

	protected override void OnShow()
	{
		base.OnShow();
		StartCoroutine(AutoHide());
	}

	IEnumerator AutoHide()
	{
		yield return new WaitForSeconds(2f);
		Hide();
	}

	protected override void OnHide()
	{
		base.OnHide();
		Action<bool> action = pHideAction;
		pHideAction = null;
		if (action != null)
		{
			action(true);
		}
	}
}

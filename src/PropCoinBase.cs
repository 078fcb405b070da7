/*
 * A coin prop that clears its replacement flag at Init and otherwise updates exactly as PropBase
 * does.
 */
using UnityEngine;

//====================== PropCoinBase ======================
public class PropCoinBase : PropBase {
	
	public bool BeReplace;
	
	public float ReplaceDic;
	
	private bool HaveReplace;
	
	public override void Init ()
	{
		base.Init ();
		HaveReplace = false;
	}
	
	public override void UpdateSectionState (float deltaTime, Vector3 pos, int state, int section)
	{
		base.UpdateSectionState (deltaTime, pos, state, section);
	}
}

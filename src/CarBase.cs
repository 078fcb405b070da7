/*
 * An obstacle that drives its animation component with UpdateBehaviour on each step it receives.
 */
using UnityEngine;

//====================== CarBase ======================
public class CarBase : ObstacleBase 
{
	public override void Init()
	{
		base.Init();
		// This runs after base Init, so it replaces the value parsed there from BaseData.
		aniBase.ResetBaseData(-10);
	}
	
	protected override void UpdateState (float deltaTime, Vector3 pos, int state, int section)
	{
		base.UpdateState (deltaTime, pos, state, section);
		aniBase.UpdateBehaviour(deltaTime, pos, state, section);
	}
}

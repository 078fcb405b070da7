// The game's state machine: a stack of states whose top is the current one.
using System.Collections.Generic;

public class GameStateManager : SingletonNoMono<GameStateManager>
{
	List<GameState> mStack = new List<GameState>();

	public GameState pCurrentGS { get { return mStack.Count > 0 ? mStack[mStack.Count - 1] : null; } }

	// Pushes the state: the current one is deactivated and kept below it.
	public void SwitchGS(GameState gs)
	{
		if (pCurrentGS != null)
			pCurrentGS.Deactivity();
		mStack.Add(gs);
		gs.Activity();
	}

	// Replaces the current state, which is deactivated and destroyed.
	public void JumpGS(GameState gs)
	{
		GameState old = pCurrentGS;
		if (old != null)
		{
			old.Deactivity();
			old.Destroy();
			mStack.RemoveAt(mStack.Count - 1);
		}
		mStack.Add(gs);
		gs.Activity();
	}

	// Leaves the current state for the one below it.
	public void PopSwitchGS()
	{
		GameState old = pCurrentGS;
		if (old == null)
			return;
		old.Deactivity();
		old.Destroy();
		mStack.RemoveAt(mStack.Count - 1);
		if (pCurrentGS != null)
			pCurrentGS.Activity();
	}

	public void Update(float deltaTime)
	{
		if (pCurrentGS != null)
			pCurrentGS.Update(deltaTime);
	}

	public void LateUpdate(float deltaTime)
	{
		if (pCurrentGS != null)
			pCurrentGS.LateUpdate(deltaTime);
	}
}

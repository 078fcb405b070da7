// Stands in for Unity's MonoBehaviour and its coroutines (Coroutine, YieldInstruction, WaitForSeconds, WaitForEndOfFrame).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool mAwake, mRunning, mStarted;

		internal void Activate()
		{
			if (!mAwake) { mAwake = true; Host.Send(this, "Awake"); }
			if (mEnabled && !mRunning && !mDestroyed && gameObject.activeInHierarchy) { mRunning = true; Host.Send(this, "OnEnable"); }
		}
		internal void Deactivate() { Disable(); StopAllCoroutines(); }
		internal void Disable() { if (mRunning) { mRunning = false; Host.Send(this, "OnDisable"); } }
		internal void EnabledChanged()
		{
			if (!mAwake || mDestroyed || !gameObject.mInScene || !gameObject.activeInHierarchy) return;
			if (mEnabled) Activate(); else Disable();
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.mInScene || !gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine(this, routine);
			Host.sCoroutines.Add(c);
			c.Step();
			return c;
		}
		public void StopAllCoroutines() { foreach (var c in Host.sCoroutines) if (c.mOwner == this) c.mDone = true; }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float mSeconds;
		public WaitForSeconds(float seconds) { mSeconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour mOwner;
		readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
		internal bool mDone, mEndOfFrame;
		internal double mResumeAt;
		internal Coroutine mWait;
		internal int mFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { mOwner = owner; mStack.Push(routine); }

		internal bool Ready
		{
			get { return !mDone && !mEndOfFrame && mFrame != Host.sFrame && (mWait == null || mWait.mDone) && Time.sTime + 1e-4 >= mResumeAt; }
		}

		// Runs the routine up to its next yield; a yielded IEnumerator runs nested until it ends.
		internal void Step()
		{
			mFrame = Host.sFrame; mWait = null; mEndOfFrame = false; mResumeAt = 0;
			while (!mDone && mStack.Count > 0)
			{
				var e = mStack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Debug.LogError(ex); mDone = true; return; }
				if (mDone) return;
				if (!more) { mStack.Pop(); continue; }
				switch (e.Current)
				{
					case IEnumerator n: mStack.Push(n); continue;
					case Coroutine c: mWait = c; return;
					case WaitForSeconds w: mResumeAt = Time.sTime + w.mSeconds; return;
					case WaitForEndOfFrame _: mEndOfFrame = true; return;
					default: return;
				}
			}
			mDone = true;
		}
	}
}

// Stands in for DOTween (DG.Tweening): linear tweens advanced each frame on scaled time by a kept driver object.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public abstract class Tween
	{
		internal object id;
		internal TweenCallback onComplete;
		internal UnityEngine.Object target;
		internal float duration, elapsed;
		internal bool started, killed;
		internal abstract void Start();
		internal abstract void Apply(float t);

		internal void Step(float dt)
		{
			if (target == null) { killed = true; return; }
			if (!started) { started = true; Start(); }
			elapsed += dt;
			float t = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
			if (t > 0.9999f) Complete(); else Apply(t);
		}

		internal void Complete()
		{
			if (!started) { started = true; Start(); }
			killed = true;
			Apply(1f);
			if (onComplete != null) onComplete();
		}
	}

	public class Tweener : Tween
	{
		readonly Func<Vector3> mGet;
		readonly Action<Vector3> mSet;
		readonly Vector3 mEnd;
		Vector3 mFrom;

		internal Tweener(UnityEngine.Object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
		{
			this.target = target; mGet = get; mSet = set; mEnd = end; this.duration = duration;
		}
		internal override void Start() { mFrom = mGet(); }
		/// <summary>
		/// This is a plain linear lerp; real DOTween's default ease is OutQuad, so values partway
		/// through a tween differ from the library's.
		/// </summary>
		internal override void Apply(float t) { mSet(Vector3.Lerp(mFrom, mEnd, t)); }
	}

	public static class DOTween
	{
		internal static readonly List<Tween> sTweens = new List<Tween>();
		static GameObject sDriver;

		internal static T Add<T>(T t) where T : Tween
		{
			if (sDriver == null)
			{
				sTweens.Clear();
				sDriver = new GameObject("[DOTween]");
				sDriver.AddComponent<DOTweenComponent>();
				UnityEngine.Object.DontDestroyOnLoad(sDriver);
			}
			sTweens.Add(t);
			return t;
		}

		internal static void Update(float dt)
		{
			foreach (Tween t in sTweens.ToArray())
				if (!t.killed) t.Step(dt);
			sTweens.RemoveAll(t => t.killed);
		}

		public static int Kill(object targetOrId, bool complete = false)
		{
			int n = 0;
			foreach (Tween t in sTweens.ToArray())
			{
				if (t.killed || !(Equals(t.id, targetOrId) || ReferenceEquals(t.target, targetOrId))) continue;
				n++;
				if (complete) t.Complete(); else t.killed = true;
			}
			sTweens.RemoveAll(t => t.killed);
			return n;
		}
	}

	class DOTweenComponent : MonoBehaviour
	{
		void Update() { DOTween.Update(Time.deltaTime); }
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return DOTween.Add(new Tweener(target, () => target.localScale, v => target.localScale = v, endValue, duration));
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
	}
}

// Stands in for Unity's player loop (Host, the frame entry for the host program) and Time, Input, Application.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static int sOffScene, sFrame;
		internal static bool sInFrame;
		internal static readonly List<GameObject> sObjects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();
		internal static readonly List<Collider> sColliders = new List<Collider>();
		internal static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
		internal static readonly List<Object> sDestroyQueue = new List<Object>();
		static readonly Dictionary<(Type, string), MethodInfo> sMethods = new Dictionary<(Type, string), MethodInfo>();
		static string sPendingLevel;
		static double sFixedAcc;

		public static readonly List<string> Scenes = new List<string> { "Main", "GameScreen", "Empty", "RotationEmpty" };
		public static string ResourcesPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static IEnumerable<GameObject> Roots { get { return sObjects.Where(g => !g.mDestroyed && g.mTransform.mParent == null).ToList(); } }

		public static GameObject Find(string path)
		{
			int i = path.IndexOf('/');
			foreach (var r in Roots)
				if (r.mName == (i < 0 ? path : path.Substring(0, i)))
				{
					var t = i < 0 ? r.transform : r.transform.Find(path.Substring(i + 1));
					if (t != null) return t.gameObject;
				}
			return null;
		}

		public static void KeyDown(KeyCode key) { Input.sNextKeys.Add(key); }
		public static void MouseButtonUp(int button) { Input.sNextUps.Add(button); }
		public static void SetAxis(string name, float value) { Input.sAxes[name] = value; }

		public static void Frame(float dt)
		{
			sFrame++;
			sInFrame = true;
			Input.Begin();
			float scaled = dt * Time.timeScale;
			Time.sTime += scaled;
			try
			{
				RunStarts();
				for (sFixedAcc += scaled; sFixedAcc >= Time.fixedDeltaTime - 1e-6; sFixedAcc -= Time.fixedDeltaTime)
				{
					Time.deltaTime = Time.fixedDeltaTime;
					Each("FixedUpdate");
				}
				Time.deltaTime = scaled;
				RunStarts();
				Each("Update");
				foreach (var c in sCoroutines.ToArray()) if (c.Ready) c.Step();
				Each("LateUpdate");
				foreach (var c in sCoroutines.ToArray()) if (c.mEndOfFrame && !c.mDone) c.Step();
				sCoroutines.RemoveAll(c => c.mDone);
				FlushDestroys();
			}
			finally { sInFrame = false; Input.End(); }
			if (sPendingLevel != null) { var l = sPendingLevel; sPendingLevel = null; LoadLevel(l); }
		}

		public static void Reset()
		{
			foreach (var r in Roots) DestroyNow(r);
			sObjects.Clear(); sBehaviours.Clear(); sColliders.Clear(); sCoroutines.Clear(); sDestroyQueue.Clear();
			sPendingLevel = null; sFixedAcc = 0; sFrame = 0; sOffScene = 0;
			Time.sTime = 0; Time.deltaTime = 0; Time.timeScale = 1; Time.fixedDeltaTime = 0.02f;
			Input.sAxes.Clear(); Input.sNextKeys.Clear(); Input.sNextUps.Clear(); Input.End();
			Physics.sIgnored.Clear();
			Gizmos.Recorded.Clear();
			Graphics.blitCount = 0; Graphics.lastBlitMaterial = null;
			Application.sLevelName = ""; Application.sLevel = 0;
			if (Scenes.Count > 4) Scenes.RemoveRange(4, Scenes.Count - 4);
		}

		static void RunStarts()
		{
			foreach (var b in sBehaviours.ToArray())
				if (b.mRunning && !b.mStarted && !b.mDestroyed) { b.mStarted = true; Send(b, "Start"); }
		}

		static void Each(string message)
		{
			foreach (var b in sBehaviours.ToArray())
				if (b.mRunning && b.mStarted && !b.mDestroyed) Send(b, message);
		}

		internal static void Register(Component c)
		{
			if (c is MonoBehaviour mb) sBehaviours.Add(mb);
			else if (c is Collider col) sColliders.Add(col);
		}

		internal static void LoadLevel(string name)
		{
			if (sInFrame) { sPendingLevel = name; return; }
			FlushDestroys();
			foreach (var r in Roots) if (!r.mKeep) DestroyNow(r);
			Purge();
			int i = Scenes.IndexOf(name);
			// A name missing from Scenes is appended and loaded as an empty level. Unity instead
			// logs an error for a scene not in the build settings and loads nothing.
			if (i < 0) { Scenes.Add(name); i = Scenes.Count - 1; }
			Application.sLevelName = name;
			Application.sLevel = i;
			foreach (var b in sBehaviours.ToArray())
				if (!b.mDestroyed && b.gameObject.activeInHierarchy) Send(b, "OnLevelWasLoaded", i);
		}

		static void FlushDestroys()
		{
			while (sDestroyQueue.Count > 0)
			{
				var q = sDestroyQueue.ToArray();
				sDestroyQueue.Clear();
				foreach (var o in q) DestroyNow(o);
			}
			Purge();
		}

		static void Purge()
		{
			sObjects.RemoveAll(g => g.mDestroyed);
			sBehaviours.RemoveAll(b => b.mDestroyed);
			sColliders.RemoveAll(c => c.mDestroyed);
		}

		// OnDisable for what was running, then OnDestroy for what was awake; a GameObject takes its subtree along.
		internal static void DestroyNow(Object o)
		{
			if (o.mDestroyed) return;
			if (o is Transform) { Debug.LogError("Can't destroy Transform component of '" + o.name + "'."); return; }
			if (o is Component c) { Kill(c); c.gameObject.mComps.Remove(c); return; }
			var g = (GameObject)o;
			var tree = g.Tree().ToList();
			foreach (var x in tree) foreach (var mb in x.mComps.OfType<MonoBehaviour>().ToArray()) mb.Deactivate();
			foreach (var x in tree) { foreach (var comp in x.mComps.ToArray()) Kill(comp); x.mDestroyed = true; }
			g.mTransform.mParent?.mChildren.Remove(g.mTransform);
		}

		static void Kill(Component c)
		{
			if (c is MonoBehaviour mb) { mb.Deactivate(); if (mb.mAwake) Send(mb, "OnDestroy"); }
			c.mDestroyed = true;
		}

		internal static void Send(MonoBehaviour b, string name, object arg = null)
		{
			var m = FindMethod(b.GetType(), name);
			if (m != null) Invoke(b, m, arg);
		}

		// A message method of any access, declared on the type or a base class below MonoBehaviour.
		internal static MethodInfo FindMethod(Type t, string name)
		{
			if (!sMethods.TryGetValue((t, name), out var m))
			{
				for (var x = t; m == null && x != null && x != typeof(MonoBehaviour); x = x.BaseType)
					m = x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length <= 1);
				sMethods[(t, name)] = m;
			}
			return m;
		}

		internal static void Invoke(MonoBehaviour b, MethodInfo m, object arg)
		{
			var ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				var pt = ps[0].ParameterType;
				if (arg is IConvertible && !pt.IsInstanceOfType(arg))
					arg = !pt.IsEnum ? Convert.ChangeType(arg, pt, CultureInfo.InvariantCulture) : arg is string s ? Enum.Parse(pt, s) : Enum.ToObject(pt, arg);
				args = new[] { arg };
			}
			try
			{
				if (m.Invoke(b, args) is IEnumerator e) b.StartCoroutine(e);
			}
			catch (TargetInvocationException ex) { Debug.LogError(ex.InnerException); }
		}
	}

	public class Time
	{
		internal static double sTime;
		public static float deltaTime { get; internal set; }
		/// <summary>
		/// The same frame time comes back during FixedUpdate, whereas Unity's Time.time there gives
		/// Time.fixedTime.
		/// </summary>
		public static float time { get { return (float)sTime; } }
		public static float timeScale { get; set; } = 1;
		public static float fixedDeltaTime { get; set; } = 0.02f;
	}

	public class Input
	{
		internal static readonly HashSet<KeyCode> sKeys = new HashSet<KeyCode>(), sNextKeys = new HashSet<KeyCode>();
		internal static readonly HashSet<int> sUps = new HashSet<int>(), sNextUps = new HashSet<int>();
		internal static readonly Dictionary<string, float> sAxes = new Dictionary<string, float>();

		public static bool GetKeyDown(KeyCode key) { return sKeys.Contains(key); }
		public static bool GetMouseButtonUp(int button) { return sUps.Contains(button); }
		/// <summary>
		/// An axis that was never set gives 0, and a set value comes back unsmoothed. Unity throws
		/// ArgumentException for an axis missing from the input settings and smooths keyboard axes.
		/// </summary>
		public static float GetAxis(string axisName) { return sAxes.TryGetValue(axisName, out var v) ? v : 0; }

		internal static void Begin() { sKeys.UnionWith(sNextKeys); sNextKeys.Clear(); sUps.UnionWith(sNextUps); sNextUps.Clear(); }
		internal static void End() { sKeys.Clear(); sUps.Clear(); }
	}

	public class Application
	{
		internal static string sLevelName = "";
		internal static int sLevel;

		/// <summary>
		/// Both paths hang off the working directory. Unity derives dataPath from the project or
		/// player folder and persistentDataPath from a per-user folder.
		/// </summary>
		public static string dataPath { get { return Directory.GetCurrentDirectory().Replace('\\', '/') + "/Assets"; } }
		public static string persistentDataPath { get { return Directory.GetCurrentDirectory().Replace('\\', '/') + "/Persistent"; } }
		public static RuntimePlatform platform
		{
			// Always a Player value, even where Unity would report an Editor platform.
			get { return OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer; }
		}
		public static string loadedLevelName { get { return sLevelName; } }
		public static int loadedLevel { get { return sLevel; } }
		public static void LoadLevel(string name) { Host.LoadLevel(name); }
	}
}

// Stands in for Unity's GameObject: components, active state, layer, tag and SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> mComps = new List<Component>();
		internal Transform mTransform;
		internal bool mActive = true, mInScene, mKeep;
		internal int mLayer;
		internal string mTag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			mName = name;
			mTransform = new Transform { mGameObject = this };
			mComps.Add(mTransform);
			if (Host.sOffScene == 0) { mInScene = true; Host.sObjects.Add(this); }
		}

		public Transform transform { get { return mTransform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// This stub stores any number as the layer; Unity accepts only 0 to 31 and logs an error
		/// otherwise.
		/// </summary>
		public int layer { get { return mLayer; } set { mLayer = value; } }
		/// <summary>
		/// This stub accepts any tag string, unlike Unity, which throws when the tag is not
		/// defined.
		/// </summary>
		public string tag { get { return mTag; } set { mTag = value; } }
		public bool activeSelf { get { return mActive; } }
		public bool activeInHierarchy { get { return mActive && (mTransform.mParent == null || mTransform.mParent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (mActive == value) return;
			bool was = activeInHierarchy;
			mActive = value;
			if (was != activeInHierarchy) Propagate(!was);
		}

		// Sends Awake/OnEnable or OnDisable through this object and its self-active children.
		internal void Propagate(bool on)
		{
			if (!mInScene || mDestroyed) return;
			foreach (var c in mComps.ToArray())
			{
				if (activeInHierarchy != on) return;
				if (c is MonoBehaviour mb && !mb.mDestroyed) { if (on) mb.Activate(); else mb.Deactivate(); }
			}
			foreach (var t in mTransform.mChildren.ToArray())
				if (t.gameObject.mActive && activeInHierarchy == on) t.gameObject.Propagate(on);
		}

		// Puts an off-scene tree (a fresh copy) into the scene, then activates it.
		internal void EnterScene()
		{
			foreach (var g in Tree()) { g.mInScene = true; Host.sObjects.Add(g); foreach (var c in g.mComps) Host.Register(c); }
			if (activeInHierarchy) Propagate(true);
		}

		internal IEnumerable<GameObject> Tree()
		{
			yield return this;
			foreach (var t in mTransform.mChildren.ToArray())
				foreach (var g in t.gameObject.Tree()) yield return g;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType)
		{
			// Asking for a Transform returns the object's own one, turned into a RectTransform
			// when that is asked for. Unity instead logs an error and returns null when a second
			// Transform is added.
			if (typeof(Transform).IsAssignableFrom(componentType))
			{
				if (componentType == typeof(RectTransform) && !(mTransform is RectTransform)) mTransform = mTransform.ToRect();
				return mTransform;
			}
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			var c = (Component)Activator.CreateInstance(componentType, true);
			c.mGameObject = this;
			mComps.Add(c);
			if (mInScene)
			{
				Host.Register(c);
				if (c is MonoBehaviour mb && activeInHierarchy) mb.Activate();
			}
			return c;
		}

		public T GetComponent<T>() { foreach (var c in mComps) if (c is T t) return t; return default(T); }
		public Component GetComponent(Type type) { foreach (var c in mComps) if (type.IsInstanceOfType(c)) return c; return null; }
		public T[] GetComponents<T>() { return mComps.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			Collect(list, includeInactive);
			return list.ToArray();
		}
		void Collect<T>(List<T> list, bool all)
		{
			if (!all && !activeInHierarchy) return;
			list.AddRange(mComps.OfType<T>());
			foreach (var t in mTransform.mChildren) t.gameObject.Collect(list, all);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value)
		{
			bool found = false;
			if (activeInHierarchy)
				foreach (var mb in GetComponents<MonoBehaviour>())
				{
					var m = Host.FindMethod(mb.GetType(), methodName);
					if (m == null) continue;
					found = true;
					Host.Invoke(mb, m, value);
				}
			if (!found) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}
}

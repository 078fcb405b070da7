// Stands in for Unity's UnityEngine.Object: names, destroyed-is-null comparison, Destroy and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal string mName = "";
		internal bool mDestroyed;

		public string name
		{
			get { return this is Component c ? c.mGameObject?.mName : mName; }
			set { if (this is Component c) c.gameObject.mName = value; else mName = value; }
		}

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.mDestroyed; }
		public static implicit operator bool(Object exists) { return Alive(exists); }
		public static bool operator ==(Object x, Object y)
		{
			if (ReferenceEquals(x, null) || ReferenceEquals(y, null)) return !Alive(x) && !Alive(y);
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public static void Destroy(Object obj)
		{
			if (!Alive(obj)) return;
			if (obj is GameObject || obj is Component) { if (!Host.sDestroyQueue.Contains(obj)) Host.sDestroyQueue.Add(obj); }
			else obj.mDestroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? (target as Component)?.gameObject;
			// The GameObject is marked even when it is not a root, with no warning. Unity warns
			// and keeps only root objects across loads.
			if (go != null) go.mKeep = true;
		}

		public static Object Instantiate(Object original) { return Clone(original, null); }
		public static Object Instantiate(Object original, Transform parent) { return Clone(original, parent); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, parent); }

		internal virtual Object CloneAsset() { var o = (Object)MemberwiseClone(); o.mName += "(Clone)"; return o; }

		static Object Clone(Object original, Transform parent)
		{
			if (!Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			var src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null) return original.CloneAsset();
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy;
			Host.sOffScene++;
			try { copy = CopyTree(src, map); }
			finally { Host.sOffScene--; }
			foreach (var kv in map)
				if (kv.Key is Component c && !(c is Transform)) CopyFields(c, (Component)kv.Value, map);
			copy.mName = src.mName + "(Clone)";
			var t = copy.transform;
			if (parent != null) { t.mParent = parent; parent.mChildren.Add(t); }
			else if (src.transform.mParent != null) { t.mLocalPosition = src.transform.position; t.mLocalRotation = src.transform.rotation; }
			if (parent == null || parent.gameObject.mInScene) copy.EnterScene();
			return original is Component ? map[original] : copy;
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
		{
			var g = new GameObject(src.mName) { mActive = src.mActive, mLayer = src.mLayer, mTag = src.mTag };
			map[src] = g;
			var st = src.transform;
			if (st is RectTransform rs) ((RectTransform)g.AddComponent(typeof(RectTransform))).mSizeDelta = rs.mSizeDelta;
			var t = g.transform;
			t.mLocalPosition = st.mLocalPosition; t.mLocalRotation = st.mLocalRotation; t.mLocalScale = st.mLocalScale;
			map[st] = t;
			foreach (var c in src.mComps)
			{
				if (c is Transform) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.mGameObject = g; g.mComps.Add(n); map[c] = n;
			}
			foreach (var ch in st.mChildren)
			{
				var cc = CopyTree(ch.gameObject, map).transform;
				cc.mParent = t; t.mChildren.Add(cc);
			}
			return g;
		}

		/// <summary>
		/// Every instance field declared below MonoBehaviour, Behaviour or Component is copied,
		/// private and non-serialized ones too. Lists or arrays not holding Objects are shared with
		/// the original. Unity copies only serialized fields, each into a fresh collection.
		/// </summary>
		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			if (src is Behaviour b) ((Behaviour)dst).mEnabled = b.mEnabled;
			for (var t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(dst, Remap(f.GetValue(src), map));
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : v;
			if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
			{
				var n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
				return n;
			}
			var lt = v?.GetType();
			if (lt != null && lt.IsGenericType && lt.GetGenericTypeDefinition() == typeof(List<>) && typeof(Object).IsAssignableFrom(lt.GetGenericArguments()[0]))
			{
				var n = (IList)Activator.CreateInstance(lt);
				foreach (var e in (IList)v) n.Add(Remap(e, map));
				return n;
			}
			return v;
		}
	}
}

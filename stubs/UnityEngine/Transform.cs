// Stands in for Unity's Transform and RectTransform: hierarchy, sibling order, paths and local/world math.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform mParent;
		internal List<Transform> mChildren = new List<Transform>();
		internal Vector3 mLocalPosition = Vector3.zero, mLocalScale = Vector3.one;
		internal Quaternion mLocalRotation = Quaternion.identity;

		public Transform parent { get { return mParent; } set { SetParent(value, true); } }
		public void SetParent(Transform parent) { SetParent(parent, true); }
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (ReferenceEquals(parent, mParent)) return;
			Vector3 p = position, s = lossyScale;
			Quaternion r = rotation;
			bool was = gameObject.activeInHierarchy;
			mParent?.mChildren.Remove(this);
			mParent = parent;
			parent?.mChildren.Add(this);
			if (worldPositionStays)
			{
				position = p; rotation = r;
				mLocalScale = parent == null ? s : Div(s, parent.lossyScale);
			}
			if (was != gameObject.activeInHierarchy) gameObject.Propagate(!was);
		}

		public int childCount { get { return mChildren.Count; } }
		public Transform GetChild(int index) { return mChildren[index]; }
		public IEnumerator GetEnumerator() { return mChildren.ToArray().GetEnumerator(); }
		public Transform Find(string name)
		{
			var t = this;
			foreach (var part in name.Split('/'))
				if ((t = t.mChildren.Find(c => c.gameObject.mName == part)) == null) return null;
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }

		/// <summary>
		/// When the transform has no parent this does nothing, unlike Unity, where a root object is
		/// moved to the end of the scene's root order.
		/// </summary>
		public void SetAsLastSibling() { if (mParent != null) { mParent.mChildren.Remove(this); mParent.mChildren.Add(this); } }

		public Vector3 localPosition { get { return mLocalPosition; } set { mLocalPosition = value; } }
		public Quaternion localRotation { get { return mLocalRotation; } set { mLocalRotation = value; } }
		public Vector3 localScale { get { return mLocalScale; } set { mLocalScale = value; } }
		public Vector3 localEulerAngles { get { return mLocalRotation.eulerAngles; } set { mLocalRotation = Quaternion.Euler(value); } }
		public Vector3 position
		{
			get { return mParent == null ? mLocalPosition : mParent.ToWorld(mLocalPosition); }
			set { mLocalPosition = mParent == null ? value : mParent.ToLocal(value); }
		}
		public Quaternion rotation
		{
			get { return mParent == null ? mLocalRotation : mParent.rotation * mLocalRotation; }
			set { mLocalRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return mParent == null ? mLocalScale : Scale(mParent.lossyScale, mLocalScale); } }

		public void Rotate(Vector3 eulerAngles) { mLocalRotation = mLocalRotation * Quaternion.Euler(eulerAngles); }
		public void LookAt(Transform target)
		{
			var d = target.position - position;
			if (d.x != 0 || d.y != 0 || d.z != 0) rotation = Quaternion.LookRotation(d);
		}

		Vector3 ToWorld(Vector3 p)
		{
			p = mLocalPosition + mLocalRotation * Scale(mLocalScale, p);
			return mParent == null ? p : mParent.ToWorld(p);
		}
		Vector3 ToLocal(Vector3 p)
		{
			if (mParent != null) p = mParent.ToLocal(p);
			return Div(Quaternion.Inverse(mLocalRotation) * (p - mLocalPosition), mLocalScale);
		}
		static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		static float D(float a, float b) { return b == 0 ? 0 : a / b; }
		static Vector3 Div(Vector3 a, Vector3 b) { return new Vector3(D(a.x, b.x), D(a.y, b.y), D(a.z, b.z)); }

		internal RectTransform ToRect()
		{
			var r = new RectTransform { mGameObject = mGameObject, mParent = mParent, mChildren = mChildren,
				mLocalPosition = mLocalPosition, mLocalRotation = mLocalRotation, mLocalScale = mLocalScale };
			if (mParent != null) mParent.mChildren[mParent.mChildren.IndexOf(this)] = r;
			foreach (var c in mChildren) c.mParent = r;
			mGameObject.mComps[mGameObject.mComps.IndexOf(this)] = r;
			mDestroyed = true;
			return r;
		}
	}

	public sealed class RectTransform : Transform
	{
		internal Vector2 mSizeDelta = new Vector2(100, 100);

		/// <summary>
		/// Reads and writes the local x and y directly, unlike Unity, which measures
		/// anchoredPosition from the anchor reference point.
		/// </summary>
		public Vector2 anchoredPosition
		{
			get { return new Vector2(mLocalPosition.x, mLocalPosition.y); }
			set { mLocalPosition = new Vector3(value.x, value.y, mLocalPosition.z); }
		}
		public Vector3 anchoredPosition3D { get { return mLocalPosition; } set { mLocalPosition = value; } }
		public Vector2 sizeDelta { get { return mSizeDelta; } set { mSizeDelta = value; } }
		/// <summary>
		/// Always centred as if the pivot were (0.5, 0.5), unlike Unity, whose rect shifts with the
		/// pivot.
		/// </summary>
		public Rect rect { get { return new Rect(-mSizeDelta.x / 2, -mSizeDelta.y / 2, mSizeDelta.x, mSizeDelta.y); } }
	}
}

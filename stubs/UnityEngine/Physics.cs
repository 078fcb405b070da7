// Stands in for Unity's physics, reduced to axis-aligned boxes: Physics, RaycastHit, Collider, BoxCollider, CharacterController.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public struct RaycastHit
	{
		internal Collider mCollider;
		internal Vector3 mPoint;
		internal float mDistance;
		public Collider collider { get { return mCollider; } }
		public Transform transform { get { return mCollider != null ? mCollider.transform : null; } }
		public Vector3 point { get { return mPoint; } }
		public float distance { get { return mDistance; } }
	}

	public class Physics
	{
		public const int DefaultRaycastLayers = -5;
		internal static readonly HashSet<(int, int)> sIgnored = new HashSet<(int, int)>();

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			var k = (Math.Min(layer1, layer2), Math.Max(layer1, layer2));
			if (ignore) sIgnored.Add(k); else sIgnored.Remove(k);
		}
		internal static bool Ignored(int a, int b) { return sIgnored.Contains((Math.Min(a, b), Math.Max(a, b))); }

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			var hits = RaycastAll(origin, direction, maxDistance, layerMask);
			hitInfo = hits.FirstOrDefault();
			return hits.Length > 0;
		}

		// Hits sorted by distance; a box holding the origin is not hit, as in Unity.
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layermask = DefaultRaycastLayers)
		{
			float len = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y + direction.z * direction.z);
			var hits = new List<RaycastHit>();
			if (len == 0) return hits.ToArray();
			float[] o = { origin.x, origin.y, origin.z }, d = { direction.x / len, direction.y / len, direction.z / len };
			foreach (var c in Host.sColliders)
			{
				if (!c.Live || (layermask & (1 << c.gameObject.layer)) == 0) continue;
				c.Box(out var min, out var max);
				float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
				float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
				for (int i = 0; i < 3 && tmin <= tmax; i++)
				{
					if (d[i] == 0) { if (o[i] < lo[i] || o[i] > hi[i]) tmax = float.NegativeInfinity; continue; }
					float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
					tmin = Math.Max(tmin, Math.Min(t1, t2));
					tmax = Math.Min(tmax, Math.Max(t1, t2));
				}
				if (tmin <= tmax && tmin >= 0 && tmin <= maxDistance)
					hits.Add(new RaycastHit { mCollider = c, mDistance = tmin, mPoint = new Vector3(o[0] + d[0] * tmin, o[1] + d[1] * tmin, o[2] + d[2] * tmin) });
			}
			return hits.OrderBy(h => h.mDistance).ToArray();
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }

		internal bool Live { get { return !mDestroyed && enabled && gameObject.mInScene && gameObject.activeInHierarchy; } }
		internal virtual void Box(out Vector3 min, out Vector3 max) { min = max = transform.position; }

		// The box of center and size, scaled by lossyScale around the transform's position (rotation ignored).
		internal void Around(Vector3 center, Vector3 size, out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.lossyScale, p = transform.position;
			var c = new Vector3(p.x + center.x * s.x, p.y + center.y * s.y, p.z + center.z * s.z);
			var h = new Vector3(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2, Math.Abs(size.z * s.z) / 2);
			min = c - h; max = c + h;
		}

		internal bool Overlaps(Collider o)
		{
			Box(out var a0, out var a1);
			o.Box(out var b0, out var b1);
			return a0.x <= b1.x && a1.x >= b0.x && a0.y <= b1.y && a1.y >= b0.y && a0.z <= b1.z && a1.z >= b0.z;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public Vector3 size { get; set; } = Vector3.one;
		internal override void Box(out Vector3 min, out Vector3 max) { Around(center, size, out min, out max); }
	}

	public class CharacterController : Collider
	{
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2;
		public Vector3 center { get; set; } = Vector3.zero;
		public Vector3 velocity { get; private set; } = Vector3.zero;
		internal override void Box(out Vector3 min, out Vector3 max) { Around(center, new Vector3(radius * 2, height, radius * 2), out min, out max); }

		// Moves without blocking; OnTriggerEnter goes to both sides for each trigger pair that starts to overlap.
		public CollisionFlags Move(Vector3 motion)
		{
			var before = Host.sColliders.Where(c => c != this && c.Live && Overlaps(c)).ToList();
			transform.position = transform.position + motion;
			velocity = Time.deltaTime > 0 ? motion * (1 / Time.deltaTime) : Vector3.zero;
			// Only OnTriggerEnter is sent. Unity also sends OnTriggerStay and OnTriggerExit, and
			// OnControllerColliderHit for solid colliders in the way.
			foreach (var c in Host.sColliders.ToArray())
				if (c != this && c.Live && Live && !before.Contains(c) && (c.isTrigger || isTrigger)
					&& !Physics.Ignored(gameObject.layer, c.gameObject.layer) && Overlaps(c))
				{
					Trigger(this, c);
					Trigger(c, this);
				}
			// Always None, since nothing blocks. Unity reports Sides, Above or Below when the move
			// touches colliders.
			return CollisionFlags.None;
		}

		static void Trigger(Collider at, Collider other)
		{
			foreach (var mb in at.GetComponents<MonoBehaviour>()) if (!mb.mDestroyed) Host.Send(mb, "OnTriggerEnter", other);
		}
	}
}

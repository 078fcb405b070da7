// Stands in for Unity's UnityEngine.Gizmos: records each drawing in Recorded for the host to print.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Gizmos
	{
		public class Record
		{
			public string kind;
			public Vector3 from, to;
			public float radius;
		}

		public static readonly List<Record> Recorded = new List<Record>();

		public static void DrawLine(Vector3 from, Vector3 to) { Recorded.Add(new Record { kind = "Line", from = from, to = to }); }
		public static void DrawSphere(Vector3 center, float radius) { Recorded.Add(new Record { kind = "Sphere", from = center, to = center, radius = radius }); }
		public static void DrawWireSphere(Vector3 center, float radius) { Recorded.Add(new Record { kind = "WireSphere", from = center, to = center, radius = radius }); }
	}
}

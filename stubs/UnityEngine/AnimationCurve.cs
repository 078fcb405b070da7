// Stands in for Unity's UnityEngine.AnimationCurve and Keyframe (linear between keys, clamped outside).
namespace UnityEngine
{
	public struct Keyframe
	{
		/// <summary>
		/// Unity gives keys made this way zero tangents and so eases between them; this stub
		/// interpolates straight lines.
		/// </summary>
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
		public float time { get; set; }
		public float value { get; set; }
	}

	public class AnimationCurve
	{
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }
		public Keyframe[] keys { get; set; }

		public float Evaluate(float time)
		{
			if (keys.Length == 0) return 0f;
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
			{
				Keyframe a = keys[i - 1], b = keys[i];
				if (time <= b.time)
					return b.time > a.time ? a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time) : b.value;
			}
			return keys[keys.Length - 1].value;
		}
	}
}

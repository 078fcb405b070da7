// Stands in for Unity's UnityEngine.Random.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random sRandom = new System.Random();
		public static void InitState(int seed) { sRandom = new System.Random(seed); }
		public static int Range(int min, int max) { return max <= min ? min : sRandom.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)sRandom.NextDouble() * (max - min); }
	}
}

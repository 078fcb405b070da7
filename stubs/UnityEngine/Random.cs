// Stands in for Unity's UnityEngine.Random.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random sRandom = new System.Random();
		public static int Range(int min, int max) { return max <= min ? min : sRandom.Next(min, max); }
	}
}

// Stand-in for the Unity engine's Random (one shared generator, reseeded by setting seed).
namespace UnityEngine
{
	public static class Random
	{
		private static System.Random generator = new System.Random();

		public static int seed
		{
			set
			{
				// Reseeds a System.Random, so a given seed gives other numbers than in Unity.
				generator = new System.Random(value);
			}
		}

		// 0 to 1, both ends included.
		public static float value
		{
			get
			{
				return (float)(generator.Next() / (double)(int.MaxValue - 1));
			}
		}

		// min included, max excluded; equal bounds give min.
		public static int Range(int min, int max)
		{
			if (max > min)
			{
				return min + generator.Next(max - min);
			}
			if (max < min)
			{
				return min - generator.Next(min - max);
			}
			return min;
		}

		// Both ends included.
		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}
	}
}

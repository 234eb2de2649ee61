// Stand-in for UnityEngine.Random: one shared generator, seeded from the clock at start-up (InitState
// seeds it again, for a run that repeats).
using System;

namespace UnityEngine
{
	public static class Random
	{
		static System.Random s_Generator = new System.Random();

		public static void InitState(int seed) { s_Generator = new System.Random(seed); }

		/// <summary>Between 0 and 1, both inclusive.</summary>
		public static float value { get { return (float)(s_Generator.Next() / (double)(int.MaxValue - 1)); } }

		/// <summary>Between min and max, both inclusive.</summary>
		public static float Range(float min, float max) { return min + (max - min) * value; }

		/// <summary>From min (inclusive) to max (exclusive); min when they are equal; (max, min] when max is below min.</summary>
		public static int Range(int min, int max)
		{
			if (min == max)
				return min;
			long span = (long)max - min;
			long step = (long)(s_Generator.NextDouble() * Math.Abs(span));
			return (int)(span > 0 ? min + step : min - step);
		}

		/// <summary>A point spread evenly over the disc of radius 1.</summary>
		public static Vector2 insideUnitCircle
		{
			get
			{
				double radius = Math.Sqrt(s_Generator.NextDouble());
				double angle = s_Generator.NextDouble() * 2.0 * Math.PI;
				return new Vector2((float)(radius * Math.Cos(angle)), (float)(radius * Math.Sin(angle)));
			}
		}
	}
}

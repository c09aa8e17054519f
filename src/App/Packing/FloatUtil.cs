using System;

namespace App.Packing
{
	/// <summary>
	/// Random draws and float comparison. A range excludes its upper bound unless inclusive is set.
	/// </summary>
	public static class FloatUtil
	{
		public const float Epsilon = 0.0001f;
		private static readonly Random random = new Random();

		public static int RandomRange(int min, int max, bool inclusive)
		{
			return random.Next(min, inclusive ? max + 1 : max);
		}
		public static int A(int min, int max, bool inclusive) { return RandomRange(min, max, inclusive); }
		public static int A(int max, bool inclusive) { return RandomRange(0, max, inclusive); }

		public static float RandomRange(float min, float max, bool inclusive)
		{
			return min + (float)random.NextDouble() * (max - min);
		}
		public static float A(float min, float max, bool inclusive) { return RandomRange(min, max, inclusive); }
		public static float A(double max, bool inclusive) { return RandomRange(0f, (float)max, inclusive); }

		/// <summary>
		/// True once in every count draws.
		/// </summary>
		public static bool OneIn(int count)
		{
			return random.Next(count) == 0;
		}
		public static bool A(int count) { return OneIn(count); }

		/// <summary>
		/// Waits the given seconds before a retry.
		/// </summary>
		public static void Pause(double seconds)
		{
			System.Threading.Thread.Sleep(TimeSpan.FromSeconds(seconds));
		}
		public static void A(double seconds) { Pause(seconds); }

		public static bool NearlyEqual(float a, float b)
		{
			return Math.Abs(a - b) < Epsilon;
		}
		public static bool A(float a, float b) { return NearlyEqual(a, b); }
	}
}

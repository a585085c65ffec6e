/*
 * Small integer arithmetic shared by the Utilities classes.
 */
using System;

namespace Utilities
{
	public static class MyMath
	{
		// The number of ways to choose k of n items; n = 4 and k = 2 give 6.
		// Each step multiplies before it divides, so every quotient is exact.
		public static int BinomialCoefficient(int n, int k)
		{
			int result = 1;
			for (int i = 1; i <= k; i++)
			{
				result = result * (n - k + i) / i;
			}
			return result;
		}
	}
}

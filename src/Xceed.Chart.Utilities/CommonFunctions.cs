/*
 * Static helpers for converting between degrees and radians, clamping integers and converting to
 * double. The private constructor prevents instances.
 */
using System;

namespace Xceed.Chart.Utilities
{
	/// <summary>
	/// Common helper functions
	/// </summary>
	public sealed class CommonFunctions
	{
		private CommonFunctions()
		{
		}

		public static float Degree2Rad(float fDegree)
		{
			return (float)(fDegree * Math.PI / 180.0);
		}

		public static float Rad2Degree(float fRad)
		{
			return (float)(fRad * 180.0 / Math.PI);
		}

		public static void ClampValueInt(int nMin, int nMax, ref int nValue)
		{
			if (nValue < nMin)
				nValue = nMin;
			else if (nValue > nMax)
				nValue = nMax;
		}

		public static double ToDouble(object value)
		{
			return Convert.ToDouble(value);
		}
	}
}

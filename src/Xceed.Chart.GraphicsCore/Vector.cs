using System;

namespace Xceed.Chart.GraphicsCore
{
	/// <summary>
	/// A point or direction in model space
	/// </summary>
	[Serializable]
	public struct Vector
	{
		public float x;
		public float y;
		public float z;

		public Vector(float fX, float fY, float fZ)
		{
			x = fX;
			y = fY;
			z = fZ;
		}

		public void SetXYZ(float fX, float fY, float fZ)
		{
			x = fX;
			y = fY;
			z = fZ;
		}
	}
}

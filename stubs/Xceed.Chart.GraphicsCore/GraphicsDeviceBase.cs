// Stand-in for the product's graphics device (not the real renderer): it keeps the settings it is
// given and writes one line to the console for each thing it is asked to draw.
using System;
using System.Drawing;
using System.Globalization;
using Xceed.Chart.Standard;

namespace Xceed.Chart.GraphicsCore
{
	public enum DeviceRenderMode
	{
		Normal
	}

	public abstract class GraphicsDeviceBase
	{
		public float Scale2DObjects { get; set; }
		public bool EnableJittering { get; set; }
		public float JitteringDeviation { get; set; }
		public int JitteringSteps { get; set; }
		public bool EnableAntialiasing { get; set; }
		public bool CacheSelectionRendering { get; set; }
		public bool RenderLargeBitmapsOnPortions { get; set; }
		public bool TransparentBackground { get; set; }
		public int m_nSourceFactor;
		public int m_nDestinationFactor;
		public Size m_Size = new Size(400, 300);

		public void ActivateFillEffect(FillEffect fillEffect)
		{
			Console.WriteLine("FillEffect diffuse=" + fillEffect.Diffuse.Name);
		}

		public static string Format(float fValue)
		{
			return fValue.ToString("0.##", CultureInfo.InvariantCulture);
		}

		public static string Format(Vector v)
		{
			return "(" + Format(v.x) + "," + Format(v.y) + "," + Format(v.z) + ")";
		}

		public static string Format(PointF pt)
		{
			return "(" + Format(pt.X) + "," + Format(pt.Y) + ")";
		}
	}
}

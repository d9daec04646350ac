// Stand-ins for the product's GDI+ shapes (not the real renderer): they hold what the library sets
// on them and write one line to the console when they are drawn.
using System;
using System.Drawing;
using Xceed.Chart.GraphicsCore;

namespace Xceed.Chart.Graphics2D.Shapes
{
	public class ShapeBase
	{
		public RectangleF m_Rect;
		protected string m_sName;

		public ShapeBase(string sName)
		{
			m_sName = sName;
		}

		protected virtual string Describe()
		{
			return m_sName + " rect=(" + GraphicsDeviceBase.Format(m_Rect.X) + "," + GraphicsDeviceBase.Format(m_Rect.Y) + "," + GraphicsDeviceBase.Format(m_Rect.Width) + "," + GraphicsDeviceBase.Format(m_Rect.Height) + ")";
		}

		public void Render()
		{
			Console.WriteLine(Describe());
		}

		public void RenderShadow()
		{
			Console.WriteLine("Shadow " + Describe());
		}
	}

	public class PieShape : ShapeBase
	{
		protected float m_fBeginAngle;
		protected float m_fEndAngle;

		public PieShape(string sName) : base(sName)
		{
		}

		public void SetAngles(float fBeginAngle, float fEndAngle)
		{
			m_fBeginAngle = fBeginAngle;
			m_fEndAngle = fEndAngle;
		}

		protected override string Describe()
		{
			return base.Describe() + " angles=(" + GraphicsDeviceBase.Format(m_fBeginAngle) + "," + GraphicsDeviceBase.Format(m_fEndAngle) + ")";
		}
	}

	public class RingSegmentShape : PieShape
	{
		public float m_fInnerRadiusX;
		public float m_fInnerRadiusY;

		public RingSegmentShape() : base("RingSegment")
		{
		}

		protected override string Describe()
		{
			return base.Describe() + " inner=(" + GraphicsDeviceBase.Format(m_fInnerRadiusX) + "," + GraphicsDeviceBase.Format(m_fInnerRadiusY) + ")";
		}
	}

	public class LineShape : ShapeBase
	{
		public PointF v1;
		public PointF v2;

		public LineShape() : base("Line")
		{
		}

		protected override string Describe()
		{
			return "Line " + GraphicsDeviceBase.Format(v1) + "-" + GraphicsDeviceBase.Format(v2);
		}
	}
}

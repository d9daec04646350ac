// Stand-in for the product's GDI+ scene (not the real renderer): it maps model coordinates to the
// device and writes one line to the console for each thing it is asked to draw.
using System;
using System.Drawing;
using Xceed.Chart.Core;
using Xceed.Chart.GraphicsCore;
using Xceed.Chart.Graphics2D.Shapes;
using Xceed.Chart.Standard;

namespace Xceed.Chart.Graphics2D
{
	public class SceneGDI : GraphicsDeviceBase
	{
		public float m_fModelScaleX = 1;
		public float m_fModelScaleY = 1;
		public PieShape Pie = new PieShape("Pie");
		public RingSegmentShape RingSegment = new RingSegmentShape();
		public LineShape Line = new LineShape();
		public ShapeBase Rectangle = new ShapeBase("Rectangle");
		public ShapeBase Ellipse = new ShapeBase("Ellipse");
		public ShapeBase Triangle = new ShapeBase("Triangle");
		public ShapeBase InvertedTriangle = new ShapeBase("InvertedTriangle");
		public ShapeBase Cross = new ShapeBase("Cross");
		public ShapeBase DiagonalCross = new ShapeBase("DiagonalCross");
		public ShapeBase Pentagram = new ShapeBase("Pentagram");

		public float ModelScaleXNR(float x)
		{
			return x * m_fModelScaleX;
		}

		public float ModelScaleYNR(float y)
		{
			return m_Size.Height - y * m_fModelScaleY;
		}

		public PointF ModelScale(Vector v)
		{
			return new PointF(ModelScaleXNR(v.x), ModelScaleYNR(v.y));
		}

		public SizeF ModelScaleSizeNR(float fWidth, float fHeight)
		{
			return new SizeF(fWidth * m_fModelScaleX, fHeight * m_fModelScaleY);
		}

		public void ActivateLineProperties(LineProperties lineProperties, int nIndex)
		{
			Console.WriteLine("LineProperties width=" + Format(lineProperties.Width) + " color=" + lineProperties.Color.Name);
		}

		public void RenderText(PointF pt, string sText, HorzAlign align)
		{
			Console.WriteLine("Text '" + sText + "' at=" + Format(pt) + " align=" + align);
		}
	}
}

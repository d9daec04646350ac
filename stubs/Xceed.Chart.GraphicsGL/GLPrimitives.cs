// Stand-ins for the product's OpenGL primitives (not the real renderer): they hold what the library
// sets on them and write one line to the console when they are drawn.
using System;
using System.Drawing;
using Xceed.Chart.GraphicsCore;

namespace Xceed.Chart.GraphicsGL
{
	public abstract class GLPrimitive
	{
		public Vector Center;

		public abstract string Describe();

		public void Render()
		{
			Console.WriteLine(Describe());
		}
	}

	public class GLAxisParallelPrimitive : GLPrimitive
	{
		public Vector Dimensions;
		private string m_sName;

		public GLAxisParallelPrimitive(string sName)
		{
			m_sName = sName;
		}

		public override string Describe()
		{
			return m_sName + " center=" + GraphicsDeviceBase.Format(Center) + " size=" + GraphicsDeviceBase.Format(Dimensions);
		}
	}

	public abstract class GLPieSegmentBase : GLPrimitive
	{
		protected float m_fBeginAngle;
		protected float m_fEndAngle;

		public void SetAngles(float fBeginAngle, float fEndAngle)
		{
			m_fBeginAngle = fBeginAngle;
			m_fEndAngle = fEndAngle;
		}

		protected string DescribeAngles()
		{
			return " angles=(" + GraphicsDeviceBase.Format((float)(m_fBeginAngle * 180 / Math.PI)) + "," + GraphicsDeviceBase.Format((float)(m_fEndAngle * 180 / Math.PI)) + ")";
		}
	}

	public class GLPieSegment : GLPieSegmentBase
	{
		public float m_fRadius;
		public float m_fDepth;
		public int EdgePercent;
		private string m_sName;

		public GLPieSegment(string sName)
		{
			m_sName = sName;
		}

		public override string Describe()
		{
			return m_sName + " center=" + GraphicsDeviceBase.Format(Center) + DescribeAngles() + " radius=" + GraphicsDeviceBase.Format(m_fRadius) + " depth=" + GraphicsDeviceBase.Format(m_fDepth) + " edge=" + EdgePercent;
		}
	}

	public class GLTorusSegment : GLPieSegmentBase
	{
		public float m_fRadius1;
		public float m_fRadius2;

		public override string Describe()
		{
			return "Torus center=" + GraphicsDeviceBase.Format(Center) + DescribeAngles() + " radii=(" + GraphicsDeviceBase.Format(m_fRadius1) + "," + GraphicsDeviceBase.Format(m_fRadius2) + ")";
		}
	}

	public class GLLine
	{
		public Vector v1;
		public Vector v2;

		public void RenderBorder()
		{
			Console.WriteLine("Line " + GraphicsDeviceBase.Format(v1) + "-" + GraphicsDeviceBase.Format(v2));
		}
	}

	public class GLTexture
	{
		public void SetTextureGenerationPlanes(ref Vector refPoint, ref Vector plane0End, ref Vector plane1End)
		{
			Console.WriteLine("TexturePlanes " + GraphicsDeviceBase.Format(refPoint) + " " + GraphicsDeviceBase.Format(plane0End) + " " + GraphicsDeviceBase.Format(plane1End));
		}
	}

	public sealed class GLSurfacePolygon
	{
		private GLSurfacePolygon()
		{
		}

		public static void Vertex(ref Vector v)
		{
			Console.WriteLine("SurfaceVertex " + GraphicsDeviceBase.Format(v));
		}

		public static void Normal(ref Vector v)
		{
			Console.WriteLine("SurfaceNormal " + GraphicsDeviceBase.Format(v));
		}

		public static void Color(Color color)
		{
			Console.WriteLine("SurfaceColor " + color.R + "," + color.G + "," + color.B + "," + color.A);
		}
	}
}

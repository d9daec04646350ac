// Stand-in for the product's OpenGL scene (not the real renderer): it holds the primitives the
// library fills in and writes one line to the console for each thing it is asked to draw.
using System;
using Xceed.Chart.Core;
using Xceed.Chart.GraphicsGL;
using Xceed.Chart.Standard;

namespace Xceed.Chart.GraphicsCore
{
	public class SceneGL : GraphicsDeviceBase
	{
		public DeviceRenderMode RenderMode = DeviceRenderMode.Normal;
		public bool AlphaPassIsRequested;
		public GLTexture CurrentTexture = null;
		public GLPieSegmentBase m_CacheSegmentPrim;
		public GLPieSegment Pie = new GLPieSegment("Pie");
		public GLPieSegment SmoothEdgePie = new GLPieSegment("SmoothEdgePie");
		public GLTorusSegment TorusSegment = new GLTorusSegment();
		public GLLine Line = new GLLine();
		public GLAxisParallelPrimitive Bar = new GLAxisParallelPrimitive("Bar");
		public GLAxisParallelPrimitive Cylinder = new GLAxisParallelPrimitive("Cylinder");
		public GLAxisParallelPrimitive Cone = new GLAxisParallelPrimitive("Cone");
		public GLAxisParallelPrimitive InvertedCone = new GLAxisParallelPrimitive("InvertedCone");
		public GLAxisParallelPrimitive Pyramid = new GLAxisParallelPrimitive("Pyramid");
		public GLAxisParallelPrimitive InvertedPyramid = new GLAxisParallelPrimitive("InvertedPyramid");
		public GLAxisParallelPrimitive Sphere = new GLAxisParallelPrimitive("Sphere");
		public GLAxisParallelPrimitive Ellipse = new GLAxisParallelPrimitive("Ellipse");
		public GLAxisParallelPrimitive Cross = new GLAxisParallelPrimitive("Cross");
		public GLAxisParallelPrimitive DiagonalCross = new GLAxisParallelPrimitive("DiagonalCross");
		public GLAxisParallelPrimitive Star = new GLAxisParallelPrimitive("Star");

		public void RenderPrimitive(GLPrimitive primitive, FillEffect fillEffect, LineProperties border)
		{
			Console.WriteLine(primitive.Describe() + " fill=" + fillEffect.Diffuse.Name + " border=" + Format(border.Width) + "/" + border.Color.Name);
		}

		public void RenderText(Vector v, string sText, HorzAlign align)
		{
			Console.WriteLine("Text '" + sText + "' at=" + Format(v) + " align=" + align);
		}

		public void ActivateLineProperties(LineProperties lineProperties)
		{
			Console.WriteLine("LineProperties width=" + Format(lineProperties.Width) + " color=" + lineProperties.Color.Name);
		}

		public void PolygonOffsetNF(float fFactor, float fUnits)
		{
		}

		public void EnablePolygonOffsetNF()
		{
		}

		public void DisablePolygonOffsetNF()
		{
		}

		public bool EnableTwoSidedRenderingNF()
		{
			return false;
		}

		public void DisableTwoSidedRenderingNF(bool bWasEnabled)
		{
		}

		public void EnableColorMaterialNF()
		{
		}

		public void DisableColorMaterialNF()
		{
		}

		public void FlushArrays()
		{
		}
	}
}

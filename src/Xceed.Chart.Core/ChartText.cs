/*
 * Draws a string with the stored horizontal alignment, centered by default, either at a 3D model
 * position on a SceneGL or at a 2D point on a SceneGDI.
 */
using System;
using System.Drawing;
using Xceed.Chart.GraphicsCore;
using Xceed.Chart.Graphics2D;

namespace Xceed.Chart.Core
{
	/// <summary>
	/// A text drawn in the chart
	/// </summary>
	[Serializable]
	internal class ChartText
	{
		internal HorzAlign m_HorzAlign = HorzAlign.Center;

		internal HorzAlign HorzAlign
		{
			get { return m_HorzAlign; }
			set { m_HorzAlign = value; }
		}

		internal void Render(SceneGL scene, ChartView view, Vector vecPosition, string sText)
		{
			scene.RenderText(vecPosition, sText, m_HorzAlign);
		}

		internal void Render2D(SceneGDI scene, PointF ptPosition, string sText)
		{
			scene.RenderText(ptPosition, sText, m_HorzAlign);
		}
	}
}

/*
 * Builds the solid box of one chart wall for the OpenGL scene and renders it with the wall's fill
 * and border. The box reaches from the model edge out to the outer bounds that Chart.Render
 * computes beforehand, so RenderPolygons must follow those assignments.
 */
using System;
using Xceed.Chart.GraphicsCore;

namespace Xceed.Chart.Core
{
	/// <summary>
	/// A wall of a cartesian chart: a box along one side of the chart, Width thick
	/// </summary>
	[Serializable]
	internal class CartesianWall : ChartWall
	{
		internal CartesianWall(ChartWallType type)
		{
			m_Type = type;
		}

		internal override void RenderPolygons(SceneGL scene, RenderPass rm)
		{
			if (!m_bVisible)
				return;

			Chart c = m_Chart;

			// Radar and Polar walls fall to the default case and draw nothing.
			switch (m_Type)
			{
				case ChartWallType.Left:
					SetLeftRightTextureFace(scene);
					SetBox(scene, c.m_fOuterBeginX, 0, c.m_fOuterBeginY, c.m_fEndY, c.m_fOuterBeginZ, c.m_fOuterEndZ);
					break;
				case ChartWallType.Right:
					SetLeftRightTextureFace(scene);
					SetBox(scene, c.m_fWidth, c.m_fOuterEndX, c.m_fOuterBeginY, c.m_fEndY, c.m_fOuterBeginZ, c.m_fOuterEndZ);
					break;
				case ChartWallType.Back:
					SetFrontBackTextureFace(scene);
					SetBox(scene, c.m_fOuterBeginX, c.m_fOuterEndX, c.m_fOuterBeginY, c.m_fEndY, c.m_fDepth, c.m_fOuterEndZ);
					break;
				case ChartWallType.Front:
					SetFrontBackTextureFace(scene);
					SetBox(scene, c.m_fOuterBeginX, c.m_fOuterEndX, c.m_fOuterBeginY, c.m_fEndY, c.m_fOuterBeginZ, 0);
					break;
				case ChartWallType.Floor:
					SetTopBottomTextureFace(scene);
					SetBox(scene, c.m_fOuterBeginX, c.m_fOuterEndX, c.m_fOuterBeginY, 0, c.m_fOuterBeginZ, c.m_fOuterEndZ);
					break;
				default:
					return;
			}

			scene.RenderPrimitive(scene.Bar, m_FillEffect, m_Border);
		}

		private void SetBox(SceneGL scene, float x1, float x2, float y1, float y2, float z1, float z2)
		{
			// Center is the midpoint and size the extent of each interval: a left wall from -2 to
			// 0 gets center X -1 and width 2.
			scene.Bar.Center = new Vector((x1 + x2) / 2, (y1 + y2) / 2, (z1 + z2) / 2);
			scene.Bar.Dimensions = new Vector(x2 - x1, y2 - y1, z2 - z1);
		}
	}
}

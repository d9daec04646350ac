using System;
using System.Drawing;
using Xceed.Chart.GraphicsCore;
using Xceed.Chart.Graphics2D;

namespace Xceed.Chart.Core
{
	/// <summary>
	/// Projects model points of a chart to the device
	/// </summary>
	internal class ChartView
	{
		internal Chart m_Chart;

		internal ChartView(Chart chart)
		{
			m_Chart = chart;
		}

		internal PointF Project(float x, float y)
		{
			return ((SceneGDI)m_Chart.m_ChartControl.m_ChartControlScene).ModelScale(new Vector(x, y, 0));
		}
	}
}

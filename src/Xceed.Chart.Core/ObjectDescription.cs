using System;

namespace Xceed.Chart.Core
{
	/// <summary>
	/// Describes a chart element: the object, its kind and its indices
	/// </summary>
	public struct ObjectDescription
	{
		public object			m_Object;
		public ChartElement		m_nChartElement;
		public int[]			m_arrIndices;
	}
}

using System;

namespace Xceed.Chart.Core
{
	/// <summary>
	/// Where an axis stands along the chart, in percents and in model units
	/// </summary>
	[Serializable]
	internal class AxisRuler
	{
		internal int		m_nPositionStartPercent = 0;
		internal int		m_nPositionEndPercent = 100;
		internal float		m_fBegin;
		internal float		m_fEnd;
	}
}

using System;
using System.Collections;

namespace Xceed.Chart.Core
{
	/// <summary>
	/// A set of index ranges of a data series
	/// </summary>
	public class DataSeriesSubset
	{
		internal ArrayList m_arrRanges = new ArrayList();

		public void AddRange(int nBegin, int nEnd)
		{
			m_arrRanges.Add(new int[] { nBegin, nEnd });
		}
	}
}

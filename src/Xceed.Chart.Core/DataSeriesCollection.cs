using System;
using System.Runtime.InteropServices;
using Xceed.Chart.Utilities;

namespace Xceed.Chart.Core
{
	/// <summary>
	/// A set of data series, such as the ones a series is made of
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class DataSeriesCollection : TypedArrayList
	{
		public bool IsAligned()
		{
			foreach (DataSeries ds in this)
			{
				if (ds.Count != ((DataSeries)this[0]).Count)
					return false;
			}
			return true;
		}

		public void Align()
		{
			int nMaxCount = 0;
			foreach (DataSeries ds in this)
				nMaxCount = Math.Max(nMaxCount, ds.Count);

			foreach (DataSeries ds in this)
			{
				while (ds.Count < nMaxCount)
					ds.Add(ds.DataSeriesType == DataSeriesType.Double ? (object)0.0 : "");
			}
		}
	}
}

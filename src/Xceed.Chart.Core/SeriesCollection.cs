using System;
using System.Runtime.InteropServices;
using Xceed.Chart.Utilities;

namespace Xceed.Chart.Core
{
	/// <summary>
	/// The series of a chart
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class SeriesCollection : TypedArrayList
	{
		/// <summary>
		/// Creates a series of the given type and adds it to the chart
		/// </summary>
		public SeriesBase Add(SeriesType type)
		{
			SeriesBase series;

			if (type == SeriesType.Pie)
				series = new PieSeries();
			else
				series = new GridSurfaceSeries();

			AddEx(series);
			return series;
		}
	}
}

/*
 * Wraps the legend's data in one LegendData instance that is created with the legend. Data has no
 * setter, so callers edit that instance instead of replacing it.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Xceed.Chart.Core
{
	/// <summary>
	/// The legend of a chart
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class Legend
	{
		internal LegendData m_Data = new LegendData();

		[Category("Data")]
		[Description("Gives access to the data of the legend")]
		public LegendData Data
		{
			get { return m_Data; }
		}
	}
}

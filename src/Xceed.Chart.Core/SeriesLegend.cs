/*
 * Holds what a series shows in the legend: a mode that defaults to Series, and a format string
 * that starts empty and has no public setter.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Xceed.Chart.Core
{
	/// <summary>
	/// Controls what a series shows in the legend
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class SeriesLegend
	{
		internal SeriesLegendMode		m_Mode = SeriesLegendMode.Series;
		internal string					m_sFormat = "";

		[Category("General")]
		[DefaultValue(SeriesLegendMode.Series)]
		[Description("Controls what the series shows in the legend")]
		public SeriesLegendMode Mode
		{
			get { return m_Mode; }
			set { m_Mode = value; }
		}
	}
}

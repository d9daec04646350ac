/*
 * Holds the visibility, the format string, and the text and arrow-line styles of a series' data
 * labels; the format defaults to the value alone.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Xceed.Chart.Standard;

namespace Xceed.Chart.Core
{
	/// <summary>
	/// The labels drawn beside the data points of a series
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class DataLabels
	{
		internal bool					m_bVisible = true;
		internal string					m_sFormat = "<value>";
		internal ChartText				m_Text = new ChartText();
		internal LineProperties			m_ArrowLine = new LineProperties();

		[Category("General")]
		[DefaultValue(true)]
		[Description("Controls the visibility of the data labels")]
		public bool Visible
		{
			get { return m_bVisible; }
			set { m_bVisible = value; }
		}

		[Category("General")]
		[DefaultValue("<value>")]
		[Description("The text of the data labels: <value>, <label> and the series' own commands are replaced")]
		public string Format
		{
			get { return m_sFormat; }
			set { m_sFormat = value; }
		}

		internal bool MustDrawAtIndex(int nIndex)
		{
			// False for any negative index, and for every index while the labels are hidden.
			return m_bVisible && nIndex >= 0;
		}
	}
}

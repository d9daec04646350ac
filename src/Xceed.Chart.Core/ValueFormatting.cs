/*
 * Formats a double with a .NET custom numeric format string, which is 0.## unless changed, using
 * the current culture.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Xceed.Chart.Core
{
	/// <summary>
	/// Formats numeric values for display
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ValueFormatting
	{
		internal string m_sFormatString = "0.##";

		[Category("General")]
		[DefaultValue("0.##")]
		[Description("The .NET numeric format string applied to the values")]
		public string FormatString
		{
			get { return m_sFormatString; }
			set { m_sFormatString = value; }
		}

		public string FormatValue(double dValue)
		{
			// Example: 3.14159 with 0.## gives 3.14, and 2 gives 2 with no trailing zeros.
			return dValue.ToString(m_sFormatString);
		}
	}
}

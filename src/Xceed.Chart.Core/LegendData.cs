/*
 * Holds the legend's item collection, which is created once for each instance. Items has no
 * setter, so callers edit the collection in place instead of swapping it.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Xceed.Chart.Core
{
	/// <summary>
	/// The items a legend lists
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class LegendData
	{
		internal LegendDataItemCollection m_Items = new LegendDataItemCollection();

		[Category("Data")]
		[Description("Gives access to the items of the legend")]
		public LegendDataItemCollection Items
		{
			get { return m_Items; }
		}
	}
}

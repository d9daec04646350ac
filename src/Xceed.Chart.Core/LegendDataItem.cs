/*
 * Describes one legend entry as text plus a mark shape, a border line and a fill. The two shorter
 * constructors start from empty text, a rectangle mark and new default line and fill objects.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Xceed.Chart.Standard;
using Xceed.Chart.Utilities;

namespace Xceed.Chart.Core
{
	/// <summary>
	/// A legend item: its text and mark
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class LegendDataItem : ICloneable
	{
		internal string					m_sText = "";
		internal LegendMarkShape		m_MarkShape = LegendMarkShape.Rectangle;
		internal LineProperties			m_MarkLineProps = new LineProperties();
		internal FillEffect				m_MarkFillEffect = new FillEffect();

		public LegendDataItem()
		{
		}

		public LegendDataItem(LegendMarkShape markShape)
		{
			m_MarkShape = markShape;
		}

		public LegendDataItem(string sText, LegendMarkShape markShape, LineProperties markLineProps, FillEffect markFillEffect)
		{
			m_sText = sText;
			m_MarkShape = markShape;
			// The passed line and fill objects are stored by reference, so later changes to them
			// show in this item.
			m_MarkLineProps = markLineProps;
			m_MarkFillEffect = markFillEffect;
		}

		[Category("General")]
		[Description("The text of the legend item")]
		public string Text
		{
			get { return m_sText; }
			set { m_sText = value; }
		}

		public object Clone()
		{
			// Deep copies through a binary serialization round trip, so the line and fill objects
			// are duplicated too.
			return new ReflectorReplicator().Replicate(this);
		}
	}
}

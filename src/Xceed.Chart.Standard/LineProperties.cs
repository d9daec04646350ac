/*
 * Holds a line's width and color, which default to width 1 and black.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Xceed.Chart.Standard
{
	/// <summary>
	/// The width and color of a line or border
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class LineProperties
	{
		internal float		m_fWidth;
		internal Color		m_Color;

		public LineProperties() : this(1, Color.Black)
		{
		}

		public LineProperties(float fWidth, Color color)
		{
			m_fWidth = fWidth;
			m_Color = color;
		}

		public Color Color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}

		public float Width
		{
			get { return m_fWidth; }
			set { m_fWidth = value; }
		}

		public bool CanRender()
		{
			// A line is drawable only with a positive width and a color that is not fully
			// transparent, so width 0 or alpha 0 turns it off.
			return m_fWidth > 0 && m_Color.A != 0;
		}
	}
}

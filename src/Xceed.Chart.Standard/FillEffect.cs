/*
 * Stores a diffuse color and a specular color, both white by default, plus a parent reference that
 * is not serialized and is set by UpdateBackpointers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using Xceed.Chart.Utilities;

namespace Xceed.Chart.Standard
{
	/// <summary>
	/// The fill of a surface: its solid (diffuse) and specular colors
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class FillEffect
	{
		internal Color				m_Diffuse = Color.White;
		internal Color				m_Specular = Color.White;
		[NonSerialized]
		internal IRebindableParent	m_Parent;

		public Color Diffuse
		{
			get { return m_Diffuse; }
			set { m_Diffuse = value; }
		}

		public Color Specular
		{
			get { return m_Specular; }
			set { m_Specular = value; }
		}

		public void SetSolidColor(Color color)
		{
			// Sets only the diffuse color, and the specular color keeps its value.
			m_Diffuse = color;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void UpdateBackpointers(IRebindableParent parent)
		{
			m_Parent = parent;
		}
	}
}

/*
 * Holds what every series shares: a name, legend settings, interactivity and a double Values data
 * series. It also keeps backpointers to the owning chart, chart control and vertical axis, which
 * are excluded from serialization. UpdateBackpointers fills these from a parent chain that answers
 * ConvertTo requests, and ClearBackpointers empties them. Both then walk the child fields through
 * ReflectorReplicator. Render and Render2D only record the pass, and derived series draw after
 * calling them.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Xceed.Chart.GraphicsCore;
using Xceed.Chart.Graphics2D;
using Xceed.Chart.Standard;
using Xceed.Chart.Utilities;

namespace Xceed.Chart.Core
{
	/// <summary>
	/// The base of all series: name, values, legend and the render entry points
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public abstract class SeriesBase : IRebindable, IRebindableParent
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		public SeriesBase()
		{
			// Runs the same child setup hook that Replicate calls on a deserialized copy.
			CreateNonSerializedObjects();
		}

		#region members
		[NonSerialized]
		internal Chart							m_Chart;
		[NonSerialized]
		internal ChartControlBase				m_ChartControl;
		[NonSerialized]
		internal Axis							m_VerticalAxis;
		[NonSerialized]
		protected IRebindableParent				m_Parent;
		[NonSerialized]
		internal RenderPass						m_RenderPass;
		internal string							m_sName = "";
		internal SeriesLegend					m_Legend = new SeriesLegend();
		internal Interactivity					m_Interactivity = new Interactivity();
		internal DataSeries						m_Values = new DataSeries(DataSeriesType.Double, "Values", DataSeriesMask.Values);
		#endregion

		#region properties
		[Category("General")]
		[Description("The name of the series, shown in the legend")]
		public string Name
		{
			get { return m_sName; }
			set { m_sName = value; }
		}

		[Category("Legend")]
		[Description("Controls what the series shows in the legend")]
		public SeriesLegend Legend
		{
			get { return m_Legend; }
		}

		[Category("Interactivity")]
		[Description("Gives access to the interactivity features of the series")]
		public Interactivity Interactivity
		{
			get { return m_Interactivity; }
			set { m_Interactivity = value; }
		}

		#endregion

		#region methods
		public virtual DataSeriesCollection GetDataSeries(DataSeriesMask included, DataSeriesMask excluded, bool forceAlign)
		{
			DataSeriesCollection dc = new DataSeriesCollection();

			if (IsDataSeriesIncluded(included, excluded, DataSeriesMask.Values))
				dc.Add(m_Values);

			return dc;
		}

		internal virtual void SetDataSeries(DataSeriesCollection col)
		{
			foreach (DataSeries ds in col)
			{
				// Entries with other masks are ignored here, so derived types handle their own
				// masks after calling this.
				if (ds.m_DataSeriesMask == DataSeriesMask.Values)
					DataSeries.ReplaceDataSeries(this, ref m_Values, ds);
			}
		}

		internal bool IsDataSeriesIncluded(DataSeriesMask included, DataSeriesMask excluded, DataSeriesMask mask)
		{
			// A mask set in excluded wins over included. Example: included Values|Labels with
			// excluded Labels keeps Values and drops Labels.
			return (included & mask) != 0 && (excluded & mask) == 0;
		}

		internal void ReplaceFormatCommandValue(string sCommand, double dValue, ValueFormatting valueFormat, ref string sText)
		{
			// Replaces every occurrence of the tag, and leaves the text unchanged when the tag is
			// absent.
			sText = sText.Replace(sCommand, valueFormat.FormatValue(dValue));
		}

		internal virtual bool CanRender()
		{
			return true;
		}

		internal virtual void Render(SceneGL scene, RenderPass rm)
		{
			m_RenderPass = rm;
		}

		internal virtual void Render2D(SceneGDI scene, RenderPass rm)
		{
			m_RenderPass = rm;
		}

		internal abstract void PopulateLegendSeries();

		internal virtual void PopulateLegendSeriesCustom()
		{
			PopulateLegendSeries();
		}

		internal virtual LegendMarkShape GetLegendMarkShape()
		{
			return LegendMarkShape.Rectangle;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool CanConvertTo(Type parentType)
		{
			// The series first answers for any type it is an instance of, including its base
			// types, and then defers up the parent chain. With no parent, only its own types
			// match.
			return parentType.IsInstanceOfType(this) || (m_Parent != null && m_Parent.CanConvertTo(parentType));
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual object ConvertTo(Type parentType)
		{
			if (parentType.IsInstanceOfType(this)) return this;
			// Returns null when neither this series nor any parent can supply the type.
			if (m_Parent != null && m_Parent.CanConvertTo(parentType)) return m_Parent.ConvertTo(parentType);
			return null;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void ClearBackpointers()
		{
			m_Parent = null;
			m_Chart = null;
			m_ChartControl = null;
			m_VerticalAxis = null;
			// The child walk skips non-serialized fields unless they are marked with
			// ChildFieldAttribute.
			new ReflectorReplicator().ClearBackpointers(this);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void CreateNonSerializedObjects()
		{
			new ReflectorReplicator().CreateNonSerializedObjects(this);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual IRebindableParent GetParent()
		{
			return m_Parent;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void SetParent(IRebindableParent parent)
		{
			m_Parent = parent;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void UpdateBackpointers(IRebindableParent parent)
		{
			m_Parent = parent;
			// The parent must not be null, because it is dereferenced here. Either lookup can
			// return null when no ancestor supplies the type, and the axis is copied only when a
			// chart was found.
			m_Chart = (Chart)m_Parent.ConvertTo(typeof(Chart));
			m_ChartControl = (ChartControlBase)m_Parent.ConvertTo(typeof(ChartControlBase));

			if (m_Chart != null)
				m_VerticalAxis = m_Chart.m_VerticalAxis;

			// Children receive this series as their parent, not the caller's parent, so their own
			// lookups pass through this series' ConvertTo.
			new ReflectorReplicator().UpdateBackpointers(this, this);
		}
		#endregion
	}
}

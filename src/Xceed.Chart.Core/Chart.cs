/*
 * Holds one chart's model box, series, walls, legend and vertical axis, and draws it. Render first
 * derives the outer bounds from the wall widths and the axis scale from every series value. It
 * then either renders walls and series across ordered OpenGL passes, or scales the model to the
 * GDI+ device and draws series in 2D, and finally rebuilds the legend. CreateNonSerializedObjects
 * restores the view and the axis backpointer, and UpdateBackpointers finds the owning collection
 * and control through the parent chain.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Xceed.Chart.GraphicsCore;
using Xceed.Chart.Graphics2D;
using Xceed.Chart.Utilities;

namespace Xceed.Chart.Core
{
	/// <summary>
	/// A chart: its model box, series, walls, legend and vertical axis
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class Chart : IRebindable, IRebindableParent
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Chart()
		{
			// Render looks up the Left, Right, Floor, Front and Back walls and calls into each of
			// them, so all five must stay in the collection.
			m_Walls.AddEx(new CartesianWall(ChartWallType.Left));
			m_Walls.AddEx(new CartesianWall(ChartWallType.Back));
			m_Walls.AddEx(new CartesianWall(ChartWallType.Right));
			m_Walls.AddEx(new CartesianWall(ChartWallType.Front));
			m_Walls.AddEx(new CartesianWall(ChartWallType.Floor));
			// Only the left, back and floor walls show by default.
			Wall(ChartWallType.Right).Visible = false;
			Wall(ChartWallType.Front).Visible = false;

			CreateNonSerializedObjects();
		}

		#region members
		internal float								m_fWidth = 50;
		internal float								m_fHeight = 50;
		internal float								m_fDepth = 50;
		internal int								m_nDataSourceIndex = -1;
		internal SeriesCollection					m_Series = new SeriesCollection();
		internal ChartWallCollection				m_Walls = new ChartWallCollection();
		internal Legend								m_Legend = new Legend();
		internal Axis								m_VerticalAxis = new Axis();
		[NonSerialized]
		internal ChartCollection					m_ChartCollection;
		[NonSerialized]
		internal ChartControlBase					m_ChartControl;
		[NonSerialized]
		internal ChartView							m_View;
		[NonSerialized]
		protected IRebindableParent					m_Parent;
		[NonSerialized]
		internal float								m_fBeginY;
		[NonSerialized]
		internal float								m_fEndY;
		[NonSerialized]
		internal float								m_fOuterBeginX;
		[NonSerialized]
		internal float								m_fOuterEndX;
		[NonSerialized]
		internal float								m_fOuterBeginY;
		[NonSerialized]
		internal float								m_fOuterBeginZ;
		[NonSerialized]
		internal float								m_fOuterEndZ;
		#endregion

		#region properties
		[Category("Size")]
		[DefaultValue(50.0f)]
		[Description("Controls the width of the chart in model units")]
		public float Width
		{
			get { return m_fWidth; }
			set { m_fWidth = value; }
		}

		[Category("Size")]
		[DefaultValue(50.0f)]
		[Description("Controls the height of the chart in model units")]
		public float Height
		{
			get { return m_fHeight; }
			set { m_fHeight = value; }
		}

		[Category("Size")]
		[DefaultValue(50.0f)]
		[Description("Controls the depth of the chart in model units")]
		public float Depth
		{
			get { return m_fDepth; }
			set { m_fDepth = value; }
		}

		[Category("Series")]
		[Description("Gives access to the series of the chart")]
		public SeriesCollection Series
		{
			get { return m_Series; }
		}

		[Category("Legend")]
		[Description("Gives access to the legend of the chart")]
		public Legend Legend
		{
			get { return m_Legend; }
		}

		[Category("Appearance")]
		[Description("Gives access to the walls of the chart")]
		public ChartWallCollection Walls
		{
			get { return m_Walls; }
			set
			{
				m_Walls = value;
				// Rebinds the assigned collection to this chart.
				m_Walls.UpdateBackpointers(this);
			}
		}

		[Category("DataBinding")]
		[DefaultValue(-1)]
		[Description("The index of the data source that fills the series of the chart")]
		public int DataSourceIndex
		{
			get { return m_nDataSourceIndex; }
			set { m_nDataSourceIndex = value; }
		}
		#endregion

		#region methods
		public ChartWall Wall(ChartWallType type)
		{
			// Returns the first wall of the given type, or null when none matches.
			foreach (ChartWall wall in m_Walls)
			{
				if (wall.m_Type == type)
					return wall;
			}
			return null;
		}

		internal void Render(GraphicsDeviceBase device)
		{
			m_fBeginY = 0;
			m_fEndY = m_fHeight;
			m_fOuterBeginX = -Wall(ChartWallType.Left).GetVisibleWidth();
			m_fOuterEndX = m_fWidth + Wall(ChartWallType.Right).GetVisibleWidth();
			m_fOuterBeginY = -Wall(ChartWallType.Floor).GetVisibleWidth();
			m_fOuterBeginZ = -Wall(ChartWallType.Front).GetVisibleWidth();
			m_fOuterEndZ = m_fDepth + Wall(ChartWallType.Back).GetVisibleWidth();

			// bFirst lets the first value seed both bounds; with no values at all, both stay 0 and
			// the axis uses its fallback range.
			double dMin = 0, dMax = 0;
			bool bFirst = true;
			// Values of every series count, including those that CanRender rejects.
			foreach (SeriesBase series in m_Series)
			{
				for (int i = 0; i < series.m_Values.Count; i++)
				{
					double dValue = CommonFunctions.ToDouble(series.m_Values[i]);
					if (bFirst || dValue < dMin) dMin = dValue;
					if (bFirst || dValue > dMax) dMax = dValue;
					bFirst = false;
				}
			}
			m_VerticalAxis.CalculateScale(dMin, dMax);

			if (device is SceneGL)
			{
				SceneGL scene = (SceneGL)device;
				// Cleared before the passes so that a series can request the Alpha pass during an
				// earlier pass; otherwise the Alpha pass is skipped.
				scene.AlphaPassIsRequested = false;

				// Walls go into the main pass only, before any series.
				foreach (ChartWall wall in m_Walls)
					wall.RenderPolygons(scene, RenderPass.PassMain);

				RenderPass[] arrPasses = { RenderPass.PassMain, RenderPass.CloseSystem, RenderPass.WithoutQueryCode, RenderPass.Alpha };
				foreach (RenderPass pass in arrPasses)
				{
					if (pass == RenderPass.Alpha && !scene.AlphaPassIsRequested)
						continue;

					foreach (SeriesBase series in m_Series)
					{
						if (series.CanRender())
							series.Render(scene, pass);
					}
				}
			}
			else
			{
				// Any device that is not a SceneGL is taken to be a SceneGDI.
				SceneGDI scene = (SceneGDI)device;
				// Device units per model unit: a 400 by 300 device with a 50 by 50 model gives 8
				// and 6.
				scene.m_fModelScaleX = scene.m_Size.Width / m_fWidth;
				scene.m_fModelScaleY = scene.m_Size.Height / m_fHeight;

				foreach (SeriesBase series in m_Series)
				{
					if (series.CanRender())
						series.Render2D(scene, RenderPass.PassMain);
				}
			}

			// The legend is rebuilt on each render from the series that can render;
			// SeriesLegendMode.None adds nothing.
			m_Legend.Data.Items.Clear();
			foreach (SeriesBase series in m_Series)
			{
				if (!series.CanRender())
					continue;

				switch (series.m_Legend.m_Mode)
				{
					case SeriesLegendMode.Series:
						series.PopulateLegendSeries();
						break;
					case SeriesLegendMode.SeriesCustom:
						series.PopulateLegendSeriesCustom();
						break;
				}
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool CanConvertTo(Type parentType)
		{
			// Climbs the parent chain until some object is of the requested type.
			return parentType.IsInstanceOfType(this) || (m_Parent != null && m_Parent.CanConvertTo(parentType));
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual object ConvertTo(Type parentType)
		{
			if (parentType.IsInstanceOfType(this)) return this;
			// Returns this chart, the nearest ancestor of the requested type, or null.
			if (m_Parent != null && m_Parent.CanConvertTo(parentType)) return m_Parent.ConvertTo(parentType);
			return null;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void ClearBackpointers()
		{
			m_Parent = null;
			m_ChartCollection = null;
			m_ChartControl = null;
			new ReflectorReplicator().ClearBackpointers(this);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void CreateNonSerializedObjects()
		{
			m_View = new ChartView(this);
			// Both are NonSerialized, so they are recreated here; CalculateScale reads the axis's
			// m_Chart and throws if Render runs before this.
			m_VerticalAxis.m_Chart = this;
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
			// A parent chain without the requested type leaves that field null; the parent itself
			// must not be null.
			m_ChartCollection = (ChartCollection)m_Parent.ConvertTo(typeof(ChartCollection));
			m_ChartControl = (ChartControlBase)m_Parent.ConvertTo(typeof(ChartControlBase));
			new ReflectorReplicator().UpdateBackpointers(this, this);
		}
		#endregion
	}
}

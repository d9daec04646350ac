/*
 * Holds several chart helpers: a struct that steps through the cells or points of a surface grid
 * in one of four corner-to-corner orders, designer collection forms for walls and legend items, a
 * cloneable interactivity operations collection, and a struct of wall edge coordinates whose
 * private helpers switch off edge lines depending on which walls have visible width. Markers
 * stores point marker settings and turns them into a 3D primitive or a 2D shape taken from a
 * scene. DataBindingManager wraps every added source in a ChartDataSource, listens for its row
 * updates, and refills the series of each chart whose data source index matches before refreshing
 * the control. DataSeriesConverter hides two properties in the property grid unless a data series
 * holds doubles.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Design;
using System.Data;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.ComponentModel.Design;
using Microsoft.Win32;
using Xceed.Chart.Utilities;
using Xceed.Chart.Standard;
using Xceed.Chart.GraphicsGL;
using Xceed.Chart.GraphicsCore;
using Xceed.Chart.Graphics2D;
using Xceed.Chart.Graphics2D.Shapes;



namespace Xceed.Chart.Core
{
	/// <summary>
	/// Iteration state for walking a surface grid in a fixed visual order; one of the Init methods
	/// must be called before GetNextQuadIndices, and the caller starts at (nInitialX, nInitialZ)
	/// and stops once z reaches nBoundZ.
	/// </summary>
	internal struct SurfaceRenderOrderInfo
	{
		internal	int						nInitialX;
		internal	int						nInitialZ;
		internal	int						nBoundX;
		internal	int						nBoundZ;
		internal	int						nIncrementX;
		internal	int						nIncrementZ;
		internal	int						nExternalIncrementX;
		internal	int						nExternalIncrementZ;

		/// <summary>
		/// Sets up iteration over quads, which sit between grid points, so each axis has one fewer
		/// index than the grid size. Example for FrontLeft2BackRight with a 3x3 grid: x runs 0..1,
		/// z runs 0..1, and z ends at bound 2. An unlisted order leaves the fields as they were.
		/// </summary>
		internal	void					InitForSegments( RenderOrder order, int nSizeX, int nSizeZ )
		{
			switch( order )
			{
				case RenderOrder.FrontRight2BackLeft:
					// Starting at nSizeX - 2 is the last quad index when walking x downwards; the
					// walk ends when x reaches -1.
					nInitialX			= nSizeX - 2;
					nInitialZ			= 0;
					nBoundX				= -1;
					nBoundZ				= nSizeZ - 1;
					nIncrementX			= -1;
					nIncrementZ			= 0;
					nExternalIncrementX	= 0;
					nExternalIncrementZ	= +1;
					break;

				case RenderOrder.BackLeft2FrontRight:
					nInitialX			= 0;
					nInitialZ			= nSizeZ - 2;
					nBoundX				= nSizeX - 1;
					nBoundZ				= -1;
					nIncrementX			= +1;
					nIncrementZ			= 0;
					nExternalIncrementX	= 0;
					nExternalIncrementZ	= -1;
					break;

				case RenderOrder.FrontLeft2BackRight:
					nInitialX			= 0;
					nInitialZ			= 0;
					nBoundX				= nSizeX - 1;
					nBoundZ				= nSizeZ - 1;
					nIncrementX			= +1;
					nIncrementZ			= 0;
					nExternalIncrementX	= 0;
					nExternalIncrementZ	= +1;
					break;

				case RenderOrder.BackRight2FrontLeft:
					nInitialX			= nSizeX - 2;
					nInitialZ			= nSizeZ - 2;
					nBoundX				= -1;
					nBoundZ				= -1;
					nIncrementX			= -1;
					nIncrementZ			= 0;
					nExternalIncrementX	= 0;
					nExternalIncrementZ	= -1;
					break;

				default:
					break;
			}
		}

		/// <summary>
		/// Same orders as InitForSegments, but every grid point is visited, so the ranges span the
		/// full size. Example for BackRight2FrontLeft with a 4x3 grid: x starts at 3 and counts
		/// down to bound -1, and z starts at 2.
		/// </summary>
		internal	void					InitForPoints( RenderOrder order, int nSizeX, int nSizeZ )
		{
			switch( order )
			{
				case RenderOrder.FrontRight2BackLeft:
					nInitialX			= nSizeX - 1;
					nInitialZ			= 0;
					nBoundX				= -1;
					nBoundZ				= nSizeZ;
					nIncrementX			= -1;
					nIncrementZ			= 0;
					nExternalIncrementX	= 0;
					nExternalIncrementZ	= +1;
					break;

				case RenderOrder.BackLeft2FrontRight:
					nInitialX			= 0;
					nInitialZ			= nSizeZ - 1;
					nBoundX				= nSizeX;
					nBoundZ				= -1;
					nIncrementX			= +1;
					nIncrementZ			= 0;
					nExternalIncrementX	= 0;
					nExternalIncrementZ	= -1;
					break;

				case RenderOrder.FrontLeft2BackRight:
					nInitialX			= 0;
					nInitialZ			= 0;
					nBoundX				= nSizeX;
					nBoundZ				= nSizeZ;
					nIncrementX			= +1;
					nIncrementZ			= 0;
					nExternalIncrementX	= 0;
					nExternalIncrementZ	= +1;
					break;

				case RenderOrder.BackRight2FrontLeft:
					nInitialX			= nSizeX - 1;
					nInitialZ			= nSizeZ - 1;
					nBoundX				= -1;
					nBoundZ				= -1;
					nIncrementX			= -1;
					nIncrementZ			= 0;
					nExternalIncrementX	= 0;
					nExternalIncrementZ	= -1;
					break;

				default:
					break;
			}
		}

		/// <summary>
		/// Moves x by its step; when x hits its bound it returns to nInitialX and z moves by
		/// nExternalIncrementZ. The z bound is not tested on that same call, so the caller has to
		/// compare z with nBoundZ to detect the end. Trace for segments, FrontLeft2BackRight, 3x3
		/// grid: (0,0) -&gt; (1,0) -&gt; x reaches 2, so (0,1) -&gt; (1,1) -&gt; (0,2), where z
		/// equals nBoundZ.
		/// </summary>
		internal void				GetNextQuadIndices( ref int x, ref int z )
		{
			x += nIncrementX;
			z += nIncrementZ;
			if( x == nBoundX )
			{
				x = nInitialX;
				z += nExternalIncrementZ;
			}
			else if( z == nBoundZ )
			{
				z = nInitialZ;
				x += nExternalIncrementX;
			}
		}
	}

	/// <summary>
	/// Designer form that edits the chart's wall collection; the toolbar is turned off in the
	/// constructor.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	internal class ChartWallCollectionForm : CollectionForm
	{
		public ChartWallCollectionForm(bool bTopLevel) 
			: base("Chart Wall Collection Editor", bTopLevel)
		{
			m_bHasToolbar					= false;
		}


		protected override object CreateCollection()
		{
			return new ChartWallCollection();
		}

		/// <summary>
		/// Image index is an offset plus the numeric value of the wall's type, so adjacent wall
		/// type values map to adjacent images in the list.
		/// </summary>
		protected override int GetImageIndex(object obj, int index)
		{
			return 21 + (int) ( ( (ChartWall) obj ).m_Type );
		}

		protected override string GetObjectName(object obj, int index)
		{
			return ( (ChartWall) obj ).GetName();
		}
	}

	[Serializable]
	[System.Runtime.InteropServices.ClassInterface( System.Runtime.InteropServices.ClassInterfaceType.AutoDual )]
	[Editor(typeof(Xceed.Chart.Core.InteractivityOperationsCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
	public class InteractivityOperationsCollection :
		Xceed.Chart.GraphicsCore.InteractivityOperationsCollectionBase
	{
		/// <summary>
		/// Builds a new instance of this derived collection and copies the items into it through
		/// CloneContent, so the clone keeps this type and its editor attribute instead of the base
		/// type.
		/// </summary>
		public override object Clone()
		{
			TypedArrayList clone = new InteractivityOperationsCollection();
			CloneContent( clone );
			return clone;
		}
	}

	/// <summary>
	/// Coordinates x1..x4, y1..y3 and z1..z4 and a set of WallLine values whose bMustRender flags
	/// decide which wall edge lines are drawn. Each Disable helper below reads the visible widths
	/// of one or more walls and clears flags so that a line is not produced twice.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public struct WallsRenderInfo
	{
		public		float		x1;
		public		float		x2;
		public		float		x3;
		public		float		x4;
		public		float		z1;
		public		float		z2;
		public		float		z3;
		public		float		z4;
		public		float		y1;
		public		float		y2;
		public		float		y3;
		public		WallLine	z23x2y1;
		public		WallLine	z23x2y2;
		public		WallLine	z23x2y3;
		public		WallLine	z23x3y1;
		public		WallLine	z23x3y2;
		public		WallLine	z23x3y3;
		public		WallLine	z23x1y1;
		public		WallLine	z23x1y3;
		public		WallLine	z23x4y1;
		public		WallLine	z23x4y3;
		public		WallLine	z12x1y1;
		public		WallLine	z12x1y3;
		public		WallLine	z12x4y1;
		public		WallLine	z12x4y3;
		public		WallLine	x12y1z2;
		public		WallLine	x12y1z3;
		public		WallLine	x12y3z2;
		public		WallLine	x12y3z3;
		public		WallLine	x23y1z2;
		public		WallLine	x23y1z3;
		public		WallLine	x23y2z2;
		public		WallLine	x23y2z3;
		public		WallLine	x34y3z2;
		public		WallLine	x23y3z2;
		public		WallLine	x23y3z3;
		public		WallLine	x34y3z3;
		public		WallLine	x34y1z2;
		public		WallLine	x34y1z3;
		public		WallLine	x14y3z1;
		public		WallLine	y12x2z2;
		public		WallLine	y12x2z3;
		public		WallLine	y12x3z2;
		public		WallLine	y12x3z3;
		public		WallLine	y13x1z2;
		public		WallLine	y13x1z3;
		public		WallLine	y23x2z2;
		public		WallLine	y23x2z3;
		public		WallLine	y23x3z2;
		public		WallLine	y23x3z3;
		public		WallLine	y13x4z2;
		public		WallLine	y13x4z3;
		public		WallLine	y13x1z1;
		public		WallLine	y13x4z1;

		/// <summary>
		/// A visible left wall turns off the single line y13x1z3; with no left wall width, the two
		/// lines y12x2z3 and y23x2z3 are turned off instead.
		/// </summary>
		private void				DisableFrontLeftLines( Chart chart )
		{
			if( chart.Wall( ChartWallType.Left ).GetVisibleWidth() > 0.0f )
				y13x1z3.bMustRender = false;
			else
			{
				y12x2z3.bMustRender = false;
				y23x2z3.bMustRender = false;
			}
		}

		/// <summary>
		/// Mirror of DisableFrontLeftLines for the right wall, clearing y13x4z3 or the pair y12x3z3
		/// and y23x3z3.
		/// </summary>
		private void				DisableFrontRightLines( Chart chart )
		{
			if( chart.Wall( ChartWallType.Right ).GetVisibleWidth() > 0.0f )
				y13x4z3.bMustRender = false;
			else
			{
				y12x3z3.bMustRender = false;
				y23x3z3.bMustRender = false;
			}
		}

		/// <summary>
		/// Checks the back wall first, then the right wall, so only one branch applies. Example:
		/// back width 0 and right width 1.5 clears y13x4z2 only.
		/// </summary>
		private void				DisableBackRightLines( Chart chart )
		{
			float fBackWallWidth	= chart.Wall( ChartWallType.Back ).GetVisibleWidth();
			float fRightWallWidth	= chart.Wall( ChartWallType.Right ).GetVisibleWidth();

			if( fBackWallWidth > 0.0f )
				y13x4z1.bMustRender = false;
			else if( fRightWallWidth > 0.0f )
				y13x4z2.bMustRender = false;
			else
			{
				y12x3z2.bMustRender = false;
				y23x3z2.bMustRender = false;
			}
		}

		/// <summary>
		/// The two x12 and x34 bottom front lines are always cleared; the floor width then picks
		/// whether the y1 or the y2 line of the middle span is cleared.
		/// </summary>
		private void				DisableFrontBottomLines( Chart chart )
		{
			float fFloorWallWidth = chart.Wall( ChartWallType.Floor ).GetVisibleWidth();

			x12y1z3.bMustRender = false;
			x34y1z3.bMustRender = false;
			if( fFloorWallWidth > 0.0f )
				x23y1z3.bMustRender = false;
			else
				x23y2z3.bMustRender = false;
		}

		/// <summary>
		/// Tests for exactly zero, unlike the "&gt; 0" checks elsewhere. When the front wall has no
		/// visible width, all three top front lines are cleared; otherwise nothing changes.
		/// </summary>
		private void				DisableFrontTopLines( Chart chart )
		{
			if( chart.Wall( ChartWallType.Front ).GetVisibleWidth() == 0 )
			{
				x12y3z3.bMustRender = false;
				x23y3z3.bMustRender = false;
				x34y3z3.bMustRender = false;
			}
		}

		/// <summary>
		/// A visible back wall clears the full-length line x14y3z1; otherwise the three partial
		/// back top lines are cleared.
		/// </summary>
		private void				DisableBackTopLines( Chart chart )
		{
			float fBackWallWidth	= chart.Wall( ChartWallType.Back ).GetVisibleWidth();

			if( fBackWallWidth > 0.0f )
				x14y3z1.bMustRender = false;
			else
			{
				x12y3z2.bMustRender = false;
				x23y3z2.bMustRender = false;
				x34y3z2.bMustRender = false;
			}
		}

		/// <summary>
		/// z12x4y1 is always cleared. After that the right wall takes priority over the floor, and
		/// only when both have zero width is the y2 line cleared.
		/// </summary>
		private void				DisableBottomRightLines( Chart chart )
		{
			float fFloorWallWidth = chart.Wall( ChartWallType.Floor ).GetVisibleWidth();
			float fRightWallWidth = chart.Wall( ChartWallType.Right ).GetVisibleWidth();

			z12x4y1.bMustRender = false;
			if( fRightWallWidth > 0.0f )
				z23x4y1.bMustRender = false;
			else if( fFloorWallWidth > 0.0f )
				z23x3y1.bMustRender = false;
			else
				z23x3y2.bMustRender = false;
		}

		/// <summary>
		/// z12x1y3 is always cleared; the left wall width then chooses between the x1 and the x2
		/// line of the z23 span.
		/// </summary>
		private void				DisableTopLeftLines( Chart chart )
		{
			float fLeftWallWidth = chart.Wall( ChartWallType.Left ).GetVisibleWidth();

			z12x1y3.bMustRender = false;
			if( fLeftWallWidth > 0.0f )
				z23x1y3.bMustRender = false;
			else
				z23x2y3.bMustRender = false;
		}

		/// <summary>
		/// Same pattern as DisableTopLeftLines, using the right wall and the x4/x3 lines.
		/// </summary>
		private void				DisableTopRightLines( Chart chart )
		{
			float fRightWallWidth = chart.Wall( ChartWallType.Right ).GetVisibleWidth();

			z12x4y3.bMustRender = false;
			if( fRightWallWidth > 0.0f )
				z23x4y3.bMustRender = false;
			else
				z23x3y3.bMustRender = false;
		}

		/// <summary>
		/// True only when the axis is visible, has no position offset, its ruler spans the full 0
		/// to 100 percent range, and it is not attached to any active X, Y or Z axis position; any
		/// one of these failing gives false.
		/// </summary>
		private bool					IsAxisNormallyPositioned( Axis axis )
		{
			return( ( axis.m_bVisible == true ) &&
				( axis.m_fPositionOffset == 0.0f ) &&
				( axis.m_AxisRuler.m_nPositionStartPercent == 0 ) &&
				( axis.m_AxisRuler.m_nPositionEndPercent == 100 ) &&
				( axis.m_arrAxisPositions.GetActiveXAxis() == null ) &&
				( axis.m_arrAxisPositions.GetActiveYAxis() == null ) &&
				( axis.m_arrAxisPositions.GetActiveZAxis() == null ) );
		}
	}

	/// <summary>
	/// Settings for the markers drawn at data points; they are hidden by default, have a 2.5 model
	/// unit size on each axis, and use a bar style.
	/// </summary>
	[Serializable]
	[TypeConverter( typeof( System.ComponentModel.ExpandableObjectConverter ) )]
	[System.Runtime.InteropServices.ClassInterface( System.Runtime.InteropServices.ClassInterfaceType.AutoDual )]
	public class Markers : System.ICloneable, IRebindable
	{
		/// <summary>
		/// Not serialized; restored through UpdateBackpointers from the parent's ConvertTo result.
		/// </summary>
		[NonSerialized]
		                   internal				Chart				m_Chart					= null;
		[NonSerialized]    internal             IRebindableParent   m_Parent                = null;
		                    internal            bool                m_bAutoDepth            = true;
		                    internal            LineProperties      m_Border                = new LineProperties();
		                    internal            bool                m_bVisible              = false;
		                    internal            float               m_fDepth                = 2.5f;
		                    internal            float               m_fHeight               = 2.5f;
		                    internal            FillEffect          m_FillEffect            = new FillEffect();
		                    internal            float               m_fWidth                = 2.5f;
		                    internal            PointStyle          m_Style                 = PointStyle.Bar;
		                    internal            VertAlign           m_VertAlign             = VertAlign.Center;

		// Constructor
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Markers()
		{
			// The fill color is set before the non-serialized objects are created.
			m_FillEffect.SetSolidColor( Color.FromArgb( 128, 128, 255 ) );
			CreateNonSerializedObjects();
		}

		/// <summary>
		/// Drops both back references first, then lets the replicator clear the back references
		/// held by nested objects.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void ClearBackpointers()
		{
			m_Parent = null;
			m_Chart = null;
			ReflectorReplicator replicator = new ReflectorReplicator();
			replicator.ClearBackpointers( this );
		}

		// ICloneable overrides
		public object Clone()
		{
			ReflectorReplicator replicator = new ReflectorReplicator();
			Markers clone = (Markers) replicator.Replicate( this );
			if( this.m_Parent != null )
				clone.UpdateBackpointers( this.m_Parent );
			return clone;
		}

		// Creates the non serialized objects
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void CreateNonSerializedObjects()
		{
			ReflectorReplicator replicator = new ReflectorReplicator();
			replicator.CreateNonSerializedObjects( this );
		}

		// GetMarkerPrimitive
		internal GLPrimitive			GetMarkerPrimitive( SceneGL scene, Vector vecCenter, float fAutoDepth )
		{
			GLAxisParallelPrimitive	primitive = null;

			switch( m_Style )
			{
				case PointStyle.Bar:
					primitive = scene.Bar;
					break;

				// The cylinder is handled apart from the other styles: depth goes to y and height
				// to z, the center is set to the origin instead of vecCenter, and it returns here
				// without reaching the common sizing below. With the same numbers as above it gets
				// (2.5, 4, 2.5).
				case PointStyle.Cylinder:
					primitive = scene.Cylinder;
					primitive.Dimensions.x = m_fWidth;
					primitive.Dimensions.y = m_bAutoDepth ? fAutoDepth : m_fDepth;
					primitive.Dimensions.z = m_fHeight;
					primitive.Center.SetXYZ( 0, 0, 0 );
					return primitive;

				case PointStyle.Cone:
					primitive = scene.Cone;					
					break;

				case PointStyle.InvertedCone:
					primitive = scene.InvertedCone;					
					break;

				case PointStyle.Pyramid:
					primitive = scene.Pyramid;					
					break;

				case PointStyle.InvertedPyramid:
					primitive = scene.InvertedPyramid;
					break;

				case PointStyle.Sphere:
					primitive = scene.Sphere;
					break;

				case PointStyle.Ellipse:
					primitive = scene.Ellipse;
					break;

				case PointStyle.Cross:
					primitive = scene.Cross;
					break;

				case PointStyle.DiagonalCross:
					primitive = scene.DiagonalCross;
					break;

				case PointStyle.Star:
					primitive = scene.Star;
					break;

				default:
					break;
			}
			// Common sizing for every non-cylinder style: x is width, y is height, z is depth.
			primitive.Dimensions.x = m_fWidth;
			primitive.Dimensions.y = m_fHeight;
			primitive.Dimensions.z = m_bAutoDepth ? fAutoDepth : m_fDepth;
			primitive.Center = vecCenter;

			return primitive;
		}

		// GetMarkerPrimitive2D
		internal ShapeBase				GetMarkerPrimitive2D( SceneGDI scene )
		{
			switch( m_Style )
			{
				case  PointStyle.Bar:
					return scene.Rectangle;
					
				case PointStyle.Cylinder:
				case PointStyle.Sphere:
				case PointStyle.Ellipse:
					return scene.Ellipse;						
					
				case PointStyle.Cone:
				case PointStyle.Pyramid:
					return scene.Triangle;
					
				case PointStyle.InvertedCone:
				case PointStyle.InvertedPyramid:
					return scene.InvertedTriangle;
					
				case PointStyle.Cross:
					return scene.Cross;					
					
				case PointStyle.DiagonalCross:
					return scene.DiagonalCross;

				case PointStyle.Star:
					return scene.Pentagram;
					
				default:
					break;
			}
			return scene.Rectangle;
		}

		// GetParent
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual IRebindableParent	GetParent()
		{
			return m_Parent;
		}

		// SetParent
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void SetParent( IRebindableParent parent )
		{
			m_Parent = parent;
		}

		// UpdateBackpointers
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void UpdateBackpointers( IRebindableParent parent )
		{
			m_Parent = parent;
			m_Chart = (Chart) m_Parent.ConvertTo( typeof( Chart ) );
			ReflectorReplicator replicator = new ReflectorReplicator();
			replicator.UpdateBackpointers( this, parent );
		}

		// Properties
		/// <summary>
		/// Gets or sets a value indicating whether the component automatically determines the marker depth.
		/// </summary>
		[Category("Size")]
		[DefaultValue(true)]
		[Description( "When set to true the component automatically determines the marker depth" )]
		public bool						AutoDepth
		{
			get
			{
				return m_bAutoDepth;
			}
			set
			{
				m_bAutoDepth = value;
			}
		}

		/// <summary>
		/// Gets or sets the LineProperties object controlling the appearance of the data point markers.
		/// </summary>
		[Category("Appearance")]
		[Description( "Gives you access to teh LineProperties object controlling the appearance of the data point markers" )]
		public LineProperties			Border
		{
			get
			{
				return m_Border;
			}
			set
			{
				m_Border = value;
			}
		}

		/// <summary>
		/// Gets or sets the depth of the data point marker in model units (if AutoDepth is set to false).
		/// </summary>
		[Category("Size")]
		[DefaultValue(2.5f)]
		[Description( "Controls the depth of the data point marker in model units if AutoDepth is set to false" )]
		public float					Depth
		{
			get
			{
				return m_fDepth;
			}
			set
			{
				m_fDepth = value;
			}
		}

		/// <summary>
		/// Gets or sets the fill effect applied on the data point markers.
		/// </summary>
		[Category("Appearance")]
		[Description( "Gives you access to the fill effect applied on the data point markers" )]
		public FillEffect				FillEffect
		{
			get
			{
				return m_FillEffect;
			}
			set
			{
				m_FillEffect = value;
			}
		}

		/// <summary>
		/// Gets or sets the height of the data point marker in model units
		/// </summary>
		[Category("Size")]
		[DefaultValue(2.5f)]
		[Description( "Controls the height of the data point marker in model units" )]
		public float					Height
		{
			get
			{
				return m_fHeight;
			}
			set
			{
				m_fHeight = value;
			}
		}

		/// <summary>
		/// Gets or sets the style of the data point markers.
		/// </summary>
		[Category("General")]
		[DefaultValue(PointStyle.Bar)]
		[Description( "Defines the style of the data point markers" )]
		public PointStyle				Style
		{
			get
			{
				return m_Style;
			}
			set
			{
				m_Style = value;
			}
		}

		/// <summary>
		/// Gets or sets the vertical alignment of the data point markers.
		/// </summary>
		[Category("Alignment")]
		[DefaultValue(VertAlign.Center)]
		[Description( "Controls the vertical alignment of the data point markers" )]
		public VertAlign				VertAlign
		{
			get
			{
				return m_VertAlign;
			}
			set
			{
				m_VertAlign = value;
			}
		}

		/// <summary>
		/// Gets or sets the visibility of the data point markers.
		/// </summary>
		[Category("General")]
		[DefaultValue(false)]
		[Description( "Controls the visibility of the data point markers" )]
		public bool						Visible
		{
			get
			{
				return m_bVisible;
			}
			set
			{
				m_bVisible = value;
			}
		}

		/// <summary>
		/// Gets or sets the width of the data point marker in model units.
		/// </summary>
		[Category("Size")]
		[DefaultValue(2.5f)]
		[Description( "Controls the width of the data point marker in model units" )]
		public float					Width
		{
			get
			{
				return m_fWidth;
			}
			set
			{
				m_fWidth = value;
			}
		}
	}

	/// <summary>
	/// Represents a collection of data binding objects
	/// </summary>
	[TypeConverter(typeof(BrowseablePropertyConverter))]
	public class DataBindingManager
	{
		internal	bool					m_bEnable;
		internal	ChartControlBase		m_ChartControlBase;
		internal	ArrayList				m_DataSources;

		/// <summary>
		/// Starts enabled with no sources; the control reference is used to reach its charts and to
		/// refresh it.
		/// </summary>
		internal DataBindingManager( ChartControlBase chartControlBase )
		{
			m_ChartControlBase = chartControlBase;
			m_DataSources = new ArrayList();
			m_bEnable = true;
		}

		/// <summary>
		/// Adds a data source to the DataBindingManager.
		/// </summary>
		/// <returns>
		/// The index of the new data source in the collection
		/// </returns>
		public int AddDataSource( object dataSource )
		{
			if ( dataSource is ChartDataSource )
			{
				(dataSource as ChartDataSource).RowUpdated += new EventHandler( m_DataSources_RowUpdated );
				return m_DataSources.Add( dataSource );
			}
			
			ChartDataSource chartDataSource = new ChartDataSource(dataSource);
			chartDataSource.RowUpdated += new EventHandler( m_DataSources_RowUpdated );
			return m_DataSources.Add( chartDataSource );
		}

		/// <summary>
		/// Adds multiple data sources at once to the DataBindingManager.
		/// </summary>
		public void AddDataSources( object[] dataSources )
		{
			foreach( object item in dataSources )
			{
				this.AddDataSource( item );
			}
		}

		/// <summary>
		/// Clears the DataBindingManager's data source collection.
		/// </summary>
		public void ClearDataSourcesCollection()
		{
			foreach( ChartDataSource chartDataSource in m_DataSources )
				chartDataSource.RowUpdated -= new EventHandler( m_DataSources_RowUpdated );
			m_DataSources.Clear();
		}

		/// <summary>
		/// Retrieves the number of data sources in the DataBindingManager's collection.
		/// </summary>
		public int DataSourcesCount()
		{
			return m_DataSources.Count;
		}

		/// <summary>
		/// Retrieves the names of all columns in the data source.
		/// </summary>
		/// <param name="nDataSourceIndex">
		/// The 0-based index of the data source from which you want to retrieve the column names. 
		/// </param>
		/// <returns>
		/// An array into which the column names will be placed.
		/// </returns>
		public string[] GetColumnNames( int nDataSourceIndex )
		{
			if ( nDataSourceIndex < 0 || nDataSourceIndex >= m_DataSources.Count )
				return null;

			ChartDataSource chartDataSource = (ChartDataSource) m_DataSources[nDataSourceIndex];
			return chartDataSource.GetColumnNames();
		}

		/// <summary>
		/// Retrieves the scheme for the specified data source.
		/// </summary>
		/// <param name="nDataSourceIndex">
		/// The index of the data source. The index is 0-based.
		/// </param>
		public DataSet GetDataScheme( int nDataSourceIndex )
		{			
			if ( nDataSourceIndex < 0 || nDataSourceIndex >= m_DataSources.Count )
				return null;

			ChartDataSource chartDataSource = (ChartDataSource) m_DataSources[nDataSourceIndex];
			return chartDataSource.GetScheme();
		}

		/// <summary>
		/// Ignored while binding is disabled or when the sender is not a ChartDataSource. The
		/// sender's position in the list is matched against each chart's m_nDataSourceIndex, and
		/// only matching charts have their series refilled. The control is refreshed even when no
		/// chart matched.
		/// </summary>
		private void m_DataSources_RowUpdated(object sender, EventArgs e)
		{
			if( m_bEnable == false )
				return;
			if( sender is ChartDataSource == false )
				return;			

			ChartDataSource chartDataSource = (ChartDataSource) sender;
			int nDataSourceIndex = m_DataSources.IndexOf( chartDataSource );
			// update matching Series
			foreach( Chart currentChart in m_ChartControlBase.m_Charts )
			{
				if( nDataSourceIndex == currentChart.m_nDataSourceIndex )
				{
					chartDataSource.FillChartSeries( currentChart );
				}
			}
			m_ChartControlBase.Refresh();
		}

		[BrowsableAttribute(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ReAttachEvents()
		{
			foreach( ChartDataSource chartDataSource in m_DataSources )
			{
				chartDataSource.ReAttachEvent();
			}
		}

		/// <summary>
		/// Refills every chart from its own data source index and then refreshes the control.
		/// Charts whose index is negative or at least Count are skipped; for example, with 2
		/// sources, a chart with index 2 is left unchanged.
		/// </summary>
		public void UpdateChartControl()
		{
			if( m_bEnable == false )
				return;

			// update matching Series
			foreach( Chart currentChart in m_ChartControlBase.m_Charts )
			{
				int nDataSourceIndex = currentChart.m_nDataSourceIndex;
				if( nDataSourceIndex >= 0 && nDataSourceIndex < m_DataSources.Count )
				{
					ChartDataSource chartDataSource = (ChartDataSource) m_DataSources[nDataSourceIndex];
					chartDataSource.FillChartSeries( currentChart );
				}
			}
			m_ChartControlBase.Refresh();
		}

		/// <summary>
		/// Indicates whether the DataBinding is enabled.
		/// </summary>
		[Category("DataBinding")]
		[DefaultValue(true)]
		[Description("A value indicating whether the DataBinding is enabled.")]
		public bool EnableDataBinding
		{
			get
			{
				return m_bEnable;
			}
			set
			{
				m_bEnable = value;
			}
		}
	}


	/// <summary>
	/// Designer form for legend data items with no custom buttons. Every item uses the same image
	/// and is named by its position, for example "Legend item - 0".
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	[ToolboxItemAttribute(false)]
	public class LegendDataItemCollectionForm : CollectionForm
	{
		public LegendDataItemCollectionForm( bool bTopLevel ) 
			: base( "Legend Data Item Collection Editor", bTopLevel )
		{
			m_sAddButtonTooltip		= "Add legend item";
			m_sDeleteButtonTooltip	= "Delete legend item";
		}

		protected override object CreateCollection()
		{
			return new LegendDataItemCollection();
		}

		protected override int GetCustomButtonCount()
		{
			return 0;			
		}

		protected override int GetImageIndex(object obj, int index)
		{
			return 1;
		}

		protected override string GetObjectName(object obj, int index)
		{
			return "Legend item - " + index.ToString(); 
		}

		/// <summary>
		/// The Add button inserts a new, default LegendDataItem.
		/// </summary>
		protected override object OnAddButtonClicked()
		{
			return new LegendDataItem();
		}
	}

	/// <summary>
	/// Property grid converter for DataSeries that hides EmptyDataPoints and ValueFormat unless
	/// DataSeriesType is Double.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	internal class DataSeriesConverter : ExpandableObjectConverter
	{
		public override PropertyDescriptorCollection GetProperties( ITypeDescriptorContext context, object value, Attribute[] attributes )
		{
			// A missing context, a null value, or a value that is not a DataSeries gives null
			// instead of a property list.
			if( context == null || value == null )
				return null;
			if( value is DataSeries == false )
				return null;

			DataSeries ds = value as DataSeries;

			// Only properties marked browsable are taken as the starting set.
			PropertyDescriptorCollection descriptorCollection = TypeDescriptor.GetProperties( value, new Attribute[] { new BrowsableAttribute( true ) } );
			PropertyDescriptorCollection returnCollection = new PropertyDescriptorCollection(null);
			for( int i = 0; i < descriptorCollection.Count; i++ )
			{
				try
				{
					PropertyDescriptor desc = descriptorCollection[i];

					// A property passes unless it is one of the two double-only names on a series
					// of another type. For example, a series of a non-Double type drops both names
					// and keeps the rest.
					if( ( desc.Name != "EmptyDataPoints" || ds.DataSeriesType == DataSeriesType.Double ) &&
						( desc.Name != "ValueFormat" || ds.DataSeriesType == DataSeriesType.Double ) )
					{
						returnCollection.Add( desc );
					}
				}
				catch( Exception exc )
				{
					MessageBox.Show( exc.Message );
				}
			}
			return returnCollection;
		}

		public override bool GetPropertiesSupported( ITypeDescriptorContext context )
		{
			return true;
		}
	}
}

/*
 * Defines the shared base for surface series that color a 3D grid by elevation zones and draw it
 * through the OpenGL scene, along with its palette, frame, fill and flat-mode settings. Before
 * drawing, InitRenderCache picks the active palette (automatic or custom) and the fill alpha, and
 * BuildAutoPalette then fills the automatic palette. Render routes each render pass to polygon,
 * line or selection drawing. Subclasses supply the geometry through the abstract members and call
 * back into RenderMeshLine, RenderZoneFilledTriangle and RenderZoneFramedTriangle. Those methods
 * split each primitive across the palette's zones using the shared m_ZoneTriangle.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using Xceed.Chart.GraphicsCore;
using Xceed.Chart.GraphicsGL;
using Xceed.Chart.Standard;
using Xceed.Chart.Utilities;

#pragma warning disable 1591

namespace Xceed.Chart.Core
{
  [ClassInterface( System.Runtime.InteropServices.ClassInterfaceType.AutoDual )]
  [Serializable]
  public abstract class SurfaceSeriesBase : SeriesBase, IDataUserControl
  {
    [EditorBrowsable( EditorBrowsableState.Never )]
    public SurfaceSeriesBase()
      : base()
    {
      // The default custom palette has two entries, 0 red and 100 blue. That makes one zone, which
      // the default legend format shows as "0 - 100".
      m_Interactivity = new SurfaceSeriesInteractivity();

      m_Legend.m_sFormat = "<zone_begin> - <zone_end>";
      m_CustomPalette = new Palette();
      m_CustomPalette.Add( 0, Color.Red );
      m_CustomPalette.Add( 100, Color.Blue );

      m_Palette = null;
      m_fPaletteAlpha = 1f;

      m_RenderOrder = RenderOrder.FrontRight2BackLeft;

      m_dDataMinY = 0;
      m_dDataMaxY = 0;
    }

    /// <summary>
    /// The palette in use for the current render, set by InitRenderCache to either m_AutoPalette or
    /// m_CustomPalette. It is null until then, so every method that reads it depends on
    /// InitRenderCache having run first.
    /// </summary>
    [NonSerialized]
    internal Palette m_Palette;
    protected Palette m_CustomPalette;
    [NonSerialized]
    internal float m_fPaletteAlpha;
    [NonSerialized]
    [ChildField]
    internal ZoneTriangle m_ZoneTriangle;
    [NonSerialized]
    [ChildField]
    internal Palette m_AutoPalette;
    [NonSerialized]
    internal double m_dDataMinY;
    [NonSerialized]
    internal double m_dDataMaxY;

    /// <summary>
    /// Automatic palette entries take these colors in turn by index modulo 8, so entry 8 reuses
    /// red.
    /// </summary>
    [NonSerialized]
    internal static Color[] m_arrPalColors = new Color[ 8 ]
      {
				Color.Red,
				Color.Orange,
				Color.Yellow,
				Color.LightGreen,
				Color.LimeGreen,
				Color.CornflowerBlue,
				Color.MediumSlateBlue,
				Color.Purple
      };

    [NonSerialized]
    internal RenderOrder m_RenderOrder;

    /// <summary>
    /// Rebuilds the automatic palette, either with one entry per displayed major tick of the
    /// vertical axis or with PaletteSteps + 1 evenly spaced entries from the data minimum to the
    /// data maximum. It clears m_Palette, so InitRenderCache must run first to point m_Palette at
    /// m_AutoPalette; Render's CloseSystem pass calls them in that order.
    /// </summary>
    internal void BuildAutoPalette()
    {
      if( !m_bAutomaticPalette )
        return;

      // clear any previous entries
      m_Palette.Clear();

      int i;

      if( m_bSyncPaletteWithAxisScale )
      {
        for( i = 0; i < m_VerticalAxis.m_arrDisplayedMajorTicks.Count; i++ )
        {
          m_Palette.Add(
            CommonFunctions.ToDouble( m_VerticalAxis.m_arrDisplayedMajorTicks[ i ] ),
            m_arrPalColors[ i % 8 ] );
        }
      }
      else
      {
        // Example: min 10, max 40 and 3 steps give a gap of 10 and entries 10, 20, 30 and 40,
        // colored red, orange, yellow and light green. The PaletteSteps setter keeps the step
        // count at 1 or more, so the division is never by zero.
        double dNextValue = 0;

        double dGap = ( m_dDataMaxY - m_dDataMinY ) / m_nPaletteSteps;

        // When all the data has the same elevation, the 0.01 fallback gap still gives distinct,
        // increasing entry values.
        if( dGap == 0 )
          dGap = 0.01;

        for( i = 0; i <= m_nPaletteSteps; i++ )
        {
          dNextValue = m_dDataMinY + dGap * i;

          m_Palette.Add( dNextValue, m_arrPalColors[ i % 8 ] );
        }
      }
    }

    [Category( "Appearance" )]
    [Description( "Controls the fill effect applied to the surface." )]
    public FillEffect FillEffect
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
    protected FillEffect m_FillEffect = new FillEffect();

    [Category( "Appearance" )]
    [Description( "Controls the way in which the surface is filled." )]
    [DefaultValue( SurfaceFillStyle.Zone )]
    public SurfaceFillStyle FillStyle
    {
      get
      {
        return m_FillStyle;
      }
      set
      {
        m_FillStyle = value;
      }
    }
    protected SurfaceFillStyle m_FillStyle = SurfaceFillStyle.Zone;

    [Category( "Appearance" )]
    [Description( "Controls the appearance of the surface frame lines and dots." )]
    public LineProperties FrameLine
    {
      get
      {
        return m_FrameLine;
      }
      set
      {
        m_FrameLine = value;
      }
    }
    protected LineProperties m_FrameLine = new LineProperties();

    [Category( "Appearance" )]
    [Description( "Controls the surface frame style." )]
    [DefaultValue( SurfaceFrameStyle.Contour )]
    public SurfaceFrameStyle FrameStyle
    {
      get
      {
        return m_FrameStyle;
      }
      set
      {
        m_FrameStyle = value;
      }
    }
    protected SurfaceFrameStyle m_FrameStyle = SurfaceFrameStyle.Contour;

    #region  Interactivity

    [Category( "Interactivity" )]
    [Description( "" )]
    public new SurfaceSeriesInteractivity Interactivity
    {
      get
      {
        return ( SurfaceSeriesInteractivity )( m_Interactivity );
      }
      set
      {
        m_Interactivity = value;
      }
    }

    #endregion

    /// <summary>
    /// Always exposes the custom palette, even when AutomaticPalette makes rendering use the
    /// automatic one.
    /// </summary>
    [Category( "Palette" )]
    [Description( "Gives access to the custom palette associated with the surface." )]
    public Palette Palette
    {
      get
      {
        return m_CustomPalette;
      }
      set
      {
        m_CustomPalette = value;
      }
    }

    [Category( "Palette" )]
    [Description( "When this property is enabled the zone colors gradate smoothly from one to another." )]
    [DefaultValue( false )]
    public bool SmoothPalette
    {
      get
      {
        return m_bSmoothPalette;
      }
      set
      {
        m_bSmoothPalette = value;
      }
    }
    protected bool m_bSmoothPalette = false;

    [Category( "Palette" )]
    [Description( "Controls the number of entries in the automatic palette." )]
    [DefaultValue( 3 )]
    public int PaletteSteps
    {
      get
      {
        return m_nPaletteSteps;
      }
      set
      {
        // Values below 1 are clamped to 1 so that BuildAutoPalette always has a nonzero step
        // count.
        if( value < 1 )
          m_nPaletteSteps = 1;
        else
          m_nPaletteSteps = value;
      }
    }
    protected int m_nPaletteSteps = 3;

    [Category( "Palette" )]
    [Description( "Switches between automatic and custom palette mode." )]
    [DefaultValue( true )]
    public bool AutomaticPalette
    {
      get
      {
        return m_bAutomaticPalette;
      }
      set
      {
        m_bAutomaticPalette = value;
      }
    }
    protected bool m_bAutomaticPalette = true;

    [Category( "Palette" )]
    [Description( "Synchronizes the automatic palette with the current scale of the vertical axis." )]
    [DefaultValue( true )]
    public bool SyncPaletteWithAxisScale
    {
      get
      {
        return m_bSyncPaletteWithAxisScale;
      }
      set
      {
        m_bSyncPaletteWithAxisScale = value;
      }
    }
    protected bool m_bSyncPaletteWithAxisScale = true;

    [Category( "Formatting" )]
    [Description( "Gives access to the ValueFormatting object controlling the formatting of the elevation values." )]
    public ValueFormatting ValueFormatting
    {
      get
      {
        return m_ValueFormat;
      }
    }
    protected ValueFormatting m_ValueFormat = new ValueFormatting();

    [Category( "Contour Chart" )]
    [Description( "Controls the vertical position of the surface. Used in flat mode only." )]
    [DefaultValue( SurfacePositionMode.AxisBegin )]
    public SurfacePositionMode PositionMode
    {
      get
      {
        return m_PositionMode;
      }
      set
      {
        m_PositionMode = value;
      }
    }
    protected SurfacePositionMode m_PositionMode = SurfacePositionMode.AxisBegin;

    [Category( "Contour Chart" )]
    [Description( "Specifies the value for the vertical position of the surface. Used in flat mode only." )]
    [DefaultValue( 0.0 )]
    public double PositionValue
    {
      get
      {
        return m_dPositionValue;
      }
      set
      {
        m_dPositionValue = value;
      }
    }
    protected double m_dPositionValue = 0.0;

    /// <summary>
    /// Finds the vertical coordinate used for the flat (contour) surface from the position mode.
    /// For any mode not listed, the previous value is kept.
    /// </summary>
    internal void CalcFlatElevation()
    {
      switch( m_PositionMode )
      {
        case SurfacePositionMode.AxisBegin:
          m_fFlatElevation = m_VerticalAxis.m_AxisRuler.m_fBegin;
          break;

        case SurfacePositionMode.AxisEnd:
          m_fFlatElevation = m_VerticalAxis.m_AxisRuler.m_fEnd;
          break;

        case SurfacePositionMode.CustomValue:
          m_fFlatElevation = m_VerticalAxis.GetValueCoordinate( m_dPositionValue );
          break;
      }

      // An elevation that lands exactly on the chart's m_fBeginY is raised by 0.2, so the flat
      // surface never coincides with that plane.
      if( m_fFlatElevation == m_Chart.m_fBeginY )
        m_fFlatElevation += 0.2f;
    }

    [Category( "Contour Chart" )]
    [Description( "Draws the surface in flat mode (contour chart)." )]
    [DefaultValue( false )]
    public bool DrawFlat
    {
      get
      {
        return m_bDrawFlat;
      }
      set
      {
        m_bDrawFlat = value;
      }
    }
    protected bool m_bDrawFlat = false;

    [Category( "Appearance" )]
    [Description( "When set to true the frame is displayed with the current palette colors." )]
    [DefaultValue( false )]
    public bool PaletteFrame
    {
      get
      {
        return m_bPaletteFrame;
      }
      set
      {
        m_bPaletteFrame = value;
      }
    }
    protected bool m_bPaletteFrame = false;

    [NonSerialized]
    internal float m_fFlatElevation;

    /// <summary>
    /// Fields marked NonSerialized come back null after deserialization, so the zone helper and the
    /// automatic palette are recreated here only when they are missing.
    /// </summary>
    [EditorBrowsable( EditorBrowsableState.Never )]
    public override void CreateNonSerializedObjects()
    {
      base.CreateNonSerializedObjects();

      if( m_ZoneTriangle == null )
        m_ZoneTriangle = new ZoneTriangle();
      
      if( m_AutoPalette == null)
        m_AutoPalette = new Palette();

    }

    [EditorBrowsable( EditorBrowsableState.Never )]
    public System.Windows.Forms.UserControl GetUserControl( DataSeriesGrid grid )
    {
      return new SurfaceDataUserControl( grid, this );
    }

    #region Rendering

    /// <summary>
    /// Drives drawing per pass. Any non-normal device mode draws only the selection polygons. In
    /// normal mode, the close-system pass prepares the cache and palette and draws opaque fills
    /// front-to-back. The pass without query code draws frame lines. The alpha pass draws
    /// translucent fills back-to-front.
    /// </summary>
    internal override void Render( SceneGL scene, RenderPass rm )
    {
      base.Render( scene, rm );

      scene.FlushArrays();

      if( scene.RenderMode != DeviceRenderMode.Normal )
      {
        InitRenderCache( scene );
        RenderForSelection( scene );
        return;
      }

      switch( rm )
      {
        case RenderPass.CloseSystem:
          InitRenderCache( scene );
          BuildAutoPalette();

          // Any alpha other than exactly 1 defers the fill to the alpha pass. The alpha pass then
          // relies on the m_fPaletteAlpha and m_Palette values cached during this pass.
          if( m_fPaletteAlpha == 1f )
          {
            m_RenderOrder = RenderOrder.FrontRight2BackLeft;
            RenderPolygons( scene );
          }
          else
          {
            scene.AlphaPassIsRequested = true;
          }
          break;

        case RenderPass.WithoutQueryCode:
          m_RenderOrder = RenderOrder.BackLeft2FrontRight;
          RenderLines( scene );
          break;

        case RenderPass.Alpha:
          if( m_fPaletteAlpha != 1f )
          {
            m_RenderOrder = RenderOrder.BackLeft2FrontRight;
            RenderPolygons( scene );
          }
          break;
      }
    }

    /// <summary>
    /// Selection drawing turns off polygon offset and restores the earlier two-sided state, which
    /// EnableTwoSidedRenderingNF returned.
    /// </summary>
    private void RenderForSelection( SceneGL scene )
    {
      if( HasNoSegments() )
        return;

      bool bTwoSided = scene.EnableTwoSidedRenderingNF();

      // render for selection
      scene.DisablePolygonOffsetNF();
      RenderSelectionPolygons( scene );
      scene.EnablePolygonOffsetNF();

      scene.DisableTwoSidedRenderingNF( bTwoSided );
    }

    private void RenderLines( SceneGL scene )
    {
      if( HasNoSegments() || !m_FrameLine.CanRender() )
        return;

      scene.ActivateLineProperties( m_FrameLine );

      // Every frame style other than None and Dots falls through to the mesh/contour drawing.
      switch( m_FrameStyle )
      {
        case SurfaceFrameStyle.None:
          break;

        case SurfaceFrameStyle.Dots:
          RenderFrameDots( scene );
          break;

        default:
          RenderFrameMeshContour( scene );
          break;
      }
    }

    private void RenderPolygons( SceneGL scene )
    {
      if( m_FillStyle == SurfaceFillStyle.None || HasNoSegments() )
        return;

      //start using polygon interior properties
      scene.ActivateFillEffect( m_FillEffect );

      // Texture coordinates are generated by the subclass only when the fill effect has actually
      // bound a texture.
      if( scene.CurrentTexture != null )
        SetTexturePlane( scene );

      // Zone filling sends a color for each vertex, so color material is enabled to let those
      // colors drive the material.
      if( m_FillStyle == SurfaceFillStyle.Zone )
      {
        scene.EnableColorMaterialNF();
      }

      bool bTwoSided = scene.EnableTwoSidedRenderingNF();

      // With a visible frame, the fill is pushed back by half the frame line width so the lines
      // drawn later over the surface are not hidden by it. With no frame, offset is switched off
      // for the fill and switched back on afterwards.
      bool bDisableOffset = ( m_FrameStyle == SurfaceFrameStyle.None || !m_FrameLine.CanRender() );

      if( bDisableOffset )
      {
        scene.DisablePolygonOffsetNF();
      }
      else
      {
        scene.PolygonOffsetNF( m_FrameLine.Width * 0.5f, 1f );
      }

      switch( m_FillStyle )
      {
        case SurfaceFillStyle.Zone:
          RenderZoneFilling();
          break;

        case SurfaceFillStyle.Uniform:
          RenderUniformFilling();
          break;
      }

      if( bDisableOffset )
      {
        scene.EnablePolygonOffsetNF();
      }

      scene.DisableColorMaterialNF();
      scene.DisableTwoSidedRenderingNF( bTwoSided );
    }

    /// <summary>
    /// Surfaces draw only through the OpenGL scene, so the GDI+ device reports that this series
    /// cannot render.
    /// </summary>
    internal override bool CanRender()
    {
      if( m_ChartControl.m_Settings.RenderDevice == RenderDevice.GDIPlus )
        return false;

      return base.CanRender();
    }

    /// <summary>
    /// Caches the per-render state: the active palette and the fill alpha. Example: a diffuse alpha
    /// of 128 gives 128 / 255 ≈ 0.502, which sends the fill to the alpha pass. The flat elevation
    /// is computed only in flat mode.
    /// </summary>
    internal virtual void InitRenderCache( SceneGL scene )
    {
      m_Palette = m_bAutomaticPalette ? m_AutoPalette : m_CustomPalette;
      m_fPaletteAlpha = m_FillEffect.Diffuse.A / 255f;

      m_ZoneTriangle.m_Palette = m_Palette;
      m_ZoneTriangle.m_fAlpha = m_fPaletteAlpha;

      if( m_bDrawFlat )
        CalcFlatElevation();
    }

    /// <summary>
    /// Subclasses supply the grid-specific geometry. The zone and frame routines are expected to
    /// call the triangle and line helpers below for each primitive.
    /// </summary>
    internal abstract bool HasNoSegments();
    internal abstract void RenderZoneFilling();
    internal abstract void RenderUniformFilling();
    internal abstract void RenderFrameDots( SceneGL scene );
    internal abstract void RenderFrameMeshContour( SceneGL scene );
    internal abstract void RenderSelectionPolygons( SceneGL scene );
    internal abstract void SetTexturePlane( SceneGL scene );
    internal abstract int GetCellCountX();

    #endregion  //Rendering

    /// <summary>
    /// The series adds a single legend entry that uses its own frame line and fill effect.
    /// </summary>
    internal override void PopulateLegendSeries()
    {
      LegendDataItem item =
              new LegendDataItem(
                 this.m_sName,
                 GetLegendMarkShape(),
                 this.m_FrameLine,
                 this.m_FillEffect );

      m_Chart.m_Legend.Data.Items.AddEx( item );
    }

    /// <summary>
    /// The palette adds legend entries with a 1-pixel black outline. Smooth mode adds one entry per
    /// palette value and fills the &lt;zone_value&gt; tag. Otherwise it adds one entry per zone
    /// between consecutive values. m_Palette must already be set by InitRenderCache.
    /// </summary>
    internal override void PopulateLegendSeriesCustom()
    {
      LegendMarkShape oLegendShape = GetLegendMarkShape();

      TypedArrayList arrLegend = m_Chart.m_Legend.Data.Items;

      LineProperties oMarkLine = new LineProperties( 1, Color.Black );

      LegendDataItem item;

      if( m_bSmoothPalette )
      {
        // Create the legend items
        for( int i = 0; i < m_Palette.Count; i++ )
        {
          // Create the legend item
          item = new LegendDataItem( oLegendShape );

          // Assign the line
          item.m_MarkLineProps = oMarkLine;

          // Now get the palette color
          item.m_MarkFillEffect.SetSolidColor( m_Palette.ColorByIndex( i ) );

          // Grab a copy of the format
          string sLegendText = m_Legend.m_sFormat;

          // Now assign the legend text 
          double dValue = m_Palette.ValueByIndex( i );

          ReplaceFormatCommandValue( "<zone_value>", dValue, m_ValueFormat, ref sLegendText );

          item.Text = sLegendText;

          // Add the item
          arrLegend.Add( item );
        }
      }
      else
      {
        // Create the legend items
        for( int i = 0, nCount = m_Palette.Count - 1; i < nCount; i++ )
        {
          // Assigned the fixed palette values
          double dValueBegin = m_Palette.ValueByIndex( i );
          double dValueEnd = m_Palette.ValueByIndex( i + 1 );

          // Grab a copy of the format
          string sLegendText = m_Legend.m_sFormat;

          // Put in the values
          ReplaceFormatCommandValue( "<zone_begin>", dValueBegin, m_ValueFormat, ref sLegendText );
          ReplaceFormatCommandValue( "<zone_end>", dValueEnd, m_ValueFormat, ref sLegendText );

          // Create the legend item
          item = new LegendDataItem( oLegendShape );

          item.Text = sLegendText;

          // Assign the line
          item.m_MarkLineProps = oMarkLine;

          // Now get the palette color
          item.m_MarkFillEffect.SetSolidColor( m_Palette.ColorByIndex( i ) );

          // Add the item
          arrLegend.Add( item );
        }
      }
    }

    #region Triangle zone coloring methods
    /// <summary>
    /// Draws one mesh segment. Without a palette frame, both end vertices go straight out in the
    /// current color. With a palette frame, the segment is clipped once per zone between isolines i
    /// and i + 1.
    /// </summary>
    internal void RenderMeshLine( SurfacePoint p1, SurfacePoint p2 )
    {
      if( m_bPaletteFrame == false )
      {
        GLSurfacePolygon.Vertex( ref p1.m_vec );
        GLSurfacePolygon.Vertex( ref p2.m_vec );
      }
      else
      {
        int nCurZoneCount = m_Palette.Count - 1;

        if( m_bSmoothPalette )
        {
          for( int i = 0; i < nCurZoneCount; i++ )
          {
            m_ZoneTriangle.SetIsolines( i, i + 1 );
            m_ZoneTriangle.RenderSplitLineSmooth( p1, p2 );
          }
        }
        else
        {
          for( int i = 0; i < nCurZoneCount; i++ )
          {
            // Exact mode colors each clipped piece with its zone's lower entry color. Smooth mode
            // leaves coloring to the zone helper.
            GLSurfacePolygon.Color( m_Palette.ColorByIndex( i ) );

            m_ZoneTriangle.SetIsolines( i, i + 1 );
            m_ZoneTriangle.RenderSplitLineExact( p1, p2 );
          }
        }
      }
    }

    /// <summary>
    /// Fills the current zone triangle one zone at a time after RenderNormal. A palette with fewer
    /// than two entries gives a zone count of zero or less, so only the normal is emitted.
    /// </summary>
    internal void RenderZoneFilledTriangle()
    {
      int nCurZoneCount = m_Palette.Count - 1;

      m_ZoneTriangle.RenderNormal();

      if( m_bSmoothPalette )
      {
        for( int i = 0; i < nCurZoneCount; i++ )
        {
          m_ZoneTriangle.SetIsolines( i, i + 1 );
          m_ZoneTriangle.RenderSmoothColorPolygon();
        }
      }
      else
      {
        for( int i = 0; i < nCurZoneCount; i++ )
        {
          m_ZoneTriangle.SetIsolines( i, i + 1 );
          m_ZoneTriangle.RenderSingleColorPolygon();
        }
      }
    }

    /// <summary>
    /// Draws one isoline per palette entry, so there is one more isoline than there are zones. With
    /// a palette frame, each isoline takes its entry's color; otherwise all isolines use the
    /// current color.
    /// </summary>
    internal void RenderZoneFramedTriangle()
    {
      if( m_bPaletteFrame )
      {
        for( int i = 0; i < m_Palette.Count; i++ )
        {
          GLSurfacePolygon.Color( m_Palette.ColorByIndex( i ) );

          m_ZoneTriangle.RenderIsoline( i );
        }
      }
      else
      {
        for( int i = 0; i < m_Palette.Count; i++ )
          m_ZoneTriangle.RenderIsoline( i );
      }
    }
    #endregion  //Triangle zone coloring methods

  }
}

/*
 * Holds a chart control's rendering options and copies each one onto the control's scene device
 * (m_ChartControlScene) once a control is bound. Most setters store the value in a field and, if
 * m_Control is set, push it straight to the scene. RenderDevice, RenderSurface and
 * TransparentBackground instead go through ChangeRenderSurface, which can rebuild and reinitialize
 * the device before copying every setting back onto it. UpdateBackpointers binds the object by
 * finding the control through the parent. GetObjectData and the serialization constructor use the
 * same short keys, and the control and parent references are skipped, so both are null after
 * deserialization until UpdateBackpointers runs again.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Xceed.Chart.GraphicsCore;
using System.Runtime.InteropServices;
using Xceed.Chart.Utilities;





namespace Xceed.Chart.Core
{
  // ***********************************************************************
  [ClassInterface( ClassInterfaceType.AutoDual )]
  [EditorAttribute( typeof( Xceed.Chart.Utilities.ObjectEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
  [Serializable]
  public class Settings : System.Runtime.Serialization.ISerializable, ICloneable, IRebindable
  {
    protected bool   m_bCacheSelectionRendering;
    protected bool   m_bDoublePassBlending;
    protected bool   m_bEnableAntialiasing;
    protected bool   m_bEnableJittering;
    protected bool   m_bRenderLargeBitmapsOnPortions;
    protected bool   m_bTransparentBackground;
    /// <summary>
    /// Null until UpdateBackpointers sets it. SyncDeviceWithSettings, DestinationFactor and
    /// SourceFactor use it without a null check, so they need a bound control.
    /// </summary>
    [NonSerialized]
    protected ChartControlBase    m_Control;
    protected float  m_fJitteringDeviation;
    protected float  m_fScale2DObjects;
    /// <summary>
    /// The JitteringSteps setter keeps this between 1 and 16, but the serialization constructor
    /// assigns it directly without that clamp.
    /// </summary>
    protected int    m_nJitteringSteps;
    protected RenderDevice        m_nRenderDevice;
    protected TargetRenderSurface m_nRenderSurface;
    [NonSerialized]
    protected IRebindableParent   m_Parent;

    // ***********************************************************************
        [EditorBrowsable( EditorBrowsableState.Never )]
    public Settings()
    {
      // Device and surface are only set here, because SetDefaultValues does not touch them or
      // TransparentBackground. Clear therefore keeps those three values as they are.
      m_nRenderDevice   = RenderDevice.GDIPlus;
      m_nRenderSurface  = TargetRenderSurface.DoubleBufferSurface;
      this.SetDefaultValues();
    }


    // ***********************************************************************
    public Settings( SerializationInfo info, StreamingContext context )
    {
      // Values are looked up by key name, so read order does not matter, but each key must match
      // GetObjectData. A missing key makes SerializationInfo throw.
      m_nRenderSurface = (TargetRenderSurface)info.GetValue( "rsf", typeof( TargetRenderSurface ) );
      m_nRenderDevice = (RenderDevice)info.GetValue( "rdv", typeof( RenderDevice ) );
      m_bDoublePassBlending = info.GetBoolean( "dpb" );
      m_fScale2DObjects = info.GetSingle( "s2o" );
      m_bEnableJittering = info.GetBoolean( "ejt" );
      m_nJitteringSteps = info.GetInt32( "jts" );
      m_fJitteringDeviation = info.GetSingle( "jtd" );
      m_bEnableAntialiasing = info.GetBoolean( "eaa" );
      m_bCacheSelectionRendering = info.GetBoolean( "csr" );
      m_bRenderLargeBitmapsOnPortions = info.GetBoolean( "lbp" );
      m_bTransparentBackground = info.GetBoolean( "tbg" );
    }

    // ***********************************************************************
    internal void ChangeRenderSurface( bool bChangeDevice )
    {
      // With no bound control, only the field has changed and nothing is rebuilt or repainted.
      if( m_Control != null )
      {
        // Only a device change recreates the device; backpointers are then refreshed against the
        // control.
        if( bChangeDevice )
        {
          m_Control.RecreateDevice();
          m_Control.UpdateBackpointers( m_Control );
        }

        // InitDevice runs only when the outer control is a Windows Forms Control.
        if( m_Control.m_OuterControl is Control )
          m_Control.InitDevice( (Control)m_Control.m_OuterControl );

        // After any rebuild or reinitialization, all stored values are pushed onto the scene, and
        // then the control repaints.
        m_Control.Settings.SyncDeviceWithSettings();
        m_Control.Refresh();
      }
    }


    // ***********************************************************************
    internal void Clear()
    {
      // SyncDeviceWithSettings needs m_Control, so Clear must only be called on a bound object.
      this.SetDefaultValues();
      this.SyncDeviceWithSettings();
    }

    // ***********************************************************************
        [EditorBrowsable( EditorBrowsableState.Never )]
        public virtual void ClearBackpointers()
    {
      // The parent link is dropped here, and the replicator handles the rest of the object graph.
      m_Parent = null;

      ReflectorReplicator replicator = new ReflectorReplicator();
      replicator.ClearBackpointers( this );
    }

    // ***********************************************************************
    public object Clone()
    {
      // Cloning is done entirely by ReflectorReplicator.Replicate on this object.
      ReflectorReplicator replicator = new ReflectorReplicator();
      return replicator.Replicate( this );
    }

    // ***********************************************************************
        [EditorBrowsable( EditorBrowsableState.Never )]
        public virtual void CreateNonSerializedObjects()
    {
      ReflectorReplicator replicator = new ReflectorReplicator();
      replicator.CreateNonSerializedObjects( this );
    }

    // ***********************************************************************
    public void GetObjectData( SerializationInfo info, StreamingContext context )
    {
      // These keys must match the ones read by the serialization constructor, so a new field needs
      // an entry in both places.
      info.AddValue( "rsf", m_nRenderSurface );
      info.AddValue( "rdv", m_nRenderDevice );
      info.AddValue( "dpb", m_bDoublePassBlending );
      info.AddValue( "s2o", m_fScale2DObjects );
      info.AddValue( "ejt", m_bEnableJittering );
      info.AddValue( "jts", m_nJitteringSteps );
      info.AddValue( "jtd", m_fJitteringDeviation );
      info.AddValue( "eaa", m_bEnableAntialiasing );
      info.AddValue( "csr", m_bCacheSelectionRendering );
      info.AddValue( "lbp", m_bRenderLargeBitmapsOnPortions );
      info.AddValue( "tbg", m_bTransparentBackground );
    }

    // ***********************************************************************
        [EditorBrowsable( EditorBrowsableState.Never )]
        public virtual IRebindableParent GetParent()
    {
      return m_Parent;
    }

    // ***********************************************************************
        internal void SetDefaultValues()
    {
      // The default of 2 jitter steps is inside the 1 to 16 range that the JitteringSteps setter
      // enforces.
      m_bDoublePassBlending       = false;
      m_fScale2DObjects           = 1.0f;
      m_bEnableJittering          = false;
      m_nJitteringSteps           = 2;
      m_fJitteringDeviation       = 1.0f;
      m_bEnableAntialiasing       = true;
      m_bCacheSelectionRendering  = true;
      m_bRenderLargeBitmapsOnPortions = true;
    }

    // ***********************************************************************
        [EditorBrowsable( EditorBrowsableState.Never )]
        public virtual void SetParent( IRebindableParent parent )
    {
      m_Parent = parent;
    }

    // ***********************************************************************
    internal void SyncDeviceWithSettings()
    {
      // The device is read from the bound control with no null check. ChangeRenderSurface guards
      // against an unbound control before calling this, but Clear does not.
      GraphicsDeviceBase device = m_Control.m_ChartControlScene;

      // DoublePassBlending, RenderDevice and RenderSurface are not copied here; the device and
      // surface are applied by ChangeRenderSurface instead.
      device.Scale2DObjects               = m_fScale2DObjects;
      device.EnableJittering              = m_bEnableJittering;
      device.JitteringDeviation           = m_fJitteringDeviation;
      device.JitteringSteps               = m_nJitteringSteps;
      device.EnableAntialiasing           = m_bEnableAntialiasing;
      device.CacheSelectionRendering      = m_bCacheSelectionRendering;
      device.RenderLargeBitmapsOnPortions = m_bRenderLargeBitmapsOnPortions;
      device.TransparentBackground        = m_bTransparentBackground;
    }

    // ***********************************************************************
        [EditorBrowsable( EditorBrowsableState.Never )]
        public virtual void UpdateBackpointers( IRebindableParent parent )
    {
      // The parent is stored first because the control is found by converting that parent to
      // ChartControlBase.
      m_Parent = parent;
      m_Control = (ChartControlBase)m_Parent.ConvertTo( typeof( ChartControlBase ) );

      // Binding does not call SyncDeviceWithSettings, so values set while unbound reach the scene
      // only on a later sync or a later setter call.
      ReflectorReplicator replicator = new ReflectorReplicator();
      replicator.UpdateBackpointers( this, parent );
    }

    // ***********************************************************************
    #region Public properties
    [DefaultValue( true )]
    [Category( "General" )]
    [Description("Whether or not to cache the internal image map created by the control.")]
    public bool CacheSelectionRendering
    {
      get { return m_bCacheSelectionRendering; }
      set
      {
        // The field is always updated, and the scene is updated only when bound; the other plain
        // setters follow the same pattern.
        m_bCacheSelectionRendering = value;
        if( m_Control != null )
          m_Control.m_ChartControlScene.CacheSelectionRendering = value;
      }
    }

    // ***********************************************************************
    public int DestinationFactor
    {
      // Write-only and passed straight to the scene without a stored copy, so GetObjectData does
      // not save it and SyncDeviceWithSettings does not restore it.
      set { m_Control.m_ChartControlScene.m_nDestinationFactor = value; }
    }


    [DefaultValue( false )]
    [Description("Whether or not to render antialiased lines in transparent polygons in a single pass.")]
    [Category( "General" )]
    public bool DoublePassBlending
    {
      get { return m_bDoublePassBlending; }
      // Only stored here and saved by GetObjectData; nothing in this class passes it to the scene
      // device.
      set { m_bDoublePassBlending = value; }
    }

    [DefaultValue( true )]
    [Description("Enables the antialising feature of the control.")]
    [Category( "General" )]
    public bool EnableAntialiasing
    {
      get { return m_bEnableAntialiasing; }
      set
      {
        m_bEnableAntialiasing = value;
        if( m_Control != null )
          m_Control.m_ChartControlScene.EnableAntialiasing = value;
      }
    }

    [DefaultValue( false )]
    [Description("Enable the jittering (full scene antialiasing) feature of the control.")]
    [Category( "General" )]
    public bool EnableJittering
    {
      get { return m_bEnableJittering; }
      set
      {
        m_bEnableJittering = value;
        if( m_Control != null )
          m_Control.m_ChartControlScene.EnableJittering = value;
      }
    }

    [DefaultValue( 1.0f )]
    [Category( "General" )]
    [Description("The maximum deviation of the jittering samples from the original image in pixels. ")]
    public float JitteringDeviation
    {
      get { return m_fJitteringDeviation; }
      set
      {
        m_fJitteringDeviation = value;
        if( m_Control != null )
          m_Control.m_ChartControlScene.JitteringDeviation = value;
      }
    }

    [Description("The number of image samples rendered by the control to produce a jittered image.")]
    [DefaultValue( 2 )]
    [Category( "General" )]
    public int JitteringSteps
    {
      get { return m_nJitteringSteps; }
      set
      {
        // The value is clamped before it reaches the scene: 0 becomes 1, 20 becomes 16 and 8 stays
        // 8.
        m_nJitteringSteps = value;

        if( m_nJitteringSteps < 1 )
          m_nJitteringSteps = 1;

        if( m_nJitteringSteps > 16 )
          m_nJitteringSteps = 16;

        if( m_Control != null )
          m_Control.m_ChartControlScene.JitteringSteps = m_nJitteringSteps;
      }
    }

    [DefaultValue( RenderDevice.GDIPlus )]
    [Description("Controls the device used for rendering (GDI+ / OpenGL).")]
    [Category( "General" )]
    public RenderDevice RenderDevice
    {
      get { return m_nRenderDevice; }
      set
      {
        // Only an actual change triggers ChangeRenderSurface(true), which recreates the device;
        // assigning the current value does nothing.
        if( m_nRenderDevice != value )
        {
          m_nRenderDevice = value;
          ChangeRenderSurface( true );
        }
      }
    }

    [DefaultValue( true )]
    [Description( "Instructs the control to render large bitmaps on smaller chunks in order to minimize the memory footprint of the control.")]
    [Category("General")]
    public bool RenderLargeBitmapsOnPortions
    {
      get { return m_bRenderLargeBitmapsOnPortions; }
      set
      {
        m_bRenderLargeBitmapsOnPortions = value;
        if( m_Control != null )
          m_Control.m_ChartControlScene.RenderLargeBitmapsOnPortions = value;
      }
    }

    [DefaultValue( TargetRenderSurface.DoubleBufferSurface )]
    [Category( "General" )]
    [Description("Whether or not to render the chart to a bitmap or use a double buffer window.")]
    public TargetRenderSurface RenderSurface
    {
      get { return m_nRenderSurface; }
      set
      {
        // A surface change reinitializes and resyncs the existing device without recreating it.
        if( m_nRenderSurface != value )
        {
          m_nRenderSurface = value;
          ChangeRenderSurface( false );
        }
      }
    }

    [Description("An additional scale to the 2D objects of the chart.")]
    [DefaultValue( 1.0f )]
    [Category( "General" )]
    public float Scale2DObjects
    {
      get { return m_fScale2DObjects; }
      set
      {
        m_fScale2DObjects = value;
        if( m_Control != null )
          m_Control.m_ChartControlScene.Scale2DObjects = value;
      }
    }

    // ***********************************************************************
    public int SourceFactor
    {
      // Like DestinationFactor, this is written straight to the scene, is not kept in this object
      // and needs a bound control.
      set { m_Control.m_ChartControlScene.m_nSourceFactor = value; }
    }

    [Category( "General" )]
    [Description("Controls the opacity of the background.")]
    public bool TransparentBackground
    {
      get { return m_bTransparentBackground; }
      set
      {
        // Changing the background opacity reinitializes the surface through
        // ChangeRenderSurface(false), whose final sync copies the new flag to the scene.
        if( m_bTransparentBackground != value )
        {
          m_bTransparentBackground = value;
          this.ChangeRenderSurface( false );
        }
      }
    }
    #endregion
  }
}

/*
 * Defines the shared base for chart walls: their border, fill, shadow, interactivity, width and
 * visibility, plus the links back to the owning chart and wall collection. Those links are not
 * serialized. UpdateBackpointers rebuilds them by walking the parent chain through ConvertTo.
 * Clone and the event and object description methods depend on those links being in place.
 * Subclasses override the empty prepare and render hooks and call the protected texture-face
 * helpers to lay textures across a wall's plane.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using Xceed.Chart;

using Xceed.Chart.GraphicsCore;
using Xceed.Chart.Graphics2D;

using Xceed.Chart.Standard;
using Xceed.Chart.Utilities;

using Xceed.Chart.Core;

namespace Xceed.Chart.Core
{
	/// <summary>
	/// Internal Class
	/// </summary>
	[Serializable]
	[ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	public abstract class ChartWall :
		ICloneable,
		IRebindable,
		IRebindableParent,
		IInteractivityCallback
	{
		#region constructor
		/// <summary>
		/// Field initializers run before this body, so m_FillEffect and m_Border already exist when
		/// their colours are set here; the wall starts visible with a width of 3.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public ChartWall()
		{
			m_FillEffect.Specular = System.Drawing.Color.Black;
			m_Border.Color = System.Drawing.Color.DarkGray;
			m_fWidth = 3;
			m_bVisible = true;

			CreateNonSerializedObjects();
		}
		#endregion
		
		#region properties
		/// <summary>
		/// Gives access to the LineProperties object controlling the line 
		/// properties applied on the chart wall border
		/// </summary>
		[ Category( "Appearance" ) ]
		[ Description( "Gives access to the LineProperties object controlling the line properties applied on the chart wall border" ) ]
		public LineProperties Border
		{
			set{ m_Border = value; }
			get{ return m_Border; }
		}

		/// <summary>
		/// Specifies the width of the chart wall
		/// </summary>
		[ DefaultValue( 3.0f ) ]
		[ Category( "General" ) ]
		[ Description( "Specifies the width of the chart wall" ) ]
		public float Width
		{
			// Negative widths are clamped to zero rather than rejected, so setting -2 stores 0.
			set{ if( value < 0 ) m_fWidth = 0; else m_fWidth = value; }
			get{ return m_fWidth; }
		}

		/// <summary>
		/// Controls the visibility of the chat wall
		/// </summary>
		[ Category( "General" ) ]
		[ Description( "Controls the visibility of the chat wall" ) ]
		public bool Visible
		{
			set{ m_bVisible = value; }
			get{ return m_bVisible; }
		}
		/// <summary>
		/// Gives access to the FillEffect object controlling the fill effect applied on the
		/// chart wall
		/// </summary>
		[ Category( "Appearance" ) ]
		[ Description( "Gives access to the FillEffect object controlling the fill effect applied on the chart wall" ) ]
		public FillEffect FillEffect
		{
			set{ m_FillEffect = value; }
			get{ return m_FillEffect; }
		}
		/// <summary>
		/// Gives access to the Interactivity object controlling the interactivity features of the chart wall
		/// </summary>
		[ Category( "General" ) ]
		[ Description( "Gives access to the Interactivity object controlling the interactivity features of the chart wall" ) ]
		public Interactivity Interactivity
		{
			set{ m_Interactivity = value; }
			get{ return m_Interactivity; }
		}
		/// <summary>
		/// Controls the shadow of the wall.
		/// </summary>
		[ Category( "Appearance" ) ]
		[ Description( "Controls the shadow of the wall." ) ]
		public Shadow Shadow
		{
			set{ m_Shadow = value; }
			get{ return m_Shadow; }
		}
		#endregion

		#region members
		internal bool										m_bVisible;
		[ NonSerialized ]
		internal Chart										m_Chart;
		[ NonSerialized ]
		internal ChartWallCollection						m_ChartWallCollection;
		internal LineProperties								m_Border = new LineProperties();
		internal FillEffect									m_FillEffect = new FillEffect();
		internal Interactivity								m_Interactivity = new Interactivity();
		internal Shadow										m_Shadow = new Shadow();
		internal float										m_fWidth;
		[ NonSerialized ]
		protected IRebindableParent							m_Parent;
		internal ChartWallType								m_Type;
		
		/// <summary>
		/// These polygon offset factor and unit pairs are protected constants for subclasses:
		/// stripes have two pairs (0.7/1.5 and 0.5/1.0) and walls have one (1.0/2.0).
		/// </summary>
		[ NonSerialized ]
		protected const float								fStripesPOFactor1 = 0.7f;	//Polygon Offset
		[ NonSerialized ]
		protected const float								fStripesPOFactor2 = 0.5f;	//Polygon Offset
		[ NonSerialized ]
		protected const float								fStripesPOUnits1 = 1.5f;	//Polygon Offset
		[ NonSerialized ]
		protected const float								fStripesPOUnits2 = 1.0f;	//Polygon Offset
		[ NonSerialized ]
		protected const float								fWallsPOFactor = 1.0f;		//Polygon Offset
		[ NonSerialized ]
		protected const float								fWallsPOUnits = 2.0f;		//Polygon Offset
		#endregion

		#region methods

		#region CanConvertTo
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public virtual bool CanConvertTo(System.Type parentType)
		{
			// The check is recursive: a wall whose parent is a collection owned by a chart can
			// convert to Chart because the collection forwards the question up to its own parent.
			return parentType.IsInstanceOfType(this) || ( m_Parent != null && m_Parent.CanConvertTo(parentType));
		}
		#endregion

		#region ClearBackpointers
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public void ClearBackpointers()
		{
			// Own links are cleared first; the remaining members' back-references are handed to
			// ReflectorReplicator.
			m_Parent = null;
			
			m_Chart = null;
			m_ChartWallCollection = null;

			ReflectorReplicator rrep = new ReflectorReplicator();
			rrep.ClearBackpointers(this);
		}
		#endregion

		
		#region Clone
		public object Clone()
		{
			ReflectorReplicator rrep = new ReflectorReplicator();
			// UpdateBackpointers calls m_Parent.ConvertTo, so the wall being cloned must have a
			// parent set or this step throws.
			ChartWall ret = (ChartWall) rrep.Replicate(this);

			ret.UpdateBackpointers(m_Parent);

			return ret;
		}
		#endregion

		#region ConvertTo
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public virtual object ConvertTo(Type parentType)
		{
			// The wall itself wins; otherwise the request walks up the parent chain, and null
			// comes back if no ancestor matches.
			if(parentType.IsInstanceOfType(this)) return this;
			if(m_Parent != null && m_Parent.CanConvertTo(parentType)) return m_Parent.ConvertTo(parentType);
			return null;
		}
		#endregion

		#region CreateNonSerializedObjects
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public void CreateNonSerializedObjects()
		{
			ReflectorReplicator rrep = new ReflectorReplicator();
			rrep.CreateNonSerializedObjects(this);
		}
		#endregion

		#region GetChartElement
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public ChartElement GetChartElement()
		{
			return ChartElement.ChartWall;
		}
		#endregion

		#region GetEventDescription
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public string GetEventDescription(int nID)
		{
			System.Text.StringBuilder str = new System.Text.StringBuilder();
	
			str.Append("<Wall> ");

			//for documentation of format please see ChartEvent.cs
			str.Append("<parameter value = \"");
			// The first parameter is the owning chart's position in its chart collection; m_Chart
			// must have been bound by UpdateBackpointers or this dereference fails.
			str.Append(String.Format("{0:}\"",m_Chart.m_ChartCollection.IndexOf(m_Chart)));

			str.Append("/> ");

			str.Append("<parameter value = \"");
			// LastIndexOf means that if the same wall appears twice in the collection, the later
			// position is reported.
			str.Append(String.Format("{0:}\"",m_ChartWallCollection.LastIndexOf(this)));
			str.Append("/> ");

			str.Append(" </Wall>");
			return str.ToString();
		}

		/// <summary>
		/// Maps the wall type to its display name; any value not listed falls through to an empty
		/// string.
		/// </summary>
		internal string GetName()
		{
			switch(m_Type)
			{
			case ChartWallType.Left:
				return "Left";
			case ChartWallType.Back:
				return "Back";
			case ChartWallType.Right:
				return "Right";
			case ChartWallType.Front:
				return "Front";
			case ChartWallType.Floor:
				return "Floor";
			case ChartWallType.Radar:
				return "Radar";
			case ChartWallType.Polar:
				return "Polar";
			}
			return "";
		}
		#endregion

		#region GetObjectDescription
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public void GetObjectDescription(int nID, ref ObjectDescription objectDescription)
		{
			objectDescription.m_Object = this;
			objectDescription.m_nChartElement = ChartElement.ChartWall;

			//for documentation of format please see ChartEvent.cs and ObjectDescription.cs
			objectDescription.m_arrIndices = new int[2];
			objectDescription.m_arrIndices[0] = m_Chart.m_ChartCollection.IndexOf(m_Chart);
			objectDescription.m_arrIndices[1] = m_ChartWallCollection.LastIndexOf(this);
		}
		#endregion

		#region GetParent
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public virtual IRebindableParent GetParent()
		{
			return m_Parent;
		}
		#endregion

		#region GetVisibleWidth
		internal float GetVisibleWidth()
		{
			// A hidden wall takes no space: with Width 3 and Visible false this returns 0, not 3.
			if (!m_bVisible)
				return 0; 
			else
				return m_fWidth;
		}
		#endregion


		#region PrepareForRender
		/// <summary>
		/// The base implementation does nothing; subclasses override this and the two render hooks
		/// below to draw their particular wall.
		/// </summary>
		internal virtual void PrepareForRender()
		{
		}
		#endregion

		#region RenderLines
		
		internal virtual void RenderLines(SceneGL scene, ref WallsRenderInfo w)
		{
		}
		#endregion
				
		#region RenderPolygons
		internal virtual void RenderPolygons(SceneGL scene, RenderPass rm)
		{
		}
		#endregion
		
		#region SetFrontBackTextureFace
		protected void SetFrontBackTextureFace(SceneGL scene)
		{
			// Each texture helper does nothing when no texture is current; otherwise it passes a
			// reference point and two end points that set the two texture axes.
			if ( scene.CurrentTexture != null )
			{
				// Front and back faces lie in the z = 0 plane, with one axis running up Y from the
				// outer begin to m_fEndY and the other running along X from outer begin to outer
				// end.
				Vector refP = new Vector( m_Chart.m_fOuterBeginX , m_Chart.m_fOuterBeginY, 0 );
				Vector Tplane0EndP = new Vector( m_Chart.m_fOuterBeginX , m_Chart.m_fEndY, 0 );
				Vector Tplane1EndP = new Vector( m_Chart.m_fOuterEndX, m_Chart.m_fOuterBeginY, 0 );

				scene.CurrentTexture.SetTextureGenerationPlanes( ref refP, ref Tplane0EndP, ref Tplane1EndP );
			}
		}
		#endregion

		#region SetLeftRightTextureFace
		protected void SetLeftRightTextureFace(SceneGL scene)
		{
			if ( scene.CurrentTexture != null )
			{
				// Left and right faces lie in the x = 0 plane, with texture axes along Y and Z.
				Vector refP = new Vector( 0, m_Chart.m_fOuterBeginY, m_Chart.m_fOuterBeginZ );
				Vector Tplane0EndP = new Vector( 0, m_Chart.m_fEndY , m_Chart.m_fOuterBeginZ );
				Vector Tplane1EndP = new Vector( 0, m_Chart.m_fOuterBeginY, m_Chart.m_fOuterEndZ );

				scene.CurrentTexture.SetTextureGenerationPlanes( ref refP, ref Tplane0EndP, ref Tplane1EndP );
			}
		}
		#endregion

		#region SetParent
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public virtual void SetParent(IRebindableParent parent)
		{
			m_Parent = parent;
		}
		#endregion

		#region SetTopBottomTextureFace
		protected void SetTopBottomTextureFace(SceneGL scene)
		{
			if ( scene.CurrentTexture != null )
			{
				// Top and bottom faces lie in the y = 0 plane: the first axis runs along Z and the
				// second along X.
				Vector refP = new Vector( m_Chart.m_fOuterBeginX, 0, m_Chart.m_fOuterBeginZ );
				Vector Tplane0EndP = new Vector( m_Chart.m_fOuterBeginX, 0, m_Chart.m_fOuterEndZ );
				Vector Tplane1EndP = new Vector( m_Chart.m_fOuterEndX, 0, m_Chart.m_fOuterBeginZ );

				scene.CurrentTexture.SetTextureGenerationPlanes( ref refP, ref Tplane0EndP, ref Tplane1EndP );
			}
		}
		#endregion

		#region UpdateBackpointers
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public void UpdateBackpointers(IRebindableParent parent)
		{
			m_Parent = parent;
			// ConvertTo returns null when no ancestor is of the requested type, and the cast keeps
			// that null, so m_Chart or m_ChartWallCollection may end up null.
			m_Chart = (Chart) m_Parent.ConvertTo(typeof(Chart));
			m_ChartWallCollection = (ChartWallCollection) m_Parent.ConvertTo(typeof(ChartWallCollection));

			ReflectorReplicator rrep = new ReflectorReplicator();
			// Once the wall's own links are set, ReflectorReplicator is passed the wall as both
			// the object and the parent for its members' back-references.
			rrep.UpdateBackpointers(this, this);
		}
		#endregion
		#endregion
	}
}

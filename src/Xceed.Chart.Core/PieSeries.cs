namespace Xceed.Chart.Core
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Design;
	using System.Runtime.InteropServices;
                    
	using Xceed.Chart.Utilities;
	using Xceed.Chart.Standard;
	using Xceed.Chart.GraphicsCore;
	using Xceed.Chart.GraphicsGL;
	using Xceed.Chart.Graphics2D;
	using Xceed.Chart.Graphics2D.Shapes;

	/// <summary>
	/// Pie Series
	/// </summary>
	/// <remarks>
	/// Pie Series are Series used to draw multiple pies (2D and 3D).
	/// Pies are not drawn relative to the Axes, they aresimply drawn all at the center of the Chart.
	/// You specify the size of the pies and their shape and look in the Layout.
	/// The appearance of the Pies (Color an<a href="LineProperties.htm">LineProperties</a>) in the Series
	/// </remarks>
	/// <hideOjects value="public,internal"> 
	/// <object name="m_dMaxXDetachment"> 
	/// <to type="public" name="MaxXDetachment"/> 
	/// </object> 
	/// <object name="m_fDepth"> 
	/// <to type="public" name="Depth"/> 
	/// </object> 
	/// <object name="m_fRadius"> 
	/// <to type="public" name="Radius"/> 
	/// </object> 
	/// <object name="m_bClockwiseDirection"> 
	/// <to type="public" name="ClockwiseDirection"/> 
	/// </object> 
	/// <object name="m_PieBorder"> 
	/// <to type="public" name="PieBorder"/> 
	/// </object> 
	/// <object name="m_Detachments"> 
	/// <to type="public" name="Detachments"/> 
	/// </object> 
	/// <object name="m_LabelMode"> 
	/// <to type="public" name="LabelMode"/> 
	/// </object> 
	/// <object name="m_nBeginAngle"> 
	/// <to type="public" name="BeginAngle"/> 
	/// </object> 
	/// <object name="m_nPieEdgePercent"> 
	/// <to type="public" name="PieEdgePercent"/> 
	/// </object> 
	/// <object name="m_nTotalAngle"> 
	/// <to type="public" name="TotalAngle"/> 
	/// </object> 
	/// <object name="m_PieFillEffect"> 
	/// <to type="public" name="PieFillEffect"/> 
	/// </object> 
	/// <object name="m_PieStyle"> 
	/// <to type="public" name="PieStyle"/> 
	/// </object> 
	/// </hideOjects> 
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class PieSeries : Series
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public PieSeries()
		{
			// Pie series do not have a FillEffect in their appearance.
			// We may as well put some red instead.
			m_PieFillEffect.SetSolidColor( Color.Red );			
			// The border field has no initializer, so it is created here. Without it, PieBorder
			// and the legend item would get null.
			m_PieBorder = new LineProperties();
		}

		// <summary>
		// If set to true the Pies are filled in clockwise direction.
		// </summary>
		// <remarks>
		//<para>Default Value : false</para> 
		//<para>Affects : Layout</para> 
		//<para>Failure Implications : Internal Error if a wrong Bool value is given to a BOOL class member. ( See <a href="CommonFunctions.htm">CommonFunctions</a>.<a href="CommonFunctions_BoolValue.htm">BoolValue</a> and <a href="CommonFunctions_BoolValues.htm">BoolValues</a>.</para>
		//</remarks>
		internal bool m_bClockwiseDirection = false;

		// <summary>
		// The maximum detachment. Used when calculating the 2D Size in Spider LabelMode.
		// </summary>
		[NonSerialized()]
		internal double m_dMaxXDetachment; // maximum detachment: only used when the PieLabelMode is in spider. it is used when calculating the 2d size.

		// <summary>
		// The depth of the pie.
		// </summary>
		// <remarks>
		//<para>Default Value : 0.0f</para> 
		//<para>Affects : Layout</para> 
		//<para>Failure Implications : Model size may be miscalculated. (Float variables are not checked)</para>
		//</remarks>
		[NonSerialized] 
		internal float m_fDepth = 0.0f;	// depth of the pie.

		// <summary>
		// The radius of the pie.
		// </summary>
		[NonSerialized] 
		internal float m_fRadius;

		// <summary>
		// The Detachment Series. A Detachment is the dislocation of a slice from the pie.
		// </summary>
		// <remarks>
		//<para>Default Value : new DataSeries(DataSeriesType.Double, "Pie Detachments", DataSeriesMask.PieDetachments)</para> 
		//<para>Affects : Layout</para> 
		//<para>Failure Implications : Internal Error if a wrong value is given to a reference type class member ( See <a href="Error_CommonIssues.htm#B">Source Code RefValue</a>).</para>
		//</remarks>
		internal DataSeries m_Detachments = new DataSeries( DataSeriesType.Double, "Pie Detachments", DataSeriesMask.PieDetachments );

		// <summary>
		// The label modes for what the labels display.
		// </summary>
		// <remarks>
		//<para>Default Value : Rim</para> 
		//<para>Affects : Layout</para> 
		//<para>Failure Implications : Internal Error if a wrong Enum value is given to an enum class member type. ( See <a href="CommonFunctions.htm">CommonFunctions</a>.<a href="CommonFunctions_EnumValue.htm">EnumValue</a> and <a href="CommonFunctions_EnumValues.htm">EnumValues</a>.</para>
		//</remarks>
		internal PieLabelMode m_LabelMode = PieLabelMode.Rim;

		// <summary>
		// The angles to start drawing the pies at.
		// </summary>
		// <remarks>
		//<para>Valid Values : from 0 to 360</para> 
		//<para>Default Value : 0</para> 
		//<para>Affects : Layout</para> 
		//<para>Failure Implications : Value may not be valid. (UpDown Value is not checked)</para>
		//</remarks>
		internal int m_nBeginAngle = 0;
        
		// <summary>
		// The PieEdgePercent. This determines the edgePercent
		// </summary>
		// <remarks>
		//<para>Valid Values : from 0 to 50</para> 
		//<para>Default Value : 25</para> 
		//<para>Affects : Layout</para> 
		//<para>Failure Implications : Information may not be correct. If value is negative, there can be an exception in rendering caused by wrongly truncating angle. (Integer variables are not checked)</para>
		//</remarks>
		internal int m_nPieEdgePercent = 25;

		// <summary>
		// The angles to draw the pies on.
		// </summary>
		// <remarks>
		//<para>Valid Values : from 0 to 360</para> 
		//<para>Default Value : 360</para> 
		//<para>Affects : Layout</para> 
		//<para>Failure Implications : Value may not be valid. (UpDown Value is not checked)</para>
		//</remarks>
		internal int m_nTotalAngle = 360;
		
		// <summary>
		// Color of the pies
		// </summary>
		// <remarks>
		//<para>Default Value : new FillEffect()</para> 
		//<para>Affects : Layout</para> 
		//<para>Failure Implications : Internal Error if a wrong value is given to a reference type class member ( See <a href="Error_CommonIssues.htm#B">Source Code RefValue</a>).</para>
		//</remarks>
		internal FillEffect m_PieFillEffect = new FillEffect();

		// <summary>
		// The shapes of the pies.
		// </summary>
		// <remarks>
		//<para>Default Value : Pie</para> 
		//<para>Affects : Layout</para> 
		//<para>Failure Implications : Internal Error if a wrong Enum value is given to an enum class member type. ( See <a href="CommonFunctions.htm">CommonFunctions</a>.<a href="CommonFunctions_EnumValue.htm">EnumValue</a> and <a href="CommonFunctions_EnumValues.htm">EnumValues</a>.</para>
		//</remarks>
		internal PieStyle m_PieStyle = PieStyle.Pie;
		
		// <summary>
		// Pie Borders
		// </summary>
		// <remarks>
		//<para>Default Value : none</para> 
		//<para>Affects : Layout</para> 
		//<para>Failure Implications : Internal Error if LineProperties is Null</para>
		//</remarks>
		internal LineProperties m_PieBorder;
        
        
		// <summary>
		// Adds a pie to the series
		// </summary>
		// <param name="value">The Value of the pie to add.</param>
		// <param name="detachment">The detachment of the pie to add</param>
		// <remarks>
		// <exception cref="System.ArgumentNullException">
		//	<para>At DataSeries-&gt;Add in <a href="DataSeries_Add_void_object.htm">DataSeries.Add(void, object)</a></para>
		//</exception>
		//</remarks>
		public void AddPie(double value, double detachment) 
		{
			// Each call appends one entry to values and one to detachments, so index i in both
			// describes the same slice.
			m_Values.Add(value);
			m_Detachments.Add(detachment);
		}
        
		// <summary>
		// Adds a pie to the series
		// </summary>
		// <param name="value">The value of the pie to add.</param>
		// <param name="detachment">The detachment of the pie to add.</param>
		// <param name="label">The label of the pie to add.</param>
		// <remarks>
		// <exception cref="System.ArgumentNullException">
		//	<para>At DataSeries-&gt;Add in <a href="DataSeries_Add_void_object.htm">DataSeries.Add(void, object)</a></para>
		//</exception>
		//</remarks>
		public void AddPie(double value, double detachment, string label) 
		{
			m_Values.Add(value);
			m_Detachments.Add(detachment);
			m_Labels.Add(label);
		}
        
		// <summary>
		// Adds a pie to the series
		// </summary>
		// <param name="value">The value of the pie to add.</param>
		// <param name="detachment">The detachment of the pie to add.</param>
		// <param name="label">The label of the pie to add.</param>
		// <param name="pieFE">The fill effect of the pie to add.</param>
		// <remarks>
		// <exception cref="System.ArgumentNullException">
		//	<para>At DataSeries-&gt;Add in <a href="DataSeries_Add_void_object.htm">DataSeries.Add(void, object)</a></para>
		//</exception>
		//</remarks>
		public void AddPie(double value, double detachment, string label, FillEffect pieFE) 
		{
			m_Values.Add(value);
			m_Detachments.Add(detachment);
			m_Labels.Add(label);

			// A null fill effect leaves the appearance fill collection unchanged. A given one is
			// linked to the chart control before it is stored.
			if (pieFE != null)
			{
				pieFE.UpdateBackpointers( m_ChartControl );
				m_Appearance.m_FillEffects.Add( pieFE );
			}
		}
        
		// <summary>
		// Adds a pie to the series
		// </summary>
		// <param name="value">The Value of the pie to add.</param>
		// <param name="detachment">The detachment of the pie to add.</param>
		// <param name="label">The label of the pie to add.</param>
		// <param name="pieFE">The fill effect of the pie to add.</param>
		// <param name="pieBorder">The LineProperties of the pie to add.</param>
		// <remarks>
		// <exception cref="System.ArgumentNullException">
		//	<para>At DataSeries-&gt;Add in <a href="DataSeries_Add_void_object.htm">DataSeries.Add(void, object)</a></para>
		//</exception>
		//</remarks>
		public void AddPie(double value, double detachment, string label, FillEffect pieFE, LineProperties pieBorder) 
		{
			m_Values.Add(value);
			m_Detachments.Add(detachment);
			m_Labels.Add(label);

			if (pieFE != null)
			{
				pieFE.UpdateBackpointers( m_ChartControl );
				m_Appearance.m_FillEffects.Add( pieFE );
			}

			// A null border leaves the appearance line collection unchanged.
			if (pieBorder != null)
				m_Appearance.m_LineProperties.Add( pieBorder );
		}


		// <summary>
		// Prepare the Series for rendering.
		// </summary>
		// <param name="scene">Reference to the <a href="SceneGL.htm">SceneGL</a> used for rendering</param> 
		// <returns>true if rendering is possible</returns> 
		internal override bool BeforeRender(SceneGL scene)
		{
			base.BeforeRender(scene);

			// Points count could cause a crash later if 0
			if( m_Values.Count == 0 )
				return false;

			m_fRadius = m_Chart.Width/2;
			m_fDepth = m_Chart.Depth/2;

			DataSeriesSubset subSet = new DataSeriesSubset();
			subSet.AddRange(0, m_Values.Count - 1);

			// ABSSUM totals the absolute values, so values 3, -2 and 5 give 10, and negative
			// values still take up a share.
			m_dTotal = m_Values.Evaluate( "ABSSUM", subSet );

			// A zero total means every value is zero, leaving nothing to divide into slices, so
			// the series is not rendered.
			if (m_dTotal == 0.0)
				return false;

			// This runs only once there are values and a nonzero total. It must come after the
			// radius is set in this call, because it recalculates every data point.
			CalculateMaxXDetachment();
            
			switch( m_PieStyle )
			{
				case PieStyle.Pie :
					scene.Pie.m_fRadius = m_fRadius;
					// Each style configures its own shared primitive on the scene and stores it in
					// m_CacheSegmentPrim, which RenderDataPoint then uses. For an unlisted style,
					// m_CacheSegmentPrim is left as it was.
					scene.Pie.m_fDepth = m_fDepth;
					scene.m_CacheSegmentPrim = scene.Pie;
					break;
				case PieStyle.Torus :
					scene.TorusSegment.m_fRadius1 = GetTorusRadius1();
					scene.TorusSegment.m_fRadius2 = GetTorusRadius2();
					scene.m_CacheSegmentPrim = scene.TorusSegment;
					break;
				case PieStyle.SmoothEdgePie :
					scene.SmoothEdgePie.m_fRadius = m_fRadius;
					scene.SmoothEdgePie.m_fDepth = m_fDepth;
					// The edge percent is already limited to 0..50 by the PieEdgePercent setter.
					scene.SmoothEdgePie.EdgePercent = m_nPieEdgePercent;
					scene.m_CacheSegmentPrim = scene.SmoothEdgePie;
					break;
				default :
					break;
			}
			return true;
		}

		// <summary>
		// Prepare the Series for rendering on a 2D Chart.
		// </summary>
		// <param name="scene">Reference to the <a href="SceneGDI.htm">SceneGDI</a> used for rendering</param> 
		// <returns>true if rendering is possible</returns> 
		internal override bool BeforeRender2D(SceneGDI scene)
		{
			// Points count could cause a crash later if 0
			if( m_Values.Count == 0 )
				return false;

			m_fRadius = m_Chart.Width/2;
			m_fDepth = m_Chart.Depth/2;

			// The same guards and total are used as in the 3D path, so 2D and 3D skip the same
			// empty or all-zero series.
			DataSeriesSubset subSet = new DataSeriesSubset();
			subSet.AddRange(0, m_Values.Count - 1);

			m_dTotal = m_Values.Evaluate( "ABSSUM", subSet );

			if (m_dTotal == 0.0)
				return false;

			CalculateMaxXDetachment();
			return true;
		}

		// <summary>
		// Calculate max x detachment for spider mode. Used when calculating 2d Labels sizes.
		// </summary>
		internal void CalculateMaxXDetachment()
		{
			// set to zero
			m_dMaxXDetachment = 0.0;

			// only spiders need computation
			if (LabelMode == PieLabelMode.Spider)
			{
				int count = GetCategoriesCount();
				for (int i=0; i<count; i++)
				{
					// This overwrites the index of the shared current data point and recalculates
					// it. After the loop, m_CurDataPoint is left on the last category, not on
					// whatever point it held before.
					m_CurDataPoint.m_nIndex = i;
					m_CurDataPoint.Calculate();
					// The cast relies on m_CurDataPoint being a PieDataPoint, which
					// CreateNonSerializedObjects sets up when it is null.
					double tmp = ((PieDataPoint) m_CurDataPoint).GetDetachmentAbsX();
					if (tmp > m_dMaxXDetachment)
					{
						m_dMaxXDetachment = tmp;
					}
				}
			}
		}

		// <summary>
		// Calculates the angles used to draw the pie segments.
		// </summary>
		private void CalculateViewAngles2D(SceneGDI scene, ref float fBeginAngle, ref float fEndAngle)
		{
			// When the X and Y model scales differ, the circle is drawn as an ellipse, and a slice
			// edge at angle a no longer lies at angle a on screen. Each angle is remapped through
			// the scaled point on the rim. Example: with scaleX 2, scaleY 1 and 45 degrees,
			// Atan2(0.707r, 1.414r) gives about 26.57 degrees. With equal scales the degree values
			// pass through untouched.
			if (scene.m_fModelScaleX != scene.m_fModelScaleY)
			{
				float fAngle = CommonFunctions.Degree2Rad(fBeginAngle);
				float x1 = scene.m_fModelScaleX*(m_fRadius*(float)Math.Cos(fAngle));
				float y1 = scene.m_fModelScaleY*(m_fRadius*(float)Math.Sin(fAngle));
				// Atan2 returns radians in (-PI, PI], so the result is no longer in the degree
				// range the caller passed in until it is converted back below.
				fBeginAngle = (float) Math.Atan2(y1, x1);

				fAngle = CommonFunctions.Degree2Rad(fEndAngle);
				x1 = scene.m_fModelScaleX*(m_fRadius*(float)Math.Cos(fAngle));
				y1 = scene.m_fModelScaleY*(m_fRadius*(float)Math.Sin(fAngle));
				fEndAngle = (float) Math.Atan2(y1, x1);
				// Atan2 can wrap the end angle below the begin angle, for example begin 170 and
				// end 190 degrees coming back as about 170 and -170. Adding one full turn keeps
				// end after begin, so the slice does not sweep the wrong way round.
				if (fEndAngle < fBeginAngle)
				{
					fEndAngle = fEndAngle + (float)(2 * Math.PI);
				}

				fBeginAngle = CommonFunctions.Rad2Degree(fBeginAngle);
				fEndAngle = CommonFunctions.Rad2Degree(fEndAngle);
			}
		}
        
		// <summary>
		// This function is used to create data which will live only during runtime.
		// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void CreateNonSerializedObjects()
		{
			base.CreateNonSerializedObjects ();

			// The pie point is created only when none exists yet. Every cast to PieDataPoint in
			// this class depends on it.
			if (m_CurDataPoint == null)
				m_CurDataPoint = new PieDataPoint();
		}

		// <summary>
		// Calculates the horientation for the data label
		// </summary>
		internal HorzAlign GetDataLabelHorzAlign(PieDataPoint data)
		{
		if (LabelMode == PieLabelMode.Center)
		    return HorzAlign.Center;

		// A middle angle in (90, 270] lies on the left half of the pie, so the text is
		// right-aligned and extends away from the slice. Exactly 90 aligns left, and exactly 270
		// aligns right.
		if ((data.m_fMiddleAngle > 90.0f) && (data.m_fMiddleAngle <= 270.0f))
		    return HorzAlign.Right;
		else
		    return HorzAlign.Left;
		}

		// <summary>
		// Get all the <a href="DataSeries.htm">DataSeries</a> that need to be used (Overriden)
		// </summary>
		// <remarks>
		// The only reason for this function being overriden is to include the DataSeries for the PieDetachments
		// </remarks>
		// <returns>a <a href="DataSeriesCollection.htm">DataSeriesCollection</a> of the <a href="DataSeries.htm">DataSeries</a> that are used</returns>
		// <param name="included">Mask of included DataSeries</param>
		// <param name="excluded">Mask of excluded DataSeries</param>
		// <param name="forceAlign">Determines if we force the align after we gather the DataSeries.</param>
		public override DataSeriesCollection GetDataSeries( DataSeriesMask included, DataSeriesMask excluded, bool forceAlign)
		{
			DataSeriesCollection dc = base.GetDataSeries (included, excluded, forceAlign);

			// Detachments are included only when the masks allow PieDetachments.
			if( IsDataSeriesIncluded( included, excluded, DataSeriesMask.PieDetachments ) == true )
				dc.Add( Detachments );

			// The collection is aligned only when forceAlign is set. Otherwise it may be returned
			// unaligned.
			if (!dc.IsAligned())
			{
				if (forceAlign)
					dc.Align();
			}
			return dc;
		}

		// <summary>
		// Parse the fomat string and return a string of formatted text.
		// </summary>
		// <returns>a string that will be used to display to a label</returns>
		// <param name="index">the index from which to read the values in the value collection</param>
		// <param name="sFormatString">the format string to parse</param>
		internal override string GetFormattedString(int index, string sFormatString)
		{
			if( sFormatString == null )
				return "";

			string sFormat = sFormatString;

			// <detachment> is substituted before the base class parses the rest, so the base only
			// sees the remaining commands.
			ReplaceFormatCommandSeries( "<detachment>", m_Detachments, index, ref sFormat );

			return base.GetFormattedString(index, sFormat);
		}

		// <summary>
		// Retrieves the mark shape of the LegendDataItem
		// </summary>
		internal override LegendMarkShape GetLegendMarkShape()
		{
			return LegendMarkShape.Rectangle;
		}

		// <summary>
		// Determines if we want to expand the min/max bounds to take Tolerance and LineProperties into account.
		// </summary>
		// <returns>true if we want to expand the bounds depending on tolerance.</returns>
		internal override SeriesTolerance GetSeriesTolerance()
		{
			return SeriesTolerance.None;
		}

		// <summary>
		// Retrieves the type of the Series.
		// </summary>
		internal override SeriesType GetSeriesType()
		{
			return SeriesType.Pie;
		}		

		// <summary>
		// Retrieves the type of the Series as a string. Overriden
		// </summary>
		internal override string GetSeriesTypeStr()
		{
			return "Pie";
		}

		// <summary>
		// Returns the inner radius of the Torus
		// </summary>
		internal float GetTorusRadius1()
		{
			// This is the radius minus the tube size from GetTorusRadius2, for example 50 - 10 =
			// 40.
			return m_fRadius - GetTorusRadius2();
		}

		// <summary>
		// Returns the outer radius of the Torus
		// </summary>
		internal float GetTorusRadius2()
		{
			// The tube size is half of the smaller of radius and depth. Radius 50 and depth 20
			// give 10, so GetTorusRadius1 is 40. Radius 10 and depth 30 give 5, and
			// GetTorusRadius1 is also 5. Because this never exceeds radius / 2, GetTorusRadius1 is
			// never smaller than this value for a non-negative radius.
			float fOverlap;
			if (m_fRadius < m_fDepth)
				fOverlap = m_fRadius / 2;
			else
				fOverlap = m_fDepth / 2;
			return fOverlap;
		}


		// <summary>
		//	Populates the Legend Series with LegendDataItems.
		//  The name of the legend item is the Series Name.
		//  The Legend Mark Shape (for example, Line, Rectangle) is given by GetLegendMarkShape.
		// </summary>
		// <remarks>
		//	<note type="caution">You need to have activated the legend (Chart.Legend.Visible = true) (On by default)</note>
		// </remarks>
		// <remarks>
		//	<note>Use this function like an event handler. You should overload it for your custom Series.</note>
		// </remarks>
		internal override void PopulateLegendSeries()
		{
			// The legend gets a single item for the whole series, using the series-level border
			// and fill, not one item per slice.
			LegendDataItem ldi = new LegendDataItem( m_sName, GetLegendMarkShape(), m_PieBorder, m_PieFillEffect );
			this.m_Chart.m_Legend.Data.Items.AddEx( ldi );
		}

		// <summary>
		// Renders a data label for the Series.
		// </summary>
		// <returns>none</returns>
		// <param name="scene">The instance of the SceneGL that will do the rendering</param>
		// <param name="dataPoint">the datapoint for which to render the DataLabel</param>
		// <remarks>
		//	<note>Use this function like an event handler. You should overload it for your custom Series.</note>
		// </remarks>
		internal override void RenderDataLabel(SceneGL scene, DataPoint dataPoint)
		{
			if (m_DataLabels.MustDrawAtIndex(dataPoint.m_nIndex))
			{
				dataPoint.Calculate();
				string sFormattedText = GetFormattedString( dataPoint.m_nIndex, m_DataLabels.m_sFormat );
				// A null format string comes back as an empty string from GetFormattedString, and
				// an empty result draws no label.
				if (sFormattedText.Length == 0)
					return;

				PieDataPoint curPieValue = (PieDataPoint) dataPoint;
				// The text object is shared by all points. Its alignment is saved here and
				// restored after rendering, so the user's setting survives each label.
				HorzAlign hzAlign = m_DataLabels.m_Text.HorzAlign;
				m_DataLabels.m_Text.HorzAlign  = GetDataLabelHorzAlign( curPieValue );
				m_DataLabels.m_Text.Render( scene, m_Chart.m_View, curPieValue.GetTextPoint(), sFormattedText );
				m_DataLabels.m_Text.HorzAlign = hzAlign;
			}
		}

		// <summary>
		// Renders a data label for the Series in 2D.
		// </summary>
		// <returns>none</returns>
		// <param name="scene">The instance of the SceneGDI that will do the rendering</param>
		// <param name="dataPoint">the datapoint for which to render the DataLabel</param>
		// <remarks>
		//	<note>Use this function like an event handler. You should overload it for your custom Series.</note>
		// </remarks>
		internal override void RenderDataLabel2D(SceneGDI scene, DataPoint dataPoint)
		{
			if (m_DataLabels.MustDrawAtIndex(dataPoint.m_nIndex))
			{
				dataPoint.Calculate();
				string sFormattedText = GetFormattedString( dataPoint.m_nIndex, m_DataLabels.m_sFormat );
				if (sFormattedText.Length == 0)
					return;

				PieDataPoint curPieValue = (PieDataPoint) dataPoint;
				// The saved alignment is put back after Render2D for the same reason as in the 3D
				// path.
				HorzAlign hzAlign = m_DataLabels.m_Text.HorzAlign;
				Vector v = curPieValue.GetTextPoint();
				m_DataLabels.m_Text.HorzAlign  = GetDataLabelHorzAlign( curPieValue );
				// Only x and y of the text point are projected in 2D, and z is dropped.
				m_DataLabels.m_Text.Render2D( scene, m_Chart.m_View.Project( v.x, v.y ), sFormattedText );
				m_DataLabels.m_Text.HorzAlign = hzAlign;
			}
		}

		// <summary>
		// Renders an arrow for the data label.
		// </summary>
		// <returns>none</returns>
		// <param name="scene">The instance of the SceneGL that will do the rendering</param>
		// <param name="dataPoint">the datapoint for which to render the DataLabel</param>
		// <remarks>
		//	<note>Use this function like an event handler. You should overload it for your custom Series.</note>
		// </remarks>
		internal override void RenderDataLabelArrow(SceneGL scene, DataPoint dataPoint)
		{
			PieDataPoint curPieValue = (PieDataPoint) dataPoint;
        
			switch (LabelMode)
			{
				case PieLabelMode.Center:
                    break;
				case PieLabelMode.Rim:
					scene.ActivateLineProperties( m_DataLabels.m_ArrowLine );

					scene.Line.v1 = curPieValue.GetArrowBeginPoint();
					scene.Line.v2 = curPieValue.GetArrowEndPoint();
					scene.Line.RenderBorder();

					// v2 still holds the arrow end, so this second segment runs from the text
					// point to the arrow end.
					scene.Line.v1 = curPieValue.GetTextPoint();
					scene.Line.RenderBorder();
					break;
				case PieLabelMode.Spider:
					scene.ActivateLineProperties( m_DataLabels.m_ArrowLine );

					scene.Line.v1 = curPieValue.GetArrowBeginPoint();
					scene.Line.v2 = curPieValue.GetArrowEndPoint();
					scene.Line.RenderBorder();

					// Spider mode draws the arrow, then spider point to arrow end, then spider
					// point to text point. Each step reuses the other endpoint left from the
					// previous segment.
					scene.Line.v1 = curPieValue.GetSpiderPoint();
					scene.Line.RenderBorder();

					scene.Line.v2= curPieValue.GetTextPoint();
					scene.Line.RenderBorder();

					break;
			}
		}

		// <summary>
		// Renders an arrow for the data label in 2D.
		// </summary>
		// <returns>none</returns>
		// <param name="scene">The instance of the SceneGL that will do the rendering</param>
		// <param name="dataPoint">the datapoint for which to render the DataLabel</param>
		// <remarks>
		//	<note>Use this function like an event handler. You should overload it for your custom Series.</note>
		// </remarks>
		internal override void RenderDataLabelArrow2D(SceneGDI scene, DataPoint dataPoint)
		{
			PieDataPoint curPieValue = (PieDataPoint) dataPoint;
        
			switch (LabelMode)
			{
				case PieLabelMode.Center:
					break;
				case PieLabelMode.Rim:
					scene.ActivateLineProperties( m_DataLabels.m_ArrowLine, 0 );

					scene.Line.v1 = scene.ModelScale( curPieValue.GetArrowBeginPoint() );
					scene.Line.v2 = scene.ModelScale( curPieValue.GetArrowEndPoint() );
					scene.Line.Render();

					scene.Line.v1 = scene.ModelScale( curPieValue.GetTextPoint() );
					scene.Line.Render();
					break;
				case PieLabelMode.Spider:
					scene.ActivateLineProperties( m_DataLabels.m_ArrowLine, 0 );

					scene.Line.v1 = scene.ModelScale( curPieValue.GetArrowBeginPoint() );
					scene.Line.v2 = scene.ModelScale( curPieValue.GetArrowEndPoint() );
					scene.Line.Render();

					// As in 3D, v2 keeps the arrow end here, and v1 keeps the spider point for the
					// last segment.
					scene.Line.v1 = scene.ModelScale( curPieValue.GetSpiderPoint() );
					scene.Line.Render();

					scene.Line.v2 = scene.ModelScale( curPieValue.GetTextPoint() );
					scene.Line.Render();
					break;
			}
		}

		// <summary>
		//	Renders a data point on a 3D Chart.
		//  Activates appearance for the data point. Calculates the centers and angles.
		//  Renders the segment of the pie.
		// </summary>
		// <remarks>
		//	<note type="caution">You need to clear SceneGL.m_CacheValues before rendering anything</note>
		// </remarks>
		// <remarks>
		//	<note>Use this function like an event handler. You should overload it for your custom Series.</note>
		// </remarks>
		internal override void RenderDataPoint(SceneGL scene)
		{
			PieDataPoint p = (PieDataPoint) m_CurDataPoint;

			scene.m_CacheSegmentPrim.Center = p.m_vecCenter;
			// Slice angles are kept in degrees on the data point, while the segment primitive
			// takes radians.
			scene.m_CacheSegmentPrim.SetAngles( (float)(p.m_fBeginAngle * (Math.PI/180.0)),
				(float)(p.m_fEndAngle * (Math.PI/180.0)) );

			// Plain pies go through RenderPrimitive with both fill and border and return before
			// the pass check, so they are drawn in every pass. The other styles below are drawn
			// only in the main and shadow passes, and without border line properties.
			if( m_PieStyle == PieStyle.Pie )
			{
				scene.RenderPrimitive( scene.m_CacheSegmentPrim, m_CurDataPoint.m_FillEffect, m_CurDataPoint.m_LineProps );
				return;
			}

			switch( m_RenderPass )
			{
				case RenderPass.PassMain			:	break;
				case RenderPass.PassSelection		:	return;
				case RenderPass.PassShadow			:	break;
				default								:	return;
			}

			ActivateFillEffect( m_CurDataPoint.m_FillEffect );
			scene.PolygonOffsetNF( 0f,0f );

			scene.m_CacheSegmentPrim.Render();
		}

		// <summary>
		// Render a data point on a 2D Chart
		// </summary>
		internal override void RenderDataPoint2D(SceneGDI scene, RenderPass rp)
		{
			PieDataPoint curPieValue = (PieDataPoint)m_CurDataPoint;
			ShapeBase s = null;
			float fVirtRadius = 0;
			float fBeginAngle;
			float fEndAngle;
			SizeF saPie;

			switch( m_PieStyle )
			{
				case PieStyle.Pie :
				case PieStyle.SmoothEdgePie :
					// The angles are negated and swapped for the 2D shapes. A slice from 30 to 90
					// degrees is handed over as -90 to -30, which keeps begin below end while
					// reversing the direction of rotation.
					fBeginAngle = -curPieValue.m_fEndAngle;
					fEndAngle = -curPieValue.m_fBeginAngle;
					CalculateViewAngles2D(scene, ref fBeginAngle, ref fEndAngle);
					scene.Pie.SetAngles(fBeginAngle, fEndAngle);
					s = scene.Pie;
					break;
				case PieStyle.Torus :
					// The 2D ring's inner radius comes from GetTorusRadius2, scaled per axis. With
					// radius 50 and depth 20, that is 10 model units.
					fVirtRadius = GetTorusRadius2();
					saPie = scene.ModelScaleSizeNR( fVirtRadius, fVirtRadius );
					scene.RingSegment.m_fInnerRadiusX = saPie.Width;
					scene.RingSegment.m_fInnerRadiusY = saPie.Height;
					fBeginAngle = -curPieValue.m_fEndAngle;
					fEndAngle = -curPieValue.m_fBeginAngle;
					CalculateViewAngles2D(scene, ref fBeginAngle, ref fEndAngle);
					scene.RingSegment.SetAngles(fBeginAngle, fEndAngle);
					s = scene.RingSegment;
					break;
				default :
					// Styles other than Pie, SmoothEdgePie and Torus draw nothing in 2D.
					return;
			}

			float fLeft = scene.ModelScaleXNR( curPieValue.m_vecCenter.x - m_fRadius );
			// The top edge of the bounding box is taken at center.y + radius, the larger model y.
			// The box is then 2 * radius on each axis, scaled separately, so unequal scales give
			// an ellipse.
			float fTop = scene.ModelScaleYNR( curPieValue.m_vecCenter.y + m_fRadius );
			saPie = scene.ModelScaleSizeNR( m_fRadius*2, m_fRadius*2 );
			s.m_Rect.X = fLeft;
			s.m_Rect.Y = fTop;
			s.m_Rect.Width = saPie.Width;
			s.m_Rect.Height = saPie.Height;
			
			// The shadow pass renders only the shape's shadow. It returns before fill and border
			// are activated.
			if( rp == RenderPass.PassShadow )
			{
				s.RenderShadow();
				return;	
			}

			scene.ActivateFillEffect( m_CurDataPoint.m_FillEffect );
			scene.ActivateLineProperties( m_CurDataPoint.m_LineProps, 0 );
			s.Render();
		}

		// <summary>
		// Used after cloning the chart, this function sets the MaskUser Collections
		// </summary>
		// <param name="col">The collection of <a href="DataSeries.htm">DataSeries</a> for the Series.</param>
		internal override void SetDataSeries( DataSeriesCollection col )
		{
			base.SetDataSeries( col );

			foreach( DataSeries ds in col )
			{
				// Any series carrying the PieDetachments mask becomes Detachments. If there are
				// several, the last one wins, and if there are none, the current one is kept.
				if( ds.m_DataSeriesMask == DataSeriesMask.PieDetachments )
				{
					Detachments = ds;
				}
			}
		}

		// <summary>
		// Controls the begin angle of the pie segments.
		// </summary>
		///<remarks><para>Property Value : <see cref="System.Int32">Int32</see></para></para></remarks>
		///<remarks><para>Default Value : 0</para></remarks>
		///<remarks><para>Affects : Layout</para></remarks>
		[
		Category("Options"),
		Description("Controls the begin angle of the pie segments."),
		DefaultValue(0),
		]
		public int BeginAngle
		{
			get { return m_nBeginAngle; }
			set
			{
				int val = value;
				// The value is clamped to 0..360, so 400 is stored as 360.
				CommonFunctions.ClampValueInt( 0, 360, ref val );
				m_nBeginAngle = val;
			}
		}

		// <summary>
		// Controls the direction in which pie segments expand.
		// </summary>
		///<remarks><para>Property Value : <see cref="System.Boolean">Bool</see></para></para></remarks>
		///<remarks><para>Default Value : false</para></remarks>
		///<remarks><para>Affects : Layout</para></remarks>
		[
		Category("Options"),
		Description("Controls the direction in which pie segments expand."),
		DefaultValue(false),
		]
		public bool ClockwiseDirection
		{
			get { return m_bClockwiseDirection; }
			set { m_bClockwiseDirection = value; }
		}

		// <summary>
		// Gives you access to the data Series holding the detachments of the pies..
		// </summary>
		///<remarks><para>Property Value : <see cref="Xceed.Chart.Core.DataSeries">DataSeries</see></para></remarks>
		///<remarks><para>Affects : Layout</para></remarks>
		///<remarks><para>Failure Implications : Internal Error if a wrong value is given to a reference type class member ( See <a href="Error_CommonIssues.htm#B">Source Code RefValue</a>).</para></remarks>
		[
		Category("Data Series"),
		Description("Gives you access to the data Series holding the detachments of the pies.."),
		]
		public DataSeries Detachments
		{ 
			get{ return m_Detachments; } 
			set
			{ 
				DataSeries.ReplaceDataSeries( this, ref m_Detachments, value );
				// After the replacement, backpointers are refreshed across this series so the new
				// data series refers back to it.
				new ReflectorReplicator().UpdateBackpointers(this, this);
			}
		}
        
		// <summary>
		// Controls the pie label mode.
		// </summary>
		///<remarks><para>Property Value : <see cref="Xceed.Chart.Core.PieLabelMode">PieLabelMode</see></para></remarks>
		///<remarks><para>Default Value : PieLabelMode.Rim</para></remarks>
		///<remarks><para>Affects : Layout</para></remarks>
		///<remarks><para>Left Value Implications : None</para></remarks>
		[
		Category("Options"),
		Description("Controls the pie label mode."),
		DefaultValue(PieLabelMode.Rim)
		]
		public PieLabelMode LabelMode
		{ 
			get{ return m_LabelMode; }
			set
			{
				m_LabelMode = value;
			}
		}

		// <summary>
		// Controls the appearance of the pies borders.
		// </summary>
		///<remarks><para>Property Value : <see cref="Xceed.Chart.Standard.LineProperties">LineProperties</see></para></remarks>
		///<remarks><para>Affects : Layout</para></remarks>
		///<remarks><para>Failure Implications : Internal Error if LineProperties is Null</para></remarks>
		[
		Category("Series Appearance"),
		Description("Controls the appearance of the pies borders."),
		]
		public LineProperties PieBorder
		{ 
			get{ return m_PieBorder; }
			set
			{
				m_PieBorder = value;
			}
		}

		// <summary>
		// Controls the edge percent for smooth edge pie.
		// </summary>
		///<remarks><para>Property Value : <see cref="System.Int32">Int32</see></para></para></remarks>
		///<remarks><para>Default Value : 25</para></remarks>
		///<remarks><para>Affects : Layout</para></remarks>
		///<remarks><para>Valid Values : from 0 to 50</para></remarks>
		[
		Category("Options"),
		Description("Controls the edge percent for smooth edge pie."),
		DefaultValue(25)
		]
		public int PieEdgePercent
		{
			get { return m_nPieEdgePercent; }
			set
			{
				// The value is clamped to 0..50, so 80 becomes 50 and -5 becomes 0.
				if( value < 0 )
					m_nPieEdgePercent = 0;
				else if( value > 50 )
					m_nPieEdgePercent = 50;
				else
					m_nPieEdgePercent = value;
			}
		}

		// <summary>
		// Controls the fill effect applied on the pies.
		// </summary>
		///<remarks><para>Property Value : <see cref="Xceed.Chart.Standard.FillEffect">FillEffect</see></para></remarks>
		///<remarks><para>Affects : Layout</para></remarks>
		///<remarks><para>Failure Implications : Internal Error if a wrong value is given to a reference type class member ( See <a href="Error_CommonIssues.htm#B">Source Code RefValue</a>). Rendering will suffer from errors also.</para></remarks>
		[
		Category("Series Appearance"),
		Description("Controls the fill effect applied on the pies."),
		]
		public FillEffect PieFillEffect
		{ 
			get{ return m_PieFillEffect; }
			set
			{
				m_PieFillEffect = value;
			}
		}
        
		// <summary>
		// Controls the shape of the pie segments.
		// </summary>
		///<remarks><para>Property Value : <see cref="Xceed.Chart.Core.PieStyle">PieStyle</see></para></remarks>
		///<remarks><para>Default Value : PieStyle.Pie</para></remarks>
		///<remarks><para>Affects : Layout</para></remarks>
		[
		Category("Options"),
		Description("Controls the shape of the pie segments."),
		DefaultValue(PieStyle.Pie)
		]
		public PieStyle PieStyle
		{ 
			get{ return m_PieStyle; }
			set
			{
				m_PieStyle = value;
			}
		}

		// <summary>
		// Controls the total angle displayed as a pie.
		// </summary>
		///<remarks><para>Property Value : <see cref="System.Int32">Int32</see></para></para></remarks>
		///<remarks><para>Default Value : 360</para></remarks>
		///<remarks><para>Affects : Layout</para></remarks>
		[
		Category("Options"),
		Description("Controls the total angle displayed as a pie."),
		DefaultValue(360)
		]
		public int TotalAngle
		{
			get { return m_nTotalAngle; }
			set
			{
				int val = value;
				// The value is clamped to 0..360, so -10 is stored as 0.
				CommonFunctions.ClampValueInt( 0, 360, ref val );
				m_nTotalAngle = val;
			}
		}
        
	}
}

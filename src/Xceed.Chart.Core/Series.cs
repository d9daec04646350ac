/*
 * Renders a series one data point at a time through a single reused DataPoint. For each index, the
 * render loops set the index, call Calculate and then hand off to the derived type's per-point
 * drawing. A second loop draws label arrows and labels after all the points, and only at the
 * indices the data labels allow. The series adds a string Labels data series next to the base's
 * Values, and builds label text by replacing tags with formatted entries.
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
	/// The base of the series drawn point by point, with labels, appearance and data labels
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public abstract class Series : SeriesBase
	{
		#region members
		internal DataSeries						m_Labels = new DataSeries(DataSeriesType.String, "Labels", DataSeriesMask.Labels);
		internal SeriesAppearance				m_Appearance = new SeriesAppearance();
		internal DataLabels						m_DataLabels = new DataLabels();
		[NonSerialized]
		internal DataPoint						m_CurDataPoint;
		[NonSerialized]
		internal double							m_dTotal;
		#endregion

		#region properties
		[Category("Data Labels")]
		[Description("Controls the data labels of the series")]
		public DataLabels DataLabels
		{
			get { return m_DataLabels; }
		}
		#endregion

		#region methods
		public override DataSeriesCollection GetDataSeries(DataSeriesMask included, DataSeriesMask excluded, bool forceAlign)
		{
			DataSeriesCollection dc = base.GetDataSeries(included, excluded, forceAlign);

			// Labels is added after the base's Values, so when both are requested the values come
			// first.
			if (IsDataSeriesIncluded(included, excluded, DataSeriesMask.Labels))
				dc.Add(m_Labels);

			return dc;
		}

		internal override void SetDataSeries(DataSeriesCollection col)
		{
			base.SetDataSeries(col);

			foreach (DataSeries ds in col)
			{
				// Only an entry tagged with the Labels mask replaces the labels. The base, which
				// ran first, has already handled Values.
				if (ds.m_DataSeriesMask == DataSeriesMask.Labels)
					DataSeries.ReplaceDataSeries(this, ref m_Labels, ds);
			}
		}

		internal virtual bool BeforeRender(SceneGL scene)
		{
			return true;
		}

		internal virtual bool BeforeRender2D(SceneGDI scene)
		{
			return true;
		}

		internal virtual string GetFormattedString(int index, string sFormatString)
		{
			string sFormat = sFormatString;

			// Example: the format "<label>: <value>" at an index with label A and value 12.345
			// gives "A: 12.35" under a 0.## value format.
			ReplaceFormatCommandSeries("<value>", m_Values, index, ref sFormat);
			ReplaceFormatCommandSeries("<label>", m_Labels, index, ref sFormat);

			return sFormat;
		}

		internal void ReplaceFormatCommandSeries(string sCommand, DataSeries ds, int index, ref string sFormat)
		{
			// Returns early when the tag is absent, so the data series is not read at all.
			if (sFormat.IndexOf(sCommand) < 0)
				return;

			string sValue = "";

			// An index past the end or a null entry replaces the tag with an empty string instead
			// of throwing.
			if (index < ds.Count && ds[index] != null)
			{
				if (ds.DataSeriesType == DataSeriesType.Double)
					sValue = ds.ValueFormat.FormatValue(CommonFunctions.ToDouble(ds[index]));
				else
					sValue = ds[index].ToString();
			}

			sFormat = sFormat.Replace(sCommand, sValue);
		}

		internal abstract void RenderDataLabel(SceneGL scene, DataPoint dataPoint);
		internal abstract void RenderDataLabel2D(SceneGDI scene, DataPoint dataPoint);
		internal abstract void RenderDataLabelArrow(SceneGL scene, DataPoint dataPoint);
		internal abstract void RenderDataLabelArrow2D(SceneGDI scene, DataPoint dataPoint);
		internal abstract void RenderDataPoint(SceneGL scene);
		internal abstract void RenderDataPoint2D(SceneGDI scene, RenderPass rp);
		internal abstract SeriesType GetSeriesType();
		internal abstract string GetSeriesTypeStr();
		internal abstract SeriesTolerance GetSeriesTolerance();

		internal int GetCategoriesCount()
		{
			// The category count is the value count, so the render loops do not draw Labels
			// entries beyond it.
			return m_Values.Count;
		}

		internal void ActivateFillEffect(FillEffect fillEffect)
		{
			m_ChartControl.m_ChartControlScene.ActivateFillEffect(fillEffect);
		}

		internal override void Render(SceneGL scene, RenderPass rm)
		{
			base.Render(scene, rm);

			// Points and labels are drawn only in the main pass; the other passes only record the
			// pass in the base.
			if (rm != RenderPass.PassMain)
				return;

			// The scratch point is bound to this series before Calculate runs, because derived
			// points cast their series back to the concrete type.
			m_CurDataPoint.m_Series = this;

			// A derived type can cancel the whole render here, which skips both points and labels.
			if (!BeforeRender(scene))
				return;

			int nCount = GetCategoriesCount();

			for (int i = 0; i < nCount; i++)
			{
				m_CurDataPoint.m_nIndex = i;
				m_CurDataPoint.Calculate();
				RenderDataPoint(scene);
			}

			// Every point is recalculated a second time, so each label and its arrow are drawn
			// after all the points.
			for (int i = 0; i < nCount; i++)
			{
				if (!m_DataLabels.MustDrawAtIndex(i))
					continue;

				m_CurDataPoint.m_nIndex = i;
				m_CurDataPoint.Calculate();
				RenderDataLabelArrow(scene, m_CurDataPoint);
				RenderDataLabel(scene, m_CurDataPoint);
			}
		}

		internal override void Render2D(SceneGDI scene, RenderPass rm)
		{
			// Unlike Render, the 2D path draws points and labels in every pass and passes the pass
			// on to the per-point drawing.
			base.Render2D(scene, rm);

			m_CurDataPoint.m_Series = this;

			if (!BeforeRender2D(scene))
				return;

			int nCount = GetCategoriesCount();

			for (int i = 0; i < nCount; i++)
			{
				m_CurDataPoint.m_nIndex = i;
				m_CurDataPoint.Calculate();
				RenderDataPoint2D(scene, rm);
			}

			for (int i = 0; i < nCount; i++)
			{
				if (!m_DataLabels.MustDrawAtIndex(i))
					continue;

				m_CurDataPoint.m_nIndex = i;
				m_CurDataPoint.Calculate();
				RenderDataLabelArrow2D(scene, m_CurDataPoint);
				RenderDataLabel2D(scene, m_CurDataPoint);
			}
		}
		#endregion
	}
}

/*
 * Checks how a pie series turns its values into slices, labels, legend items and data series.
 * NewPie builds one shared fixture: four values that sum to 100, the second of them detached by 5.
 * Each test changes the render device, style, angles or label mode. It then triggers a redraw
 * through TestHelpers.Drawn and compares the printed primitive lines. The expected numbers come
 * from each value's share of the total angle.
 */
using System;
using System.Drawing;
using System.Linq;
using Xceed.Chart.Standard;
using Xunit;

namespace Xceed.Chart.Core.Tests
{
	public class PieSeriesTests
	{
		/// <summary>
		/// Builds a control whose first chart holds one pie named Sales. Only North gets its own
		/// border, and only North and East get their own fill. The other slices show the series
		/// defaults, which the first test expects to print as Red fill with a 1/Black border.
		/// </summary>
		static PieSeries NewPie(out ChartControlBase control)
		{
			control = new ChartControlBase(null);
			PieSeries pie = (PieSeries)control.Charts[0].Series.Add(SeriesType.Pie);
			pie.Name = "Sales";
			pie.AddPie(10, 0, "North", new FillEffect { Diffuse = Color.Blue }, new LineProperties(2, Color.Green));
			pie.AddPie(20, 5, "East", new FillEffect { Diffuse = Color.Yellow });
			pie.AddPie(30, 0, "South");
			pie.AddPie(40, 0);
			return pie;
		}

		[Fact]
		public void PieDrawsASlicePerValueWithLabelsAndALegendItem()
		{
			ChartControlBase control;
			PieSeries pie = NewPie(out control);

			// Assigning the render device redraws the chart, so the assignment itself is the
			// captured draw action.
			string[] lines = TestHelpers.Drawn(() => control.Settings.RenderDevice = RenderDevice.OpenGL);

			// Each slice spans its share of 360 degrees: 10, 20, 30 and 40 out of 100 give 36, 72,
			// 108 and 144 degrees. East's centre moves 5 units along its mid-angle of 72 degrees:
			// 25 + 5·cos72 ≈ 26.55 and 25 + 5·sin72 ≈ 29.76.
			Assert.Equal(new[]
			{
				"Pie center=(25,25,25) angles=(0,36) radius=25 depth=25 edge=0 fill=Blue border=2/Green",
				"Pie center=(26.55,29.76,25) angles=(36,108) radius=25 depth=25 edge=0 fill=Yellow border=1/Black",
				"Pie center=(25,25,25) angles=(108,216) radius=25 depth=25 edge=0 fill=Red border=1/Black",
				"Pie center=(25,25,25) angles=(216,360) radius=25 depth=25 edge=0 fill=Red border=1/Black",
			}, lines.Starting("Pie "));
			// The default label text is the value itself, read from between the first pair of
			// single quotes on each Text line.
			Assert.Equal(new[] { "10", "20", "30", "40" }, lines.Starting("Text").Select(l => l.Split('\'')[1]));
			// Eight leader lines for four labels means two lines per label in the default mode.
			Assert.Equal(8, lines.Starting("Line ").Length);

			// The series adds exactly one legend item, and its mark shares the series' own border
			// and fill objects by reference rather than copies.
			LegendDataItem item = (LegendDataItem)control.Charts[0].Legend.Data.Items.Cast<object>().Single();
			Assert.Equal("Sales", item.Text);
			Assert.Equal(LegendMarkShape.Rectangle, item.m_MarkShape);
			Assert.Same(pie.PieBorder, item.m_MarkLineProps);
			Assert.Same(pie.PieFillEffect, item.m_MarkFillEffect);
		}

		[Fact]
		public void TwoDimensionalPieDrawsShapesInDeviceCoordinates()
		{
			ChartControlBase control;
			PieSeries pie = NewPie(out control);
			pie.DataLabels.Visible = false;

			string[] lines = TestHelpers.Drawn(control.Refresh);
			// In the 2D device the slice is drawn with the 400 by 300 control rectangle, not the
			// 3D model coordinates above.
			Assert.Equal("Pie rect=(0,0,400,300) angles=(-28.59,0)", lines.Starting("Pie ")[0]);
			Assert.Equal(4, lines.Starting("Pie ").Length);

			pie.PieStyle = PieStyle.Torus;
			lines = TestHelpers.Drawn(control.Refresh);
			Assert.Equal(4, lines.Starting("RingSegment ").Length);
			// The torus inner size of (100,75) is a quarter of the 400 by 300 rectangle in each
			// direction.
			Assert.Contains("inner=(100,75)", lines.Starting("RingSegment ")[0]);
		}

		[Fact]
		public void StylesUseTheirOwnPrimitive()
		{
			ChartControlBase control;
			PieSeries pie = NewPie(out control);
			control.Settings.RenderDevice = RenderDevice.OpenGL;

			pie.PieStyle = PieStyle.Torus;
			// Under OpenGL the torus style emits one Torus primitive per value instead of Pie
			// lines.
			Assert.Equal(4, TestHelpers.Drawn(control.Refresh).Starting("Torus ").Length);
			pie.PieStyle = PieStyle.SmoothEdgePie;
			pie.PieEdgePercent = 70;
			// The edge percent of 70 reaches the primitive as 50, so the value is capped there.
			Assert.Contains("edge=50", TestHelpers.Drawn(control.Refresh).Starting("SmoothEdgePie ")[0]);
		}

		[Fact]
		public void AnglesFollowBeginTotalAndDirection()
		{
			ChartControlBase control;
			PieSeries pie = NewPie(out control);
			control.Settings.RenderDevice = RenderDevice.OpenGL;
			pie.DataLabels.Visible = false;

			// With a 180 degree total drawn clockwise from 90, the first 10% slice takes 18
			// degrees, 90 down to 72. The last 40% slice takes 72 degrees and ends at 90 − 180 =
			// −90, so it starts at −18.
			pie.BeginAngle = 90;
			pie.TotalAngle = 180;
			pie.ClockwiseDirection = true;
			string[] slices = TestHelpers.Drawn(control.Refresh).Starting("Pie ");
			Assert.Contains("angles=(72,90)", slices[0]);
			Assert.Contains("angles=(-90,-18)", slices[3]);

			// Out-of-range angles are clamped on assignment: 400 becomes 360 and −5 becomes 0.
			pie.BeginAngle = 400;
			pie.TotalAngle = -5;
			Assert.Equal(360, pie.BeginAngle);
			Assert.Equal(0, pie.TotalAngle);
		}

		[Fact]
		public void LabelModesPlaceTextAndArrows()
		{
			ChartControlBase control;
			PieSeries pie = NewPie(out control);
			control.Settings.RenderDevice = RenderDevice.OpenGL;
			// The format shows each label's text and its detachment, so East prints as East|5.
			pie.DataLabels.Format = "<label>|<detachment>";

			pie.LabelMode = PieLabelMode.Center;
			string[] lines = TestHelpers.Drawn(control.Refresh);
			Assert.Empty(lines.Starting("Line "));
			// In Center mode there are no leader lines. East's text sits 12.5 units, half the
			// radius, from its shifted centre along 72 degrees: 26.55 + 12.5·cos72 ≈ 30.41 and
			// 29.76 + 12.5·sin72 ≈ 41.64.
			Assert.Equal("Text 'East|5' at=(30.41,41.64,25) align=Center", lines.Starting("Text")[1]);

			pie.LabelMode = PieLabelMode.Spider;
			lines = TestHelpers.Drawn(control.Refresh);
			// Spider mode uses three lines per label, twelve in all.
			Assert.Equal(12, lines.Starting("Line ").Length);
			// beside the pie: radius * 1.4 plus the largest horizontal detachment (5 * cos 72)
			Assert.Equal("Text 'East|5' at=(61.55,58.29,25) align=Left", lines.Starting("Text")[1]);
			// Labels on the left half are right-aligned and placed to the left of the pie, so the
			// text ends toward the slices.
			Assert.Equal("Text 'South|0' at=(-11.55,34.27,25) align=Right", lines.Starting("Text")[2]);
		}

		[Fact]
		public void EmptyOrZeroSumPieDrawsNothing()
		{
			ChartControlBase control = new ChartControlBase(null);
			PieSeries pie = (PieSeries)control.Charts[0].Series.Add(SeriesType.Pie);
			control.Settings.RenderDevice = RenderDevice.OpenGL;
			// A pie with no values draws no slices.
			Assert.Empty(TestHelpers.Drawn(control.Refresh).Starting("Pie "));

			// Two zero values sum to 0, and neither device draws a slice for them.
			pie.AddPie(0, 0);
			pie.AddPie(0, 0);
			Assert.Empty(TestHelpers.Drawn(control.Refresh).Starting("Pie "));
			control.Settings.RenderDevice = RenderDevice.GDIPlus;
			Assert.Empty(TestHelpers.Drawn(control.Refresh).Starting("Pie "));
		}

		[Fact]
		public void GetDataSeriesIncludesDetachments()
		{
			ChartControlBase control;
			PieSeries pie = NewPie(out control);

			// The first mask selects series and the second excludes them. Detachments come last,
			// after values and labels.
			DataSeriesCollection all = pie.GetDataSeries(DataSeriesMask.All, DataSeriesMask.None, false);
			Assert.Equal(new[] { "Values", "Labels", "Pie Detachments" }, all.Cast<DataSeries>().Select(d => d.Name));
			DataSeriesCollection noLabels = pie.GetDataSeries(DataSeriesMask.All, DataSeriesMask.Labels, false);
			Assert.Equal(new[] { "Values", "Pie Detachments" }, noLabels.Cast<DataSeries>().Select(d => d.Name));
		}
	}
}

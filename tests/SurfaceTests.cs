/*
 * Checks how a grid surface series colours, frames, positions and legends its values. It also
 * checks the triangle zone cutting beneath that and the grid editor for the values. NewSurface
 * gives every test one cell rising from 0 to 10 across x under OpenGL. Each test changes palette,
 * fill, frame or position options and compares the Surface lines that the redraw prints. A value
 * of 10 reaches height 50, so heights scale by 5 per unit.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xceed.Chart.GraphicsCore;
using Xunit;

namespace Xceed.Chart.Core.Tests
{
	public class SurfaceTests
	{
		// one cell: values 0 at the left edge, 10 at the right edge
		static GridSurfaceSeries NewSurface(out ChartControlBase control)
		{
			control = new ChartControlBase(null);
			control.Settings.RenderDevice = RenderDevice.OpenGL;
			GridSurfaceSeries surface = (GridSurfaceSeries)control.Charts[0].Series.Add(SeriesType.GridSurface);
			surface.Name = "Heat";
			surface.SetGridSize(2, 2);
			surface.SetValue(1, 0, 10);
			surface.SetValue(1, 1, 10);
			return surface;
		}

		static string[] LegendTexts(ChartControlBase control)
		{
			// Reads the legend item texts, which show either zone ranges or the series name
			// depending on the legend mode.
			return control.Charts[0].Legend.Data.Items.Cast<LegendDataItem>().Select(i => i.Text).ToArray();
		}

		[Fact]
		public void SurfaceDrawsZonesContoursAndZoneLegend()
		{
			ChartControlBase control;
			GridSurfaceSeries surface = NewSurface(out control);
			surface.Legend.Mode = SeriesLegendMode.SeriesCustom;

			string[] lines = TestHelpers.Drawn(control.Refresh);

			// the palette follows the axis ticks 0, 2, ... 10: five zones in each of the two triangles
			string[] colors = lines.Starting("SurfaceColor").Distinct().ToArray();
			Assert.Equal(new[] { "SurfaceColor 255,0,0,255", "SurfaceColor 255,165,0,255", "SurfaceColor 255,255,0,255", "SurfaceColor 144,238,144,255", "SurfaceColor 50,205,50,255" }, colors);
			// Five zones in each of the two triangles give ten colour lines, while only five
			// distinct colours appear.
			Assert.Equal(10, lines.Starting("SurfaceColor").Length);
			Assert.Contains("SurfaceVertex (50,50,0)", lines);
			// One normal is printed per triangle of the single cell.
			Assert.Equal(2, lines.Starting("SurfaceNormal").Length);
			// In SeriesCustom mode the legend lists one range per zone instead of the series name.
			Assert.Equal(new[] { "0 - 2", "2 - 4", "4 - 6", "6 - 8", "8 - 10" }, LegendTexts(control));

			surface.Legend.Mode = SeriesLegendMode.Series;
			control.Refresh();
			Assert.Equal(new[] { "Heat" }, LegendTexts(control));
		}

		[Fact]
		public void PaletteModesChooseTheZones()
		{
			ChartControlBase control;
			GridSurfaceSeries surface = NewSurface(out control);
			surface.Legend.Mode = SeriesLegendMode.SeriesCustom;

			surface.SyncPaletteWithAxisScale = false;
			// Without axis sync, PaletteSteps splits the 0 to 10 data range into equal parts: two
			// steps of 5.
			surface.PaletteSteps = 2;
			control.Refresh();
			Assert.Equal(new[] { "0 - 5", "5 - 10" }, LegendTexts(control));

			surface.AutomaticPalette = false;
			surface.Palette.Clear();
			surface.Palette.Add(7, Color.Blue);
			// Entries are added out of order as 7, 1, 4. The legend shows them sorted by value, so
			// zones run between neighbouring values.
			surface.Palette.Add(1, Color.Red);
			surface.Palette.Add(4, Color.Green);
			control.Refresh();
			Assert.Equal(new[] { "1 - 4", "4 - 7" }, LegendTexts(control));

			// smooth: colors interpolated by value, one legend item per palette value
			surface.SmoothPalette = true;
			surface.Palette.Clear();
			surface.Palette.Add(0, Color.Red);
			surface.Palette.Add(20, Color.Blue);
			string[] lines = TestHelpers.Drawn(control.Refresh);
			Assert.Equal(2, LegendTexts(control).Length);
			Assert.Contains("SurfaceColor 127,0,127,255", lines);
		}

		[Fact]
		public void ZoneTriangleCutsTheBandAndIsolines()
		{
			Palette palette = new Palette();
			palette.Add(0, Color.Red);
			palette.Add(5, Color.Green);
			palette.Add(10, Color.Blue);
			ZoneTriangle triangle = new ZoneTriangle();
			triangle.m_Palette = palette;
			triangle.m_Point1 = new SurfacePoint(new Vector(0, 0, 0), 0);
			triangle.m_Point2 = new SurfacePoint(new Vector(10, 0, 0), 10);
			triangle.m_Point3 = new SurfacePoint(new Vector(0, 0, 10), 10);
			// The arguments select the band between the palette values 5 and 10, which the result
			// bears out, since the band is filled with the green of value 5.
			triangle.SetIsolines(1, 2);

			// The band polygon starts where the value crosses 5. On the edges from point 1 that
			// happens halfway, at (5,0,0) and (0,0,5). The polygon then takes in the two corners
			// whose value is 10.
			Assert.Equal(new[] { "SurfaceColor 0,128,0,255", "SurfaceVertex (5,0,0)", "SurfaceVertex (10,0,0)", "SurfaceVertex (0,0,10)", "SurfaceVertex (0,0,5)" },
				TestHelpers.Drawn(triangle.RenderSingleColorPolygon));
			// Isoline 1, value 5, joins the two crossing points.
			Assert.Equal(new[] { "SurfaceVertex (5,0,0)", "SurfaceVertex (0,0,5)" }, TestHelpers.Drawn(() => triangle.RenderIsoline(1)));
			// Splitting edge 1–2 at the band keeps only the part from value 5 to 10.
			Assert.Equal(new[] { "SurfaceVertex (5,0,0)", "SurfaceVertex (10,0,0)" },
				TestHelpers.Drawn(() => triangle.RenderSplitLineExact(triangle.m_Point1, triangle.m_Point2)));

			triangle.SetIsolines(0, 1);
			// The band 0 to 5 covers just a corner of the triangle, so its polygon has three
			// vertices.
			Assert.Equal(3, TestHelpers.Drawn(triangle.RenderSingleColorPolygon).Starting("SurfaceVertex").Length);
		}

		[Fact]
		public void FlatSurfaceStandsAtItsPosition()
		{
			ChartControlBase control;
			GridSurfaceSeries surface = NewSurface(out control);
			surface.FillStyle = SurfaceFillStyle.Uniform;
			surface.FrameStyle = SurfaceFrameStyle.None;
			surface.DrawFlat = true;

			// Collects the distinct y values of all drawn vertices, which for a flat surface must
			// be a single height.
			Func<string[]> heights = () => TestHelpers.Drawn(control.Refresh).Starting("SurfaceVertex").Select(l => l.Split(',')[1]).Distinct().ToArray();
			Assert.Equal(new[] { "0.2" }, heights());
			surface.PositionMode = SurfacePositionMode.AxisEnd;
			Assert.Equal(new[] { "50" }, heights());
			surface.PositionMode = SurfacePositionMode.CustomValue;
			surface.PositionValue = 4;
			// A custom position of 4 lands at 4 × 5 = 20, on the same scale that maps 10 to 50.
			Assert.Equal(new[] { "20" }, heights());
		}

		[Fact]
		public void FillAndFrameStylesChooseWhatIsDrawn()
		{
			ChartControlBase control;
			GridSurfaceSeries surface = NewSurface(out control);

			surface.FillStyle = SurfaceFillStyle.Uniform;
			surface.FrameStyle = SurfaceFrameStyle.None;
			string[] lines = TestHelpers.Drawn(control.Refresh);
			Assert.Empty(lines.Starting("SurfaceColor"));
			// A uniform fill prints no per-zone colours, only the six vertices of the cell's two
			// triangles.
			Assert.Equal(6, lines.Starting("SurfaceVertex").Length);

			surface.FillStyle = SurfaceFillStyle.None;
			surface.FrameStyle = SurfaceFrameStyle.Dots;
			// Dots draw one vertex per grid point, four for a 2 by 2 grid.
			Assert.Equal(4, TestHelpers.Drawn(control.Refresh).Starting("SurfaceVertex").Length);
			surface.FrameStyle = SurfaceFrameStyle.Mesh;
			// The mesh draws the cell's four sides as segments of two vertices each.
			Assert.Equal(8, TestHelpers.Drawn(control.Refresh).Starting("SurfaceVertex").Length);
			surface.FrameStyle = SurfaceFrameStyle.MeshContour;
			// Contours add 20 vertices on top of the mesh's 8.
			Assert.Equal(8 + 2 * 2 * 5, TestHelpers.Drawn(control.Refresh).Starting("SurfaceVertex").Length);

			surface.FrameStyle = SurfaceFrameStyle.Mesh;
			surface.PaletteFrame = true;
			// With the palette applied to the frame, the four mesh lines emit five zone colours
			// each.
			Assert.Equal(4 * 5, TestHelpers.Drawn(control.Refresh).Starting("SurfaceColor").Length);
		}

		[Fact]
		public void TransparentSurfaceDrawsInTheAlphaPassAndNothingOnGdi()
		{
			ChartControlBase control;
			GridSurfaceSeries surface = NewSurface(out control);

			string[] lines = TestHelpers.Drawn(control.Refresh);
			// With an opaque fill, the fill effect is set before the first line properties are
			// drawn.
			Assert.True(Array.IndexOf(lines, "FillEffect diffuse=White") < Array.FindIndex(lines, l => l.StartsWith("LineProperties")));

			surface.FillEffect.Diffuse = Color.FromArgb(128, Color.White);
			lines = TestHelpers.Drawn(control.Refresh);
			// A translucent fill moves the surface after the lines, into a later pass, and its
			// vertex colours carry the alpha of 128.
			Assert.True(Array.FindIndex(lines, l => l.StartsWith("FillEffect")) > Array.FindIndex(lines, l => l.StartsWith("LineProperties")));
			Assert.Contains("SurfaceColor 255,0,0,128", lines);

			control.Settings.RenderDevice = RenderDevice.GDIPlus;
			// The GDI+ device draws no surface primitives at all.
			Assert.DoesNotContain(TestHelpers.Drawn(control.Refresh), l => l.StartsWith("Surface"));
		}

		[Fact]
		public void DataControlShowsAndEditsTheValues()
		{
			ChartControlBase control;
			GridSurfaceSeries surface = NewSurface(out control);
			surface.SetGridSize(3, 2);
			surface.SetValue(2, 1, 10);

			DataSeriesGrid grid = new DataSeriesGrid();
			// The returned user control hosts the given grid as its first child. It shows one
			// column per x index and one row per z index.
			UserControl userControl = surface.GetUserControl(grid);
			Assert.Same(grid, userControl.Controls[0]);
			Assert.Equal(3, grid.ColumnCount);
			Assert.Equal(2, grid.RowCount);
			Assert.Equal(10.0, grid[2, 1].Value);

			// The grid cell takes text. After the edit, column 1 of three, spread over 0 to 50, is
			// drawn at x 25 and at the top height of 50.
			grid[1, 0].Value = "40";
			surface.FillStyle = SurfaceFillStyle.Uniform;
			surface.FrameStyle = SurfaceFrameStyle.None;
			Assert.Contains("SurfaceVertex (25,50,0)", TestHelpers.Drawn(control.Refresh));
		}
	}
}

/*
 * Checks chart walls, their editor and point markers. The wall tests redraw under OpenGL and
 * compare the printed Bar and TexturePlanes lines. Those lines show how wall widths and visibility
 * place each wall box outside the 50-unit plot. The editor test drives the modal collection form
 * through TestHelpers.WhenShown. It shows that Cancel and OK both work on a copy and that only
 * assigning the result changes the chart. The marker test maps point styles to the primitives of
 * each scene.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using Xceed.Chart.GraphicsCore;
using Xceed.Chart.GraphicsGL;
using Xceed.Chart.Graphics2D;
using Xunit;

namespace Xceed.Chart.Core.Tests
{
	public class WallTests
	{
		[Fact]
		public void VisibleWallsDrawAsBoxesAlongTheirSides()
		{
			ChartControlBase control = new ChartControlBase(null);
			Chart chart = control.Charts[0];
			// The back wall gets its own fill and a width of 4. The others keep a width of 3 and
			// white fill.
			chart.Wall(ChartWallType.Back).FillEffect.Diffuse = Color.Blue;
			chart.Wall(ChartWallType.Back).Width = 4;

			string[] lines = TestHelpers.Drawn(() => control.Settings.RenderDevice = RenderDevice.OpenGL);
			// Each wall box sits outside the 0 to 50 plot. The left wall of width 3 spans x −3 to
			// 0 (centre −1.5), the back wall spans z 50 to 54 (centre 52), and the floor spans y
			// −3 to 0. Lengths are 53 = 50 + 3.
			Assert.Equal(new[]
			{
				"Bar center=(-1.5,23.5,27) size=(3,53,54) fill=White border=1/DarkGray",
				"Bar center=(23.5,23.5,52) size=(53,53,4) fill=Blue border=1/DarkGray",
				"Bar center=(23.5,-1.5,27) size=(53,3,54) fill=White border=1/DarkGray",
			}, lines.Starting("Bar "));

			// a visible wall widens the outer bounds; a negative width clamps at 0
			chart.Wall(ChartWallType.Right).Visible = true;
			chart.Wall(ChartWallType.Left).Width = -2;
			lines = TestHelpers.Drawn(control.Refresh).Starting("Bar ");
			// Four visible walls now draw. The left wall has width 0, so it is centred on x 0 with
			// no thickness.
			Assert.Equal(4, lines.Length);
			Assert.Equal("Bar center=(0,23.5,27) size=(0,53,54) fill=White border=1/DarkGray", lines[0]);
			// The right wall spans x 50 to 53, which pushes the outer end X to 53.
			Assert.Equal("Bar center=(51.5,23.5,27) size=(3,53,54) fill=White border=1/DarkGray", lines[2]);
			Assert.Equal(53, chart.m_fOuterEndX);

			// with a texture current, each wall sets the texture planes of its own face
			((SceneGL)control.m_ChartControlScene).CurrentTexture = new GLTexture();
			// Each wall prints its texture planes in drawing order: left, back, right, then the
			// floor, whose planes differ.
			Assert.Equal(new[]
			{
				"TexturePlanes (0,-3,0) (0,50,0) (0,-3,54)",
				"TexturePlanes (0,-3,0) (0,50,0) (53,-3,0)",
				"TexturePlanes (0,-3,0) (0,50,0) (0,-3,54)",
				"TexturePlanes (0,0,0) (0,0,54) (53,0,0)",
			}, TestHelpers.Drawn(control.Refresh).Starting("TexturePlanes "));
		}

		[Fact]
		public void WallCloneAndInteractivityDescriptions()
		{
			ChartControlBase control = new ChartControlBase(null);
			// A second chart is added so the wall belongs to the chart at index 1.
			control.Charts.AddEx(new Chart());
			Chart chart = control.Charts[1];
			ChartWall back = chart.Wall(ChartWallType.Back);

			// The clone owns its width and fill, so changing them leaves the back wall at 3 and
			// white. It still points to the same chart.
			ChartWall clone = (ChartWall)back.Clone();
			clone.Width = 9;
			clone.FillEffect.Diffuse = Color.Red;
			Assert.Equal(3, back.Width);
			Assert.Equal(Color.White, back.FillEffect.Diffuse);
			Assert.Same(chart, clone.m_Chart);

			// The event description and the object description both carry the index pair 1 and 1.
			Assert.Equal("<Wall> <parameter value = \"1\"/> <parameter value = \"1\"/>  </Wall>", back.GetEventDescription(0));
			ObjectDescription description = new ObjectDescription();
			back.GetObjectDescription(0, ref description);
			Assert.Same(back, description.m_Object);
			Assert.Equal(new[] { 1, 1 }, description.m_arrIndices);
			Assert.Equal(ChartElement.ChartWall, back.GetChartElement());
		}

		[Fact]
		public void WallCollectionEditorEditsACopy()
		{
			ChartControlBase control = new ChartControlBase(null);
			Chart chart = control.Charts[0];
			ChartWallCollection original = chart.Walls;
			PropertyDescriptor property = TypeDescriptor.GetProperties(chart)["Walls"];
			// The Walls property uses a modal UI type editor.
			UITypeEditor editor = (UITypeEditor)property.GetEditor(typeof(UITypeEditor));
			Assert.Equal(UITypeEditorEditStyle.Modal, editor.GetEditStyle(null));

			string[] names = null;
			int[] images = null;
			bool hasToolbar = true;
			// The handler must be registered before EditValue, because the modal loop blocks until
			// the form is closed.
			TestHelpers.WhenShown<ChartWallCollectionForm>(form =>
			{
				names = form.m_ListView.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
				images = form.m_ListView.Items.Cast<ListViewItem>().Select(i => i.ImageIndex).ToArray();
				hasToolbar = form.Controls.OfType<ToolStrip>().Any();
				((ChartWall)form.m_CollectionOut[1]).Width = 7;
			}, DialogResult.Cancel);
			// Cancel returns the very same collection that was passed in.
			Assert.Same(original, editor.EditValue(null, null, original));
			// The form lists the five walls in collection order, with image indices 21 to 25, and
			// has no toolbar.
			Assert.Equal(new[] { "Left", "Back", "Right", "Front", "Floor" }, names);
			Assert.Equal(new[] { 21, 22, 23, 24, 25 }, images);
			Assert.False(hasToolbar);
			Assert.Equal(3, chart.Wall(ChartWallType.Back).Width);

			TestHelpers.WhenShown<ChartWallCollectionForm>(form => ((ChartWall)form.m_CollectionOut[1]).Width = 7, DialogResult.OK);
			// OK returns a new collection. Only assigning it through the property changes the
			// chart and rebinds each wall to that chart. The old collection keeps width 3.
			object edited = editor.EditValue(null, null, original);
			Assert.NotSame(original, edited);
			property.SetValue(chart, edited);
			Assert.Equal(7, chart.Wall(ChartWallType.Back).Width);
			Assert.Same(chart, chart.Wall(ChartWallType.Back).m_Chart);
			Assert.Equal(3, ((ChartWall)original[1]).Width);
		}

		[Fact]
		public void MarkersGiveThePrimitiveOfTheirStyle()
		{
			SceneGL scene = new SceneGL();
			SceneGDI sceneGDI = new SceneGDI();
			Markers markers = new Markers();
			markers.Width = 4;
			markers.Height = 6;
			markers.Depth = 8;

			markers.Style = PointStyle.Star;
			// A star marker reuses the scene's shared star primitive.
			Assert.Same(scene.Star, markers.GetMarkerPrimitive(scene, new Vector(1, 2, 3), 5));
			markers.Style = PointStyle.Sphere;
			GLPrimitive sphere = markers.GetMarkerPrimitive(scene, new Vector(1, 2, 3), 5);
			// With AutoDepth on, a sphere takes its depth from the size argument 5.
			Assert.Equal("Sphere center=(1,2,3) size=(4,6,5)", sphere.Describe());
			markers.AutoDepth = false;
			// With AutoDepth off, the marker's own depth of 8 is used.
			Assert.Equal("Sphere center=(1,2,3) size=(4,6,8)", markers.GetMarkerPrimitive(scene, new Vector(1, 2, 3), 5).Describe());
			markers.Style = PointStyle.Cylinder;
			// The cylinder primitive is reported at the origin, and its size lists the marker's
			// depth before its height.
			Assert.Equal("Cylinder center=(0,0,0) size=(4,8,6)", markers.GetMarkerPrimitive(scene, new Vector(1, 2, 3), 5).Describe());

			// The sphere style still selected maps to the 2D ellipse primitive. Inverted cone and
			// star map to the inverted triangle and the pentagram.
			Assert.Same(sceneGDI.Ellipse, markers.GetMarkerPrimitive2D(sceneGDI));
			markers.Style = PointStyle.InvertedCone;
			Assert.Same(sceneGDI.InvertedTriangle, markers.GetMarkerPrimitive2D(sceneGDI));
			markers.Style = PointStyle.Star;
			Assert.Same(sceneGDI.Pentagram, markers.GetMarkerPrimitive2D(sceneGDI));

			ChartControlBase control = new ChartControlBase(null);
			markers.UpdateBackpointers(control.Charts[0]);
			// The clone has its own width and fill, and it keeps the chart set by
			// UpdateBackpointers. The original keeps its default fill of 128,128,255.
			Markers clone = (Markers)markers.Clone();
			clone.Width = 1;
			clone.FillEffect.Diffuse = Color.Red;
			Assert.Equal(4, markers.Width);
			Assert.Equal(Color.FromArgb(128, 128, 255), markers.FillEffect.Diffuse);
			Assert.Same(control.Charts[0], clone.m_Chart);
		}
	}
}

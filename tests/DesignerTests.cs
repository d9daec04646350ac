/*
 * Drives the designer editors through their dialogs and type descriptors. The legend item dialog
 * and the settings object editor must change only copies until OK. The data series converter shows
 * ValueFormat only for double series, and the data binding manager expands in the property grid
 * with EnableDataBinding visible. An interactivity operations collection clones its items and gets
 * its collection editor from its attributes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using Xceed.Chart.GraphicsCore;
using Xceed.Chart.Graphics2D;
using Xceed.Chart.Utilities;
using Xunit;

namespace Xceed.Chart.Core.Tests
{
	public class DesignerTests
	{
		[Fact]
		public void LegendItemDialogEditsACopy()
		{
			LegendDataItemCollection items = new LegendDataItemCollection();
			items.Add(new LegendDataItem { Text = "A" });
			items.Add(new LegendDataItem { Text = "B" });

			LegendDataItemCollectionForm dialog = new LegendDataItemCollectionForm(true);
			dialog.m_CollectionIn = items;
			string[] names = null;
			string tooltip = null;
			// Inside the shown dialog, the second copy is edited and an item is added, then the
			// first copy is selected and deleted. This leaves the edited copy and the new item.
			TestHelpers.WhenShown<LegendDataItemCollectionForm>(form =>
			{
				names = form.m_ListView.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
				tooltip = form.m_AddButton.ToolTipText;
				((LegendDataItem)form.m_CollectionOut[1]).Text = "Edited";
				form.m_AddButton.PerformClick();
				form.m_ListView.Items[0].Selected = true;
				// Deleting index 0 of 3 items leaves 2 and selects Min(0, 1) = 0.
				form.m_DeleteButton.PerformClick();
			}, DialogResult.OK);

			Assert.Equal(DialogResult.OK, dialog.ShowDialog());
			// The names come from the list index, not from the item text, which here is A and B.
			Assert.Equal(new[] { "Legend item - 0", "Legend item - 1" }, names);
			Assert.Equal("Add legend item", tooltip);
			Assert.IsType<LegendDataItemCollection>(dialog.m_CollectionOut);
			// The added item has empty text, and the result keeps the type that the derived form's
			// CreateCollection makes.
			Assert.Equal(new[] { "Edited", "" }, dialog.m_CollectionOut.Cast<LegendDataItem>().Select(i => i.Text));
			// The originals still read A and B because OnLoad filled m_CollectionOut with clones,
			// not with the items themselves.
			Assert.Equal(new[] { "A", "B" }, items.Cast<LegendDataItem>().Select(i => i.Text));
		}

		[Fact]
		public void SettingsEditorEditsACopyThatTheControlTakes()
		{
			ChartControlBase control = new ChartControlBase(null);
			Settings original = control.Settings;
			PropertyDescriptor property = TypeDescriptor.GetProperties(control)["Settings"];
			// The editor is found through the attributes of the Settings property, the same way
			// the property grid finds it.
			UITypeEditor editor = (UITypeEditor)property.GetEditor(typeof(UITypeEditor));
			Assert.IsType<ObjectEditor>(editor);

			// Changes the render device on the object the editor's grid shows, which is the clone.
			Action<Form> edit = form => ((Settings)form.Controls.OfType<PropertyGrid>().Single().SelectedObject).RenderDevice = RenderDevice.OpenGL;
			TestHelpers.WhenShown(edit, DialogResult.Cancel);
			// On Cancel the same instance comes back. Only the clone was changed, so the original
			// still reads GDIPlus and the control keeps its GDI+ scene.
			Assert.Same(original, editor.EditValue(null, null, original));
			Assert.Equal(RenderDevice.GDIPlus, original.RenderDevice);
			Assert.IsType<SceneGDI>(control.m_ChartControlScene);

			TestHelpers.WhenShown(edit, DialogResult.OK);
			object edited = editor.EditValue(null, null, original);
			// Assigning the edited copy through the property descriptor is what makes the control
			// switch to an OpenGL scene.
			property.SetValue(control, edited);
			Assert.Same(edited, control.Settings);
			Assert.IsType<SceneGL>(control.m_ChartControlScene);
			// Settings changed after the assignment still reach the new scene, so the control
			// stays linked to the object it was given.
			control.Settings.JitteringSteps = 5;
			Assert.Equal(5, control.m_ChartControlScene.JitteringSteps);
		}

		[Fact]
		public void DataSeriesConverterShowsValueFormatForDoublesOnly()
		{
			DataSeries values = new DataSeries(DataSeriesType.Double, "Values", DataSeriesMask.Values);
			DataSeries labels = new DataSeries(DataSeriesType.String, "Labels", DataSeriesMask.Labels);
			TypeConverter converter = TypeDescriptor.GetConverter(values);
			Assert.IsType<DataSeriesConverter>(converter);
			Assert.True(converter.GetPropertiesSupported(null));

			// Lists the property names the converter offers for a series, passing a context whose
			// Instance is that series.
			Func<DataSeries, string[]> names = ds => converter.GetProperties(new TestHelpers.Context { Instance = ds }, ds, null).Cast<PropertyDescriptor>().Select(p => p.Name).ToArray();
			Assert.Contains("ValueFormat", names(values));
			Assert.DoesNotContain("ValueFormat", names(labels));
			Assert.Contains("Name", names(labels));
			// Without a context the converter gives no properties at all.
			Assert.Null(converter.GetProperties(null, values, null));
		}

		[Fact]
		public void DataBindingManagerExpandsShowingEnableDataBinding()
		{
			ChartControlBase control = new ChartControlBase(null);
			TypeConverter converter = TypeDescriptor.GetConverter(control.DataBindingManager);
			Assert.IsType<BrowseablePropertyConverter>(converter);
			Assert.True(converter.GetPropertiesSupported(null));
			PropertyDescriptor enable = converter.GetProperties(null, control.DataBindingManager, null)["EnableDataBinding"];
			// Data binding is enabled by default.
			Assert.Equal(true, enable.GetValue(control.DataBindingManager));
		}

		[Fact]
		public void InteractivityOperationsCloneAndEditor()
		{
			InteractivityOperationsCollection operations = new InteractivityOperationsCollection();
			LegendDataItem item = new LegendDataItem { Text = "op" };
			operations.Add(item);

			InteractivityOperationsCollection clone = (InteractivityOperationsCollection)operations.Clone();
			// Clone copies each item instead of sharing it, giving a new instance with the same
			// text.
			Assert.NotSame(item, clone[0]);
			Assert.Equal("op", ((LegendDataItem)clone[0]).Text);

			// The editor comes from the collection type's attributes, not from creating it
			// directly.
			object editor = TypeDescriptor.GetEditor(operations, typeof(UITypeEditor));
			Assert.IsType<InteractivityOperationsCollectionEditor>(editor);
			Assert.IsAssignableFrom<CollectionEditor>(editor);
		}
	}
}

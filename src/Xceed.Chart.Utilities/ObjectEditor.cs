/*
 * Edits a clone of a value in a modal property grid. It returns the clone on OK and the untouched
 * original on any other result, so a caller that stores the result only gets changes the user
 * accepted. The value must implement ICloneable, or the cast throws InvalidCastException.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Xceed.Chart.Utilities
{
	/// <summary>
	/// Edits a copy of an object in a modal property grid; OK returns the copy, Cancel the original
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class ObjectEditor : UITypeEditor
	{
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// Only the copy is shown in the grid, so Cancel discards every change.
			object copy = ((ICloneable)value).Clone();

			Form form = new Form();
			form.Text = "Object Editor";

			PropertyGrid propertyGrid = new PropertyGrid();
			propertyGrid.Dock = DockStyle.Fill;
			propertyGrid.SelectedObject = copy;

			Panel buttonPanel = new Panel();
			buttonPanel.Dock = DockStyle.Bottom;
			buttonPanel.Height = 32;

			Button okButton = new Button();
			okButton.Text = "OK";
			okButton.DialogResult = DialogResult.OK;
			okButton.Dock = DockStyle.Right;

			Button cancelButton = new Button();
			cancelButton.Text = "Cancel";
			cancelButton.DialogResult = DialogResult.Cancel;
			cancelButton.Dock = DockStyle.Right;

			buttonPanel.Controls.Add(okButton);
			buttonPanel.Controls.Add(cancelButton);
			form.Controls.Add(propertyGrid);
			form.Controls.Add(buttonPanel);
			form.AcceptButton = okButton;
			form.CancelButton = cancelButton;

			DialogResult result = form.ShowDialog();
			// A form shown with ShowDialog is not disposed when it closes, so it is disposed here
			// before returning.
			form.Dispose();
			if (result == DialogResult.OK)
				return copy;

			return value;
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// Modal makes the property grid show an ellipsis button that opens EditValue.
			return UITypeEditorEditStyle.Modal;
		}
	}
}

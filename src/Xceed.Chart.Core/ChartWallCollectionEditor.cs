using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Resources;

namespace Xceed.Chart.Core
{
  [EditorBrowsable( EditorBrowsableState.Never )]
  class ChartWallCollectionEditor : UITypeEditor
  {
    public override object EditValue( ITypeDescriptorContext context/*
      The ITypeDescriptorContext allows access to the properties
      and data within the control presently in the properties grid */,
      IServiceProvider provider, object inObj/*
      The object passed into the method is the actual data of whatever is being edited*/ )
    {
      // Make the properties form to edit the object, passing in the object itself.
      ChartWallCollectionForm wallCollEditForm = new ChartWallCollectionForm( true );
      // The form edits the collection passed in; the edited result is read from m_CollectionOut.
      wallCollEditForm.m_CollectionIn = (ChartWallCollection) inObj;

      // Show the form.
      System.Windows.Forms.DialogResult result = wallCollEditForm.ShowDialog();
      wallCollEditForm.Dispose();
      // On Cancel the original object is returned, so the grid records no change. Any other result
      // replaces the value with the form's output.
      if( result == System.Windows.Forms.DialogResult.Cancel )
      {
        // The form was cancelled, so we keep the original value.
        return inObj;
      }

      return wallCollEditForm.m_CollectionOut;
    }

    /// <summary>
    /// Modal makes the property grid show a button that opens the dialog.
    /// </summary>
    public override UITypeEditorEditStyle GetEditStyle(
      ITypeDescriptorContext context )
    {
      // indicate modal editing
      return UITypeEditorEditStyle.Modal;
    }
  } // class ChartWallCollectionEditor
} 

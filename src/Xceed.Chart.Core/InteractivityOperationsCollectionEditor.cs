using System;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace Xceed.Chart.Core
{
	/// <summary>
	/// The designer's editor of an interactivity operations collection
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class InteractivityOperationsCollectionEditor : CollectionEditor
	{
		public InteractivityOperationsCollectionEditor()
			: base(typeof(InteractivityOperationsCollection))
		{
		}
	}
}

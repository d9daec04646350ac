using System;
using System.ComponentModel;

namespace Xceed.Chart.Utilities
{
	/// <summary>
	/// Lets an object expand in the property grid
	/// </summary>
	public class BrowseablePropertyConverter : ExpandableObjectConverter
	{
	}
}

using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using Xceed.Chart.Utilities;

namespace Xceed.Chart.Core
{
	/// <summary>
	/// The walls of a chart
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Editor(typeof(ChartWallCollectionEditor), typeof(UITypeEditor))]
	public class ChartWallCollection : TypedArrayList
	{
	}
}

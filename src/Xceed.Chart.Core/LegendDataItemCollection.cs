using System;
using System.Runtime.InteropServices;
using Xceed.Chart.Utilities;

namespace Xceed.Chart.Core
{
	/// <summary>
	/// The items of a legend
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class LegendDataItemCollection : TypedArrayList
	{
	}
}

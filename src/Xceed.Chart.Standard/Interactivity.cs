using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Xceed.Chart.Standard
{
	/// <summary>
	/// The interactivity features of a chart element
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class Interactivity
	{
	}
}

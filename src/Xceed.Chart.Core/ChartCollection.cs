using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Xceed.Chart.Utilities;

namespace Xceed.Chart.Core
{
	/// <summary>
	/// The charts of a chart control
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class ChartCollection : TypedArrayList
	{
		public new Chart this[int index]
		{
			get { return (Chart)base[index]; }
		}
	}
}

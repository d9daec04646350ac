using System;
using System.Runtime.InteropServices;
using Xceed.Chart.Standard;

namespace Xceed.Chart.Core
{
	/// <summary>
	/// The interactivity features of a surface series
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class SurfaceSeriesInteractivity : Interactivity
	{
	}
}

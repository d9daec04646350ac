using System;

namespace Xceed.Chart.Core
{
	/// <summary>
	/// The axes an axis is positioned on; none can be set here, so none is active
	/// </summary>
	[Serializable]
	internal class AxisPositionCollection
	{
		internal Axis GetActiveXAxis()
		{
			return null;
		}

		internal Axis GetActiveYAxis()
		{
			return null;
		}

		internal Axis GetActiveZAxis()
		{
			return null;
		}
	}
}

/*
 * Reports a chart element kind and describes events and objects by numeric ID.
 */
using System;

namespace Xceed.Chart.Core
{
	internal interface IInteractivityCallback
	{
		ChartElement GetChartElement();
		string GetEventDescription(int nID);
		void GetObjectDescription(int nID, ref ObjectDescription objectDescription);
	}
}

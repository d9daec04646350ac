using System;
using System.Drawing;
using Xceed.Chart.Core;
using Xceed.Chart.Standard;

namespace PieChart
{
	/// <summary>
	/// Draws a pie of four named slices, one detached, in GDI+ and in OpenGL, then lists the legend
	/// </summary>
	class Program
	{
		static void Main()
		{
			ChartControlBase control = new ChartControlBase(null);
			Chart chart = control.Charts[0];

			PieSeries pie = (PieSeries)chart.Series.Add(SeriesType.Pie);
			pie.Name = "Sales";
			pie.DataLabels.Format = "<label>: <value>";
			pie.AddPie(10, 0, "North");
			pie.AddPie(20, 5, "East");
			pie.AddPie(30, 0, "South");
			pie.AddPie(40, 0, "West");

			Console.WriteLine("== GDI+ ==");
			control.Refresh();

			Console.WriteLine("== OpenGL ==");
			control.Settings.RenderDevice = RenderDevice.OpenGL;

			Console.WriteLine("== Legend ==");
			foreach (LegendDataItem item in chart.Legend.Data.Items)
				Console.WriteLine(item.Text);
		}
	}
}

using System;
using System.Windows.Forms;

namespace Xceed.Chart.Core
{
	/// <summary>
	/// The grid in which the data user controls show the values of a series
	/// </summary>
	public class DataSeriesGrid : DataGridView
	{
	}
}

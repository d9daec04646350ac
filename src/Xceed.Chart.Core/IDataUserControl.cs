/*
 * Supplies a Windows Forms user control built around a given data grid.
 */
using System;
using System.Windows.Forms;

namespace Xceed.Chart.Core
{
	internal interface IDataUserControl
	{
		UserControl GetUserControl(DataSeriesGrid grid);
	}
}

/*
 * Lays a surface's values out row by row in a grid, with one more column than the surface has X
 * cells. Each edited cell is written back into the same values data series at the matching flat
 * index.
 */
using System;
using System.Windows.Forms;
using Xceed.Chart.Utilities;

namespace Xceed.Chart.Core
{
	/// <summary>
	/// Shows the values of a surface in a grid, one grid row per row of the surface, and writes edits back
	/// </summary>
	internal class SurfaceDataUserControl : UserControl
	{
		internal DataSeriesGrid			m_Grid;
		internal DataSeries				m_Values;
		internal int					m_nColumnCount;

		internal SurfaceDataUserControl(DataSeriesGrid grid, SurfaceSeriesBase series)
		{
			m_Grid = grid;
			m_Values = (DataSeries)series.GetDataSeries(DataSeriesMask.Values, DataSeriesMask.None, false)[0];
			m_nColumnCount = series.GetCellCountX() + 1;

			m_Grid.Dock = DockStyle.Fill;
			m_Grid.AllowUserToAddRows = false;
			m_Grid.ColumnCount = m_nColumnCount;
			// Rounds up: 10 values in 4 columns need 3 rows, and the last row is only partly
			// filled.
			m_Grid.RowCount = (m_Values.Count + m_nColumnCount - 1) / m_nColumnCount;

			for (int i = 0; i < m_Values.Count; i++)
				m_Grid[i % m_nColumnCount, i / m_nColumnCount].Value = m_Values[i];

			// The handler is attached only after the initial fill, so loading the cells does not
			// write the values straight back.
			m_Grid.CellValueChanged += new DataGridViewCellEventHandler(OnCellValueChanged);
			Controls.Add(m_Grid);
		}

		private void OnCellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			int nIndex = e.RowIndex * m_nColumnCount + e.ColumnIndex;

			// Cells beyond the last value, in the partly filled last row, are ignored.
			if (nIndex < m_Values.Count)
				m_Values[nIndex] = CommonFunctions.ToDouble(m_Grid[e.ColumnIndex, e.RowIndex].Value);
		}
	}
}

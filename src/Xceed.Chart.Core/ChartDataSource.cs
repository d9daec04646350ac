/*
 * Wraps a DataTable, taken directly or as the first table of a DataSet. It forwards row changes
 * and deletions as a RowUpdated event, and copies table columns into the data series whose names
 * match them.
 */
using System;
using System.Data;

namespace Xceed.Chart.Core
{
	/// <summary>
	/// A data table that fills the data series of a chart from its columns, by name
	/// </summary>
	internal class ChartDataSource
	{
		internal DataTable				m_DataTable;

		internal event EventHandler		RowUpdated;

		internal ChartDataSource(object dataSource)
		{
			if (dataSource is DataTable)
				m_DataTable = (DataTable)dataSource;
			else if (dataSource is DataSet)
				m_DataTable = ((DataSet)dataSource).Tables[0];
			else
				throw new ArgumentException("A data source must be a DataTable or a DataSet.", "dataSource");

			ReAttachEvent();
		}

		internal void ReAttachEvent()
		{
			// Removing the handlers before adding them keeps them from being attached twice when
			// this runs again.
			m_DataTable.RowChanged -= new DataRowChangeEventHandler(OnRowChanged);
			m_DataTable.RowDeleted -= new DataRowChangeEventHandler(OnRowChanged);
			m_DataTable.RowChanged += new DataRowChangeEventHandler(OnRowChanged);
			m_DataTable.RowDeleted += new DataRowChangeEventHandler(OnRowChanged);
		}

		internal string[] GetColumnNames()
		{
			string[] arrNames = new string[m_DataTable.Columns.Count];

			for (int i = 0; i < arrNames.Length; i++)
				arrNames[i] = m_DataTable.Columns[i].ColumnName;

			return arrNames;
		}

		internal DataSet GetScheme()
		{
			DataSet dataSet = new DataSet();
			// Clone copies the columns and constraints but no rows.
			dataSet.Tables.Add(m_DataTable.Clone());
			return dataSet;
		}

		internal void FillChartSeries(Chart chart)
		{
			foreach (SeriesBase series in chart.m_Series)
			{
				foreach (DataSeries ds in series.GetDataSeries(DataSeriesMask.All, DataSeriesMask.None, false))
				{
					// Data series without a matching column keep their values.
					if (!m_DataTable.Columns.Contains(ds.Name))
						continue;

					ds.Clear();

					foreach (DataRow row in m_DataTable.Rows)
					{
						// Deleted rows are skipped, since their values can no longer be read.
						if (row.RowState != DataRowState.Deleted)
							ds.Add(row[ds.Name]);
					}
				}
			}
		}

		private void OnRowChanged(object sender, DataRowChangeEventArgs e)
		{
			if (RowUpdated != null)
				RowUpdated(this, EventArgs.Empty);
		}
	}
}

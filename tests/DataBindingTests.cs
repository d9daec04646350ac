/*
 * Checks that a DataTable bound to a chart through the control's DataBindingManager fills a pie
 * series from its Values, Labels and Pie Detachments columns. It also checks that row changes
 * refill the series only while binding is enabled, and that sources can be added singly or as a
 * list, cleared, and refused when given a string.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace Xceed.Chart.Core.Tests
{
	public class DataBindingTests
	{
		/// <summary>
		/// Two rows: North 10, and South 30 with its slice detached by 5. The column names are the
		/// ones the manager later reports back.
		/// </summary>
		static DataTable NewTable()
		{
			DataTable table = new DataTable("Sales");
			table.Columns.Add("Values", typeof(double));
			table.Columns.Add("Labels", typeof(string));
			table.Columns.Add("Pie Detachments", typeof(double));
			table.Rows.Add(10.0, "North", 0.0);
			table.Rows.Add(30.0, "South", 5.0);
			return table;
		}

		static PieSeries BoundPie(ChartControlBase control, DataTable table)
		{
			PieSeries pie = (PieSeries)control.Charts[0].Series.Add(SeriesType.Pie);
			// The chart is tied to the table through the index that AddDataSource returns, which
			// is 0 for the first source.
			control.Charts[0].DataSourceIndex = control.DataBindingManager.AddDataSource(table);
			return pie;
		}

		[Fact]
		public void TableFillsTheBoundChartAndRedraws()
		{
			ChartControlBase control = new ChartControlBase(null);
			control.Settings.RenderDevice = RenderDevice.OpenGL;
			DataTable table = NewTable();
			PieSeries pie = BoundPie(control, table);
			DataBindingManager manager = control.DataBindingManager;

			Assert.Equal(1, manager.DataSourcesCount());
			Assert.Equal(new[] { "Values", "Labels", "Pie Detachments" }, manager.GetColumnNames(0));
			DataSet scheme = manager.GetDataScheme(0);
			Assert.Equal(3, scheme.Tables[0].Columns.Count);
			// The scheme copies the three columns but none of the rows.
			Assert.Equal(0, scheme.Tables[0].Rows.Count);
			// With a single source, indices 1 and -1 are both out of range and give null instead
			// of throwing.
			Assert.Null(manager.GetColumnNames(1));
			Assert.Null(manager.GetDataScheme(-1));

			string[] lines = TestHelpers.Drawn(manager.UpdateChartControl);
			// The expected values agree with slices in proportion to the values. North, 10 of 40,
			// spans 0 to 90 degrees, and South spans 90 to 360. South, detached by 5, has its
			// center moved toward its mid angle of 225 degrees: 25 - 5 × 0.707 ≈ 21.46 on x and on
			// y.
			Assert.Equal(new[]
			{
				"Pie center=(25,25,25) angles=(0,90) radius=25 depth=25 edge=0 fill=Red border=1/Black",
				"Pie center=(21.46,21.46,25) angles=(90,360) radius=25 depth=25 edge=0 fill=Red border=1/Black",
			}, lines.Starting("Pie "));
			Assert.Equal(new[] { "North", "South" }, Enumerable.Range(0, 2).Select(i => (string)pie.m_Labels[i]));
		}

		[Fact]
		public void RowChangesRefillUnlessDisabled()
		{
			ChartControlBase control = new ChartControlBase(null);
			DataTable table = NewTable();
			PieSeries pie = BoundPie(control, table);

			// No update is called, so adding a row must refill the series by itself, giving 3
			// values.
			table.Rows.Add(60.0, "East", 0.0);
			Assert.Equal(3, pie.m_Values.Count);
			table.Rows[0]["Values"] = 15.0;
			Assert.Equal(15.0, pie.m_Values[0]);
			// AcceptChanges first turns South into an unchanged row, so Delete only marks it
			// deleted and it stays in Rows. The series must still drop it, leaving 15 and 60.
			table.AcceptChanges();
			table.Rows[1].Delete();
			Assert.Equal(new[] { 15.0, 60.0 }, Enumerable.Range(0, pie.m_Values.Count).Select(i => (double)pie.m_Values[i]));

			// Once binding is disabled, even an explicit UpdateChartControl keeps the two values
			// already there.
			control.DataBindingManager.EnableDataBinding = false;
			table.Rows.Add(1.0, "West", 0.0);
			control.DataBindingManager.UpdateChartControl();
			Assert.Equal(2, pie.m_Values.Count);
		}

		[Fact]
		public void SourcesAreAddedClearedAndChecked()
		{
			ChartControlBase control = new ChartControlBase(null);
			DataBindingManager manager = control.DataBindingManager;
			DataSet dataSet = new DataSet();
			dataSet.Tables.Add(NewTable());

			// The DataSet counts as one source, and the column names for index 1 are those of its
			// first table.
			manager.AddDataSources(new object[] { NewTable(), dataSet });
			Assert.Equal(2, manager.DataSourcesCount());
			Assert.Equal("Labels", manager.GetColumnNames(1)[1]);

			manager.ClearDataSourcesCollection();
			Assert.Equal(0, manager.DataSourcesCount());
			// A string is neither a table nor a data set, so AddDataSource throws
			// ArgumentException.
			Assert.Throws<ArgumentException>(() => manager.AddDataSource("not a table"));
		}
	}
}

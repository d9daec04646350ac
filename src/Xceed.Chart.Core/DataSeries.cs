/*
 * Stores the values of one named role of a series, with a value type and a mask flag. Add and the
 * indexer convert values on the way in, so they store doubles in a Double series. Evaluate sums
 * absolute values over the index ranges of a subset.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Xceed.Chart.Utilities;

namespace Xceed.Chart.Core
{
	/// <summary>
	/// A named list of values (doubles or strings) of a series
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[TypeConverter(typeof(DataSeriesConverter))]
	public class DataSeries
	{
		internal DataSeriesType			m_DataSeriesType;
		internal string					m_sName;
		internal DataSeriesMask			m_DataSeriesMask;
		internal ArrayList				m_arrValues = new ArrayList();
		internal ValueFormatting		m_ValueFormat = new ValueFormatting();

		public DataSeries(DataSeriesType type, string sName, DataSeriesMask mask)
		{
			m_DataSeriesType = type;
			m_sName = sName;
			m_DataSeriesMask = mask;
		}

		[Category("General")]
		[Description("The name of the data series")]
		public string Name
		{
			get { return m_sName; }
		}

		[Category("General")]
		[Description("The type of the values of the data series")]
		public DataSeriesType DataSeriesType
		{
			get { return m_DataSeriesType; }
		}

		[Category("Formatting")]
		[Description("Controls the formatting of the values of the data series")]
		public ValueFormatting ValueFormat
		{
			get { return m_ValueFormat; }
			set { m_ValueFormat = value; }
		}

		[Category("General")]
		[Description("The number of values in the data series")]
		public int Count
		{
			get { return m_arrValues.Count; }
		}

		public object this[int index]
		{
			get { return m_arrValues[index]; }
			set { m_arrValues[index] = ToStoredValue(value); }
		}

		public void Add(object value)
		{
			m_arrValues.Add(ToStoredValue(value));
		}

		public void Clear()
		{
			m_arrValues.Clear();
		}

		/// <summary>
		/// Evaluates a function over a subset of the values: ABSSUM, the sum of the absolute values
		/// </summary>
		public double Evaluate(string sFunction, DataSeriesSubset subset)
		{
			// Any other function name throws ArgumentException.
			if (sFunction != "ABSSUM")
				throw new ArgumentException("Unknown function: " + sFunction, "sFunction");

			double dSum = 0;
			foreach (int[] arrRange in subset.m_arrRanges)
			{
				// Both ends of a range are inclusive: values 3, -4, 5 with range 0..1 give 7.
				for (int i = arrRange[0]; i <= arrRange[1]; i++)
					dSum += Math.Abs(CommonFunctions.ToDouble(m_arrValues[i]));
			}
			return dSum;
		}

		internal static void ReplaceDataSeries(SeriesBase series, ref DataSeries target, DataSeries value)
		{
			// The replacement takes over the old series' mask, so it keeps the role of the series
			// it replaces.
			value.m_DataSeriesMask = target.m_DataSeriesMask;
			target = value;
		}

		private object ToStoredValue(object value)
		{
			// String series store the object unchanged.
			if (m_DataSeriesType == DataSeriesType.Double)
				return CommonFunctions.ToDouble(value);
			return value;
		}
	}
}

/*
 * Keeps two parallel lists, values and their colors, in ascending order of value. Add inserts into
 * both lists at the same index, so one index pairs a value with its color.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Xceed.Chart.Core
{
	/// <summary>
	/// Colors by value, kept sorted by value
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class Palette
	{
		internal ArrayList m_arrValues = new ArrayList();
		internal ArrayList m_arrColors = new ArrayList();

		public void Add(double dValue, Color color)
		{
			int nIndex = 0;
			// Skips past values that are less than or equal to the new one, so equal values keep
			// their insertion order. Adding 5 to [1, 5, 9] inserts it at index 2.
			while (nIndex < m_arrValues.Count && (double)m_arrValues[nIndex] <= dValue)
				nIndex++;

			m_arrValues.Insert(nIndex, dValue);
			m_arrColors.Insert(nIndex, color);
		}

		public void Clear()
		{
			m_arrValues.Clear();
			m_arrColors.Clear();
		}

		public int Count
		{
			get { return m_arrValues.Count; }
		}

		public Color ColorByIndex(int nIndex)
		{
			return (Color)m_arrColors[nIndex];
		}

		public double ValueByIndex(int nIndex)
		{
			return (double)m_arrValues[nIndex];
		}
	}
}

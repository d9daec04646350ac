/*
 * Picks the fill effect and line properties of one data point from its series' appearance lists,
 * by index.
 */
using System;
using Xceed.Chart.Standard;

namespace Xceed.Chart.Core
{
	/// <summary>
	/// The data point of a series being drawn
	/// </summary>
	internal class DataPoint
	{
		internal Series				m_Series;
		internal int				m_nIndex;
		internal FillEffect			m_FillEffect;
		internal LineProperties		m_LineProps;

		internal virtual void Calculate()
		{
			SeriesAppearance appearance = m_Series.m_Appearance;

			// An index past the end of a list gives null: with two fill effects, index 3 has none.
			m_FillEffect = m_nIndex < appearance.m_FillEffects.Count ? (FillEffect)appearance.m_FillEffects[m_nIndex] : null;
			m_LineProps = m_nIndex < appearance.m_LineProperties.Count ? (LineProperties)appearance.m_LineProperties[m_nIndex] : null;
		}
	}
}

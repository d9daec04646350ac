/*
 * Turns a data range into a rounded vertical scale with evenly spaced major ticks, and maps values
 * onto the chart's vertical model extent. CalculateScale must run first, and it reads m_Chart, so
 * that backpointer has to be set beforehand. GetValueCoordinate then interpolates within the
 * stored scale and ruler.
 */
using System;
using System.Collections;

namespace Xceed.Chart.Core
{
	/// <summary>
	/// The vertical axis of a chart: its scale and the major ticks that cover the values
	/// </summary>
	[Serializable]
	internal class Axis
	{
		internal bool						m_bVisible = true;
		internal float						m_fPositionOffset = 0;
		internal AxisRuler					m_AxisRuler = new AxisRuler();
		internal AxisPositionCollection		m_arrAxisPositions = new AxisPositionCollection();
		internal ArrayList					m_arrDisplayedMajorTicks = new ArrayList();
		internal double						m_dScaleBegin;
		internal double						m_dScaleEnd;
		[NonSerialized]
		internal Chart						m_Chart;

		internal void CalculateScale(double dMin, double dMax)
		{
			double dRange = dMax - dMin;
			// An empty or inverted range falls back to |dMax|, or to 1 when dMax is 0, so the
			// logarithm below gets a positive argument.
			if (dRange <= 0)
				dRange = dMax != 0 ? Math.Abs(dMax) : 1;

			// a round step (1, 2 or 5 x 10^n) that gives about five intervals
			double dRoughStep = dRange / 5;
			double dMagnitude = Math.Pow(10, Math.Floor(Math.Log10(dRoughStep)));
			double dRatio = dRoughStep / dMagnitude;
			double dStep = dMagnitude * (dRatio <= 1 ? 1 : dRatio <= 2 ? 2 : dRatio <= 5 ? 5 : 10);

			// For 10..40: range 30, rough step 6, magnitude 1, ratio 6, step 10, scale 10..40,
			// ticks 10, 20, 30 and 40.
			m_dScaleBegin = Math.Floor(dMin / dStep) * dStep;
			m_dScaleEnd = Math.Ceiling(dMax / dStep) * dStep;
			if (m_dScaleEnd == m_dScaleBegin)
				m_dScaleEnd += dStep;

			m_arrDisplayedMajorTicks.Clear();
			int nSteps = (int)Math.Round((m_dScaleEnd - m_dScaleBegin) / dStep);
			for (int i = 0; i <= nSteps; i++)
				m_arrDisplayedMajorTicks.Add(m_dScaleBegin + i * dStep);

			float fLength = m_Chart.m_fEndY - m_Chart.m_fBeginY;
			m_AxisRuler.m_fBegin = m_Chart.m_fBeginY + fLength * m_AxisRuler.m_nPositionStartPercent / 100;
			m_AxisRuler.m_fEnd = m_Chart.m_fBeginY + fLength * m_AxisRuler.m_nPositionEndPercent / 100;
		}

		internal float GetValueCoordinate(double dValue)
		{
			double dFactor = (dValue - m_dScaleBegin) / (m_dScaleEnd - m_dScaleBegin);
			return (float)(m_AxisRuler.m_fBegin + dFactor * (m_AxisRuler.m_fEnd - m_AxisRuler.m_fBegin));
		}
	}
}

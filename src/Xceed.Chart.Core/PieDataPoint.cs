/*
 * Computes the geometry of one pie slice from its series. The running sum of absolute values
 * before the slice sets its start and end angles within the series' total angle. The middle angle
 * then places the slice's centre, which may be detached, and the label anchors. Calculate must run
 * for the current index before any of the point getters, because they read the angles and the
 * centre it stores.
 */
using System;
using Xceed.Chart.GraphicsCore;
using Xceed.Chart.Utilities;

namespace Xceed.Chart.Core
{
	/// <summary>
	/// A pie slice: its angles, centre and label points
	/// </summary>
	internal class PieDataPoint : DataPoint
	{
		// how far past the rim the label arrows reach, as a part of the radius
		private const float			fArrowFactor = 0.2f;

		internal float				m_fBeginAngle;
		internal float				m_fEndAngle;
		internal float				m_fMiddleAngle;
		internal double				m_dDetachment;
		internal Vector				m_vecCenter;

		internal override void Calculate()
		{
			base.Calculate();

			PieSeries pie = (PieSeries)m_Series;

			// A slice without its own fill or border falls back to the series' pie fill and
			// border.
			if (m_FillEffect == null)
				m_FillEffect = pie.m_PieFillEffect;
			if (m_LineProps == null)
				m_LineProps = pie.m_PieBorder;

			double dBefore = 0;
			for (int i = 0; i < m_nIndex; i++)
				dBefore += Math.Abs(CommonFunctions.ToDouble(pie.m_Values[i]));

			double dValue = Math.Abs(CommonFunctions.ToDouble(pie.m_Values[m_nIndex]));
			// Example: values 10, 30 and 60 with a total of 100 and a total angle of 360 give the
			// second slice the range 36 to 144 degrees.
			float fBegin = (float)(dBefore / pie.m_dTotal * pie.m_nTotalAngle);
			float fEnd = (float)((dBefore + dValue) / pie.m_dTotal * pie.m_nTotalAngle);

			if (pie.m_bClockwiseDirection)
			{
				// Clockwise order subtracts from the begin angle, so the offsets swap places and
				// the begin angle stays at or below the end angle.
				m_fBeginAngle = pie.m_nBeginAngle - fEnd;
				m_fEndAngle = pie.m_nBeginAngle - fBegin;
			}
			else
			{
				m_fBeginAngle = pie.m_nBeginAngle + fBegin;
				m_fEndAngle = pie.m_nBeginAngle + fEnd;
			}

			// C# % keeps the sign of its operand, so a middle angle of -90 stays -90 and the
			// correction below turns it into 270.
			m_fMiddleAngle = ((m_fBeginAngle + m_fEndAngle) / 2) % 360;
			if (m_fMiddleAngle < 0)
				m_fMiddleAngle += 360;

			// A slice past the end of the detachment list gets no detachment.
			m_dDetachment = m_nIndex < pie.m_Detachments.Count ? CommonFunctions.ToDouble(pie.m_Detachments[m_nIndex]) : 0;

			Chart chart = pie.m_Chart;
			m_vecCenter = GetPointAtMiddleAngle(new Vector(chart.m_fWidth / 2, chart.m_fHeight / 2, chart.m_fDepth / 2), (float)m_dDetachment);
		}

		internal double GetDetachmentAbsX()
		{
			return Math.Abs(m_dDetachment * Math.Cos(CommonFunctions.Degree2Rad(m_fMiddleAngle)));
		}

		internal Vector GetArrowBeginPoint()
		{
			return GetPointAtMiddleAngle(m_vecCenter, ((PieSeries)m_Series).m_fRadius);
		}

		internal Vector GetArrowEndPoint()
		{
			return GetPointAtMiddleAngle(m_vecCenter, ((PieSeries)m_Series).m_fRadius * (1 + fArrowFactor));
		}

		internal Vector GetSpiderPoint()
		{
			PieSeries pie = (PieSeries)m_Series;
			Vector vecArrowEnd = GetArrowEndPoint();
			// Spider labels line up in a column beyond the rim, at a distance of twice the arrow
			// factor plus the series' maximum X detachment. The column goes on the left when the
			// middle angle points left.
			float fOffset = (float)(pie.m_fRadius * (1 + 2 * fArrowFactor) + pie.m_dMaxXDetachment);

			if (Math.Cos(CommonFunctions.Degree2Rad(m_fMiddleAngle)) < 0)
				fOffset = -fOffset;

			return new Vector(pie.m_Chart.m_fWidth / 2 + fOffset, vecArrowEnd.y, vecArrowEnd.z);
		}

		internal Vector GetTextPoint()
		{
			switch (((PieSeries)m_Series).m_LabelMode)
			{
				case PieLabelMode.Center:
					return GetPointAtMiddleAngle(m_vecCenter, ((PieSeries)m_Series).m_fRadius / 2);
				case PieLabelMode.Rim:
					return GetArrowEndPoint();
				default:
					return GetSpiderPoint();
			}
		}

		private Vector GetPointAtMiddleAngle(Vector vecFrom, float fDistance)
		{
			float fAngle = CommonFunctions.Degree2Rad(m_fMiddleAngle);
			return new Vector(vecFrom.x + fDistance * (float)Math.Cos(fAngle), vecFrom.y + fDistance * (float)Math.Sin(fAngle), vecFrom.z);
		}
	}
}

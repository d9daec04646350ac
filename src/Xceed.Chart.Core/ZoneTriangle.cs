/*
 * Fills one surface triangle, given three points with values, as the band between the two palette
 * entries chosen by SetIsolines. It also draws the isoline pieces and edge pieces that fall inside
 * that band. The band polygon comes from clipping the triangle twice: first it keeps the part at
 * or above the lower palette value, then the part at or below the upper one. New corners are
 * placed by linear interpolation along the edges. Vertices go to GLSurfacePolygon either in the
 * lower band color or in colors blended between the two palette colors by value, and m_fAlpha sets
 * the opacity of each.
 */
using System;
using System.Collections;
using System.Drawing;
using Xceed.Chart.GraphicsCore;
using Xceed.Chart.GraphicsGL;

namespace Xceed.Chart.Core
{
	/// <summary>
	/// A surface triangle cut into the bands between palette values
	/// </summary>
	internal class ZoneTriangle
	{
		internal Palette			m_Palette;
		internal float				m_fAlpha = 1f;
		internal SurfacePoint		m_Point1;
		internal SurfacePoint		m_Point2;
		internal SurfacePoint		m_Point3;
		internal int				m_nIsoline1;
		internal int				m_nIsoline2;

		/// <summary>
		/// SetIsolines must run before the band and split line methods, because they read both
		/// palette indices.
		/// </summary>
		internal void SetIsolines(int nIsoline1, int nIsoline2)
		{
			m_nIsoline1 = nIsoline1;
			m_nIsoline2 = nIsoline2;
		}

		internal void RenderSingleColorPolygon()
		{
			ArrayList arrPoints = GetBandPolygon();
			// A triangle that lies entirely outside the band clips to fewer than three points and
			// draws nothing.
			if (arrPoints.Count < 3)
				return;

			// The whole band polygon gets the lower palette color.
			GLSurfacePolygon.Color(GetAlphaColor(m_Palette.ColorByIndex(m_nIsoline1)));

			foreach (SurfacePoint point in arrPoints)
				GLSurfacePolygon.Vertex(ref point.m_vec);
		}

		internal void RenderSmoothColorPolygon()
		{
			ArrayList arrPoints = GetBandPolygon();
			if (arrPoints.Count < 3)
				return;

			foreach (SurfacePoint point in arrPoints)
				RenderSmoothVertex(point);
		}

		internal void RenderIsoline(int nIsoline)
		{
			double dValue = m_Palette.ValueByIndex(nIsoline);
			SurfacePoint[] arrPoints = { m_Point1, m_Point2, m_Point3 };

			for (int i = 0; i < 3; i++)
			{
				SurfacePoint p1 = arrPoints[i];
				SurfacePoint p2 = arrPoints[(i + 1) % 3];

				// An edge is crossed when exactly one end is below the value, and each crossed
				// edge emits one interpolated vertex. A triangle that straddles the value
				// therefore gives two vertices.
				if ((p1.m_dValue < dValue) != (p2.m_dValue < dValue))
				{
					SurfacePoint point = Interpolate(p1, p2, dValue);
					GLSurfacePolygon.Vertex(ref point.m_vec);
				}
			}
		}

		internal void RenderSplitLineExact(SurfacePoint p1, SurfacePoint p2)
		{
			ArrayList arrPoints = GetBandSegment(p1, p2);

			foreach (SurfacePoint point in arrPoints)
				GLSurfacePolygon.Vertex(ref point.m_vec);
		}

		internal void RenderSplitLineSmooth(SurfacePoint p1, SurfacePoint p2)
		{
			ArrayList arrPoints = GetBandSegment(p1, p2);

			foreach (SurfacePoint point in arrPoints)
				RenderSmoothVertex(point);
		}

		internal void RenderNormal()
		{
			Vector a = m_Point1.m_vec, b = m_Point2.m_vec, c = m_Point3.m_vec;
			float x1 = b.x - a.x, y1 = b.y - a.y, z1 = b.z - a.z;
			float x2 = c.x - a.x, y2 = c.y - a.y, z2 = c.z - a.z;
			// The cross product of edges AB and AC, so the normal's direction follows the winding
			// order of points 1, 2 and 3.
			Vector normal = new Vector(y1 * z2 - z1 * y2, z1 * x2 - x1 * z2, x1 * y2 - y1 * x2);

			float fLength = (float)Math.Sqrt(normal.x * normal.x + normal.y * normal.y + normal.z * normal.z);
			// A degenerate triangle gives a zero vector, which is sent unnormalized instead of
			// being divided by zero.
			if (fLength > 0)
				normal.SetXYZ(normal.x / fLength, normal.y / fLength, normal.z / fLength);

			GLSurfacePolygon.Normal(ref normal);
		}

		// the part of the triangle whose values lie in the current band
		private ArrayList GetBandPolygon()
		{
			ArrayList arrPoints = new ArrayList(new SurfacePoint[] { m_Point1, m_Point2, m_Point3 });

			// Example: palette values 0 and 10 with corner values -5, 5 and 15 give a four-point
			// polygon after the first clip and a pentagon after the second.
			arrPoints = ClipPolygon(arrPoints, m_Palette.ValueByIndex(m_nIsoline1), true);
			return ClipPolygon(arrPoints, m_Palette.ValueByIndex(m_nIsoline2), false);
		}

		private ArrayList ClipPolygon(ArrayList arrPoints, double dLimit, bool bKeepAbove)
		{
			ArrayList arrResult = new ArrayList();

			for (int i = 0; i < arrPoints.Count; i++)
			{
				SurfacePoint p1 = (SurfacePoint)arrPoints[i];
				SurfacePoint p2 = (SurfacePoint)arrPoints[(i + 1) % arrPoints.Count];
				// A point exactly on the limit counts as inside for both clips.
				bool bInside1 = bKeepAbove ? p1.m_dValue >= dLimit : p1.m_dValue <= dLimit;
				bool bInside2 = bKeepAbove ? p2.m_dValue >= dLimit : p2.m_dValue <= dLimit;

				if (bInside1)
					arrResult.Add(p1);
				// A crossing point is added right after the inside end, or right before it, which
				// keeps the polygon's vertex order.
				if (bInside1 != bInside2)
					arrResult.Add(Interpolate(p1, p2, dLimit));
			}

			return arrResult;
		}

		// the part of the segment p1-p2 whose values lie in the current band
		private ArrayList GetBandSegment(SurfacePoint p1, SurfacePoint p2)
		{
			ArrayList arrResult = new ArrayList();
			double dLow = m_Palette.ValueByIndex(m_nIsoline1);
			double dHigh = m_Palette.ValueByIndex(m_nIsoline2);

			// A segment wholly below the low value or wholly above the high value yields no
			// points.
			if (Math.Max(p1.m_dValue, p2.m_dValue) < dLow || Math.Min(p1.m_dValue, p2.m_dValue) > dHigh)
				return arrResult;

			// An end below the band moves to the low crossing and an end above it moves to the
			// high crossing. A segment from -5 to 15 across the band 0 to 10 is cut down to its 0
			// to 10 part.
			arrResult.Add(p1.m_dValue < dLow ? Interpolate(p1, p2, dLow) : p1.m_dValue > dHigh ? Interpolate(p1, p2, dHigh) : p1);
			arrResult.Add(p2.m_dValue < dLow ? Interpolate(p2, p1, dLow) : p2.m_dValue > dHigh ? Interpolate(p2, p1, dHigh) : p2);
			return arrResult;
		}

		private SurfacePoint Interpolate(SurfacePoint p1, SurfacePoint p2, double dValue)
		{
			// t is the fraction of the way from p1 to p2 at which the value is reached; the value
			// 0 between -5 and 15 gives t = 0.25. Every call in this class passes ends whose
			// values differ.
			float t = (float)((dValue - p1.m_dValue) / (p2.m_dValue - p1.m_dValue));
			Vector vec = new Vector(p1.m_vec.x + t * (p2.m_vec.x - p1.m_vec.x), p1.m_vec.y + t * (p2.m_vec.y - p1.m_vec.y), p1.m_vec.z + t * (p2.m_vec.z - p1.m_vec.z));

			return new SurfacePoint(vec, dValue);
		}

		private void RenderSmoothVertex(SurfacePoint point)
		{
			double dLow = m_Palette.ValueByIndex(m_nIsoline1);
			double dHigh = m_Palette.ValueByIndex(m_nIsoline2);
			// t places the value within the band, from 0 at the low color to 1 at the high color.
			// An empty or inverted band uses the low color.
			float t = dHigh > dLow ? (float)((point.m_dValue - dLow) / (dHigh - dLow)) : 0;
			Color c1 = m_Palette.ColorByIndex(m_nIsoline1);
			Color c2 = m_Palette.ColorByIndex(m_nIsoline2);

			GLSurfacePolygon.Color(GetAlphaColor(Color.FromArgb((int)(c1.R + t * (c2.R - c1.R)), (int)(c1.G + t * (c2.G - c1.G)), (int)(c1.B + t * (c2.B - c1.B)))));
			GLSurfacePolygon.Vertex(ref point.m_vec);
		}

		private Color GetAlphaColor(Color color)
		{
			// The color's own alpha is replaced; m_fAlpha 0.5 gives alpha 127 after truncation.
			return Color.FromArgb((int)(m_fAlpha * 255), color);
		}
	}
}

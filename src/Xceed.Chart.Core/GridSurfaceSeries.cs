/*
 * Renders a surface from a row-major grid of values, where value (x, z) sits at index z * nSizeX +
 * x. SetGridSize fixes and zeros the grid, SetValue fills it, and InitRenderCache turns the values
 * into model points spread evenly over the chart's width and depth. The fill, selection, dot and
 * mesh routines walk points or cells in the order SurfaceRenderOrderInfo gives, and split each
 * cell into the same two triangles through the shared m_ZoneTriangle.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Xceed.Chart.GraphicsCore;
using Xceed.Chart.GraphicsGL;
using Xceed.Chart.Utilities;

namespace Xceed.Chart.Core
{
	/// <summary>
	/// A surface over a regular grid of values: nSizeX values along X for each of nSizeZ rows along Z
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class GridSurfaceSeries : SurfaceSeriesBase
	{
		internal int						m_nSizeX;
		internal int						m_nSizeZ;
		[NonSerialized]
		internal SurfacePoint[]				m_arrPoints;

		[EditorBrowsable(EditorBrowsableState.Never)]
		public GridSurfaceSeries()
		{
		}

		/// <summary>
		/// Sets the number of values along X and Z; all values become 0
		/// </summary>
		public void SetGridSize(int nSizeX, int nSizeZ)
		{
			m_nSizeX = nSizeX;
			m_nSizeZ = nSizeZ;

			m_Values.Clear();
			// A 3 by 2 grid gets 6 zeros; value (2, 1) lands at index 1 * 3 + 2 = 5.
			for (int i = 0; i < nSizeX * nSizeZ; i++)
				m_Values.Add(0.0);
		}

		public void SetValue(int nX, int nZ, double dValue)
		{
			m_Values[nZ * m_nSizeX + nX] = dValue;
		}

		internal override void InitRenderCache(SceneGL scene)
		{
			// Index 0 seeds both bounds, and the range is set before base.InitRenderCache runs.
			for (int i = 0; i < m_Values.Count; i++)
			{
				double dValue = CommonFunctions.ToDouble(m_Values[i]);
				if (i == 0 || dValue < m_dDataMinY) m_dDataMinY = dValue;
				if (i == 0 || dValue > m_dDataMaxY) m_dDataMaxY = dValue;
			}

			base.InitRenderCache(scene);

			m_arrPoints = new SurfacePoint[m_nSizeX * m_nSizeZ];
			for (int z = 0; z < m_nSizeZ; z++)
			{
				for (int x = 0; x < m_nSizeX; x++)
				{
					double dValue = CommonFunctions.ToDouble(m_Values[z * m_nSizeX + x]);
					// Points are spread evenly: width 50 with 3 columns gives X of 0, 25 and 50; a
					// single column stays at 0 instead of dividing by zero.
					float fX = m_nSizeX > 1 ? m_Chart.m_fWidth * x / (m_nSizeX - 1) : 0;
					float fZ = m_nSizeZ > 1 ? m_Chart.m_fDepth * z / (m_nSizeZ - 1) : 0;
					// Flat drawing puts every point at the same elevation instead of mapping its
					// value through the axis.
					float fY = m_bDrawFlat ? m_fFlatElevation : m_VerticalAxis.GetValueCoordinate(dValue);

					m_arrPoints[z * m_nSizeX + x] = new SurfacePoint(new Vector(fX, fY, fZ), dValue);
				}
			}
		}

		internal override bool HasNoSegments()
		{
			// A cell needs at least two points in each direction.
			return m_nSizeX < 2 || m_nSizeZ < 2;
		}

		internal override int GetCellCountX()
		{
			return m_nSizeX - 1;
		}

		internal override void RenderZoneFilling()
		{
			RenderCellTriangles(true);
		}

		internal override void RenderUniformFilling()
		{
			RenderCellTriangles(false);
		}

		internal override void RenderSelectionPolygons(SceneGL scene)
		{
			RenderCellTriangles(false);
		}

		internal override void RenderFrameDots(SceneGL scene)
		{
			SurfaceRenderOrderInfo info = new SurfaceRenderOrderInfo();
			info.InitForPoints(m_RenderOrder, m_nSizeX, m_nSizeZ);

			int x = info.nInitialX, z = info.nInitialZ;
			// Emits one vertex per grid point, in the order InitForPoints sets up.
			for (int i = 0; i < m_nSizeX * m_nSizeZ; i++)
			{
				GLSurfacePolygon.Vertex(ref GetPoint(x, z).m_vec);
				info.GetNextQuadIndices(ref x, ref z);
			}
		}

		internal override void RenderFrameMeshContour(SceneGL scene)
		{
			bool bMesh = m_FrameStyle == SurfaceFrameStyle.Mesh || m_FrameStyle == SurfaceFrameStyle.MeshContour;
			bool bContour = m_FrameStyle == SurfaceFrameStyle.Contour || m_FrameStyle == SurfaceFrameStyle.MeshContour;

			SurfaceRenderOrderInfo info = new SurfaceRenderOrderInfo();
			info.InitForSegments(m_RenderOrder, m_nSizeX, m_nSizeZ);

			int x = info.nInitialX, z = info.nInitialZ;
			for (int i = 0; i < (m_nSizeX - 1) * (m_nSizeZ - 1); i++)
			{
				if (bMesh)
				{
					// each cell draws its front and left edges, the last row and column their far ones
					RenderMeshLine(GetPoint(x, z), GetPoint(x + 1, z));
					RenderMeshLine(GetPoint(x, z), GetPoint(x, z + 1));
					// With 3 by 3 points, the four cells draw 8 edges and the last row and column
					// add 4, which gives all 12 grid segments.
					if (z == m_nSizeZ - 2)
						RenderMeshLine(GetPoint(x, z + 1), GetPoint(x + 1, z + 1));
					if (x == m_nSizeX - 2)
						RenderMeshLine(GetPoint(x + 1, z), GetPoint(x + 1, z + 1));
				}

				if (bContour)
				{
					// Contours use the same two triangles per cell as the filling.
					SetCellTriangle(x, z, true);
					RenderZoneFramedTriangle();
					SetCellTriangle(x, z, false);
					RenderZoneFramedTriangle();
				}

				info.GetNextQuadIndices(ref x, ref z);
			}
		}

		internal override void SetTexturePlane(SceneGL scene)
		{
			Vector refP = new Vector(0, 0, 0);
			// Texture coordinates come from planes through the origin that run along the depth (Z)
			// and the width (X) of the chart.
			Vector Tplane0EndP = new Vector(0, 0, m_Chart.m_fDepth);
			Vector Tplane1EndP = new Vector(m_Chart.m_fWidth, 0, 0);

			scene.CurrentTexture.SetTextureGenerationPlanes(ref refP, ref Tplane0EndP, ref Tplane1EndP);
		}

		private SurfacePoint GetPoint(int x, int z)
		{
			// Reads the cache that InitRenderCache builds; m_arrPoints is NonSerialized, so
			// rendering needs that call first.
			return m_arrPoints[z * m_nSizeX + x];
		}

		// each cell is drawn as two triangles, in zones or as plain vertices
		private void RenderCellTriangles(bool bZones)
		{
			SurfaceRenderOrderInfo info = new SurfaceRenderOrderInfo();
			info.InitForSegments(m_RenderOrder, m_nSizeX, m_nSizeZ);

			int x = info.nInitialX, z = info.nInitialZ;
			for (int i = 0; i < (m_nSizeX - 1) * (m_nSizeZ - 1); i++)
			{
				for (int nTriangle = 0; nTriangle < 2; nTriangle++)
				{
					SetCellTriangle(x, z, nTriangle == 0);

					if (bZones)
					{
						RenderZoneFilledTriangle();
					}
					else
					{
						// Without zones, the triangle's three vertices go straight to the current
						// polygon.
						GLSurfacePolygon.Vertex(ref m_ZoneTriangle.m_Point1.m_vec);
						GLSurfacePolygon.Vertex(ref m_ZoneTriangle.m_Point2.m_vec);
						GLSurfacePolygon.Vertex(ref m_ZoneTriangle.m_Point3.m_vec);
					}
				}

				info.GetNextQuadIndices(ref x, ref z);
			}
		}

		private void SetCellTriangle(int x, int z, bool bFirst)
		{
			// The two triangles share the diagonal from (x, z) to (x + 1, z + 1): the first adds
			// (x + 1, z), the second (x, z + 1). Both are written into the shared m_ZoneTriangle,
			// so each triangle must be rendered before the next one is set.
			m_ZoneTriangle.m_Point1 = GetPoint(x, z);
			m_ZoneTriangle.m_Point2 = bFirst ? GetPoint(x + 1, z) : GetPoint(x + 1, z + 1);
			m_ZoneTriangle.m_Point3 = bFirst ? GetPoint(x + 1, z + 1) : GetPoint(x, z + 1);
		}
	}
}

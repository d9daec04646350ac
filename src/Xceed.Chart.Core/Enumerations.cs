using System;

namespace Xceed.Chart.Core
{
	/// <summary>
	/// The device used for rendering
	/// </summary>
	public enum RenderDevice
	{
		GDIPlus,
		OpenGL
	}

	/// <summary>
	/// The surface the chart is rendered to
	/// </summary>
	public enum TargetRenderSurface
	{
		DoubleBufferSurface,
		Bitmap
	}

	/// <summary>
	/// The series types a SeriesCollection creates
	/// </summary>
	public enum SeriesType
	{
		Pie,
		GridSurface
	}

	public enum SeriesTolerance
	{
		None
	}

	public enum LegendMarkShape
	{
		Rectangle
	}

	/// <summary>
	/// What a series shows in the legend
	/// </summary>
	public enum SeriesLegendMode
	{
		None,
		Series,
		SeriesCustom
	}

	public enum DataSeriesType
	{
		Double,
		String
	}

	[Flags]
	public enum DataSeriesMask
	{
		None = 0,
		Values = 1,
		Labels = 2,
		PieDetachments = 4,
		All = Values | Labels | PieDetachments
	}

	/// <summary>
	/// The shape of the pie segments
	/// </summary>
	public enum PieStyle
	{
		Pie,
		Torus,
		SmoothEdgePie
	}

	/// <summary>
	/// Where the pie data labels stand
	/// </summary>
	public enum PieLabelMode
	{
		Center,
		Rim,
		Spider
	}

	/// <summary>
	/// The order in which the surface cells are visited
	/// </summary>
	public enum RenderOrder
	{
		FrontRight2BackLeft,
		BackLeft2FrontRight,
		FrontLeft2BackRight,
		BackRight2FrontLeft
	}

	public enum SurfaceFillStyle
	{
		None,
		Uniform,
		Zone
	}

	public enum SurfaceFrameStyle
	{
		None,
		Dots,
		Mesh,
		Contour,
		MeshContour
	}

	public enum SurfacePositionMode
	{
		AxisBegin,
		AxisEnd,
		CustomValue
	}

	public enum ChartWallType
	{
		Left,
		Back,
		Right,
		Front,
		Floor,
		Radar,
		Polar
	}

	public enum ChartElement
	{
		ChartWall
	}

	public enum RenderPass
	{
		PassMain,
		PassSelection,
		PassShadow,
		CloseSystem,
		WithoutQueryCode,
		Alpha
	}

	public enum PointStyle
	{
		Bar,
		Cylinder,
		Cone,
		InvertedCone,
		Pyramid,
		InvertedPyramid,
		Sphere,
		Ellipse,
		Cross,
		DiagonalCross,
		Star
	}

	public enum VertAlign
	{
		Top,
		Center,
		Bottom
	}

	public enum HorzAlign
	{
		Left,
		Center,
		Right
	}
}

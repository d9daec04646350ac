using System;
using Xceed.Chart.GraphicsCore;

namespace Xceed.Chart.Core
{
	/// <summary>
	/// A point of a surface: its position and value
	/// </summary>
	internal class SurfacePoint
	{
		internal Vector		m_vec;
		internal double		m_dValue;

		internal SurfacePoint(Vector vec, double dValue)
		{
			m_vec = vec;
			m_dValue = dValue;
		}
	}
}

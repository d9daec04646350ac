using System;
using Xceed.Chart.Utilities;

namespace Xceed.Chart.Core
{
	/// <summary>
	/// The per data point fill effects and line properties of a series
	/// </summary>
	[Serializable]
	internal class SeriesAppearance
	{
		internal TypedArrayList m_FillEffects = new TypedArrayList();
		internal TypedArrayList m_LineProperties = new TypedArrayList();
	}
}

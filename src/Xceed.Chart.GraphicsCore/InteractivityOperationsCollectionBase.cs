using System;
using Xceed.Chart.Utilities;

namespace Xceed.Chart.GraphicsCore
{
	/// <summary>
	/// The base of the interactivity operation collections
	/// </summary>
	[Serializable]
	public class InteractivityOperationsCollectionBase : TypedArrayList
	{
	}
}

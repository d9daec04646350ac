using System;

namespace Xceed.Chart.Utilities
{
	/// <summary>
	/// A parent that its children can ask for an object of a given type up the chain
	/// </summary>
	public interface IRebindableParent
	{
		bool CanConvertTo(Type parentType);
		object ConvertTo(Type parentType);
	}
}

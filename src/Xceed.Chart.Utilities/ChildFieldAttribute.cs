using System;

namespace Xceed.Chart.Utilities
{
	/// <summary>
	/// Marks a non serialized field whose value is still a child of the object
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class ChildFieldAttribute : Attribute
	{
	}
}

using System;

namespace Xceed.Chart.Utilities
{
	/// <summary>
	/// An object that keeps backpointers to its parent and can rebind them after cloning
	/// </summary>
	public interface IRebindable
	{
		void ClearBackpointers();
		void CreateNonSerializedObjects();
		IRebindableParent GetParent();
		void SetParent(IRebindableParent parent);
		void UpdateBackpointers(IRebindableParent parent);
	}
}

/*
 * Carries a single flag, bMustRender, for a wall line.
 */
using System;
using System.ComponentModel;

namespace Xceed.Chart.Core
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public struct WallLine
	{
		public		bool		bMustRender;
	}
}

using System;

namespace BrivoNia.Browser.Events
{
	/// <summary>
	/// Delegate used to expose the RefreshEnd event.
	/// </summary>
	public delegate void RefreshEndEventHandler(object sender);
}

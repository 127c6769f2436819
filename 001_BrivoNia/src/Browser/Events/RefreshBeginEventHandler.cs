using System;

namespace BrivoNia.Browser.Events
{
	/// <summary>
	/// Delegate used to expose the RefreshBegin event 
	/// </summary>
	public delegate void RefreshBeginEventHandler(object sender);
}

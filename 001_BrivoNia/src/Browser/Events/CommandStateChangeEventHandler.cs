using System;

namespace BrivoNia.Browser.Events
{
	/// <summary>
	/// Delegate used to expose the CommandStateChange event.
	/// </summary>
	public delegate void CommandStateChangeEventHandler(object sender,
		CommandStateChangeEventArgs e);
}

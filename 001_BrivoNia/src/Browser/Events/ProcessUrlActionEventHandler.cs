using System;

namespace BrivoNia.Browser.Events
{
	/// <summary>
	/// Delegate used to expose the ProcessUrlAction event.
	/// </summary>
	public delegate void ProcessUrlActionEventHandler(
		object sender,
		BrivoNia.Browser.Events.ProcessUrlActionEventArgs e);
}

using System;

namespace BrivoNia.Browser.Events
{
	/// <summary>
	/// Delegate used to expose the ClientToHostWindow event.
	/// </summary>
	public delegate void ClientToHostWindowEventHandler(object sender,
		ClientToHostWindowEventArgs e);
}

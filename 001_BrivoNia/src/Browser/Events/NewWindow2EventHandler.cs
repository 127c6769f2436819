using System;

namespace BrivoNia.Browser.Events
{
	/// <summary>
	/// Delegate used to expose the NewWindow2 event.
	/// </summary>
	public delegate void NewWindow2EventHandler(object sender,
																							BrivoNia.Browser.Events.NewWindow2EventArgs e);
}

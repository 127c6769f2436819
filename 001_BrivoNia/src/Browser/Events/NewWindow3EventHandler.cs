using System;

namespace BrivoNia.Browser.Events
{
	/// <summary>
	/// Delegate used to expose the NewWindow3 event.
	/// </summary>
	public delegate void NewWindow3EventHandler(object sender,
		NewWindow3EventArgs e);
}

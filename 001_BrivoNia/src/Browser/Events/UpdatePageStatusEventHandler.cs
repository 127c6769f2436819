using System;

namespace BrivoNia.Browser.Events
{
	/// <summary>
	/// Delegate used to expose the UpdatePageStatus event.
	/// </summary>
	public delegate void UpdatePageStatusEventHandler(object sender,
		BrivoNia.Browser.Events.UpdatePageStatusEventArgs e);
}

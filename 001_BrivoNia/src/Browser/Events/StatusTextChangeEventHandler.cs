using System;

namespace BrivoNia.Browser.Events
{
	/// <summary>
	/// Delegate used to expose the StatusTextChange event.
	/// </summary>
	public delegate void StatusTextChangeEventHandler(object sender,
		StatusTextChangeEventArgs e);

}

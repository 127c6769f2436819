using System;

namespace BrivoNia.Browser.Events
{
	/// <summary>
	/// Delegate used to expose the TitleChange event.
	/// </summary>
	public delegate void TitleChangeEventHandler(object sender,
		TitleChangeEventArgs e);
}

using System;

namespace BrivoNia.Browser.Events
{
	/// <summary>
	/// Delegate used to expose the DocumentCompleteEx event.
	/// </summary>
	public delegate void  DocumentCompleteExEventHandler(object sender, DocumentCompleteExEventArgs e);
}

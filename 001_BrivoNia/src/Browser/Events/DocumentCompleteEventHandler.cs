using System;

namespace BrivoNia.Browser.Events
{
	/// <summary>
	/// Delegate used to expose the DocumentComplete event.
	/// </summary>
	public delegate void DocumentCompleteEventHandler( object sender, DocumentCompleteEventArgs e );
}

using System;

namespace BrivoNia.Browser.Events
{
	/// <summary>
	/// Delegate used to expose the ProgressChange event.
	/// </summary>
	public delegate void ProgressChangeEventHandler( object sender, 
		BrivoNia.Browser.Events.ProgressChangeEventArgs e );
}

using System;

namespace BrivoNia.Browser.Events
{
	/// <summary>
	/// Delegate used to expose the GetOptionKeyPath event.
	/// </summary>
	public delegate void GetOptionKeyPathEventHandler( object sender,
		BrivoNia.Browser.Events.GetOptionKeyPathEventArgs e );
}

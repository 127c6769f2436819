using System;
 
namespace BrivoNia.Browser.Events
{
	/// <summary>
	/// Delegate used to expose the Authenticate event.
	/// </summary>
	public delegate void AuthenticateEventHandler(object sender,
		AuthenticateEventArgs e);
}

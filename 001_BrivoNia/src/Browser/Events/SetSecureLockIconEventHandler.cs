using System;

namespace BrivoNia.Browser.Events
{
	/// <summary>
	/// Delegate used to expose the SetSecureLockIcon event.
	/// </summary>
	public delegate void SetSecureLockIconEventHandler(
		object sender,
		BrivoNia.Browser.Events.SetSecureLockIconEventArgs e);
}

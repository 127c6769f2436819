using System;

namespace BrivoNia.Browser.Events
{
	/// <summary>
	/// Delegate used to expose the PropertyChange event.
	/// </summary>
	public delegate void PropertyChangeEventHandler(object sender, PropertyChangeEventArgs e);
}

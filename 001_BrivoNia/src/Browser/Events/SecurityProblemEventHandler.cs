using System;

namespace BrivoNia.Browser.Events
{
	/// <summary>
	/// Delegate used to expose the SecurityProblem event.
	/// </summary>
	public delegate void SecurityProblemEventHandler(object sender,
		SecurityProblemEventArgs e);
}

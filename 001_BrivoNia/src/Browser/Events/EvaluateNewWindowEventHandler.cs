using System;

namespace BrivoNia.Browser.Events
{
	/// <summary>
	/// Delegate used for evaluating the behaviour of a new-window event before it is fired.
	/// </summary>
	public delegate void EvaluateNewWindowEventHandler(object sender,
		BrivoNia.Browser.Events.EvaluateNewWindowEventArgs e);
}

using System;

namespace BrivoNia.Browser.Events
{
	/// <summary>
	/// Delegate used to expose the ScriptError event.
	/// </summary>
	public delegate void ScriptErrorEventHandler(object sender,
		ScriptErrorEventArgs e);
}

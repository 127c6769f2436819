using System;

namespace BrivoNia.Browser.Events
{
	/// <summary>
	/// Delegate used to expose the ContextMenu event.
	/// </summary>
	public delegate void ContextMenuEventHandler(object sender, ContextMenuEventArgs e);
}

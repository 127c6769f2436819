using System;

namespace BrivoNia.Browser.Events
{
	/// <summary>
	/// Delegate used to expose the Drop2 event.
	/// </summary>
	public delegate void WBDrop2EventHandler( object sender,  WBDrop2EventArgs e );
}

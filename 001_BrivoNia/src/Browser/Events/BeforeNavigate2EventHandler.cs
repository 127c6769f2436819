using System;

namespace BrivoNia.Browser.Events
{
	/// <summary>
	/// Delegate used to expose the BeforeNavigate2 event.
	/// </summary>
	public delegate void BeforeNavigate2EventHandler(object sender,
		BeforeNavigate2EventArgs e);
}

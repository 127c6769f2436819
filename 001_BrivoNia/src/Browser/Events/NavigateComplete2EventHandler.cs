using System;

namespace BrivoNia.Browser.Events
{
	/// <summary>
	/// Delegate representing an NavigateComplete2EventHandler used in our events.
	/// </summary>
	public delegate void NavigateComplete2EventHandler( object sender, 
		NavigateComplete2EventArgs e );
}

using System;

namespace BrivoNia.Browser.Events
{
	/// <summary>
	/// Delegate used to expose the DownloadBegin event.
	/// </summary>
	public delegate void DownloadBeginEventHandler( object sender );
}											

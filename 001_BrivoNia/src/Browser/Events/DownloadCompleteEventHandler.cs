using System;

namespace BrivoNia.Browser.Events
{
	/// <summary>
	/// Delegate used to expose the DownloadComplete event.
	/// </summary>
	public delegate void DownloadCompleteEventHandler( object sender );
}

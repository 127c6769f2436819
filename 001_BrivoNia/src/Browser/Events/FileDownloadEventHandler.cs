using System;
namespace BrivoNia.Browser.Events
{
	/// <summary>
	/// Delegate used to expose the FileDownload event.
	/// </summary>
	public delegate void FileDownloadEventHandler( object sender, FileDownloadEventArgs e );
}

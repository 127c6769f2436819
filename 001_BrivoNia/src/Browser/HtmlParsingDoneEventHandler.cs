using System;

namespace BrivoNia.Browser
{
	/// <summary>
	/// Delegate used to expose the HtmlParsingDone event.
	/// </summary>
	public delegate void HtmlParsingDoneEventHandler(object sender,
												BrivoNia.Browser.HtmlParsingDoneEventArg e);
}

using System;

namespace BrivoNia.Browser.Events
{
	/// <summary>
	/// Delegate used to expose the PrintTemplateTeardown event.
	/// </summary>
	public delegate void PrintTemplateTeardownEventHandler( object sender, 
		PrintTemplateTeardownEventArgs e );
}

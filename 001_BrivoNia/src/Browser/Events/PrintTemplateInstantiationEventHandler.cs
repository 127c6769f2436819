using System;

namespace BrivoNia.Browser.Events
{
	/// <summary>
	/// Delegate used to expose the PrintTemplateInstantiation event.
	/// </summary>
	public delegate void PrintTemplateInstantiationEventHandler( object sender, 
		PrintTemplateInstantiationEventArgs e );
}

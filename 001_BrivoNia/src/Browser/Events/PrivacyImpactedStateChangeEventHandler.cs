using System;

namespace BrivoNia.Browser.Events
{
	/// <summary>
	/// Delegate used to expose the PrivacyImpactedStateChange event.
	/// </summary>
	public delegate void PrivacyImpactedStateChangeEventHandler(object sender,
		PrivacyImpactedStateChangeEventArgs e);
}

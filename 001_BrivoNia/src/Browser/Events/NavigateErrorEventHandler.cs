using System;

namespace BrivoNia.Browser.Events
{
    /// <summary>
    /// Delegate representing an NavigateErrorEventHandler used in our events.
    /// </summary>
    public delegate void NavigateErrorEventHandler(object sender,
                                NavigateErrorEventArgs e);
}

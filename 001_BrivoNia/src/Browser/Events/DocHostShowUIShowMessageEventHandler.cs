/*
 * Declares the handler signature for DocHostShowUIShowMessage event subscribers.
 */
namespace BrivoNia.Browser.Events
{
    public delegate void DocHostShowUIShowMessageEventHandler(object sender, DocHostShowUIShowMessageEventArgs e);
}

using System;
using System.Runtime.InteropServices;
using BrivoNia.Util.Enums;
using BrivoNia.Util.Interfaces.Html;

namespace BrivoNia.Browser.Events
{
	/// <summary>
	/// Delegate used to expose the HTMLEvent event.
	/// </summary>
	public delegate void HTMLEventHandler(object sender, HTMLEventArgs e);

	/// <summary>
	/// Exposes a callback interface that can be set to many event of a IHTMLDocument2 interface.
	/// The (many) events available that this interface exposes can be found as members of the class HTMLEventType.
	/// </summary>
	[ComVisibleAttribute(true)]
	[Guid("9995A2E0-CD26-4f3a-87FD-0E2B9B1F4648")]
	[InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IHTMLEventCallBack
	{
		/// <summary>
		/// Handles a given event with all necessary parameters that such an event should carry,
		/// so that the handling of this event can be made by external processing.
		/// </summary>
		/// <param name="EventType">An int describing the type of the event.</param>
		/// <param name="EventDispId">An int describing the DispId of the event.</param>
		/// <param name="pEvtObj">A reference to the event object.</param>
		/// <returns>True if the event should be handled by default, false if the event should not be handled by default.</returns>
		bool HandleHTMLEvent( [In]HTMLEventType EventType,[In]HTMLEventDispIds EventDispId, [In, MarshalAs( UnmanagedType.Interface )] IHTMLEventObj pEvtObj );
	}
}																											

using System;

namespace BrivoNia.Browser.Events
{
	/// <summary>
	/// Delegate used to expose the SetHeight event 
	/// </summary>
	public delegate void WindowSetHeightEventHandler(
		object sender,
		BrivoNia.Browser.Events.WindowSetHeightEventArgs e);

	/// <summary>
	/// Delegate used to expose the SetResizable event 
	/// </summary>
	public delegate void WindowSetResizableEventHandler(
		object sender,
		BrivoNia.Browser.Events.WindowSetResizableEventArgs e);

	/// <summary>
	/// Delegate used to expose the SetWidth event 
	/// </summary>
	public delegate void WindowSetWidthEventHandler(
		object sender,
		BrivoNia.Browser.Events.WindowSetWidthEventArgs e);

	/// <summary>
	/// Delegate used to expose the WindowClosing event 
	/// </summary>
	public delegate void WindowClosingEventHandler(
		object sender,
		BrivoNia.Browser.Events.WindowClosingEventArgs e);

	/// <summary>
	/// Delegate used to expose the WindowSetTop event
	/// </summary>
	public delegate void WindowSetTopEventHandler(
		object sender,
		BrivoNia.Browser.Events.WindowSetTopEventArgs e);

	/// <summary>
	/// Delegate used to expose the SetLeft event
	/// </summary>
	public delegate void WindowSetLeftEventHandler(
		object sender,
		BrivoNia.Browser.Events.WindowSetLeftEventArgs e);
}

using System;

namespace BrivoNia.Browser.Events
{
	/// <summary>
	/// Delegate used to expose the DragEnter event.
	/// </summary>
	public delegate void WBDragEnterEventHandler(
		object sender,
		BrivoNia.Browser.Events.WBDragEnterEventArgs e);

	/// <summary>
	/// Delegate used to expose the DragOver event.
	/// </summary>
	public delegate void WBDragOverEventHandler(
									object sender,
									BrivoNia.Browser.Events.WBDragOverEventArgs e);

	/// <summary>
	/// Delegate used to expose the DragLeave event.
	/// </summary>
	public delegate void WBDragLeaveEventHandler(  object sender );

	/// <summary>
	/// Delegate used to expose the Drop event.
	/// </summary>
	public delegate void WBDropEventHandler(object sender, WBDropEventArgs e);

	/// <summary>
	/// Delegate used to expose the KeyDown event.
	/// </summary>
	public delegate void WBKeyDownEventHandler(object sender, WBKeyDownEventArgs e);

	/// <summary>
	/// Delegate used to expose the KeyUp event.
	/// </summary>
	public delegate void WBKeyUpEventHandler(object sender, WBKeyUpEventArgs e);
}

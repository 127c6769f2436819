/*
 * Defines the argument objects that CustomWebBrowser fills when it turns the engine's
 * notifications into its own events. Most carry data one way, in public fields that handlers read.
 * Two also carry an answer back: NavigateErrorEventArgs through the Cancel it inherits and
 * ContextMenuEventArgs through displaydefault. The browser control reads both after its handlers
 * return. The long run of classes after ContextMenuEventArgs declares no members at all.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using BrivoNia.Util.Enums;

namespace BrivoNia.Browser.Events
{
	// The arguments of the browser's events. BrowserForm reads the fields of the first six.
	public class TitleChangeEventArgs : EventArgs { public string title; }
	public class StatusTextChangeEventArgs : EventArgs { public string text; }
	/// <summary>
	/// Both values are copied unchanged from the engine's ProgressChange callback, progress from
	/// its first argument and progressmax from its second.
	/// </summary>
	public class ProgressChangeEventArgs : EventArgs { public int progress, progressmax; }
	public class SetSecureLockIconEventArgs : EventArgs { public SecureLockIconConstants securelockicon; }
	/// <summary>Setting Cancel stops the browser from showing its error page.</summary>
	public class NavigateErrorEventArgs : CancelEventArgs { }
	/// <summary>Setting displaydefault to false stops the browser from showing its own menu.</summary>
	public class ContextMenuEventArgs : EventArgs
	{
		public WB_CONTEXTMENU_TYPES contextmenutype;
		/// <summary>
		/// Defaults to true, so when no handler is attached or none changes it, OnShowContextMenu
		/// in CustomWebBrowser returns false to the engine.
		/// </summary>
		public bool displaydefault = true;
		/// <summary>
		/// Holds the element object the engine passed with the menu request, typed only as object.
		/// </summary>
		public object dispctxmenuobj;
		/// <summary>
		/// The point exactly as the engine handed it to OnShowContextMenu.
		/// </summary>
		public Point pt;
	}
	/// <summary>
	/// From here down, raising an event passes no data beyond the argument's type.
	/// </summary>
	public class AuthenticateEventArgs : EventArgs { }
	public class BeforeNavigate2EventArgs : EventArgs { }
	public class ClientToHostWindowEventArgs : EventArgs { }
	public class CommandStateChangeEventArgs : EventArgs { }
	public class DocHostShowUIShowMessageEventArgs : EventArgs { }
	public class DocumentCompleteEventArgs : EventArgs { }
	public class DocumentCompleteExEventArgs : EventArgs { }
	public class EvaluateNewWindowEventArgs : EventArgs { }
	public class FileDownloadEventArgs : EventArgs { }
	public class GetOptionKeyPathEventArgs : EventArgs { }
	public class HTMLEventArgs : EventArgs { }
	public class NavigateComplete2EventArgs : EventArgs { }
	public class NewWindow2EventArgs : EventArgs { }
	public class NewWindow3EventArgs : EventArgs { }
	public class PrintTemplateInstantiationEventArgs : EventArgs { }
	public class PrintTemplateTeardownEventArgs : EventArgs { }
	public class PrivacyImpactedStateChangeEventArgs : EventArgs { }
	public class ProcessUrlActionEventArgs : EventArgs { }
	public class PropertyChangeEventArgs : EventArgs { }
	public class ScriptErrorEventArgs : EventArgs { }
	public class SecurityProblemEventArgs : EventArgs { }
	public class UpdatePageStatusEventArgs : EventArgs { }
	public class WBDragEnterEventArgs : EventArgs { }
	public class WBDragOverEventArgs : EventArgs { }
	public class WBDropEventArgs : EventArgs { }
	public class WBDrop2EventArgs : EventArgs { }
	public class WBKeyDownEventArgs : EventArgs { }
	public class WBKeyUpEventArgs : EventArgs { }
	public class WindowSetHeightEventArgs : EventArgs { }
	public class WindowSetResizableEventArgs : EventArgs { }
	public class WindowSetWidthEventArgs : EventArgs { }
	public class WindowClosingEventArgs : EventArgs { }
	public class WindowSetTopEventArgs : EventArgs { }
	public class WindowSetLeftEventArgs : EventArgs { }
}

/*
 * Wraps a WebBrowserEngine child, docked to fill this control, and re-raises its notifications as
 * typed events using the argument classes of BrivoNia.Browser.Events. The simple notifications are
 * passed on only while the control has a Parent. Navigation errors and context menus are handled
 * whether or not it has one, and the handlers' Cancel and displaydefault values go back to the
 * engine. The remaining public members each hand the call to the engine.
 */
using System.Windows.Forms;
using BrivoNia.Browser.Events;
using BrivoNia.Util.Enums;
using IEEngine;

namespace BrivoNia.Controls
{
	/// <summary>
	/// The browser control: hosts the web browser engine, passes each call through to it and
	/// raises the engine's notifications as this control's events while the control sits on a page.
	/// </summary>
	public class CustomWebBrowser : Control
	{
		private readonly WebBrowserEngine engine = new WebBrowserEngine();

		public event TitleChangeEventHandler TitleChange;
		public event StatusTextChangeEventHandler StatusTextChange;
		public event DownloadBeginEventHandler DownloadBegin;
		public event DownloadCompleteEventHandler DownloadComplete;
		public event ProgressChangeEventHandler ProgressChange;
		public event SetSecureLockIconEventHandler SetSecureLockIcon;
		public event NavigateErrorEventHandler NavigateError;
		public event ContextMenuEventHandler WBContextMenu;

		public CustomWebBrowser()
		{
			engine.Dock = DockStyle.Fill;
			Controls.Add(engine);
			// Each lambda checks Parent, so a browser not placed on a form raises nothing. It also
			// checks for subscribers, because invoking a null event would throw.
			engine.TitleChange += t => { if (Parent != null && TitleChange != null) TitleChange(this, new TitleChangeEventArgs { title = t }); };
			engine.StatusTextChange += t => { if (Parent != null && StatusTextChange != null) StatusTextChange(this, new StatusTextChangeEventArgs { text = t }); };
			engine.DownloadBegin += () => { if (Parent != null && DownloadBegin != null) DownloadBegin(this); };
			engine.DownloadComplete += () => { if (Parent != null && DownloadComplete != null) DownloadComplete(this); };
			engine.ProgressChange += (p, max) => { if (Parent != null && ProgressChange != null) ProgressChange(this, new ProgressChangeEventArgs { progress = p, progressmax = max }); };
			engine.SetSecureLockIcon += s => { if (Parent != null && SetSecureLockIcon != null) SetSecureLockIcon(this, new SetSecureLockIconEventArgs { securelockicon = s }); };
			// These two go to named methods without the Parent check and return an answer to the
			// engine.
			engine.NavigateError += OnNavigateError;
			engine.ShowContextMenu += OnShowContextMenu;
		}

		/// <summary>
		/// The arguments start with Cancel false, so with no subscriber the engine is told not to
		/// cancel.
		/// </summary>
		private void OnNavigateError(string url, int statusCode, ref bool cancel)
		{
			var e = new NavigateErrorEventArgs();
			if (NavigateError != null)
				NavigateError(this, e);
			// Written after the handlers run. Example: a handler setting e.Cancel = true makes the
			// ref parameter true.
			cancel = e.Cancel;
		}

		private bool OnShowContextMenu(WB_CONTEXTMENU_TYPES type, System.Drawing.Point pt, object element)
		{
			var e = new ContextMenuEventArgs { contextmenutype = type, dispctxmenuobj = element, pt = pt };
			if (WBContextMenu != null)
				WBContextMenu(this, e);
			// Inverts the flag: displaydefault left true returns false, and a handler setting it
			// false returns true.
			return !e.displaydefault;
		}

		public string LocationUrl
		{
			get { return engine.LocationURL; }
			set { engine.Navigate(value); }
		}

		public bool CanGoBack { get { return engine.CanGoBack; } }
		public bool CanGoForward { get { return engine.CanGoForward; } }
		public tagREADYSTATE ReadyState { get { return engine.ReadyState; } }
		public SecureLockIconConstants SecureLockIcon { get { return engine.SecureLockIcon; } }

		public TextSizeWB TextSize
		{
			// Casts the engine's Zoom number straight to the enum. Example: 2 reads as Medium, but
			// a value outside 0 to 4 matches no named member.
			get { return (TextSizeWB)engine.Zoom; }
			set { engine.Zoom = (int)value; }
		}

		public string GetTitle(bool urlIfNone) { return engine.GetTitle(urlIfNone); }
		public bool IsCommandEnabled(string command) { return engine.QueryStatus(command); }
		public void Navigate(string url) { engine.Navigate(url); }
		public void GoBack() { engine.GoBack(); }
		public void GoForward() { engine.GoForward(); }
		public void GoHome() { engine.GoHome(); }
		public void Stop() { engine.Stop(); }
		/// <summary>
		/// Declared new to hide Control.Refresh, so a call made through a Control reference
		/// repaints instead of reloading the page.
		/// </summary>
		public new void Refresh() { engine.Refresh(); }
		public void Print() { engine.Print(); }
		public void PrintPreview() { engine.PrintPreview(); }
		public void PageSetup() { engine.PageSetup(); }
		public void SaveAs() { engine.SaveAs(); }
		public void SendLinkByEmail() { engine.SendLink(); }
		public void Find() { engine.ShowFind(); }
		public void SelectAll() { engine.SelectAll(); }
		/// <summary>
		/// Copy, Cut and Paste do nothing when QueryStatus reports the command unavailable; Delete
		/// and SelectAll skip that check.
		/// </summary>
		public void Copy() { if (engine.QueryStatus("Copy")) engine.Copy(); }
		public void Cut() { if (engine.QueryStatus("Cut")) engine.Cut(); }
		public void Paste() { if (engine.QueryStatus("Paste")) engine.Paste(); }
		public void Delete() { engine.DeleteSelection(); }
		public void ViewSource() { engine.ViewSource(); }
		public void AddToFavorites() { engine.AddFavorite(); }
		public void OrganizeFavorites() { engine.OrganizeFavorites(); }
		public void ClearHistory() { engine.ClearHistory(); }
		public void Properties() { engine.PageProperties(); }
		public void IEOptions() { engine.InternetOptions(); }
		public void SaveTargetAs() { engine.SaveTargetAs(); }
		public void CopyLinkAddress() { engine.CopyLinkAddress(); }
		public void ContextProperties() { engine.LinkProperties(); }
		public string ResolveInternetShortCut(string path) { return WebBrowserEngine.ResolveShortcut(path); }
	}
}

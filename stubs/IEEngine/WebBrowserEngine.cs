// Stand-in for the Internet Explorer WebBrowser engine and its HTML document: loads http(s) pages and
// local files off the UI thread and shows their title, text and links in a plain read-only view.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using BrivoNia.Util.Enums;
using BrivoNia.Util.Interfaces.Html;

namespace IEEngine
{
	public delegate void NavigateErrorHandler(string url, int statusCode, ref bool cancel);
	public delegate bool ShowContextMenuHandler(WB_CONTEXTMENU_TYPES type, Point screenPoint, object element);

	/// <summary>A link of the page: the element handed to the host with a link's context menu.</summary>
	public class Anchor : IHTMLAnchorElement
	{
		public string href { get; set; }
		public string innerText;
		public int Start, Length;
	}

	public class WebBrowserEngine : RichTextBox
	{
		const int NewEntry = 2;
		const int INTERNET_OPTION_CONNECTED_STATE = 50, INTERNET_STATE_DISCONNECTED_BY_USER = 0x10;
		static readonly Regex TagRegex = new Regex(@"<!--.*?-->|<(/?)([a-zA-Z0-9]+)([^>]*)>", RegexOptions.Singleline);
		static readonly Regex BlockRegex = new Regex("^(p|div|br|tr|li|h[1-6]|table|ul|ol|form|title|hr)$");
		static readonly float[] FontSizes = { 7, 8, 9, 11, 13 };

		public event Action<string> TitleChange, StatusTextChange;
		public event Action DownloadBegin, DownloadComplete;
		public event Action<int, int> ProgressChange;
		public event Action<SecureLockIconConstants> SetSecureLockIcon;
		public event NavigateErrorHandler NavigateError;
		public event ShowContextMenuHandler ShowContextMenu;

		// Mono's WindowsFormsSynchronizationContext posts to the process's first UI thread: a control made
		// on each UI thread carries the engine's notifications to the thread that made the browser.
		[ThreadStatic] static Control threadControl;
		readonly Control ui;
		readonly List<string> travelLog = new List<string>();
		readonly ContextMenu defaultMenu = new ContextMenu();
		readonly PrintDocument printDocument = new PrintDocument();
		List<Anchor> links = new List<Anchor>();
		int travelPos = -1, loadId, printPos, zoom = 2;
		string title = "", source = "", location = "about:blank";
		HttpWebRequest request;
		Anchor lastLink, hoverLink;

		// The process-wide connected state that Work Offline sets (WinINet).
		[DllImport("wininet.dll")]
		static extern bool InternetQueryOption(int hInternet, int dwOption, ref int lpBuffer, ref int lpdwBufferLength);

		public WebBrowserEngine()
		{
			if (threadControl == null)
			{
				threadControl = new Control();
				threadControl.CreateControl();
			}
			ui = threadControl;
			ReadOnly = true;
			HideSelection = false;
			BackColor = SystemColors.Window;
			Font = new Font(Font.FontFamily, FontSizes[zoom]);
			defaultMenu.MenuItems.Add("&Copy", (s, e) => Copy());
			defaultMenu.MenuItems.Add("Select &All", (s, e) => SelectAll());
			printDocument.PrintPage += PrintPage;
			Load("about:blank", NewEntry);
		}

		public string LocationURL { get { return location; } }
		public tagREADYSTATE ReadyState { get; private set; }
		public SecureLockIconConstants SecureLockIcon { get; private set; }
		public bool CanGoBack { get { return travelPos > 0; } }
		public bool CanGoForward { get { return travelPos < travelLog.Count - 1; } }
		public string HomePage
		{
			get
			{
				var setting = ConfigurationManager.OpenExeConfiguration(GetType().Assembly.Location).AppSettings.Settings["HomePage"];
				return setting == null ? "about:blank" : setting.Value;
			}
		}

		/// <summary>0 (smallest) to 4 (largest) applied to the view's font.</summary>
		public int Zoom
		{
			get { return zoom; }
			set { zoom = value; Font = new Font(Font.FontFamily, FontSizes[value]); Render(); }
		}

		public void Navigate(string url) { Load(url, NewEntry); }
		public void GoBack() { if (CanGoBack) Load(travelLog[travelPos - 1], -1); }
		public void GoForward() { if (CanGoForward) Load(travelLog[travelPos + 1], 1); }
		public void GoHome() { Navigate(HomePage); }
		public new void Refresh() { Load(location, 0); }

		public void Stop()
		{
			Abort();
			if (ReadyState != tagREADYSTATE.READYSTATE_COMPLETE)
				Finish(++loadId, "Stopped");
		}

		void Abort()
		{
			var r = request;
			if (r != null)
				r.Abort();
		}

		// Runs an engine notification on the UI thread, unless a newer load has begun since.
		void Post(int id, Action action)
		{
			ui.BeginInvoke(new Action(() => { if (id == loadId && !IsDisposed) action(); }));
		}

		void Load(string url, int step)
		{
			Abort();
			int id = ++loadId;
			ReadyState = tagREADYSTATE.READYSTATE_LOADING;
			Post(id, () =>
			{
				if (DownloadBegin != null) DownloadBegin();
				if (StatusTextChange != null) StatusTextChange("Opening page " + url + "...");
				if (TitleChange != null) TitleChange(url);
				if (ProgressChange != null) ProgressChange(10, 100);
			});
			ThreadPool.QueueUserWorkItem(_ =>
			{
				try
				{
					string html = Fetch(ref url, id);
					Post(id, () => Show(id, url, html, step));
				}
				catch (Exception ex)
				{
					var web = ex as WebException;
					var response = web == null ? null : web.Response as HttpWebResponse;
					// A failure that carries no HTTP response reaches NavigateError with a status
					// of -1 in this stub, where the Internet Explorer control passes an Internet
					// error code (an INET_E value) in its place.
					Post(id, () => Fail(id, url, response == null ? -1 : (int)response.StatusCode, ex.Message));
				}
			});
		}

		string Fetch(ref string url, int id)
		{
			if (url == "about:blank")
				return "";
			if (File.Exists(url))
				url = new Uri(Path.GetFullPath(url)).AbsoluteUri;
			var uri = new Uri(url);
			if (uri.IsFile)
				return File.ReadAllText(uri.LocalPath);
			if (uri.Scheme != "http" && uri.Scheme != "https")
				throw new NotSupportedException("The address " + url + " cannot be opened here.");
			int state = 0, size = 4;
			InternetQueryOption(0, INTERNET_OPTION_CONNECTED_STATE, ref state, ref size);
			if ((state & INTERNET_STATE_DISCONNECTED_BY_USER) != 0)
				throw new WebException("The browser is working offline.");
			request = (HttpWebRequest)WebRequest.Create(uri);
			using (var response = request.GetResponse())
			{
				Post(id, () => { if (ProgressChange != null) ProgressChange(50, 100); });
				url = response.ResponseUri.AbsoluteUri;
				using (var reader = new StreamReader(response.GetResponseStream()))
					return reader.ReadToEnd();
			}
		}

		void Show(int id, string url, string html, int step)
		{
			if (step == NewEntry && url != "about:blank")
			{
				travelLog.RemoveRange(travelPos + 1, travelLog.Count - travelPos - 1);
				travelLog.Add(url);
				travelPos++;
			}
			else if (step != NewEntry)
				travelPos += step;
			location = url;
			source = html;
			Render();
			// Every https page gets secureLockIconUnknownBits here, whatever its certificate, and
			// every other page gets secureLockIconUnsecure. The Internet Explorer control instead
			// reports the connection's key strength through SetSecureLockIcon.
			SecureLockIcon = url.StartsWith("https:") ? SecureLockIconConstants.secureLockIconUnknownBits : SecureLockIconConstants.secureLockIconUnsecure;
			if (SetSecureLockIcon != null) SetSecureLockIcon(SecureLockIcon);
			Finish(id, "Done");
		}

		void Fail(int id, string url, int status, string message)
		{
			bool cancel = false;
			if (NavigateError != null) NavigateError(url, status, ref cancel);
			if (!cancel)
			{
				location = url;
				source = "<title>Cannot display the webpage</title><h1>Cannot display the webpage</h1><p>" + WebUtility.HtmlEncode(url) + "<p>" + WebUtility.HtmlEncode(message);
				Render();
			}
			Finish(id, "Cannot open " + url + ": " + message);
		}

		void Finish(int id, string status)
		{
			ReadyState = tagREADYSTATE.READYSTATE_COMPLETE;
			Post(id, () =>
			{
				if (ProgressChange != null) ProgressChange(100, 100);
				if (DownloadComplete != null) DownloadComplete();
				if (TitleChange != null) TitleChange(GetTitle(true));
				if (StatusTextChange != null) StatusTextChange(status);
			});
		}

		public string GetTitle(bool urlIfNone)
		{
			return title.Length > 0 || !urlIfNone ? title : location;
		}

		// Turns the page's HTML into the view's text, with each link underlined in blue.
		void Render()
		{
			var m = Regex.Match(source, @"<title[^>]*>(.*?)</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
			title = m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value).Trim() : "";
			var html = Regex.Replace(source, @"<(script|style|head|title)\b.*?</\1>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
			var text = new StringBuilder();
			var found = new List<Anchor>();
			Anchor open = null;
			int pos = 0;
			foreach (Match tag in TagRegex.Matches(html + "<end>"))
			{
				var words = WebUtility.HtmlDecode(Regex.Replace(html.Substring(pos, Math.Min(tag.Index, html.Length) - pos), @"\s+", " "));
				text.Append(text.Length == 0 || text[text.Length - 1] == '\n' ? words.TrimStart() : words);
				pos = Math.Min(tag.Index + tag.Length, html.Length);
				var name = tag.Groups[2].Value.ToLowerInvariant();
				if (BlockRegex.IsMatch(name) && text.Length > 0 && text[text.Length - 1] != '\n')
					text.Append('\n');
				if (name != "a")
					continue;
				if (tag.Groups[1].Value == "/" && open != null)
				{
					open.Length = text.Length - open.Start;
					open.innerText = text.ToString(open.Start, open.Length);
					found.Add(open);
					open = null;
				}
				else
				{
					var href = Regex.Match(tag.Groups[3].Value, @"href\s*=\s*(""([^""]*)""|'([^']*)'|([^\s>]+))", RegexOptions.IgnoreCase);
					if (href.Success)
						open = new Anchor { href = Resolve(WebUtility.HtmlDecode(href.Groups[2].Value + href.Groups[3].Value + href.Groups[4].Value)), Start = text.Length };
				}
			}
			links = found;
			Text = text.ToString();
			foreach (var link in links)
			{
				Select(link.Start, link.Length);
				SelectionColor = Color.Blue;
				SelectionFont = new Font(Font, FontStyle.Underline);
			}
			Select(0, 0);
		}

		string Resolve(string href)
		{
			try { return new Uri(new Uri(location), href).AbsoluteUri; }
			catch (Exception) { return href; }
		}

		Anchor LinkAt(Point p)
		{
			int i = GetCharIndexFromPosition(p);
			return links.Find(l => i >= l.Start && i < l.Start + l.Length);
		}

		// The address of the link under the mouse is the status text while the mouse is over it.
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			Hover(LinkAt(e.Location));
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			Hover(null);
		}

		void Hover(Anchor link)
		{
			if (link == hoverLink)
				return;
			hoverLink = link;
			if (StatusTextChange != null) StatusTextChange(link == null ? "" : link.href);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			var link = LinkAt(e.Location);
			if (e.Button == MouseButtons.Left && link != null && SelectionLength == 0)
				Navigate(link.href);
			else if (e.Button == MouseButtons.Right)
			{
				lastLink = link;
				var type = link == null ? WB_CONTEXTMENU_TYPES.CONTEXT_MENU_DEFAULT : WB_CONTEXTMENU_TYPES.CONTEXT_MENU_ANCHOR;
				if (ShowContextMenu == null || !ShowContextMenu(type, PointToScreen(e.Location), link))
					defaultMenu.Show(this, e.Location);
			}
		}

		/// <summary>Whether an edit command ("Copy", "Cut", "Delete", "Paste", "SelectAll") can run now.</summary>
		public bool QueryStatus(string command)
		{
			switch (command)
			{
				case "Copy": return SelectionLength > 0;
				case "Cut":
				case "Delete": return SelectionLength > 0 && !ReadOnly;
				case "Paste": return !ReadOnly && Clipboard.ContainsText();
				case "SelectAll": return TextLength > 0;
			}
			return false;
		}

		public void DeleteSelection()
		{
			if (QueryStatus("Delete"))
				SelectedText = "";
		}

		public void ClearHistory()
		{
			travelLog.Clear();
			travelPos = -1;
			if (location != "about:blank")
			{
				travelLog.Add(location);
				travelPos = 0;
			}
		}

		public void Print()
		{
			using (var dialog = new PrintDialog { Document = printDocument, UseEXDialog = true })
				if (dialog.ShowDialog(this) == DialogResult.OK)
					Report(printDocument.Print);
		}

		public void PrintPreview()
		{
			using (var dialog = new PrintPreviewDialog { Document = printDocument })
				Report(() => dialog.ShowDialog(this));
		}

		public void PageSetup()
		{
			using (var dialog = new PageSetupDialog { Document = printDocument })
				Report(() => dialog.ShowDialog(this));
		}

		// Prints the page's text, as many lines as fit on each sheet.
		void PrintPage(object sender, PrintPageEventArgs e)
		{
			var rest = Text.Substring(printPos);
			int chars, lines;
			e.Graphics.MeasureString(rest, Font, e.MarginBounds.Size, StringFormat.GenericTypographic, out chars, out lines);
			e.Graphics.DrawString(rest.Substring(0, chars), Font, Brushes.Black, e.MarginBounds, StringFormat.GenericTypographic);
			printPos += chars;
			e.HasMorePages = printPos < Text.Length && chars > 0;
			if (!e.HasMorePages)
				printPos = 0;
		}

		void Report(Action action)
		{
			try { action(); }
			catch (Exception ex) { MessageBox.Show(this, ex.Message, "Printing"); }
		}

		public void SaveAs()
		{
			using (var dialog = new SaveFileDialog { Filter = "Web Page, HTML only (*.htm)|*.htm|Text File (*.txt)|*.txt", FileName = Path.GetFileName(GetTitle(true)).Replace(':', '_'), Title = "Save Webpage" })
				if (dialog.ShowDialog(this) == DialogResult.OK)
					File.WriteAllText(dialog.FileName, dialog.FilterIndex == 2 ? Text : source);
		}

		public void SaveTargetAs()
		{
			if (lastLink == null)
				return;
			string url = lastLink.href;
			using (var dialog = new SaveFileDialog { FileName = Path.GetFileName(new Uri(url).LocalPath), Title = "Save As" })
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					string file = dialog.FileName;
					ThreadPool.QueueUserWorkItem(_ =>
					{
						try { using (var client = new WebClient()) client.DownloadFile(url, file); }
						catch (Exception ex) { ui.BeginInvoke(new Action(() => MessageBox.Show(this, ex.Message, "Save As"))); }
					});
				}
		}

		public void CopyLinkAddress()
		{
			if (lastLink != null)
				Clipboard.SetText(lastLink.href);
		}

		public void LinkProperties()
		{
			if (lastLink != null)
				MessageBox.Show(this, "Name: " + lastLink.innerText + "\nAddress: " + lastLink.href, "Properties");
		}

		public void PageProperties()
		{
			MessageBox.Show(this, "Title: " + title + "\nAddress: " + location + "\nSize: " + source.Length + " bytes\nSecurity: " + SecureLockIcon, "Properties");
		}

		public void InternetOptions()
		{
			MessageBox.Show(this, "Home page: " + HomePage + "\nThe home page is the HomePage setting of the program's configuration file.", "Internet Options");
		}

		public void SendLink()
		{
			MessageBox.Show(this, "No e-mail program is set up. The link to send:\n" + location, "Send Link");
		}

		public void ViewSource()
		{
			var form = new Form { Text = "Source of " + location, Size = new Size(640, 480) };
			form.Controls.Add(new TextBox { Multiline = true, ReadOnly = true, ScrollBars = System.Windows.Forms.ScrollBars.Both, Dock = DockStyle.Fill, Text = source.Replace("\r\n", "\n").Replace("\n", "\r\n") });
			form.Show(FindForm());
		}

		public void ShowFind()
		{
			var form = new Form { Text = "Find", ClientSize = new Size(300, 34), FormBorderStyle = FormBorderStyle.FixedToolWindow };
			var box = new TextBox { Location = new Point(6, 6), Width = 200 };
			var next = new Button { Text = "Find Next", Location = new Point(212, 5), Width = 80 };
			next.Click += (s, e) =>
			{
				if (box.Text.Length == 0)
					return;
				int at = Text.IndexOf(box.Text, Math.Min(SelectionStart + SelectionLength, TextLength), StringComparison.CurrentCultureIgnoreCase);
				if (at < 0)
					at = Text.IndexOf(box.Text, StringComparison.CurrentCultureIgnoreCase);
				if (at < 0)
					MessageBox.Show(form, "Cannot find \"" + box.Text + "\".", "Find");
				else
					Select(at, box.Text.Length);
			};
			form.Controls.Add(box);
			form.Controls.Add(next);
			form.AcceptButton = next;
			form.Show(FindForm());
		}

		/// <summary>Writes a .url shortcut of the page, by default into the Favorites folder.</summary>
		public void AddFavorite()
		{
			using (var dialog = new SaveFileDialog { Filter = "Internet Shortcut (*.url)|*.url", InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Favorites), FileName = Regex.Replace(GetTitle(true), @"[\\/:*?""<>|]", "_"), Title = "Add Favorite" })
				if (dialog.ShowDialog(this) == DialogResult.OK)
					File.WriteAllText(dialog.FileName, "[InternetShortcut]\r\nURL=" + location + "\r\n");
		}

		public void OrganizeFavorites()
		{
			var folder = Environment.GetFolderPath(Environment.SpecialFolder.Favorites);
			MessageBox.Show(this, folder.Length > 0 ? "Your favorites are the .url files in " + folder + "." : "This system has no Favorites folder.", "Organize Favorites");
		}

		/// <summary>The address an Internet shortcut (.url) file holds.</summary>
		public static string ResolveShortcut(string path)
		{
			foreach (var line in File.ReadAllLines(path))
				if (line.StartsWith("URL=", StringComparison.OrdinalIgnoreCase))
					return line.Substring(4).Trim();
			return null;
		}
	}
}

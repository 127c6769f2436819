using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BrivoNia.Controls;
using BrivoNia.Core;
using BrivoNia.Data;
using BrivoNia.Forms;
using Skybound.Rebar;

namespace Tests.Browser
{
	/// <summary>Stops the site stand-in that the browser tests started, once the collection is done.</summary>
	[Xunit.CollectionDefinition("MainApp")]
	public class MainAppCollection : Xunit.ICollectionFixture<MainAppCollection>, IDisposable
	{
		public static Process Site;

		public void Dispose()
		{
			if (Site != null)
				Site.Kill();
		}
	}

	/// <summary>
	/// Runs BrowserForm on one UI thread with a message loop, opened through MainApp.ShowBrowserForm,
	/// with two local pages and the site stand-in on 127.0.0.1:8702 (started here when not running).
	/// </summary>
	public class BrowserHarness : IDisposable
	{
		const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
		static Form host;
		static readonly List<Exception> errors = new List<Exception>();
		public static readonly string Site = "http://127.0.0.1:8702/";
		public static readonly string Dir = Path.Combine(Path.GetTempPath(), "browsertests-" + Guid.NewGuid().ToString("N"));
		public static readonly string Page1 = Path.Combine(Dir, "one.html"), Page2 = Path.Combine(Dir, "two.html");
		public BrowserForm Form;

		static BrowserHarness()
		{
			Directory.CreateDirectory(Dir);
			File.WriteAllText(Page1, "<html><head><title>One</title></head><body><p>First page <a href=\"two.html\">to two</a> end <a href=\"" + Site + "login\">to the site</a> <a href=\"http://127.0.0.1:1/\">dead link</a></p></body></html>");
			File.WriteAllText(Page2, "<html><head><title>Two</title></head><body>Second page</body></html>");
			try { new WebClient().DownloadString(Site); }
			catch (WebException)
			{
				string bin = Tests.Messenger.SiteFixture.Exe();
				MainAppCollection.Site = Process.Start(new ProcessStartInfo("mono", "\"" + bin + "\" 8702 members.xml") { WorkingDirectory = Path.GetDirectoryName(bin), UseShellExecute = false, RedirectStandardOutput = true });
				Thread.Sleep(2000);
			}
		}

		// Started outside the static constructor: the UI thread reads this class's statics.
		static void StartUi()
		{
			if (host != null)
				return;
			var ready = new ManualResetEvent(false);
			var thread = new Thread(() =>
			{
				Application.ThreadException += (s, e) => errors.Add(e.Exception);
				host = new Form();
				host.CreateControl();
				var handle = host.Handle;
				ready.Set();
				Application.Run();
			});
			thread.SetApartmentState(ApartmentState.STA);
			thread.IsBackground = true;
			thread.Start();
			ready.WaitOne();
		}

		/// <summary>Opens the browser as MainApp does, on a fresh window.</summary>
		public BrowserHarness(string url)
		{
			StartUi();
			errors.Clear();
			Form = Ui(() =>
			{
				SetField(MainApp.Instance, "browserForm", null);
				// The program starts the browser after Initialize, which gives MainApp its data.
				if (MainApp.Instance.MySpaceData == null)
					SetField(MainApp.Instance, "mySpaceData", new MySpaceData());
				if (MainApp.Instance.MainForm != null && (MainApp.Instance.MainForm.IsDisposed || MainApp.Instance.MainForm.InvokeRequired))
					MainApp.Instance.MainForm = null;
				MainApp.Instance.ShowBrowserForm(url);
				return (BrowserForm)Field(MainApp.Instance, "browserForm");
			});
			Until(() => Browser.ReadyState == BrivoNia.Util.Enums.tagREADYSTATE.READYSTATE_COMPLETE && Browser.LocationUrl != "about:blank");
		}

		public void Dispose()
		{
			Ui(() =>
			{
				foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != host).ToList())
					f.Dispose();
				return 0;
			});
			Assert(errors.Count == 0, string.Join("\n", errors));
		}

		static void Assert(bool ok, string message) { if (!ok) throw new Exception(message); }

		public static T Ui<T>(Func<T> f) { return (T)host.Invoke(f); }
		public static void Ui(Action a) { host.Invoke(a); }

		/// <summary>Waits, with the UI thread running, until the condition holds on it.</summary>
		public static void Until(Func<bool> condition, int ms = 15000)
		{
			var watch = Stopwatch.StartNew();
			while (!Ui(condition))
			{
				Assert(watch.ElapsedMilliseconds < ms, "timed out");
				Thread.Sleep(50);
			}
		}

		public static object Field(object o, string name) { return o.GetType().GetField(name, Any).GetValue(o); }
		public static void SetField(object o, string name, object value) { o.GetType().GetField(name, Any).SetValue(o, value); }
		public static object Call(object o, string name, params object[] args) { return o.GetType().GetMethod(name, Any).Invoke(o, args); }
		public T Get<T>(string name) { return (T)Field(Form, name); }

		public CustomWebBrowser Browser { get { return Ui(() => (CustomWebBrowser)Call(Form, "GetCurrentBrowser")); } }
		public RichTextBox View(CustomWebBrowser b) { return (RichTextBox)b.Controls[0]; }
		public RebarButton NavButton(string name) { return Get<RebarBand>("rebarNavigationBar").Buttons[name]; }

		/// <summary>Clicks a menu item on the UI thread; it returns once the click is handled.</summary>
		public void Click(string item) { Ui(() => Get<MenuItem>(item).PerformClick()); }
		public void ClickStrip(string item) { Ui(() => Get<ToolStripMenuItem>(item).PerformClick()); }
		public void Press(string button) { Ui(() => Call(Form, "rebarNavigationBar_ButtonClick", null, new RebarButtonEventArgs(NavButton(button)))); }
		public void Select(string menu) { Ui(() => Call(Form, "rebarMenu_ButtonSelect", null, new RebarButtonEventArgs(Get<RebarBand>("rebarMenu").Buttons[menu]))); }

		public void Go(string url)
		{
			Ui(() => Browser.Navigate(url));
			Loaded(url);
		}

		public void Loaded(string url) { Until(() => Browser.LocationUrl == url && Browser.ReadyState == BrivoNia.Util.Enums.tagREADYSTATE.READYSTATE_COMPLETE); }

		public static string Url(string path) { return new Uri(path).AbsoluteUri; }

		public static string NewPage(string title)
		{
			string path = Path.Combine(Dir, Guid.NewGuid().ToString("N") + ".html");
			File.WriteAllText(path, "<title>" + title + "</title>");
			return path;
		}

		/// <summary>
		/// Runs open on the UI thread; each modal dialog it shows is handed to act, then closed
		/// unless act returns true. Returns each dialog's caption and texts.
		/// </summary>
		public static List<string> Dialogs(Action open, Func<Form, bool> act = null)
		{
			var seen = new List<string>();
			Ui(() =>
			{
				var known = Application.OpenForms.Cast<Form>().ToList();
				var handled = new List<Form>();
				var timer = new System.Windows.Forms.Timer { Interval = 200 };
				timer.Tick += (s, e) =>
				{
					// A dialog that ignores Close while a nested one runs is closed again on a later tick.
					foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => !known.Contains(f)).ToList())
					{
						if (!handled.Contains(f))
						{
							handled.Add(f);
							seen.Add(f.Text + "|" + string.Join("|", Texts(f)) + "|" + Field(f, "msgbox_text", true));
							if (act != null && act(f))
							{
								known.Add(f);
								continue;
							}
						}
						f.Close();
					}
				};
				timer.Start();
				open();
				timer.Dispose();
			});
			return seen;
		}

		static object Field(Form f, string name, bool optional)
		{
			var field = f.GetType().GetField(name, Any);
			return field == null ? null : field.GetValue(f);
		}

		public static IEnumerable<string> Texts(Control c)
		{
			return c.Controls.Cast<Control>().SelectMany(k => new[] { k.Text }.Concat(Texts(k)));
		}

		/// <summary>Fills a file dialog's name box and presses its accept button.</summary>
		public static bool Save(Form dialog, string path)
		{
			var box = dialog.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
			box.Text = path;
			((Button)dialog.AcceptButton).PerformClick();
			return true;
		}

		public static bool Ok(Form dialog)
		{
			((Button)dialog.AcceptButton).PerformClick();
			return true;
		}
	}
}

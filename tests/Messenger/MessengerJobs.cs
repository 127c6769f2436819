/*
 * Runs the messenger end to end against a separate site server process. SiteFixture starts the
 * built server under mono on a free loopback port and rewrites the site description beside the
 * program to that port. It also collects the server's printed lines, which the tests read as the
 * record of what the site received. Jobs restarts MainApp in this process through Start, answering
 * the sign-in dialog from a timer, then finds controls by their text and waits by pumping the
 * message loop. Private fields of MainApp and its work queue are read by reflection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using BrivoNia.Core;
using BrivoNia.Forms;
using BrivoNia.Util;
using Xunit;

namespace Tests.Messenger
{
	/// <summary>Runs the site stand-in on a free port and points the site description beside the program at it.</summary>
	public class SiteFixture : IDisposable
	{
		/// <summary>
		/// The test run's base folder, which also holds the site description, the database and the
		/// program.
		/// </summary>
		public static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;
		/// <summary>
		/// Appended on the output reader's thread; the handler and Wait's readiness check take the
		/// lock, and tests compare its count before and after an action.
		/// </summary>
		public readonly List<string> Output = new List<string>();
		readonly Process server;

		public SiteFixture()
		{
			// Binding port 0 lets the system pick a free port; the listener is stopped at once so
			// the server can bind that port.
			var free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			Point(port);
			string exe = Exe();
			// The server gets the quoted executable path, the port and members.xml as arguments.
			server = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + port + " members.xml") { UseShellExecute = false, RedirectStandardOutput = true });
			server.OutputDataReceived += (s, e) => { lock(Output) Output.Add(e.Data); };
			server.BeginOutputReadLine();
			// The first printed line is taken as the server being ready.
			Jobs.Wait(() => { lock(Output) return Output.Count > 0; });
		}

		/// <summary>The built site stand-in, found from the test run's folder up.</summary>
		internal static string Exe()
		{
			string root = Dir;
			// Walks up parent folders until the one holding the solution file; trimming the
			// trailing slash is needed because GetDirectoryName of a path ending in a slash
			// returns the same folder.
			while(!File.Exists(Path.Combine(root, "BrivoNia.slnx")))
				root = Path.GetDirectoryName(root.TrimEnd('/'));
			// The first SiteServer.exe found in any subfolder of the bin folder is used.
			return Directory.GetFiles(Path.Combine(root, "stubs/SiteServer/bin"), "SiteServer.exe", SearchOption.AllDirectories)[0];
		}

		static void Point(int port)
		{
			string config = Path.Combine(Dir, "MySpaceConfig.xml");
			File.WriteAllText(config, Regex.Replace(File.ReadAllText(config), @"127\.0\.0\.1:\d+/", "127.0.0.1:" + port + "/"));
		}

		public void Dispose()
		{
			// Killing the server and rewriting the port to 8702 leaves the description as it was
			// before the fixture ran.
			server.Kill();
			Point(8702);
		}
	}

	/// <summary>The messenger's jobs, run through MainApp and the forms as Main joins them.</summary>
	[Collection("MainApp")]
	public class Jobs : IClassFixture<SiteFixture>
	{
		static readonly string Db = Path.Combine(SiteFixture.Dir, "BrivoNia.db");
		readonly SiteFixture site;

		public Jobs(SiteFixture site)
		{
			this.site = site;
		}

		/// <summary>
		/// Polls every 50 ms, calling Application.DoEvents so timers and queued UI work keep
		/// running while the test waits; after the timeout, 60 seconds by default, the final check
		/// fails the test.
		/// </summary>
		internal static void Wait(Func<bool> done, int seconds = 60)
		{
			for(var end = DateTime.Now.AddSeconds(seconds); !done() && DateTime.Now < end; Thread.Sleep(50))
				Application.DoEvents();
			Assert.True(done());
		}

		/// <summary>
		/// Depth first: each control comes before its own descendants.
		/// </summary>
		internal static IEnumerable<Control> All(Control root)
		{
			return root.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
		}

		/// <summary>
		/// A Button with exactly this text is preferred; otherwise the first ToolStrip item with
		/// that text is clicked, and First throws if there is none.
		/// </summary>
		internal static void Click(Control form, string text)
		{
			var button = All(form).OfType<Button>().FirstOrDefault(b => b.Text == text);
			if(button != null)
				button.PerformClick();
			else
				All(form).OfType<ToolStrip>().SelectMany(t => t.Items.Cast<ToolStripItem>()).First(i => i.Text == text).PerformClick();
		}

		static string Status()
		{
			return All(MainApp.Instance.MainForm).OfType<StatusStrip>().First().Items[0].Text;
		}

		static T Field<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		/// <summary>Closes this thread's windows and waits until the work queue's thread has ended.</summary>
		static void Idle()
		{
			// Only forms on this thread are closed; ToList copies the set first because closing a
			// form changes OpenForms.
			foreach(Form f in Application.OpenForms.Cast<Form>().Where(f => !f.InvokeRequired).ToList())
				f.Close();
			// A messenger window another test left (disposed, or on its own UI thread) is not this start's.
			if(MainApp.Instance.MainForm != null && (MainApp.Instance.MainForm.IsDisposed || MainApp.Instance.MainForm.InvokeRequired))
				MainApp.Instance.MainForm = null;
			// With a session present, the queue's private thread is waited for until it is gone or
			// has finished, so no job from an earlier test runs into this start.
			if(MainApp.Instance.Session != null)
			{
				var queue = Field<object>(MainApp.Instance, "workQueue");
				Wait(() => Field<Thread>(queue, "thread") == null || !Field<Thread>(queue, "thread").IsAlive);
			}
		}

		/// <summary>Starts the program afresh up to its message loop; answer handles the sign-in dialog (null: none expected).</summary>
		internal static bool Start(Action<LoginForm> answer)
		{
			Idle();
			// The test runner shadow-copies the program: it keeps its files in the build folder.
			typeof(MainApp).GetField("appPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(MainApp.Instance, SiteFixture.Dir.TrimEnd('/'));
			// Starting offline means the status and Online checks that follow reflect only this
			// start.
			MainApp.Instance.OnlineStatusChanged(false);
			bool asked = false;
			// Initialize shows the sign-in dialog modally, so the 100 ms timer fires from inside
			// it, stops at the first LoginForm, and hands it to answer or, with no answer, closes
			// it.
			var timer = new System.Windows.Forms.Timer { Interval = 100, Enabled = true };
			timer.Tick += (s, e) =>
			{
				var dialog = Application.OpenForms.OfType<LoginForm>().FirstOrDefault();
				if(dialog == null)
					return;
				timer.Stop();
				asked = true;
				(answer ?? (d => d.Close()))(dialog);
			};
			bool started = MainApp.Instance.Initialize();
			timer.Dispose();
			// A dialog must appear exactly when an answer was given; a second start expected to
			// sign in alone fails here if it asks.
			Assert.Equal(answer != null, asked);
			return started;
		}

		static void Answer(LoginForm dialog, string password)
		{
			// The first text box in control order is the email and the second the password.
			var boxes = All(dialog).OfType<TextBox>().ToList();
			boxes[0].Text = "alice@example.com";
			boxes[1].Text = password;
			Click(dialog, "OK");
		}

		/// <summary>A first start answered with the password; waits for the sign-in's outcome.</summary>
		static MainForm SignIn(string password = "alice123")
		{
			// Deleting the database forces a first start, which asks for the sign-in.
			File.Delete(Db);
			Assert.True(Start(d => Answer(d, password)));
			// Either status means the sign-in has finished, so tests can then assert on the
			// outcome.
			Wait(() => Status() == Constants.ONLINE || Status() == Constants.FAILED_MSG);
			return MainApp.Instance.MainForm;
		}

		static TreeView FriendsLoaded(MainForm form)
		{
			var tree = All(form).OfType<TreeView>().First();
			// Ten nodes is the full friend list the site serves across its pages.
			Wait(() => tree.Nodes.Count == 10 && Status() == Constants.ONLINE);
			return tree;
		}

		[Fact]
		public void FirstStartAsksSavesAndSignsIn()
		{
			File.Delete(Db);
			bool refused = false;
			// OK with empty fields must leave the dialog open with OK false; Cancel then makes
			// Initialize return false and no database is written.
			Assert.False(Start(d =>
			{
				Click(d, "OK");
				refused = d.Visible && !d.OK;
				Click(d, "Cancel");
			}));
			Assert.True(refused);
			Assert.False(File.Exists(Db));

			Assert.True(Start(d => Answer(d, "alice123")));
			// The password text must not appear in the saved database bytes.
			Assert.DoesNotContain("alice123", Encoding.GetEncoding(28591).GetString(File.ReadAllBytes(Db)));
			Assert.True(MainApp.Instance.MySpaceData.AutoLogon);
			Assert.True(MainApp.Instance.MainForm.Visible);
			Wait(() => MainApp.Instance.Online);
		}

		[Fact]
		public void WrongPasswordStaysOffline()
		{
			SignIn("wrong");
			Assert.Equal(Constants.FAILED_MSG, Status());
			Assert.False(MainApp.Instance.Online);
		}

		[Fact]
		public void FriendsOfEveryPageFillTheTree()
		{
			var tree = FriendsLoaded(SignIn());
			Assert.Contains("Kate King", tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
			Assert.Equal(1001, MainApp.Instance.MySpaceData.Id);
			MainApp.Instance.MainForm.Close();
			// Reopening the main form rebuilds the tree from MainApp's data, still with ten nodes
			// and online.
			MainApp.Instance.ShowMainForm();
			Assert.Equal(10, All(MainApp.Instance.MainForm).OfType<TreeView>().First().Nodes.Count);
			Assert.Equal(Constants.ONLINE, Status());
		}

		[Fact]
		public void MessageAndCommentReachTheCheckedFriends()
		{
			var form = SignIn();
			foreach(TreeNode node in FriendsLoaded(form).Nodes)
				node.Checked = node.Text == "Bob Brown" || node.Text == "Carol Clark";
			var boxes = All(form).OfType<TextBox>().ToList();
			// The single-line box takes the subject and the multiline box the body.
			boxes.First(b => !b.Multiline).Text = "Hi";
			boxes.First(b => b.Multiline).Text = "See you";
			int before = site.Output.Count;
			Click(form, "Send Message");
			Click(form, "Post Comment");
			// Four server lines are expected: one message and one comment for each of the two
			// friends.
			Wait(() => site.Output.Count == before + 4);
			Assert.Contains("message from 1001 (Alice Adams) to 1002 (Bob Brown), subject: Hi, body: See you", site.Output);
			Assert.Contains("message from 1001 (Alice Adams) to 1003 (Carol Clark), subject: Hi, body: See you", site.Output);
			Assert.Contains("comment from 1001 (Alice Adams) to 1002 (Bob Brown), body: See you", site.Output);
			Assert.Contains("comment from 1001 (Alice Adams) to 1003 (Carol Clark), body: See you", site.Output);
			// Either friend's comment may finish last, so either status is accepted.
			Wait(() => Status() == "Comment sent to 1002" || Status() == "Comment sent to 1003");
		}

		[Fact]
		public void EmptyBodyIsRefused()
		{
			var form = SignIn();
			FriendsLoaded(form).Nodes[0].Checked = true;
			Click(form, "Send Message");
			Assert.Equal("Check the friends and write the message first", Status());
			var queue = Field<object>(MainApp.Instance, "workQueue");
			// The refusal happens before anything is queued, so the work queue's Count stays 0.
			Assert.Equal(0, queue.GetType().GetProperty("Count").GetValue(queue));
		}

		[Fact]
		public void SignOutGoesOffline()
		{
			var form = SignIn();
			FriendsLoaded(form);
			Click(form, "Sign Out");
			Wait(() => Status() == Constants.OFFLINE);
			Assert.False(MainApp.Instance.Online);
		}

		[Fact]
		public void SecondStartSignsInByItself()
		{
			SignIn();
			// With the saved database, the second start signs in without the dialog, which Start's
			// check on null enforces.
			Assert.True(Start(null));
			Wait(() => MainApp.Instance.Online);
		}

		[Fact]
		public void OnlyOneCopyRuns()
		{
			// Holding a lock on the first byte of the lock file means a second copy must find it
			// taken and exit by itself within 20 seconds; a copy still running is killed.
			using(var held = new FileStream(Path.Combine(Path.GetTempPath(), Constants.APP_TITLE + ".lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite))
			{
				held.Lock(0, 1);
				var copy = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(SiteFixture.Dir, "BrivoNia.exe") + "\"") { UseShellExecute = false });
				bool ended = copy.WaitForExit(20000);
				if(!ended)
					copy.Kill();
				Assert.True(ended);
			}
		}

		[Fact]
		public void TrayMenuOpensAndExits()
		{
			SignIn();
			// Idle closes the windows and waits for the queue so Main starts from a quiet state.
			Idle();
			string state = Path.Combine(Application.StartupPath, "BrivoNiaState.xml"), rebar = Path.Combine(Application.StartupPath, "BrivoNia.Rebar.xml");
			bool messenger = false;
			Form open = null;
			var timer = new System.Windows.Forms.Timer { Interval = 200, Enabled = true };
			// The timer waits for Main to create the tray form, then drives its menu from inside
			// Main's message loop.
			timer.Tick += (s, e) =>
			{
				if(MainApp.Instance.TrayForm == null || !MainApp.Instance.TrayForm.Created)
					return;
				timer.Stop();
				var menu = Field<NotifyIcon>(MainApp.Instance.TrayForm, "notifyIcon").ContextMenuStrip.Items.Cast<ToolStripItem>();
				MainApp.Instance.MainForm.Close();
				menu.First(i => i.Text == "Messenger").PerformClick();
				messenger = MainApp.Instance.MainForm != null && MainApp.Instance.MainForm.Visible;
				// Opening the browser twice, with a close between, checks that a closed browser
				// can be opened again.
				menu.First(i => i.Text == "Browser").PerformClick();
				Application.OpenForms.OfType<BrowserForm>().Single().Close();
				menu.First(i => i.Text == "Browser").PerformClick();
				open = Application.OpenForms.OfType<BrowserForm>().Single();
				// Deleting the state, rebar and database files here means their presence
				// afterwards shows Exit wrote them.
				File.Delete(state);
				File.Delete(rebar);
				File.Delete(Db);
				menu.First(i => i.Text == "Exit").PerformClick();
			};
			// Main runs its message loop on this thread until the Exit item ends it.
			typeof(MainApp).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new string[0] });
			timer.Dispose();
			Assert.True(messenger);
			Assert.True(open.IsDisposed && File.Exists(state) && File.Exists(rebar) && File.Exists(Db));
			Assert.True(MainApp.Instance.TrayForm.IsDisposed);
		}
	}
}

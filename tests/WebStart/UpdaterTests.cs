using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using WebStart;
using Xunit;

namespace Tests.WebStart
{
	public class UpdaterTests
	{
		static string Temp()
		{
			string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		static Config Local(string xml)
		{
			string file = Path.Combine(Temp(), "version.xml");
			File.WriteAllText(file, xml);
			return Config.CreateLocalConfig(file);
		}

		static void SetStatic(string name, string value)
		{
			typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
		}

		[Fact]
		public void UpdateRunDownloadsListedFilesAndStoresVersionFile()
		{
			// The third entry climbs out of the download folder with "../", and the final
			// assertions check that nothing is written beside the temp directory.
			string version = "<app><name>N</name><version>1</version>"
				+ "<file><path>a.txt</path><version>1</version></file>"
				+ "<file><path>sub/b.txt</path><version>1</version></file>"
				+ "<file><path>../x.txt</path><version>1</version></file></app>";
			HttpListener listener = new HttpListener();
			// Random.Next excludes its upper bound, so the port falls in 20000 to 29999.
			int port = new Random().Next(20000, 30000);
			string url = "http://127.0.0.1:" + port + "/";
			listener.Prefixes.Add(url);
			listener.Start();
			// The server thread reads the captured version variable on every request, so
			// reassigning it later changes what /version.xml serves.
			new Thread(() => {
				while (listener.IsListening)
				{
					HttpListenerContext c;
					try { c = listener.GetContext(); } catch { return; }
					string path = c.Request.Url.AbsolutePath;
					if (path == "/gone.txt")
						c.Response.StatusCode = 404;
					byte[] body = Encoding.UTF8.GetBytes(path == "/version.xml" ? version : "content of " + path);
					c.Response.OutputStream.Write(body, 0, body.Length);
					c.Response.Close();
				}
			}) { IsBackground = true }.Start();

			string dir = Temp();
			string old = Directory.GetCurrentDirectory();
			// Keeps the first served text, since version is reassigned before the second run.
			string first = version;
			// Downloads and the stored version.xml are checked inside dir, so the working
			// directory is moved there and restored in finally.
			Directory.SetCurrentDirectory(dir);
			try
			{
				SetStatic("resourcesUrl", url);
				SetStatic("configFileName", "version.xml");
				SetStatic("executePath", Path.Combine(dir, "missing.exe"));
				MethodInfo update = typeof(MainForm).GetMethod("UpdateTask", BindingFlags.NonPublic | BindingFlags.Instance);
				update.Invoke(new MainForm(), null);
				// A file the server lacks ends the update without storing the new versions.
				version = first.Replace("<version>1</version></file></app>", "<version>1</version></file><file><path>gone.txt</path><version>1</version></file></app>");
				update.Invoke(new MainForm(), null);
			}
			finally
			{
				Directory.SetCurrentDirectory(old);
				listener.Stop();
			}

			Assert.Equal("content of /a.txt", File.ReadAllText(Path.Combine(dir, "a.txt")));
			Assert.Equal("content of /sub/b.txt", File.ReadAllText(Path.Combine(dir, "sub", "b.txt")));
			Assert.False(File.Exists(Path.Combine(Path.GetDirectoryName(dir), "x.txt")));
			// The stored file still matches the first run, because the second run stopped at
			// gone.txt.
			Assert.Equal(first, File.ReadAllText(Path.Combine(dir, "version.xml")));
		}

		[Fact]
		public void ConfigReadsOnlyTheAppElementKeepsLastDuplicateAndEmptyForMissingChild()
		{
			// The duplicate p keeps its last version, q lacks a version, and the nested app's file
			// must be ignored.
			Config config = Local("<app><name>N</name>"
				+ "<file><path>p</path><version>1</version></file>"
				+ "<file><path>p</path><version>2</version></file>"
				+ "<file><path>q</path></file>"
				+ "<app><file><path>inner</path><version>9</version></file></app></app>");

			Assert.Equal("N", config.ApplicationName);
			Assert.Equal("", config.ApplicationVersion);
			// Only p and q count, because the duplicate p is merged and the inner file is skipped.
			Assert.Equal(2, config.FilePaths.Count);
			Assert.Equal("2", config.GetFileInfo("p").Version);
			Assert.Equal("", config.GetFileInfo("q").Version);
			Assert.Null(config.GetFileInfo("inner"));
		}

		[Fact]
		public void FailedRemoteOrLocalConfigIsEmpty()
		{
			// Covers three failures: an unreachable port, a missing file and malformed XML.
			Config[] configs = {
				Config.CreateRemoteConfig("http://127.0.0.1:1/version.xml"),
				Config.CreateLocalConfig(Path.Combine(Temp(), "none.xml")),
				Local("<app><name>broken"),
			};
			foreach (Config config in configs)
			{
				Assert.Null(config.ApplicationVersion);
				Assert.Null(config.ConfigBody);
				Assert.Empty(config.FilePaths);
			}
		}

		[Fact]
		public void InvokeInControlsThreadDropsTheCallWithoutHandle()
		{
			int calls = 0;
			MethodInvoker count = delegate { calls++; };
			Label label = new Label();
			// The label has no handle yet, so the call must be dropped; DoEvents shows nothing was
			// queued.
			Helper.InvokeInControlsThread(label, count);
			Application.DoEvents();
			Assert.Equal(0, calls);

			label.CreateControl();
			Helper.InvokeInControlsThread(label, count);
			// With a handle the call arrives through the message loop, so pumping runs up to 50
			// times with 10 ms sleeps, about half a second.
			for (int i = 0; i < 50 && calls == 0; i++)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
			Assert.Equal(1, calls);
		}
	}
}

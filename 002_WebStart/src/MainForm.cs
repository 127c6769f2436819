/*
 * Runs an updater window that checks for newer files, downloads them, and then starts a configured
 * program. Main reads three settings into static fields before the form exists, and the worker
 * thread reads them later. When the form loads, it starts UpdateTask on a separate thread. That
 * thread compares the remote and local version configs, downloads the files it needs into the
 * current directory, saves the remote config, launches the program and closes the form. Status
 * text and the final Close are routed through Helper.InvokeInControlsThread because they happen on
 * the worker thread.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Threading;
using System.Diagnostics;
using System.Configuration;
using System.Resources;

namespace WebStart
{
	public class MainForm : System.Windows.Forms.Form
	{
		private const int BUFFER_SIZE = 1024;
		private static string resourcesUrl;
		private static string configFileName;
		private static string executePath;

		private Thread thread;

		private System.Windows.Forms.Label labelStatus;

		private System.ComponentModel.Container components = null;

		public MainForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null ) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.labelStatus = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// labelStatus
			// 
			this.labelStatus.Location = new System.Drawing.Point(16, 24);
			this.labelStatus.Name = "labelStatus";
			this.labelStatus.Size = new System.Drawing.Size(336, 16);
			this.labelStatus.TabIndex = 0;
			this.labelStatus.Text = "Retriving version information";
			this.labelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.labelStatus.UseMnemonic = false;
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(370, 59);
			this.Controls.Add(this.labelStatus);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Checking for updates...";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MainForm_Closing);
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.ResumeLayout(false);

		}
		#endregion

		[STAThread]
		static void Main() 
		{
			// URLs are built by plain concatenation, so ResourcesURL must end with its own
			// separator before a file name is appended.
			resourcesUrl = ConfigurationSettings.AppSettings["ResourcesURL"];
			configFileName = ConfigurationSettings.AppSettings["ConfigFileName"];
			executePath = ConfigurationSettings.AppSettings["ExecutePath"];

			Application.Run(new MainForm());
		}

		void UpdateTask()
		{
			SetStatus("Retrieving versions information");
			Config remoteConfig = Config.CreateRemoteConfig(resourcesUrl + configFileName);
			Config localConfig = Config.CreateLocalConfig(configFileName);
			
			try
			{
				// If the application versions differ, every listed file is downloaded. Otherwise
				// only files that are missing locally or whose per-file version differs are
				// downloaded.
				if (remoteConfig.ApplicationVersion != localConfig.ApplicationVersion )
				{
					foreach( string filePath in remoteConfig.FilePaths )
					{
						SetStatus("Downloading file " + filePath);
					
						DownloadFile(filePath);
					}
				}
				else
				{
					foreach( string filePath in remoteConfig.FilePaths )
					{
						FileInfo remoteFileInfo = remoteConfig.GetFileInfo( filePath );
						FileInfo localFileInfo = localConfig.GetFileInfo( filePath );
					
						if ( localFileInfo == null || localFileInfo.Version != remoteFileInfo.Version )
						{
							SetStatus("Downloading file " + filePath);

							DownloadFile(filePath);
						}
					}
				}
			
				SetStatus("Storing versions information");

				// The config is saved after the download loops, so an exception in any download
				// skips this step.
				StoreConfig( remoteConfig.ConfigBody );
			}
			catch( Exception e )
			{
				// The stored versions stay as they were, so the next start tries the update again.
				Logger.log(this, "Update failed", e);
			}

			// The program is launched whether or not the update succeeded.
			SetStatus("Launching " + executePath);

			try
			{
				Process.Start( executePath );
			}
			catch( Exception e )
			{
				Logger.log(this, "Failed to launch " + executePath + ": " + e.Message);
			}

			SetStatus("Shuting down");

			Helper.InvokeInControlsThread(this, new MethodInvoker(Close));
		}

		void DownloadFile(string filePath)
		{
			// Paths resolve against the current directory. The trailing separator keeps the prefix
			// check below from matching a sibling folder, such as base "C:\app" against
			// "C:\app2\x.dll". Likewise, with base "C:\app\", the path "..\x.dll" resolves to
			// "C:\x.dll" and is skipped.
			string baseDirectory = Path.GetFullPath(Directory.GetCurrentDirectory());
			if (!baseDirectory.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				baseDirectory += Path.DirectorySeparatorChar;
			}
			string localPath = Path.GetFullPath(Path.Combine(baseDirectory, filePath));
			if (!localPath.StartsWith(baseDirectory, StringComparison.OrdinalIgnoreCase))
			{
				Logger.log(this, "Skipping file outside the application folder: " + filePath);
				return;
			}

			WebRequest webRequest = WebRequest.Create(resourcesUrl + filePath);
			using WebResponse webResponse = webRequest.GetResponse();
			
			string fileDirectory = Path.GetDirectoryName(localPath);
			
			if (fileDirectory.Length > 0 && !Directory.Exists(fileDirectory) )
			{
				Directory.CreateDirectory(fileDirectory);
			}
			
			Stream responseStream = webResponse.GetResponseStream();
			
			// File.OpenWrite does not truncate, so a shorter new file would keep the old file's
			// trailing bytes unless the old file is deleted first.
			if (File.Exists(localPath) )
			{
				File.Delete( localPath );
			}

			using FileStream fileStream = File.OpenWrite(localPath);

			byte[] buffer = new byte[BUFFER_SIZE];

			int read;
			// The loop ends when Read returns 0 at the end of the stream. That final pass writes
			// zero bytes.
			do
			{
				read = responseStream.Read(buffer, 0, BUFFER_SIZE);

				fileStream.Write( buffer, 0, read );
			}
			while( read > 0 );

			responseStream.Close();
			fileStream.Close();
		}

		void StoreConfig(string configBody)
		{
			// The config is deleted first for the same reason: OpenWrite would otherwise leave old
			// trailing content. The file name is relative to the current directory.
			if ( File.Exists( configFileName ) )
			{
				File.Delete( configFileName );
			}
			
			Stream stream = File.OpenWrite(configFileName);
			
			StreamWriter sw = new StreamWriter( stream );
			
			sw.Write( configBody );
			
			sw.Close();
		}

		private void SetStatus( string text )
		{
			Helper.InvokeInControlsThread(labelStatus, (MethodInvoker)delegate { labelStatus.Text = text; });
		}

		private void MainForm_Load(object sender, System.EventArgs e)
		{
			// Running the update off the UI thread keeps the window responsive, so the status
			// label can repaint while downloads run.
			thread = new Thread(new ThreadStart(UpdateTask));

			thread.Start();
		}

		private void MainForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// This stops the worker if the window closes before the update task ends.
			thread.Abort();
		}
	}
}

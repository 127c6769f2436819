/*
 * Runs a single-instance tray application. Main takes a named mutex and a byte lock on a temp
 * file, then builds the MainApp singleton. Its Initialize loads saved account data from a binary
 * file beside the executable, asks for credentials when email or password is missing, opens the
 * main window and may sign in. Sign-in, sign-out, friend loading, messages and comments are
 * wrapped as work items on one WorkQueue that shares one Session. When the tray form's message
 * loop ends, the account data is written back to the file.
 */
using System;

using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Reflection;
using System.Security;
using System.Resources;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Specialized;

using BrivoNia.Forms;
using BrivoNia.Data;
using BrivoNia.MySpace;
using BrivoNia.Util;
using BrivoNia.Util.Threads;
using BrivoNia.Core.Config;

namespace BrivoNia.Core
{
	/// <summary>
	/// A lazily created singleton. Initialize must run before SignIn, LoadAllFriends,
	/// RefreshSession or the send methods, because it creates the config, session and work queue
	/// that those methods dereference.
	/// </summary>
	class MainApp
	{
        /// <summary>
        /// The leading backslash is needed because appPath has no trailing separator. For example,
        /// "C:\Apps" + "\BrivoNia.db" gives "C:\Apps\BrivoNia.db".
        /// </summary>
        static private string DATABASE = "\\BrivoNia.db";
        /// <summary>
        /// Created on first access to Instance. The getter does no locking, and Main reaches it
        /// first on the STA thread.
        /// </summary>
        static private MainApp appInstance = null;
        /// <summary>
        /// The mutex and the file stream live in static fields so that both stay open for as long
        /// as Main's message loop runs.
        /// </summary>
        static private Mutex instanceMutex = null;
        static private FileStream instanceLock = null;

        private string appPath;
        private TrayForm trayForm;
        private MainForm mainForm;
        private BrowserForm browserForm;
        private AppConfig appConfig;
        private MySpaceData mySpaceData;
        private Session   session;
        private WorkQueue workQueue;
        private bool online;
        /// <summary>
        /// Starts at Logger.ERROR and changes only through the LogLevel setter.
        /// </summary>
        private int logLevel = Logger.ERROR;
        /// <summary>
        /// Stays null until Initialize creates it.
        /// </summary>
        private StringCollection messageLog;

        private MainApp()
		{
            Assembly assembly = typeof(MainApp).Assembly;
            // Keeps everything before the last directory separator, so "C:\Apps\BrivoNia.exe" becomes
            // "C:\Apps".
            this.appPath = assembly.Location.Substring(0, assembly.Location.LastIndexOf(Path.DirectorySeparatorChar));
		}

        public static MainApp Instance
        {
            get 
            {
                if (appInstance == null)
                {
                    appInstance = new MainApp();
                }
                return appInstance;
            }
        }

        public bool Initialize()
        {
            this.mySpaceData = new MySpaceData();
            this.appConfig   = new AppConfig();

             // load deserialized values from database
            this.Deserialize();

            // create a new session
            this.session   = new Session(this.appConfig.MySpaceConfig);
            this.workQueue = new WorkQueue();
            this.messageLog = new StringCollection();
            
            // A missing email or password opens the first-time login dialog. This happens, for
            // example, when Deserialize found no file and the MySpaceData built above is kept. The
            // current values are passed in to prefill the dialog.
            if ((this.mySpaceData.Email == null) || (this.mySpaceData.Password == null))
            {
                // if no db (or user name/password), then perform first time login
                LoginForm first = new LoginForm(this.mySpaceData.Email, this.mySpaceData.Password, true);
                first.ShowDialog();

                // If the dialog is cancelled, Initialize returns false and Main exits without
                // showing the tray form or saving.
                if (first.OK)
                {
                    // grab values for subsequent logins
                    this.mySpaceData.Email        = first.Email;
                    this.mySpaceData.Password     = first.Password;
                    this.mySpaceData.AutoLogon    = first.AutoSignIn;
                    
                    // serialize values out to the data base
                    this.Serialize();
                }
                else
                {
                    // exit application
                    return false;
                }
            }
            

            // The main form must exist before SignIn, because LoadAllFriends calls methods on it.
            this.ShowMainForm();

            if (this.mySpaceData.AutoLogon)
            {
                this.SignIn();
            }

            return true;
        }

        public TrayForm TrayForm
        {
            get { return this.trayForm; }
            set { this.trayForm = value; }
        }

        public MainForm MainForm
        {
            get { return this.mainForm; }
            set { this.mainForm = value; }
        }

        public string AppPath
        {
            get { return this.appPath; }
        }

        public AppConfig AppConfig
        {
            get { return this.appConfig; }
        }

        public MySpaceData MySpaceData
        {
            get { return this.mySpaceData; }
        }
 
        public Session Session
        {
            get { return this.session; }
        }

        public bool Online
        {
            get { return this.online; }
        }

        public int LogLevel
        {
            get { return this.logLevel; }
            set { this.logLevel = value; }
        }

        public StringCollection MessageLog
        {
            get { return this.messageLog; }
        }

        public void ShowMainForm()
        {
            // The window is created only once. Later calls restore it when minimized or otherwise
            // bring it to the front.
            if (this.mainForm == null)
            {
                this.mainForm = new MainForm();
                this.mainForm.Show();
            }
            else
            {
                if (this.mainForm.WindowState == FormWindowState.Minimized)
                {
                    this.mainForm.WindowState = FormWindowState.Normal;
                }
                else
                {
                    this.mainForm.BringToFront();
                }
            }

        }

        public void ShowBrowserForm()
        {
            this.ShowBrowserForm(null);
        }

        public void ShowBrowserForm(string url)
        {
            // A browser window that was shown and then closed is disposed, so IsDisposed also
            // leads to a new window. A null url selects the constructor without arguments.
            if (this.browserForm == null || this.browserForm.IsDisposed)
            {
                if (url == null)
                {
                    this.browserForm = new BrowserForm();
                }
                else
                {
                    this.browserForm = new BrowserForm(url);
                }
                this.browserForm.Show();
            }
            else
            {
                if (this.browserForm.WindowState == FormWindowState.Minimized)
                {
                    this.browserForm.WindowState = FormWindowState.Normal;
                }
                else
                {
                    this.browserForm.BringToFront();
                }

                // For a window that already exists, a url opens in an extra tab rather than
                // replacing the current page.
                if (url != null)
                {
                    this.browserForm.NewTab(url);
                }
            }
        }

        public static void ShowErrorMessage(string message)
        {
            MessageBox.Show(message, Constants.APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);            
        }

        public void RefreshSession()
        {
            // The home page is requested only when the queue reports zero items.
            if (this.workQueue.Count == 0)
            {
                this.session.Homepage();
            }
        }

        private void Serialize()
        {
            // FileMode.Create truncates any existing file, so each save replaces the whole
            // previous contents.
            FileStream fs = new FileStream(appPath + DATABASE, FileMode.Create);

            BinaryFormatter formatter = new BinaryFormatter();

            try
            {
                formatter.Serialize(fs, mySpaceData);
            }
            catch (SerializationException e)
            {
                Console.WriteLine("Failed to serialize. Reason: " + e.Message);
                // Every caller runs inside Main's try block, so the rethrown exception ends in
                // Main's catch, which shows its message.
                throw;
            }
            finally
            {
                fs.Close();
            } 
        }
        
        private void Deserialize()
        {
            // With no file, mySpaceData keeps the object that Initialize created just before this
            // call.
            if (!File.Exists(appPath + DATABASE))
            {
                return;
            }

            FileStream fs = new FileStream(appPath + DATABASE, FileMode.Open);

            BinaryFormatter formatter = new BinaryFormatter();

            try
            {
                // This replaces the whole data object, so Initialize calls it before any work item
                // is built with that object.
                this.mySpaceData = (MySpaceData)formatter.Deserialize(fs);
            }
            catch (SerializationException e)
            {
                Console.WriteLine("Failed to deserialize. Reason: " + e.Message);
                throw;
            }
            finally
            {
                fs.Close();
            }
        }

        public void SignIn()
        {
            MySpacePage page = this.appConfig.MySpaceConfig.GetPage(MySpacePage.LOGIN);   
         
            // perform login operation
            Login login = new Login(this.session, page, this.mySpaceData);
            this.workQueue.AddWorkItem(login);

            // Runs right after the login item is queued. It reuses a friend list that was already
            // deserialized.
            this.LoadAllFriends();

        }
        
        public void SignOut()
        {

            // perform logout operation
            Logout logout = new Logout(this.session);
            this.workQueue.AddWorkItem(logout);
        }

        public void LoadAllFriends()
        {
            // An empty list queues a download, marks the session as loading and starts the main
            // form's tree timer. Otherwise the tree is redrawn from the stored list.
            if (this.mySpaceData.Friends.Count == 0)
            {
                AllFriends friends = new AllFriends(this.session, this.mySpaceData);
                this.workQueue.AddWorkItem(friends);
                this.session.LoadingFriends = true;

                this.mainForm.EnableTreeTimer();
            }
            else
            {
                this.mainForm.UpdateTree();
            }

        }

        public void SendFriendMessage(int friendId, string subject, string body)
        {
            MySpacePage page = this.appConfig.MySpaceConfig.GetPage(MySpacePage.SEND_MESSAGE);
            SendMessage message = new SendMessage(this.session, page, friendId, subject, body);
            this.workQueue.AddWorkItem(message);
        }

        public void SendFriendComment(int friendId, string body)
        {
            MySpacePage page = this.appConfig.MySpaceConfig.GetPage(MySpacePage.COMMENT);
            Comment comment = new Comment(this.session, page, friendId, body);
            this.workQueue.AddWorkItem(comment);
        }


        public void OnlineStatusChanged(bool online)
        {       
            // The state is stored even when no main form exists yet, so the Online property still
            // reflects it.
            this.online = online;

            if (this.mainForm != null)
            {
                this.mainForm.OnlineStatusChanged(online);
            }
        }

        public void StatusMessage(string message, bool loading)
        {
            if (this.mainForm != null)
            {
                this.mainForm.StatusMessage(message, loading);
            }
        }

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
            try
            {
                // Don't allow another process with the same name to execute
                instanceMutex = new Mutex(false, Constants.APP_TITLE);
                // Mono's named mutex holds only inside one process: a locked file keeps other copies out.
                instanceLock = new FileStream(Path.Combine(Path.GetTempPath(), Constants.APP_TITLE + ".lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                // If another process already holds the first byte, Lock throws IOException and
                // Main returns without any message.
                try { instanceLock.Lock(0, 1); } catch (IOException) { return; }
                
                // A zero timeout returns at once. False means another holder owns the mutex, and
                // Main then ends without showing anything.
                if (instanceMutex.WaitOne(0, false))
                {
                    if (!Instance.Initialize())
                    {
                        Application.Exit();
                        return;
                    }

                    Instance.TrayForm = new TrayForm();
                    Instance.TrayForm.Show();
                    
                    // Blocks until the tray form closes or Application.Exit is called.
                    Application.Run(Instance.TrayForm);

                    // The current data is written back to the database file once the loop ends.
                    Instance.Serialize();
                }
            }
            catch (Exception ex)
            {            
                // Exceptions with an empty message are dropped without a dialog.
                if (ex.Message.Length > 0)
                {
                    MainApp.ShowErrorMessage(ex.Message);
                }
            }
        }


	}
}

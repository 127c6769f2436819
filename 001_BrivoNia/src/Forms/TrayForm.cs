/*
 * Creates a 1x1 borderless form that owns the tray icon, the icon's menu, and a five-minute timer.
 * The timer refreshes the session while MainApp reports online. Every menu item and the icon's
 * double-click call into MainApp.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BrivoNia.Core;
using BrivoNia.Util;

namespace BrivoNia.Forms
{
    /// <summary>
    /// The hidden main form of the message loop: the tray icon and its menu. Closing it ends the
    /// program.
    /// </summary>
    class TrayForm : Form
    {
        private NotifyIcon notifyIcon = new NotifyIcon();
        private Timer refreshTimer = new Timer();

        public TrayForm()
        {
            this.Text = Constants.APP_TITLE;
            this.ShowInTaskbar = false;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Size = new Size(1, 1);

            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Items.Add("Messenger", null, delegate { MainApp.Instance.ShowMainForm(); });
            menu.Items.Add("Browser", null, delegate { MainApp.Instance.ShowBrowserForm(); });
            menu.Items.Add("Sign In", null, delegate
            {
                MainApp.Instance.ShowMainForm();
                // Shows the messenger before opening its sign-in dialog, which uses MainForm as
                // its owner.
                MainApp.Instance.MainForm.SignIn();
            });
            menu.Items.Add("Sign Out", null, delegate { MainApp.Instance.SignOut(); });
            menu.Items.Add("Exit", null, delegate { Application.Exit(); });
            this.notifyIcon.ContextMenuStrip = menu;
            // GetHicon makes an icon handle from the friend bitmap for the tray.
            this.notifyIcon.Icon = Icon.FromHandle(Properties.Resources.friend.GetHicon());
            this.notifyIcon.Text = Constants.APP_TITLE;
            this.notifyIcon.Visible = true;
            this.notifyIcon.DoubleClick += delegate { MainApp.Instance.ShowMainForm(); };

            // Keeps the site's session alive while online.
            this.refreshTimer.Interval = 5 * 60 * 1000;
            // The timer keeps running while offline, but each tick then does nothing.
            this.refreshTimer.Tick += delegate
            {
                if (MainApp.Instance.Online)
                {
                    MainApp.Instance.RefreshSession();
                }
            };
            this.refreshTimer.Start();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Hidden after base.OnShown, so the form stays out of sight while remaining the
            // message loop's form.
            this.Hide();
        }

        // Application.Exit disposes the form without its closed events.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.refreshTimer.Dispose();
                // Disposing the NotifyIcon takes the icon out of the tray.
                this.notifyIcon.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

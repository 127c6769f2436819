/*
 * A messenger window whose checkable friend tree is rebuilt from MainApp's MySpaceData, and whose
 * buttons send a message or a comment to each checked friend through MainApp. The status,
 * online-state, tree and timer methods route through OnUIThread. It runs the call at once on the
 * form's thread, or posts it with BeginInvoke from any other thread. Once EnableTreeTimer is
 * called, a one-second timer polls the session until friends stop loading, then rebuilds the tree
 * once. Closing the form stops the timer and clears MainApp's reference to it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BrivoNia.Core;
using BrivoNia.Data;
using BrivoNia.Properties;
using BrivoNia.Util;

namespace BrivoNia.Forms
{
    /// <summary>
    /// The group messenger: sends a message or a comment to the checked friends.
    /// </summary>
    class MainForm : Form
    {
        private TreeView tree = new TreeView();
        private TextBox subject = new TextBox();
        private TextBox body = new TextBox();
        private ToolStripButton signInButton = new ToolStripButton("Sign In");
        private ToolStripButton signOutButton = new ToolStripButton("Sign Out");
        private Button sendButton = new Button();
        private Button commentButton = new Button();
        /// <summary>
        /// The starting text follows the online state at creation; later changes come through
        /// StatusMessage.
        /// </summary>
        private ToolStripStatusLabel status = new ToolStripStatusLabel(MainApp.Instance.Online ? Constants.ONLINE : Constants.OFFLINE);
        private Timer treeTimer = new Timer();

        public MainForm()
        {
            this.Text = Constants.APP_TITLE + " Group Messenger";
            this.ClientSize = new Size(560, 400);

            this.tree.CheckBoxes = true;
            this.tree.Dock = DockStyle.Left;
            this.tree.Width = 200;
            this.tree.ImageList = new ImageList();
            this.tree.ImageList.Images.Add(Resources.friend);

            this.subject.Dock = DockStyle.Top;
            this.body.Multiline = true;
            this.body.ScrollBars = ScrollBars.Vertical;
            this.body.Dock = DockStyle.Fill;
            this.sendButton.Text = "Send Message";
            this.sendButton.Width = 110;
            this.sendButton.Click += new EventHandler(this.sendButton_Click);
            this.commentButton.Text = "Post Comment";
            this.commentButton.Width = 110;
            // Both buttons share one handler, which tells them apart by comparing sender with
            // sendButton.
            this.commentButton.Click += new EventHandler(this.sendButton_Click);
            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 32;
            buttons.Controls.Add(this.sendButton);
            buttons.Controls.Add(this.commentButton);

            Panel message = new Panel();
            message.Dock = DockStyle.Fill;
            // Docking lays out the last-added control first, so this panel reads top to bottom:
            // Subject label, subject box, Message label, then the body filling the rest, with the
            // buttons at the bottom.
            message.Controls.Add(this.body);
            message.Controls.Add(new Label() { Text = "Message:", Dock = DockStyle.Top, Height = 18 });
            message.Controls.Add(this.subject);
            message.Controls.Add(new Label() { Text = "Subject:", Dock = DockStyle.Top, Height = 18 });
            message.Controls.Add(buttons);

            ToolStrip toolStrip = new ToolStrip();
            toolStrip.Items.Add(this.signInButton);
            toolStrip.Items.Add(this.signOutButton);
            toolStrip.Items.Add(new ToolStripButton("Browser", null, delegate { MainApp.Instance.ShowBrowserForm(); }));
            this.signInButton.Click += delegate { this.SignIn(); };
            this.signOutButton.Click += delegate { MainApp.Instance.SignOut(); };
            StatusStrip statusStrip = new StatusStrip();
            statusStrip.Items.Add(this.status);

            // Added in this order so the status strip docks at the bottom and the tool strip at
            // the top before the tree takes the left side and the message panel fills the rest.
            this.Controls.Add(message);
            this.Controls.Add(this.tree);
            this.Controls.Add(toolStrip);
            this.Controls.Add(statusStrip);

            this.treeTimer.Interval = 1000;
            this.treeTimer.Tick += new EventHandler(this.treeTimer_Tick);
            // Sets the buttons for the current state at once. The tree is filled only when member
            // data already exists, since UpdateTree reads its Friends.
            this.OnlineStatusChanged(MainApp.Instance.Online);
            if (MainApp.Instance.MySpaceData != null)
            {
                this.UpdateTree();
            }
        }

        /// <summary>
        /// Asks for the sign-in details (filled with the saved ones) and signs in with them.
        /// </summary>
        public void SignIn()
        {
            MySpaceData data = MainApp.Instance.MySpaceData;
            // Reads data.Email and the decrypted data.Password directly, so MySpaceData must exist
            // before this is called.
            LoginForm login = new LoginForm(data.Email, data.Password, false);
            login.ShowDialog(this);
            // The saved data changes only when the dialog accepted both fields, and MainApp.SignIn
            // runs after all three values are stored.
            if (login.OK)
            {
                data.Email = login.Email;
                data.Password = login.Password;
                data.AutoLogon = login.AutoSignIn;
                MainApp.Instance.SignIn();
            }
        }

        public void EnableTreeTimer()
        {
            this.OnUIThread(delegate { this.treeTimer.Start(); });
        }

        /// <summary>
        /// Fills the tree with the friends loaded so far, keeping the checked ones checked.
        /// </summary>
        public void UpdateTree()
        {
            this.OnUIThread(delegate
            {
                // Checked ids are collected before Clear wipes the nodes. Example: friends 7 and 9
                // checked stay checked after the rebuild, while a friend no longer in Friends
                // simply gets no node.
                MySpaceGroup group = this.CheckedFriends();
                this.tree.BeginUpdate();
                this.tree.Nodes.Clear();
                foreach (MySpaceFriend friend in MainApp.Instance.MySpaceData.Friends.Values)
                {
                    TreeNode node = this.tree.Nodes.Add(friend.DisplayName);
                    node.Tag = friend.Id;
                    node.Checked = group.Contains(friend.Id);
                }
                this.tree.Sort();
                this.tree.EndUpdate();
            });
        }

        public void OnlineStatusChanged(bool online)
        {
            this.OnUIThread(delegate
            {
                this.signInButton.Enabled = !online;
                // Sign In is enabled only while offline; Sign Out and both send buttons only while
                // online.
                this.signOutButton.Enabled = this.sendButton.Enabled = this.commentButton.Enabled = online;
            });
        }

        public void StatusMessage(string message, bool loading)
        {
            this.OnUIThread(delegate
            {
                this.status.Text = message;
                this.status.Image = loading ? Resources.loading3 : null;
            });
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            this.treeTimer.Stop();
            MainApp.Instance.MainForm = null;
            base.OnFormClosed(e);
        }

        private void OnUIThread(MethodInvoker call)
        {
            if (!this.InvokeRequired)
            {
                call();
            }
            else if (!this.IsDisposed)
            {
                // Posting does not wait for the call, and nothing is posted once the form is
                // disposed.
                this.BeginInvoke(call);
            }
        }

        private MySpaceGroup CheckedFriends()
        {
            MySpaceGroup group = new MySpaceGroup();
            foreach (TreeNode node in this.tree.Nodes)
            {
                if (node.Checked)
                {
                    // Tag holds the friend id that UpdateTree stored, so the cast to int matches
                    // every node.
                    group.AddFriend((int)node.Tag);
                }
            }
            return group;
        }

        private void treeTimer_Tick(object sender, EventArgs e)
        {
            // Keeps ticking each second while friends are loading, then stops itself and rebuilds
            // the tree once.
            if (!MainApp.Instance.Session.LoadingFriends)
            {
                this.treeTimer.Stop();
                this.UpdateTree();
            }
        }

        private void sendButton_Click(object sender, EventArgs e)
        {
            MySpaceGroup group = this.CheckedFriends();
            // A body of only whitespace counts as empty, while the subject may be blank; nothing
            // is sent and the status line says why.
            if ((group.Friends.Count == 0) || (this.body.Text.Trim().Length == 0))
            {
                this.StatusMessage("Check the friends and write the message first", false);
                return;
            }
            foreach (MySpaceFriend friend in group.GetFriends().Values)
            {
                // A message sends both the subject and the body; a comment sends only the body.
                if (sender == this.sendButton)
                {
                    MainApp.Instance.SendFriendMessage(friend.Id, this.subject.Text, this.body.Text);
                }
                else
                {
                    MainApp.Instance.SendFriendComment(friend.Id, this.body.Text);
                }
            }
        }
    }
}

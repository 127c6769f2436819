/*
 * Builds a fixed-size sign-in dialog in code, prefilled with the email and password it is given,
 * and exposes what the user typed through read-only properties. OK closes the dialog only when
 * both fields are non-empty, setting the flag that callers such as MainForm.SignIn check after
 * ShowDialog. Cancel closes it through its DialogResult and leaves the flag false.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BrivoNia.Util;

namespace BrivoNia.Forms
{
    /// <summary>
    /// Asks for the member's email and password.
    /// </summary>
    class LoginForm : Form
    {
        private TextBox email = new TextBox();
        private TextBox password = new TextBox();
        private CheckBox autoSignIn = new CheckBox();
        /// <summary>
        /// Stays false unless okButton_Click accepts the input, so closing the window any other way
        /// reads as not OK.
        /// </summary>
        private bool ok;

        public LoginForm(string email, string password, bool firstTime)
        {
            // firstTime changes only the caption.
            this.Text = firstTime ? "Welcome to " + Constants.APP_TITLE + " - Sign In" : "Sign In";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ClientSize = new Size(300, 130);

            this.email.Text = email;
            this.password.Text = password;
            this.password.UseSystemPasswordChar = true;
            this.autoSignIn.Text = "Sign in automatically";
            // Starts checked, so automatic sign-in stays on unless the user clears the box.
            this.autoSignIn.Checked = true;
            Button okButton = new Button();
            okButton.Text = "OK";
            // OK has no DialogResult of its own. The handler sets the form's DialogResult, which
            // closes the dialog, only after its check passes.
            okButton.Click += new EventHandler(this.okButton_Click);
            Button cancelButton = new Button();
            cancelButton.Text = "Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;

            TableLayoutPanel table = new TableLayoutPanel();
            table.Dock = DockStyle.Fill;
            table.ColumnCount = 2;
            table.Controls.Add(new Label() { Text = "Email:", AutoSize = true }, 0, 0);
            table.Controls.Add(this.email, 1, 0);
            table.Controls.Add(new Label() { Text = "Password:", AutoSize = true }, 0, 1);
            table.Controls.Add(this.password, 1, 1);
            table.Controls.Add(this.autoSignIn, 1, 2);
            table.Controls.Add(okButton, 0, 3);
            table.Controls.Add(cancelButton, 1, 3);
            this.email.Dock = this.password.Dock = this.autoSignIn.Dock = DockStyle.Fill;
            this.Controls.Add(table);
            // Enter triggers OK and Escape triggers Cancel.
            this.AcceptButton = okButton;
            this.CancelButton = cancelButton;
        }

        public bool OK
        {
            get { return this.ok; }
        }

        public string Email
        {
            get { return this.email.Text; }
        }

        public string Password
        {
            get { return this.password.Text; }
        }

        public bool AutoSignIn
        {
            get { return this.autoSignIn.Checked; }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Both fields must be filled.
            if ((this.email.Text.Length > 0) && (this.password.Text.Length > 0))
            {
                this.ok = true;
                this.DialogResult = DialogResult.OK;
            }
        }
    }
}

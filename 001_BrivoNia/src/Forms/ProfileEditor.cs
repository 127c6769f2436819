using System.Drawing;
using System.Windows.Forms;
using BrivoNia.Controls;
using BrivoNia.Core;
using BrivoNia.Util;

namespace BrivoNia.Forms
{
	/// <summary>
	/// Shows the signed-in member's profile-edit page of the site; says so when nobody is signed in.
	/// </summary>
	public class ProfileEditor : Form
	{
		public ProfileEditor()
		{
			Text = "Profile Editor - " + Constants.APP_TITLE;
			Size = new Size(800, 600);
			MainApp app = MainApp.Instance;
			if (app.Online && app.Session.MyToken != null)
			{
				var browser = new CustomWebBrowser { Dock = DockStyle.Fill };
				Controls.Add(browser);
				browser.Navigate(string.Format(app.AppConfig.MySpaceConfig.GetPage("ProfileEdit").Url, app.Session.MyToken));
			}
			else
				Controls.Add(new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Text = "You are not signed in. Sign in with the messenger to edit your profile." });
		}
	}
}

using System;
using System.Net;
using foxtrot.xray;
using BrivoNia.Core;
using BrivoNia.Core.Config;
using BrivoNia.Util;
using BrivoNia.Util.Threads;

namespace BrivoNia.MySpace
{
	/// <summary>
	/// Wraps one WebRobot browsing session for the site, looking links up by the names configured
	/// in MySpaceConfig.
	/// </summary>
	internal class Session
	{
		WebRobot webRobot;
		MySpaceConfig config;
		bool loadingFriends = false;
		string myToken;

		public Session(MySpaceConfig config)
		{
			webRobot = new foxtrot.xray.WebRobot();
			webRobot.AJAX = false;
			this.config = config;
		}

		~Session()
		{
			if(webRobot.AJAX)
				Dispose();
		}

		public MySpaceConfig MySpaceConfig { get { return config; } }

		public WebRobot WebRobot { get { return webRobot; } }

		public bool LoadingFriends
		{
			get { return loadingFriends; }
			set { loadingFriends = value; }
		}

		public string MyToken { get { return myToken; } }

		/// <summary>
		/// Searches among all links for the link configured under the passed name.
		/// </summary>
		/// <param name="name">Name of the link you'd like to retrieve (from config file)</param>
		/// <returns>A foxtrot.xray.Link object if link is found, otherwise null.</returns>
		public Link GetLinkByName(string name)
		{
			MySpaceLink link = config.GetLink(name);
			// A null ContainedText has to be caught here, because string.Contains(null) throws
			// ArgumentNullException.
			if(link.ContainedText != null)
			{
				return GetLink(link.ContainedText);
			}
			else
				return null;
		}

		/// <summary>
		/// Searches unter all links for a link address with the passed containedText.
		/// </summary>
		/// <param name="containedText">Links address has to contain this text.</param>
		/// <returns>A foxtrot.xray.Link object if link is found, otherwise null.</returns>
		public Link GetLink(string containedText)
		{
			// The first match wins, in the order WebRobot.Links lists the links. Returns null when
			// nothing matches.
			for(int i=0; i<webRobot.Links.Length; i++)
			{
				Link l = webRobot.Links[i];
				if(l.LinkAddress.Contains(containedText))
				{
					return l;
				}
			}
			return null;
		}

		/// <summary>
		/// Searches unter all links for a link address with the passed containedText and the same LinkText.
		/// </summary>
		/// <param name="containedText">Links address has to contain this text.</param>
		/// <param name="linkText">Links LinkText has to math this exactly.</param>
		/// <returns>A foxtrot.xray.Link object if link is found, otherwise null.</returns>
		public Link GetLink(string containedText, string linkText)
		{
			for(int i=0; i<webRobot.Links.Length; i++)
			{
				Link l = webRobot.Links[i];
				// The link text must match exactly and case-sensitively. The address only has to
				// contain the text.
				if(l.LinkText.Equals(linkText) && l.LinkAddress.Contains(containedText))
				{
					return l;
				}
			}
			return null;
		}

		/// <summary>
		/// Clicks the signout link and cleans up everything.
		/// </summary>
		public void SignOut()
		{
			MySpaceLink link = config.GetLink(Constants.SIGN_OUT);
			Link l = GetLink(link.ContainedText);
			if(l != null)
			{
				LoadPage(l);
				if(webRobot.AJAX)
					Dispose();
			}
		}

		public void Homepage()
		{
			MySpaceLink link = config.GetLink(Constants.HOMEPAGE);
			Link l = GetLink(link.ContainedText);
			if(l != null)
			{
				LoadPage(l);
				// This runs after LoadPage, so the token comes from the links on the homepage just
				// loaded.
				this.ExtractMyToken();
				MainApp.Instance.StatusMessage(Constants.ONLINE, false);
			}
		}

		public void LoadPage(string url)
		{
			CheckPreferredCulture();
			webRobot.LoadPage(url);
		}

		public void LoadPage(Link link)
		{
			CheckPreferredCulture();
			// In AJAX mode the link is clicked in place rather than having its address loaded.
			if(webRobot.AJAX)
				link.Click();
			else
				webRobot.LoadPage(link);
		}

		/// <summary>
		/// Switches a German culture cookie to US English before every load, so pages come back in
		/// English. Any other culture value is left unchanged.
		/// </summary>
		private void CheckPreferredCulture()
		{
			Cookie cookie = webRobot.Cookies["MSCulture"];
			if(cookie != null)
			{
				if(cookie.Value.Contains("PreferredCulture=de-DE"))
				{
					cookie.Value = cookie.Value.Replace("PreferredCulture=de-DE", "PreferredCulture=en-US");
				}
			}
		}

		public void ExtractMyToken()
		{
			MySpaceLink link = config.GetLink(Constants.HOMEPAGE);
			Link l = GetLink(link.ContainedText);
			// The token is everything after the last '='. For example, "...?id=123" gives "123".
			// With no '=', LastIndexOf returns -1, so the whole address becomes the token.
			if(l != null)
				this.myToken = l.LinkAddress.Substring(l.LinkAddress.LastIndexOf('=') + 1);
		}

		private void Dispose()
		{
			try
			{
				if(webRobot != null)
					webRobot.Dispose();
			}
			catch(Exception)
			{
				// the MSHTML objects are busy, so fire & forget
			}
		}
	}
}

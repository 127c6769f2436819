// Stand-in for the social site the client drives: sign-in, homepage, a paged friends list with an ASP.NET-style
// postback pager, send-message, comment and profile-edit pages, kept in memory and seeded from members.xml.
// Start: mono SiteServer.exe 8702 members.xml
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace SiteServer
{
	class Member
	{
		public int Id;
		public string Email, Password, Name;
		public List<Member> Friends = new List<Member>();
	}

	class Session
	{
		public string Sid = Guid.NewGuid().ToString("N"), Token = Guid.NewGuid().ToString("N");
		public Member Member;
	}

	static class Program
	{
		const int PageSize = 4;
		const string Pager = "FriendsPager";
		static Dictionary<int, Member> members = new Dictionary<int, Member>();
		static List<Session> sessions = new List<Session>();
		static List<string> posts = new List<string>();
		static string root;

		static void Main(string[] args)
		{
			root = "http://127.0.0.1:" + args[0] + "/";
			var data = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, args.Length > 1 ? args[1] : "members.xml")).Root.Elements("member");
			foreach(var m in data)
				members[(int)m.Attribute("id")] = new Member { Id = (int)m.Attribute("id"), Email = (string)m.Attribute("email"), Password = (string)m.Attribute("password"), Name = (string)m.Attribute("name") };
			foreach(var m in data)
				foreach(var f in ((string)m.Attribute("friends") ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
				{
					members[(int)m.Attribute("id")].Friends.Add(members[int.Parse(f)]);
					members[int.Parse(f)].Friends.Add(members[(int)m.Attribute("id")]);
				}
			var listener = new HttpListener();
			listener.Prefixes.Add(root);
			listener.Start();
			Console.WriteLine("Site stand-in listening on " + root);
			while(true)
			{
				var context = listener.GetContext();
				try
				{
					Handle(context.Request, context.Response);
				}
				catch(Exception e)
				{
					Console.WriteLine(e.Message);
					context.Response.StatusCode = 500;
				}
				context.Response.Close();
			}
		}

		static Dictionary<string, string> Parse(string text, char separator)
		{
			return text.Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split(new[] { '=' }, 2))
				.GroupBy(p => WebUtility.UrlDecode(p[0]).Trim()).ToDictionary(g => g.Key, g => WebUtility.UrlDecode(g.First().ElementAtOrDefault(1) ?? ""));
		}

		static string E(string text)
		{
			return WebUtility.HtmlEncode(text);
		}

		static void Handle(HttpListenerRequest request, HttpListenerResponse response)
		{
			var form = Parse(request.HttpMethod == "POST" ? new StreamReader(request.InputStream).ReadToEnd() : "", '&');
			var cookies = Parse(request.Headers["Cookie"] ?? "", ';');
			string path = request.Url.AbsolutePath, token = request.QueryString["MyToken"], culture;
			cookies.TryGetValue("MSCulture", out culture);
			Session s = sessions.FirstOrDefault(x => cookies.ContainsKey("sid") && x.Sid == cookies["sid"] || token != null && x.Token == token);
			if(path.StartsWith("/images/"))
			{
				response.ContentType = "image/gif";
				byte[] blank = Convert.FromBase64String("R0lGODlhEAAQAIAAAP///wAAACH5BAAAAAAALAAAAAAQABAAAAIOhI+py+0Po5y02ouzPgUAOw==");
				response.OutputStream.Write(blank, 0, blank.Length);
				return;
			}
			if(path == "/login" && form.Count > 0)
			{
				var member = members.Values.FirstOrDefault(m => m.Email == form["email"] && m.Password == form["password"]);
				if(member != null)
				{
					s = new Session { Member = member };
					sessions.Add(s);
					response.AppendHeader("Set-Cookie", "sid=" + s.Sid + "; path=/");
					response.AppendHeader("Set-Cookie", "MSCulture=PreferredCulture=de-DE; path=/");
					response.Redirect(root + "home");
					return;
				}
			}
			if(path == "/signout" && s != null)
				sessions.Remove(s);
			if(path == "/profile")
			{
				var friend = members[int.Parse(request.QueryString["friendid"])];
				Page(response, s, friend.Name, "<h1>" + E(friend.Name) + "</h1><img alt=\"" + friend.Id + "\" src=\"" + root + "images/" + friend.Id + ".gif\" /><p>" + friend.Friends.Count + " friends</p>");
			}
			else if(s == null || path == "/signout" || path == "/login")
				Page(response, null, "Sign in", (form.Count > 0 ? "<p>Wrong email or password.</p>" : "") + "<form name=\"loginForm\" id=\"loginForm\" method=\"post\" action=\"/login\">"
					+ "Email <input type=\"text\" name=\"email\" /> Password <input type=\"password\" name=\"password\" /> <input type=\"submit\" value=\"Sign in\" /></form>");
			else if(path == "/" || path == "/home")
				Page(response, s, "Home", "<h1>Welcome home, " + E(s.Member.Name) + "</h1><p>Your id: <span id=\"myid\">" + s.Member.Id + "</span></p>");
			else if(path == "/friends")
				Friends(response, s, form.ContainsKey("__EVENTTARGET") && form["__EVENTTARGET"] == Pager ? int.Parse(form["__EVENTARGUMENT"]) : 1, culture != null && culture.Contains("PreferredCulture=de-DE"));
			else if(path == "/message" || path == "/comment")
				Post(request, response, s, form, path == "/message");
			else if(path == "/profile/edit" && token == s.Token)
			{
				if(form.ContainsKey("name") && form["name"].Length > 0)
					s.Member.Name = form["name"];
				Page(response, s, "Edit profile", (form.Count > 0 ? "<p>Your profile has been saved.</p>" : "") + "<form name=\"profileForm\" method=\"post\" action=\"/profile/edit?MyToken=" + s.Token
					+ "\">Display name <input type=\"text\" name=\"name\" value=\"" + E(s.Member.Name) + "\" /> <input type=\"submit\" value=\"Save\" /></form>");
			}
			else
			{
				response.StatusCode = 404;
				Page(response, s, "Not found", "<p>Page not found.</p>");
			}
		}

		static void Friends(HttpListenerResponse response, Session s, int page, bool german)
		{
			var html = new StringBuilder("<script>function __doPostBack(t, a) { var f = document.forms['friendsForm']; f.__EVENTTARGET.value = t; f.__EVENTARGUMENT.value = a; f.submit(); }</script>"
				+ "<form name=\"friendsForm\" id=\"friendsForm\" method=\"post\" action=\"/friends\"><input type=\"hidden\" name=\"__EVENTTARGET\" value=\"\" /><input type=\"hidden\" name=\"__EVENTARGUMENT\" value=\"\" /><ul>");
			foreach(var f in s.Member.Friends.Skip((page - 1) * PageSize).Take(PageSize))
				html.Append("<li><a href=\"/profile?friendid=" + f.Id + "\">" + E(f.Name) + "</a> <img alt=\"" + f.Id + "\" src=\"" + root + "images/" + f.Id + ".gif\" /></li>");
			html.Append("</ul>");
			if(page * PageSize < s.Member.Friends.Count)
				html.Append("<a href=\"javascript:__doPostBack('" + Pager + "','" + (page + 1) + "')\">" + (german ? "Weiter" : "Next") + "</a>");
			Page(response, s, "Friends", html + "</form>");
		}

		static void Post(HttpListenerRequest request, HttpListenerResponse response, Session s, Dictionary<string, string> form, bool message)
		{
			var friend = members[int.Parse(request.QueryString["friendid"])];
			string what = message ? "message" : "comment", body;
			form.TryGetValue("body", out body);
			if(request.QueryString["MyToken"] != s.Token)
				Page(response, s, "Error", "<p>Error: this page needs your session's token.</p>");
			else if(form.Count == 0)
				Page(response, s, "Send " + what, "<form name=\"" + what + "Form\" id=\"" + what + "Form\" method=\"post\" action=\"/" + what + "?friendid=" + friend.Id + "&amp;MyToken=" + s.Token + "\"><p>To " + E(friend.Name) + "</p>"
					+ (message ? "Subject <input type=\"text\" name=\"subject\" /> " : "") + "<textarea name=\"body\"></textarea> <input type=\"submit\" value=\"Send\" /></form>");
			else if(string.IsNullOrWhiteSpace(body))
				Page(response, s, "Error", "<p>Error: the " + what + " is empty.</p>");
			else
			{
				string subject;
				form.TryGetValue("subject", out subject);
				posts.Add(what + " from " + s.Member.Id + " (" + s.Member.Name + ") to " + friend.Id + " (" + friend.Name + ")" + (message ? ", subject: " + subject : "") + ", body: " + body);
				Console.WriteLine(posts.Last());
				Page(response, s, "Sent", message ? "<p>Your message has been sent.</p>" : "<p>Your comment has been posted.</p>");
			}
		}

		static void Page(HttpListenerResponse response, Session s, string title, string body)
		{
			string nav = s == null ? "" : "<p><a href=\"/home?MyToken=" + s.Token + "\">Home</a> | <a href=\"/friends\">View all friends</a> | <a href=\"/profile/edit?MyToken=" + s.Token + "\">Edit profile</a> | <a href=\"/signout\">Sign out</a></p>";
			byte[] bytes = Encoding.UTF8.GetBytes("<html><head><title>" + E(title) + "</title></head><body>" + nav + body + "</body></html>");
			response.ContentType = "text/html; charset=utf-8";
			response.OutputStream.Write(bytes, 0, bytes.Length);
		}
	}
}

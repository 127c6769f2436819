// Stand-in for the foxtrot.xray web-robot library: loads pages with HttpWebRequest, parses them with HtmlAgilityPack.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using HtmlAgilityPack;

namespace foxtrot.xray
{
	public class WebRobot : IDisposable
	{
		CookieContainer jar = new CookieContainer();
		HtmlDocument doc = new HtmlDocument();
		Uri address;

		static WebRobot()
		{
			// keep a form's fields inside its node
			HtmlNode.ElementsFlags.Remove("form");
		}

		public bool AJAX { get; set; }

		public string HTMLSource { get; private set; } = "";

		public Link[] Links { get; private set; } = new Link[0];

		public CookieCollection Cookies
		{
			get { return address == null ? new CookieCollection() : jar.GetCookies(address); }
		}

		public void LoadPage(string url)
		{
			Load(Resolve(url), null, null);
		}

		public void LoadPage(Link link)
		{
			LoadPage(link.LinkAddress);
		}

		public Form GetFormByName(string name)
		{
			var node = doc.DocumentNode.Descendants("form").FirstOrDefault(f => f.GetAttributeValue("name", null) == name || f.GetAttributeValue("id", null) == name);
			return node == null ? null : new Form(node, address);
		}

		public void SubmitForm(Form form)
		{
			string data = string.Join("&", form.Fields.Select(f => WebUtility.UrlEncode(f.Name) + "=" + WebUtility.UrlEncode(f.Value ?? "")));
			var uri = new UriBuilder(form.Action);
			if(form.Method == "post")
				Load(uri.Uri, "POST", data);
			else
			{
				uri.Query = data;
				Load(uri.Uri, null, null);
			}
		}

		Uri Resolve(string url)
		{
			return address == null ? new Uri(url) : new Uri(address, url);
		}

		void Load(Uri uri, string method, string data)
		{
			var request = (HttpWebRequest)WebRequest.Create(uri);
			request.CookieContainer = jar;
			if(method != null)
			{
				request.Method = method;
				request.ContentType = "application/x-www-form-urlencoded";
				byte[] bytes = Encoding.UTF8.GetBytes(data);
				using(var s = request.GetRequestStream())
					s.Write(bytes, 0, bytes.Length);
			}
			using(var response = (HttpWebResponse)request.GetResponse())
			using(var reader = new StreamReader(response.GetResponseStream()))
			{
				address = response.ResponseUri;
				HTMLSource = reader.ReadToEnd();
			}
			doc = new HtmlDocument();
			doc.LoadHtml(HTMLSource);
			Links = doc.DocumentNode.Descendants("a").Where(a => a.Attributes["href"] != null).Select(a => new Link(this, Href(a), HtmlEntity.DeEntitize(a.InnerText).Trim())).ToArray();
		}

		string Href(HtmlNode a)
		{
			string href = HtmlEntity.DeEntitize(a.GetAttributeValue("href", ""));
			return href.StartsWith("javascript:", StringComparison.OrdinalIgnoreCase) ? href : new Uri(address, href).AbsoluteUri;
		}

		public void Dispose()
		{
			jar = new CookieContainer();
		}
	}

	public class Link
	{
		WebRobot robot;

		internal Link(WebRobot robot, string address, string text)
		{
			this.robot = robot;
			LinkAddress = address;
			LinkText = text;
		}

		public string LinkAddress { get; }

		public string LinkText { get; }

		public void Click()
		{
			robot.LoadPage(this);
		}
	}

	public class Form
	{
		internal Form(HtmlNode node, Uri page)
		{
			Method = node.GetAttributeValue("method", "get").ToLowerInvariant();
			Action = new Uri(page, HtmlEntity.DeEntitize(node.GetAttributeValue("action", "")));
			foreach(var n in node.Descendants().Where(n => (n.Name == "input" || n.Name == "textarea") && n.Attributes["name"] != null))
				Fields.Add(Input.Create(n));
		}

		internal string Method { get; }

		internal Uri Action { get; }

		internal List<Input> Fields { get; } = new List<Input>();

		public Input GetFieldByName(string name)
		{
			return Fields.FirstOrDefault(f => f.Name == name);
		}
	}

	/// <summary>A form field; GetFieldByName returns it as its kind.</summary>
	public class Input
	{
		public string Name { get; private set; }

		public string Value { get; set; }

		internal static Input Create(HtmlNode n)
		{
			Input input;
			if(n.Name == "textarea")
				input = new TextArea { Value = HtmlEntity.DeEntitize(n.InnerText) };
			else
			{
				string type = n.GetAttributeValue("type", "text").ToLowerInvariant();
				input = type == "hidden" ? new Hidden() : type == "password" ? new Password() : (Input)new Text();
				input.Value = HtmlEntity.DeEntitize(n.GetAttributeValue("value", ""));
			}
			input.Name = n.GetAttributeValue("name", "");
			return input;
		}

		public class Hidden : Input { }

		public class Text : Input { }

		public class Password : Input { }

		public class TextArea : Input { }
	}
}

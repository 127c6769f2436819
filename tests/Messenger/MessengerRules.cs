/*
 * Checks the rules that the messenger's jobs rest on. MainAppRules needs MainApp set up: its
 * constructor runs before each test, cancels a first start, and so leaves MainApp holding its
 * config and empty data. Its tests then read the site description, look friends up through
 * MainApp's data, and sign a live session in against the server SiteFixture started. Rules needs
 * neither MainApp nor the server.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.XPath;
using BrivoNia.Core;
using BrivoNia.Core.Config;
using BrivoNia.Data;
using BrivoNia.MySpace;
using BrivoNia.Util;
using BrivoNia.Util.Threads;
using Xunit;

namespace Tests.Messenger
{
	/// <summary>The rules the messenger's jobs rest on that need MainApp or the site.</summary>
	[Collection("MainApp")]
	public class MainAppRules : IClassFixture<SiteFixture>
	{
		public MainAppRules(SiteFixture site)
		{
			// A first start cancelled at the dialog leaves MainApp with its config and empty data.
			File.Delete(Path.Combine(SiteFixture.Dir, "BrivoNia.db"));
			Assert.False(Jobs.Start(d => Jobs.Click(d, "Cancel")));
		}

		[Fact]
		public void ConfigReadsPagesLinksPatternsAndCultures()
		{
			var config = new MySpaceConfig();
			// The description is read from the config file in the build folder, starting at its
			// site node.
			config.ProcessConfig(new XPathDocument(Path.Combine(SiteFixture.Dir, AppConfig.CONFIG_FILE)).CreateNavigator().SelectSingleNode("/config/myspace"));
			Assert.Equal("loginForm", config.GetPage(MySpacePage.LOGIN).GetParameter(Constants.FORM_NAME));
			// The page URL is a format string: 7 fills the friend id slot and "abc" the token
			// slot.
			Assert.EndsWith("?friendid=7&MyToken=abc", string.Format(config.GetPage(MySpacePage.SEND_MESSAGE).Url, 7, "abc"));
			Assert.Equal("FriendsPager", config.GetLink(Constants.NEXT_PAGE).ContainedText);
			Assert.Equal("Next", config.GetLink(Constants.NEXT_PAGE).LinkText);
			// The MY_ID pattern's first group captures the id text inside the span.
			Assert.Equal("1001", Regex.Match("<p><span id=\"myid\">1001</span>", config.GetPattern(Constants.MY_ID)).Groups[1].Value);
			Assert.NotNull(config.GetCulture("en-US"));
		}

		[Fact]
		public void GroupLooksFriendsUpInMainAppsData()
		{
			MainApp.Instance.MySpaceData.Friends.Add(7, new MySpaceFriend(7, null, "Seven", null));
			var group = new MySpaceGroup();
			group.AddFriend(7);
			// Adding the same id twice keeps a single entry.
			group.AddFriend(7);
			Hashtable friends = group.GetFriends();
			Assert.Single(friends);
			// The group stores ids, and GetFriends resolves them through MainApp's friend table,
			// so the name comes from the entry added above.
			Assert.Equal("Seven", ((MySpaceFriend)friends[7]).DisplayName);
		}

		[Fact]
		public void SessionSwitchesCultureSoAllFriendsPagesThrough()
		{
			var data = new MySpaceData { Email = "alice@example.com", Password = "alice123" };
			var session = new Session(MainApp.Instance.AppConfig.MySpaceConfig);
			new Login(session, session.MySpaceConfig.GetPage(MySpacePage.LOGIN), data).Run();
			Assert.True(MainApp.Instance.Online);
			// Signing in leaves the culture cookie on de-DE; loading the all-friends link switches
			// it to en-US so the pager's Next link text can be found.
			Assert.Contains("de-DE", session.WebRobot.Cookies["MSCulture"].Value);
			session.LoadPage(session.GetLinkByName(Constants.ALL_FRIENDS));
			Assert.Contains("en-US", session.WebRobot.Cookies["MSCulture"].Value);
			Assert.NotNull(session.GetLink("FriendsPager", "Next"));
			new AllFriends(session, data).Run();
			// Paging through all friend pages collects ten friends, and the signed-in user's own
			// id 1001 is not among them.
			Assert.Equal(10, data.Friends.Count);
			Assert.False(data.Friends.Contains(1001));
			// Going offline again leaves MainApp signed out for the next test.
			MainApp.Instance.OnlineStatusChanged(false);
		}
	}

	/// <summary>The rules that stand on their own.</summary>
	public class Rules
	{
		[Fact]
		public void SavedDataRoundTripsWithThePasswordEncrypted()
		{
			var data = new MySpaceData { Email = "a@b.c", Password = "secret!", AutoLogon = true, Id = 5 };
			data.Friends.Add(7, new MySpaceFriend("7", "Seven", "7.gif"));
			var stream = new MemoryStream();
			new BinaryFormatter().Serialize(stream, data);
			// The serialized bytes must not hold the password text, yet the object read back
			// restores it.
			Assert.DoesNotContain("secret!", Encoding.GetEncoding(28591).GetString(stream.ToArray()));
			stream.Position = 0;
			var back = (MySpaceData)new BinaryFormatter().Deserialize(stream);
			Assert.Equal("secret!", back.Password);
			Assert.True(back.AutoLogon);
			Assert.Equal(5, back.Id);
			Assert.Equal("Seven", ((MySpaceFriend)back.Friends[7]).DisplayName);
		}

		[Fact]
		public void FriendIdIsParsedOrZero()
		{
			Assert.Equal(12345, new MySpaceFriend("12345", "A", null).Id);
			// Text that is not a number gives an id of 0.
			Assert.Equal(0, new MySpaceFriend("abc", "B", null).Id);
		}

		class Step : IWorkItem
		{
			public List<int> Done;
			public int N;

			public void Run()
			{
				// The queue runs items on its own thread, so the shared list is locked while it is
				// added to.
				lock(Done)
					Done.Add(N);
			}
		}

		[Fact]
		public void WorkQueueRunsItemsInOrder()
		{
			var done = new List<int>();
			var queue = new WorkQueue();
			for(int n = 1; n <= 3; n++)
				queue.AddWorkItem(new Step { Done = done, N = n });
			// Polls for up to 30 seconds, 300 sleeps of 100 ms, then requires the items to have
			// run in the order they were added.
			for(int i = 0; i < 300 && done.Count < 3; i++)
				Thread.Sleep(100);
			Assert.Equal(new[] { 1, 2, 3 }, done);
		}
	}
}

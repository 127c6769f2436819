/*
 * Drives the browser form's rules through a harness that opens it on a page and hands out its
 * named controls. Each step that reads or changes controls is wrapped in Ui. Private form methods,
 * including the progress event handler, are invoked by name through Call. The tests therefore
 * exercise the same code the menus and browser events reach. The last two tests check state
 * persistence and shortcut reading without going through the form's handlers.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using BrivoNia.Browser.Events;
using BrivoNia.Util.Enums;
using BrivoNia.Util.Persistance;
using Skybound.Rebar.Rendering;
using Xunit;
using static Tests.Browser.BrowserHarness;

namespace Tests.Browser
{
	/// <summary>
	/// Sharing the MainApp collection makes xUnit run these tests one after another with the
	/// messenger tests rather than in parallel with them.
	/// </summary>
	[Collection("MainApp")]
	public class BrowserRuleTests
	{
		[Fact]
		public void TabsFoldBackToTheSingleContainerWhenOneIsLeft()
		{
			using (var h = new BrowserHarness(Page1))
			{
				var tabs = h.Get<TabControl>("tabContainer");
				// Two new tabs on top of the first page give three tabs; closing index 0 twice
				// then leaves one page, which the form moves out of the tab control.
				Ui(() => { h.Form.NewTab(null); h.Form.NewTab(null); });
				Assert.Equal(3, Ui(() => tabs.TabCount));
				Ui(() => Call(h.Form, "CloseTab", 0));
				// With two pages left, the tab control must still hold both and stay visible.
				Assert.True(Ui(() => tabs.TabCount == 2 && tabs.Visible));
				Ui(() => Call(h.Form, "CloseTab", 0));
				// At one page the tab control empties and hides, the single container shows
				// instead, and the close-tab menu item is disabled.
				Assert.True(Ui(() => tabs.TabCount == 0 && !tabs.Visible && h.Get<PictureBox>("singleBrowserContainer").Visible));
				Assert.False(Ui(() => h.Get<MenuItem>("menuFileCloseTab").Enabled));
			}
		}

		[Fact]
		public void TextSizeMenuValuesMapToTheFiveSizes()
		{
			using (var h = new BrowserHarness(Page1))
			{
				// Menu values run 1 to 5 and map to the enum value one lower, so 3 gives
				// (TextSizeWB)2.
				for (int i = 1; i <= 5; i++)
				{
					Ui(() => Call(h.Form, "SetTextSize", i));
					Assert.Equal((TextSizeWB)(i - 1), h.Browser.TextSize);
				}
				// A value past the menu range, such as 9, falls back to Largest.
				Ui(() => Call(h.Form, "SetTextSize", 9));
				Assert.Equal(TextSizeWB.Largest, h.Browser.TextSize);
			}
		}

		[Fact]
		public void SecurityPaneShowsEachSecureLevelAndHidesWhenUnsecure()
		{
			using (var h = new BrowserHarness(Page1))
			{
				var pane = h.Get<ToolStripStatusLabel>("security");
				// The level and text arrays are parallel: the level at index i must put texts[i]
				// in the pane and show it.
				var levels = new[] { SecureLockIconConstants.secureLockIcon128Bit, SecureLockIconConstants.secureLockIcon40Bit, SecureLockIconConstants.secureLockIcon56Bit, SecureLockIconConstants.secureLockIconFortezza, SecureLockIconConstants.secureLockIconMixed, SecureLockIconConstants.secureLockIconUnknownBits };
				var texts = new[] { "128 Bit", "40 Bit", "56 Bit", "Fortezza", "Mixed", "UnknownBits" };
				for (int i = 0; i < levels.Length; i++)
				{
					Ui(() => Call(h.Form, "UpdateSecurityPane", levels[i]));
					Assert.Equal(texts[i], Ui(() => pane.Text));
					Assert.True(Ui(() => pane.Visible));
				}
				// The unsecure level hides the pane rather than showing a text.
				Ui(() => Call(h.Form, "UpdateSecurityPane", SecureLockIconConstants.secureLockIconUnsecure));
				Assert.False(Ui(() => pane.Visible));
			}
		}

		[Fact]
		public void ProgressIsSetWithinRangeAndResetWhenDone()
		{
			using (var h = new BrowserHarness(Page1))
			{
				var bar = h.Get<ToolStripProgressBar>("progress");
				var browser = h.Browser;
				// Progress 30 of 100 sets the bar's maximum to 100 and its value to 30.
				Ui(() => Call(h.Form, "CustomWebBrowser_ProgressChange", browser, new ProgressChangeEventArgs { progress = 30, progressmax = 100 }));
				Assert.Equal(new[] { 100, 30 }, Ui(() => new[] { bar.Maximum, bar.Value }));
				// A progress of -1 resets both maximum and value to 0.
				Ui(() => Call(h.Form, "CustomWebBrowser_ProgressChange", browser, new ProgressChangeEventArgs { progress = -1, progressmax = 100 }));
				Assert.Equal(new[] { 0, 0 }, Ui(() => new[] { bar.Maximum, bar.Value }));
				Ui(() => Call(h.Form, "CustomWebBrowser_ProgressChange", browser, new ProgressChangeEventArgs { progress = 50, progressmax = 100 }));
				// Reaching progress equal to its maximum also resets the bar to 0, so it does not
				// stay full after a load.
				Ui(() => Call(h.Form, "CustomWebBrowser_ProgressChange", browser, new ProgressChangeEventArgs { progress = 100, progressmax = 100 }));
				Assert.Equal(new[] { 0, 0 }, Ui(() => new[] { bar.Maximum, bar.Value }));
			}
		}

		[Fact]
		public void BrowserStateRoundTripsThroughItsXmlFile()
		{
			var state = new BrowserState { Location = new Point(10, 20), Size = new Size(300, 200), WindowState = FormWindowState.Maximized };
			state.SetRebarTheme(MoneyTheme.Gold);
			// The round trip runs in memory through a StringWriter, so no state file is touched.
			var serializer = new XmlSerializer(typeof(BrowserState));
			var text = new StringWriter();
			serializer.Serialize(text, state);
			var back = (BrowserState)serializer.Deserialize(new StringReader(text.ToString()));
			Assert.Equal(new Point(10, 20), back.Location);
			Assert.Equal(new Size(300, 200), back.Size);
			Assert.Equal(FormWindowState.Maximized, back.WindowState);
			// Assert.Same requires the theme read back to be the shared Gold instance, not an
			// equal copy.
			Assert.Same(MoneyTheme.Gold, back.GetRebarTheme());
		}

		[Fact]
		public void UrlShortcutResolvesToItsAddress()
		{
			string path = Path.Combine(Dir, "Shortcut.url");
			// The shortcut has a DEFAULT section with BASEURL ahead of InternetShortcut, so the
			// expected result is the URL key of InternetShortcut, not the base.
			File.WriteAllText(path, "[DEFAULT]\r\nBASEURL=http://base/\r\n[InternetShortcut]\r\nURL=http://127.0.0.1:8702/login\r\nIconIndex=0\r\n");
			using (var h = new BrowserHarness(Page1))
				Assert.Equal("http://127.0.0.1:8702/login", h.Browser.ResolveInternetShortCut(path));
		}
	}
}

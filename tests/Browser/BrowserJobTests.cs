using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using BrivoNia.Forms;
using BrivoNia.Util.Enums;
using Skybound.Rebar;
using Skybound.Rebar.Rendering;
using Xunit;
using static Tests.Browser.BrowserHarness;

namespace Tests.Browser
{
	[Collection("MainApp")]
	public class BrowserJobTests
	{
		/// <summary>
		/// Reads the caption on the UI thread, because the form's controls belong to that thread;
		/// it is the page title followed by " - BrivoNia".
		/// </summary>
		static string Title(BrowserHarness h) { return Ui(() => h.Form.Text); }
		static string Status(BrowserHarness h) { return Ui(() => h.Get<ToolStripStatusLabel>("statusLabel").Text); }
		/// <summary>
		/// Counts every open BrowserForm, so the new-window tests can wait for a second one.
		/// </summary>
		static BrowserForm[] Windows() { return Ui(() => Application.OpenForms.OfType<BrowserForm>().ToArray()); }

		/// <summary>
		/// Finds the link text in the RichTextBox that shows the page and gets the position of its
		/// second character (IndexOf + 1). The point is moved 1 right and 3 down so that it falls
		/// inside the glyph. The view's protected mouse handler is then called through reflection,
		/// with OnMouseUp as a click and OnMouseMove as a hover. Text that is not found gives
		/// IndexOf -1, so the point lands on character 0.
		/// </summary>
		static void ClickLink(BrowserHarness h, string text, MouseButtons button, string handler = "OnMouseUp")
		{
			Ui(() =>
			{
				var view = h.View(h.Browser);
				var p = view.GetPositionFromCharIndex(view.Text.IndexOf(text) + 1);
				Call(view, handler, new MouseEventArgs(button, 1, p.X + 1, p.Y + 3, 0));
			});
		}

		/// <summary>
		/// The click point is x pixels left of the tab's right edge and y pixels below its top.
		/// With x = 12 it lies near the right end, where the test at 832 expects the close box. The
		/// tests that open the context menu use x = 100.
		/// </summary>
		static void ClickTab(BrowserHarness h, int index, MouseButtons button, int x, int y)
		{
			Ui(() =>
			{
				var tabs = h.Get<TabControl>("tabContainer");
				var r = tabs.GetTabRect(index);
				Call(h.Form, "tabContainer_MouseClick", tabs, new MouseEventArgs(button, 1, r.Right - x, r.Top + y, 0));
			});
		}

		/// <summary>
		/// A null url opens the home page on the site, whose first page is the sign-in page; a
		/// given path opens that file.
		/// </summary>
		[Fact]
		public void OpensHomeWithoutUrlAndTheGivenPageWithUrl()
		{
			using (var h = new BrowserHarness(null))
			{
				Assert.StartsWith(Site, h.Browser.LocationUrl);
				Assert.Equal("Sign in - BrivoNia", Title(h));
			}
			using (var h = new BrowserHarness(Page1))
				Assert.Equal("One - BrivoNia", Title(h));
		}

		[Fact]
		public void TypedAddressOpensWithEnterOrGo()
		{
			using (var h = new BrowserHarness(Page1))
			{
				Ui(() =>
				{
					// The address is typed without a scheme; Loaded below expects it to open as
					// Site + "login".
					h.Get<ComboBox>("comboLocation").Text = "127.0.0.1:8702/login";
					Call(h.Form, "comboLocation_KeyUp", null, new KeyEventArgs(Keys.Return));
				});
				h.Loaded(Site + "login");
				Ui(() => h.Get<ComboBox>("comboLocation").Text = Site);
				h.Press("Go");
				h.Loaded(Site);
				// After the Go button, the address box must show the full URL that loaded.
				Assert.Equal(Site, Ui(() => h.Get<ComboBox>("comboLocation").Text));
			}
		}

		[Fact]
		public void BackForwardRefreshAndHomeFollowTheTravelLog()
		{
			using (var h = new BrowserHarness(Page1))
			{
				// The first page has no history, so Back starts disabled.
				Assert.False(Ui(() => h.NavButton("Back").Enabled));
				ClickLink(h, "to two", MouseButtons.Left);
				h.Loaded(Url(Page2));
				// Button states update after the load completes, so they are polled rather than
				// asserted at once.
				Until(() => h.NavButton("Back").Enabled && !h.NavButton("Forward").Enabled && h.NavButton("Refresh").Enabled);
				h.Press("Back");
				h.Loaded(Url(Page1));
				Until(() => !h.NavButton("Back").Enabled && h.NavButton("Forward").Enabled);
				h.Press("Forward");
				h.Loaded(Url(Page2));
				string page = NewPage("Page");
				h.Go(Url(page));
				// The file is rewritten after it loads, so only a real reload can produce the new
				// title that Refresh is checked against.
				File.WriteAllText(page, "<title>Page again</title>");
				h.Press("Refresh");
				Until(() => Title(h) == "Page again - BrivoNia");
				h.Press("Home");
				Until(() => h.Browser.LocationUrl.StartsWith(Site));
			}
		}

		[Fact]
		public void StopEndsALoadThatHangs()
		{
			// Port 0 gives a free port. The listener never accepts or answers, so the load hangs
			// until Stop ends it.
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			using (var h = new BrowserHarness(Page1))
			{
				Ui(() => h.Browser.Navigate("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/"));
				Until(() => h.NavButton("Stop").Enabled);
				h.Press("Stop");
				Until(() => !h.NavButton("Stop").Enabled && Status(h) == "Stopped");
				// The stopped load must leave the browser on the page it was showing.
				Assert.Equal(Url(Page1), h.Browser.LocationUrl);
			}
			// Stopped only after the harness is disposed, so the load has nothing to reach while
			// the window is still open.
			listener.Stop();
		}

		[Fact]
		public void NewWindowOpensASecondBrowserAtHome()
		{
			using (var h = new BrowserHarness(Page1))
			{
				h.Click("menuFileNewWindow");
				Until(() => Windows().Length == 2);
				// The second window is the one that is not the harness's own form; it must open at
				// the home page on the site.
				var second = Windows().First(w => w != h.Form);
				Until(() => ((BrivoNia.Controls.CustomWebBrowser)Call(second, "GetCurrentBrowser")).LocationUrl.StartsWith(Site));
			}
		}

		[Fact]
		public void NewTabMovesThePageIntoTabOneAndCloseTabOrCloseBoxFoldsBack()
		{
			using (var h = new BrowserHarness(Page1))
			{
				var first = h.Browser;
				h.Click("menuFileNewTab");
				var tabs = h.Get<TabControl>("tabContainer");
				Assert.Equal(2, Ui(() => tabs.TabCount));
				// Opening the first new tab moves the existing browser object, not a copy, into
				// tab 0 and selects the new blank tab at index 1.
				Assert.Same(first, Ui(() => tabs.TabPages[0].Controls[0]));
				Assert.Equal(1, Ui(() => tabs.SelectedIndex));
				Until(() => tabs.TabPages[0].Text == "One" && tabs.TabPages[1].Text == "about:blank");
				// Focus is put on the current browser before Close Tab is clicked.
				Ui(() => h.Form.ActiveControl = h.Browser);
				h.Click("menuFileCloseTab");
				// Closing down to one tab folds back to the single-browser container, hides the
				// tabs and disables Close Tab, keeping the same browser.
				Assert.True(Ui(() => h.Get<PictureBox>("singleBrowserContainer").Visible && !tabs.Visible && !h.Get<MenuItem>("menuFileCloseTab").Enabled));
				Assert.Same(first, h.Browser);
				h.Click("menuFileNewTab");
				ClickTab(h, 1, MouseButtons.Left, 12, 8);
				// A click near the right edge of tab 1 closes that tab, and the form folds back
				// again, leaving no tab pages.
				Assert.Equal(0, Ui(() => tabs.TabCount));
			}
		}

		[Fact]
		public void OpenFileAndSavePageAs()
		{
			using (var h = new BrowserHarness(Page1))
			{
				// Save fills the file dialog's name box with Page2 and accepts it, so Open File
				// loads that page.
				Dialogs(() => h.Click("menuFileOpenFile"), d => Save(d, Page2));
				h.Loaded(Url(Page2));
				var saved = Path.Combine(Dir, "saved.htm");
				Dialogs(() => h.Click("menuFileSavePage"), d => Save(d, saved));
				// Save Page As must write the current page's source to the chosen file.
				Assert.Contains("<title>Two</title>", File.ReadAllText(saved));
			}
		}

		[Fact]
		public void PageSetupPrintPreviewAndPrintShowTheirDialogs()
		{
			using (var h = new BrowserHarness(Page1))
			{
				Assert.NotEmpty(Dialogs(() => h.Click("menuFilePageSetup")));
				Assert.NotEmpty(Dialogs(() => h.Click("menuFilePrintPreview")));
				// Only the caption of the first dialog is checked; the print dialog's starts with
				// "Print".
				Assert.StartsWith("Print|", Dialogs(() => h.Click("menuFilePrint"))[0]);
			}
		}

		[Fact]
		public void WorkOfflineLoadsOnlyLocalFilesUntilCleared()
		{
			using (var h = new BrowserHarness(Page1))
			{
				// Select runs the File menu's select handler first, and the Checked state is read
				// only after it.
				h.Select("File");
				Assert.False(Ui(() => h.Get<MenuItem>("menuFileWorkOffline").Checked));
				h.Click("menuFileWorkOffline");
				h.Select("File");
				Assert.True(Ui(() => h.Get<MenuItem>("menuFileWorkOffline").Checked));
				Ui(() => h.Browser.Navigate(Site));
				// With Work Offline on, a site address does not load: the status mentions offline
				// and the browser stays on Page1, while the local Page2 below still loads.
				Until(() => Status(h).Contains("offline"));
				Assert.Equal(Url(Page1), h.Browser.LocationUrl);
				h.Go(Url(Page2));
				h.Click("menuFileWorkOffline");
				h.Select("File");
				Assert.False(Ui(() => h.Get<MenuItem>("menuFileWorkOffline").Checked));
				// Clearing Work Offline lets the site load again.
				h.Go(Site);
			}
		}

		[Fact]
		public void SendLinkShowsTheLink()
		{
			using (var h = new BrowserHarness(Page1))
				Assert.Contains(Url(Page1), Dialogs(() => h.Click("menuFileSendLink"))[0]);
		}

		[Fact]
		public void CloseWindowWritesStateFilesThatTheNextWindowRestores()
		{
			// Both state files live beside the program. They are deleted first, so the second
			// window can only restore what this run wrote.
			string state = Path.Combine(Application.StartupPath, "BrivoNiaState.xml"), rebar = Path.Combine(Application.StartupPath, "BrivoNia.Rebar.xml");
			File.Delete(state);
			File.Delete(rebar);
			using (var h = new BrowserHarness(Page1))
			{
				Ui(() => h.Form.Size = new System.Drawing.Size(700, 500));
				h.Click("menuThemeMoneyRose");
				h.Click("menuViewNavigationBar");
				h.Click("menuFileCloseWindow");
				Assert.True(Ui(() => h.Form.IsDisposed) && File.Exists(state) && File.Exists(rebar));
			}
			using (var h = new BrowserHarness(Page1))
			{
				// Themes are single shared instances, so restoring must give back the very
				// MoneyTheme.Rose object.
				Assert.Same(MoneyTheme.Rose, Ui(() => h.Get<Rebar>("rebarContainer").Theme));
				Assert.Equal(new System.Drawing.Size(700, 500), Ui(() => h.Form.Size));
				Assert.False(Ui(() => h.Get<RebarBand>("rebarNavigationBar").Visible));
			}
			File.Delete(state);
			File.Delete(rebar);
		}

		[Fact]
		public void TabContextMenuActsOnTheClickedTabAndCaptionsFollowTitles()
		{
			using (var h = new BrowserHarness(Page1))
			{
				var tabs = h.Get<TabControl>("tabContainer");
				h.Click("menuFileNewTab");
				// The tab context menu adds a third tab to the two that New Tab made; b then loads
				// in the selected tab and a in tab 0.
				h.ClickStrip("contextMenuNewTab");
				Assert.Equal(3, Ui(() => tabs.TabCount));
				string a = NewPage("A"), b = NewPage("B");
				h.Go(Url(b));
				Ui(() => tabs.SelectedIndex = 0);
				h.Go(Url(a));
				File.WriteAllText(a, "<title>A changed</title>");
				// A right-click on tab 0 opens the context menu for that tab, so Refresh Tab acts
				// on it and not on the selected tab.
				ClickTab(h, 0, MouseButtons.Right, 100, 8);
				h.ClickStrip("contextMenuRefreshTab");
				Until(() => tabs.TabPages[0].Text == "A changed");
				File.WriteAllText(b, "<title>B changed</title>");
				h.ClickStrip("contextMenuRefreshAll");
				// Tab 2 is not selected, so its caption changing shows that Refresh All reloads
				// every tab.
				Until(() => tabs.TabPages[2].Text == "B changed");
				ClickTab(h, 1, MouseButtons.Right, 100, 8);
				h.ClickStrip("contextMenuCloseTab");
				Assert.Equal(2, Ui(() => tabs.TabCount));
				ClickTab(h, 1, MouseButtons.Right, 100, 8);
				var kept = Ui(() => tabs.TabPages[1].Controls[0]);
				// Close Other keeps only the right-clicked tab's browser. Ctrl+W then closes that
				// last tab, which must fold back to the single view with the kept browser rather
				// than close the window.
				h.ClickStrip("contextMenuCloseOther");
				Ui(() => Call(h.Form, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.W)));
				Assert.Same(kept, h.Browser);
				Assert.False(Ui(() => tabs.Visible || h.Form.IsDisposed));
			}
		}

		[Fact]
		public void EditCommandsFollowTheSelectionAndFindSelectsTheText()
		{
			using (var h = new BrowserHarness(Page1))
			{
				h.Select("Edit");
				// With nothing selected, Copy is disabled while Select All stays enabled.
				Assert.False(Ui(() => h.Get<MenuItem>("menuEditCopy").Enabled));
				Assert.True(Ui(() => h.Get<MenuItem>("menuEditSelectAll").Enabled));
				h.Click("menuEditSelectAll");
				h.Select("Edit");
				Assert.True(Ui(() => h.Get<MenuItem>("menuEditCopy").Enabled));
				// After Select All, Copy is enabled, while Cut, Paste and Delete stay disabled.
				Assert.False(Ui(() => h.Get<MenuItem>("menuEditCut").Enabled || h.Get<MenuItem>("menuEditPaste").Enabled || h.Get<MenuItem>("menuEditDelete").Enabled));
				h.Click("menuEditCopy");
				Assert.Contains("First page", Ui(() => Clipboard.GetText()));
				h.Click("menuEditCut");
				h.Click("menuEditDelete");
				// Cut and Delete are clicked anyway, and the page text must be unchanged.
				Assert.Contains("First page", Ui(() => h.View(h.Browser).Text));
				h.Click("menuEditFind");
				Ui(() =>
				{
					// The Find dialog is the last open form captioned Find; its first text box and
					// first button are the search text and the find command.
					var find = Application.OpenForms.Cast<Form>().Last(f => f.Text == "Find");
					find.Controls.OfType<TextBox>().First().Text = "two";
					find.Controls.OfType<Button>().First().PerformClick();
				});
				Assert.Equal("two", Ui(() => h.View(h.Browser).SelectedText));
			}
		}

		[Fact]
		public void ViewMenuTogglesBarsSizesFullScreenAndSource()
		{
			using (var h = new BrowserHarness(Page1))
			{
				h.Click("menuViewNavigationBar");
				Assert.False(Ui(() => h.Get<RebarBand>("rebarNavigationBar").Visible || h.Get<MenuItem>("menuViewNavigationBar").Checked));
				h.Click("menuViewNavigationBar");
				h.Click("menuViewStatusBar");
				Assert.False(Ui(() => h.Get<StatusStrip>("statusBar").Visible));
				h.Click("menuViewStatusBar");
				Assert.True(Ui(() => h.Get<StatusStrip>("statusBar").Visible && h.Get<RebarBand>("rebarNavigationBar").Visible));
				Assert.NotEmpty(Dialogs(() => h.Click("menuViewCustomize")));
				h.Click("menuViewReload");
				h.Loaded(Url(Page1));
				h.Click("menuViewStop");
				var sizes = new[] { "menuViewSizeSmallest", "menuViewSizeSmall", "menuViewSizeMedium", "menuViewSizeLarge", "menuViewSizeLargest" };
				float last = 0;
				for (int i = 0; i < 5; i++)
				{
					h.Click(sizes[i]);
					// The five size items map in list order to TextSizeWB values 0 to 4. Exactly
					// one item may be checked, and each step must make the view's font strictly
					// larger than the one before.
					Assert.Equal((TextSizeWB)i, h.Browser.TextSize);
					Assert.Equal(sizes[i], Ui(() => sizes.Single(s => h.Get<MenuItem>(s).Checked)));
					Assert.True(Ui(() => h.View(h.Browser).Font.Size) > last);
					last = Ui(() => h.View(h.Browser).Font.Size);
				}
				var bounds = Ui(() => h.Form.Bounds);
				h.Click("menuViewFullScreen");
				Assert.Equal(FormBorderStyle.None, Ui(() => h.Form.FormBorderStyle));
				h.Click("menuViewFullScreen");
				Assert.Equal(FormBorderStyle.Sizable, Ui(() => h.Form.FormBorderStyle));
				// Leaving full screen must restore the sizable border and the exact bounds from
				// before.
				Assert.Equal(bounds, Ui(() => h.Form.Bounds));
				h.Click("menuViewPageSource");
				// The source window is the last form opened, and the text of its first control
				// must hold the page markup.
				Assert.Contains("<title>One</title>", Ui(() => Texts(Application.OpenForms.Cast<Form>().Last()).First()));
			}
		}

		[Fact]
		public void FavoritesMenuFollowsTheFolderAndAddsOrganizes()
		{
			string favorites = Path.Combine(Dir, "Favorites");
			Directory.CreateDirectory(favorites);
			using (var h = new BrowserHarness(Page1))
			{
				// Points the favorites watcher at an empty temp folder, so the menu holds only the
				// shortcut written below.
				Ui(() => h.Get<FileSystemWatcher>("fswFavorites").Path = favorites);
				File.WriteAllText(Path.Combine(favorites, "Second.url"), "[InternetShortcut]\r\nURL=" + Url(Page2) + "\r\n");
				// Writing a shortcut file must set favNeedReload. Selecting Favorites then
				// rebuilds the menu, where the item is named after the file without its extension.
				Until(() => (bool)Field(h.Form, "favNeedReload"));
				h.Select("Favorites");
				var menu = h.Get<ContextMenu>("menuFavorites");
				Ui(() => menu.MenuItems.Cast<MenuItem>().Single(m => m.Text == "Second").PerformClick());
				h.Loaded(Url(Page2));
				var added = Path.Combine(favorites, "Added.url");
				// Items 0 and 1 of the rebuilt menu act as Add and Organize. Adding saves a
				// shortcut whose URL line is the current page.
				Dialogs(() => Ui(() => menu.MenuItems[0].PerformClick()), d => Save(d, added));
				Assert.Contains("URL=" + Url(Page2), File.ReadAllText(added));
				Assert.StartsWith("Organize Favorites|", Dialogs(() => Ui(() => menu.MenuItems[1].PerformClick()))[0]);
			}
		}

		[Fact]
		public void LinkContextMenuOpensCopiesSavesAndShowsTheLink()
		{
			using (var h = new BrowserHarness(Page1))
			{
				ClickLink(h, "to two", MouseButtons.Right);
				Assert.True(Ui(() => h.Get<ContextMenuStrip>("menuBrowserContextA").Visible));
				// A right-click on a link must open the link menu and remember its absolute
				// address in contextUrl.
				Assert.Equal(Url(Page2), Ui(() => Field(h.Form, "contextUrl")));
				h.ClickStrip("menuCopyLinkAddress");
				Assert.Equal(Url(Page2), Ui(() => Clipboard.GetText()));
				Assert.Contains(Url(Page2), Dialogs(() => h.ClickStrip("menuProperties"))[0]);
				ClickLink(h, "to the site", MouseButtons.Right);
				var target = Path.Combine(Dir, "target.html");
				Dialogs(() => h.ClickStrip("menuSaveTargetAs"), d => Save(d, target));
				// The saved target must match what a plain download of the same address returns.
				// The file is polled, and read errors are treated as not yet done while the save
				// is still writing it.
				string page = new WebClient().DownloadString(Site + "login");
				Until(() => { try { return File.ReadAllText(target) == page; } catch (IOException) { return false; } });
				ClickLink(h, "dead link", MouseButtons.Right);
				Dialogs(() => h.ClickStrip("menuSaveTargetAs"), d => Save(d, Path.Combine(Dir, "dead.html")));
				// The dead link cannot be downloaded. A window captioned Save As shows up after
				// Dialogs has returned, so the test waits for it and closes it.
				Until(() => Application.OpenForms.Cast<Form>().Any(f => f.Text == "Save As"));
				Ui(() => Application.OpenForms.Cast<Form>().Single(f => f.Text == "Save As").Close());
				ClickLink(h, "to two", MouseButtons.Right);
				Assert.StartsWith("Add Favorite|", Dialogs(() => h.ClickStrip("menuBookmarkLink"))[0]);
				h.ClickStrip("menuOpenLinkNewTab");
				// Open in New Tab loads the link in tab 1, whose caption becomes that page's
				// title. Tab 0 is then selected again before the link is right-clicked once more.
				Until(() => h.Get<TabControl>("tabContainer").TabPages[1].Text == "Two");
				Ui(() => h.Get<TabControl>("tabContainer").SelectedIndex = 0);
				ClickLink(h, "to two", MouseButtons.Right);
				h.ClickStrip("menuOpenLinkNewWindow");
				Until(() => Windows().Length == 2);
			}
		}

		[Fact]
		public void SearchEngineMenuChangesButtonAndSearchAddress()
		{
			using (var h = new BrowserHarness(Page1))
			{
				h.Click("menuSE03");
				// Choosing an engine puts that menu item's extender image on the Search Engines
				// button, as the same object.
				Assert.Same(Ui(() => h.Get<RebarMenuExtender>("menuExtender").GetImage(h.Get<MenuItem>("menuSE03"))), Ui(() => h.NavButton("Search Engines").Image));
				Ui(() => h.Get<ComboBox>("comboSearch").Text = "a b");
				h.Press("Search");
				// The search text is placed into the chosen engine's address with its space
				// encoded as +, and the address shows in the status.
				Until(() => Status(h).Contains("http://en.wikipedia.org/wiki/a+b"));
			}
		}

		[Fact]
		public void ToolsMenuHistoryThemesInfoOptionsAndMessenger()
		{
			using (var h = new BrowserHarness(Page1))
			{
				h.Go(Url(Page2));
				Dialogs(() => h.Click("menuToolsDeleteHistory"), Ok);
				// After Delete History is accepted, Back is no longer possible, even though Page2
				// followed Page1.
				Assert.False(h.Browser.CanGoBack);
				h.Click("menuToolsSearch");
				var themes = new RebarTheme[] { OfficeTheme.AutoSelect, OfficeTheme.Blue, OfficeTheme.Green, OfficeTheme.Silver, OfficeTheme.Control, MoneyTheme.Blue, MoneyTheme.Cyan, MoneyTheme.Gold, MoneyTheme.Green, MoneyTheme.Lavendar, MoneyTheme.Rose };
				var items = new[] { "OfficeAuto", "OfficeBlue", "OfficeGreen", "OfficeSilver", "OfficeControl", "MoneyBlue", "MoneyCyan", "MoneyGold", "MoneyGreen", "MoneyLavendar", "MoneyRose" };
				// The two arrays are parallel: each menuTheme item must set the theme at the same
				// index.
				for (int i = 0; i < 11; i++)
				{
					h.Click("menuTheme" + items[i]);
					Assert.Same(themes[i], Ui(() => h.Get<Rebar>("rebarContainer").Theme));
				}
				int loads = 0;
				Ui(() => h.Browser.DownloadBegin += s => loads++);
				Assert.Contains("Two", Dialogs(() => h.Click("menuToolsPageInfo"))[0]);
				// Page Info must show the title without loading the page again, so no
				// DownloadBegin may fire.
				Assert.Equal(0, Ui(() => loads));
				Assert.Contains("http://127.0.0.1:8702/", Dialogs(() => h.Click("menuToolsOptions"))[0]);
				h.Click("menuToolsMessenger");
				Assert.True(Ui(() => Application.OpenForms.OfType<MainForm>().Any()));
			}
		}

		[Fact]
		public void MessengerAndProfileEditorButtonsOpenTheirWindows()
		{
			using (var h = new BrowserHarness(Page1))
			{
				h.Press("Messenger");
				Assert.True(Ui(() => Application.OpenForms.OfType<MainForm>().Any()));
				h.Press("Profile Editor");
				// Without a signed-in session, the first text of the profile editor says it is not
				// signed in.
				Assert.Contains("not signed in", Ui(() => Texts(Application.OpenForms.OfType<ProfileEditor>().Single()).First()));
			}
		}

		[Fact]
		public void StatusBarShowsStatusProgressSecurityAndDate()
		{
			using (var h = new BrowserHarness(Page1))
			{
				Assert.Equal("Done", Status(h));
				Assert.True(Ui(() => !h.Get<ToolStripProgressBar>("progress").Visible && h.Get<ToolStripProgressBar>("progress").Value == 0));
				Assert.False(Ui(() => h.Get<ToolStripStatusLabel>("security").Visible));
				// The date label shows today in the long date format ("D").
				Assert.Equal(DateTime.Today.ToString("D"), Ui(() => h.Get<ToolStripStatusLabel>("date").Text));
				ClickLink(h, "to two", MouseButtons.None, "OnMouseMove");
				Assert.Equal(Url(Page2), Status(h));
				ClickLink(h, "First", MouseButtons.None, "OnMouseMove");
				// Hovering over a link puts its address in the status, and hovering over plain
				// text clears it.
				Assert.Equal("", Status(h));
			}
		}

		[Fact]
		public void BadAddressEndsInTheCancelledNavigateError()
		{
			using (var h = new BrowserHarness(Page1))
			{
				Ui(() => h.Browser.Navigate("http://127.0.0.1:1/"));
				Until(() => Status(h).StartsWith("Cannot open http://127.0.0.1:1/"));
				// A failed load leaves the browser, and the caption, on the page it was showing.
				Assert.Equal(Url(Page1), h.Browser.LocationUrl);
				Assert.Equal("One - BrivoNia", Title(h));
			}
		}
	}
}

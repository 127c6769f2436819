/*
 * Builds a web-browser window around CustomWebBrowser controls: a rebar with a menu band and a
 * navigation band, a status strip, and a Favorites menu built from the user's Favorites folder. A
 * window starts with one browser in singleBrowserContainer; NewTab moves that browser into a tab
 * page and adds another, and CloseTab or Close Other Tabs moves the last one back, so
 * GetCurrentBrowser can use the single container's visibility to tell the two modes apart. Each
 * browser's events come back to this form, which updates the title, location box, status, progress
 * and security pane only when the sender is the current browser. Rebar layout, window placement
 * and theme are read from two XML files beside the executable on load and written back on close.
 * Work Offline reads and sets the WinINet connected state, which is shared beyond this window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BrivoNia.Browser.Events;
using BrivoNia.Controls;
using BrivoNia.Core;
using BrivoNia.Util;
using BrivoNia.Util.Enums;
using BrivoNia.Util.Interfaces.Html;
using BrivoNia.Util.Persistance;
using Skybound.Rebar;
using Skybound.Rebar.Rendering;
using System.Xml;
using System.Xml.Serialization;

namespace BrivoNia.Forms
{
    /// <summary>
    /// Summary description for BrowserForm.
    /// </summary>
    public class BrowserForm : Form
    {
        // members for the Internet functions
        [DllImport("wininet.dll")]
        private static extern bool InternetSetOption(System.Int32 hInternet, System.Int32 dwOption,
                                                     ref InternetConnectionInfo lpBuffer, System.Int32 dwBufferLength);
        /// <summary>
        /// Fills lpBuffer with the connected-state flags; dwBufferLength passes the buffer size in
        /// bytes and is updated by the call.
        /// </summary>
        [DllImport("wininet.dll")]
        private static extern bool InternetQueryOption(System.Int32 hInternet, System.Int32 dwOption,
                                                        ref Int32 lpBuffer, ref Int32 dwBufferLength);
        /// <summary>
        /// EnableTabBrowsing uses this to turn on a URL-moniker feature for the whole process
        /// before any browser is created.
        /// </summary>
        [DllImport("urlmon.dll")]
        private static extern IntPtr CoInternetSetFeatureEnabled(INTERNETFEATURELIST FeatureEntry, int dwFlags, bool fEnable);

        #region Constants

        #region File Names
        /// <summary>
        /// Browser state file name
        /// </summary>
        private const string BROWSER_STATE_FILE = "BrivoNiaState.xml";

        /// <summary>
        /// Rebar state file name
        /// </summary>
        private const string REBAR_STATE_FILE = "BrivoNia.Rebar.xml";
        #endregion

        #region Windows File Dialog Filters
        /// <summary>
        /// Used to open the Html files
        /// </summary>
        private const string HTMLS_FILTER = "Html files (*.html)|*.html|Htm files (*.htm)|*.htm|Text files (*.txt)|*.txt|All files (*.*)|*.*";

        /// <summary>
        /// Used to open the XML files
        /// </summary>
        private const string XMLS_FILTER = "XML files (*.xml)|*.xml";

        /// <summary>
        /// Used to open the Text files
        /// </summary>
        private const string TXTS_FILTER = "Text files (*.txt)|*.txt|All files (*.*)|*.*";

        /// <summary>
        /// Used to open the Image Files
        /// </summary>
        private const string IMAGES_FILTER = "Bmp files (*.bmp)|*.bmp|Gif files (*.gif)|*.gif|Jpeg files (*.Jpeg)|*.Jpeg|Png files (*.png)|*.png|" +
            "Wmf files (*.wmf)|*.wmf|Tiff files (*.tiff)|*.tiff|Emf files (*.emf)|*.emf";
        #endregion

        #endregion

        #region Form Controls

        /// <summary>
        /// Owns the context menu strips, tooltip, menu extender and image list created with it, so
        /// Dispose releases them all together.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ContextMenuStrip menuTabContext;
        private ToolStripMenuItem contextMenuCloseTab;
        private PictureBox singleBrowserContainer;
        private ContextMenu menuFile;
        private MenuItem menuFileNewWindow;
        private MenuItem menuFileNewTab;
        private MenuItem menuFileOpenLocation;
        private MenuItem menuFileOpenFile;
        private MenuItem menuFileCloseWindow;
        private ContextMenu menuEdit;
        private MenuItem menuEditCut;
        private MenuItem menuEditCopy;
        private MenuItem menuEditPaste;
        private MenuItem menuEditDelete;
        private MenuItem menuItem4;   
        private MenuItem menuEditSelectAll;
        private MenuItem menuItem5;
        private MenuItem menuEditFind;
        private MenuItem menuEditFindAgain;
        private ContextMenu menuView;
        private MenuItem menuViewToolbars;
        private MenuItem menuViewNavigationBar;
        private MenuItem menuViewMyspaceBar;
        private MenuItem menuItem7;
        private MenuItem menuViewCustomize;
        private MenuItem menuViewStatusBar;
        private MenuItem menuItem6;
        private MenuItem menuViewStop;
        private MenuItem menuViewReload;
        private MenuItem menuItem8;
        private MenuItem menuViewZoom;
        private MenuItem menuZoomIn;
        private MenuItem menuZoomOut;
        private MenuItem menuItem9;
        private MenuItem menuZoomNormal;
        private MenuItem menuViewTextSize;
        private MenuItem menuViewSizeLargest;
        private MenuItem menuViewSizeLarge;
        private MenuItem menuViewSizeMedium;
        private MenuItem menuViewSizeSmall;
        private MenuItem menuViewSizeSmallest;
        private MenuItem menuItem10;
        private MenuItem menuViewFullScreen;
        private MenuItem menuViewPageSource;
        private ContextMenu menuFavorites;
        private ContextMenu menuTools;
        private MenuItem menuToolsDeleteHistory;
        private MenuItem menuItem11;
        private MenuItem menuToolsSearch;
        private MenuItem menuItem12;
        private MenuItem menuToolsOrganizer;
        private MenuItem menuToolsMessenger;
        private MenuItem menuItem13;
        private MenuItem menuToolsDownloads;
        private MenuItem menuToolsThemes;
        private MenuItem menuItem14;
        private MenuItem menuToolsPageInfo;
        private MenuItem menuToolsOptions;
        private ContextMenu menuHelp;
        private MenuItem menuHelpAbout;
        private ContextMenu menuSearchEngines;
        /// <summary>
        /// Each search engine item keeps a URL template in its Tag, with ${q} marking where Search
        /// puts the escaped query.
        /// </summary>
        private MenuItem menuSE01;
        private RebarMenuExtender menuExtender;
        private MenuItem menuSE02;
        private MenuItem menuSE03;
        private MenuItem menuSE04;
        private MenuItem menuSE05;
        private MenuItem menuSE06;
        private ComboBox comboLocation;
        private ComboBox comboSearch;
        private ToolTip toolTip;
        private ImageList imageList;
        private ToolStripMenuItem contextMenuNewTab;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem contextMenuRefreshTab;
        private ToolStripMenuItem contextMenuRefreshAll;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem contextMenuCloseOther;
        private MenuItem menuThemeOffice;
        private MenuItem menuThemeOfficeAuto;
        private MenuItem menuThemeOfficeBlue;
        private MenuItem menuThemeOfficeGreen;
        private MenuItem menuThemeOfficeSilver;
        private MenuItem menuThemeOfficeControl;
        private MenuItem menuThemeMoney;
        private MenuItem menuThemeMoneyBlue;
        private MenuItem menuThemeMoneyCyan;
        private MenuItem menuThemeMoneyGold;
        private MenuItem menuThemeMoneyGreen;
        private MenuItem menuThemeMoneyLavendar;
        private MenuItem menuThemeMoneyRose;
        /// <summary>
        /// Set to the Favorites folder in Load; its events do nothing but mark the Favorites menu
        /// for rebuilding the next time it opens.
        /// </summary>
        private System.IO.FileSystemWatcher fswFavorites;
        private StatusStrip statusBar;
        private ToolStripStatusLabel statusLabel;
        private ToolStripProgressBar progress;
        private ToolStripStatusLabel security;
        /// <summary>
        /// Filled with today's date in Load and not updated after that.
        /// </summary>
        private ToolStripStatusLabel date;
        /// <summary>
        /// Shown in place of the browser's own menu when a link is right-clicked; its items use
        /// contextUrl.
        /// </summary>
        private ContextMenuStrip menuBrowserContextA;
        private ToolStripMenuItem menuSaveTargetAs;
        private ToolStripMenuItem menuOpenLinkNewWindow;
        private ToolStripMenuItem menuOpenLinkNewTab;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripMenuItem menuBookmarkLink;
        private ToolStripMenuItem menuCopyLinkAddress;
        private ToolStripSeparator toolStripMenuItem4;
        private ToolStripMenuItem menuProperties;
        private MenuItem menuFileCloseTab;
        private MenuItem menuItem1;
        private MenuItem menuFileSavePage;
        private MenuItem menuFileSendLink;
        private MenuItem menuItem2;
        private MenuItem menuFilePageSetup;
        private MenuItem menuFilePrintPreview;
        private MenuItem menuFilePrint;
        private MenuItem menuItem3;
        private MenuItem menuFileWorkOffline;
        private MenuItem menuFileExit;


        #endregion

        /// <summary>
        /// Lets the first TitleChange of a window opened without a URL send the browser to its home
        /// page; it is cleared at that moment and never set again.
        /// </summary>
        private bool firstAttempt = true;
        /// <summary>
        /// Width and height that HandleResize last laid out for; an axis is laid out again only
        /// when the form's size differs, so setting currentHeight to 0 forces a vertical layout.
        /// </summary>
        private int currentWidth;
        private int currentHeight;
        /// <summary>
        /// Index of the tab last hit by a mouse click in tabContainer_MouseClick; the tab context
        /// menu items act on it.
        /// </summary>
        private int clickedTab;
        /// <summary>
        /// Search URL template; every ${q} in it is replaced by the escaped text of the search box.
        /// </summary>
        private string searchURL;
        /// <summary>
        /// URL given to the constructor, used for the first browser in Load; null means the first
        /// title change opens the home page instead.
        /// </summary>
        private string urlToOpen;
        /// <summary>
        /// Set by any change in the Favorites folder and cleared by UpdateFavoritesMenu when it
        /// rebuilds the menu.
        /// </summary>
        private bool favNeedReload;
        /// <summary>
        /// href of the link last right-clicked; the open-in-new-window and open-in-new-tab items
        /// read it once and then clear it.
        /// </summary>
        private string contextUrl;
        /// <summary>
        /// Window bounds saved on entering full screen and put back on leaving it.
        /// </summary>
        private Rectangle normalModeBounds;

        private RebarBand rebarMenu;
        private CustomTabControl tabContainer;
        private RebarBand rebarNavigationBar;
        private Rebar rebarContainer;

        // constants for internet
        private readonly int INTERNET_STATE_DISCONNECTED = 0x10;   //by system policy. The system always appears to be offline.
        private readonly int INTERNET_STATE_CONNECTED = 0x01;    //connected to network
        private readonly int ISO_FORCE_DISCONNECTED = 0x01;
        private readonly int INTERNET_OPTION_CONNECTED_STATE = 50;

        #region Construction

        /// <summary>
        /// Default constructor
        /// </summary>
        public BrowserForm()
        {
            // Every control, menu and event hookup is created here; the constructor that takes a
            // URL runs this first and then stores the URL.
            InitializeComponent();
        }

        /// <summary>
        /// Custom constructur
        /// </summary>
        /// <param name="urlToOpen">URL to be opened</param>
        public BrowserForm(string urlToOpen) : this()
        {
            // Only stored here; Load passes it to CreateNewBrowser after the form is shown.
            this.urlToOpen = urlToOpen;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Browsers held in the tab pages or single container are child controls and are
            // released by base.Dispose.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer-built setup of the menus, rebar bands, combo boxes, status strip and tab
        /// control. The first argument of each RebarButton is its Name, and the DrawButton and
        /// ButtonClick handlers match on those names, so renaming one here unhooks its behaviour.
        /// Both browser hosts start hidden and sit at the same position, and the Favorites menu is
        /// left empty here so InitializeFavoritesMenu can fill it in Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BrowserForm));
            Skybound.Rebar.RebarButton rebarButton1 = new Skybound.Rebar.RebarButton("File", Skybound.Rebar.RebarButtonType.DropDown);
            Skybound.Rebar.RebarButton rebarButton2 = new Skybound.Rebar.RebarButton("Edit", Skybound.Rebar.RebarButtonType.DropDown);
            Skybound.Rebar.RebarButton rebarButton3 = new Skybound.Rebar.RebarButton("View", Skybound.Rebar.RebarButtonType.DropDown);
            Skybound.Rebar.RebarButton rebarButton4 = new Skybound.Rebar.RebarButton("Favorites", Skybound.Rebar.RebarButtonType.DropDown);
            Skybound.Rebar.RebarButton rebarButton5 = new Skybound.Rebar.RebarButton("Tools", Skybound.Rebar.RebarButtonType.DropDown);
            Skybound.Rebar.RebarButton rebarButton6 = new Skybound.Rebar.RebarButton("Help", Skybound.Rebar.RebarButtonType.DropDown);
            Skybound.Rebar.RebarButton rebarButton7 = new Skybound.Rebar.RebarButton("Back", Skybound.Rebar.RebarButtonType.Split);
            Skybound.Rebar.RebarButton rebarButton8 = new Skybound.Rebar.RebarButton("Forward", Skybound.Rebar.RebarButtonType.Split);
            Skybound.Rebar.RebarButton rebarButton9 = new Skybound.Rebar.RebarButton("Stop", Skybound.Rebar.RebarButtonType.Push);
            Skybound.Rebar.RebarButton rebarButton10 = new Skybound.Rebar.RebarButton("Refresh", Skybound.Rebar.RebarButtonType.Push);
            Skybound.Rebar.RebarButton rebarButton11 = new Skybound.Rebar.RebarButton("Home", Skybound.Rebar.RebarButtonType.Push);
            Skybound.Rebar.RebarButton rebarButton12 = new Skybound.Rebar.RebarButton("Sep1", Skybound.Rebar.RebarButtonType.Separator);
            Skybound.Rebar.RebarButton rebarButton13 = new Skybound.Rebar.RebarButton("Messenger", Skybound.Rebar.RebarButtonType.Push);
            Skybound.Rebar.RebarButton rebarButton14 = new Skybound.Rebar.RebarButton("Profile Editor", Skybound.Rebar.RebarButtonType.Push);
            Skybound.Rebar.RebarButton rebarButton15 = new Skybound.Rebar.RebarButton("Sep2", Skybound.Rebar.RebarButtonType.Separator);
            Skybound.Rebar.RebarButton rebarButton16 = new Skybound.Rebar.RebarButton("Location Bar", Skybound.Rebar.RebarButtonType.Control);
            Skybound.Rebar.RebarButton rebarButton17 = new Skybound.Rebar.RebarButton("Go", Skybound.Rebar.RebarButtonType.Push);
            Skybound.Rebar.RebarButton rebarButton18 = new Skybound.Rebar.RebarButton("Sep3", Skybound.Rebar.RebarButtonType.Separator);
            Skybound.Rebar.RebarButton rebarButton19 = new Skybound.Rebar.RebarButton("Search Engines", Skybound.Rebar.RebarButtonType.Split);
            Skybound.Rebar.RebarButton rebarButton20 = new Skybound.Rebar.RebarButton("Search Bar", Skybound.Rebar.RebarButtonType.Control);
            Skybound.Rebar.RebarButton rebarButton21 = new Skybound.Rebar.RebarButton("Search", Skybound.Rebar.RebarButtonType.Push);
            this.menuFile = new System.Windows.Forms.ContextMenu();
            this.menuFileNewWindow = new System.Windows.Forms.MenuItem();
            this.menuFileNewTab = new System.Windows.Forms.MenuItem();
            this.menuFileOpenLocation = new System.Windows.Forms.MenuItem();
            this.menuFileOpenFile = new System.Windows.Forms.MenuItem();
            this.menuFileCloseWindow = new System.Windows.Forms.MenuItem();
            this.menuFileCloseTab = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuFileSavePage = new System.Windows.Forms.MenuItem();
            this.menuFileSendLink = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuFilePageSetup = new System.Windows.Forms.MenuItem();
            this.menuFilePrintPreview = new System.Windows.Forms.MenuItem();
            this.menuFilePrint = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuFileWorkOffline = new System.Windows.Forms.MenuItem();
            this.menuFileExit = new System.Windows.Forms.MenuItem();
            this.menuEdit = new System.Windows.Forms.ContextMenu();
            this.menuEditCut = new System.Windows.Forms.MenuItem();
            this.menuEditCopy = new System.Windows.Forms.MenuItem();
            this.menuEditPaste = new System.Windows.Forms.MenuItem();
            this.menuEditDelete = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.menuEditSelectAll = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuEditFind = new System.Windows.Forms.MenuItem();
            this.menuEditFindAgain = new System.Windows.Forms.MenuItem();
            this.menuView = new System.Windows.Forms.ContextMenu();
            this.menuViewToolbars = new System.Windows.Forms.MenuItem();
            this.menuViewNavigationBar = new System.Windows.Forms.MenuItem();
            this.menuViewMyspaceBar = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.menuViewCustomize = new System.Windows.Forms.MenuItem();
            this.menuViewStatusBar = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.menuViewStop = new System.Windows.Forms.MenuItem();
            this.menuViewReload = new System.Windows.Forms.MenuItem();
            this.menuItem8 = new System.Windows.Forms.MenuItem();
            this.menuViewZoom = new System.Windows.Forms.MenuItem();
            this.menuZoomIn = new System.Windows.Forms.MenuItem();
            this.menuZoomOut = new System.Windows.Forms.MenuItem();
            this.menuItem9 = new System.Windows.Forms.MenuItem();
            this.menuZoomNormal = new System.Windows.Forms.MenuItem();
            this.menuViewTextSize = new System.Windows.Forms.MenuItem();
            this.menuViewSizeLargest = new System.Windows.Forms.MenuItem();
            this.menuViewSizeLarge = new System.Windows.Forms.MenuItem();
            this.menuViewSizeMedium = new System.Windows.Forms.MenuItem();
            this.menuViewSizeSmall = new System.Windows.Forms.MenuItem();
            this.menuViewSizeSmallest = new System.Windows.Forms.MenuItem();
            this.menuItem10 = new System.Windows.Forms.MenuItem();
            this.menuViewFullScreen = new System.Windows.Forms.MenuItem();
            this.menuViewPageSource = new System.Windows.Forms.MenuItem();
            this.menuFavorites = new System.Windows.Forms.ContextMenu();
            this.menuTools = new System.Windows.Forms.ContextMenu();
            this.menuToolsDeleteHistory = new System.Windows.Forms.MenuItem();
            this.menuItem11 = new System.Windows.Forms.MenuItem();
            this.menuToolsSearch = new System.Windows.Forms.MenuItem();
            this.menuItem12 = new System.Windows.Forms.MenuItem();
            this.menuToolsOrganizer = new System.Windows.Forms.MenuItem();
            this.menuToolsMessenger = new System.Windows.Forms.MenuItem();
            this.menuItem13 = new System.Windows.Forms.MenuItem();
            this.menuToolsDownloads = new System.Windows.Forms.MenuItem();
            this.menuToolsThemes = new System.Windows.Forms.MenuItem();
            this.menuThemeOffice = new System.Windows.Forms.MenuItem();
            this.menuThemeOfficeAuto = new System.Windows.Forms.MenuItem();
            this.menuThemeOfficeBlue = new System.Windows.Forms.MenuItem();
            this.menuThemeOfficeGreen = new System.Windows.Forms.MenuItem();
            this.menuThemeOfficeSilver = new System.Windows.Forms.MenuItem();
            this.menuThemeOfficeControl = new System.Windows.Forms.MenuItem();
            this.menuThemeMoney = new System.Windows.Forms.MenuItem();
            this.menuThemeMoneyBlue = new System.Windows.Forms.MenuItem();
            this.menuThemeMoneyCyan = new System.Windows.Forms.MenuItem();
            this.menuThemeMoneyGold = new System.Windows.Forms.MenuItem();
            this.menuThemeMoneyGreen = new System.Windows.Forms.MenuItem();
            this.menuThemeMoneyLavendar = new System.Windows.Forms.MenuItem();
            this.menuThemeMoneyRose = new System.Windows.Forms.MenuItem();
            this.menuItem14 = new System.Windows.Forms.MenuItem();
            this.menuToolsPageInfo = new System.Windows.Forms.MenuItem();
            this.menuToolsOptions = new System.Windows.Forms.MenuItem();
            this.menuHelp = new System.Windows.Forms.ContextMenu();
            this.menuHelpAbout = new System.Windows.Forms.MenuItem();
            this.comboLocation = new System.Windows.Forms.ComboBox();
            this.menuSearchEngines = new System.Windows.Forms.ContextMenu();
            this.menuSE01 = new System.Windows.Forms.MenuItem();
            this.menuSE02 = new System.Windows.Forms.MenuItem();
            this.menuSE03 = new System.Windows.Forms.MenuItem();
            this.menuSE04 = new System.Windows.Forms.MenuItem();
            this.menuSE05 = new System.Windows.Forms.MenuItem();
            this.menuSE06 = new System.Windows.Forms.MenuItem();
            this.comboSearch = new System.Windows.Forms.ComboBox();
            this.menuTabContext = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuNewTab = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.contextMenuRefreshTab = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuRefreshAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.contextMenuCloseTab = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuCloseOther = new System.Windows.Forms.ToolStripMenuItem();
            this.singleBrowserContainer = new System.Windows.Forms.PictureBox();
            this.rebarContainer = new Skybound.Rebar.Rebar();
            this.rebarMenu = new Skybound.Rebar.RebarBand();
            this.rebarNavigationBar = new Skybound.Rebar.RebarBand();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.menuExtender = new Skybound.Rebar.RebarMenuExtender(this.components);
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.fswFavorites = new System.IO.FileSystemWatcher();
            this.statusBar = new System.Windows.Forms.StatusStrip();
            this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.progress = new System.Windows.Forms.ToolStripProgressBar();
            this.security = new System.Windows.Forms.ToolStripStatusLabel();
            this.date = new System.Windows.Forms.ToolStripStatusLabel();
            this.menuBrowserContextA = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuOpenLinkNewWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOpenLinkNewTab = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.menuBookmarkLink = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSaveTargetAs = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCopyLinkAddress = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.menuProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.tabContainer = new BrivoNia.Controls.CustomTabControl();
            this.menuTabContext.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.singleBrowserContainer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rebarContainer)).BeginInit();
            this.rebarContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fswFavorites)).BeginInit();
            this.statusBar.SuspendLayout();
            this.menuBrowserContextA.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuFile
            // 
            this.menuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuFileNewWindow,
            this.menuFileNewTab,
            this.menuFileOpenLocation,
            this.menuFileOpenFile,
            this.menuFileCloseWindow,
            this.menuFileCloseTab,
            this.menuItem1,
            this.menuFileSavePage,
            this.menuFileSendLink,
            this.menuItem2,
            this.menuFilePageSetup,
            this.menuFilePrintPreview,
            this.menuFilePrint,
            this.menuItem3,
            this.menuFileWorkOffline,
            this.menuFileExit});
            // 
            // menuFileNewWindow
            // 
            this.menuFileNewWindow.Index = 0;
            this.menuFileNewWindow.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
            this.menuFileNewWindow.Text = "&New Window";
            this.menuFileNewWindow.Click += new System.EventHandler(this.menuFileNewWindow_Click);
            // 
            // menuFileNewTab
            // 
            this.menuFileNewTab.Index = 1;
            this.menuFileNewTab.Shortcut = System.Windows.Forms.Shortcut.CtrlT;
            this.menuFileNewTab.Text = "New &Tab";
            this.menuFileNewTab.Click += new System.EventHandler(this.menuFileNewTab_Click);
            // 
            // menuFileOpenLocation
            // 
            this.menuFileOpenLocation.Index = 2;
            this.menuFileOpenLocation.Shortcut = System.Windows.Forms.Shortcut.CtrlL;
            this.menuFileOpenLocation.Text = "Open &Location";
            this.menuFileOpenLocation.Click += new System.EventHandler(this.menuFileOpenLocation_Click);
            // 
            // menuFileOpenFile
            // 
            this.menuFileOpenFile.Index = 3;
            this.menuFileOpenFile.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
            this.menuFileOpenFile.Text = "&Open File";
            this.menuFileOpenFile.Click += new System.EventHandler(this.menuFileOpenFile_Click);
            // 
            // menuFileCloseWindow
            // 
            this.menuFileCloseWindow.Index = 4;
            this.menuFileCloseWindow.Text = "&Close Window";
            this.menuFileCloseWindow.Click += new System.EventHandler(this.menuFileCloseWindow_Click);
            // 
            // menuFileCloseTab
            // 
            this.menuFileCloseTab.Enabled = false;
            this.menuFileCloseTab.Index = 5;
            this.menuFileCloseTab.Shortcut = System.Windows.Forms.Shortcut.CtrlW;
            this.menuFileCloseTab.Text = "Close Ta&b";
            this.menuFileCloseTab.Click += new System.EventHandler(this.menuFileCloseTab_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 6;
            this.menuItem1.Text = "-";
            // 
            // menuFileSavePage
            // 
            this.menuFileSavePage.Index = 7;
            this.menuFileSavePage.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
            this.menuFileSavePage.Text = "Save Page &As...";
            this.menuFileSavePage.Click += new System.EventHandler(this.menuFileSavePage_Click);
            // 
            // menuFileSendLink
            // 
            this.menuFileSendLink.Index = 8;
            this.menuFileSendLink.Text = "S&end Link By Email";
            this.menuFileSendLink.Click += new System.EventHandler(this.menuFileSendLink_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 9;
            this.menuItem2.Text = "-";
            // 
            // menuFilePageSetup
            // 
            this.menuFilePageSetup.Index = 10;
            this.menuFilePageSetup.Text = "Page Set&up";
            this.menuFilePageSetup.Click += new System.EventHandler(this.menuFilePageSetup_Click);
            // 
            // menuFilePrintPreview
            // 
            this.menuFilePrintPreview.Index = 11;
            this.menuFilePrintPreview.Text = "Print Pre&view";
            this.menuFilePrintPreview.Click += new System.EventHandler(this.menuFilePrintPreview_Click);
            // 
            // menuFilePrint
            // 
            this.menuFilePrint.Index = 12;
            this.menuFilePrint.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
            this.menuFilePrint.Text = "&Print";
            this.menuFilePrint.Click += new System.EventHandler(this.menuFilePrint_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 13;
            this.menuItem3.Text = "-";
            // 
            // menuFileWorkOffline
            // 
            this.menuFileWorkOffline.Index = 14;
            this.menuFileWorkOffline.Text = "&Work Offline";
            this.menuFileWorkOffline.Click += new System.EventHandler(this.menuFileWorkOffline_Click);
            // 
            // menuFileExit
            // 
            this.menuFileExit.Index = 15;
            this.menuFileExit.Text = "E&xit";
            this.menuFileExit.Click += new System.EventHandler(this.menuFileExit_Click);
            // 
            // menuEdit
            // 
            this.menuEdit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuEditCut,
            this.menuEditCopy,
            this.menuEditPaste,
            this.menuEditDelete,
            this.menuItem4,
            this.menuEditSelectAll,
            this.menuItem5,
            this.menuEditFind,
            this.menuEditFindAgain});
            // 
            // menuEditCut
            // 
            this.menuEditCut.Index = 0;
            this.menuEditCut.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
            this.menuEditCut.Text = "Cu&t";
            this.menuEditCut.Click += new System.EventHandler(this.menuEditCut_Click);
            // 
            // menuEditCopy
            // 
            this.menuEditCopy.Index = 1;
            this.menuEditCopy.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
            this.menuEditCopy.Text = "&Copy";
            this.menuEditCopy.Click += new System.EventHandler(this.menuEditCopy_Click);
            // 
            // menuEditPaste
            // 
            this.menuEditPaste.Index = 2;
            this.menuEditPaste.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
            this.menuEditPaste.Text = "&Paste";
            this.menuEditPaste.Click += new System.EventHandler(this.menuEditPaste_Click);
            // 
            // menuEditDelete
            // 
            this.menuEditDelete.Index = 3;
            this.menuEditDelete.Shortcut = System.Windows.Forms.Shortcut.Del;
            this.menuEditDelete.Text = "&Delete";
            this.menuEditDelete.Click += new System.EventHandler(this.menuEditDelete_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 4;
            this.menuItem4.Text = "-";
            // 
            // menuEditSelectAll
            // 
            this.menuEditSelectAll.Index = 5;
            this.menuEditSelectAll.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
            this.menuEditSelectAll.Text = "Select &All";
            this.menuEditSelectAll.Click += new System.EventHandler(this.menuEditSelectAll_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 6;
            this.menuItem5.Text = "-";
            // 
            // menuEditFind
            // 
            this.menuEditFind.Index = 7;
            this.menuEditFind.Shortcut = System.Windows.Forms.Shortcut.CtrlF;
            this.menuEditFind.Text = "&Find in This Page...";
            this.menuEditFind.Click += new System.EventHandler(this.menuEditFind_Click);
            // 
            // menuEditFindAgain
            // 
            this.menuEditFindAgain.Enabled = false;
            this.menuEditFindAgain.Index = 8;
            this.menuEditFindAgain.Shortcut = System.Windows.Forms.Shortcut.CtrlG;
            this.menuEditFindAgain.Text = "Find A&gain";
            this.menuEditFindAgain.Visible = false;
            // 
            // menuView
            // 
            this.menuView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuViewToolbars,
            this.menuViewStatusBar,
            this.menuItem6,
            this.menuViewStop,
            this.menuViewReload,
            this.menuItem8,
            this.menuViewZoom,
            this.menuViewTextSize,
            this.menuItem10,
            this.menuViewFullScreen,
            this.menuViewPageSource});
            // 
            // menuViewToolbars
            // 
            this.menuViewToolbars.Index = 0;
            this.menuViewToolbars.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuViewNavigationBar,
            this.menuViewMyspaceBar,
            this.menuItem7,
            this.menuViewCustomize});
            this.menuViewToolbars.Text = "&Toolbars";
            // 
            // menuViewNavigationBar
            // 
            this.menuViewNavigationBar.Checked = true;
            this.menuViewNavigationBar.Index = 0;
            this.menuViewNavigationBar.Text = "&Navigation Bar";
            this.menuViewNavigationBar.Click += new System.EventHandler(this.menuViewNavigationBar_Click);
            // 
            // menuViewMyspaceBar
            // 
            this.menuViewMyspaceBar.Enabled = false;
            this.menuViewMyspaceBar.Index = 1;
            this.menuViewMyspaceBar.Text = "&Myspace Bar";
            // 
            // menuItem7
            // 
            this.menuItem7.Index = 2;
            this.menuItem7.Text = "-";
            // 
            // menuViewCustomize
            // 
            this.menuViewCustomize.Index = 3;
            this.menuViewCustomize.Text = "Customize...";
            this.menuViewCustomize.Click += new System.EventHandler(this.menuViewCustomize_Click);
            // 
            // menuViewStatusBar
            // 
            this.menuViewStatusBar.Checked = true;
            this.menuViewStatusBar.Index = 1;
            this.menuViewStatusBar.Text = "Status &Bar";
            this.menuViewStatusBar.Click += new System.EventHandler(this.menuViewStatusBar_Click);
            // 
            // menuItem6
            // 
            this.menuItem6.Index = 2;
            this.menuItem6.Text = "-";
            // 
            // menuViewStop
            // 
            this.menuViewStop.Index = 3;
            this.menuViewStop.Text = "&Stop";
            this.menuViewStop.Click += new System.EventHandler(this.menuViewStop_Click);
            // 
            // menuViewReload
            // 
            this.menuViewReload.Index = 4;
            this.menuViewReload.Shortcut = System.Windows.Forms.Shortcut.CtrlR;
            this.menuViewReload.Text = "&Reload";
            this.menuViewReload.Click += new System.EventHandler(this.menuViewReload_Click);
            // 
            // menuItem8
            // 
            this.menuItem8.Index = 5;
            this.menuItem8.Text = "-";
            // 
            // menuViewZoom
            // 
            this.menuViewZoom.Enabled = false;
            this.menuViewZoom.Index = 6;
            this.menuViewZoom.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuZoomIn,
            this.menuZoomOut,
            this.menuItem9,
            this.menuZoomNormal});
            this.menuViewZoom.Text = "&Zoom";
            this.menuViewZoom.Visible = false;
            // 
            // menuZoomIn
            // 
            this.menuZoomIn.Index = 0;
            this.menuZoomIn.Text = "Zoom &In";
            // 
            // menuZoomOut
            // 
            this.menuZoomOut.Index = 1;
            this.menuZoomOut.Text = "Zoom &Out";
            // 
            // menuItem9
            // 
            this.menuItem9.Index = 2;
            this.menuItem9.Text = "-";
            // 
            // menuZoomNormal
            // 
            this.menuZoomNormal.Index = 3;
            this.menuZoomNormal.Shortcut = System.Windows.Forms.Shortcut.Ctrl0;
            this.menuZoomNormal.Text = "&Normal";
            // 
            // menuViewTextSize
            // 
            this.menuViewTextSize.Index = 7;
            this.menuViewTextSize.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuViewSizeLargest,
            this.menuViewSizeLarge,
            this.menuViewSizeMedium,
            this.menuViewSizeSmall,
            this.menuViewSizeSmallest});
            this.menuViewTextSize.Text = "Te&xt Size";
            // 
            // menuViewSizeLargest
            // 
            this.menuViewSizeLargest.Index = 0;
            this.menuViewSizeLargest.RadioCheck = true;
            this.menuViewSizeLargest.Text = "&Largest";
            this.menuViewSizeLargest.Click += new System.EventHandler(this.menuViewSizeLargest_Click);
            // 
            // menuViewSizeLarge
            // 
            this.menuViewSizeLarge.Index = 1;
            this.menuViewSizeLarge.RadioCheck = true;
            this.menuViewSizeLarge.Text = "L&arge";
            this.menuViewSizeLarge.Click += new System.EventHandler(this.menuViewSizeLarge_Click);
            // 
            // menuViewSizeMedium
            // 
            this.menuViewSizeMedium.Checked = true;
            this.menuViewSizeMedium.Index = 2;
            this.menuViewSizeMedium.RadioCheck = true;
            this.menuViewSizeMedium.Text = "&Medium";
            this.menuViewSizeMedium.Click += new System.EventHandler(this.menuViewSizeMedium_Click);
            // 
            // menuViewSizeSmall
            // 
            this.menuViewSizeSmall.Index = 3;
            this.menuViewSizeSmall.RadioCheck = true;
            this.menuViewSizeSmall.Text = "&Small";
            this.menuViewSizeSmall.Click += new System.EventHandler(this.menuViewSizeSmall_Click);
            // 
            // menuViewSizeSmallest
            // 
            this.menuViewSizeSmallest.Index = 4;
            this.menuViewSizeSmallest.RadioCheck = true;
            this.menuViewSizeSmallest.Text = "Small&est";
            this.menuViewSizeSmallest.Click += new System.EventHandler(this.menuViewSizeSmallest_Click);
            // 
            // menuItem10
            // 
            this.menuItem10.Index = 8;
            this.menuItem10.Text = "-";
            // 
            // menuViewFullScreen
            // 
            this.menuViewFullScreen.Index = 9;
            this.menuViewFullScreen.Shortcut = System.Windows.Forms.Shortcut.F11;
            this.menuViewFullScreen.Text = "&Full Screen";
            this.menuViewFullScreen.Click += new System.EventHandler(this.menuViewFullScreen_Click);
            // 
            // menuViewPageSource
            // 
            this.menuViewPageSource.Index = 10;
            this.menuViewPageSource.Shortcut = System.Windows.Forms.Shortcut.CtrlU;
            this.menuViewPageSource.Text = "Page S&ource";
            this.menuViewPageSource.Click += new System.EventHandler(this.menuViewPageSource_Click);
            // 
            // menuTools
            // 
            this.menuTools.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuToolsDeleteHistory,
            this.menuItem11,
            this.menuToolsSearch,
            this.menuItem12,
            this.menuToolsOrganizer,
            this.menuToolsMessenger,
            this.menuItem13,
            this.menuToolsDownloads,
            this.menuToolsThemes,
            this.menuItem14,
            this.menuToolsPageInfo,
            this.menuToolsOptions});
            // 
            // menuToolsDeleteHistory
            // 
            this.menuToolsDeleteHistory.Index = 0;
            this.menuToolsDeleteHistory.Text = "Delete Browsing &History...";
            this.menuToolsDeleteHistory.Click += new System.EventHandler(this.menuToolsDeleteHistory_Click);
            // 
            // menuItem11
            // 
            this.menuItem11.Index = 1;
            this.menuItem11.Text = "-";
            // 
            // menuToolsSearch
            // 
            this.menuToolsSearch.Index = 2;
            this.menuToolsSearch.Shortcut = System.Windows.Forms.Shortcut.CtrlK;
            this.menuToolsSearch.Text = "Web &Search";
            this.menuToolsSearch.Click += new System.EventHandler(this.menuToolsSearch_Click);
            // 
            // menuItem12
            // 
            this.menuItem12.Index = 3;
            this.menuItem12.Text = "-";
            // 
            // menuToolsOrganizer
            // 
            this.menuToolsOrganizer.Enabled = false;
            this.menuToolsOrganizer.Index = 4;
            this.menuToolsOrganizer.Text = "&Friend Organizer";
            this.menuToolsOrganizer.Visible = false;
            // 
            // menuToolsMessenger
            // 
            this.menuToolsMessenger.Index = 5;
            this.menuToolsMessenger.Text = "Group &Messenger";
            this.menuToolsMessenger.Click += new System.EventHandler(this.menuToolsMessenger_Click);
            // 
            // menuItem13
            // 
            this.menuItem13.Index = 6;
            this.menuItem13.Text = "-";
            // 
            // menuToolsDownloads
            // 
            this.menuToolsDownloads.Enabled = false;
            this.menuToolsDownloads.Index = 7;
            this.menuToolsDownloads.Shortcut = System.Windows.Forms.Shortcut.CtrlJ;
            this.menuToolsDownloads.Text = "&Download History";
            this.menuToolsDownloads.Visible = false;
            // 
            // menuToolsThemes
            // 
            this.menuToolsThemes.Index = 8;
            this.menuToolsThemes.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuThemeOffice,
            this.menuThemeMoney});
            this.menuToolsThemes.Text = "&Themes";
            // 
            // menuThemeOffice
            // 
            this.menuThemeOffice.Index = 0;
            this.menuThemeOffice.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuThemeOfficeAuto,
            this.menuThemeOfficeBlue,
            this.menuThemeOfficeGreen,
            this.menuThemeOfficeSilver,
            this.menuThemeOfficeControl});
            this.menuThemeOffice.Text = "MS &Office";
            // 
            // menuThemeOfficeAuto
            // 
            this.menuThemeOfficeAuto.Index = 0;
            this.menuThemeOfficeAuto.Text = "&Auto Select";
            this.menuThemeOfficeAuto.Click += new System.EventHandler(this.menuThemeOfficeAuto_Click);
            // 
            // menuThemeOfficeBlue
            // 
            this.menuThemeOfficeBlue.Index = 1;
            this.menuThemeOfficeBlue.Text = "&Blue";
            this.menuThemeOfficeBlue.Click += new System.EventHandler(this.menuThemeOfficeBlue_Click);
            // 
            // menuThemeOfficeGreen
            // 
            this.menuThemeOfficeGreen.Index = 2;
            this.menuThemeOfficeGreen.Text = "&Green";
            this.menuThemeOfficeGreen.Click += new System.EventHandler(this.menuThemeOfficeGreen_Click);
            // 
            // menuThemeOfficeSilver
            // 
            this.menuThemeOfficeSilver.Index = 3;
            this.menuThemeOfficeSilver.Text = "&Silver";
            this.menuThemeOfficeSilver.Click += new System.EventHandler(this.menuThemeOfficeSilver_Click);
            // 
            // menuThemeOfficeControl
            // 
            this.menuThemeOfficeControl.Index = 4;
            this.menuThemeOfficeControl.Text = "&Control";
            this.menuThemeOfficeControl.Click += new System.EventHandler(this.menuThemeOfficeControl_Click);
            // 
            // menuThemeMoney
            // 
            this.menuThemeMoney.Index = 1;
            this.menuThemeMoney.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuThemeMoneyBlue,
            this.menuThemeMoneyCyan,
            this.menuThemeMoneyGold,
            this.menuThemeMoneyGreen,
            this.menuThemeMoneyLavendar,
            this.menuThemeMoneyRose});
            this.menuThemeMoney.Text = "MS &Money";
            // 
            // menuThemeMoneyBlue
            // 
            this.menuThemeMoneyBlue.Index = 0;
            this.menuThemeMoneyBlue.Text = "&Blue";
            this.menuThemeMoneyBlue.Click += new System.EventHandler(this.menuThemeMoneyBlue_Click);
            // 
            // menuThemeMoneyCyan
            // 
            this.menuThemeMoneyCyan.Index = 1;
            this.menuThemeMoneyCyan.Text = "&Cyan";
            this.menuThemeMoneyCyan.Click += new System.EventHandler(this.menuThemeMoneyCyan_Click);
            // 
            // menuThemeMoneyGold
            // 
            this.menuThemeMoneyGold.Index = 2;
            this.menuThemeMoneyGold.Text = "&Gold";
            this.menuThemeMoneyGold.Click += new System.EventHandler(this.menuThemeMoneyGold_Click);
            // 
            // menuThemeMoneyGreen
            // 
            this.menuThemeMoneyGreen.Index = 3;
            this.menuThemeMoneyGreen.Text = "Gr&een";
            this.menuThemeMoneyGreen.Click += new System.EventHandler(this.menuThemeMoneyGreen_Click);
            // 
            // menuThemeMoneyLavendar
            // 
            this.menuThemeMoneyLavendar.Index = 4;
            this.menuThemeMoneyLavendar.Text = "&Lavendar";
            this.menuThemeMoneyLavendar.Click += new System.EventHandler(this.menuThemeMoneyLavendar_Click);
            // 
            // menuThemeMoneyRose
            // 
            this.menuThemeMoneyRose.Index = 5;
            this.menuThemeMoneyRose.Text = "&Rose";
            this.menuThemeMoneyRose.Click += new System.EventHandler(this.menuThemeMoneyRose_Click);
            // 
            // menuItem14
            // 
            this.menuItem14.Index = 9;
            this.menuItem14.Text = "-";
            // 
            // menuToolsPageInfo
            // 
            this.menuToolsPageInfo.Index = 10;
            this.menuToolsPageInfo.Text = "Page &Info";
            this.menuToolsPageInfo.Click += new System.EventHandler(this.menuToolsPageInfo_Click);
            // 
            // menuToolsOptions
            // 
            this.menuToolsOptions.Index = 11;
            this.menuToolsOptions.Text = "Internet &Options";
            this.menuToolsOptions.Click += new System.EventHandler(this.menuToolsOptions_Click);
            // 
            // menuHelp
            // 
            this.menuHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuHelpAbout});
            // 
            // menuHelpAbout
            // 
            this.menuHelpAbout.Index = 0;
            this.menuHelpAbout.Text = "&About BrivoNia";
            // 
            // comboLocation
            // 
            this.comboLocation.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.comboLocation.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.HistoryList;
            this.comboLocation.DropDownWidth = 400;
            this.comboLocation.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.comboLocation.FormattingEnabled = true;
            this.comboLocation.Location = new System.Drawing.Point(424, 39);
            this.comboLocation.Name = "comboLocation";
            this.comboLocation.Size = new System.Drawing.Size(191, 21);
            this.comboLocation.TabIndex = 7;
            this.comboLocation.KeyUp += new System.Windows.Forms.KeyEventHandler(this.comboLocation_KeyUp);
            // 
            // menuSearchEngines
            // 
            this.menuSearchEngines.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuSE01,
            this.menuSE02,
            this.menuSE03,
            this.menuSE04,
            this.menuSE05,
            this.menuSE06});
            // 
            // menuSE01
            // 
            this.menuExtender.SetImage(this.menuSE01, ((System.Drawing.Image)(resources.GetObject("menuSE01.Image"))));
            this.menuSE01.Index = 0;
            this.menuSE01.Tag = "http://www.google.com/search?q=${q}";
            this.menuSE01.Text = "&Google";
            this.menuSE01.Click += new System.EventHandler(this.menuSE01_Click);
            // 
            // menuSE02
            // 
            this.menuExtender.SetImage(this.menuSE02, ((System.Drawing.Image)(resources.GetObject("menuSE02.Image"))));
            this.menuSE02.Index = 1;
            this.menuSE02.Tag = "http://search.yahoo.com/search?p=${q}";
            this.menuSE02.Text = "&Yahoo";
            this.menuSE02.Click += new System.EventHandler(this.menuSE02_Click);
            // 
            // menuSE03
            // 
            this.menuExtender.SetImage(this.menuSE03, ((System.Drawing.Image)(resources.GetObject("menuSE03.Image"))));
            this.menuSE03.Index = 2;
            this.menuSE03.Tag = "http://en.wikipedia.org/wiki/${q}";
            this.menuSE03.Text = "&Wikipedia";
            this.menuSE03.Click += new System.EventHandler(this.menuSE03_Click);
            // 
            // menuSE04
            // 
            this.menuExtender.SetImage(this.menuSE04, ((System.Drawing.Image)(resources.GetObject("menuSE04.Image"))));
            this.menuSE04.Index = 3;
            this.menuSE04.Tag = "http://dictionary.reference.com/search?q=${q}";
            this.menuSE04.Text = "&Dictionary.com";
            this.menuSE04.Click += new System.EventHandler(this.menuSE04_Click);
            // 
            // menuSE05
            // 
            this.menuExtender.SetImage(this.menuSE05, ((System.Drawing.Image)(resources.GetObject("menuSE05.Image"))));
            this.menuSE05.Index = 4;
            this.menuSE05.Tag = "http://search.ebay.com/search/search.dll?satitle=${q}";
            this.menuSE05.Text = "&eBay";
            this.menuSE05.Click += new System.EventHandler(this.menuSE05_Click);
            // 
            // menuSE06
            // 
            this.menuExtender.SetImage(this.menuSE06, ((System.Drawing.Image)(resources.GetObject("menuSE06.Image"))));
            this.menuSE06.Index = 5;
            this.menuSE06.Tag = "http://www.amazon.com/s/104-6130373-8967134?ie=UTF8&tag=mozilla-20&index=blended&link%5Fcode=qs&field-keywords=${q}";
            this.menuSE06.Text = "&Amazon.com";
            this.menuSE06.Click += new System.EventHandler(this.menuSE06_Click);
            // 
            // comboSearch
            // 
            this.comboSearch.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.comboSearch.FormattingEnabled = true;
            this.comboSearch.Location = new System.Drawing.Point(681, 39);
            this.comboSearch.Name = "comboSearch";
            this.comboSearch.Size = new System.Drawing.Size(117, 21);
            this.comboSearch.TabIndex = 8;
            this.comboSearch.KeyUp += new System.Windows.Forms.KeyEventHandler(this.comboSearch_KeyUp);
            // 
            // menuTabContext
            // 
            this.menuTabContext.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextMenuNewTab,
            this.toolStripMenuItem1,
            this.contextMenuRefreshTab,
            this.contextMenuRefreshAll,
            this.toolStripMenuItem2,
            this.contextMenuCloseTab,
            this.contextMenuCloseOther});
            this.menuTabContext.Name = "tabContextMenu";
            this.menuTabContext.Size = new System.Drawing.Size(169, 126);
            // 
            // contextMenuNewTab
            // 
            this.contextMenuNewTab.Name = "contextMenuNewTab";
            this.contextMenuNewTab.Size = new System.Drawing.Size(168, 22);
            this.contextMenuNewTab.Text = "&New Tab";
            this.contextMenuNewTab.Click += new System.EventHandler(this.contextMenuNewTab_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(165, 6);
            // 
            // contextMenuRefreshTab
            // 
            this.contextMenuRefreshTab.Name = "contextMenuRefreshTab";
            this.contextMenuRefreshTab.Size = new System.Drawing.Size(168, 22);
            this.contextMenuRefreshTab.Text = "&Refresh Tab";
            this.contextMenuRefreshTab.Click += new System.EventHandler(this.contextMenuRefreshTab_Click);
            // 
            // contextMenuRefreshAll
            // 
            this.contextMenuRefreshAll.Name = "contextMenuRefreshAll";
            this.contextMenuRefreshAll.Size = new System.Drawing.Size(168, 22);
            this.contextMenuRefreshAll.Text = "Refresh &All Tabs";
            this.contextMenuRefreshAll.Click += new System.EventHandler(this.contextMenuRefreshAll_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(165, 6);
            // 
            // contextMenuCloseTab
            // 
            this.contextMenuCloseTab.Name = "contextMenuCloseTab";
            this.contextMenuCloseTab.Size = new System.Drawing.Size(168, 22);
            this.contextMenuCloseTab.Text = "&Close Tab";
            this.contextMenuCloseTab.Click += new System.EventHandler(this.contextMenuCloseTab_Click);
            // 
            // contextMenuCloseOther
            // 
            this.contextMenuCloseOther.Name = "contextMenuCloseOther";
            this.contextMenuCloseOther.Size = new System.Drawing.Size(168, 22);
            this.contextMenuCloseOther.Text = "Close &Other Tabs";
            this.contextMenuCloseOther.Click += new System.EventHandler(this.contextMenuCloseOther_Click);
            // 
            // singleBrowserContainer
            // 
            this.singleBrowserContainer.Location = new System.Drawing.Point(0, 73);
            this.singleBrowserContainer.Name = "singleBrowserContainer";
            this.singleBrowserContainer.Size = new System.Drawing.Size(840, 355);
            this.singleBrowserContainer.TabIndex = 4;
            this.singleBrowserContainer.TabStop = false;
            this.singleBrowserContainer.Visible = false;
            // 
            // rebarContainer
            // 
            this.rebarContainer.Bands.Add(this.rebarMenu);
            this.rebarContainer.Bands.Add(this.rebarNavigationBar);
            this.rebarContainer.Controls.Add(this.comboLocation);
            this.rebarContainer.Controls.Add(this.comboSearch);
            this.rebarContainer.Location = new System.Drawing.Point(0, 0);
            this.rebarContainer.Name = "rebarContainer";
            this.rebarContainer.Size = new System.Drawing.Size(840, 75);
            this.rebarContainer.TabIndex = 6;
            this.rebarContainer.Theme = Skybound.Rebar.Rendering.OfficeTheme.Silver;
            this.rebarContainer.ToolTipProvider = this.toolTip;
            this.rebarContainer.ClientSizeChanged += new System.EventHandler(this.rebarContainer_ClientSizeChanged);
            // 
            // rebarMenu
            // 
            this.rebarMenu.BandType = Skybound.Rebar.RebarBandType.MenuBar;
            rebarButton1.Menu = this.menuFile;
            rebarButton1.Text = "&File";
            rebarButton2.Menu = this.menuEdit;
            rebarButton2.Text = "&Edit";
            rebarButton3.Menu = this.menuView;
            rebarButton3.Text = "&View";
            rebarButton4.Menu = this.menuFavorites;
            rebarButton4.Text = "F&avorites";
            rebarButton5.Menu = this.menuTools;
            rebarButton5.Text = "&Tools";
            rebarButton6.Menu = this.menuHelp;
            rebarButton6.Text = "&Help";
            this.rebarMenu.Buttons.AddRange(new Skybound.Rebar.RebarButton[] {
            rebarButton1,
            rebarButton2,
            rebarButton3,
            rebarButton4,
            rebarButton5,
            rebarButton6});
            this.rebarMenu.Name = "rebarMenu";
            this.rebarMenu.SpecifiedWidth = 818;
            this.rebarMenu.ButtonSelect += new Skybound.Rebar.RebarButtonEventHandler(this.rebarMenu_ButtonSelect);
            // 
            // rebarNavigationBar
            // 
            rebarButton7.Enabled = false;
            rebarButton7.Image = ((System.Drawing.Image)(resources.GetObject("rebarButton7.Image")));
            rebarButton7.LargeImage = ((System.Drawing.Image)(resources.GetObject("rebarButton7.LargeImage")));
            rebarButton7.Text = "Back";
            rebarButton7.TextSelective = true;
            rebarButton7.TextVisible = true;
            rebarButton7.ToolTipText = "Go Back One Page";
            rebarButton8.Enabled = false;
            rebarButton8.Image = ((System.Drawing.Image)(resources.GetObject("rebarButton8.Image")));
            rebarButton8.LargeImage = ((System.Drawing.Image)(resources.GetObject("rebarButton8.LargeImage")));
            rebarButton8.Text = "Forward";
            rebarButton8.TextSelective = true;
            rebarButton8.TextVisible = true;
            rebarButton8.ToolTipText = "Go forward one page";
            rebarButton9.Enabled = false;
            rebarButton9.Image = ((System.Drawing.Image)(resources.GetObject("rebarButton9.Image")));
            rebarButton9.LargeImage = ((System.Drawing.Image)(resources.GetObject("rebarButton9.LargeImage")));
            rebarButton9.Text = "Stop";
            rebarButton9.TextSelective = true;
            rebarButton9.TextVisible = true;
            rebarButton9.ToolTipText = "Stop loading this page";
            rebarButton10.Enabled = false;
            rebarButton10.Image = ((System.Drawing.Image)(resources.GetObject("rebarButton10.Image")));
            rebarButton10.LargeImage = ((System.Drawing.Image)(resources.GetObject("rebarButton10.LargeImage")));
            rebarButton10.Text = "Refresh";
            rebarButton10.TextSelective = true;
            rebarButton10.TextVisible = true;
            rebarButton10.ToolTipText = "Refresh current page";
            rebarButton11.Image = ((System.Drawing.Image)(resources.GetObject("rebarButton11.Image")));
            rebarButton11.LargeImage = ((System.Drawing.Image)(resources.GetObject("rebarButton11.LargeImage")));
            rebarButton11.Text = "Home";
            rebarButton11.TextSelective = true;
            rebarButton11.TextVisible = true;
            rebarButton12.Text = "Separator";
            rebarButton12.Width = 50;
            rebarButton13.Image = ((System.Drawing.Image)(resources.GetObject("rebarButton13.Image")));
            rebarButton13.LargeImage = ((System.Drawing.Image)(resources.GetObject("rebarButton13.LargeImage")));
            rebarButton13.Text = "Messenger";
            rebarButton13.TextSelective = true;
            rebarButton13.TextVisible = true;
            rebarButton13.ToolTipText = "Open the BrivoNia Friend Organizer";
            rebarButton14.Image = ((System.Drawing.Image)(resources.GetObject("rebarButton14.Image")));
            rebarButton14.LargeImage = ((System.Drawing.Image)(resources.GetObject("rebarButton14.LargeImage")));
            rebarButton14.Text = "Profile Editor";
            rebarButton14.TextSelective = true;
            rebarButton14.TextVisible = true;
            rebarButton14.ToolTipText = "Open the Myspace Profile Editor";
            rebarButton15.Text = "Separator";
            rebarButton15.Width = 50;
            rebarButton16.Child = this.comboLocation;
            rebarButton16.ChildPadding.Left = 3;
            rebarButton16.ChildPadding.Right = 3;
            rebarButton16.Spring = true;
            rebarButton16.Text = "Location Bar";
            rebarButton16.Width = 150;
            rebarButton17.Image = ((System.Drawing.Image)(resources.GetObject("rebarButton17.Image")));
            rebarButton17.LargeImage = ((System.Drawing.Image)(resources.GetObject("rebarButton17.LargeImage")));
            rebarButton17.Text = "Go";
            rebarButton17.ToolTipText = "Go to the address in the location bar";
            rebarButton18.Text = "Separator";
            rebarButton18.Width = 50;
            rebarButton19.Image = ((System.Drawing.Image)(resources.GetObject("rebarButton19.Image")));
            rebarButton19.LargeImage = ((System.Drawing.Image)(resources.GetObject("rebarButton19.LargeImage")));
            rebarButton19.Menu = this.menuSearchEngines;
            rebarButton19.Text = "Search Engines";
            rebarButton20.Child = this.comboSearch;
            rebarButton20.ChildPadding.Right = 3;
            rebarButton20.Text = "Search Bar";
            rebarButton20.Width = 120;
            rebarButton21.Image = ((System.Drawing.Image)(resources.GetObject("rebarButton21.Image")));
            rebarButton21.LargeImage = ((System.Drawing.Image)(resources.GetObject("rebarButton21.LargeImage")));
            rebarButton21.Text = "Search";
            rebarButton21.ToolTipText = "Search in the selected search engine";
            this.rebarNavigationBar.Buttons.AddRange(new Skybound.Rebar.RebarButton[] {
            rebarButton7,
            rebarButton8,
            rebarButton9,
            rebarButton10,
            rebarButton11,
            rebarButton12,
            rebarButton13,
            rebarButton14,
            rebarButton15,
            rebarButton16,
            rebarButton17,
            rebarButton18,
            rebarButton19,
            rebarButton20,
            rebarButton21});
            this.rebarNavigationBar.CanCustomize = true;
            this.rebarNavigationBar.CanToggle = true;
            this.rebarNavigationBar.DrawMode = Skybound.Rebar.ButtonDrawMode.OwnerDraw;
            this.rebarNavigationBar.Name = "rebarNavigationBar";
            this.rebarNavigationBar.ShowIconOptions = true;
            this.rebarNavigationBar.ShowTextOptions = true;
            this.rebarNavigationBar.SpecifiedWidth = 818;
            this.rebarNavigationBar.Text = "Navigation Bar";
            this.rebarNavigationBar.TextAlign = Skybound.Rebar.RebarTextAlign.Right;
            this.rebarNavigationBar.TextVisible = false;
            this.rebarNavigationBar.UseLargeImages = true;
            this.rebarNavigationBar.ButtonClick += new Skybound.Rebar.RebarButtonEventHandler(this.rebarNavigationBar_ButtonClick);
            this.rebarNavigationBar.DrawButton += new Skybound.Rebar.DrawButtonEventHandler(this.rebarNavigationBar_DrawButton);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            this.imageList.Images.SetKeyName(2, "");
            this.imageList.Images.SetKeyName(3, "folder-yellow.ico");
            this.imageList.Images.SetKeyName(4, "IExplore.ico");
            this.imageList.Images.SetKeyName(5, "password.ico");
            // 
            // fswFavorites
            // 
            this.fswFavorites.EnableRaisingEvents = true;
            this.fswFavorites.IncludeSubdirectories = true;
            this.fswFavorites.SynchronizingObject = this;
            this.fswFavorites.Created += new System.IO.FileSystemEventHandler(this.fswFavorites_Created);
            this.fswFavorites.Deleted += new System.IO.FileSystemEventHandler(this.fswFavorites_Deleted);
            this.fswFavorites.Renamed += new System.IO.RenamedEventHandler(this.fswFavorites_Renamed);
            this.fswFavorites.Changed += new System.IO.FileSystemEventHandler(this.fswFavorites_Changed);
            // 
            // statusBar
            // 
            this.statusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabel,
            this.progress,
            this.security,
            this.date});
            this.statusBar.Location = new System.Drawing.Point(0, 428);
            this.statusBar.Name = "statusBar";
            this.statusBar.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.statusBar.Size = new System.Drawing.Size(840, 22);
            this.statusBar.TabIndex = 7;
            // 
            // statusLabel
            // 
            this.statusLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.statusLabel.ImageTransparentColor = System.Drawing.Color.White;
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(683, 17);
            this.statusLabel.Spring = true;
            this.statusLabel.Text = "Ready...";
            this.statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // progress
            // 
            this.progress.Name = "progress";
            this.progress.Size = new System.Drawing.Size(100, 16);
            this.progress.Step = 1;
            this.progress.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progress.Visible = false;
            // 
            // security
            // 
            this.security.Name = "security";
            this.security.Size = new System.Drawing.Size(51, 17);
            this.security.Text = "Unknown";
            // 
            // date
            // 
            this.date.Name = "date";
            this.date.Size = new System.Drawing.Size(91, 17);
            this.date.Text = "Date place holder";
            // 
            // menuBrowserContextA
            // 
            this.menuBrowserContextA.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuOpenLinkNewWindow,
            this.menuOpenLinkNewTab,
            this.toolStripMenuItem3,
            this.menuBookmarkLink,
            this.menuSaveTargetAs,
            this.menuCopyLinkAddress,
            this.toolStripMenuItem4,
            this.menuProperties});
            this.menuBrowserContextA.Name = "menuBrowserContextA";
            this.menuBrowserContextA.Size = new System.Drawing.Size(209, 148);
            // 
            // menuOpenLinkNewWindow
            // 
            this.menuOpenLinkNewWindow.Name = "menuOpenLinkNewWindow";
            this.menuOpenLinkNewWindow.Size = new System.Drawing.Size(208, 22);
            this.menuOpenLinkNewWindow.Text = "Open Link in New &Window";
            this.menuOpenLinkNewWindow.Click += new System.EventHandler(this.menuOpenLinkNewWindow_Click);
            // 
            // menuOpenLinkNewTab
            // 
            this.menuOpenLinkNewTab.Name = "menuOpenLinkNewTab";
            this.menuOpenLinkNewTab.Size = new System.Drawing.Size(208, 22);
            this.menuOpenLinkNewTab.Text = "Open Link in New &Tab";
            this.menuOpenLinkNewTab.Click += new System.EventHandler(this.menuOpenLinkNewTab_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(205, 6);
            // 
            // menuBookmarkLink
            // 
            this.menuBookmarkLink.Name = "menuBookmarkLink";
            this.menuBookmarkLink.Size = new System.Drawing.Size(208, 22);
            this.menuBookmarkLink.Text = "Bookmark This &Link";
            this.menuBookmarkLink.Click += new System.EventHandler(this.menuBookmarkLink_Click);
            // 
            // menuSaveTargetAs
            // 
            this.menuSaveTargetAs.Name = "menuSaveTargetAs";
            this.menuSaveTargetAs.Size = new System.Drawing.Size(208, 22);
            this.menuSaveTargetAs.Text = "&Save Target As...";
            this.menuSaveTargetAs.Click += new System.EventHandler(this.menuSaveTargetAs_Click);
            // 
            // menuCopyLinkAddress
            // 
            this.menuCopyLinkAddress.Name = "menuCopyLinkAddress";
            this.menuCopyLinkAddress.Size = new System.Drawing.Size(208, 22);
            this.menuCopyLinkAddress.Text = "&Copy Link Address";
            this.menuCopyLinkAddress.Click += new System.EventHandler(this.menuCopyLinkAddress_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(205, 6);
            // 
            // menuProperties
            // 
            this.menuProperties.Name = "menuProperties";
            this.menuProperties.Size = new System.Drawing.Size(208, 22);
            this.menuProperties.Text = "&Properties";
            this.menuProperties.Click += new System.EventHandler(this.menuProperties_Click);
            // 
            // tabContainer
            // 
            this.tabContainer.ContextMenuStrip = this.menuTabContext;
            this.tabContainer.ImageList = this.imageList;
            this.tabContainer.ItemSize = new System.Drawing.Size(250, 20);
            this.tabContainer.Location = new System.Drawing.Point(0, 73);
            this.tabContainer.Name = "tabContainer";
            this.tabContainer.Padding = new System.Drawing.Point(9, 0);
            this.tabContainer.SelectedIndex = 0;
            this.tabContainer.Size = new System.Drawing.Size(840, 279);
            this.tabContainer.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabContainer.TabIndex = 5;
            this.tabContainer.Visible = false;
            this.tabContainer.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tabContainer_MouseClick);
            this.tabContainer.SelectedIndexChanged += new System.EventHandler(this.tabContainer_SelectedIndexChanged);
            // 
            // BrowserForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(840, 450);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.rebarContainer);
            this.Controls.Add(this.singleBrowserContainer);
            this.Controls.Add(this.tabContainer);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "BrowserForm";
            this.Text = "BrivoNia";
            this.SizeChanged += new System.EventHandler(this.BrowserForm_SizeChanged);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BrowserForm_FormClosing);
            this.Load += new System.EventHandler(this.BrowserForm_Load);
            this.menuTabContext.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.singleBrowserContainer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rebarContainer)).EndInit();
            this.rebarContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fswFavorites)).EndInit();
            this.statusBar.ResumeLayout(false);
            this.statusBar.PerformLayout();
            this.menuBrowserContextA.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// HandleResize only redoes the axes whose size has changed since its last run.
        /// </summary>
        private void BrowserForm_SizeChanged(object sender, System.EventArgs e)
        {
            HandleResize();
        }

        /// <summary>
        /// The order matters: rebar state is loaded before HandleResize so the hosts are placed
        /// under the rebar's final height, tab support is turned on before the first browser is
        /// made, and the first browser exists before the Favorites menu is filled, since
        /// LoadFavoritesMenuItems resolves shortcuts through GetCurrentBrowser. Loading the saved
        /// window placement may itself raise SizeChanged and run HandleResize early.
        /// </summary>
        private void BrowserForm_Load(object sender, System.EventArgs e)
        {
            //Load the rebar state from file
            LoadRebarState();
            //Load BrivoNiaState from file
            LoadBrivoNiaState();
            //Handle the resizing of the form
            HandleResize();
            //Enable tab browsing
            EnableTabBrowsing();
            //Set the initial status of the progress bar
            progress.Value = 0;
            // A Maximum and Value of zero leave the bar empty until a download reports progress.
            progress.Maximum = 0;
            progress.Visible = false;
            //Set the date pane
            date.Text = DateTime.Today.ToString("D");
            //Open a new web browser control in the simple view
            CustomWebBrowser browser = CreateNewBrowser(urlToOpen);
            // Each window starts in single-browser mode; tabs appear only when NewTab is first
            // called.
            AttachToSingleBrowserContainer(browser);
            //Initially the searchURL points to Google
            this.searchURL = "http://www.google.com/search?q=${q}";
            //Initially the watcher should be watching the IE Favorites folder
            fswFavorites.Path = Environment.GetFolderPath(Environment.SpecialFolder.Favorites);
            //Create the initial menu items for the favorites menu
            InitializeFavoritesMenu();
            //Load the favorite menu items into the Favorites menu
            LoadFavoritesMenuItems();
        }

        /// <summary>
        /// Both save methods catch their own errors, so a failed write never stops the window from
        /// closing.
        /// </summary>
        private void BrowserForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            //Save the rebar state
            SaveRebarState();
            //Save the Browser state
            SaveBrivoNiaState();
        }

        /// <summary>
        /// The navigation band is in OwnerDraw mode, so this handler draws every one of its
        /// buttons, including those that get the default drawing.
        /// </summary>
        private void rebarNavigationBar_DrawButton(object sender, DrawButtonEventArgs e)
        {
            if ("Search Engines".Equals(e.Button.Name))
            {
                // This is the custom drawn dropdownbutton
                Rectangle rect = e.Renderer.Bounds;
                // Centers a 16-pixel-high image: a 30-pixel button gives an offset of (30 - 16) /
                // 2 = 7. Only the image and drop-down arrow are drawn, with no background or
                // border.
                var vOffset = (rect.Height - 16) / 2;
                e.Graphics.DrawImage(e.Renderer.Image, new Point(rect.X + 6, rect.Y + vOffset));
                e.Renderer.DrawArrow(e.Graphics);
            }
            else if ("Go".Equals(e.Button.Name) || "Search".Equals(e.Button.Name))
            {
                // Go and Search draw only their image, moved one pixel down and right while
                // pressed as click feedback.
                Rectangle rect = e.Renderer.Bounds;
                var vOffset    = (rect.Height - 16) / 2;
                if (e.Button.State == RebarButtonState.Pressed)
                    //the button is pressed - move the icon down and right slightly
                    e.Graphics.DrawImage(e.Renderer.Image, new Point(rect.X + 1, rect.Y + vOffset + 1));
                else
                    e.Graphics.DrawImage(e.Renderer.Image, new Point(rect.X, rect.Y + vOffset));
            }
            else
            {
                // Default: let the renderer draw itself
                e.Renderer.DrawBackground(e.Graphics);
                // Every other button gets the renderer's full drawing: background, borders, image,
                // text and arrow.
                e.Renderer.DrawBorders(e.Graphics);
                e.Renderer.DrawImage(e.Graphics);
                e.Renderer.DrawText(e.Graphics);
                e.Renderer.DrawArrow(e.Graphics);
            }
        }

        /// <summary>
        /// Dispatches on the button's Name. Separators, the two combo-box hosts and Search Engines
        /// have no case here; Search Engines is a split button whose menu picks the engine.
        /// </summary>
        private void rebarNavigationBar_ButtonClick(object sender, RebarButtonEventArgs e)
        {
            switch (e.Button.Name)
            {
                case "Back":             //Back
                    GoBack();
                    break;
                case "Forward":          //Forward
                    GoForward();
                    break;
                case "Stop":             //Stop
                    Stop();
                    break;
                case "Refresh":          //Refresh
                    Reload();
                    break;
                case "Home":             //Home
                    GoHome();
                    break;
                case "Messenger":        // Messenger 
                    OpenMessenger();
                    break;
                case "Profile Editor":   // Profile Editor
                    OpenProfileEditor();
                    break;
                case "Go":               //GO!
                    GoToLocation();
                    break;
                case "Search":           //Search
                    Search();
                    break;
            }
        }

        private void rebarContainer_ClientSizeChanged(object sender, System.EventArgs e)
        {
            // The renderer may have changed to the button draw mode or toggled the textVisible state.
            // No matter why the rebar was resized, we want to refresh the UI layout.
            menuViewNavigationBar.Checked = rebarNavigationBar.Visible;
            // The rebar height can change while the form height stays the same, so the height memo
            // is zeroed to make HandleResize move and resize the hosts.
            currentHeight = 0;
            HandleResize();    
        }

        /// <summary>
        /// Runs as a menu-band button is selected, so each menu's items show current state just as
        /// it opens.
        /// </summary>
        private void rebarMenu_ButtonSelect(object sender, RebarButtonEventArgs e)
        {
            // The event can arrive with no button, so there is nothing to update.
            if (e.Button == null) return;
            if (e.Button.Name == "File")            //File Menu
            {
                // Reads the WinINet state rather than the check mark, so a change made outside
                // this window is shown.
                menuFileWorkOffline.Checked = IsOffline();
            }
            else if (e.Button.Name == "Edit")       //Edit menu
            {
                // Each edit item is enabled according to whether the current browser reports that
                // command as available.
                CustomWebBrowser browser = GetCurrentBrowser();
                menuEditCopy.Enabled = browser.IsCommandEnabled("Copy");
                menuEditCut.Enabled = browser.IsCommandEnabled("Cut");
                menuEditDelete.Enabled = browser.IsCommandEnabled("Delete");
                menuEditPaste.Enabled = browser.IsCommandEnabled("Paste");
                menuEditSelectAll.Enabled = browser.IsCommandEnabled("SelectAll");
            }
            else if (e.Button.Name == "View")       //View menu
            {
                UpdateSizeMenu();
            }
            else if (e.Button.Name == "Favorites")  //Favorite menu
            {
                // Rebuilds the Favorites menu only if the watcher saw a change since the last
                // rebuild.
                UpdateFavoritesMenu();
            }
        }

        private void menuFileNewWindow_Click(object sender, System.EventArgs e)
        {
            NewWindow(null);
        }
        private void menuFileNewTab_Click(object sender, System.EventArgs e)
        {
            NewTab(null);
        }
        /// <summary>
        /// Closes the selected tab; this item is enabled only while tabs are shown, since
        /// CreateNewTab enables it and returning to single mode disables it.
        /// </summary>
        private void menuFileCloseTab_Click(object sender, System.EventArgs e)
        {
            CloseTab(tabContainer.SelectedIndex);
        }
        private void menuFileOpenLocation_Click(object sender, System.EventArgs e)
        {
            comboLocation.Focus();
        }
        /// <summary>
        /// The dialog result is not checked; a cancelled dialog leaves FileName empty, so nothing
        /// is opened.
        /// </summary>
        private void menuFileOpenFile_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog openFile = new OpenFileDialog();
            openFile.Filter = HTMLS_FILTER;
            openFile.Title = "Open File...";
            openFile.ShowDialog();
            if (!string.IsNullOrEmpty(openFile.FileName))
                GetCurrentBrowser().Navigate(openFile.FileName);
        }
        private void menuFilePrint_Click(object sender, System.EventArgs e)
        {
            Print();
        }
        private void menuFilePageSetup_Click(object sender, System.EventArgs e)
        {
            PageSetup();
        }
        private void menuFilePrintPreview_Click(object sender, System.EventArgs e)
        {
            PrintPreview();
        }
        /// <summary>
        /// Close Window and Exit both close only this form; other open windows stay open.
        /// </summary>
        private void menuFileCloseWindow_Click(object sender, System.EventArgs e)
        {
            Exit();
        }
        private void menuFileExit_Click(object sender, System.EventArgs e)
        {
            Exit();
        }
        private void menuFileSavePage_Click(object sender, System.EventArgs e)
        {
            SaveAs();
        }
        /// <summary>
        /// Flips the check mark, then applies the new state through WinINet.
        /// </summary>
        private void menuFileWorkOffline_Click(object sender, System.EventArgs e)
        {
            bool offline = !menuFileWorkOffline.Checked;
            menuFileWorkOffline.Checked = offline;
            SetOffline(offline);
        }
        private void menuFileSendLink_Click(object sender, System.EventArgs e)
        {
            GetCurrentBrowser().SendLinkByEmail();
        }
        private void menuEditFind_Click(object sender, System.EventArgs e)
        {
            GetCurrentBrowser().Find();
        }
        private void menuEditSelectAll_Click(object sender, System.EventArgs e)
        {
            GetCurrentBrowser().SelectAll();
        }
        private void menuEditCopy_Click(object sender, System.EventArgs e)
        {
            GetCurrentBrowser().Copy();
        }
        private void menuEditCut_Click(object sender, System.EventArgs e)
        {
            GetCurrentBrowser().Cut();
        }
        private void menuEditPaste_Click(object sender, System.EventArgs e)
        {
            GetCurrentBrowser().Paste();
        }

        private void menuEditDelete_Click(object sender, System.EventArgs e)
        {
            GetCurrentBrowser().Delete();
        }

        /// <summary>
        /// Shows or hides the navigation band and forces a vertical relayout so the hosts take up
        /// or give back its height.
        /// </summary>
        private void menuViewNavigationBar_Click(object sender, System.EventArgs e)
        {
            bool visible = !menuViewNavigationBar.Checked;
            menuViewNavigationBar.Checked = visible;
            rebarNavigationBar.Visible = visible;
            currentHeight = 0;
            HandleResize();
        }

        private void menuViewCustomize_Click(object sender, System.EventArgs e)
        {
            rebarNavigationBar.Customize();
        }

        /// <summary>
        /// HandleResize subtracts the status bar's height only while it is visible, so toggling it
        /// needs the forced vertical relayout below.
        /// </summary>
        private void menuViewStatusBar_Click(object sender, System.EventArgs e)
        {
            bool visible = !menuViewStatusBar.Checked;
            menuViewStatusBar.Checked = visible;
            statusBar.Visible = visible;
            currentHeight = 0;
            HandleResize();
        }

        private void menuViewPageSource_Click(object sender, System.EventArgs e)
        {
            GetCurrentBrowser().ViewSource();
        }

        private void menuViewStop_Click(object sender, System.EventArgs e)
        {
            Stop();
        }

        private void menuViewReload_Click(object sender, System.EventArgs e)
        {
            Reload();
        }

        /// <summary>
        /// Sizes 1 to 5 map from Smallest to Largest in SetTextSize.
        /// </summary>
        private void menuViewSizeLargest_Click(object sender, System.EventArgs e)
        {
            SetTextSize(5);
        }

        private void menuViewSizeLarge_Click(object sender, System.EventArgs e)
        {
            SetTextSize(4);
        }

        private void menuViewSizeMedium_Click(object sender, System.EventArgs e)
        {
            SetTextSize(3);
        }

        private void menuViewSizeSmall_Click(object sender, System.EventArgs e)
        {
            SetTextSize(2);
        }

        private void menuViewSizeSmallest_Click(object sender, System.EventArgs e)
        {
            SetTextSize(1);
        }

        /// <summary>
        /// The check mark doubles as the mode flag: when it is checked the window is full screen
        /// and goes back to the saved bounds; when not, the bounds are saved and the borderless
        /// window is set to the screen. Either change raises SizeChanged and relays out the hosts.
        /// </summary>
        private void menuViewFullScreen_Click(object sender, System.EventArgs e)
        {
            bool fullScreenMode = menuViewFullScreen.Checked;
            if (fullScreenMode)
            {
                //change it to normal
                FormBorderStyle = FormBorderStyle.Sizable;
                Bounds = normalModeBounds;
            }
            else
            {
                normalModeBounds = Bounds;
                FormBorderStyle = FormBorderStyle.None;
                // Covers the primary screen whichever screen the window was on.
                DesktopBounds = Screen.PrimaryScreen.Bounds;
            }
            menuViewFullScreen.Checked = !fullScreenMode;
        }


        /// <summary>
        /// Hooked up to the fixed Add To Favorites item created in InitializeFavoritesMenu.
        /// </summary>
        private void menuFavoritesAdd_Click(object sender, System.EventArgs e)
        {
            GetCurrentBrowser().AddToFavorites();
        }

        private void menuFavoritesOrganize_Click(object sender, System.EventArgs e)
        {
            GetCurrentBrowser().OrganizeFavorites();
        }

        /// <summary>
        /// Favorite link items carry the URL resolved from their shortcut file in Tag; an item
        /// whose Tag is null is ignored.
        /// </summary>
        private void menuFavoritesUrl_Click(object sender, System.EventArgs e)
        {
            MenuItem menu = (MenuItem)sender;
            if (menu.Tag != null)
                GetCurrentBrowser().Navigate(menu.Tag.ToString());
        }

        /// <summary>
        /// History is cleared only after the user confirms with OK.
        /// </summary>
        private void menuToolsDeleteHistory_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, "Proceed to delete the history entries?", Constants.APP_TITLE, MessageBoxButtons.OKCancel) == DialogResult.OK)
                GetCurrentBrowser().ClearHistory();
        }

        private void menuToolsSearch_Click(object sender, System.EventArgs e)
        {
            comboSearch.Focus();
        }

        /// <summary>
        /// Does the same as the Messenger button on the navigation band.
        /// </summary>
        private void menuToolsMessenger_Click(object sender, EventArgs e)
        {
            MainApp.Instance.ShowMainForm();
        }

        /// <summary>
        /// Theme choices change only the rebar and are saved with the window state on close.
        /// </summary>
        private void menuThemeOfficeAuto_Click(object sender, EventArgs e)
        {
            rebarContainer.Theme = OfficeTheme.AutoSelect;
        }

        private void menuThemeOfficeBlue_Click(object sender, EventArgs e)
        {
            rebarContainer.Theme = OfficeTheme.Blue;
        }

        private void menuThemeOfficeGreen_Click(object sender, EventArgs e)
        {
            rebarContainer.Theme = OfficeTheme.Green;
        }

        private void menuThemeOfficeSilver_Click(object sender, EventArgs e)
        {
            rebarContainer.Theme = OfficeTheme.Silver;
        }

        private void menuThemeOfficeControl_Click(object sender, EventArgs e)
        {
            rebarContainer.Theme = OfficeTheme.Control;
        }

        private void menuThemeMoneyBlue_Click(object sender, EventArgs e)
        {
            rebarContainer.Theme = MoneyTheme.Blue;
        }

        private void menuThemeMoneyCyan_Click(object sender, EventArgs e)
        {
            rebarContainer.Theme = MoneyTheme.Cyan;
        }

        private void menuThemeMoneyGold_Click(object sender, EventArgs e)
        {
            rebarContainer.Theme = MoneyTheme.Gold;
        }

        private void menuThemeMoneyGreen_Click(object sender, EventArgs e)
        {
            rebarContainer.Theme = MoneyTheme.Green;
        }

        private void menuThemeMoneyLavendar_Click(object sender, EventArgs e)
        {
            rebarContainer.Theme = MoneyTheme.Lavendar;
        }

        private void menuThemeMoneyRose_Click(object sender, EventArgs e)
        {
            rebarContainer.Theme = MoneyTheme.Rose;
        }

        private void menuToolsPageInfo_Click(object sender, System.EventArgs e)
        {
            GetCurrentBrowser().Properties();
        }

        private void menuToolsOptions_Click(object sender, System.EventArgs e)
        {
            InternetOption();
        }

        /// <summary>
        /// Each engine item sets the Search Engines button image and makes its Tag the active
        /// template; the choice is not saved, as Load sets searchURL to the same template menuSE01
        /// holds.
        /// </summary>
        private void menuSE01_Click(object sender, System.EventArgs e)
        {
            UpdateSearchEngineButton(menuExtender.GetImage(menuSE01));
            searchURL = (string)menuSE01.Tag;
        }

        private void menuSE02_Click(object sender, System.EventArgs e)
        {
            UpdateSearchEngineButton(menuExtender.GetImage(menuSE02));
            searchURL = (string)menuSE02.Tag;
        }

        private void menuSE03_Click(object sender, System.EventArgs e)
        {
            UpdateSearchEngineButton(menuExtender.GetImage(menuSE03));
            searchURL = (string)menuSE03.Tag;
        }

        private void menuSE04_Click(object sender, System.EventArgs e)
        {
            UpdateSearchEngineButton(menuExtender.GetImage(menuSE04));
            searchURL = (string)menuSE04.Tag;
        }

        private void menuSE05_Click(object sender, System.EventArgs e)
        {
            UpdateSearchEngineButton(menuExtender.GetImage(menuSE05));
            searchURL = (string)menuSE05.Tag;
        }

        private void menuSE06_Click(object sender, System.EventArgs e)
        {
            UpdateSearchEngineButton(menuExtender.GetImage(menuSE06));
            searchURL = (string)menuSE06.Tag;
        }

        /// <summary>
        /// Reachable only from the tab strip's context menu, so tab mode is already active and no
        /// single browser has to be moved into a tab as NewTab does.
        /// </summary>
        private void contextMenuNewTab_Click(object sender, System.EventArgs e)
        {
            TabPage newTabPage = CreateNewTab(Constants.UNTITLED);
            CustomWebBrowser newBrowser = CreateNewBrowser(null);
            AttachToTabPage(newTabPage, newBrowser);
        }

        /// <summary>
        /// clickedTab was set by tabContainer_MouseClick when the tab was clicked.
        /// </summary>
        private void contextMenuRefreshTab_Click(object sender, System.EventArgs e)
        {
            RefreshPage(clickedTab);
        }

        /// <summary>
        /// Refreshes every tab's browser in order, selected or not.
        /// </summary>
        private void contextMenuRefreshAll_Click(object sender, System.EventArgs e)
        {
            for (int i = 0; i < tabContainer.TabCount; i++)
                RefreshPage(i);
        }

        private void contextMenuCloseTab_Click(object sender, System.EventArgs e)
        {
            CloseTab(clickedTab);
        }

        /// <summary>
        /// DetachFromTabControl removes and disposes the clicked tab's page but keeps its browser
        /// and hides the tab control; the other pages are then dropped, and the surviving browser
        /// goes back into the single container.
        /// </summary>
        private void contextMenuCloseOther_Click(object sender, System.EventArgs e)
        {
            CustomWebBrowser browser = DetachFromTabControl(clickedTab);
            // The pages are copied to a list first because Clear empties the collection that would
            // otherwise be used to reach them.
            var pages = tabContainer.TabPages.Cast<TabPage>().ToList();
            tabContainer.TabPages.Clear();
            // The cleared pages are disposed with the browsers they hold.
            pages.ForEach(page => page.Dispose());
            AttachToSingleBrowserContainer(browser);
            menuFileCloseTab.Enabled = false;
        }

        /// <summary>
        /// The first title change of a window opened without a URL only sends the browser home.
        /// After that, the current browser's title and URL go to the window caption and location
        /// box, and in tab mode the sender's own tab gets the title even if it is not selected.
        /// </summary>
        private void CustomWebBrowser_TitleChange(object sender, TitleChangeEventArgs e)
        {
            if (firstAttempt && urlToOpen == null)
            {
                firstAttempt = false;
                GetCurrentBrowser().GoHome();
            }
            else
            {
                if (SenderIsCurrentBrowser(sender))
                {
                    if (e.title.Length > 0)
                        Text = e.title + " - " + Constants.APP_TITLE;
                    else
                        Text = Constants.APP_TITLE;
                    comboLocation.Text = GetCurrentBrowser().LocationUrl;
                }
                // In tab mode each browser's parent is its TabPage, so the cast finds the sender's
                // own tab.
                if (tabContainer.TabCount > 0)
                {
                    CustomWebBrowser browser = (CustomWebBrowser)sender;
                    TabPage page = (TabPage)browser.Parent;
                    page.Text = e.title;
                    page.ToolTipText = e.title;
                }
                // Enables the navigation buttons from the current browser, which may differ from
                // the sender.
                UpdateNavigationBar();
            }
        }

        /// <summary>
        /// Items[0] is statusLabel, the first item added to the status strip.
        /// </summary>
        private void CustomWebBrowser_StatusTextChange(object sender, StatusTextChangeEventArgs e)
        {
            if (SenderIsCurrentBrowser(sender))
                statusBar.Items[0].Text = e.text;
        }

        private void CustomWebBrowser_DownloadBegin(object sender)
        {
            if (SenderIsCurrentBrowser(sender))
                progress.Visible = true;
        }

        private void CustomWebBrowser_DownloadComplete(object sender)
        {
            if (SenderIsCurrentBrowser(sender))
            {
                progress.Value = 0;
                progress.Maximum = 0;
                progress.Visible = false;
            }
        }

        /// <summary>
        /// A progress of -1 or equal to the maximum empties the bar. A value strictly between zero
        /// and the maximum is shown, with Maximum set before Value so Value stays in range: 300 of
        /// 1000 gives Maximum 1000 and Value 300. Other values leave the bar as it is, and any
        /// error from the bar is ignored.
        /// </summary>
        private void CustomWebBrowser_ProgressChange(object sender, ProgressChangeEventArgs e)
        {
            if (SenderIsCurrentBrowser(sender))
            {
                try
                {
                    if (e.progress == -1 || e.progressmax == e.progress)
                    {
                        progress.Value = 0;
                        progress.Maximum = 0;
                    }
                    else if (e.progressmax > 0 && e.progress > 0 && e.progress < e.progressmax)
                    {
                        progress.Maximum = e.progressmax;
                        progress.Value = e.progress;
                    }
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Only the current browser's lock state reaches the security pane.
        /// </summary>
        private void CustomWebBrowser_SetSecureLockIcon(object sender, SetSecureLockIconEventArgs e)
        {
            if (SenderIsCurrentBrowser(sender))
            {
                try
                {
                    UpdateSecurityPane(e.securelockicon);
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Setting Cancel stops the browser from showing its own error message box for a failed
        /// navigation.
        /// </summary>
        private void CustomWebBrowser_NavigateError(object sender, NavigateErrorEventArgs e)
        {
            e.Cancel = true;    //cancel the showing of the errors in the messagebox. 
        }

        /// <summary>
        /// Only right-clicks on links get the custom menu: the browser's default menu is switched
        /// off and the link's href is kept for the menu items. Other context-menu types fall
        /// through and the browser's own menu is shown; a failed cast to the anchor element is
        /// ignored.
        /// </summary>
        private void CustomWebBrowser_WBContextMenu(object sender, ContextMenuEventArgs e)
        {
            try
            {
                switch (e.contextmenutype)
                {
                    case WB_CONTEXTMENU_TYPES.CONTEXT_MENU_ANCHOR:
                        e.displaydefault = false;
                        contextUrl = ((IHTMLAnchorElement)e.dispctxmenuobj).href;
                        menuBrowserContextA.Show(e.pt);
                        break;
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Opens the link only if a right-click stored one, then clears it so the URL is used once.
        /// </summary>
        private void menuOpenLinkNewWindow_Click(object sender, EventArgs e)
        {
            if (contextUrl != null)
                NewWindow(contextUrl);
            contextUrl = null;
        }

        private void menuOpenLinkNewTab_Click(object sender, EventArgs e)
        {
            if (contextUrl != null)
                NewTab(contextUrl);
            contextUrl = null;
        }

        private void menuBookmarkLink_Click(object sender, EventArgs e)
        {
            GetCurrentBrowser().AddToFavorites();
        }

        private void menuSaveTargetAs_Click(object sender, EventArgs e)
        {
            GetCurrentBrowser().SaveTargetAs();
        }

        private void menuCopyLinkAddress_Click(object sender, EventArgs e)
        {
            GetCurrentBrowser().CopyLinkAddress();
        }

        private void menuProperties_Click(object sender, EventArgs e)
        {
            GetCurrentBrowser().ContextProperties();
        }

        /// <summary>
        /// A left click counts only inside a 16 by 16 box near the tab's right edge, and closes
        /// that tab; other buttons match the whole tab and only record clickedTab for the context
        /// menu. For a tab rectangle at X 0, Y 0, width 250, height 20, the box becomes X 230 to
        /// 246 and Y 3 to 19.
        /// </summary>
        private void tabContainer_MouseClick(object sender, MouseEventArgs e)
        {
            Point mouseClick = e.Location;
            for (int i = 0; i < tabContainer.TabCount; i++)
            {
                Rectangle tabRect = tabContainer.GetTabRect(i);
                if (e.Button == MouseButtons.Left)
                {
                    // Offset moves the rectangle's corner by (Width - 20, 3) before it is shrunk
                    // to the box.
                    tabRect.Offset(tabRect.Width - 20, 3);
                    tabRect.Height = 16;
                    tabRect.Width = 16;
                }
                if (tabRect.Contains(mouseClick))
                {
                    clickedTab = i;
                    if (e.Button == MouseButtons.Left)
                        CloseTab(clickedTab);
                    break;
                }
            }
        }

        /// <summary>
        /// Updates the location box and security pane for the newly selected browser; errors are
        /// ignored, for instance when no tab is selected while pages are being removed.
        /// </summary>
        private void tabContainer_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                comboLocation.Text = GetCurrentBrowser().LocationUrl;
                UpdateSecurityPane(GetCurrentBrowser().SecureLockIcon);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Enter in the location box navigates to the typed address.
        /// </summary>
        private void comboLocation_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                GoToLocation();
        }

        private void comboSearch_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                Search();
        }

        /// <summary>
        /// SynchronizingObject makes these events arrive on the UI thread; each only sets the
        /// reload flag.
        /// </summary>
        private void fswFavorites_Created(object sender, FileSystemEventArgs e)
        {
            favNeedReload = true;
        }

        private void fswFavorites_Deleted(object sender, FileSystemEventArgs e)
        {
            favNeedReload = true;
        }

        private void fswFavorites_Renamed(object sender, RenamedEventArgs e)
        {
            favNeedReload = true;
        }

        private void fswFavorites_Changed(object sender, FileSystemEventArgs e)
        {
            favNeedReload = true;
        }

        #endregion

        #region Other Methods

        /// <summary>
        /// Shows the wait cursor while the menu is filled and puts the default cursor back whether
        /// the load succeeds or fails.
        /// </summary>
        private void LoadFavoritesMenuItems()
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Get the list of favorites
                var di = new DirectoryInfo(fswFavorites.Path);
                // Load the Entries
                LoadFavoritesMenuItems(di, null);
                this.Cursor = Cursors.Default;
            }
            catch (Exception)
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Adds each subfolder as a submenu with the folder icon and fills it recursively, then
        /// adds each .url file as a link item with the browser icon and its resolved URL in Tag.
        /// When parentMenu is null the items go into the Favorites menu itself. Each level catches
        /// its own errors, so a failing subfolder loses only its own entries and the parent goes
        /// on.
        /// </summary>
        private void LoadFavoritesMenuItems(DirectoryInfo di, MenuItem parentMenu)
        {
            try
            {
                string name = string.Empty;
                string url = string.Empty;
                //Get the list of directories to be added in the Favorites menu
                DirectoryInfo[] dis = di.GetDirectories();
                foreach (DirectoryInfo d in dis)
                {
                    MenuItem menuItem = new MenuItem(d.Name);
                    menuExtender.SetImage(menuItem, imageList.Images[3]);
                    if (parentMenu != null)
                        parentMenu.MenuItems.Add(menuItem);
                    else
                        menuFavorites.MenuItems.Add(menuItem);
                    LoadFavoritesMenuItems(d, menuItem);
                }
                //Get the list of .URL files tobe added in the Favorites menu
                var fis = di.GetFiles("*.url");
                foreach (var fileInfo in fis)
                {
                    name = Path.GetFileNameWithoutExtension(fileInfo.Name);
                    // Resolves the shortcut through the current browser, so at least one browser
                    // must exist before the menu is loaded.
                    url = GetCurrentBrowser().ResolveInternetShortCut(fileInfo.FullName);
                    var menuItem = new MenuItem(name);
                    menuExtender.SetImage(menuItem, imageList.Images[4]);
                    menuItem.Tag = url;
                    menuItem.Click += menuFavoritesUrl_Click;
                    if (parentMenu != null)
                        parentMenu.MenuItems.Add(menuItem);
                    else
                        menuFavorites.MenuItems.Add(menuItem);
                }
             }
            catch (Exception) { }
        }

        /// <summary>
        /// Adds the three fixed entries that lead the Favorites menu; UpdateFavoritesMenu counts on
        /// there being exactly three.
        /// </summary>
        private void InitializeFavoritesMenu()
        {
            //Create a Menu for adding the selected item to favorites
            var menuItem = new MenuItem("A&dd To Favorites...");
            menuItem.Shortcut = Shortcut.CtrlD;
            menuItem.Click += menuFavoritesAdd_Click;
            menuFavorites.MenuItems.Add(menuItem);
            //Create a MenuItem for organizing favorites
            menuItem = new MenuItem("&Organize Favorites...");
            menuItem.Click += menuFavoritesOrganize_Click;
            menuFavorites.MenuItems.Add(menuItem);
            // Terminator
            menuItem = new MenuItem("-");
            menuFavorites.MenuItems.Add(menuItem);
        }

       

        /// <summary>
        /// The flag is cleared before rebuilding, so a folder change during the rebuild triggers
        /// another rebuild the next time the menu opens.
        /// </summary>
        private void UpdateFavoritesMenu()
        {
            if (favNeedReload)
            {
                favNeedReload = false;
                try
                {
                    // With only the three fixed items present there are no loaded entries to
                    // clear; otherwise the menu is emptied and the fixed items are added again
                    // before reloading.
                    if (menuFavorites.MenuItems.Count > 3)
                    {
                        menuFavorites.MenuItems.Clear();
                        InitializeFavoritesMenu();
                    }
                    LoadFavoritesMenuItems();
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Builds a version from the OS major, minor and MajorRevision values and compares it with
        /// 5.1.2; any major version above 5 passes, whatever the other parts are.
        /// </summary>
        private void EnableTabBrowsing()
        {
            var version = System.Environment.OSVersion.Version;
            if (new Version(version.Major, version.Minor, version.MajorRevision) >= new Version(5, 1, 2))
            {
                CoInternetSetFeatureEnabled(INTERNETFEATURELIST.FEATURE_TABBED_BROWSING, (int)Consts.SET_FEATURE_ON_PROCESS, true);
            }
        }

        /// <summary>
        /// CreateNewTab adds and selects a page first. If that makes exactly one tab, the window
        /// was in single mode: the existing browser moves into that page and a second page is made
        /// for the new browser, so going from single mode gives two tabs. In tab mode one page is
        /// simply added.
        /// </summary>
        public void NewTab(string url)
        {
            var tabPage = CreateNewTab(Constants.UNTITLED);
            //Check if any pages are being viewed currently
            if (tabContainer.TabCount == 1)
            {
                //There should be one more page in the tab, so remove the single browser container
                var browser = DetachFromSingleBrowserContainer();
                //Attach the removed browser to the new page
                AttachToTabPage(tabPage, browser);
                //Create another new tab page for the new browser
                tabPage = CreateNewTab(Constants.UNTITLED);
            }
            //Create a new browser control
            CustomWebBrowser newBrowser = CreateNewBrowser(url);
            // The new browser goes into the last page made, which CreateNewTab has already
            // selected.
            AttachToTabPage(tabPage, newBrowser);
        }

        /// <summary>
        /// Each window is an independent form with its own browsers, and its own state is written
        /// when it closes.
        /// </summary>
        private void NewWindow(string url)
        {
            new BrowserForm(url).Show();
        }

        /// <summary>
        /// Shows the options dialog that the current browser provides.
        /// </summary>
        private void InternetOption()
        {
            GetCurrentBrowser().IEOptions();
        }

        /// <summary>
        /// A page still loading is stopped first, and then the browser goes back.
        /// </summary>
        private void GoBack()
        {
            var browser = GetCurrentBrowser();
            if (browser.ReadyState != tagREADYSTATE.READYSTATE_COMPLETE)
                browser.Stop();
            browser.GoBack();
        }

        private void GoForward()
        {
            var browser = GetCurrentBrowser();
            if (browser.ReadyState != tagREADYSTATE.READYSTATE_COMPLETE)
                browser.Stop();
            browser.GoForward();
        }

        private void GoHome()
        {
            var browser = GetCurrentBrowser();
            if (browser.ReadyState != tagREADYSTATE.READYSTATE_COMPLETE)
                browser.Stop();
            browser.GoHome();
        }

        private void GoToLocation()
        {
            var location = comboLocation.Text;
            if (!location.StartsWith("http"))
                location = "http://" + location;
            GetCurrentBrowser().Navigate(location);
        }

        /// <summary>
        /// Stops only while the page is still loading.
        /// </summary>
        private void Stop()
        {
            var browser = GetCurrentBrowser();
            if (browser.ReadyState != tagREADYSTATE.READYSTATE_COMPLETE)
                browser.Stop();
        }

        /// <summary>
        /// RefreshPage takes -1 to mean the single container's browser.
        /// </summary>
        private void Reload()
        {
            if (tabContainer.TabCount > 0)
                RefreshPage(tabContainer.SelectedIndex);
            else
                RefreshPage(-1);
        }

        /// <summary>
        /// The query is percent-escaped and spaces are turned into plus signs, then put in place of
        /// every ${q}: "red apple" becomes "red+apple".
        /// </summary>
        private void Search()
        {
            var query = Uri.EscapeDataString(comboSearch.Text).Replace("%20", "+");
            GetCurrentBrowser().Navigate(searchURL.Replace("${q}", query));
        }

        private void OpenMessenger()
        {
            MainApp.Instance.ShowMainForm();
        }

        /// <summary>
        /// Each click opens a new profile editor window.
        /// </summary>
        private void OpenProfileEditor()
        {
            var profileEditor = new ProfileEditor();
            profileEditor.Show();
        }

        /// <summary>
        /// Both hosts are sized together, so whichever is shown next already fits. A width change
        /// gives both the client width; a height change places both under the rebar and fills down
        /// to the status bar. For a client height of 450, a rebar of 75 and a status bar of 22, the
        /// height is 450 - 75 - 22 = 353.
        /// </summary>
        private void HandleResize()
        {
            //Handle Horizontal Resizing
            if (currentWidth != Width)
            {
                currentWidth = Width;
                tabContainer.Width = singleBrowserContainer.Width = ClientSize.Width;
                comboLocation.Refresh();
                comboSearch.Refresh();
            }
            //Handle Vertical Resizing
            if (currentHeight != Height)
            {
                currentHeight = Height;
                var statBarHeight = 0;
                if (statusBar.Visible)
                    statBarHeight = statusBar.Height;
                tabContainer.Top = singleBrowserContainer.Top = rebarContainer.Height;
                tabContainer.Height = singleBrowserContainer.Height = ClientSize.Height - rebarContainer.Height - statBarHeight;
            }
        }

        /// <summary>
        /// Hooks every browser event to this form's handlers, which then check whether the sender
        /// is the current browser. A null URL leaves LocationUrl unset; TitleChange then decides
        /// whether to go home.
        /// </summary>
        private CustomWebBrowser CreateNewBrowser(string url)
        {
            var browser = new CustomWebBrowser();
            browser.Dock = DockStyle.Fill;
            browser.Location = new Point(0, 0);
            browser.TitleChange += CustomWebBrowser_TitleChange;
            browser.StatusTextChange += CustomWebBrowser_StatusTextChange;
            browser.DownloadBegin += CustomWebBrowser_DownloadBegin;
            browser.DownloadComplete += CustomWebBrowser_DownloadComplete;
            browser.ProgressChange += CustomWebBrowser_ProgressChange;
            browser.SetSecureLockIcon += CustomWebBrowser_SetSecureLockIcon;
            browser.NavigateError += CustomWebBrowser_NavigateError;
            browser.WBContextMenu += CustomWebBrowser_WBContextMenu;
            if (url != null)
                browser.LocationUrl = url;
            return browser;
        }

        /// <summary>
        /// The new page is selected as soon as it is added, and Close Tab is enabled since tabs now
        /// exist.
        /// </summary>
        private TabPage CreateNewTab(string text)
        {
            var tabPage = new TabPage(text);
            tabPage.ToolTipText = text;
            tabContainer.TabPages.Add(tabPage);
            tabContainer.SelectTab(tabContainer.TabCount - 1);
            if (!menuFileCloseTab.Enabled)
                menuFileCloseTab.Enabled = true;
            return tabPage;
        }

        //Opens a new web browser container for showing the browser controls
        private void AttachToSingleBrowserContainer(CustomWebBrowser browser)
        {
            // GetCurrentBrowser reads Controls[0] here, so the container must be empty before a
            // browser is added.
            singleBrowserContainer.Visible = true;
            singleBrowserContainer.Controls.Add(browser);
        }

        //Closes the single container showing all the browser controls
        private CustomWebBrowser DetachFromSingleBrowserContainer()
        {
            // Called only when going into tab mode, so the tab control is shown as the single
            // container is hidden.
            var browser = (CustomWebBrowser)singleBrowserContainer.Controls[0];
            singleBrowserContainer.Controls.RemoveAt(0);
            singleBrowserContainer.Visible = false;
            tabContainer.Visible = true;
            return browser;
        }

        //Removes control from a Tab
        private CustomWebBrowser DetachFromTabControl(int index)
        {
            // The browser is removed from its page before the page is disposed so the browser
            // survives; the tab control is hidden because the caller puts the browser back in
            // single mode.
            TabPage page = tabContainer.TabPages[index];
            CustomWebBrowser browser = (CustomWebBrowser)page.Controls[0];
            page.Controls.RemoveAt(0);
            tabContainer.TabPages.RemoveAt(index);
            page.Dispose();
            tabContainer.Visible = false;
            return browser;
        }

        //Checks if the currently clicked control is the currently browser
        private bool SenderIsCurrentBrowser(object sender)
        {
            // Compares the event's sender with the browser now shown, so events from tabs in the
            // background are ignored by the callers.
            CustomWebBrowser browser = (CustomWebBrowser)sender;
            return browser.Equals(GetCurrentBrowser());
        }

        //Adds the browser to the selected tab page
        private void AttachToTabPage(TabPage tabPage, CustomWebBrowser browser)
        {
            // Takes the tab's caption and tooltip from the browser's title at the moment it is
            // attached.
            tabPage.Controls.Add(browser);
            tabPage.Text = tabPage.ToolTipText = browser.GetTitle(true);
        }

        /// <summary>
        /// Gets the currently selected browser
        /// </summary>
        /// <returns>Browser Control</returns>
        private CustomWebBrowser GetCurrentBrowser()
        {
            // A visible single container means single mode; otherwise the selected tab's first
            // control is the browser.
            if (singleBrowserContainer.Visible)
                return (CustomWebBrowser)singleBrowserContainer.Controls[0];
            return (CustomWebBrowser)tabContainer.SelectedTab.Controls[0];
        }

        /// <summary>
        /// Closes the tab on the selected index
        /// </summary>
        /// <param name="index">Selected index</param>
        private void CloseTab(int index)
        {
            var tabPage = tabContainer.TabPages[index];
            // The browser goes first: removing a page that still holds the focused browser makes the
            // tab control, which then gets the focus, read the removed page as its selected tab.
            tabPage.Controls[0].Dispose();
            tabContainer.TabPages.RemoveAt(index);
            tabPage.Dispose();
            // With one tab left, its browser goes back into the single container and Close Tab is
            // turned off.
            if (tabContainer.TabCount == 1)
            {
                var browser=DetachFromTabControl(0);
                AttachToSingleBrowserContainer(browser);
                menuFileCloseTab.Enabled = false;
            }

        }

        /// <summary>
        /// An index of -1 picks the single container's browser; any other index picks that tab's
        /// browser.
        /// </summary>
        private void RefreshPage(int index)
        {
            CustomWebBrowser browser = null;
            if (index != -1)
            {
                var tabPage = tabContainer.TabPages[index];
                browser = (CustomWebBrowser)tabPage.Controls[0];
            }
            else
            {
                browser = (CustomWebBrowser)singleBrowserContainer.Controls[0];
            }
            if (browser != null)
                browser.Refresh();
        }

        private void Print()
        {
            GetCurrentBrowser().Print();
        }

        private void PrintPreview()
        {
            GetCurrentBrowser().PrintPreview();
        }

        private void PageSetup()
        {
            GetCurrentBrowser().PageSetup();
        }

        private void SaveAs()
        {
            GetCurrentBrowser().SaveAs();
        }

        /// <summary>
        /// Looks the button up by its Name and sets both small and large images, since the band
        /// uses large images.
        /// </summary>
        private void UpdateSearchEngineButton(Image image)
        {
            RebarButton button = rebarNavigationBar.Buttons["Search Engines"];
            button.Image = image;
            button.LargeImage = image;
        }

        /// <summary>
        /// Stop is enabled while the page is still loading, and Refresh stays disabled on
        /// about:blank.
        /// </summary>
        private void UpdateNavigationBar()
        {
            CustomWebBrowser browser = GetCurrentBrowser();
            rebarNavigationBar.Buttons["Back"].Enabled = browser.CanGoBack;
            rebarNavigationBar.Buttons["Forward"].Enabled = browser.CanGoForward;
            rebarNavigationBar.Buttons["Stop"].Enabled = browser.ReadyState != tagREADYSTATE.READYSTATE_COMPLETE;
            rebarNavigationBar.Buttons["Refresh"].Enabled = !browser.LocationUrl.Equals("about:blank");
        }

        /// <summary>
        /// An unsecure page hides the pane; each known encryption level shows the lock image with
        /// its label. A value not listed here leaves the pane as it was.
        /// </summary>
        private void UpdateSecurityPane(SecureLockIconConstants slic)
        {
            if (slic == SecureLockIconConstants.secureLockIconUnsecure)
            {
                security.Visible = false;
            }
            else if (slic == SecureLockIconConstants.secureLockIcon128Bit)
            {
                security.Image = imageList.Images[5];
                security.Text = "128 Bit";
                security.Visible = true;
            }
            else if (slic == SecureLockIconConstants.secureLockIcon40Bit)
            {
                security.Image = imageList.Images[5];
                security.Text = "40 Bit";
                security.Visible = true;
            }
            else if (slic == SecureLockIconConstants.secureLockIcon56Bit)
            {
                security.Image = imageList.Images[5];
                security.Text = "56 Bit";
                security.Visible = true;
            }
            else if (slic == SecureLockIconConstants.secureLockIconFortezza)
            {
                security.Image = imageList.Images[5];
                security.Text = "Fortezza";
                security.Visible = true;
            }
            else if (slic == SecureLockIconConstants.secureLockIconMixed)
            {
                security.Image = imageList.Images[5];
                security.Text = "Mixed";
                security.Visible = true;
            }
            else if (slic == SecureLockIconConstants.secureLockIconUnknownBits)
            {
                security.Image = imageList.Images[5];
                security.Text = "UnknownBits";
                security.Visible = true;
            }
        }

        private void Exit()
        {
            Close();
        }

        /// <summary>
        /// Offline sets the disconnected state plus the force-disconnect flag; online sets the
        /// connected state and leaves the flags at zero. With a null handle WinINet applies the
        /// option globally, not to one session.
        /// </summary>
        private void SetOffline(bool offline)
        {
            // Declare an Internet Connection Info structure
            InternetConnectionInfo ici;

            // Clear the structure
            ici = new InternetConnectionInfo();

            // Set the structure to reflect online or offline
            if (offline)
            {
                ici.dwConnectedState = INTERNET_STATE_DISCONNECTED;
                ici.dwFlags = ISO_FORCE_DISCONNECTED;
            }
            else ici.dwConnectedState = INTERNET_STATE_CONNECTED;

            // InternetSetOption API to change the global Internet settings
            InternetSetOption(0, INTERNET_OPTION_CONNECTED_STATE, ref ici, Marshal.SizeOf(ici));
        }

        /// <summary>
        /// Queries into a 4-byte int; the call's return value is not checked, so a failed query
        /// leaves 0 and reports online.
        /// </summary>
        private bool IsOffline()
        {
            int lpBuffer = 0;
            int lpSize = 4;
            InternetQueryOption(0, INTERNET_OPTION_CONNECTED_STATE, ref lpBuffer, ref lpSize);
            return (lpBuffer & INTERNET_STATE_DISCONNECTED) > 0;
        }

        /// <summary>
        /// Values 1 to 5 set a text size; any other value changes nothing, and the menu checks are
        /// synced to the browser either way.
        /// </summary>
        private void SetTextSize(int size)
        {
            switch (size)
            {
                case 1:
                    GetCurrentBrowser().TextSize = TextSizeWB.Smallest;
                    break;
                case 2:
                    GetCurrentBrowser().TextSize = TextSizeWB.Smaller;
                    break;
                case 3:
                    GetCurrentBrowser().TextSize = TextSizeWB.Medium;
                    break;
                case 4:
                    GetCurrentBrowser().TextSize = TextSizeWB.Larger;
                    break;
                case 5:
                    GetCurrentBrowser().TextSize = TextSizeWB.Largest;
                    break;
            }
            UpdateSizeMenu();
        }

        /// <summary>
        /// Radio-checks the item that matches the current browser's text size and unchecks the
        /// rest.
        /// </summary>
        private void UpdateSizeMenu()
        {
            TextSizeWB size = GetCurrentBrowser().TextSize;
            menuViewSizeLargest.Checked = (size == TextSizeWB.Largest);
            menuViewSizeLarge.Checked = (size == TextSizeWB.Larger);
            menuViewSizeMedium.Checked = (size == TextSizeWB.Medium);
            menuViewSizeSmall.Checked = (size == TextSizeWB.Smaller);
            menuViewSizeSmallest.Checked = (size == TextSizeWB.Smallest);
        }

        /// <summary>
        /// Writes the rebar layout beside the executable; errors are ignored, and the writer is
        /// closed in finally so the file is not left open.
        /// </summary>
        private void SaveRebarState()
        {
            XmlWriter writer = null;
            try
            {
                writer = XmlWriter.Create(Application.StartupPath + Path.DirectorySeparatorChar + REBAR_STATE_FILE);
                RebarState state = rebarContainer.SaveState();
                state.WriteTo(writer);
            }
            catch (Exception) { }
            finally
            {
                if (writer != null)
                    try
                    {
                        writer.Close();
                    }
                    catch (Exception) { }
            }
        }

        /// <summary>
        /// Records position, size, window state and rebar theme and serializes them to XML beside
        /// the executable; a failure is only printed to the console.
        /// </summary>
        private void SaveBrivoNiaState()
        {
            var state = new BrowserState();
            state.Location = Location;
            state.Size = Size;
            state.WindowState = WindowState;
            state.SetRebarTheme(rebarContainer.Theme);
            XmlWriter writer = null;
            try
            {
                writer = XmlWriter.Create(Application.StartupPath + Path.DirectorySeparatorChar + BROWSER_STATE_FILE);
                var serializer = new XmlSerializer(typeof(BrowserState));
                serializer.Serialize(writer, state);
            }
            catch (Exception ex){
                System.Console.Out.WriteLine(ex.StackTrace);
            }
            finally
            {
                if (writer != null)
                    try
                    {
                        writer.Close();
                    }
                    catch (Exception) { }
            }
        }

        /// <summary>
        /// A missing or unreadable file throws inside the try, and the designer layout stays in
        /// place.
        /// </summary>
        private void LoadRebarState()
        {
            try
            {
                RebarState state = RebarState.FromFile(Application.StartupPath + Path.DirectorySeparatorChar + REBAR_STATE_FILE);
                rebarContainer.LoadState(state);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// The saved state is applied only when the file exists and deserializes; otherwise the
        /// designer's size, position and theme stay. Location and Size are set before WindowState
        /// so a restored maximized window keeps its normal bounds.
        /// </summary>
        private void LoadBrivoNiaState()
        {
            var browserStateFile = Application.StartupPath + Path.DirectorySeparatorChar + BROWSER_STATE_FILE;
            BrowserState browserState = null;
            if (File.Exists(browserStateFile))
            {
                StreamReader reader = null;
                try
                {
                    reader = new StreamReader(browserStateFile);
                    var serializer = new XmlSerializer(typeof(BrowserState));
                    browserState = (BrowserState)serializer.Deserialize(reader);
                }
                catch (Exception) {
                    browserState = null;
                }
                finally
                {
                    if (reader != null)
                    {
                        try
                        {
                            reader.Close();
                        }
                        catch (Exception) { }
                    }
                }
            }
            if (browserState != null)
            {
                Location = browserState.Location;
                Size = browserState.Size;
                WindowState = browserState.WindowState;
                rebarContainer.Theme = browserState.GetRebarTheme();
            }
        }
        #endregion

        #region Enums
        /// <summary>
        /// Sequential layout gives the two ints in declared order, and Marshal.SizeOf passes its
        /// 8-byte size to InternetSetOption.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        struct InternetConnectionInfo
        {

            public int dwConnectedState;
            public int dwFlags;
        }


        #endregion
    }
}

using System.Xml.Serialization;
using System.Drawing;
using System.Windows.Forms;
using Skybound.Rebar.Rendering;

namespace BrivoNia.Util.Persistance
{
	/// <summary>
	/// A class containing properties for the state of the browser, to enable state persistance.
	/// </summary>
	public class BrowserState {
		/// <summary>
		/// Only public read/write properties reach XmlSerializer, so each field needs both
		/// accessors to survive a save and load.
		/// </summary>
		private Point location;
		private Size size;
		private FormWindowState windowState;
		private string rebarTheme;

		/// <summary>
		/// Gets/sets the location whereby the browser control resides inside the BrowserControl. 
		/// This value is transient - the client of the BrowserControl can use this to persist the location state on his side, and so on.
		/// </summary>
		public Point Location 
		{
			get {
				return location;
			}
			set {
				location = value;
			}
		}

		/// <summary>
		/// Gets/sets the size of the embedded control inside the BrowserControl.
		/// This value is transient - the client of the BrowserControl can use this to persist the size state on his side, and so on.
		/// </summary>
		public Size Size {
			get {
				return size;
			}
			set {
				size = value;
			}
		}
		
		/// <summary>
		/// Gets/sets the maximization state of the embedded control inside the BrowserControl.
		/// This value is transient - the client of the BrowserControl can use this to persist the window state on his side, and so on.
		/// </summary>
		public FormWindowState WindowState 
		{
			get 
			{
				return windowState;
			}
			set 
			{
				windowState = value;
			}
		}
					
		/// <summary>
		/// Gets/sets which rebar theme should be used for the UtilBrowser.
		/// To set the Rebar Theme, it's a bit tricky, because I wan't to serialize with XmlSerializer,
		/// and the RebarTheme class contains an abstract factory for the themes used, so it's impossible to 
		/// do automatic serialization. Instead, I've tracked down the classes implementing the factory,
		/// and changed the flow of things, so that a string describing the theme will be stored, and from that a
		/// specific theme can be created.
		/// </summary>
		public string RebarTheme 
		{
			get 
			{
				return rebarTheme;
			}
			set 
			{
				rebarTheme = value;
			}
		}

		/// <summary>
		/// Sets the theme to use as the rebar theme.
		/// </summary>
		/// <param name="theme">A reference to the rebar theme to use.</param>
		public void SetRebarTheme( RebarTheme theme ) {
			// Themes are matched by reference against the library's static instances. A theme not
			// listed here, or null, leaves the stored string unchanged.
			if( theme == OfficeTheme.AutoSelect )
				this.rebarTheme = "OfficeTheme.AutoSelect";
			else if( theme == OfficeTheme.Blue )
				this.rebarTheme = "OfficeTheme.Blue";
			else if( theme == OfficeTheme.Green )
				this.rebarTheme = "OfficeTheme.Green";
			else if( theme == OfficeTheme.Silver )
				this.rebarTheme = "OfficeTheme.Silver";
			else if( theme == OfficeTheme.Control )
				this.rebarTheme = "OfficeTheme.Control";

			else if( theme == MoneyTheme.Blue )
				this.rebarTheme = "MoneyTheme.Blue";
			else if( theme == MoneyTheme.Cyan )
				this.rebarTheme = "MoneyTheme.Cyan";
			else if( theme == MoneyTheme.Gold )
				this.rebarTheme = "MoneyTheme.Gold";
			else if( theme == MoneyTheme.Green )
				this.rebarTheme = "MoneyTheme.Green";
			else if( theme == MoneyTheme.Lavendar )
				this.rebarTheme = "MoneyTheme.Lavendar";
			else if( theme == MoneyTheme.Rose )
				this.rebarTheme = "MoneyTheme.Rose";
		}

		/// <summary>
		/// Returns the theme used by the UtilBrowser.
		/// </summary>
		/// <returns>The rebar theme to use as a rebartheme instance. Via this, you can figure out which of the M$ office rebar themes that is used.</returns>
		public RebarTheme GetRebarTheme()
		{
			// The strings must match those written by SetRebarTheme exactly. Anything else falls
			// back to AutoSelect, including null and "OfficeTheme.AutoSelect" itself, so renaming
			// one string makes saved states restore as AutoSelect.
			if( rebarTheme == "OfficeTheme.Blue" )
				return OfficeTheme.Blue;
			else if( rebarTheme == "OfficeTheme.Green" )
				return OfficeTheme.Green;
			else if( rebarTheme == "OfficeTheme.Silver" )
				return OfficeTheme.Silver;
			else if( rebarTheme == "OfficeTheme.Control" )
				return OfficeTheme.Control;

			else if( rebarTheme == "MoneyTheme.Blue" )
				return MoneyTheme.Blue;
			else if( rebarTheme == "MoneyTheme.Cyan" )
				return MoneyTheme.Cyan;
			else if( rebarTheme == "MoneyTheme.Gold" )
				return MoneyTheme.Gold;
			else if( rebarTheme == "MoneyTheme.Green" )
				return MoneyTheme.Green;
			else if( rebarTheme == "MoneyTheme.Lavendar" )
				return MoneyTheme.Lavendar;
			else if( rebarTheme == "MoneyTheme.Rose" )
				return MoneyTheme.Rose;
			else 
				return OfficeTheme.AutoSelect;
		}
	}
}

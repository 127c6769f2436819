namespace BrivoNia.Util.Interfaces.Html
{
	/// <summary>A link element of the page, as the browser engine hands it over.</summary>
	public interface IHTMLAnchorElement
	{
		string href { get; }
	}

	public interface IHTMLEventObj { }
}

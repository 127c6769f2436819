using System.Collections;

namespace BrivoNia.Forms
{
	/// <summary>
	///  ƥ𥯹Ȥմ
	/// </summary>
	internal class TabBrowsingHistory
	{
		/// <summary> ߤɽƤ URL </summary>
		private UrlInfo currentUrlInfo;

		/// <summary> ɽä URL Ǽ </summary>
		private Stack prevUrlInfoStack;

		/// <summary> ɽä URL Ǽ </summary>
		private Stack nextUrlInfoStack;

		/// <summary>
		///  ̿
		/// </summary>
		public TabBrowsingHistory()
		{
			prevUrlInfoStack = new Stack();
			nextUrlInfoStack = new Stack();
		}

		/// <summary>
		///  ߤŶ륿֤ URL Ф롣
		/// </summary>
		public UrlInfo CurrentUrlInfo
		{
			get	{ return currentUrlInfo; }
		}

		/// <summary> ߤŶ륿֤ URL ʤ뤫 </summary>
		public bool CanGoBack { get { return prevUrlInfoStack.Count > 0; } }

		/// <summary>  URL ʤ뤫 </summary>
		public bool CanGoForward { get { return nextUrlInfoStack.Count > 0; } }

		/// <summary> ƤܤǤڡ </summary>
		/// <param name="depth"> ɽƤ URL ƤܤǤ뤫 (1 </param>
		public void GoBack(int depth)
		{
			// Depth of zero or less changes nothing; each pass moves one page.
			for( ; depth > 0; depth-- )
			{
				// A null current page is not pushed, so stepping from an empty start saves
				// nothing.
				if( currentUrlInfo != null )
				{
					nextUrlInfoStack.Push( currentUrlInfo );
				}
				// Pop throws when the stack is empty, so depth must not exceed the back count.
				currentUrlInfo = (UrlInfo)prevUrlInfoStack.Pop();
			}
		}

		/// <summary> ƤܤǤڡ </summary>
		/// <param name="depth"> ɽƤ URL ƤܤǤ뤫 (1 </param>
		public void GoForward(int depth)
		{
			for( ; depth > 0; depth-- )
			{
				if( currentUrlInfo != null )
				{
					prevUrlInfoStack.Push( currentUrlInfo );
				}
				// Pop throws when empty, so depth must not exceed the forward count.
				currentUrlInfo = (UrlInfo)nextUrlInfoStack.Pop();
			}
		}
	}
}

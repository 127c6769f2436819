/*
 * Declares an event argument type that carries no data beyond its type.
 */
using System;

namespace BrivoNia.Browser
{
	public class HtmlParsingDoneEventArg : EventArgs { }
}

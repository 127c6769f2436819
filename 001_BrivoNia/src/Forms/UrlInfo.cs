/*
 * Declares an empty internal class with no members or behavior.
 */
namespace BrivoNia.Forms
{
	internal class UrlInfo { }
}

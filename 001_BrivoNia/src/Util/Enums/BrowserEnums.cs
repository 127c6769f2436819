/*
 * Each enum names only a few values. An engine number cast to one of them without a matching name
 * keeps its number, as the Zoom cast in TextSize can produce.
 */
namespace BrivoNia.Util.Enums
{
	// The browser engine's constants, with the Windows SDK's values.
	public enum tagREADYSTATE
	{
		READYSTATE_LOADING = 1,
		READYSTATE_COMPLETE = 4
	}

	public enum SecureLockIconConstants
	{
		secureLockIconUnsecure = 0,
		secureLockIconMixed = 1,
		secureLockIconUnknownBits = 2,
		secureLockIcon40Bit = 3,
		secureLockIcon56Bit = 4,
		secureLockIconFortezza = 5,
		secureLockIcon128Bit = 6
	}

	public enum WB_CONTEXTMENU_TYPES
	{
		CONTEXT_MENU_DEFAULT = 0,
		CONTEXT_MENU_ANCHOR = 5
	}

	public enum TextSizeWB
	{
		Smallest = 0,
		Smaller = 1,
		Medium = 2,
		Larger = 3,
		Largest = 4
	}

	public enum INTERNETFEATURELIST
	{
		FEATURE_TABBED_BROWSING = 19
	}

	public enum Consts
	{
		SET_FEATURE_ON_PROCESS = 0x00000002
	}

	/// <summary>
	/// These two have no members; a variable of either type still holds 0 by default.
	/// </summary>
	public enum HTMLEventType { }

	public enum HTMLEventDispIds { }
}

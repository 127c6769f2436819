using System.Runtime.InteropServices;

namespace BrivoNia.Util.Structures
{
	// Wrapper for the RECT structure used by MSHTML API 
	
	[ComVisibleAttribute(true)]
	public struct tagRECT
	{
		/// <summary>
		/// Field order is the marshalled layout and must stay Left, Top, Right, Bottom. Width is
		/// Right minus Left, so 10 and 110 give 100.
		/// </summary>
		[MarshalAs(UnmanagedType.I4)]
		public int Left;       // x position of upper-left corner  
		[MarshalAs(UnmanagedType.I4)]
		public int Top;        // y position of upper-left corner  
		[MarshalAs(UnmanagedType.I4)]
		public int Right;      // x position of lower-right corner  
		[MarshalAs(UnmanagedType.I4)]
		public int Bottom;     // y position of lower-right corner  
		
		public tagRECT(int left_, int top_, int right_, int bottom_)
		{
			Left = left_;
			Top = top_;
			Right = right_;
			Bottom = bottom_;
		}
	}
	

}

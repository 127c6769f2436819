using System;
using System.Windows.Forms;

namespace WebStart {
	/// <summary>
	/// A helper class with helpful helper methods.
	/// </summary>
	public class Helper {
		/// <summary>
		/// Posts the call to the control's UI thread without waiting; if the control's handle is
		/// not created yet, the call is dropped silently.
		/// </summary>
		public static void InvokeInControlsThread(Control control, Delegate method, params object[] args)
		{
			if ( control.Created )
			{
				control.BeginInvoke(method, args);
			}
		}		
	}
}

/*
 * Writes diagnostic entries to a file beside the executable, named after it with a .log extension
 * and opened for appending once by the static constructor. Every overload forwards to the
 * three-argument log and passes null for the arguments it lacks.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;

namespace WebStart {
	public class Logger {
		static Logger() {
			string filePath = Path.ChangeExtension(Application.ExecutablePath, "log");
			TextWriter writer = File.AppendText(filePath);
			
			Trace.IndentSize = 3;
			Trace.Listeners.Add(new TextWriterTraceListener(writer));
		}
		
		public static void log(object initiator, string message, Exception e)
		{
			// With both null, no header line is written; log(config, "timeout") writes "Config:
			// timeout".
			if ( initiator != null || message != null ) {
				string text = "";

 				if ( initiator != null ) {
					text += initiator.GetType().Name + ": ";
				}

				if ( message != null ) {
					text += message;
				}
			
				Trace.WriteLine(text);
			}
			
			if ( e != null ) {
				Trace.Indent();
				
				// Only this line is indented, by the three spaces set in the static constructor.
				Trace.WriteLine(e.GetType().Name + ": " + e.Message);				
				Trace.Unindent();
				Trace.WriteLine(e.StackTrace);
			}
			
			Trace.WriteLine("");
			
			Trace.Flush();
		}

		public static void log(object initiator, Exception e)
		{
			log(initiator, null, e);
		}

		public static void log(object initiator, string message)
		{
			log(initiator, message, null);
		}

		public static void log(string message, Exception e)
		{
			log(null, message, e);
		}

		public static void log(Exception e)
		{
			log(null, null, e);
		}
	}
}

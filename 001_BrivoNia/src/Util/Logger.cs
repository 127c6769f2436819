using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using BrivoNia.Core;

namespace BrivoNia.Util
{
	/// <summary>
	/// This class provides basic log file functionality.
	/// </summary>
	public class Logger
	{
		/// <summary>
		/// Constant for log level INFO.
		/// </summary>
		public static readonly int INFO = 0;
	
		/// <summary>
		/// Constant for log level WARN.
		/// </summary>
		public static readonly int WARN = 1;
	
		/// <summary>
		/// Constant for log level ERROR.
		/// </summary>
		public static readonly int ERROR = 2;

		/// <summary>
		/// Appends to a file named after the executable, so "App.exe" logs to "App.log", kept
		/// across runs. Trace listeners are process-wide, so all other Trace output lands in this
		/// file too.
		/// </summary>
		static Logger()
		{
			string fileName = Path.ChangeExtension(Application.ExecutablePath, "log");

			TextWriter logFile = File.AppendText(fileName);
			Trace.IndentSize = 3;
			Trace.Listeners.Add(new TextWriterTraceListener(logFile));
		} 
		
		/// <summary>
		/// Logs an object with an error message and an
		/// additional exception.
		///
		/// If the <code>initiator</code> is not null, the Type will
		/// be prepended in the log message.
		/// </summary>
		/// <param name="initiator">Object that involved
		/// in logging. Can be <code>null</code> if no "Type descriptor"
		/// should be prepended before the message.</param>
		/// <param name="message">Additional message that
		/// will be logged. Can be <code>null</code> of no message
		/// should be passed to the log file.</param>
		/// <param name="e">Exception to pass to the log file.
		/// Can be <code>null</code> if no exception should
		/// be passed to the log file.</param>
		public static void Log(object initiator, string message, Exception e)
		{
			// A header line is written only when there is an initiator or a message. A call with
			// only an exception writes just the exception block.
			if(initiator != null || message != null) 
			{
				string tempMessage = DateTime.Now.ToString() + ": ";
				if(initiator != null)
				{
					tempMessage += initiator.GetType().Name + ": ";
				}
				if(message != null)
				{
					tempMessage += message;
				}
				Trace.WriteLine(tempMessage);
			}

			if(e != null)
			{
				// The exception type and message are indented by 3 spaces. The stack trace follows
				// at the outer level.
				Trace.Indent();
				Trace.WriteLine(e.GetType().Name + ": " + e.Message);
				Trace.Unindent();
				Trace.WriteLine(e.StackTrace);
			}
			// A blank line separates entries. Flushing puts each entry in the file at once.
			Trace.WriteLine("");
			Trace.Flush();
		}

		public static void Info(object initiator, string message, bool addToMessageLog)
		{
			// Info writes to the file only at level INFO (0), while Warn writes at INFO or WARN.
			// The message log gets the entry whatever the level.
			if(MainApp.Instance.LogLevel == INFO)
				Log(initiator, message);

			if(	addToMessageLog )
				MainApp.Instance.MessageLog.Add(DateTime.Now.ToString() + ": " + message);
		}

		public static void Warn(object initiator, string message)
		{
			if(MainApp.Instance.LogLevel <= WARN)
				Log(initiator, message);
		}

		/// <summary>
		/// Logs an info about an exception.
		/// 
		/// See Log(object, string, Exception).
		/// </summary>
		public static void Log(object initiator, Exception e) {
			Log(initiator, null, e);
		}

		/// <summary>
		/// Logs an info about a string.
		/// 
		/// See Log(object, string, Exception).
		/// </summary>
		public static void Log(object initiator, string message) {
			Log(initiator, message, null);
		}

		/// <summary>
		/// Logs an info about a string.
		/// 
		/// See Log(object, string, Exception).
		/// </summary>
		public static void Log(string message, Exception e) {
			Log(null, message, e);
		}

		/// <summary>
		/// Logs an info about an exception.
		/// 
		/// See Log(object, string, Exception).
		/// </summary>
		public static void Log(Exception e) {
			Log(null, null, e);
		}

		public static void SaveToFile(string fileName, string content)
		{
			// FileMode.Create overwrites any existing file of that name under AppPath.
			FileStream fileStream = new System.IO.FileStream(MainApp.Instance.AppPath + "\\" + fileName, System.IO.FileMode.Create);
			TextWriter w = new System.IO.StreamWriter(fileStream);
			try
			{
				w.Write(content);
			}
			finally
			{
				w.Close();
			}
		}
	}
}

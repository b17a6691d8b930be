// Missing from the first commit: the small helpers UnhandledExceptionHandler reports through, written from their
// calls there, each a wrapper of the plain .NET call it names.
using System;
using System.IO;
using System.Windows.Forms;

namespace CrashHandling
{
	internal static class ExceptionHelper
	{
		public static object GetExceptionObject(UnhandledExceptionEventArgs e) => e.ExceptionObject;
	}

	internal static class TerminationInfo
	{
		public static bool IsTerminating(UnhandledExceptionEventArgs e) => e.IsTerminating;
	}

	internal static class ExceptionFormatter
	{
		// The handler writes this one as the "Exception stack trace" line.
		public static string Format(UnhandledExceptionEventArgs e) => (e.ExceptionObject as Exception)?.StackTrace;

		public static string Format(object value) => value.ToString();
	}

	internal static class AppPaths
	{
		public static string GetBaseDirectory() => AppDomain.CurrentDomain.BaseDirectory;
	}

	internal static class PathHelper
	{
		public static string Combine(string path1, string path2) => Path.Combine(path1, path2);
	}

	internal static class FileOpener
	{
		public static StreamWriter OpenWriter(string path, bool append) => new StreamWriter(path, append);
	}

	internal static class LogWriter
	{
		public static void WriteLine(StreamWriter writer, string format, object arg) => writer.WriteLine(format, arg);
	}

	internal static class LogFlusher
	{
		public static void Flush(StreamWriter writer) => writer.Flush();
	}

	internal static class StreamCloser
	{
		public static void Close(StreamWriter writer) => writer.Close();
	}

	internal static class MessageDisplay
	{
		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => MessageBox.Show(text, caption, buttons, icon);
	}
}

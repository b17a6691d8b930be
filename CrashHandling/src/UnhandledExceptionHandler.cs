/*
 * Reacts to an unhandled exception in the application domain. When logToFile is set, it writes the
 * exception's stack trace, the exception object and the terminating flag to unhandle.log in the
 * base directory, then shows a generic warning. Otherwise it shows the formatted exception in an
 * error box.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CrashHandling
{
	[ComVisible(false)]
	internal class UnhandledExceptionHandler
	{
		/// <summary>
		/// When true, details go to the log file and the user sees only a generic notice.
		/// </summary>
		internal static bool logToFile;

		/// <summary>
		/// The handler as a program subscribes it to AppDomain.CurrentDomain.UnhandledException (CrashHandler.Install).
		/// </summary>
		internal static readonly UnhandledExceptionEventHandler Handler = OnUnhandledException;

		/// <summary>
		/// Диагностика неожиданных ошибок
		/// </summary>
		private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			try
			{
				// A non-Exception object makes this cast throw, which skips logging entirely and
				// lands in the outer catch.
				Exception exception = (Exception)ExceptionHelper.GetExceptionObject(e);
				if (UnhandledExceptionHandler.logToFile)
				{
					StreamWriter streamWriter = FileOpener.OpenWriter(PathHelper.Combine(AppPaths.GetBaseDirectory(), "unhandle.log"), true);
					try
					{
						LogWriter.WriteLine(streamWriter, "Exception stack trace: {0}", ExceptionFormatter.Format(e));
						// A null exception object is logged as the literal "<NULL>".
						LogWriter.WriteLine(streamWriter, "Exception object: {0}", (ExceptionHelper.GetExceptionObject(e) == null) ? "<NULL>" : ExceptionFormatter.Format(ExceptionHelper.GetExceptionObject(e)));
						LogWriter.WriteLine(streamWriter, "IsTerminating: {0}", TerminationInfo.IsTerminating(e));
						LogFlusher.Flush(streamWriter);
					}
					finally
					{
						// If a write throws, the writer still closes, and the warning below is
						// skipped because control moves to the outer catch.
						if (streamWriter != null)
						{
							StreamCloser.Close(streamWriter);
						}
					}
					MessageDisplay.Show("Уважаемый пользователь. Вывод этого окна сообщения означает, что в программе произошла критическая ошибка. Пожалуйста, свяжитесь с разработчиками программы и проинформируйте об этой ошибке.", "Критическая ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				else
				{
					MessageDisplay.Show(ExceptionFormatter.Format(exception), "Критическая ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			catch (Exception ex)
			{
				// Any failure inside the handler is shown in its own error box instead of escaping
				// the event handler.
				MessageDisplay.Show(ExceptionFormatter.Format(ex), "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}

// Missing from the first commit: the public entry a program's start calls to install the crash handler, which is
// internal with a private method.
using System;

namespace CrashHandling
{
	public static class CrashHandler
	{
		/// <summary>
		/// Subscribes UnhandledExceptionHandler to the unhandled exceptions of the program's application domain;
		/// with logToFile, it appends each to unhandle.log beside the program and shows a general message.
		/// </summary>
		public static void Install(bool logToFile = false)
		{
			UnhandledExceptionHandler.logToFile = logToFile;
			AppDomain.CurrentDomain.UnhandledException += UnhandledExceptionHandler.Handler;
		}
	}
}

/*
 * Runs the named process at once and returns its whole output, or builds it unstarted for the
 * caller to run.
 */
using VCLib.Common;

namespace DORVEZO.Processes
{
	public static class RemoteRegistrationEntryProcess
	{
		public const string Name = "RemoteRegistrationEntryProcess";
		
		public static ProcessOutput Run()
		{
			Process process = new Process(Name);
			return process.Run();
		}

		public static Process Create()
		{
			return new Process(Name);
		}
	}
}

/*
 * Runs the process named by Name with no parameter and no result.
 */
using VCLib.Common;
using VCLib.SDProcessing;

namespace DORVEZO.Processes
{
	public static class DORVEZOUpdateProcess
	{
		public const string Name = "DORVEZOUpdateProcess";
		
		public static void Run()
		{
			Process process = new Process(Name);
			process.Run();
		}		
	}
}

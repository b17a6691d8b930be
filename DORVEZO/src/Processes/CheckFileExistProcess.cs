using PriteTra.Common;
using VCLib.Common;

namespace DORVEZO.Processes
{
	public static class CheckFileExistProcess
	{
		public const string Name = "CheckFileExistProcess";
		public static bool Run( BaseObject bo )
		{
			// The reply, keyed by this process, tells whether the file's content is in the storage
			// folder.
			Process process = new Process( Name, bo );
			return (bool)process.Run()[process];
		}
	}
}

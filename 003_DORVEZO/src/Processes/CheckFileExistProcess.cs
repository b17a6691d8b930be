using PriteTra.Common;
using VCLib.Common;

namespace DORVEZO.Processes
{
	public static class CheckFileExistProcess
	{
		public const string Name = "CheckFileExistProcess";
		public static byte[] Run( BaseObject bo )
		{
			// The reply is read from the output keyed by this process and cast straight to a byte
			// array.
			Process process = new Process( Name, bo );
			return (byte[])process.Run()[process];
		}
	}
}

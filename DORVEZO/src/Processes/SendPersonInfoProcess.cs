using System;
using VCLib.Common;

namespace DORVEZO.Processes
{
	/// <summary>
	/// Builds an unstarted process whose parameter is the given array of ids.
	/// </summary>
	public static class SendPersonInfoProcess
	{
		public const string Name = "SendPersonInfoProcess";

		public static Process Create( Guid[] ids)
		{
			return new Process( Name, ids );
		}
	}
}

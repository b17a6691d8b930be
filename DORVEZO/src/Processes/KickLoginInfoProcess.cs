using PriteTra.Common;
using VCLib.Common;
using VCLib.SDProcessing;

namespace DORVEZO.Processes
{
	/// <summary>
	/// Процесс выброса пользователя с удалённой ЛПУ
	/// </summary>
  	public static class KickLoginInfoProcess
	{
		public const string Name = "KickLoginInfoProcess";

		/// <summary>
		/// Only builds the process; running it is left to the caller.
		/// </summary>
		public static Process Create( BaseObject bo )
		{
			return new Process(Name, bo);
		}
	}
}

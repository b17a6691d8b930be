/*
 * Builds the process that updates service territories for a business object. When the object is
 * not null, indication uses a value of 1500 and a status of zero.
 */
using VCLib.Common;
using PriteTra.Common;
using VCLib.SDProcessing;

namespace DORVEZO.Processes
{
	/// <summary>
	/// Процесс обновления территорий обслуживания филиалов
	/// </summary>
	public static class RemoteServerStatesAddressesProcess
	{
		public const string Name = "RemoteServerStatesAddressesProcess";
		public const string DisplayName = "Получение территорий обслуживания";

		public static Process Create(BaseObject bo)
		{
			Process process = new Process(Name, bo);
			if (bo != null)
			{
				process.SetIndicationMode(true, true, true, 1500, DisplayName);
				process.SetParameterValue("ProcessStatus", 0.0);
			}

			return process;
		}
	}
}

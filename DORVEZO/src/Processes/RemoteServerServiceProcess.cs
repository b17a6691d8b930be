/*
 * Builds the service update process for a business object. When the object is not null, indication
 * uses a value of 1500 and a zero status.
 */
using VCLib.Common;
using PriteTra.Common;
using VCLib.SDProcessing;

namespace DORVEZO.Processes
{
	/// <summary>
	/// Процесс обновления услуг филиалов
	/// </summary>
	public static class RemoteServerServiceProcess
	{
		public const string Name = "RemoteServerServiceProcess";
		public const string DisplayName = "Получение услуг";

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

/*
 * Builds the personnel update process for a business object. When the object is not null,
 * indication uses a value of 1500 and a status of zero.
 */
using VCLib.Common;
using PriteTra.Common;
using VCLib.SDProcessing;

namespace DORVEZO.Processes
{
	/// <summary>
	/// Процесс обновления персонала филиалов
	/// </summary>
	public static class RemoteServerPersonnelProcess
	{
		public const string Name = "RemoteServerPersonnelProcess";
		public const string DisplayName = "Получение персонала";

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

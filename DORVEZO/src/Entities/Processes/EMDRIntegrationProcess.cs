/*
 * Builds framework Process objects for three registry operations, each named by a public constant
 * and carrying its input as a process parameter. The search process takes the whole
 * SearchRegistryMessage under the key "Message", while the metadata and content processes take
 * only a document id under "EmdrID", so whatever runs them must read those same keys.
 */
using RaldaVia.Common;

using DORVEZO.Entities.Messaging;

namespace DORVEZO.Entities.Processes
	{
	/// <summary>
	/// Класс для создания процесса интеграции с сервисом ЕМДР
	/// </summary>
	static public class EMDRIntegrationProcess
		{
		public const string SearchRegistryItemProcessName = "SearchRegistryItemProcess";
		public const string DemandContentProcessName = "DemandContentProcess";
		public const string GetMetaDataProcessName = "GetMetaDataProcess";
		/// <summary>
		/// Создание процесса поиска в реестре
		/// </summary>
		/// <param name="message">Параметры поиска</param>
		/// <returns></returns>
		static public Process CreateSearchRegistryItemProcess(SearchRegistryMessage message)
			{
			Process p = new Process(SearchRegistryItemProcessName);

			p.SetParameterValue("Message", message);

			return p;

			}


		static public Process GetGetMetaDataProcess(string emdrID)
			{
			// Unlike the search factory, both id-based factories use the three-argument
			// constructor with null and true; keep that when adding a similar one.
			Process p = new Process(GetMetaDataProcessName, null, true);

			p.SetParameterValue("EmdrID", emdrID);

			return p;
			}

		static public Process DemandContentProcess(string emdrID)
			{
			Process p = new Process(DemandContentProcessName, null, true);

			p.SetParameterValue("EmdrID", emdrID);

			return p;
			}
		}
	}

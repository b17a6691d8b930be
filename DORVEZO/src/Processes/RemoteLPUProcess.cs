/*
 * Sends one command to the process named by Name, as a DataObject serialised to a string, and
 * deserialises the string reply. A null request or a null reply passes through as null. Cmd lists
 * the command values; several are lowercase or use underscores.
 */
using VCLib.Common;
using VCLib.SDProcessing;
using VCLib.Entities;

namespace DORVEZO.Processes
{
	/// <summary>
	/// Процесс работы с удалённой ЛПУ
	/// </summary>    
	public static class RemoteLPUProcess
	{
		public const string Name = "RemoteLPUProcess";

		public static DataObject Run( DataObject dataObject )
		{
			string param = null;
			if( dataObject != null )
			{
				param = DataObject.Serialize( dataObject );
			}

			Process process = new Process( Name, param );
			// A reply that is missing or not a string becomes null through as, so callers must
			// check the result.
			param = process.Run()[process] as string;

			return param == null ? null : DataObject.Deserialize( param );
		}

		/// <summary>
		/// Варианты команд
		/// </summary>
		public static class Cmd
		{
			public const string FillRemoteInfo = "FillRemoteInfo";
			public const string GetRemoteRegistryData = "GetRemoteRegistryData";
			public const string GetWorkScheduleItems = "GetWorkScheduleItems";
			public const string PersonInfoData = "PersonInfoData";
			/// <summary>
			/// The value is lowercase although the name is not.
			/// </summary>
			public const string Authentification = "authentification";
			public const string Record = "record";
			public const string GetLpuInfo = "GetLpuInfo";
			public const string GetLpuBranches = "GetLpuBranches";            
			public const string GetLpus = "GetLpus";
            /// <summary>
            /// The home-visit commands use lowercase underscore values, e.g. prepare_homevisit.
            /// </summary>
            public const string PrepareHomeVisit = "prepare_homevisit";
            public const string HomeVisit = "homevisit";
            public const string GetActiveHomeVisits = "get_active_homevisits";
            public const string GetServedHomeVisits = "get_served_homevisits";
            public const string CancelHomeVisit = "cancel_homevisit";
            public const string FindAC = "find_ac";
            public const string CreateNotification = "CreateNotification";
            /// <summary>
            /// The constant name starts lowercase, but the value follows the underscore style of
            /// the other lowercase commands.
            /// </summary>
            public const string getPersonEntries = "get_person_entries";
            public const string GetRequestTypes = "GetRequestTypes";
        }
	}

}

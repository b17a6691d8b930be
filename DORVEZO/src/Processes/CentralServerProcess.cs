/*
 * Sends one command to the process named by Name, as a DataObject serialised to a string. The
 * reply is read back the same way. The Cmd constants name the commands a caller can put in the
 * DataObject.
 */
using VCLib.Common;
using VCLib.SDProcessing;

namespace DORVEZO.Processes
{
	public static class CentralServerProcess
	{
		public const string Name = "CentralServerProcess";

		public static DataObject Run( DataObject dataObject )
		{
			string param = null;
			// A null request is sent as a null parameter and not serialised.
			if( dataObject != null )
			{
				param = DataObject.Serialize( dataObject );
			}

			Process process = new Process( Name, param );
			// The reply is the output entry keyed by the process itself; a missing or non-string
			// entry gives null instead of a deserialised object.
			param = process.Run()[process] as string;

			return param == null ? null : DataObject.Deserialize( param );
		}

		public static class Cmd
		{
			public const string PersonLpuData = "PersonLpuData";
			public const string RemoteLpuList = "RemoteLpuList";
			public const string GetNextUpdate = "GetNextUpdate";
			public const string DorvezoRequst = "DorvezoRequst";
			public const string VaccinationsFromAllLpu = "VaccinationsFromAllLpu";
			public const string GetLastDateFG = "GetLastDateFG";
		}
	}
}

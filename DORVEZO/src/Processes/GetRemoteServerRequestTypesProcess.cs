/*
 * Builds the named process for a business object. When the object is not null, progress indication
 * is turned on with a value of 300 and a status of zero.
 */
using PriteTra.Common;
using VCLib.Common;
using VCLib.SDProcessing;
using VCLib.Entities;

namespace DORVEZO.Processes
{
	public static class GetRemoteServerRequestTypesProcess
	{
		public const string Name = "GetRemoteServerRequestTypesProcess";
		public const string DisplayName = "Получение типов заявок";

		public static Process Create( BaseObject bo )
		{
			Process process = new Process( Name, bo );
			if ( bo != null )
			{
				process.SetIndicationMode( true, true, true, 300, DisplayName );
				// The status is given as a double, 0d, to set it to zero.
				process.SetParameterValue( "ProcessStatus", 0d );
			}

			return process;
		}
	}
}

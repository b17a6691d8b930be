/*
 * Runs the named process with one boolean parameter and turns its string reply into a DataObject.
 * The parameterless overload asks for all entries by passing false.
 */
using VCLib.Common;
using VCLib.SDProcessing;

namespace DORVEZO.Processes
{
	/// <summary>
	/// Процесс получения списка удалённых ЛПУ
	/// </summary>
    public static class RemoteLPUListProcess
    {
		public const string Name = "RemoteLPUListProcess";
		public const string ParamOnlyCurrentLPU = "ParamOnlyCurrentLPU";

        public static DataObject Run()
        {
            return Run( false );
        }

        public static DataObject Run(bool onlyCurrentLPU)
        {
            Process process = new Process(Name);
            process.SetParameterValue(ParamOnlyCurrentLPU, onlyCurrentLPU);
            // Unlike the remote command wrappers, the reply is cast directly to string with no
            // null check, so the reply must be present.
            return DataObject.Deserialize( ( string ) process.Run( ) [ process ] );
        }
    }
}

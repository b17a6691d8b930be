/*
 * Adds the process name FillBestDoctorsTable to the keys inherited from BaseHandler. When a
 * process with that name is prepared, it runs the stored procedure sp_FillBestDoctorsTable; for
 * any other name it does nothing, and the process output is left untouched.
 */
using GEst.Common;
using VCLib.Common;
using GEst.Processes;
using DORVEZO.Entities;


namespace DORVEZO.Server
{
	internal class FillBestDoctorsTableProcessHandler : BaseHandler
	{
		public static readonly ComponentKey Key = new ComponentKey("DORVEZO", "FillBestDoctorsTableProcessHandler");

		public override List<ProcessKey> GetProcessKeys()
		{
			List<GEst.Common.ProcessKey> ret = base.GetProcessKeys();
			ret.Add(new ProcessKey("FillBestDoctorsTable", null));
			return ret;
		}

		public override void Prepare(Process process, ProcessOutput processOutput)
		{
			if (process.Name == "FillBestDoctorsTable")
			{
				ExecStoredProcedureProcess.Run("sp_FillBestDoctorsTable");
			}
		}
	}

}

/*
 * Handles the DeleteOldRegistrations process, which is registered with no object type. While the
 * process is being prepared it runs two stored procedures by name, with no parameters. Nothing is
 * written to the process output, so the caller gets no result back.
 */
using VCLib.Common;
using GEst.Common;
using GEst.Processes;
using GEst.Elements;
using GEst.Elements.Attributes;
using GEst.Expression;
using GEst.Fields;
using System.Collections.Generic;

namespace DORVEZO.Server
{
    /// <summary>
    /// Обработчик удаления старых регистраций пользоватееей
    /// </summary>
    class DeleteOldRegistrationsProcessHandler : BaseHandler
    {
        public static readonly ComponentKey Key = new ComponentKey("DORVEZO", "DeleteOldRegistrationsProcessHandler");

        #region Overriden methods

        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> list = base.GetProcessKeys();
            list.Add(new ProcessKey("DeleteOldRegistrations", null));
            return list;
        }

        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            if (process.Name == "DeleteOldRegistrations")
            {
                // The registrations procedure runs first, then the doctor-visit notification
                // procedure, each as its own call.
                ExecStoredProcedureProcess.Run("sp_DeleteOldRegistrations");
                ExecStoredProcedureProcess.Run("sp_DeleteOldDoctorVisitNotify");
            }
        }
        #endregion
    }
}

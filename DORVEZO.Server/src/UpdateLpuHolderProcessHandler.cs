/*
 * Registers the "UpdateLpuHolder" process and, when it is prepared, calls Refresh on CI of the
 * current RemoteLpuHolder, viewed as HolderBase.
 */
using VCLib.Common;
using GEst.Common;
using System.Collections.Generic;

namespace DORVEZO.Server
{
    class UpdateLpuHolderProcessHandler : BaseHandler
    {
        public static readonly ComponentKey Key = new ComponentKey("DORVEZO", "UpdateLpuHolderProcessHandler");

        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> result = base.GetProcessKeys();

            result.Add(new ProcessKey("UpdateLpuHolder"));

            return result;
        }

        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            // Other process names return at once, without touching the holder.
            if (process.Name != "UpdateLpuHolder")
                return;

            ((HolderBase)RemoteLpuHolder.CurrentHolder).CI.Refresh();
        }
    }
}

/*
 * Pulls reference data from remote clinic servers into the local database as background processes:
 * the LPU list of a server, the branches of each LPU, the request types, and, per branch, the
 * personnel posts, service areas with their addresses, and medical services with costs. Prepare
 * drives everything. It takes a static one-slot lock, works out which sub-steps to run from the
 * process object (server, LPU or branch) and the process name, and calls them in sequence. Each
 * sub-step sends one request to the remote side, compares the answer with stored rows, queues
 * inserts, updates, deletions or freezes into batch processes and runs them, then stores the
 * branch's answer hash. All sub-steps share one RSProcessState, which collects errors for the
 * process output and drives one combined progress bar.
 */
using GEst;
using GEst.Common;
using GEst.Common.GuidSerialGenerator;
using GEst.Entities;
using GEst.Expression;
using GEst.Mapping;
using GEst.Processes;
using GEst.Processes.LowLevel;
using GEst.Common.Fields;
using LCNS.Entities;
using System;
using System.Collections.Generic;
using System.Data;

using VCLib.Common;
using VCLib.Extensions.BaseObject;
using VCLib.SDProcessing;

using DORVEZO;
using DORVEZO.Entities;
using DORVEZO.Server;
using DORVEZO.Server.Services;
using System.Threading;
using System.Text;
using System.Linq;

namespace DORVEZO.Server
{
    /// <summary>
    /// Обработчик процесса.
    /// </summary>
    class RemoteServerProcessHandler : BaseHandler
    {
        public static readonly ComponentKey Key = new ComponentKey("DORVEZO", "RemoteServerProcessHandler");
        /// <summary>
        /// Share, in percent, of one sub-step's own progress that is reported once the remote
        /// answer has arrived; saveInformationProcentValue is the share kept back for saving. The
        /// 40 percent between them is spread evenly over the answer's items. For example, 8 items
        /// advance the sub-step by 5 each, from 30 to 70, before saving is reported at 70.
        /// </summary>
        public const int loadInformationProcentValue = 30;
        public const int saveInformationProcentValue = 30;

        /// <summary>
        /// One static slot shared by every instance of this handler, created signalled so the first
        /// Prepare gets it. Prepare takes it without waiting and releases it in its finally block,
        /// so at most one of these processes runs at a time. A second call is aborted at once
        /// rather than queued.
        /// </summary>
        private static AutoResetEvent autoResetEvent = new AutoResetEvent(true);

        /// <summary>
        /// State carried through one Prepare call and handed to every sub-step. It holds the error
        /// document that becomes the process output, the number of sub-steps the progress bar is
        /// divided into, the remote server the latest sub-step talks to, and a failure flag set by
        /// the server- and LPU-level steps.
        /// </summary>
        private class RSProcessState
        {
            /// <summary>
            /// Root node named errors. ErrorsList is its child list, and AddError appends one entry
            /// to it per error. Prepare writes the root's XML to the process output when the list
            /// is not empty.
            /// </summary>
            public DataObject Errors;
            private DataObjectList ErrorsList;
            /// <summary>
            /// Number of sub-steps the progress bar is split into. A sub-step adds its share
            /// permanently only with a report at 100, so one such report per counted sub-step
            /// brings the bar to 100. With zero the share is an infinite double, so Count must be
            /// set before the first sub-step reports.
            /// </summary>
            public int Count;
            /// <summary>
            /// Server whose status log AddError also writes to. Sub-steps set it only after
            /// resolving their own server. An error raised earlier in a later sub-step is therefore
            /// logged against the previous sub-step's server, and errors raised before any server
            /// was resolved stay only in Errors.
            /// </summary>
            public REMOTE_SERVERS RS;
            /// <summary>
            /// Set by SyncRemoteLpu, GetRemoteLpus and GetRemoteRequestTypes when they catch an
            /// exception. Only the all-dictionaries path for a whole server reads it, once per
            /// synced LPU, and it resets the flag after each LPU.
            /// </summary>
            public bool LastProcessRunWithErrors;

            /// <summary>
            /// Prepare creates it with count 0 and sets Count once it knows which sub-steps will
            /// run. RS stays null until a sub-step resolves its server.
            /// </summary>
            public RSProcessState(int count)
            {
                this.RS = null;
                this.Errors = DataObject.GetNewInstance("errors");
                this.ErrorsList = this.Errors.SetList("errors");
                this.Count = count;
            }

            /// <summary>
            /// Appends an error stamped with the current UTC time, with the message prefixed by the
            /// process name: name X and message m give " [X] m". When a server is known, the same
            /// time and text also go to that server's status log, together with its online state
            /// and version as the state holder reports them at this moment.
            /// </summary>
            public void AddError(string error_message, string processName)
            {
                var dt = DateTime.UtcNow;
                var message = string.Format(" [{0}] {1}", processName, error_message);

                DataObject error = this.ErrorsList.Add("error");
                error.SetDateTime("dt", dt);
                error.SetString("message", message);

                if (this.RS != null)
                {
                    RemoteServerData.LogStatus(dt, this.RS.RemoteServersID.Value, RemoteServerStateHolder.CurrentHolder.IsOnline(this.RS),RemoteServerStateHolder.CurrentHolder.Version(this.RS), processName, message);
                }
            }

            /// <summary>
            /// True while no error has been added. Prepare uses it to decide whether the error XML
            /// becomes the process output.
            /// </summary>
            public bool ErrorsNotExist()
            {
                return this.ErrorsList.Count == 0;
            }
        }
        
        /// <summary>
        /// Adds the seven process names this handler answers to, on top of the base keys. Prepare
        /// switches on the same names, but not every name is valid for every object type. The LPU
        /// list and the request types run only for a server, and LPU synchronisation does not run
        /// for a single branch. Those combinations abort with the generic message.
        /// </summary>
        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> keys = base.GetProcessKeys();
            
            keys.Add(new ProcessKey("RemoteServerStatesAddressesProcess", null));
            keys.Add(new ProcessKey("RemoteServerPersonnelProcess", null));
            keys.Add(new ProcessKey("RemoteServerServiceProcess", null));
            keys.Add(new ProcessKey("SyncRemoteLpuProcess", null));
            keys.Add(new ProcessKey("RemoteServerGetLpusProcess", null));
            keys.Add(new ProcessKey("RemoteServerAllDictionariesProcess", null));
            keys.Add(new ProcessKey("GetRemoteServerRequestTypesProcess", null));
            
            return keys;
        }

        /// <summary>
        /// Read in Prepare from the process parameter and true when the parameter is missing. Only
        /// when a caller passes false can GetStates and GetServices stop early on an unchanged
        /// remote hash.
        /// </summary>
        private bool RewriteWithSameHash;
        /// <summary>
        /// Set by GetPersonnel as soon as it starts, even if it fails later. When it is true at the
        /// end of Prepare, the doctor-count stored procedure is queued as a child of this process.
        /// </summary>
        private bool NeedUpdateDoctorTable;

        /// <summary>
        /// Runs the refresh named by the process for the server, LPU or branch given as the process
        /// object. After Prepare returns, the process output holds the collected errors as XML, if
        /// there are any.
        /// </summary>
        public override void Prepare(VCLib.Common.Process process, VCLib.Common.ProcessOutput processOutput)
        {
            // Progress starts at zero with an initialising message before the lock is tried, so
            // even a refused call shows a status.
            process.SetProcesStatus(0, "Инициализация...");

            // WaitOne(0) tries the lock without blocking. The abort and return sit outside the try
            // so that the finally block, which releases the lock, runs only for a call that
            // actually took it. Releasing it here would let a running process and a later one
            // overlap.
            if (!RemoteServerProcessHandler.autoResetEvent.WaitOne(0))
            {
                process.Abort("Аналогичный процесс уже выполняется. Попробуйте позже.");
                return;
            }

            try
            {
                // A null process object aborts. A non-null object of another entity type reaches
                // the switch default instead. Both returns are inside the try, so the lock is
                // still released.
                BaseObject bo = (BaseObject)process.Object;
                // One state object for the whole call, so the errors and progress of every
                // sub-step add up in one place.
                RSProcessState rsp = new RSProcessState(0);

                if (bo == null)
                {
                    process.Abort("Неверный вызов обработчика процесса (ожидаемый тип объекта: REMOTE_SERVERS | REMOTE_LPU | REMOTE_BRANCH.");
                    return;
                }

                // ProcessStatus holds the percent earned by finished sub-steps.
                // IndicateProcessBySubProcess reads it from the head process and adds to it, so it
                // has to start at zero for each run.
                process.SetParameterValue("ProcessStatus", 0.0);

                // IgnoreSyncFlag is false when absent, so LPUs sync only if their own
                // SyncProcessAutoRun flag is set. RewriteWithSameHash is true when absent, so
                // equal hashes cut work short only when a caller passes false explicitly.
                var val = process.GetParameter("IgnoreSyncFlag");
                bool ignoreSyncFlag = val != null && (bool)val;

                val = process.GetParameter("RewriteWithSameHash");
                this.RewriteWithSameHash = val == null || (bool)val;

                // Dispatches on the entity type of the process object. Each case works on a clone,
                // refuses unsaved or inactive objects, fetches the attributes its sub-steps read,
                // then dispatches again on the process name.
                switch (bo.Description.Name)
                {
                    case "DORVEZO.REMOTE_SERVERS":
                        REMOTE_SERVERS rs = (REMOTE_SERVERS)bo.Clone();

                        // An unsaved server has no stored LPUs or branches to work on, so the call
                        // stops before fetching.
                        if (rs.IsNew)
                        {
                            string errorMessage = "Сначала сохраните удаленный сервер.";
                            process.Abort(errorMessage);
                            return;
                        }

                        // Loads in one fetch everything the sub-steps read later: the server's
                        // active flag and version, each LPU's flags and codes, and per branch its
                        // flags, code, the three stored hashes, names, address, type, order
                        // number, category and the services bit mask that GetPersonnel checks.
                        rs.FetchAttributes.Add(new Path(REMOTE_SERVERS.siaIsActive));
                        rs.FetchAttributes.Add(new Path(REMOTE_SERVERS.siaVersion));
                        rs.FetchAttributes.Add(new Path(REMOTE_SERVERS.sicRemoteLpus, REMOTE_LPU.siaIsActive));
                        rs.FetchAttributes.Add(new Path(REMOTE_SERVERS.sicRemoteLpus, REMOTE_LPU.siaCode));
                        rs.FetchAttributes.Add(new Path(REMOTE_SERVERS.sicRemoteLpus, REMOTE_LPU.siaLpuCode));
                        rs.FetchAttributes.Add(new Path(REMOTE_SERVERS.sicRemoteLpus, REMOTE_LPU.siaSyncProcessAutoRun));
                        rs.FetchAttributes.Add(new Path(REMOTE_SERVERS.sicRemoteLpus, REMOTE_LPU.sicRemoteBranchs, REMOTE_BRANCH.siaIsActive));
                        rs.FetchAttributes.Add(new Path(REMOTE_SERVERS.sicRemoteLpus, REMOTE_LPU.sicRemoteBranchs, REMOTE_BRANCH.siaCode));
                        rs.FetchAttributes.Add(new Path(REMOTE_SERVERS.sicRemoteLpus, REMOTE_LPU.sicRemoteBranchs, REMOTE_BRANCH.siaPersonnelHash));
                        rs.FetchAttributes.Add(new Path(REMOTE_SERVERS.sicRemoteLpus, REMOTE_LPU.sicRemoteBranchs, REMOTE_BRANCH.siaTerritoryHash));
                        rs.FetchAttributes.Add(new Path(REMOTE_SERVERS.sicRemoteLpus, REMOTE_LPU.sicRemoteBranchs, REMOTE_BRANCH.siaName));
                        rs.FetchAttributes.Add(new Path(REMOTE_SERVERS.sicRemoteLpus, REMOTE_LPU.sicRemoteBranchs, REMOTE_BRANCH.siaShortName));
                        rs.FetchAttributes.Add(new Path(REMOTE_SERVERS.sicRemoteLpus, REMOTE_LPU.sicRemoteBranchs, REMOTE_BRANCH.siaAddressString));
                        rs.FetchAttributes.Add(new Path(REMOTE_SERVERS.sicRemoteLpus, REMOTE_LPU.sicRemoteBranchs, REMOTE_BRANCH.sipAddress, ADDRESS.siaAddressString));
                        rs.FetchAttributes.Add(new Path(REMOTE_SERVERS.sicRemoteLpus, REMOTE_LPU.sicRemoteBranchs, REMOTE_BRANCH.sipAddress, ADDRESS.siaShortAddressString));
                        rs.FetchAttributes.Add(new Path(REMOTE_SERVERS.sicRemoteLpus, REMOTE_LPU.sicRemoteBranchs, REMOTE_BRANCH.sichLpuType));
                        rs.FetchAttributes.Add(new Path(REMOTE_SERVERS.sicRemoteLpus, REMOTE_LPU.sicRemoteBranchs, REMOTE_BRANCH.siaOrderNum));
                        rs.FetchAttributes.Add(new Path(REMOTE_SERVERS.sicRemoteLpus, REMOTE_LPU.sicRemoteBranchs, REMOTE_BRANCH.sichCategory));
                        rs.FetchAttributes.Add(new Path(REMOTE_SERVERS.sicRemoteLpus, REMOTE_LPU.sicRemoteBranchs, REMOTE_BRANCH.siaServiceHash));
                        rs.FetchAttributes.Add(new Path(REMOTE_SERVERS.sicRemoteLpus, REMOTE_LPU.sicRemoteBranchs, REMOTE_BRANCH.sichServices));
                        rs.Fetch();
        
                        if (!rs.IsActive.Value)
                        {
                            process.Abort("Сервер неактивен.");
                            return;
                        }

                        // Collects the active branches of active LPUs. An active LPU enters the
                        // LPU list only if at least one of its branches is active, so an active
                        // LPU whose branches are all inactive is left out of both lists.
                        List<REMOTE_LPU> activeRemoteLpus = new List<REMOTE_LPU>();
                        List<REMOTE_BRANCH> activeRemoteBranches = new List<REMOTE_BRANCH>();

                        foreach (REMOTE_LPU lpu in rs.RemoteLpus)
                        {
                            if (lpu.IsActive.Value)
                            {
                                bool lpuAdd = false;
                                foreach (REMOTE_BRANCH branch in lpu.RemoteBranchs)
                                {
                                    if (branch.IsActive.Value)
                                    {
                                        activeRemoteBranches.Add(branch);
                                        lpuAdd = true;
                                    }
                                }
                                if (lpuAdd)
                                {
                                    activeRemoteLpus.Add(lpu);
                                }
                            }
                        }

                        switch (process.Name)
                        {
                            case "RemoteServerAllDictionariesProcess":
                                // One sub-step per listed LPU, three per active branch (personnel,
                                // states, services), and one more for each LPU that will be
                                // synced. Example: 2 listed LPUs, both synced, with 5 active
                                // branches give 3*5 + 2 + 2 = 19, so each finished sub-step adds
                                // about 5.26 percent.
                                rsp.Count = 3 * activeRemoteBranches.Count + activeRemoteLpus.Count;
                                // Records, per synced LPU, whether its branch synchronisation
                                // threw, so the branch loop below can skip the dictionaries of
                                // LPUs whose branch list could not be refreshed.
                                Dictionary<Guid, bool> errorsByLpu = new Dictionary<Guid, bool>();
                                foreach (REMOTE_LPU lpu in activeRemoteLpus)
                                {
                                    if (lpu.SyncProcessAutoRun.Value || ignoreSyncFlag)
                                    {
                                        rsp.Count++;
                                    }
                                }
                                foreach (REMOTE_LPU lpu in activeRemoteLpus)
                                {
                                    if (lpu.SyncProcessAutoRun.Value || ignoreSyncFlag)
                                    {
                                        // The active branch list is passed in, so synchronisation
                                        // can drop branches the remote side no longer reports and
                                        // append newly reported active ones. The branch loop below
                                        // iterates the updated list, while Count was fixed before.
                                        this.SyncRemoteLpu(process, processOutput, lpu, rsp,activeRemoteBranches);
                                        // The flag is reset after each LPU, so one failure does
                                        // not mark the LPUs synced after it.
                                        errorsByLpu.Add(lpu.RemoteLpuID.Value, rsp.LastProcessRunWithErrors);
                                        rsp.LastProcessRunWithErrors = false;
                                    }
                                    else
                                    {
                                        // A skipped LPU still reports 100 once, so the share
                                        // counted for it is used up.
                                        IndicateProcessBySubProcess(process, 100.0, rsp, MessageForLpu("Синхронизация пропущена.", lpu));
                                    }
                                }
                                foreach (REMOTE_BRANCH branch in activeRemoteBranches)
                                {
                                    // Branches of LPUs that were not synced are absent from the
                                    // map and are processed. Only a recorded failure skips a
                                    // branch.
                                    if (!errorsByLpu.ContainsKey(branch.RemoteLpu.RemoteLpuID.Value) ||
                                        !errorsByLpu[branch.RemoteLpu.RemoteLpuID.Value])
                                    {
                                        this.GetPersonnel(process, processOutput, branch, rsp);
                                        // True here makes the states reload even when the remote
                                        // hash equals the stored one.
                                        this.GetStates(process, processOutput, branch, rsp, true);
                                        this.GetServices(process, processOutput, branch, rsp);
                                    }
                                    else
                                    {
                                        // Three reports at 100 stand for the three sub-steps this
                                        // branch was counted for.
                                        IndicateProcessBySubProcess(process, 100.0, rsp, MessageForBranch("Получение справочников пропущено.", branch));
                                        IndicateProcessBySubProcess(process, 100.0, rsp, MessageForBranch("Получение справочников пропущено.", branch));
                                        IndicateProcessBySubProcess(process, 100.0, rsp, MessageForBranch("Получение справочников пропущено.", branch));
                                    }
                                }
                                break;
                            case "RemoteServerGetLpusProcess":
                                // The LPU list counts as one sub-step for the whole server.
                                rsp.Count = 1;
                                this.GetRemoteLpus(process, processOutput, rs, rsp);
                                break;
                            case "SyncRemoteLpuProcess":
                                // Count rises from zero by one for each LPU that will sync, that
                                // is, each LPU with its own auto-run flag set or any LPU when the
                                // caller passed IgnoreSyncFlag.
                                foreach (REMOTE_LPU lpu in activeRemoteLpus)
                                {
                                    if (lpu.SyncProcessAutoRun.Value || ignoreSyncFlag)
                                    {
                                        rsp.Count++;
                                    }
                                }
                                foreach (REMOTE_LPU lpu in activeRemoteLpus)
                                {
                                    if (lpu.SyncProcessAutoRun.Value || ignoreSyncFlag)
                                    {
                                        this.SyncRemoteLpu(process, processOutput, lpu, rsp);
                                    }
                                    else
                                    {
                                        IndicateProcessBySubProcess(process, 100.0, rsp, MessageForLpu("Синхронизация пропущена.", lpu));
                                    }
                                }
                                break;
                            case "RemoteServerPersonnelProcess":
                                rsp.Count = activeRemoteBranches.Count;
                                // Branches are processed grouped by LPU code. LINQ orderby is a
                                // stable sort, so branches of one LPU keep their order from the
                                // list.
                                var sortedPersonnelActiveRemoteBranches = (from rb in activeRemoteBranches
                                                                           orderby rb.RemoteLpu.LpuCode.Value
                                                                           select rb).ToList();
                                foreach (var branch in sortedPersonnelActiveRemoteBranches)
                                {
                                    this.GetPersonnel(process, processOutput, branch, rsp);
                                }
                                break;
                            case "RemoteServerServiceProcess":
                                rsp.Count = activeRemoteBranches.Count;
                                var sortedServiceActiveRemoteBranches = (from rb in activeRemoteBranches
                                                                         orderby rb.RemoteLpu.LpuCode.Value
                                                                         select rb).ToList();


                                foreach (var branch in sortedServiceActiveRemoteBranches)
                                {
                                    this.GetServices(process, processOutput, branch, rsp);
                                }
                                break;
                            // Same ordering as for personnel and services. No override is passed
                            // here, so GetStates honours the hash shortcut when
                            // RewriteWithSameHash is false.
                            case "RemoteServerStatesAddressesProcess":
                                rsp.Count = activeRemoteBranches.Count;
                                var sortedStateActiveRemoteBranches = (from rb in activeRemoteBranches
                                                                       orderby rb.RemoteLpu.LpuCode.Value
                                                                       select rb).ToList();
                                
                                foreach (var branch in sortedStateActiveRemoteBranches)
                                {
                                    this.GetStates(process, processOutput, branch, rsp);
                                }
                                break;
                            // Request types, like the LPU list, are one sub-step per server.
                            case "GetRemoteServerRequestTypesProcess":
                                rsp.Count = 1;
                                this.GetRemoteRequestTypes(process, processOutput, rs, rsp);
                                break;
                            // Abort does not leave Prepare. Execution continues after the switch,
                            // where the error output and the doctor-table flag are still handled,
                            // and the finally block releases the lock.
                            default:
                                process.Abort("Неверный вызов обработчика процесса.");
                                break;
                        }
                        break;

                    case "DORVEZO.REMOTE_LPU":
                        REMOTE_LPU lpu_to_sync = (REMOTE_LPU)bo.Clone();

                        // An unsaved LPU stops the call, like an unsaved server above.
                        if (lpu_to_sync.IsNew)
                        {
                            string errorMessage = "Сначала сохраните ЛПУ.";
                            process.Abort(errorMessage);
                            return;
                        }

                        // Fetches only what the LPU's sub-steps need, including its server
                        // reference, because every sub-step resolves its server through the LPU.
                        lpu_to_sync.FetchAttributes.Add(new Path(REMOTE_LPU.siaIsActive));
                        lpu_to_sync.FetchAttributes.Add(new Path(REMOTE_LPU.siaCode));
                        lpu_to_sync.FetchAttributes.Add(new Path(REMOTE_LPU.siaLpuCode));
                        lpu_to_sync.FetchAttributes.Add(new Path(REMOTE_LPU.sipRemoteServers));
                        lpu_to_sync.FetchAttributes.Add(new Path(REMOTE_LPU.sicRemoteBranchs, REMOTE_BRANCH.siaIsActive));
                        lpu_to_sync.FetchAttributes.Add(new Path(REMOTE_LPU.sicRemoteBranchs, REMOTE_BRANCH.siaCode));
                        lpu_to_sync.FetchAttributes.Add(new Path(REMOTE_LPU.sicRemoteBranchs, REMOTE_BRANCH.siaPersonnelHash));
                        lpu_to_sync.FetchAttributes.Add(new Path(REMOTE_LPU.sicRemoteBranchs, REMOTE_BRANCH.siaTerritoryHash));
                        lpu_to_sync.FetchAttributes.Add(new Path(REMOTE_LPU.sicRemoteBranchs, REMOTE_BRANCH.siaServiceHash));
                        lpu_to_sync.Fetch(true);

                        if (!lpu_to_sync.IsActive.Value)
                        {
                            process.Abort("ЛПУ неактивно.");
                            return;
                        }

                        // Unlike the server case, there is no check for active branches. An active
                        // LPU with none still syncs, and the dictionary loops simply do nothing.
                        List<REMOTE_BRANCH> activeBranches = new List<REMOTE_BRANCH>();

                        foreach (REMOTE_BRANCH branch in lpu_to_sync.RemoteBranchs)
                        {
                            if (branch.IsActive.Value)
                            {
                                activeBranches.Add(branch);
                            }
                        }

                        switch (process.Name)
                        {
                            case "RemoteServerAllDictionariesProcess":
                                // One sub-step for synchronising the LPU plus three per active
                                // branch; 4 active branches give 13. No branch list is passed to
                                // SyncRemoteLpu here, so activeBranches keeps the branches found
                                // before synchronisation. GetStates is called without the rewrite
                                // override on this path.
                                rsp.Count = 3 * activeBranches.Count + 1;
                                this.SyncRemoteLpu(process, processOutput, lpu_to_sync, rsp);

                                foreach (REMOTE_BRANCH branch in activeBranches)
                                {
                                    this.GetPersonnel(process, processOutput, branch, rsp);
                                    this.GetStates(process, processOutput, branch, rsp);
                                    this.GetServices(process, processOutput, branch, rsp);
                                }
                                break;
                            case "SyncRemoteLpuProcess":
                                // Only the LPU synchronisation runs, whatever the LPU's auto-run
                                // flag says.
                                rsp.Count = 1;
                                this.SyncRemoteLpu(process, processOutput, lpu_to_sync, rsp);
                                break;
                            case "RemoteServerPersonnelProcess":
                                rsp.Count = activeBranches.Count;
                                foreach (REMOTE_BRANCH branch in activeBranches)
                                {
                                    this.GetPersonnel(process, processOutput, branch, rsp);
                                }
                                break;
                            case "RemoteServerServiceProcess":
                                rsp.Count = activeBranches.Count;
                                foreach (REMOTE_BRANCH branch in activeBranches)
                                {
                                    this.GetServices(process, processOutput, branch, rsp);
                                }
                                break;
                            case "RemoteServerStatesAddressesProcess":
                                rsp.Count = activeBranches.Count;
                                foreach (REMOTE_BRANCH branch in activeBranches)
                                {
                                    this.GetStates(process, processOutput, branch, rsp);
                                }
                                break;
                            default:
                                process.Abort("Неверный вызов обработчика процесса.");
                                break;
                        }
                        break;

                    case "DORVEZO.REMOTE_BRANCH":
                        REMOTE_BRANCH branch_to_load = (REMOTE_BRANCH)bo.Clone();

                        if (branch_to_load.IsNew)
                        {
                            string errorMessage = "Сначала сохраните филиал.";
                            process.Abort(errorMessage);
                            return;
                        }

                        // Fetches the branch with its hashes and the LPU and server chain above
                        // it. The checks below then walk that chain upwards, so the first inactive
                        // or missing link decides the abort message.
                        branch_to_load.FetchAttributes.Add(new Path(REMOTE_BRANCH.siaIsActive));
                        branch_to_load.FetchAttributes.Add(new Path(REMOTE_BRANCH.siaCode));
                        branch_to_load.FetchAttributes.Add(new Path(REMOTE_BRANCH.siaPersonnelHash));
                        branch_to_load.FetchAttributes.Add(new Path(REMOTE_BRANCH.siaTerritoryHash));
                        branch_to_load.FetchAttributes.Add(new Path(REMOTE_BRANCH.siaServiceHash));
                        branch_to_load.FetchAttributes.Add(new Path(REMOTE_BRANCH.sipRemoteLpu, REMOTE_LPU.siaIsActive));
                        branch_to_load.FetchAttributes.Add(new Path(REMOTE_BRANCH.sipRemoteLpu, REMOTE_LPU.siaCode));
                        branch_to_load.FetchAttributes.Add(new Path(REMOTE_BRANCH.sipRemoteLpu, REMOTE_LPU.siaLpuCode));
                        branch_to_load.FetchAttributes.Add(new Path(REMOTE_BRANCH.sipRemoteLpu, REMOTE_LPU.sipRemoteServers));
                        branch_to_load.FetchAttributes.Add(new Path(REMOTE_BRANCH.sipRemoteLpu, REMOTE_LPU.sipRemoteServers, REMOTE_SERVERS.siaIsActive));
                        branch_to_load.Fetch(true);

                        if (!branch_to_load.IsActive.Value)
                        {
                            string errorMessage = "Филиал неактивен.";
                            process.Abort(errorMessage);
                            return;
                        }

                        if (!branch_to_load.RemoteLpu.IsActive.Value)
                        {
                            string errorMessage = "ЛПУ неактивно.";
                            process.Abort(errorMessage);
                            return;
                        }

                        if (branch_to_load.RemoteLpu.RemoteServers == null)
                        {
                            string errorMessage = "У ЛПУ не задан удаленный сервер неактивно.";
                            process.Abort(errorMessage);
                            return;
                        }

                        if (!branch_to_load.RemoteLpu.RemoteServers.IsActive.Value)
                        {
                            string errorMessage = "Удаленный сервер ЛПУ неактивен.";
                            process.Abort(errorMessage);
                            return;
                        }

                        switch (process.Name)
                        {
                            case "RemoteServerAllDictionariesProcess":
                                // Three sub-steps for one branch. The states are forced to reload,
                                // as on the server path.
                                rsp.Count = 3;

                                this.GetPersonnel(process, processOutput, branch_to_load, rsp);
                                this.GetStates(process, processOutput, branch_to_load, rsp, true);
                                this.GetServices(process, processOutput, branch_to_load, rsp);
                                break;
                            case "RemoteServerPersonnelProcess":
                                rsp.Count = 1;

                                this.GetPersonnel(process, processOutput, branch_to_load, rsp);
                                break;
                            case "RemoteServerServiceProcess":
                                rsp.Count = 1;

                                this.GetServices(process, processOutput, branch_to_load, rsp);
                                break;
                            case "RemoteServerStatesAddressesProcess":
                                rsp.Count = 1;

                                this.GetStates(process, processOutput, branch_to_load, rsp);
                                break;
                            default:
                                process.Abort("Неверный вызов обработчика процесса.");
                                break;
                        }
                        break;
                    default:
                        process.Abort("Неверный вызов обработчика процесса (ожидаемый тип объекта: REMOTE_SERVERS | REMOTE_LPU | REMOTE_BRANCH.");
                        return;
                }

                // Errors go to the process output as XML only when there are any. A run without
                // errors leaves the output untouched.
                if (!rsp.ErrorsNotExist())
                {
                    processOutput[process] = rsp.Errors.Xml;
                }

                // The stored procedure runs as a child process added after all sub-steps have
                // finished.
                if (this.NeedUpdateDoctorTable)
                {
                    process.Add(ExecStoredProcedureProcess.Create("sp_FillSpecDoctorCountTable", null));
                }
            }
            finally
            {
                // Released on every exit from the try, including the early aborts, so the next run
                // can take the lock.
                RemoteServerProcessHandler.autoResetEvent.Set();
            }
        }

        /// <summary>
        /// Refreshes one branch's service areas from the remote server. A service area is a
        /// numbered state with its address ranges, given by KLADR code, and its post pairs. Stored
        /// states are matched by number and rebuilt in place, unknown numbers are created, and
        /// stored states the answer no longer matches are deleted after the card-file rows pointing
        /// at them are detached. ignoreRewriteFlag forces the reload even when the answer's hash
        /// equals the stored one.
        /// </summary>
        private void GetStates(VCLib.Common.Process process, VCLib.Common.ProcessOutput processOutput, REMOTE_BRANCH rb, RSProcessState rsp, bool ignoreRewriteFlag = false)
        {
            double currentProgressPercent = 0;

            this.IndicateProcessBySubProcess(process, currentProgressPercent, rsp, MessageForBranch("Получение территорий обслуживания с удаленного сервера", rb));

            // The server is looked up again through the holder by the branch's server id and must
            // be online. Otherwise one error is added, the sub-step reports 100, and it ends
            // before the try, so no stored data is touched.
            REMOTE_SERVERS rs = RemoteServerHolder.CurrentHolder.GetValue(rb.RemoteLpu.RemoteServers.RemoteServersID.Value, true);

            if (rs == null || !RemoteServerStateHolder.CurrentHolder.IsOnline(rs))
            {
                string errMessage = MessageForBranch("Удаленный сервер неактивен или недоступен", rb);

                rsp.AddError(errMessage, "Получение территорий обслуживания");
                this.IndicateProcessBySubProcess(process, 100.0, rsp, errMessage);
                
                return;
            }

            // From here on, AddError also writes to this server's status log.
            rsp.RS = rs;

            DataObject xml = DataObject.GetNewInstance("get_states");
            xml.SetString("lpu_code", rb.RemoteLpu.LpuCode.Value);
            xml.SetString("branch_code", rb.Code.Value);

            // An answer named anything other than branch_states counts as a remote error, and its
            // Description is put into the message.
            DataObject answerDO = PortalService.SendMessage(xml.Xml, rs);

            // Holds the final progress message. It is also set for the unchanged case below, which
            // adds no error, so the finally block shows that text instead of the generic
            // completion message.
            String errorMessageString = null;

            try
            {
                if (answerDO.Name != "branch_states")
                {
                    errorMessageString = MessageForBranch(string.Format("Ошибка в процессе StateNumber_Address на удаленном сервере: {0}",
                     answerDO.GetString("Description", true)), rb);
                    rsp.AddError(errorMessageString, "Получение территорий обслуживания");
                    return;
                }
                String territory_hash = null;

                if (answerDO.Contains("hash"))
                {
                    territory_hash = answerDO.GetString("hash");
                    var old_territory_hash = rb.TerritoryHash.IsNull ? null : rb.TerritoryHash.Value;

                    // Equal hashes skip the whole reload only when neither RewriteWithSameHash nor
                    // the override is set. For example, stored and incoming hash both "a1", with
                    // the parameter false and no override, returns here and leaves all states and
                    // the stored hash as they are. An answer without a hash never skips.
                    if (territory_hash == old_territory_hash && !this.RewriteWithSameHash && !ignoreRewriteFlag)
                    {
                        errorMessageString = MessageForBranch("Процесс получения территорий обслуживания успешно завершен (БЕЗ ИЗМЕНЕНИЙ).", rb);
                        return;
                    }
                }

                currentProgressPercent = RemoteServerProcessHandler.loadInformationProcentValue;

                this.IndicateProcessBySubProcess(process, currentProgressPercent, rsp, MessageForBranch("Обработка территорий обслуживания...", rb));

                // Loads every stored state of this branch with its number, profile, remote id and
                // both child collections. For matched states those collections are emptied and
                // rebuilt below.
                Criteria crit = new Criteria();
                crit.Add(new Criterion(new Path(REMOTE_BRANCH_STATE.sipRemoteBranch), new BaseObjectOperand(rb)));

                Query q = new Query("DORVEZO.REMOTE_BRANCH_STATE", crit);

                q.ReturnAttributes.Add(REMOTE_BRANCH_STATE.siaState);
                q.ReturnAttributes.Add(REMOTE_BRANCH_STATE.siaStateProfile);
                q.ReturnAttributes.Add(REMOTE_BRANCH_STATE.siaRemoteStateID);
                q.ReturnAttributes.Add(REMOTE_BRANCH_STATE.sicBranchTerritorys);
                q.ReturnAttributes.Add(REMOTE_BRANCH_STATE.sicStatePersonnels);

                QueryResult qr = q.Run();

                // Keyed by state number. Two stored states with one number make Add throw, which
                // ends the sub-step in the catch block. Entries still here after the loop are
                // states the answer did not match, and they are deleted below.
                var remoteStatePersonnels = new Dictionary<int, REMOTE_BRANCH_STATE>();
                foreach (REMOTE_BRANCH_STATE remoteStatePersonnel in qr)
                {
                    remoteStatePersonnels.Add(remoteStatePersonnel.State.Value, remoteStatePersonnel);
                }

                DataObjectList states = answerDO.GetList("states");

                // Three batches are filled during the loop and run in a fixed order at the end:
                // state saves and card detachments first, then card re-links, then state
                // deletions.
                Process kernelSaveProcess = new Process("BLANK_PROCESS");
                Process kernelBranchStateSaveProcess = new Process("BLANK_PROCESS");
                Process kernelRemoteBranchStateDelete = new Process("BLANK_PROCESS");

                // States kept or created in this run, keyed by number. The map catches duplicate
                // numbers in the answer and is used afterwards to re-link card-file rows.
                Dictionary<int, REMOTE_BRANCH_STATE> hashRBS = new Dictionary<int, REMOTE_BRANCH_STATE>();

                if (states.Count > 0)
                {
                    // Spreads the middle 40 percent over the answer's states; 4 states advance the
                    // sub-step by 10 each, from 30 to 70.
                    double part = (((double)100 - RemoteServerProcessHandler.loadInformationProcentValue - RemoteServerProcessHandler.saveInformationProcentValue) / states.Count);
                    
                    int stateCount = 0;
                    foreach (DataObject state in states)
                    {
                        currentProgressPercent += part;
                        this.IndicateProcessBySubProcess(process, currentProgressPercent, rsp, MessageForBranch("Обработка территорий обслуживания...", rb));

                        int number = state.GetInt("number");
                        // This number is skipped before matching, so a stored state with it stays
                        // in remoteStatePersonnels and is deleted below.
                        if (number == 911)
                        {//Обрабатывается только на сервере
                            continue;
                        }

                        Guid id = Guid.Empty;

                        // States without an id are ignored in the same way, so a stored state with
                        // that number is deleted too.
                        if (state.Contains("id"))
                        {
                            id = state.GetGuid("id");
                            string profile = state.GetString("state_profile", true);

                            REMOTE_BRANCH_STATE remoteBranchState;

                            // A stored state with this number is reused. Its remote id and profile
                            // are overwritten, its personnel and territory children are emptied
                            // for rebuilding, and it moves from the to-delete map to the kept map.
                            if (remoteStatePersonnels.TryGetValue(number, out remoteBranchState))
                            {
                                remoteBranchState.RemoteStateID.Value = id;
                                remoteBranchState.StateProfile.Value = profile;
                                remoteBranchState.StatePersonnels.RemoveAll();
                                remoteBranchState.BranchTerritorys.RemoveAll();

                                hashRBS.Add(number, remoteBranchState);
                                remoteStatePersonnels.Remove(number);
                            }
                            else
                            {
                                // This check runs only for numbers with no stored match. A matched
                                // number has already left the stored map, so a second answer state
                                // with that number also lands here, where it is reported as a
                                // duplicate and skipped.
                                if (hashRBS.TryGetValue(number, out remoteBranchState))
                                {
                                    string errorMessage = MessageForBranch(String.Format("С удаленного сервера пришли два участка с одинаковым номером '{0}'. Обработан только первый.", number), rb);
                                    rsp.AddError(errorMessage, "Получение территорий обслуживания");
                                    continue;
                                }

                                // A new state, created in the branch's apartment and bound to this
                                // branch.
                                remoteBranchState = (REMOTE_BRANCH_STATE)rb.Apartment.GetInstance("DORVEZO.REMOTE_BRANCH_STATE", true);

                                remoteBranchState.RemoteBranch = rb.GetTheSame<REMOTE_BRANCH>();
                                remoteBranchState.StateProfile.Value = profile;
                                remoteBranchState.State.Value = number;
                                remoteBranchState.RemoteStateID.Value = id;

                                hashRBS.Add(number, remoteBranchState);
                            }

                            // Each address range is resolved by its KLADR code to a local street,
                            // then district, then city, falling back to the remote server. An
                            // unresolved code adds an error and no territory row, but the other
                            // ranges of the state are still processed.
                            DataObjectList addresses = state.GetList("state_addrs");
                            foreach (DataObject address in addresses)
                            {
                                CITY cityEntity = null;
                                String cityName = null;
                                DISTRICT district = null;
                                String districtName = null;
                                STREET street = null;
                                String streetName = null;

                                string kladr_code = address.GetString("kladr_code");
                                string houses = address.GetString("houses", true);
                                bool isKladrGet = false;

                                // The code is padded by TrueCode before the lookup. The read is
                                // uncommitted, and only the first row ordered by ActualStatus is
                                // taken.
                                Query q_street = new Query("DORVEZO.STREET", new Criterion(STREET.siaCode, new ConstOperand(TrueCode(kladr_code))));
                                q_street.IsolationLevel = IsolationLevel.ReadUncommitted;
                                q_street.ReturnAttributes.Add(new Path(STREET.sipDistrict, DISTRICT.siaName));
                                q_street.ReturnAttributes.Add(new Path(STREET.sipCity, CITY.siaName));
                                q_street.ReturnAttributes.Add(new Path(STREET.siaName));
                                q_street.AddLexemToOrderBy(STREET.siaActualStatus);
                                q_street.Top = 1;
                                qr = q_street.Run();
                                // A street also brings its district and city with their names, so
                                // one territory row can carry all three levels.
                                if (qr.Count > 0)
                                {
                                    isKladrGet = true;
                                    street = (STREET)qr[0];
                                    streetName = street.Name.Value;
                                    district = street.District;
                                    districtName = street.District == null ? null : street.District.Name.Value;
                                    cityEntity = street.City;
                                    cityName = street.City == null ? null : street.City.Name.Value;
                                }

                                if (!isKladrGet)
                                {
                                    Query q_district = new Query("DORVEZO.DISTRICT", new Criterion(DISTRICT.siaCode, new ConstOperand(TrueCode(kladr_code))));
                                    q_district.IsolationLevel = IsolationLevel.ReadUncommitted;
                                    q_district.ReturnAttributes.Add(new Path(DISTRICT.siaName));
                                    q_district.ReturnAttributes.Add(new Path(DISTRICT.sipCity, CITY.siaName));
                                    q_district.AddLexemToOrderBy(DISTRICT.siaActualStatus);
                                    q_district.Top = 1;
                                    qr = q_district.Run();
                                    if (qr.Count > 0)
                                    {
                                        isKladrGet = true;
                                        district = (DISTRICT)qr[0];
                                        districtName = district.Name.Value;
                                        cityEntity = district.City;
                                        cityName = district.City.Name.Value;
                                    }
                                }

                                if (!isKladrGet)
                                {
                                    Query q_city = new Query("DORVEZO.CITY", new Criterion(CITY.siaCode, new ConstOperand(TrueCode(kladr_code))));
                                    q_city.IsolationLevel = IsolationLevel.ReadUncommitted;
                                    q_city.ReturnAttributes.Add(new Path(CITY.siaName));
                                    q_city.AddLexemToOrderBy(CITY.siaActualStatus);
                                    q_city.Top = 1;
                                    qr = q_city.Run();
                                    if (qr.Count > 0)
                                    {
                                        isKladrGet = true;
                                        cityEntity = (CITY)qr[0];
                                        cityName = cityEntity.Name.Value;
                                    }
                                }

                                // The remote fallback passes no type, so GetKLADRRecord saves the
                                // fetched entity at once. Only that one level is filled in, with
                                // no parent district or city on the territory.
                                if(!isKladrGet)
                                {
                                    BaseObject bo = null;
                                    if (GetKLADRRecord(kladr_code, rs, ref bo))
                                    {
                                        if (bo is STREET)
                                        {
                                            street = (STREET)bo;
                                            streetName = street.Name.Value;
                                            isKladrGet = true;
                                        }
                                        else if (bo is DISTRICT)
                                        {
                                            district = (DISTRICT)bo;
                                            districtName = district.Name.Value;
                                            isKladrGet = true;
                                        }
                                        else if (bo is CITY)
                                        {
                                            cityEntity = (CITY)bo;
                                            cityName = cityEntity.Name.Value;
                                            isKladrGet = true;
                                        }
                                    }
                                }

                                // Houses are stored with semicolons turned into commas, so "1;3;5"
                                // becomes "1,3,5".
                                if (isKladrGet)
                                {
                                    BRANCH_TERRITORY bt = (BRANCH_TERRITORY)remoteBranchState.BranchTerritorys.AddNewChild();

                                    if (street != null)
                                    {
                                        bt.Street = street;
                                        bt.StreetName.Value = streetName;
                                    }

                                    if (district != null)
                                    {
                                        bt.District = district;
                                        bt.DistrictName.Value = districtName;
                                    }

                                    if (cityEntity != null)
                                    {
                                        bt.City = cityEntity;
                                        bt.CityName.Value = cityName;
                                    }
                                    houses = houses.Replace(';', ',');
                                    bt.Houses.Value = houses;
                                    stateCount++;
                                    continue;
                                }
                                
                                // Reached only after all four lookups failed, including for
                                // non-numeric codes, which GetKLADRRecord refuses without asking
                                // the server.
                                string errMessage = MessageForBranch(String.Format("Ошибка при парсинге адресов. Не найден объект в КЛАДРе с кодом '{0}', участок {1}. Код должен быть числом. Не удалось получить эту запись с удаленного сервера.", kladr_code, number), rb);
                                rsp.AddError(errMessage, "Получение территорий обслуживания");
                            }

                            DataObjectList posts;
                            // Posts are optional. A post is linked only when it names a
                            // speciality, its doctor SNILS passes validation and the personnel
                            // holder finds a matching post. The second person is attached only if
                            // that SNILS is valid and found as well. Posts failing these checks
                            // are skipped without an error.
                            if (state.TryGetList("state_posts", out posts))
                            {
                                foreach (DataObject post in posts)
                                {
                                    PERSONNEL_LPU personnelLpu = null;
                                    PERSONNEL personnel = null;

                                    string doctorSnils = post.GetString("post_snils", true);
                                    string post_spec = post.GetString("post_spec", true);
                                    string strInvalidReason;

                                    if (!String.IsNullOrEmpty(post_spec) && U.IsSnilsValid(doctorSnils, out strInvalidReason, false))
                                    {
                                        personnelLpu = PersonnelHolder.CurrentHolder.GetStateSpeciality(doctorSnils, post_spec);

                                        if (personnelLpu != null)
                                        {
                                            STATE_PERSONNEL statePersonnel = (STATE_PERSONNEL)remoteBranchState.StatePersonnels.AddNewChild();
                                            statePersonnel.PersonnelDoctor = personnelLpu.GetTheSame<PERSONNEL_LPU>();

                                            string sisterSnils = post.GetString("sister_snils", true);

                                            if (U.IsSnilsValid(sisterSnils, out strInvalidReason, false))
                                            {
                                                personnel = PersonnelHolder.CurrentHolder.GetSnils(sisterSnils);

                                                if (personnel != null)
                                                {
                                                    statePersonnel.PersonnelSister = personnel.GetTheSame<PERSONNEL>();
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // The saving share starts at 70, however many states were processed.
                currentProgressPercent = 100 - RemoteServerProcessHandler.saveInformationProcentValue;

                this.IndicateProcessBySubProcess(process, currentProgressPercent, rsp, MessageForBranch("Сохранение территорий обслуживания...", rb));

                foreach (KeyValuePair<int, REMOTE_BRANCH_STATE> branchStateKvp in hashRBS)
                {
                    // Kept and new states go into the first batch as whole saves, together with
                    // their rebuilt children.
                    kernelSaveProcess.Add(SaveProcess.Create(branchStateKvp.Value));
                }

                // Card-file rows still pointing at states that are about to be deleted are
                // detached in the first batch, so the deletions, which run last, find no rows
                // referring to them.
                if (remoteStatePersonnels.Count > 0)
                {
                    Query q_card = new Query("DORVEZO.CARD_FILE_STATE",
                        new Criterion(CARD_FILE_STATE.sipRemoteBranchState,
                        new ConstOperand(
                            remoteStatePersonnels.Select(r => (r.Value).RemoteBranchStateID.Value).ToArray()),
                            CriterionOperator.C_IN));
                    qr = q_card.Run();
                    if (qr.Count > 0)
                    {
                        foreach (CARD_FILE_STATE cardState in qr)
                        {
                            cardState.RemoteBranchState = null;
                            kernelSaveProcess.Add(KernelUpdateProcess.Create(cardState));
                        }
                    }

                    foreach (KeyValuePair<int, REMOTE_BRANCH_STATE> remoteStatePersonnel in remoteStatePersonnels)
                    {
                        kernelRemoteBranchStateDelete.Add(DeleteProcess.Create(remoteStatePersonnel.Value));
                    }
                }

                // Card-file rows of this branch that have no state, but carry a number present in
                // the kept map, are linked to the state with that number. The query runs before
                // any batch, so it sees only rows that were already without a state before this
                // call.
                if (hashRBS.Count > 0)
                {
                    Criteria ct_card_state = new Criteria();

                    ct_card_state.Add(new Criterion(
                        CARD_FILE_STATE.sipRemoteBranchState, new ConstOperand()));

                    ct_card_state.Add(new Criterion(
                        CARD_FILE_STATE.siaStateNumber,
                        new ConstOperand(hashRBS.Keys.ToArray()), CriterionOperator.C_IN));

                    ct_card_state.Add(new Criterion(
                        new Path(CARD_FILE_STATE.sipCardFileRemoteBranch, CARD_FILE_REMOTE_BRANCH.sipRemoteBranch),
                        new BaseObjectOperand(rb)));

                    Query q_card = new Query("DORVEZO.CARD_FILE_STATE", ct_card_state);
                    q_card.ReturnAttributes.Add(CARD_FILE_STATE.siaStateNumber);
                    q_card.IsolationLevel = IsolationLevel.ReadUncommitted;

                    qr = q_card.Run();
                    if (qr.Count > 0)
                    {
                        foreach (CARD_FILE_STATE cardState in qr)
                        {
                            int stateNumber = cardState.StateNumber.Value;

                            // The number is always a key of hashRBS, because the query filters on
                            // those keys.
                            cardState.RemoteBranchState = hashRBS[stateNumber].GetTheSame<REMOTE_BRANCH_STATE>();
                            kernelBranchStateSaveProcess.Add(KernelUpdateProcess.Create(cardState));
                        }
                    }
                }
                // The order matters: states must be saved before card rows refer to them, and card
                // rows must be detached before their states are deleted.
                kernelSaveProcess.Run();
                kernelBranchStateSaveProcess.Run();
                kernelRemoteBranchStateDelete.Run();

                // The hash is stored only after all batches have run, compared without regard to
                // case. An exception skips this step, so the next run reloads even if the hash is
                // unchanged. An answer without a hash stores null.
                if (rb.TerritoryHash.IsNull || (string.Compare(rb.TerritoryHash.Value, territory_hash, true) != 0))
                {
                    rb.TerritoryHash.Value = territory_hash;
                    rb.Save();
                }
            }
            catch (Exception ex)
            {
                // Any exception during processing or saving ends the sub-step with the full
                // exception text as the error. Batches that already ran are not undone here.
                errorMessageString = MessageForBranch("Процесс получения территорий обслуживания завершен (c ОШИБКАМИ).", rb);
                rsp.AddError(ex.ToString(), "Получение территорий обслуживания");
            }
            finally
            {
                // Every path through the try ends with one report at 100, showing the error or
                // unchanged message when one was set.
                if (String.IsNullOrEmpty(errorMessageString))
                {
                    this.IndicateProcessBySubProcess(process, 100, rsp, MessageForBranch("Процесс получения территорий обслуживания завершен.", rb));
                }
                else
                {
                    this.IndicateProcessBySubProcess(process, 100, rsp, errorMessageString);
                }
            }

        }

        /// <summary>
        /// Refreshes the personnel posts of one branch. Persons are matched by SNILS, posts by
        /// remote post id, and specialities and post types by code and name, created when missing.
        /// Posts of this branch that the answer no longer lists are frozen and deactivated.
        /// Inserts, updates, link deletions and freezes are collected in one batch run at the end,
        /// while new specialities and post types are saved at once.
        /// </summary>
        private void GetPersonnel(VCLib.Common.Process process, VCLib.Common.ProcessOutput processOutput, REMOTE_BRANCH rb, RSProcessState rsp)
        {
            // Set before any check, so the doctor-count procedure is queued even when this
            // sub-step fails or is refused.
            NeedUpdateDoctorTable = true;
            double currentProgressPercent = 0;

            this.IndicateProcessBySubProcess(process, currentProgressPercent, rsp, MessageForBranch("Получение персонала с удаленного сервера", rb));

            REMOTE_SERVERS rs = RemoteServerHolder.CurrentHolder.GetValue(rb.RemoteLpu.RemoteServers.RemoteServersID.Value, true);
            if (rs == null || !RemoteServerStateHolder.CurrentHolder.IsOnline(rs))
            {
                string errMessage = MessageForBranch("Удаленный сервер неактивен или недоступен", rb);

                rsp.AddError(errMessage, "Получение персонала");
                this.IndicateProcessBySubProcess(process, 100.0, rsp, errMessage);

                return;
            }

            // The branch's Services bit mask must contain the personnel bit. Without it no request
            // is sent, and one error is recorded.
            if ((rb.Services.Value & GEst_Message.SerivesRemoteBranch.GetPersonnel) == 0)
            {
                string errMessage = MessageForBranch("Запрос не выполнен! У филиала нет разрешения для запроса.", rb);

                rsp.AddError(errMessage, "Получение персонала");
                this.IndicateProcessBySubProcess(process, 100.0, rsp, errMessage);

                return;
            }

            rsp.RS = rs;

            DataObject xml = DataObject.GetNewInstance("get_workers");
            xml.SetString("lpu_code", rb.RemoteLpu.LpuCode.Value);
            xml.SetString("branch_code", rb.Code.Value);

            DataObject answerDO = PortalService.SendMessage(xml.Xml, rs);

            String errorMessageString = null;

            try
            {
                if (answerDO.Name != "workers")
                {
                    errorMessageString = MessageForBranch(string.Format("Ошибка в методе получения персонала на удаленном сервере: {0}",
                        answerDO.GetString("Description", true)), rb);

                    rsp.AddError(errorMessageString, "Получение персонала");
                    return;
                }

                DataObjectList workers;
                String personnel_hash = null;

                Process kernelSaveProcess = new Process("BLANK_PROCESS");

                // A missing or empty workers list skips all matching and freezing, so stored posts
                // stay as they are. Only the hash step and the batch below run.
                if (answerDO.TryGetList("workers", out workers) && workers.Count > 0)
                {
                    currentProgressPercent = RemoteServerProcessHandler.loadInformationProcentValue;

                    this.IndicateProcessBySubProcess(process, currentProgressPercent, rsp, MessageForBranch("Обработка персонала...", rb));

                    // Stored posts of this branch's LPU across all its branches, loaded with their
                    // service links, person SNILS, post type and speciality. They are keyed by
                    // remote post id, and the first row wins when ids repeat.
                    Dictionary<Guid, PERSONNEL_LPU> existingRemotePersonnels = new Dictionary<Guid, PERSONNEL_LPU>();
                    // Remote post ids seen in this answer. Stored posts missing from it are frozen
                    // after the loop.
                    HashSet<Guid> incomingRemotePersonnelIDs = new HashSet<Guid>();

                    Criteria rpCrit = new Criteria();
                    rpCrit.Add(new Criterion(PERSONNEL_LPU.sipRemoteLpu, new BaseObjectOperand(rb.RemoteLpu)));
                    rpCrit.Add(new Criterion(
                        new Path(PERSONNEL_LPU.siaRemotePostID), new ConstOperand(), true));

                    Query q = new Query("DORVEZO.PERSONNEL_LPU", rpCrit);

                    q.ReturnAttributes.Add(Step.All);
                    q.ReturnAttributes.Add(new Path(PERSONNEL_LPU.sicMedicalServicePersonnelLinkss,
                        MEDICAL_SERVICE_PERSONNEL_LINKS.sipRemoteBranchMedicalService,
                        REMOTE_BRANCH_MEDICAL_SERVICE.siaMedicalServiceIDRemoteBranch));
                    q.ReturnAttributes.Add(new Path(PERSONNEL_LPU.sipPersonnel, PERSONNEL.siaSnils));
                    q.ReturnAttributes.Add(new Path(PERSONNEL_LPU.sipPostType, POST_TYPE.siaName));
                    q.ReturnAttributes.Add(new Path(PERSONNEL_LPU.sipPostType, POST_TYPE.siaCode));
                    q.ReturnAttributes.Add(new Path(PERSONNEL_LPU.sipSpeciality, SPECIALITY.siaCode));
                    q.ReturnAttributes.Add(new Path(PERSONNEL_LPU.sipSpeciality, SPECIALITY.siaName));

                    QueryResult qr = q.Run();
                    foreach (PERSONNEL_LPU personnelLpu in qr)
                    {
                        if (!existingRemotePersonnels.ContainsKey(personnelLpu.RemotePostID.Value))
                        {
                            existingRemotePersonnels.Add(personnelLpu.RemotePostID.Value, personnelLpu);
                        }
                    }

                    // Spreads 40 percent over the workers. Only workers that pass the name and
                    // SNILS checks reach the increment at the end of the block, so rejected
                    // workers don't advance the bar.
                    double part = (((double)100 - RemoteServerProcessHandler.loadInformationProcentValue - RemoteServerProcessHandler.saveInformationProcentValue) / workers.Count);

                    // snils_list rejects a second worker with the same SNILS. hashSnils maps a
                    // SNILS to the person object used for it, so several posts of one worker share
                    // that object, and a new person is inserted once.
                    HashSet<string> snils_list = new HashSet<string>();
                    Dictionary<string, PERSONNEL> hashSnils = new Dictionary<string, PERSONNEL>();
                    
                    foreach (DataObject worker in workers)
                    {
                        // Last and first names are trimmed and capitalised by Helper. A worker
                        // with either name empty is skipped without an error.
                        string lastname = worker.GetString("lastname").Trim();
                        lastname = Helper.UppercaseFirst(lastname);
                        if (!String.IsNullOrEmpty(lastname))
                        {
                            string firstname = worker.GetString("firstname").Trim();
                            firstname = Helper.UppercaseFirst(firstname);
                            if (!String.IsNullOrEmpty(firstname))
                            {
                                string fathername = worker.GetString("fathername", true).Trim();
                                fathername = Helper.UppercaseFirst(fathername);
                                string snils = worker.GetString("snils", true);
                                string reason;
                                // An invalid SNILS skips the worker, with an error naming the
                                // person and the validator's reason.
                                if (!U.IsSnilsValid(snils, out reason, false))
                                {
                                    rsp.AddError(MessageForBranch(string.Format(
                                        $"Сотрудник: {lastname} {firstname} {fathername} не загружен. Причина: {reason}.", snils), rb), "Получение персонала");
                                    continue;
                                }

                                if (!snils_list.Add(snils))
                                {
                                    rsp.AddError(MessageForBranch(string.Format("При обработке врачей пришли врачи с одинаковыми СНИЛС ({0}). Был обработан первый.",
                                        snils), rb), "Получение персонала");
                                    continue;
                                }

                                DataObjectList posts;
                                if (worker.TryGetList("posts", out posts))
                                {
                                    foreach (DataObject post in posts)
                                    {
                                        if (post.Contains("postid"))
                                        {
                                            Guid postid = post.GetGuid("postid");

                                            string profile = post.GetString("profile", true).Trim();

                                            string spec_name = post.GetString("spec_name", true).Trim().Replace('ё', 'е');
                                            string post_type_name = post.GetString("post_type_name", true).Trim().Replace('ё', 'е');
                                            string spec_code = post.GetString("spec_code", true).Trim();
                                            string post_type_code = post.GetString("post_type_code", true).Trim();

                                            // Posts lacking any of the four codes and names are
                                            // skipped without an error.
                                            if (!String.IsNullOrEmpty(spec_name) && !String.IsNullOrEmpty(post_type_name) &&
                                                !String.IsNullOrEmpty(spec_code) && !String.IsNullOrEmpty(post_type_code))
                                            {//Обработка полей (Остальные пропускаем - остануться NULL)
                                                // Specialities are keyed by lower-cased code and
                                                // name joined by an underscore: code "105" and name
                                                // "Кардиолог" give "105_кардиолог". Names had ё
                                                // replaced by е first, so both spellings meet one
                                                // entry. A missing speciality is created and saved
                                                // at once, outside the batch.
                                                string specUnionCode = String.Format("{0}_{1}", spec_code, spec_name).ToLowerInvariant();
                                                SPECIALITY spec = SpecialityHolder.CurrentHolder.GetValue(specUnionCode, true);
                                                if (spec == null)
                                                {
                                                    spec = (SPECIALITY)rb.Apartment.GetInstance("DORVEZO.SPECIALITY", true);
                                                    spec.Code.Value = spec_code.Trim();
                                                    spec.Name.Value = spec_name.Trim();
                                                    spec.Save();
                                                }

                                                // The group code must exist in the PostTypeGroup
                                                // enum. Otherwise the post is skipped with an error
                                                // that, unlike the others, is not tagged with the
                                                // branch.
                                                var post_type_group_code = post.GetInt("post_type_group_code");

                                                BaseObject postGroup =
                                                    ((BaseEnumHolder)BaseEnumHolder.CurrentHolder)["PostTypeGroup"].TYPES_OF_ENUM.FirstOrDefault(
                                                        e => ((VCLib.Entities.ENUMS)e).Code.Value == post_type_group_code);
                                                if (postGroup == null)
                                                {
                                                    rsp.AddError(string.Format("В Enum-e PostTypeGroup не нашлось значение с кодом {0}", post_type_group_code),
                                                        string.Format("{0}.GetPersonnel", process.Name));
                                                    continue;
                                                }

                                                // Post types use the same lower-cased code_name key.
                                                // A missing one is created with its enum group and
                                                // saved at once.
                                                string postUnionCode = String.Format("{0}_{1}", post_type_code, post_type_name).ToLowerInvariant();
                                                POST_TYPE postType = PostTypeHolder.CurrentHolder.GetValue(postUnionCode, true);

                                                if (postType == null)
                                                {
                                                    postType = (POST_TYPE)rb.Apartment.GetInstance("DORVEZO.POST_TYPE", true);
                                                    postType.Code.Value = post_type_code;
                                                    postType.Name.Value = post_type_name;
                                                    postType.PostTypeGroup = ((BaseEnumHolder)BaseEnumHolder.CurrentHolder)["PostTypeGroup",
                                                        post_type_group_code];
                                                    postType.Save();
                                                }

                                                PERSONNEL personnel = null;
                                                PERSONNEL_LPU personnelLpu;

                                                // A person is looked up in this order: the one
                                                // already used for this SNILS in this answer, then
                                                // the personnel holder, then a query by SNILS.
                                                if (!hashSnils.TryGetValue(snils, out personnel))
                                                {
                                                    personnel = PersonnelHolder.CurrentHolder.GetSnils(snils);

                                                    if (personnel == null)
                                                    {
                                                        Query pq = new Query("DORVEZO.PERSONNEL",
                                                            new Criterion(new Path(PERSONNEL.siaSnils),
                                                            new ConstOperand(snils)));

                                                        pq.ReturnAttributes.Add(PERSONNEL.siaLastName);
                                                        pq.ReturnAttributes.Add(PERSONNEL.siaFirstName);
                                                        pq.ReturnAttributes.Add(PERSONNEL.siaFatherName);

                                                        QueryResult r = pq.Run();

                                                        if (r.Count > 0)
                                                        {
                                                            personnel = (PERSONNEL)r[0];
                                                        }
                                                    }
                                                }

                                                // A stored post with this remote id keeps its own
                                                // person even when the SNILS resolved to someone
                                                // else, so the remote post id takes precedence over
                                                // the SNILS.
                                                if (existingRemotePersonnels.TryGetValue(postid, out personnelLpu))
                                                {
                                                    if (!BaseObject.Equals(personnelLpu.Personnel, personnel))
                                                    {
                                                        personnel = personnelLpu.Personnel;
                                                    }
                                                }

                                                // When no person is found, a new one is queued for
                                                // insert with the answer's names and SNILS. An
                                                // existing person gets all three names overwritten
                                                // when any one differs ignoring case; "IVANOV"
                                                // against "Ivanov" counts as equal and changes
                                                // nothing.
                                                if (personnel == null)
                                                {
                                                    personnel = (PERSONNEL)BaseObject.GetInstance("DORVEZO.PERSONNEL", true);
                                                    personnel.LastName.Value = lastname;
                                                    personnel.FirstName.Value = firstname;
                                                    personnel.FatherName.Value = fathername;
                                                    personnel.Snils.Value = snils;

                                                    kernelSaveProcess.Add(new Process("KERNEL_INSERT", personnel));
                                                }
                                                else
                                                {
                                                    bool lastNameEqual = String.Compare(personnel.LastName.Value, lastname, true) == 0;
                                                    bool firstNameEqual = String.Compare(personnel.FirstName.Value, firstname, true) == 0;
                                                    bool fatherNameEqual = String.Compare(personnel.FatherName.Value, fathername, true) == 0;
                                                    if (!lastNameEqual || !firstNameEqual || !fatherNameEqual)
                                                    {
                                                        personnel.LastName.Value = lastname;
                                                        personnel.FirstName.Value = firstname;
                                                        personnel.FatherName.Value = fathername;
                                                    }
                                                }

                                                // A new post is attached to the person with post
                                                // type, speciality, LPU, branch and a zero rating.
                                                // If the person is new too, the post's insert waits
                                                // for the person's insert.
                                                if (personnelLpu == null)
                                                {
                                                    personnelLpu = (PERSONNEL_LPU) personnel.PersonnelLpus.AddNewChild();

                                                    personnelLpu.PostType = postType.GetTheSame<POST_TYPE>();
                                                    personnelLpu.Speciality = spec.GetTheSame<SPECIALITY>();
                                                    personnelLpu.RemoteLpu = rb.RemoteLpu.GetTheSame<REMOTE_LPU>();
                                                    personnelLpu.RemoteBranch = rb.GetTheSame<REMOTE_BRANCH>();
                                                    personnelLpu.Rating.Value = 0.0M;
                                                    personnelLpu.RatingCountVotes.Value = 0;

                                                    Process postProcess = new Process("KERNEL_INSERT", personnelLpu);
                                                    if (personnel.IsNew)
                                                    {
                                                        postProcess.SetDependencyOn("KERNEL_INSERT", personnel);
                                                    }

                                                    kernelSaveProcess.Add(postProcess);
                                                }
                                                else
                                                {
                                                    // For a stored post, type, speciality and branch are
                                                    // replaced only when their ids differ.
                                                    if (personnelLpu.PostType.PostTypeID.Value != postType.PostTypeID.Value)
                                                    {
                                                        personnelLpu.PostType = postType.GetTheSame<POST_TYPE>();
                                                    }

                                                    if (personnelLpu.Speciality.SpecialityID.Value != spec.SpecialityID.Value)
                                                    {
                                                        personnelLpu.Speciality = spec.GetTheSame<SPECIALITY>();
                                                    }

                                                    if (personnelLpu.RemoteBranch.RemoteBranchID.Value != rb.RemoteBranchID.Value)
                                                    {//Изменился филиал (филиалы перекинули)
                                                        personnelLpu.RemoteBranch = rb.GetTheSame<REMOTE_BRANCH>();
                                                    }
                                                }

                                                if (!hashSnils.ContainsKey(snils))
                                                {
                                                    hashSnils.Add(snils, personnel);
                                                }


                                                // Frozen posts stop here. They are neither
                                                // reactivated nor queued for update, and their
                                                // remote id is not recorded as seen.
                                                if (personnelLpu.IsFrozen.Value)
                                                {//Замороженных не обрабатываем
                                                    continue;
                                                }

                                                if (!personnelLpu.IsActive.Value)
                                                {
                                                    personnelLpu.IsActive.Value = true;
                                                }

                                                // Profile, remote post id, permission and start date
                                                // take the answer's values when they differ. The end
                                                // date is cleared when the answer gives none.
                                                if (personnelLpu.Profile.IsNull)
                                                {
                                                    personnelLpu.Profile.Value = profile;
                                                }
                                                else if (personnelLpu.Profile.Value != profile)
                                                {
                                                    personnelLpu.Profile.Value = profile;
                                                }

                                                if (personnelLpu.RemotePostID.IsNull || personnelLpu.RemotePostID.Value.CompareTo(postid) != 0)
                                                {
                                                    personnelLpu.RemotePostID.Value = postid;
                                                }

                                                if (post.Contains("permission"))
                                                {
                                                    int permission = post.GetInt("permission");
                                                    if (personnelLpu.Permission.IsNull || personnelLpu.Permission.Value != permission)
                                                    {
                                                        personnelLpu.Permission.Value = permission;
                                                    }
                                                }

                                                if (post.Contains("datebegin"))
                                                {
                                                    DateTime datebegin = post.GetDateTime("datebegin");
                                                    if (personnelLpu.DateBegin.IsNull || datebegin != personnelLpu.DateBegin.Value)
                                                    {
                                                        personnelLpu.DateBegin.Value = datebegin;
                                                    }
                                                }

                                                if (post.Contains("dateend"))
                                                {
                                                    DateTime dateend = post.GetDateTime("dateend");
                                                    if (personnelLpu.DateEnd.IsNull || dateend != personnelLpu.DateEnd.Value)
                                                    {
                                                        personnelLpu.DateEnd.Value = dateend;
                                                    }
                                                }
                                                else
                                                {
                                                    personnelLpu.DateEnd.IsNull = true;
                                                }

                                                // Актуализация отпусков
                                                if (personnelLpu.IsNew)
                                                {
                                                    // врач новый в системе
                                                    foreach (DataObject doHoliday in worker.GetList("holidays"))
                                                    {
                                                        DateTime begin = doHoliday.GetDateTime("begin");
                                                        DateTime end = doHoliday.GetDateTime("end");

                                                        // Another new post of the person has added it already.
                                                        if (personnelLpu.Personnel.PersonnelLpuHolidays.OfType<PERSONNEL_LPU_HOLIDAY>().Any(h => h.StartDate.Value == begin && rb.RemoteLpu.EqualsTo(h.RemoteLpu)))
                                                            continue;

                                                        // The holiday is stored on the person and tagged
                                                        // with this LPU, so later posts of the same person
                                                        // in this answer find it through the check above.
                                                        PERSONNEL_LPU_HOLIDAY personnelHoliday = (PERSONNEL_LPU_HOLIDAY)personnelLpu.Personnel.PersonnelLpuHolidays.AddNewChild();
                                                        personnelHoliday.StartDate.Value = begin;
                                                        personnelHoliday.EndDate.Value = end;

                                                        personnelHoliday.RemoteLpu = rb.RemoteLpu.GetTheSame<REMOTE_LPU>();
                                                    }
                                                }
                                                else
                                                {
                                                    // врач уже был в системе
                                                    SortedList<DateTime, PERSONNEL_LPU_HOLIDAY> locHolidays = new SortedList<DateTime, PERSONNEL_LPU_HOLIDAY>();

                                                    // Holidays live on the person, not the post; those of
                                                    // this LPU are matched by start date. When they share
                                                    // a start date, only the first is compared.
                                                    foreach (PERSONNEL_LPU_HOLIDAY holiday in personnelLpu.Personnel.PersonnelLpuHolidays)
                                                    {
                                                        if (!locHolidays.ContainsKey(holiday.StartDate.Value) && rb.RemoteLpu.EqualsTo(holiday.RemoteLpu))
                                                        {
                                                            locHolidays.Add(holiday.StartDate.Value, holiday);
                                                        }
                                                    }

                                                    // Trace: stored holidays of this LPU start at A
                                                    // (ending B) and at C; the answer lists A ending B2,
                                                    // and D. A gets its end changed to B2 and stays in
                                                    // the list as modified, D is added as new, and C
                                                    // stays in the list untouched. The cleanup below
                                                    // then removes only C.
                                                    foreach (DataObject doHoliday in worker.GetList("holidays"))
                                                    {
                                                        DateTime begin = doHoliday.GetDateTime("begin");
                                                        DateTime end = doHoliday.GetDateTime("end");

                                                        // A start date not stored yet for this LPU becomes a
                                                        // new holiday for this LPU.
                                                        if (!locHolidays.ContainsKey(begin) || !locHolidays[begin].RemoteLpu.EqualsTo(rb.RemoteLpu.GetTheSame<REMOTE_LPU>()))
                                                        {
                                                            // Отпуск новый
                                                            PERSONNEL_LPU_HOLIDAY personnelHoliday = (PERSONNEL_LPU_HOLIDAY)personnelLpu.Personnel.PersonnelLpuHolidays.AddNewChild();
                                                            personnelHoliday.StartDate.Value = begin;
                                                            personnelHoliday.EndDate.Value = end;

                                                            personnelHoliday.RemoteLpu = rb.RemoteLpu.GetTheSame<REMOTE_LPU>();
                                                        }
                                                        else if (locHolidays[begin].EndDate.Value != end)
                                                        {
                                                            // Изменили конец отпуска
                                                            locHolidays[begin].EndDate.Value = end;
                                                        }
                                                        else if (locHolidays[begin].RemoteLpu.EqualsTo(rb.RemoteLpu.GetTheSame<REMOTE_LPU>()))
                                                        {
                                                            // Отпуск не изменился
                                                            locHolidays.Remove(begin);
                                                        }
                                                    }

                                                    // What remains are stored holidays the answer did
                                                    // not confirm unchanged. Those whose end was changed
                                                    // above are modified and kept; the others are
                                                    // removed from the person.
                                                    foreach (KeyValuePair<DateTime, PERSONNEL_LPU_HOLIDAY> kvpHoliday in locHolidays)
                                                    {
                                                        if (!kvpHoliday.Value.IsModified()) // Удаляем удаленные с сервера отпуска
                                                        {
                                                            personnelLpu.Personnel.PersonnelLpuHolidays.Remove(kvpHoliday.Value);
                                                        }
                                                    }
                                                }

                                                DataObjectList services;

                                                // Service links are synced only when the post
                                                // carries a services list; without it, existing
                                                // links stay. Incoming ids from serice_id are
                                                // matched against local branch services by their
                                                // remote id, a link is added for each found service
                                                // not yet linked, and links to any other service are
                                                // deleted.
                                                if (post.TryGetList("services", out services))
                                                {
                                                    List<Guid> list = new List<Guid>();

                                                    Criteria mq_crit = new Criteria();

                                                    mq_crit.Add(new Criterion(
                                                        new Path(
                                                            REMOTE_BRANCH_MEDICAL_SERVICE.
                                                                siaMedicalServiceIDRemoteBranch),
                                                        new ConstOperand(
                                                            services.OfType<DataObject>().Select(
                                                                obj => obj.GetGuid("serice_id")).ToArray()),
                                                        CriterionOperator.C_IN));

                                                    Query rbmsLoader = new Query("DORVEZO.REMOTE_BRANCH_MEDICAL_SERVICE", mq_crit);

                                                    QueryResult res = rbmsLoader.Run();
                                                    foreach (REMOTE_BRANCH_MEDICAL_SERVICE rbms in res)
                                                    {
                                                        if (!personnelLpu.MedicalServicePersonnelLinkss.OfType<MEDICAL_SERVICE_PERSONNEL_LINKS>().Any(
                                                            mspl =>
                                                                mspl.RemoteBranchMedicalService.
                                                                    RemoteBranchMedicalServiceID.Value ==
                                                                rbms.RemoteBranchMedicalServiceID.Value))
                                                        {
                                                            MEDICAL_SERVICE_PERSONNEL_LINKS link = (MEDICAL_SERVICE_PERSONNEL_LINKS) BaseObject.GetInstance("DORVEZO.MEDICAL_SERVICE_PERSONNEL_LINKS", true);
                                                            link.PersonnelLpu = personnelLpu.GetTheSame<PERSONNEL_LPU>();
                                                            link.RemoteBranchMedicalService = rbms.GetTheSame<REMOTE_BRANCH_MEDICAL_SERVICE>();

                                                            Process linkProcess = new Process("KERNEL_INSERT", link);

                                                            // A link to a new post waits for the post's insert.
                                                            if (personnelLpu.IsNew)
                                                            {
                                                                linkProcess.SetDependencyOn("KERNEL_INSERT", personnelLpu);
                                                            }
                                                            kernelSaveProcess.Add(linkProcess);
                                                        }

                                                        list.Add(rbms.RemoteBranchMedicalServiceID.Value);
                                                    }

                                                    List<MEDICAL_SERVICE_PERSONNEL_LINKS> for_remove = personnelLpu.MedicalServicePersonnelLinkss.OfType<MEDICAL_SERVICE_PERSONNEL_LINKS>().Where(
                                                            mm => !list.Contains(
                                                                mm.RemoteBranchMedicalService.
                                                                    RemoteBranchMedicalServiceID.Value)).Select(
                                                                        mm => mm).ToList();

                                                    // The kept list holds only ids the query found, so
                                                    // links are also deleted when the reported service
                                                    // has no local counterpart.
                                                    for (int i = 0; i < for_remove.Count; i++)
                                                    {
                                                        kernelSaveProcess.Add(new Process("KERNEL_DELETE", for_remove[i]));
                                                    }
                                                }
                                                
                                                // New persons and posts are already queued as
                                                // inserts. Existing ones are queued as updates only
                                                // if something changed.
                                                if (!personnel.IsNew && personnel.IsModified())
                                                {
                                                    kernelSaveProcess.Add(new Process("KERNEL_UPDATE", personnel));
                                                }
                                                if (!personnelLpu.IsNew && personnelLpu.IsModified())
                                                {
                                                    kernelSaveProcess.Add(new Process("KERNEL_UPDATE", personnelLpu));
                                                }

                                                // Recorded only for posts that got this far: all
                                                // four codes present, a known group, and not frozen.
                                                incomingRemotePersonnelIDs.Add(postid);
                                            }
                                        }
                                    }
                                }

                                currentProgressPercent += part;
                                this.IndicateProcessBySubProcess(process, currentProgressPercent, rsp, MessageForBranch("Обработка персонала...", rb));
                            }
                        }
                    }

                    // Freeze pass. Among the stored posts of the whole LPU, only those of this
                    // branch that the answer did not list, and that are active and not frozen, are
                    // frozen and deactivated. Posts of other branches are left for their own
                    // branch's run.
                    foreach (PERSONNEL_LPU personnelLpu in existingRemotePersonnels.Values)
                    {
                        //замороженные не обрабатываем
                        if (!incomingRemotePersonnelIDs.Contains(personnelLpu.RemotePostID.Value) &&
                            personnelLpu.RemoteBranch.EqualsTo(rb) &&
                            !personnelLpu.IsFrozen.Value && personnelLpu.IsActive.Value)
                        {
                            personnelLpu.IsFrozen.Value = true;
                            personnelLpu.IsActive.Value = false;

                            kernelSaveProcess.Add(SaveProcess.Create(personnelLpu));
                        }
                    }
                }

                // Progress jumps to 70 for saving, however far the worker loop got.
                currentProgressPercent = 100 - RemoteServerProcessHandler.saveInformationProcentValue;

                this.IndicateProcessBySubProcess(process, currentProgressPercent, rsp, MessageForBranch("Сохранение персонала...", rb));

                // The branch joins the same batch when its stored hash differs from personnel_hash
                // ignoring case, or is null.
                if (rb.PersonnelHash.IsNull || (string.Compare(rb.PersonnelHash.Value, personnel_hash, true) != 0))
                {
                    rb.PersonnelHash.Value = personnel_hash;
                    kernelSaveProcess.Add(SaveProcess.Create(rb));
                }

                // One run saves everything queued above. The dependencies set on inserts order the
                // person, post and link inserts within it.
                kernelSaveProcess.Run();

                return;
            }
            catch (Exception ex)
            {
                // An exception before the batch runs discards every queued change, while
                // specialities and post types saved earlier stay saved.
                errorMessageString = MessageForBranch("Процесс получения персонала завершен (c ОШИБКАМИ).", rb);

                rsp.AddError(errorMessageString + " : " + ex.ToString(), "Получение персонала");
            }
            finally
            {
                if (String.IsNullOrEmpty(errorMessageString))
                {
                    this.IndicateProcessBySubProcess(process, 100.0, rsp, MessageForBranch("Процесс получения персонала завершен.", rb));
                }
                else
                {
                    this.IndicateProcessBySubProcess(process, 100.0, rsp, errorMessageString);
                }
            }
        }

        /// <summary>
        /// Refreshes one branch's medical services and their costs per age group. Stored branch
        /// services are matched by remote service id, or for rows without one by name, code and
        /// profile. Matched rows are updated; new ones are created, with a new medical service if
        /// none locally has that code and name; unreported rows are deactivated. Frozen services
        /// and frozen costs keep their values.
        /// </summary>
        private void GetServices(VCLib.Common.Process process, VCLib.Common.ProcessOutput processOutput, REMOTE_BRANCH rb, RSProcessState rsp)
        {
            double currentProgressPercent = 0;

            this.IndicateProcessBySubProcess(process, currentProgressPercent, rsp, MessageForBranch("Получение услуг с удаленного сервера", rb));

            REMOTE_SERVERS rs = RemoteServerHolder.CurrentHolder.GetValue(rb.RemoteLpu.RemoteServers.RemoteServersID.Value, true);
            if (rs == null || !RemoteServerStateHolder.CurrentHolder.IsOnline(rs))
            {
                string errMessage = MessageForBranch("Удаленный сервер неактивен или недоступен", rb);

                rsp.AddError(errMessage, "Получение услуг");
                this.IndicateProcessBySubProcess(process, 100.0, rsp, errMessage);

                return;
            }

            rsp.RS = rs;

            DataObject xml = DataObject.GetNewInstance("get_services");
            xml.SetString("lpu_code", rb.RemoteLpu.LpuCode.Value);
            xml.SetString("branch_code", rb.Code.Value);
            DataObject answerDO = PortalService.SendMessage(xml.Xml, rs);
            // This check comes before the answer-name check, so any answer lacking the flag, error
            // answers included, ends here with one report at 100 and no change.
            if (!answerDO.Contains("is_update3"))
            {
                string errMessage = MessageForLpu("Внимание! Для запроса услуг необходимо обновить мис до последней версии.", rb.RemoteLpu);

                rsp.AddError(errMessage, "Получение персонала");
                this.IndicateProcessBySubProcess(process, 100.0, rsp, errMessage);

                return;
            }
            String errorMessageString = null;

            currentProgressPercent = RemoteServerProcessHandler.loadInformationProcentValue;

            try
            {
                if (answerDO.Name != "services")
                {
                    errorMessageString = MessageForBranch(string.Format("Ошибка в методе получения услуг на удаленном сервере: {0}",
                        answerDO.GetString("Description", true)), rb);

                    rsp.AddError(errorMessageString, "Получение услуг");
                    return;
                }
                string services_hash = null;

                if (answerDO.Contains("hash"))
                {
                    services_hash = answerDO.GetString("hash");
                    var old_services_hash = rb.ServiceHash.IsNull ? null : rb.ServiceHash.Value;
                    // Unlike GetStates, there is no override parameter. Equal hashes skip the
                    // reload whenever RewriteWithSameHash is false.
                    if (services_hash == old_services_hash && !this.RewriteWithSameHash)
                    {
                        errorMessageString = MessageForBranch("Процесс получения услуг успешно завершен (БЕЗ ИЗМЕНЕНИЙ).", rb);
                        return;
                    }
                }

                currentProgressPercent = RemoteServerProcessHandler.loadInformationProcentValue;

                this.IndicateProcessBySubProcess(process, currentProgressPercent, rsp, MessageForBranch("Обработка услуг...", rb));

                Criteria crit = new Criteria();
                crit.Add(new Criterion(REMOTE_BRANCH_MEDICAL_SERVICE.sipRemoteBranch, new BaseObjectOperand(rb)));

                // Loads all stored services of the branch with their medical service and costs,
                // for the matching below.
                Query q = new Query("DORVEZO.REMOTE_BRANCH_MEDICAL_SERVICE", crit);

                q.ReturnAttributes.Add(new Path(Step.All));
                q.ReturnAttributes.Add(new Path(REMOTE_BRANCH_MEDICAL_SERVICE.sipMedicalService, Step.All));
                q.ReturnAttributes.Add(new Path(REMOTE_BRANCH_MEDICAL_SERVICE.sicMedicalServiceCosts,
                    Step.All));
                q.TempTableMode = true;

                QueryResult qr = q.Run();

                Process kernelSaveProcess = new Process("BLANK_PROCESS");

                Dictionary<string, REMOTE_BRANCH_MEDICAL_SERVICE> hashRBMS = new Dictionary<string, REMOTE_BRANCH_MEDICAL_SERVICE>();

                // The key is the remote service id as text when set, otherwise name, code and
                // profile joined by underscores, such as "X-ray_A06_2". On duplicate keys the
                // first row wins, and later rows with that key are neither updated nor
                // deactivated.
                foreach (REMOTE_BRANCH_MEDICAL_SERVICE rbms in qr)
                {
                    string hashString;

                    if (rbms.MedicalServiceIDRemoteBranch.Value != Guid.Empty)
                    {
                        hashString = rbms.MedicalServiceIDRemoteBranch.Value.ToString();
                    }
                    else
                    {
                        hashString = string.Format("{0}_{1}_{2}", rbms.MedicalService.Name.Value, rbms.MedicalService.Code.Value, rbms.Profile.Value);
                    }

                    if (!hashRBMS.ContainsKey(hashString))
                    {
                        hashRBMS.Add(hashString, rbms);
                    }
                }

                DataObjectList services;

                if (answerDO.TryGetList("services", out services) && services.Count > 0)
                {
                    double part = (((double)100 - RemoteServerProcessHandler.loadInformationProcentValue - RemoteServerProcessHandler.saveInformationProcentValue) / services.Count);

                    foreach (DataObject service in services)
                    {
                        currentProgressPercent += part;
                        this.IndicateProcessBySubProcess(process, currentProgressPercent, rsp, MessageForBranch("Обработка услуг...", rb));

                        string code = service.GetString("code");
                        string name = service.GetString("name");
                        string type = service.GetString("service_type");
                        int profile = service.GetInt("profile");
                        int pay_type = service.GetInt("paytype");
                        Guid med_service_id = service.GetGuid("med_service");

                        bool update = false;
                        string hashString;

                        // An incoming service is matched first by its remote id and then by the
                        // name_code_profile key, so a stored row without a remote id can still be
                        // found, and it gets the id filled in below.
                        if (hashRBMS.ContainsKey(med_service_id.ToString()))
                        {
                            hashString = med_service_id.ToString();
                            update = true;
                        }
                        else
                        {
                            hashString = string.Format("{0}_{1}_{2}", name, code, profile);

                            if (hashRBMS.ContainsKey(hashString))
                            {
                                update = true;
                            }
                        }

                        if (update)
                        {
                            bool needSave = false;
                            REMOTE_BRANCH_MEDICAL_SERVICE rbms = hashRBMS[hashString];

                            // For frozen rows, type and pay type stay as stored, but the costs are
                            // still compared, frozen costs excepted.
                            if (!rbms.IsFrozen.Value)
                            {
                                if (rbms.ServiceType.Value != type)
                                {
                                    rbms.ServiceType.Value = type;
                                    needSave = true;
                                }
                                if (rbms.PayType.Value != pay_type)
                                {
                                    rbms.PayType.Value = pay_type;
                                    needSave = true;
                                }
                            }

                            if (rbms.MedicalServiceIDRemoteBranch.Value == Guid.Empty)
                            {
                                rbms.MedicalServiceIDRemoteBranch.Value = med_service_id;
                            }

                            // Stored costs keyed by age group. Two costs with one age group make
                            // Add throw, which ends the sub-step in the catch block.
                            Dictionary<string, MEDICAL_SERVICE_COST> hashRBMSC = new Dictionary<string, MEDICAL_SERVICE_COST>();

                            foreach (var econ in rbms.MedicalServiceCosts)
                            {
                                MEDICAL_SERVICE_COST locCost = (MEDICAL_SERVICE_COST)econ;

                                hashRBMSC.Add(locCost.AgeGroup.Value, locCost);
                            }

                            DataObjectList costsList;

                            if (service.TryGetList("costs", out costsList))
                            {
                                foreach (DataObject cost in costsList)
                                {
                                    // decimal.Parse uses the current culture, so the decimal
                                    // separator in the answer has to match it.
                                    decimal rem_cost = decimal.Parse(cost.GetString("cost"));
                                    string age_group = cost.GetString("age_group");
                                    int permission = cost.GetInt("permission");
                                    Guid id = cost.GetGuid("servicecost_id");

                                    // A known, unfrozen age group is reactivated, updated where it
                                    // differs, and removed from the map. A frozen one stays in the
                                    // map but is skipped by the deactivation loop. An unknown age
                                    // group becomes a new cost.
                                    if (hashRBMSC.ContainsKey(age_group))
                                    {
                                        MEDICAL_SERVICE_COST msc = hashRBMSC[age_group];

                                        if (!msc.IsFrozen.Value)
                                        {
                                            if (!msc.IsActive.Value)
                                            {
                                                msc.IsActive.Value = true;
                                                needSave = true;
                                            }
                                            if (msc.Cost.Value != rem_cost)
                                            {
                                                msc.Cost.Value = rem_cost;
                                                needSave = true;
                                            }

                                            if (msc.Permission.Value != permission)
                                            {
                                                msc.Permission.Value = permission;
                                                needSave = true;
                                            }

                                            if (msc.ServiceCostID.Value != id)
                                            {
                                                msc.ServiceCostID.Value = id;
                                                needSave = true;
                                            }

                                            hashRBMSC.Remove(age_group);
                                        }
                                    }
                                    else
                                    {
                                        MEDICAL_SERVICE_COST msc = (MEDICAL_SERVICE_COST)rbms.MedicalServiceCosts.AddNewChild();

                                        msc.Cost.Value = rem_cost;
                                        msc.AgeGroup.Value = age_group;
                                        msc.Permission.Value = permission;
                                        msc.ServiceCostID.Value = id;

                                        needSave = true;
                                    }
                                }
                            }

                            // Costs the answer did not list are deactivated unless frozen. Stored
                            // groups A and B with only A in the answer leave B inactive.
                            foreach (KeyValuePair<string, MEDICAL_SERVICE_COST> kvpMSC in hashRBMSC)
                            {
                                if (!kvpMSC.Value.IsFrozen.Value)
                                {
                                    kvpMSC.Value.IsActive.Value = false;
                                    needSave = true;
                                }
                            }

                            // A matched row is saved only if something changed. Removing its key
                            // leaves only unreported rows in hashRBMS, and a second incoming
                            // service with the same key now finds no entry and is created as new.
                            if (needSave)
                            {
                                kernelSaveProcess.Add(SaveProcess.Create(rbms));
                            }

                            hashRBMS.Remove(hashString);
                        }
                        else
                        {
                            // A new branch service with all the answer's fields. Its medical
                            // service is the one local match by code and name, or else a new one
                            // attached to it.
                            REMOTE_BRANCH_MEDICAL_SERVICE rbms = (REMOTE_BRANCH_MEDICAL_SERVICE)rb.Apartment.GetInstance("DORVEZO.REMOTE_BRANCH_MEDICAL_SERVICE", true);
                            rbms.RemoteBranch = rb.GetTheSame<REMOTE_BRANCH>();
                            rbms.RemoteLpu = rb.RemoteLpu.GetTheSame<REMOTE_LPU>();
                            rbms.ServiceType.Value = type;
                            rbms.Profile.Value = profile;
                            rbms.MedicalServiceIDRemoteBranch.Value = med_service_id;
                            rbms.PayType.Value = pay_type;

                            Criteria ms_crit = new Criteria();
                            ms_crit.Add(new Criterion(MEDICAL_SERVICE.siaCode, new ConstOperand(code)));
                            ms_crit.Add(new Criterion(MEDICAL_SERVICE.siaName, new ConstOperand(name)));

                            Query q_m = new Query("DORVEZO.MEDICAL_SERVICE", ms_crit);

                            q_m.Top = 1;

                            QueryResult result = q_m.Run();

                            MEDICAL_SERVICE medService = null;
                            if (result.Count == 1)
                            {
                                medService = (MEDICAL_SERVICE)result[0];
                                rbms.MedicalService = medService.GetTheSame<MEDICAL_SERVICE>();
                            }
                            else
                            {
                                medService = (MEDICAL_SERVICE)rb.Apartment.GetInstance("DORVEZO.MEDICAL_SERVICE", true);

                                medService.Code.Value = code;
                                medService.Name.Value = name;

                                rbms.MedicalService = medService;
                            }

                            DataObjectList costsList;

                            if (service.TryGetList("costs", out costsList))
                            {
                                foreach (DataObject cost in costsList)
                                {
                                    MEDICAL_SERVICE_COST msc = (MEDICAL_SERVICE_COST)rbms.MedicalServiceCosts.
                                        AddNewChild();

                                    msc.Cost.Value = decimal.Parse(cost.GetString("cost"));
                                    msc.AgeGroup.Value = cost.GetString("age_group");
                                    msc.Permission.Value = cost.GetInt("permission");
                                    msc.ServiceCostID.Value = cost.GetGuid("servicecost_id");
                                }
                            }

                            kernelSaveProcess.Add(SaveProcess.Create(rbms));
                        }
                    }
                }

                // Stored services the answer did not list are deactivated and saved, unless
                // frozen.
                foreach (KeyValuePair<string, REMOTE_BRANCH_MEDICAL_SERVICE> kvpRemoved in hashRBMS)
                {
                    if (!kvpRemoved.Value.IsFrozen.Value)
                    {
                        kvpRemoved.Value.IsActive.Value = false;

                        kernelSaveProcess.Add(SaveProcess.Create(kvpRemoved.Value));
                    }
                }

                currentProgressPercent = 100 - RemoteServerProcessHandler.saveInformationProcentValue;

                this.IndicateProcessBySubProcess(process, currentProgressPercent, rsp, MessageForBranch("Сохранение услуг...", rb));

                // The branch joins the batch when its stored hash differs ignoring case or is
                // null. An answer without a hash stores null.
                if (rb.ServiceHash.IsNull || (string.Compare(rb.ServiceHash.Value, services_hash, true) != 0))
                {
                    rb.ServiceHash.Value = services_hash;
                    kernelSaveProcess.Add(SaveProcess.Create(rb));
                }

                kernelSaveProcess.Run();

                return;
            }
            catch (Exception ex)
            {
                // An exception before the batch runs discards all queued changes.
                errorMessageString = MessageForBranch("Процесс получения услуг завершен (c ОШИБКАМИ).", rb);

                rsp.AddError(errorMessageString + " : " + ex.ToString(), "Получение услуг");
            }
            finally
            {
                if (String.IsNullOrEmpty(errorMessageString))
                {
                    this.IndicateProcessBySubProcess(process, 100.0, rsp, MessageForBranch("Процесс получения услуг завершен.", rb));
                }
                else
                {
                    this.IndicateProcessBySubProcess(process, 100.0, rsp, errorMessageString);
                }
            }
        }

        /// <summary>
        /// Синхронизирует список ЛПУ с таковым на клиенте.
        /// </summary>
        /// <param name="process"></param>
        /// <param name="processOutput"></param>
        /// <param name="rs"></param>
        private void GetRemoteLpus(VCLib.Common.Process process, VCLib.Common.ProcessOutput processOutput, REMOTE_SERVERS rs, RSProcessState rsp)
        {
            // Adds to the server the LPUs the remote side reports but the server lacks, matched by
            // LPU code. Existing LPUs are neither updated nor removed. A new LPU is kept only if
            // synchronising it from its own list entry creates at least one branch, and one server
            // save at the end stores them all.
            double currentProgressPercent = 0;

            this.IndicateProcessBySubProcess(process, (int)currentProgressPercent, rsp, MessageForServer("Получение ЛПУ", rs));

            // Здесь не проверяем RemoteServer на состояние активности, т.к. этот процесс вызывается только вручную в обход CronService'а

            if (!RemoteServerStateHolder.CurrentHolder.IsOnline(rs))
            {
                string errMessage = MessageForServer("Удаленный сервер неактивен или недоступен", rs);

                rsp.AddError(errMessage, "Получение новых ЛПУ");
                this.IndicateProcessBySubProcess(process, 100.0, rsp, errMessage);

                return;
            }

            rsp.RS = rs;

            DataObject xml = DataObject.GetNewInstance("GetLpus");

            // The request goes through CentralServerProcessHandler with this server. An answer not
            // named Lpus is a remote error.
            xml = CentralServerProcessHandler.CallInRemoteLpu(xml, rs);

            String errorMessageString = null;

            try
            {
                if (xml.Name != "Lpus")
                {
                    string errMessage = MessageForServer(string.
                        Format("Ошибка в процессе  RemoteLPUProcessHandler.GetRemoteLpus на удаленном сервере: {0}",
                        xml.GetString("Description", true)), rs);
                    
                    currentProgressPercent = 0;

                    rsp.AddError(errMessage, "Получение новых ЛПУ");
                    this.IndicateProcessBySubProcess(process, 100.0, rsp, errMessage);

                    return;
                }

                Dictionary<string, DataObject> lpusFromServiceHash = new Dictionary<string, DataObject>();
                DataObjectList lpusFromService = xml.GetList("LpusList");
                HashSet<string> moCodesFromService = new HashSet<string>();

                // Entries without an MO code are dropped, and of entries sharing a code or an MO
                // code only the first is kept: (1, M1), (2, M1), (1, M2) keep only (1, M1).
                foreach (DataObject lpuFromService in lpusFromService)
                {
                    var lpuCode = lpuFromService.GetString("Code");
                    var moCode = lpuFromService.GetString("MOCode", true);
                    if (!string.IsNullOrEmpty(moCode) && !lpusFromServiceHash.ContainsKey(lpuCode) && !moCodesFromService.Contains(moCode))
                    {
                        lpusFromServiceHash.Add(lpuCode, lpuFromService);
                        moCodesFromService.Add(moCode);
                    }
                }

                // LPUs the server already has, by LPU code, are taken out, leaving only new ones.
                foreach (REMOTE_LPU rlpu in rs.RemoteLpus)
                {
                    if (lpusFromServiceHash.ContainsKey(rlpu.LpuCode.Value))
                    {
                        lpusFromServiceHash.Remove(rlpu.LpuCode.Value);
                    }
                }

                if (lpusFromServiceHash.Count > 0)
                {
                    foreach (KeyValuePair<string, DataObject> newLpuKvp in lpusFromServiceHash)
                    {
                        // The new LPU gets the list code as LpuCode and the MO code as Code, the
                        // same address text for both addresses in full and short form, and the
                        // name as both full and short name.
                        REMOTE_LPU rlpu = (REMOTE_LPU)rs.RemoteLpus.AddNewChild();

                        var dobj = newLpuKvp.Value;
                        rlpu.LpuCode.Value = newLpuKvp.Key;
                        rlpu.Code.Value = dobj.GetString("MOCode");

                        rlpu.SiteArea = rs.SiteArea;

                        rlpu.DeFactoAndLegalAddressEqual.Value = true;
                        var Address = dobj.GetString("Address");
                        rlpu.DeFactoAddress.AddressString.Value = Address;
                        rlpu.DeFactoAddress.ShortAddressString.Value = Address;
                        rlpu.LegalAddress.AddressString.Value = Address;
                        rlpu.LegalAddress.ShortAddressString.Value = Address;

                        var Name = dobj.GetString("Name");
                        rlpu.Name.Value = Name;
                        rlpu.ShortName.Value = Name;

                        // _syncRemoteLpu receives the list entry itself, so that entry must carry
                        // the LPU's Branches list. An LPU for which it creates no branch is
                        // removed again before saving.
                        if (_syncRemoteLpu(rlpu, dobj, rs) == 0)
                        {
                            rs.RemoteLpus.Remove(rlpu);
                        }
                    }
                }

                currentProgressPercent = 70;
                this.IndicateProcessBySubProcess(process, 100.0 - currentProgressPercent, rsp, MessageForServer("Сохранение новых лпу", rs));
                {
                    // One save covers every new LPU with its branches. An exception here marks the
                    // run as failed.
                    rs.Save();
                }
            }
            catch (Exception ex)
            {
                errorMessageString = MessageForServer("Процесс синхронизации ЛПУ завершен (c ОШИБКАМИ).", rs);

                rsp.AddError(ex.ToString(), "Получение новых ЛПУ");
                rsp.LastProcessRunWithErrors = true;
            }
            finally
            {
                if (String.IsNullOrEmpty(errorMessageString))
                {
                    this.IndicateProcessBySubProcess(process, 100.0, rsp, MessageForServer("Процесс синхронизации завершен.", rs));
                }
                else
                {
                    this.IndicateProcessBySubProcess(process, 100.0, rsp, errorMessageString);
                }
            }
        }

        /// <summary>
        /// Refreshes one LPU from the remote branch list (codes, work holidays, de facto address
        /// and branches), then saves it. An exception sets LastProcessRunWithErrors, which the
        /// server all-dictionaries path uses to skip that LPU's branches. When a branch list is
        /// passed, branches the remote side drops or adds are removed from or appended to it.
        /// </summary>
        private void SyncRemoteLpu(VCLib.Common.Process process, VCLib.Common.ProcessOutput processOutput, REMOTE_LPU lpu, RSProcessState rsp, List<REMOTE_BRANCH> activeRemoteBranches = null)
        {
            double currentProgressPercent = 0;

            this.IndicateProcessBySubProcess(process, (int)currentProgressPercent, rsp, MessageForLpu("Синхронизация филиалов", lpu));

            // Work holidays with transfers, branch order numbers and both addresses are fetched
            // because _syncRemoteLpu reads or replaces them.
            Path[] paths = new Path[]{
                new Path(REMOTE_LPU.sicWorkHolidays, WORK_HOLIDAY.sicWorkHolidayTransfers), 
                new Path(REMOTE_LPU.sicRemoteBranchs, REMOTE_BRANCH.siaOrderNum), 
                new Path(REMOTE_LPU.sipDeFactoAddress, Step.All), 
                new Path(REMOTE_LPU.sipLegalAddress, Step.All), 
                new Path(REMOTE_LPU.siaDeFactoAndLegalAddressEqual)
            };
            PathsCollection pc = new PathsCollection();
            pc.AddRange(paths);

            // приходят пустыми из-з НСИ
            if (!lpu.MOCode.WasReaded)
                pc.Add(REMOTE_LPU.siaMOCode);

            if (!lpu.INNCode.WasReaded)
                pc.Add(REMOTE_LPU.siaINNCode);

            if (!lpu.OGRNCode.WasReaded)
                pc.Add(REMOTE_LPU.siaOGRNCode);

            if (!lpu.KppCode.WasReaded)
                pc.Add(REMOTE_LPU.siaKppCode);

            // Replaces any fetch list the LPU had with this one before fetching.
            lpu.FetchAttributes = pc;
            lpu.Fetch();


            // The server is resolved through the LPU's own server reference and must be online;
            // otherwise the sub-step reports 100 and ends before the try.
            REMOTE_SERVERS rs = RemoteServerHolder.CurrentHolder.GetValue(lpu.RemoteServers.RemoteServersID.Value, true);

            if (rs == null || !RemoteServerStateHolder.CurrentHolder.IsOnline(rs))
            {
                string errMessage = MessageForLpu("Удаленный сервер неактивен или недоступен", lpu);

                rsp.AddError(errMessage, "Синхронизация филиалов");
                this.IndicateProcessBySubProcess(process, 100.0, rsp, errMessage);

                return;
            }

            rsp.RS = rs;

            DataObject xml = DataObject.GetNewInstance("GetLpuBranches");
            // The request carries the LPU's Code, not its LpuCode.
            xml.SetString("lpu_code", lpu.Code.Value);

            xml = CentralServerProcessHandler.CallInRemoteLpu(xml, null);

            String errorMessageString = null;

            try
            {
                if (xml.Name != "LpuBranches")
                {
                    string errMessage = MessageForLpu(string.
                        Format("Ошибка в процессе  RemoteLPUProcessHandler.GetLpuBranches на удаленном сервере: {0}",
                        xml.GetString("Description", true)), lpu);
                    
                    currentProgressPercent = 0;

                    rsp.AddError(errMessage, "Синхронизация филиалов");
                    this.IndicateProcessBySubProcess(process, 100.0, rsp, errMessage);

                    return;
                }

                currentProgressPercent = 30;
                this.IndicateProcessBySubProcess(process, currentProgressPercent, rsp, MessageForLpu("Синхронизирую филиалы...", lpu));
                {
                    // The count of new branches returned here is not used; only the changes to the
                    // LPU and the branch list matter.
                    _syncRemoteLpu(lpu, xml, rs, activeRemoteBranches);
                }

                currentProgressPercent = 70;
                this.IndicateProcessBySubProcess(process, 100.0 - currentProgressPercent, rsp, MessageForLpu("Синхронизирую филиалы...(сохранение)", lpu));
                {
                    lpu.Save();
                }
            }
            catch (Exception ex)
            {
                errorMessageString = MessageForLpu("Процесс синхронизации завершен (c ОШИБКАМИ).", lpu);

                rsp.AddError(ex.ToString(), "Синхронизация филиалов");
                rsp.LastProcessRunWithErrors = true;
            }
            finally
            {
                if (String.IsNullOrEmpty(errorMessageString))
                {
                    this.IndicateProcessBySubProcess(process, 100.0, rsp, MessageForLpu("Процесс синхронизации завершен.", lpu));
                }
                else
                {
                    this.IndicateProcessBySubProcess(process, 100.0, rsp, errorMessageString);
                }
            }
        }

        #region GetRequestTypes
        /// <summary>
        /// Синхронизирует список видов заявок на запись c одноименным с сервера KernelOrganizationServer
        /// </summary>
        /// <param name="process"></param>
        /// <param name="processOutput"></param>
        /// <param name="rs"></param>
        private void GetRemoteRequestTypes(VCLib.Common.Process process, VCLib.Common.ProcessOutput processOutput, REMOTE_SERVERS rs, RSProcessState rsp)
        {
            double currentProgressPercent = 0;            

            this.IndicateProcessBySubProcess(process, (int)currentProgressPercent, rsp, MessageForServer("Получение типов заявок", rs));

            // Здесь не проверяем RemoteServer на состояние активности, т.к. этот процесс вызывается только вручную в обход CronService'а
            if (!RemoteServerStateHolder.CurrentHolder.IsOnline(rs))
            {
                string errMessage = MessageForServer("Удаленный сервер неактивен или недоступен", rs);

                rsp.AddError(errMessage, "Получение новых ЛПУ");
                this.IndicateProcessBySubProcess(process, 100.0, rsp, errMessage);

                return;
            }

            rsp.RS = rs;

            DataObject xml = DataObject.GetNewInstance("GetRequestTypes");

            xml = CentralServerProcessHandler.CallInRemoteLpu(xml, rs);

            string errorMessageString = null;

            try
            {
                if (xml.Name != "RequestTypes")    // распознавание ошибки
                {
                    string errMessage = MessageForServer(string.
                        Format("Ошибка в процессе RemoteLPUProcessHandler.GetRemoteRequestTypes на удаленном сервере: {0}",
                        xml.GetString("Description", true)), rs);

                    currentProgressPercent = 0;

                    rsp.AddError(errMessage, "Получение новых ЛПУ");
                    this.IndicateProcessBySubProcess(process, 100.0, rsp, errMessage);

                    return;
                }

                // All stored request types are loaded, not only this server's, so a type code
                // already stored is reused. Each reported group is matched by code. A missing type
                // is created with request type 0 and saved together with the server; a renamed one
                // is saved at once.
                QueryResult request_type_current = new GEst.Expression.Query("DORVEZO.REMOTE_SERVER_REQUEST_TYPE")
                { ReturnAttributes = { GEst.Expression.Step.All } }.Run(); // текущие доступные типы заявки
                DataObjectList typeGroups = xml.GetList("typeGroups");              // новые типы заявки

                // A copy of the server's requests. Every request matched to a reported type is
                // taken out, so what remains after the loop is removed from the server.
                var Remote_Server_Request_List = rs.RemoteServerRequests.OfType<REMOTE_SERVER_REQUEST>().ToList(); // действия для существующих заявок сервера

                for (int i = 0; i < typeGroups.Count; i++)
                {
                    string type_code = typeGroups[i].GetString("code");                     //разбор на значимые поля
                    string type_name = typeGroups[i].GetString("name");
                    string type_description = typeGroups[i].GetString("description", true);

                    REMOTE_SERVER_REQUEST_TYPE requestType = request_type_current.OfType<REMOTE_SERVER_REQUEST_TYPE>().FirstOrDefault(x => x.Code.Value.Equals(type_code));  // имеющийся у нас тип с кодом с сервера

                    REMOTE_SERVER_REQUEST Remote_Server_Request = null;

                    if (requestType == null) // Если тип заявки не найден - создаем
                    {
                        requestType = rs.Apartment.GetInstance("DORVEZO.REMOTE_SERVER_REQUEST_TYPE", true) as REMOTE_SERVER_REQUEST_TYPE;
                        requestType.Code.Value = type_code; requestType.Name.Value = type_name; requestType.RequestType.Value = 0;
                    }
                    else if (!requestType.Name.Value.Equals(type_name))  // если есть обновляем имя
                    {
                        requestType.Name.Value = type_name;
                        requestType.Save();
                    }

                    // Only the first request for a type is matched. A new request is active, with
                    // zero repeat days and delivery as a complete reply.
                    Remote_Server_Request = rs.RemoteServerRequests.OfType<REMOTE_SERVER_REQUEST>().FirstOrDefault(x => x.RemoteServerRequestType.EqualsTo(requestType));  // Проверка на существующую для сервера заявку
                    if (Remote_Server_Request == null)   // заявки нет - добавляем стандартную
                    {
                        Remote_Server_Request = rs.RemoteServerRequests.AddNewChild() as REMOTE_SERVER_REQUEST;
                        Remote_Server_Request.IsActive.Value = true;
                        Remote_Server_Request.RepeatDays.Value = 0;
                        Remote_Server_Request.DeliveryMethod.Value = GEst_Message.MessageType.CompleteReply;
                        Remote_Server_Request.RemoteServerRequestType = requestType;
                    }
                    else {
                        Remote_Server_Request_List.Remove(Remote_Server_Request);   // удаляем из списка чтобы выделить выпавшие заявки
                    }

                }

                // Requests whose type the remote side no longer reports are removed from the
                // server's collection before the save.
                for (int i = 0; i < Remote_Server_Request_List.Count; i++) 
                {
                    rs.RemoteServerRequests.Remove(Remote_Server_Request_List[i]);
                }

                currentProgressPercent = 70;
                this.IndicateProcessBySubProcess(process, 100.0 - currentProgressPercent, rsp, MessageForServer("Сохранение новых типов заявок", rs));
                
                // New types and the requests are saved together with the server, since they hang off it;
                // a renamed type is saved where its name is set.
                rs.Save(); // вместе с сервером так как связан

            }
            catch (Exception ex)
            {

                errorMessageString = MessageForServer("Процесс получения типов заявок завершен (c ОШИБКАМИ).", rs);

                rsp.AddError(ex.ToString(), "Получение типов заявок");
                rsp.LastProcessRunWithErrors = true;
            }
            finally
            {
                if (String.IsNullOrEmpty(errorMessageString))
                {
                    this.IndicateProcessBySubProcess(process, 100.0, rsp, MessageForServer("Процесс получения типов заявок завершен.", rs));
                }
                else
                {
                    this.IndicateProcessBySubProcess(process, 100.0, rsp, errorMessageString);
                }
            }
        }
        #endregion

        /// <summary>
        /// Applies one remote LPU entry to a local LPU and returns how many branches it created.
        /// Codes change only to non-empty values that differ, so an empty incoming code never
        /// clears a stored one. A holidays list, when present, replaces all work holidays. Branches
        /// are matched by Code: unreported ones are deactivated, reported ones are overwritten, and
        /// all are renumbered.
        /// </summary>
        private int _syncRemoteLpu(REMOTE_LPU lpu, DataObject dObj, REMOTE_SERVERS rs, List<REMOTE_BRANCH> activeRemoteBranches = null)
        {
            int newRemoteBranchsCount = 0;

            // Null stored codes compare as empty strings.
            string lpu_mo_code = lpu.MOCode.IsNull ? string.Empty : lpu.MOCode.Value;
            string lpu_inn_code = lpu.INNCode.IsNull ? string.Empty : lpu.INNCode.Value;
            string lpu_kpp_code = lpu.KppCode.IsNull ? string.Empty : lpu.KppCode.Value;
            string lpu_ogrn_code = lpu.OGRNCode.IsNull ? string.Empty : lpu.OGRNCode.Value;

            string incomeLpuMoCode = dObj.GetString("MOCode", true);
            string incomeInnCode = dObj.GetString("inn", true);
            string incomeKppCode = dObj.GetString("kpp", true);
            string incomeOgrnCode = dObj.GetString("ogrn", true);


            // Проставляем коды (нужно для мониторинга ОМС и регистраторов)
            if (!string.IsNullOrEmpty(incomeLpuMoCode) && !string.Equals(lpu_mo_code, incomeLpuMoCode))
            {
                lpu.MOCode.Value = incomeLpuMoCode;
            }
            if (!string.IsNullOrEmpty(incomeInnCode) && !string.Equals(lpu_inn_code, incomeInnCode))
            {
                lpu.INNCode.Value = incomeInnCode;
            }
            if (!string.IsNullOrEmpty(incomeKppCode) && !string.Equals(lpu_kpp_code, incomeKppCode))
            {
                lpu.KppCode.Value = incomeKppCode;
            }
            if (!string.IsNullOrEmpty(incomeOgrnCode) && !string.Equals(lpu_ogrn_code, incomeOgrnCode))
            {
                lpu.OGRNCode.Value = incomeOgrnCode;
            }

            DataObjectList holidays;
            // The replacement is total: every stored work holiday is removed and rebuilt with its
            // transfers, and each incoming holiday must carry a transfers list.
            if (dObj.TryGetList("holidays", out holidays))
            {
                lpu.WorkHolidays.RemoveAll();

                foreach (DataObject holiday in holidays)
                {
                    DateTime begin = holiday.GetDateTime("begin");
                    DateTime end = holiday.GetDateTime("end");

                    WORK_HOLIDAY lpuHoliday = (WORK_HOLIDAY)lpu.WorkHolidays.AddNewChild();
                    lpuHoliday.BeginDate.Value = begin;
                    lpuHoliday.EndDate.Value = end;

                    foreach (DataObject transfer in holiday.GetList("transfers"))
                    {
                        DateTime transferDate = transfer.GetDateTime("transfer");
                        DateTime holidayDate = transfer.GetDateTime("holiday");

                        WORK_HOLIDAY_TRANSFER lpuTransfer = (WORK_HOLIDAY_TRANSFER)lpuHoliday.WorkHolidayTransfers.AddNewChild();
                        lpuTransfer.TransferDate.Value = transferDate;
                        lpuTransfer.HolidayDate.Value = holidayDate;
                    }
                }
            }

            // The de facto address is filled from the answer only when it is not formed yet and
            // can be resolved. If both addresses are declared equal and the legal one is not
            // formed either, the legal address then gets a copy of every stored, mapped, non-key
            // attribute.
            if (!lpu.DeFactoAddress.AddressFormed() && dObj.Contains("AddressObject") && setAddressFromDataObject(lpu.DeFactoAddress, dObj.GetDataObject("AddressObject"), rs))
            {
                if (lpu.DeFactoAndLegalAddressEqual.Value && !lpu.LegalAddress.AddressFormed())
                {
                    foreach (GEst.Description.IAttributeDescription atrDescr in lpu.LegalAddress.Description.Attributes.Values)
                    {
                        if (!atrDescr.IsPrimaryKey && atrDescr.IsMappedToDB && atrDescr.MappingInfo.IsStored)
                        {
                            Step atrPath = new StepString(atrDescr.Name);

                            lpu.LegalAddress.SetAttribute(atrPath, lpu.DeFactoAddress.GetAttribute(atrPath));
                        }
                    }
                }
            }

            // Reported branches by code; the first entry wins.
            Dictionary<string, DataObject> remoteBranchs = new Dictionary<string, DataObject>();

            foreach (DataObject remoteBranch in dObj.GetList("Branches"))
            {
                string key = remoteBranch.GetString("Code");

                if (!remoteBranchs.ContainsKey(key))
                {
                    remoteBranchs.Add(key, remoteBranch);
                }
            }

            // Unreported branches are deactivated and dropped from the caller's list, matched by
            // LPU and code, so no dictionaries are fetched for them later in the run.
            foreach (REMOTE_BRANCH branch in lpu.RemoteBranchs)
            {
                if (!remoteBranchs.ContainsKey(branch.Code.Value))
                {
                    branch.IsActive.Value = false;

                    if (activeRemoteBranches != null)
                    {
                        REMOTE_BRANCH remoteBranch = activeRemoteBranches.FirstOrDefault(b =>
                            b.RemoteLpu.EqualsTo(lpu) && b.Code.Value == branch.Code.Value);
                        if (remoteBranch != null) activeRemoteBranches.Remove(remoteBranch);
                    }
                }
            }

            if (remoteBranchs.Count > 0)
            {
                foreach (KeyValuePair<string, DataObject> kvpBranch in remoteBranchs) //кол-во филиалов
                {
                    // Reported branches are found by code or created. IsActive is not touched, so
                    // a branch that was deactivated locally stays inactive even when it is
                    // reported.
                    REMOTE_BRANCH rb = lpu.RemoteBranchs.OfType<REMOTE_BRANCH>().FirstOrDefault(x => x.Code.Value == kvpBranch.Value.GetString("Code"));
                    if (rb == null)
                    {
                        newRemoteBranchsCount++;
                        rb = (REMOTE_BRANCH)lpu.RemoteBranchs.AddNewChild();
                    }
                    
                    rb.Code.Value = kvpBranch.Value.GetString("Code");

                    rb.Name.Value = kvpBranch.Value.GetString("Name");
                    rb.ShortName.Value = rb.Name.Value;

                    rb.AddressString.Value = kvpBranch.Value.GetString("Address");
                    rb.Address.AddressString.Value = rb.AddressString.Value;
                    rb.Address.ShortAddressString.Value = rb.AddressString.Value;


                    if (kvpBranch.Value.Contains("LpuType"))
                    {
                        rb.LpuType.Value = kvpBranch.Value.GetInt("LpuType");
                    }

                    // Every reported branch gets order number 1000 before the renumbering below,
                    // so reported branches sort after unreported ones with lower numbers.
                    rb.OrderNum.Value = 1000;
                    if (kvpBranch.Value.Contains("Category"))
                    {
                        rb.Category.Value = kvpBranch.Value.GetInt("Category");
                    }


                    // An active reported branch is appended to the caller's list unless it is in it
                    // already, matched by LPU and code as above.
                    if (activeRemoteBranches != null && rb.IsActive.Value && !activeRemoteBranches.Any(b =>
                        b.RemoteLpu.EqualsTo(lpu) && b.Code.Value == rb.Code.Value))
                    {
                        activeRemoteBranches.Add(rb);
                    }
                }

                int num = 0;

                // Sorts by order number, then code, and renumbers in steps of ten from zero.
                // Unreported A at 20 with reported C and B at 1000 end as A 0, B 10, C 20. This
                // runs only when at least one branch was reported.
                lpu.RemoteBranchs.Sort(new LexemList(REMOTE_BRANCH.siaOrderNum, REMOTE_BRANCH.siaCode));//апдейтим филиалы
                {
                    foreach (REMOTE_BRANCH locRemoteBranch in lpu.RemoteBranchs)
                    {
                        locRemoteBranch.OrderNum.Value = (num * 10);
                        num++;
                    }
                }
            }

            return newRemoteBranchsCount;
        }

        /// <summary>
        /// Дополняет код КЛАДР из 11 или 15 символов двумя нулями.
        /// </summary>
        /// <param name="code">Код для корректировки</param>
        /// <returns>Дополненный код</returns>
        internal static string TrueCode(string code)
        {
            // An 11-character code becomes 13 characters and a 15-character one 17, so
            // "12345678901" becomes "1234567890100". Other lengths pass unchanged, and a null code
            // throws.
            if (code.Length == 15 || code.Length == 11)
            {
                code = string.Format("{0}00", code);
            }
            return code;
        }

        internal static string MessageForBranch(string message, REMOTE_BRANCH branch)
        {
            // "Done" for branch 2 of LPU 10 gives "Done [филиал ЛПУ 10:2]".
            return string.Format("{0} [филиал ЛПУ {1}:{2}]", message, branch.RemoteLpu.LpuCode.Value, branch.Code.Value);
        }

        internal static string MessageForLpu(string message, REMOTE_LPU lpu)
        {
            // "Done" for LPU 10 gives "Done [ЛПУ 10]".
            return string.Format("{0} [ЛПУ {1}]", message, lpu.LpuCode.Value);
        }

        internal static string MessageForServer(string message, REMOTE_SERVERS rs)
        {
            // Надо писать IP, т.к. их может быть несколько
            return string.Format("{0} [{1}]", message, rs.IP.Value);
        }

        /// <summary>
        /// Maps a sub-step's own 0–100 progress onto the head process's bar. ProcessStatus holds
        /// the total of finished sub-steps, and the display shows that total plus this sub-step's
        /// share. Only a report above 99.9999 adds the share for good. Example with Count 4 and two
        /// steps done (50): a report of 30 shows 57 (50 + 25*30/100), and 100 stores and shows 75.
        /// Totals are capped at 100, and with indication off nothing is shown.
        /// </summary>
        private void IndicateProcessBySubProcess(VCLib.Common.Process currentProcess, double currentProcent, RSProcessState rsp, String message = null)
        {
            VCLib.Common.Process headProcess = currentProcess.GetHeadProcess();

            if (headProcess.IsProcessIndication)
            {
                double allPercent = 100.0 / rsp.Count;

                double headPercent = (double)headProcess.GetParameterValue("ProcessStatus");

                double ourCurrentPercent = (allPercent * currentProcent) / 100.0;

                headPercent += ourCurrentPercent;

                if (headPercent > 99.9999)
                {
                    headPercent = 100;
                }

                if (currentProcent > 99.9999)
                {
                    headProcess.SetParameterValue("ProcessStatus", headPercent);
                }

                headProcess.SetProcesStatus((int) headPercent, message);
            }
        }

        /// <summary>
        /// Данный метод загружает объект КЛАДР с удаленного сервера. Если тип не задан, запись добавляется в локальную базу.
        /// </summary>
        /// <param name="kladr_code">Код по КЛАДР.</param>
        /// <param name="rs">Удаленный сервер.</param>
        /// <param name="bo">Сущность объекта КЛАДР.</param>
        /// <param name="type">Тип объекта.</param>
        /// <returns>Была ли запись загружена.</returns>
        private bool GetKLADRRecord(string kladr_code, REMOTE_SERVERS rs, ref BaseObject bo, string type = null)
        {
            // Non-numeric codes return false without a request. long.TryParse also accepts
            // surrounding spaces and a leading sign.
            long val;
            if (!long.TryParse(kladr_code, out val))
            {
                return false;
            }
            // Without a type, the record is new top-level data and is saved here. With a type, the
            // caller is a parent lookup that attaches the unsaved entity to its child, which saves
            // it along with the child.
            bool needSave = false;
            DataObject xml = DataObject.GetNewInstance("get_kladr_record");
            xml.SetString("code", kladr_code);

            if (!string.IsNullOrEmpty(type))
            {
                xml.SetString("type", type);
            }
            else
            {
                needSave = true;
            }

            DataObject answerDO = PortalService.SendMessage(xml.Xml, rs);

            // Only an answer named kladr_record with result 1 counts, and the type then comes from
            // the answer unless one was requested. bo is assigned before the parent lookups, so
            // after a false return it may still hold an unsaved entity; callers must go by the
            // return value.
            if (answerDO.Name == "kladr_record" && answerDO.Contains("result") && answerDO.GetInt("result") == 1)
            {
                if (string.IsNullOrEmpty(type))
                {
                    type = answerDO.GetString("type");
                }
                switch (type)
                {
                    case "STREET":
                        {
                            bo = (STREET) BaseObject.GetInstance("DORVEZO.STREET", true);

                            STREET entity = (STREET)bo;

                            entity.Name.Value = answerDO.GetString("name");

                            string okato = answerDO.GetString("okato");
                            if (!String.IsNullOrEmpty(okato))
                            {
                                entity.Okato.Value = okato;
                            }

                            string streetType = answerDO.GetString("street_type");
                            if (!String.IsNullOrEmpty(streetType))
                            {
                                entity.StreetType.Value = streetType;
                            }

                            string zipCode = answerDO.GetString("zipcode");
                            if (!String.IsNullOrEmpty(zipCode))
                            {
                                entity.ZIPCode.Value = zipCode;
                            }

                            string districtCode = answerDO.GetString("district_code");
                            if (!String.IsNullOrEmpty(districtCode))
                            {
                                // A district or city found neither locally nor remotely makes the
                                // whole record fail. A new parent is attached as it is, a stored
                                // one through GetTheSame.
                                DISTRICT district = getDistrictByCode(districtCode, rs);
                                if (district == null)
                                {
                                    return false;
                                }
                                entity.District = district.IsNew ? district : district.GetTheSame<DISTRICT>();
                            }

                            string cityCode = answerDO.GetString("city_code");
                            if (!String.IsNullOrEmpty(cityCode))
                            {
                                CITY city = getCityByCode(cityCode, rs);
                                if (city == null)
                                {
                                    return false;
                                }
                                entity.City = city.IsNew ? city : city.GetTheSame<CITY>();
                            }

                            entity.ActualStatus.Value = 0;
                            entity.Code.Value = TrueCode(kladr_code);
                        }
                        break;
                    case "DISTRICT":
                        { 
                            bo = (DISTRICT) BaseObject.GetInstance("DORVEZO.DISTRICT", true);

                            DISTRICT entity = (DISTRICT)bo;

                            entity.Name.Value = answerDO.GetString("name");

                            string okato = answerDO.GetString("okato");
                            if (!String.IsNullOrEmpty(okato))
                            {
                                entity.Okato.Value = okato;
                            }

                            string cityCode = answerDO.GetString("city_code", true);
                            if (!String.IsNullOrEmpty(cityCode))
                            {
                                CITY city = getCityByCode(cityCode, rs);
                                if (city == null)
                                {
                                    return false;
                                }
                                entity.City = city.IsNew ? city : city.GetTheSame<CITY>();
                            }

                            entity.ActualStatus.Value = 0;
                            entity.Code.Value = TrueCode(kladr_code);
                        }
                        break;
                    case "CITY":
                        {
                            bo = (CITY) BaseObject.GetInstance("DORVEZO.CITY", true);

                            CITY entity = (CITY)bo;
                            entity.Name.Value = answerDO.GetString("name");

                            string okato = answerDO.GetString("okato");
                            if (!String.IsNullOrEmpty(okato))
                            {
                                entity.Okato.Value = okato;
                            }

                            string cityType = answerDO.GetString("city_type");
                            if (!String.IsNullOrEmpty(cityType))
                            {
                                entity.CityType.Value = cityType;
                            }

                            string regionCode = answerDO.GetString("region_code", true);
                            if (!String.IsNullOrEmpty(regionCode))
                            {
                                // Regions are looked up only locally, so a region code unknown
                                // here fails the record.
                                REGION region = getRegionByCode(regionCode, rs);
                                if (region == null)
                                {
                                    return false;
                                }
                                entity.Region = region.GetTheSame<REGION>();
                            }

                            string rajonCode = answerDO.GetString("rajon_code", true);
                            if (!String.IsNullOrEmpty(rajonCode))
                            {
                                RAJON rajon = getRajonByCode(rajonCode, rs);
                                if (rajon == null)
                                {
                                    return false;
                                }
                                entity.Rajon = entity.IsNew ? rajon : rajon.GetTheSame<RAJON>();
                            }


                            entity.ActualStatus.Value = 0;
                            entity.Code.Value = TrueCode(kladr_code);
                        }
                        break;

                    case "RAJON":
                        {
                            bo = (RAJON) BaseObject.GetInstance("DORVEZO.RAJON", true);

                            RAJON entity = (RAJON)bo;

                            entity.Name.Value = answerDO.GetString("name");

                            string okato = answerDO.GetString("okato");
                            if (!String.IsNullOrEmpty(okato))
                            {
                                entity.Okato.Value = okato;
                            }

                            string regionCode = answerDO.GetString("region_code", true);
                            if (!String.IsNullOrEmpty(regionCode))
                            {
                                REGION region = getRegionByCode(regionCode, rs);
                                if (region == null)
                                {
                                    return false;
                                }
                                entity.Region = region.GetTheSame<REGION>();
                            }


                            entity.ActualStatus.Value = 0;
                            entity.Code.Value = TrueCode(kladr_code);
                        }
                        break;

                    default:
                        return false;
                }
                if (needSave)
                {
                    bo.Save();
                }
                return true;                
            }
            return false;
        }

        /// <summary>
        /// Local lookup by padded code first, taking the first row by ActualStatus. Otherwise a
        /// remote fetch typed as district, whose result comes back unsaved.
        /// </summary>
        private DISTRICT getDistrictByCode(string kladr_code, REMOTE_SERVERS rs)
        {
            Query q = new Query("DORVEZO.DISTRICT", new Criterion(DISTRICT.siaCode, new ConstOperand(TrueCode(kladr_code))));
            q.AddLexemToOrderBy(DISTRICT.siaActualStatus);
            q.Top = 1;
            QueryResult qr = q.Run();
            if (qr.Count > 0)
            {
                return (DISTRICT)qr[0];
            }

            BaseObject entity = null;
            if (GetKLADRRecord(kladr_code, rs, ref entity, "DISTRICT"))
            {
                return (DISTRICT)entity;
            }
            return null;
        }

        /// <summary>
        /// Same pattern as for districts: local first, then a remote fetch typed as city, returned
        /// unsaved.
        /// </summary>
        private CITY getCityByCode(string kladr_code, REMOTE_SERVERS rs)
        {
            Query q = new Query("DORVEZO.CITY", new Criterion(CITY.siaCode, new ConstOperand(TrueCode(kladr_code))));
            q.AddLexemToOrderBy(CITY.siaActualStatus);
            q.Top = 1;
            QueryResult qr = q.Run();
            if (qr.Count > 0)
            {
                return (CITY)qr[0];
            }

            BaseObject entity = null;
            if (GetKLADRRecord(kladr_code, rs, ref entity, "CITY"))
            {
                return (CITY)entity;
            }
            return null;
        }

        /// <summary>
        /// Same pattern for rajons: local first, then a remote fetch typed as rajon, returned
        /// unsaved.
        /// </summary>
        private RAJON getRajonByCode(string kladr_code, REMOTE_SERVERS rs)
        {
            Query q = new Query("DORVEZO.RAJON", new Criterion(RAJON.siaCode, new ConstOperand(TrueCode(kladr_code))));
            q.AddLexemToOrderBy(RAJON.siaActualStatus);
            q.Top = 1;
            QueryResult qr = q.Run();
            if (qr.Count > 0)
            {
                return (RAJON)qr[0];
            }

            BaseObject entity = null;
            if (GetKLADRRecord(kladr_code, rs, ref entity, "RAJON"))
            {
                return (RAJON)entity;
            }
            return null;
        }

        /// <summary>
        /// Local only; there is no remote fallback for regions, so an unknown code yields null.
        /// </summary>
        private REGION getRegionByCode(string kladr_code, REMOTE_SERVERS rs)
        {
            Query q = new Query("DORVEZO.REGION", new Criterion(REGION.siaCode, new ConstOperand(TrueCode(kladr_code))));
            q.AddLexemToOrderBy(REGION.siaActualStatus);
            q.Top = 1;
            QueryResult qr = q.Run();
            if (qr.Count > 0)
            {
                return (REGION)qr[0];
            }

            return null;
        }

        private bool setAddressFromDataObject(ADDRESS address, DataObject addr, REMOTE_SERVERS rs)
        {
            // Fills an address only when both house and street code are given and the street
            // resolves. District, city and rajon are optional and each is set only if it resolves.
            // The remote fetches here pass no type, so a fetched entity is saved at once, and a
            // fetched record of the wrong kind is ignored.
            bool success = false;

            string house = addr.GetString("house", true);
            string street_code = addr.GetString("street_code", true);
            
            if (!string.IsNullOrEmpty(house) && !string.IsNullOrEmpty(street_code))
            {
                string rajon_code = addr.GetString("rajon_code", true);
                string city_code = addr.GetString("city_code", true);
                string district_code = addr.GetString("district_code", true);
                string block = addr.GetString("block", true);
                
                QueryResult qr;
                STREET street = null;
                CITY city = null;
                DISTRICT district = null;
                RAJON rajon = null;

                Query q_s = new Query("DORVEZO.STREET", new Criterion(STREET.siaCode, new ConstOperand(TrueCode(street_code))));
                q_s.IsolationLevel = IsolationLevel.ReadUncommitted;
                q_s.AddLexemToOrderBy(STREET.siaActualStatus);
                q_s.Top = 1;

                qr = q_s.Run();

                if (qr.Count > 0)
                {
                    street = (STREET)qr[0];
                }
                else
                {
                    BaseObject bo = null;

                    if (GetKLADRRecord(street_code, rs, ref bo) && bo is STREET)
                    {
                        street = (STREET)bo;
                    }
                }

                if (street != null)
                {
                    if (!string.IsNullOrEmpty(district_code))
                    {
                        Query q_d = new Query("DORVEZO.DISTRICT",
                            new Criterion(DISTRICT.siaCode, new ConstOperand(TrueCode(district_code))));
                        q_d.IsolationLevel = IsolationLevel.ReadUncommitted;
                        q_d.AddLexemToOrderBy(DISTRICT.siaActualStatus);
                        q_d.Top = 1;

                        qr = q_d.Run();

                        if (qr.Count > 0)
                        {
                            district = (DISTRICT)qr[0];
                        }
                        else
                        {
                            BaseObject bo = null;

                            if (GetKLADRRecord(district_code, rs, ref bo) && bo is DISTRICT)
                            {
                                district = (DISTRICT)bo;
                            }
                        }
                    }

                    if (!string.IsNullOrEmpty(city_code))
                    {
                        Query q_c = new Query("DORVEZO.CITY",
                            new Criterion(CITY.siaCode, new ConstOperand(TrueCode(city_code))));
                        q_c.IsolationLevel = IsolationLevel.ReadUncommitted;
                        q_c.AddLexemToOrderBy(CITY.siaActualStatus);
                        q_c.Top = 1;

                        qr = q_c.Run();

                        if (qr.Count > 0)
                        {
                            city = (CITY)qr[0];
                        }
                        else
                        {
                            BaseObject bo = null;

                            if (GetKLADRRecord(city_code, rs, ref bo) && bo is CITY)
                            {
                                city = (CITY)bo;
                            }
                        }
                    }

                    if (!string.IsNullOrEmpty(rajon_code))
                    {
                        Query q_r = new Query("DORVEZO.RAJON",
                            new Criterion(RAJON.siaCode, new ConstOperand(TrueCode(rajon_code))));
                        q_r.IsolationLevel = IsolationLevel.ReadUncommitted;
                        q_r.AddLexemToOrderBy(RAJON.siaActualStatus);
                        q_r.Top = 1;

                        qr = q_r.Run();

                        if (qr.Count > 0)
                        {
                            rajon = (RAJON)qr[0];
                        }
                        else
                        {
                            BaseObject bo = null;

                            if (GetKLADRRecord(rajon_code, rs, ref bo) && bo is RAJON)
                            {
                                rajon = (RAJON)bo;
                            }
                        }
                    }

                    // Block is set only when given, so a block already on the address is otherwise
                    // kept.
                    address.House.Value = house;
                    if (!String.IsNullOrEmpty(block))
                    {
                        address.Block.Value = block;
                    }
                    address.Street = street;

                    if (district != null)
                    {
                        address.District = district;
                    }

                    if (city != null)
                    {
                        address.City = city;
                    }

                    if (rajon != null)
                    {
                        address.Rajon = rajon;
                    }

                    success = true;
                }
            }

            return success;
        }
    }
}

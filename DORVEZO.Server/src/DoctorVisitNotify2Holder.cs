/*
 * Runs one DoctorVisitNotify2 worker for each active remote server, keyed by the server's ID.
 * OnStart creates and starts workers for the active servers listed in RemoteServerHolder, and
 * OnStop asks each one to stop. After a remote server record is committed, Notify starts, restarts
 * or stops that server's worker under the base writer lock, based on the change and the server's
 * active flag.
 */
using System;
using System.Collections.Generic;
using GEst.Common;
using VCLib.Common;
using LCNS.Entities;
using LCNS.Common;
using VCLib.SDProcessing;
using System.Collections;
using DORVEZO.Components.Server;
using DORVEZO.Entities;

namespace DORVEZO.Server
{
    /// <summary>
    /// Worker registry keyed by remote server ID; a server has an entry only while it is active.
    /// </summary>
    class DoctorVisitNotify2Holder : CachedDataHolder<Guid, DoctorVisitNotify2>
    {
        public static DoctorVisitNotify2Holder CurrentHolder;
        private static bool _firstStart = true;

        public DoctorVisitNotify2Holder()
            : base()
        {
            this.Description = "Холдер анкетирования посещений по 810а приказу";
        }

        /// <summary>
        /// Listens only to remote server changes, because each worker is tied to one server record.
        /// </summary>
        public override List<ProcessKey> GetNotifyKeys()
        {
            List<ProcessKey> pKeys = base.GetNotifyKeys();

            pKeys.Add(new ProcessKey("KERNEL_INSERT", "DORVEZO.REMOTE_SERVERS"));
            pKeys.Add(new ProcessKey("KERNEL_UPDATE", "DORVEZO.REMOTE_SERVERS"));
            pKeys.Add(new ProcessKey("KERNEL_DELETE", "DORVEZO.REMOTE_SERVERS"));

            return pKeys;
        }

        /// <summary>
        /// Lists RemoteServerHolder as a referenced component, since OnStart reads the server list
        /// from RemoteServerHolder.CurrentHolder.
        /// </summary>
        public override IList<ComponentKey> GetReferences()
        {
            IList<ComponentKey> references = base.GetReferences();

            references.Add(RemoteServerHolder.Key);

            return references;
        }

        #region Default Process methods

        /// <summary>
        /// Inactive servers are skipped, so they get no worker and no entry.
        /// </summary>
        protected override void OnStart(Dictionary<string, object> data)
        {
            base.OnStart(data);

            foreach (REMOTE_SERVERS rs in RemoteServerHolder.CurrentHolder.GetValues())
                if (rs.IsActive.Value)
                {
                    DoctorVisitNotify2 dvn = new DoctorVisitNotify2(rs);
                    innerHashtable.Add(rs.RemoteServersID.Value, dvn);
                    dvn.Start();
                }
        }

        protected override void OnStop()
        {
            base.OnStop();

            // TimeSpan.Zero asks each worker to stop without waiting for it to finish.
            foreach (DoctorVisitNotify2 dvn in innerHashtable.Values)
                dvn.TryStop(TimeSpan.Zero);
        }
        #endregion

        #region Notify

        /// <summary>
        /// Acts only after commit, so workers follow only remote server changes that were actually
        /// saved.
        /// </summary>
        public override void Notify(NotifyStage stage, Process process, ProcessOutput processOutput)
        {
            if (stage == NotifyStage.AfterCommit)
            {
                REMOTE_SERVERS rServer = (REMOTE_SERVERS)process.Object;

                AcquireWriterLock();
                try
                {
                    switch (process.Name)
                    {
                        case "KERNEL_INSERT":

                            // An inactive server that is inserted gets no worker until an update
                            // later marks it active.
                            if (rServer.IsActive.Value)
                            {
                                DoctorVisitNotify2 dvn = new DoctorVisitNotify2(rServer);
                                innerHashtable.Add(rServer.RemoteServersID.Value, dvn);
                                dvn.Start();
                            }
                            break;
                        case "KERNEL_UPDATE":
                            // An active server's worker is always rebuilt: any existing worker is
                            // stopped and removed, then a new one is made from the updated record,
                            // so changed server settings take effect.
                            if (rServer.IsActive.Value)
                            {
                                if (innerHashtable.ContainsKey(rServer.RemoteServersID.Value))
                                {
                                    DoctorVisitNotify2 dvn = innerHashtable[rServer.RemoteServersID.Value];
                                    if (dvn != null)
                                    {
                                        dvn.Stop();
                                        innerHashtable.Remove(rServer.RemoteServersID.Value);
                                    }
                                }

                                DoctorVisitNotify2 newDvn = new DoctorVisitNotify2(rServer);
                                innerHashtable.Add(rServer.RemoteServersID.Value, newDvn);
                                newDvn.Start();
                            }
                            else
                            {
                                if (innerHashtable.ContainsKey(rServer.RemoteServersID.Value))
                                {
                                    DoctorVisitNotify2 dvn = innerHashtable[rServer.RemoteServersID.Value];
                                    if (dvn != null)
                                    {
                                        dvn.Stop();
                                        innerHashtable.Remove(rServer.RemoteServersID.Value);
                                    }
                                }
                            }

                            break;
                        // Delete stops and removes the server's worker if one exists.
                        case "KERNEL_DELETE":
                            if (innerHashtable.ContainsKey(rServer.RemoteServersID.Value))
                            {
                                DoctorVisitNotify2 dvn = innerHashtable[rServer.RemoteServersID.Value];
                                if (dvn != null)
                                {
                                    dvn.Stop();
                                    innerHashtable.Remove(rServer.RemoteServersID.Value);
                                }
                            }
                            break;
                    }
                }
                finally
                {
                    ReleaseWriterLock();
                }
            }
        }

        #endregion
    }
}

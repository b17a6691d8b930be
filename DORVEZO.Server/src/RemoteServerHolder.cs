using System;
using System.Collections.Generic;
using GEst.Common;
using GEst.Common.Holders;
using GEst.Entity.Factory;
using GEst.Expression;
using GEst.Threading;
using VCLib.Common;
using VCLib.Extensions.BaseObject;
using DORVEZO.Entities;
using DORVEZO.Processes;

namespace DORVEZO.Server
{
	/// <summary>
	/// Provides access to data with <see cref="REMOTE_SERVERS"/> BaseObject.
	/// </summary>
	public class RemoteServerHolder : BaseObjectHolder<Guid, REMOTE_SERVERS>
	{
		class SendingThread : SafeLoopThread
		{
			public SendingThread()
			: base("SendingThread")
			{
			}
		}

		SendingThread sendingThread;

		/// <summary>
		/// Data component access key.
		/// Can be used as ComponentKey within the <see cref="ComponentProvider"/>.
		/// </summary>
		public static readonly ComponentKey Key = new ComponentKey("DORVEZO", "RemoteServerHolder");

		/// <summary>
		/// Represents the current holder.
		/// </summary>
		public static RemoteServerHolder CurrentHolder;

		/// <summary>
		/// Constructor for instantiation of class by component provider.
		/// </summary>
		public RemoteServerHolder()
		{
			this.sendingThread = new SendingThread();

			// The holder does not reload itself; the entity name ties it to the REMOTE_SERVERS
			// table.
			this.refreshMode = RefreshMode.NONE;
			this.storedEntity = "DORVEZO.REMOTE_SERVERS";
			// The most recently constructed instance becomes the static CurrentHolder.
			RemoteServerHolder.CurrentHolder = this;
		}

		/// <summary>
		/// Returns the process keys processed by the component.
		/// </summary>
		/// <returns>The list of process keys.</returns>
		public override List<ProcessKey> GetProcessKeys()
		{
			List<ProcessKey> processKeys = base.GetProcessKeys();
			processKeys.Add(new ProcessKey("UpdateAllRemoteServersDictionaries", null));

			return processKeys;
		}

		/// <summary>
		/// Does preliminary process operations.
		/// </summary>
		/// <param name="process">Process object.</param>
		/// <param name="processOutput">Process output parameters.</param>
		public override void Prepare(Process process, ProcessOutput processOutput)
		{
			if (process.Name.Equals("UpdateAllRemoteServersDictionaries"))
			{
				this.UpdateAllRemoteServersDictionaries();
			}
		}

		/// <summary>
		/// Returns the set of required attributes (paths from the root) to 
		/// the <see cref="REMOTE_SERVERS"/> business objects stored by the holder.
		/// These attributes should be fetched by the entity factory.
		/// </summary>
		/// <returns>The set of required attributes.</returns>
		protected override PathsCollection GetRequiredAttributes()
		{
			PathsCollection paths = base.GetRequiredAttributes();

			paths.Add(new Path(REMOTE_SERVERS.siaIsActive));
			paths.Add(new Path(REMOTE_SERVERS.sichOptions));
			paths.Add(new Path(REMOTE_SERVERS.sicRemoteLpus, REMOTE_LPU.siaCode));
			paths.Add(new Path(REMOTE_SERVERS.sicRemoteLpus, REMOTE_LPU.siaLpuCode));
			paths.Add(new Path(REMOTE_SERVERS.sicRemoteLpus, REMOTE_LPU.siaIsActive));
			paths.Add(new Path(REMOTE_SERVERS.sicRemoteLpus, REMOTE_LPU.sipSiteArea));
			paths.Add(new Path(REMOTE_SERVERS.sicRemoteServerAdministrators, ACL_DORVEZO.sipUsers));
			paths.Add(new Path(REMOTE_SERVERS.sichIsntOnlineNotification));
			paths.Add(new Path(REMOTE_SERVERS.siaEndpointName));
			paths.Add(new Path(REMOTE_SERVERS.siaIP));
			paths.Add(new Path(REMOTE_SERVERS.sipCity, CITY.siaName));

			return paths;
		}

		/// <summary>
		/// Starts the component activities.
		/// </summary>
		/// <param name="data">Component data.</param>
		protected override void OnStart(Dictionary<string, object> data)
		{
			// The base start runs first so the cache is loaded before the sending thread begins.
			base.OnStart(data);

			this.sendingThread.Start();
		}

		/// <summary>
		/// Returns list of references to other components.
		/// </summary>
		/// <returns>List of references.</returns>
		public override IList<ComponentKey> GetReferences()
		{
			IList<ComponentKey> references = base.GetReferences();
			references.Add(RemoteServerStateHolder.Key);

			return references;
		}

		/// <summary>
		/// Stops the component activities.
		/// </summary>
		protected override void OnStop()
		{
			// The thread is stopped before the base stop so it no longer runs while the holder
			// shuts down.
			this.sendingThread.Stop();

			base.OnStop();
		}

		/// <summary>
		/// Returns key value using information about BO.
		/// </summary>
		/// <param name="bo"><see cref="REMOTE_SERVERS"/> BO.</param>
		/// <returns>Key for defined data.</returns>
		protected override Guid GetHashKey(REMOTE_SERVERS bo)
		{
			// RemoteServersID must be set on every stored object; Value is read without a null
			// check.
			return bo.RemoteServersID.Value;
		}

		/// <summary>
		/// Returns the REMOTE_LPU of the given server whose LpuCode equals lpuCode, or null when
		/// the server is not held or none matches.
		/// </summary>
		public REMOTE_LPU GetRemoteLPUByLpuCode(Guid remoteServerID, string lpuCode)
		{
			// The reader lock keeps the hashtable and each server's RemoteLpus stable while they
			// are scanned.
			this.AcquireReaderLock();

			try
			{
				if (innerHashtable.ContainsKey(remoteServerID))
				{
					foreach (REMOTE_LPU l in innerHashtable[remoteServerID].RemoteLpus)
					{
						if (l.LpuCode.Value == lpuCode)
							return l;
					}
				}
				
				return null;
			}
			finally
			{
				this.ReleaseReaderLock();
			}
		}

        /// <summary>
        /// Builds "code_branch" strings for the active branches of the server's clinics, for
        /// example "12_3" for clinic code 12 with active branch 3.
        /// </summary>
        public List<string> GetLpuBranchCodes(Guid remoteServerID)
        {
            List<string> result = new List<string>();

            this.AcquireReaderLock();

            try
            {
                if (innerHashtable.ContainsKey(remoteServerID))
                {
                    foreach (REMOTE_LPU t in innerHashtable[remoteServerID].RemoteLpus)
                    {
                        bool isclone;
                        // The clinic is resolved through RemoteLpuHolder rather than through the
                        // server's own RemoteLpus, because only that copy carries the branch list.
                        REMOTE_LPU lpu = RemoteLpuHolder.CurrentHolder.GetRemoteLPU(t.Code.Value, out isclone);

                        if (lpu != null)
                        {
                            // Clinics are skipped when no clinic is returned or isclone is false,
                            // so they add no codes.
                            if (isclone)
                            {
                                foreach (REMOTE_BRANCH b in lpu.RemoteBranchs)
                                {
                                    if (b.IsActive.Value)
                                        result.Add(string.Format("{0}_{1}", lpu.Code.Value, b.Code.Value));
                                }
                            }
                        }
                    }
                }

                // An unknown server ID gives an empty list, never null.
                return result;
            }
            finally
            {
                this.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Pushes all dictionaries to every active server, one process per server, run one after
        /// another.
        /// </summary>
        public void UpdateAllRemoteServersDictionaries()
        {
            List<REMOTE_SERVERS> remoteServers = new List<REMOTE_SERVERS>();

            this.AcquireReaderLock();

            try
            {
                foreach (var v in innerHashtable)
                {
                    if (v.Value.IsActive.Value)
                        remoteServers.Add(v.Value.GetTheSame<REMOTE_SERVERS>(null));
                }
            }
            finally
            {
                this.ReleaseReaderLock();
            }

            foreach (var remoteServer in remoteServers)
            {
                Process p = RemoteServerAllDictionariesProcess.Create(remoteServer);
                p.Run();
            }
        }
    }
}

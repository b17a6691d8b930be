/*
 * Keeps one RemoteServerUpdateLinks worker per active REMOTE_SERVERS row, keyed by that server's
 * Guid. OnStart loads the active server IDs and creates and starts a worker for each. GetThreads
 * exposes the workers as SafeLoopThread, and OnStop asks each worker to stop. Notify is subscribed
 * to kernel insert, update and delete of REMOTE_SERVERS; after each one it adds, restarts or
 * removes the matching worker under the writer lock, and it may run a stored procedure depending
 * on the UpdateOrDeleteAttachments flag. StartServerLinkUpdates and StartServerLinkUpdate wake all
 * workers or one worker under the reader lock.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Collections;

using GEst.Common;
using GEst.Common.Fields;
using GEst.Expression;
using GEst.Misc;
using GEst.Processes;

using GEst.Common.Holders;
using GEst.Threading;
using VCLib.Common;
using DORVEZO.Entities;
using VCLib.Utils;

using DORVEZO.Logger;
using DORVEZO.Parameters;


namespace DORVEZO.Server {
	class UpdateCardFileRemoteServerLinksHolder : CachedDataHolder<Guid, RemoteServerUpdateLinks> {
		public static readonly VCLib.Common.ComponentKey Key = new VCLib.Common.ComponentKey("DORVEZO", "UpdateCardFileRemoteServerLinksHolder");
		public static readonly BooleanSwitch UpdateCardFileRemoteServerLinksHolderDebug = BooleanSwitchHolder.Create("UpdateCardFileRemoteServerLinksHolderDebug", "Включить отладочную информацию для UpdateCardFileRemoteServerLinksHolder", null, null);

		/// <summary>
		/// Set in the constructor, so it points to the last constructed instance.
		/// </summary>
		public static UpdateCardFileRemoteServerLinksHolder CurrentHolder;

		public UpdateCardFileRemoteServerLinksHolder() {
			CurrentHolder = this;
		}

		public void StartServerLinkUpdates() {
			AcquireReaderLock();
			try {
				foreach (KeyValuePair<Guid, RemoteServerUpdateLinks> kvp in innerHashtable) {
					// The reader lock held across the loop keeps Notify, which takes the writer
					// lock, from changing the table mid-enumeration.
					kvp.Value.WakeUp();
				}
			}
			finally {
				ReleaseReaderLock();
			}
		}

		public void StartServerLinkUpdate(Guid remoteServerID) {
			AcquireReaderLock();
			try {
				RemoteServerUpdateLinks link;
				// A server with no worker, such as an inactive one, is skipped silently.
				if (innerHashtable.TryGetValue(remoteServerID, out link)) {
					link.WakeUp();
				}
			}
			finally {
				ReleaseReaderLock();
			}
		}
		public override List<ProcessKey> GetNotifyKeys() {
			List<ProcessKey> processes = base.GetNotifyKeys();
			// These keys route insert, update and delete processes on REMOTE_SERVERS to Notify, in
			// addition to the base class keys.
			processes.Add(new ProcessKey("KERNEL_INSERT", "DORVEZO.REMOTE_SERVERS"));
			processes.Add(new ProcessKey("KERNEL_UPDATE", "DORVEZO.REMOTE_SERVERS"));
			processes.Add(new ProcessKey("KERNEL_DELETE", "DORVEZO.REMOTE_SERVERS"));
			return processes;
		}

		protected override void OnStart(Dictionary<string, object> data) {
			base.OnStart(data);
			QueryValue dqp = new QueryValue { EntityName = "DORVEZO.REMOTE_SERVERS" };
			LexemList lexems = new LexemList();
			lexems.Add(DORVEZO.Entities.REMOTE_SERVERS.siaRemoteServersID);
			dqp.Value = lexems;
			dqp.AddLexemToOrderBy(DORVEZO.Entities.REMOTE_SERVERS.siaRemoteServersID);
			// Only rows with IsActive equal to true are loaded; each result row holds just the ID
			// column, read as os[0].
			dqp.Condition = new Criterion(DORVEZO.Entities.REMOTE_SERVERS.siaIsActive, new ConstOperand(true));
			List<object[]> dataset = (List<object[]>)dqp.Run();
			foreach (object[] os in dataset) {
				RemoteServerUpdateLinks cholder = new RemoteServerUpdateLinks((Guid)os[0]);
				innerHashtable.Add((Guid)os[0], cholder);
				cholder.Start();
			}
		}
		public override Dictionary<string, SafeLoopThread> GetThreads() {
			Dictionary<string, SafeLoopThread> threads = base.GetThreads();
			foreach (SafeLoopThread thread in innerHashtable.Values) {
				// Each worker's ThreadName is the dictionary key, so two workers with the same
				// name would make Add throw.
				threads.Add(thread.ThreadName, thread);
			}
			return threads;
		}
		public override IList<ComponentKey> GetReferences() {
			IList<ComponentKey> references = base.GetReferences();
			references.Add(RemoteServerStateHolder.Key);
			references.Add(RemoteServerHolder.Key);
			return references;
		}
		protected override void OnStop() {
			base.OnStop();
			foreach (RemoteServerUpdateLinks link in innerHashtable.Values) {
				// Each worker is stopped with a zero timeout; the entries stay in the table.
				link.TryStop(TimeSpan.Zero);
			}
		}
		public override void Notify(NotifyStage stage, VCLib.Common.Process process, ProcessOutput processOutput) {
			// Before the kernel process runs, IsActive is added to the fetched attributes and the
			// object is fetched.
			if (stage == NotifyStage.BeforeProcess) {
				DORVEZO.Entities.REMOTE_SERVERS crServer = ((DORVEZO.Entities.REMOTE_SERVERS)process.Object);
				crServer.FetchAttributes.Add(DORVEZO.Entities.REMOTE_SERVERS.siaIsActive);
				crServer.Fetch(false);
			}
			else if (stage == NotifyStage.AfterProcess) {
				DORVEZO.Entities.REMOTE_SERVERS remoteServer = (DORVEZO.Entities.REMOTE_SERVERS)process.Object;
				// The writer lock excludes the wake-up methods while entries are added or removed.
				AcquireWriterLock();
				try {
					switch (process.Name) {
						case "KERNEL_INSERT":
							// An inactive insert creates no worker and runs no procedure.
							if (remoteServer.IsActive.Value) {
								RemoteServerUpdateLinks link = new RemoteServerUpdateLinks(remoteServer.RemoteServersID.Value);
								innerHashtable.Add(remoteServer.RemoteServersID.Value, link);
								link.Start();
								// sp_AddNewRemoteServer runs only if the flag was read, is not
								// null and is true.
								if ((remoteServer.UpdateOrDeleteAttachments.WasReaded) && (!remoteServer.UpdateOrDeleteAttachments.IsNull) && (remoteServer.UpdateOrDeleteAttachments.Value == true)) {
									ExecStoredProcedureProcess.Run("sp_AddNewRemoteServer", new Hashtable { { "@remoteserverid", remoteServer.RemoteServersID.Value.ToString() } });
								}
							}
							break;
						case "KERNEL_UPDATE":
							if (remoteServer.IsActive.Value) {
								// An existing non-null worker is stopped and removed first, so an
								// active server ends up with a fresh worker. For example, an
								// update that turns IsActive from false to true finds no entry, so
								// only the new worker is created.
								if (innerHashtable.ContainsKey(remoteServer.RemoteServersID.Value)) {
									RemoteServerUpdateLinks link = innerHashtable[remoteServer.RemoteServersID.Value];
									if (link != null) {
										link.Stop();
										innerHashtable.Remove(remoteServer.RemoteServersID.Value);
									}
								}
								RemoteServerUpdateLinks link1 = new RemoteServerUpdateLinks(remoteServer.RemoteServersID.Value);
								innerHashtable.Add(remoteServer.RemoteServersID.Value, link1);
								link1.Start();
								if ((remoteServer.UpdateOrDeleteAttachments.WasReaded) && (remoteServer.UpdateOrDeleteAttachments.WasReaded) && (!remoteServer.UpdateOrDeleteAttachments.IsNull) && (remoteServer.UpdateOrDeleteAttachments.Value == true)) {
									ExecStoredProcedureProcess.Run("sp_AddNewRemoteServer", new Hashtable { { "@remoteserverid", remoteServer.RemoteServersID.Value.ToString() } });
								}
							}
							else {
								// Deactivation stops and removes the worker. sp_DropRemoteServer
								// runs only when an entry existed and the flag is non-null and
								// true; no WasReaded check is made here.
								if (innerHashtable.ContainsKey(remoteServer.RemoteServersID.Value)) {
									RemoteServerUpdateLinks link = innerHashtable[remoteServer.RemoteServersID.Value];
									if (link != null) {
										link.Stop();
										innerHashtable.Remove(remoteServer.RemoteServersID.Value);
									}
									if ((!remoteServer.UpdateOrDeleteAttachments.IsNull) && (remoteServer.UpdateOrDeleteAttachments.Value == true)) {
										ExecStoredProcedureProcess.Run("sp_DropRemoteServer", new Hashtable { { "@remoteserverid", remoteServer.RemoteServersID.Value.ToString() } });
									}
								}
							}
							break;
						case "KERNEL_DELETE":
							// Delete only stops and removes the worker; it runs no stored
							// procedure.
							if (innerHashtable.ContainsKey(remoteServer.RemoteServersID.Value)) {
								RemoteServerUpdateLinks link = innerHashtable[remoteServer.RemoteServersID.Value];
								if (link != null) {
									link.Stop();
									innerHashtable.Remove(remoteServer.RemoteServersID.Value);

								}
							}
							break;
					}
				}
				finally {
					ReleaseWriterLock();
				}
			}
		}
	}
}

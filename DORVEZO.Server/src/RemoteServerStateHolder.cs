/*
 * Keeps a cache of runtime state objects, one per active REMOTE_SERVERS record, keyed by the
 * server ID. OnLoad builds the cache from a query, and OnStart and OnStop start and stop every
 * cached entry. Notify keeps the cache in step with kernel insert, update and delete processes on
 * that entity. Prepare answers the registered processes by reading from the cached entry or, for
 * the service-status setter, by messaging the remote server. All access to the shared
 * innerHashtable goes through the holder's reader or writer lock, except the start and stop loops.
 */
using System;
using System.Collections.Generic;
using VCLib.Common;
using GEst.Server.Holders;
using GEst.Entity.Factory;
using VCLib.SDProcessing;
using DORVEZO.Entities;
using GEst.Expression;
using GEst.Common;
using System.Linq;
using DORVEZO.Server.Services;

namespace DORVEZO.Server
{
	internal class RemoteServerStateHolder : CachedDataHolder<Guid, RemoteServerData>
	{
        /// <summary>
        /// Set in Initialize and handed to every RemoteServerData, so Initialize must run before
        /// OnLoad or Notify create entries.
        /// </summary>
        private ComponentInfo _usersHolder;

		public const string IsAliveDataObjectStr = "<?xml version=\"1.0\" encoding=\"utf-8\"?><data name=\"is_alive\" />";

		public static readonly ComponentKey Key = new ComponentKey("DORVEZO", "RemoteServerStateHolder");

		public static RemoteServerStateHolder CurrentHolder;

		public RemoteServerStateHolder()
		{
            CurrentHolder = this;
		}

        public override void Initialize(ComponentInfo info)
        {
            base.Initialize(info);
            _usersHolder = info.Provider.GetComponentInfo(UsersHolder.Key);
        }

        public override List<ProcessKey> GetNotifyKeys()
		{
			List<ProcessKey> notifyKeys = base.GetNotifyKeys();
			// These keys route insert, update and delete processes on REMOTE_SERVERS to Notify
			// below.
			notifyKeys.Add(new ProcessKey("KERNEL_INSERT", "DORVEZO.REMOTE_SERVERS"));
			notifyKeys.Add(new ProcessKey("KERNEL_UPDATE", "DORVEZO.REMOTE_SERVERS"));
			notifyKeys.Add(new ProcessKey("KERNEL_DELETE", "DORVEZO.REMOTE_SERVERS"));

			return notifyKeys;
		}

		public override List<ProcessKey> GetProcessKeys()
		{
			List<ProcessKey> processKeys = base.GetProcessKeys();
			// Each name here is matched by string in Prepare; a name registered here but not
			// matched there falls through to base.Prepare.
			processKeys.Add(new ProcessKey("GetRemoteServerState", "DORVEZO.REMOTE_SERVERS"));
			processKeys.Add(new ProcessKey("GetRemoteServerVersion", "DORVEZO.REMOTE_SERVERS"));
			processKeys.Add(new ProcessKey("GetRemoteServerLastOffline", "DORVEZO.REMOTE_SERVERS"));
			processKeys.Add(new ProcessKey("GetRemoteServerServicesStatus", "DORVEZO.REMOTE_SERVERS"));
			processKeys.Add(new ProcessKey("SetRemoteServerServicesStatus", "DORVEZO.REMOTE_SERVERS"));
			processKeys.Add(new ProcessKey("PingRemoteServer", "DORVEZO.REMOTE_SERVERS"));

			return processKeys;
		}

		protected override void OnLoad(Dictionary<string, object> data)
		{
			base.OnLoad(data);

			// Selects endpoint name, IP and ID for active servers only, so record[0], record[1]
			// and record[2] map to those three columns in this order.
			QueryValue query = new QueryValue() { EntityName = "DORVEZO.REMOTE_SERVERS" };
            LexemList lexems = new LexemList();
            lexems.Add(REMOTE_SERVERS.siaEndpointName);
            lexems.Add(REMOTE_SERVERS.siaIP);
            lexems.Add(REMOTE_SERVERS.siaRemoteServersID);
            query.Value = lexems;
			query.AddLexemToOrderBy(REMOTE_SERVERS.siaRemoteServersID);
			query.Condition = new Criterion(REMOTE_SERVERS.siaIsActive, new ConstOperand(true));
			List<object[]> records = (List<object[]>)query.Run();

			// Built in a separate dictionary and then installed through SetInnerHashtable;
			// Dictionary.Add throws if the query returns the same ID twice.
			Dictionary<Guid, RemoteServerData> temp = new Dictionary<Guid, RemoteServerData>(records.Count);
			foreach (object[] record in records)
			{
                var item = new RemoteServerData((string)record[0], (string)record[1], (Guid)record[2], _usersHolder);
				temp.Add((Guid)record[2], item);
			}

			this.SetInnerHashtable(data, temp);
		}

		protected override void OnStart(Dictionary<string, object> data)
		{
			base.OnStart(data);

			// Runs after base.OnStart, so every entry loaded in OnLoad is started.
			foreach (RemoteServerData rsd in this.innerHashtable.Values)
			{
				rsd.Start();
			}
		}

		protected override void OnStop()
		{
			base.OnStop();

			foreach (RemoteServerData rsd in this.innerHashtable.Values)
			{
				rsd.TryStop(TimeSpan.Zero);
			}
		}

        public override void Notify(NotifyStage stage, Process process, ProcessOutput processOutput)
		{
			// Before the change runs, restricts fetching to the three attributes the cache needs.
			if (stage == NotifyStage.Assimilated)
			{
				REMOTE_SERVERS rs = (REMOTE_SERVERS)process.Object;
				rs.FetchAttributes = new PathsCollection(REMOTE_SERVERS.siaIP);
				rs.FetchAttributes.Add(REMOTE_SERVERS.siaEndpointName);
                rs.FetchAttributes.Add(REMOTE_SERVERS.siaIsActive);
                rs.Fetch(false);
			}
			else if (stage == NotifyStage.CoreCompleted)
			{
				// Fetches again at this later stage, adding IsActive to the existing attribute
				// set, so the branches below read IsActive, IP and endpoint from this fetch.
				REMOTE_SERVERS rs = (REMOTE_SERVERS)process.Object;
				rs.FetchAttributes.Add(REMOTE_SERVERS.siaIsActive);
				rs.Fetch(false);

				// A writer lock is needed because entries are added to and removed from the table.
				this.AcquireWriterLock();

				try
				{
					string procName = process.Name;

					if (procName == "KERNEL_INSERT")
					{
						// Inactive servers are never cached on insert, matching the IsActive
						// filter in OnLoad.
						if (rs.IsActive.Value)
						{
                            RemoteServerData data = new RemoteServerData(rs.EndpointName.Value, rs.IP.Value, rs.RemoteServersID.Value, _usersHolder);
							this.innerHashtable.Add(rs.RemoteServersID.Value, data);
							data.Start();
						}
					}
					else if (procName == "KERNEL_UPDATE")
					{
						// An active server's old entry is stopped and replaced by a fresh one
						// built from the new endpoint and IP; a server made inactive is stopped
						// and dropped.
						RemoteServerData data;
						if (rs.IsActive.Value)
						{
							if (innerHashtable.ContainsKey(rs.RemoteServersID.Value))
							{
								data = innerHashtable[rs.RemoteServersID.Value];

								if (data != null)
								{
									data.Stop();
									innerHashtable.Remove(rs.RemoteServersID.Value);
								}
							}

							data = new RemoteServerData(rs.EndpointName.Value, rs.IP.Value, rs.RemoteServersID.Value, _usersHolder);
							this.innerHashtable.Add(rs.RemoteServersID.Value, data);
							data.Start();
						}
						else
						{
							if (this.innerHashtable.TryGetValue(rs.RemoteServersID.Value, out data))
							{
								data.Stop();
								innerHashtable.Remove(rs.RemoteServersID.Value);
							}
						}
					}
					else if (procName == "KERNEL_DELETE")
					{
						RemoteServerData data;
						// A delete for a server that was never cached, such as an inactive one,
						// does nothing.
						if (this.innerHashtable.TryGetValue(rs.RemoteServersID.Value, out data))
						{
							data.Stop();
							innerHashtable.Remove(rs.RemoteServersID.Value);
						}
					}
				}
				finally
				{
					this.ReleaseWriterLock();
				}
			}
		}

        public override void Prepare(Process process, ProcessOutput processOutput)
		{
			if (process.Name == "GetRemoteServerState")
			{
				// When the server is not cached, the lookups below give false, an empty string,
				// null or DateTime.MinValue.
				processOutput[process] = this.IsOnline((REMOTE_SERVERS)process.Object);
			}
			else if (process.Name == "GetRemoteServerVersion")
			{
				processOutput[process] = this.Version((REMOTE_SERVERS)process.Object);
			}
			else if (process.Name == "GetRemoteServerServicesStatus")
			{
				processOutput[process] = this.GetServiceStatus((REMOTE_SERVERS)process.Object, (string)process.GetParameterValue("ServiceName"));
			}
			else if (process.Name == "SetRemoteServerServicesStatus")
			{
				string serviceName = (string)process.GetParameterValue("ServiceName");
				bool status = (bool)process.GetParameterValue("Status");

				// The status is sent as 1 or 0; the cached state changes only when the remote side
				// replies with set_dorvezo_status_result, otherwise the output is null.
				DataObject request = DataObject.GetNewInstance("set_dorvezo_service_status");
				request.SetString("service_name", serviceName);
				request.SetInt("status", status ? 1 : 0);

                // The request is sent to the server named by the process object, and the reply's
                // name decides the output.
                var result = PortalService.SendMessage(request.Xml, (REMOTE_SERVERS)process.Object);

				if (result.Name == "set_dorvezo_status_result")
				{
					this.SetServiceStatus((REMOTE_SERVERS)process.Object, serviceName, status);
					processOutput[process] = status;
				}
				else
					processOutput[process] = null;
			}
			else if (process.Name == "GetRemoteServerLastOffline")
			{
				processOutput[process] = this.LastOffline((REMOTE_SERVERS)process.Object);
			}
			else if (process.Name == "PingRemoteServer")
			{
				// Ping writes no process output; it only wakes the cached entry if there is one.
				this.Ping((REMOTE_SERVERS)process.Object);
			}
			else
			{
                base.Prepare(process, processOutput);
			}
		}

		public bool IsOnline(REMOTE_SERVERS rs)
		{
			this.AcquireReaderLock();

			try
			{
				RemoteServerData data;
				if (this.innerHashtable.TryGetValue(rs.RemoteServersID.Value, out data))
					return data.OnLine;

				return false;
			}
			finally
			{
				this.ReleaseReaderLock();
			}
		}

		public string Version(REMOTE_SERVERS rs)
		{
			this.AcquireReaderLock();

			try
			{
				RemoteServerData data;
				if (this.innerHashtable.TryGetValue(rs.RemoteServersID.Value, out data))
					return data.Version;

				return string.Empty;
			}
			finally
			{
				this.ReleaseReaderLock();
			}
		}

		public bool? GetServiceStatus(REMOTE_SERVERS rs, string serviceName)
		{
			this.AcquireReaderLock();

			try
			{
				RemoteServerData data;
				if (this.innerHashtable.TryGetValue(rs.RemoteServersID.Value, out data))
					return data.GetServiceStatus(serviceName);

				return null;
			}
			finally
			{
				this.ReleaseReaderLock();
			}
		}

		public void SetServiceStatus(REMOTE_SERVERS rs, string serviceName, bool status)
		{
			// A reader lock is taken because only the cached entry's own status changes; the table
			// itself is not modified.
			this.AcquireReaderLock();

			try
			{
				RemoteServerData data;
				if (this.innerHashtable.TryGetValue(rs.RemoteServersID.Value, out data))
					data.SetServiceStatus(serviceName, status);
			}
			finally
			{
				this.ReleaseReaderLock();
			}
		}

		public bool? VersionMoreOrEqual(REMOTE_SERVERS rs, string versionCompared, string versionSecuredCompared)
		{
			// Stays null and is returned when the server has no cached entry.
			bool? b = null;

			this.AcquireReaderLock();

			try
			{
				RemoteServerData data;
				if (this.innerHashtable.TryGetValue(rs.RemoteServersID.Value, out data))
					return data.VersionMoreOrEqual(versionCompared, versionSecuredCompared);
			}
			finally
			{
				this.ReleaseReaderLock();
			}

			return b;
		}

		public void Ping(REMOTE_SERVERS rs)
		{
			this.AcquireReaderLock();

			try
			{
				RemoteServerData data;
				if (this.innerHashtable.TryGetValue(rs.RemoteServersID.Value, out data))
					data.WakeUp();
			}
			finally
			{
				this.ReleaseReaderLock();
			}
		}

		public DateTime LastOffline(REMOTE_SERVERS rs)
		{
			this.AcquireReaderLock();

			try
			{
				RemoteServerData data;
				if (this.innerHashtable.TryGetValue(rs.RemoteServersID.Value, out data))
					return data.LastOffline;

				// DateTime.MinValue means the server is not in the cache, for example because it
				// is inactive.
				return DateTime.MinValue;
			}
			finally
			{
				this.ReleaseReaderLock();
			}
		}
	}
}

// Missing from the first commit: the holder of REMOTE_LPU and its branches, written from its callers (CentralServerProcessHandler, MikronProcessHandler, DictionariesHolder, RemoteServerHolder, DoctorVisitNotify(.2), RemoteServerUpdateLinks, InformingCitizensHolder, PELVETECRequesRecordedPatientstHandler, RabbitMQHolder, UpdateUserRatingProcessHandler, UpdateLpuHolderProcessHandler).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using GEst.Common;
using GEst.Common.Holders;
using GEst.Expression;
using VCLib.Common;
using VCLib.SDProcessing;
using DORVEZO.Entities;

namespace DORVEZO.Server
{
	/// <summary>
	/// Provides access to data with <see cref="REMOTE_LPU"/> BaseObject, each one with its branch
	/// list (<see cref="REMOTE_BRANCH"/>).
	/// </summary>
	public class RemoteLpuHolder : BaseObjectHolder<Guid, REMOTE_LPU>
	{
		/// <summary>
		/// Data component access key.
		/// Can be used as ComponentKey within the <see cref="ComponentProvider"/>.
		/// </summary>
		public static readonly ComponentKey Key = new ComponentKey("DORVEZO", "RemoteLpuHolder");

		/// <summary>
		/// Represents the current holder.
		/// </summary>
		public static RemoteLpuHolder CurrentHolder;

		/// <summary>
		/// Критерии комплексной оценки ЛПУ: Item1 - имя атрибута оценки (ESTIMATE_LPU, ESTIMATE_BRANCH)
		/// и ключ в REVIEW.RatingComplex ("имя:значение;...").
		/// </summary>
		public static readonly Tuple<string>[] ComplexEstimates = new Tuple<string>[]
		{
			Tuple.Create(ESTIMATE_LPU.aEquipmentAndSupplies),
			Tuple.Create(ESTIMATE_LPU.aBuildings),
			Tuple.Create(ESTIMATE_LPU.aPersonnelAttitude),
			Tuple.Create(ESTIMATE_LPU.aComfort),
			Tuple.Create(ESTIMATE_LPU.aMeelQuality)
		};

		/// <summary>
		/// Keys "lpucode_branchcode" of the branches whose schedules must be announced to the web
		/// servers (DictionariesHolder adds them while a server, LPU or branch is being activated).
		/// They are sent once the change is committed.
		/// </summary>
		public readonly ConcurrentBag<string> ToScheduleUpdate = new ConcurrentBag<string>();

		/// <summary>
		/// Constructor for instantiation of class by component provider.
		/// </summary>
		public RemoteLpuHolder()
		{
			this.refreshMode = RefreshMode.All;
			this.storedEntity = "DORVEZO.REMOTE_LPU";
			RemoteLpuHolder.CurrentHolder = this;
		}

		/// <summary>
		/// Returns the set of required attributes (paths from the root) to 
		/// the <see cref="REMOTE_LPU"/> business objects stored by the holder.
		/// </summary>
		/// <returns>The set of required attributes.</returns>
		protected override PathsCollection GetRequiredAttributes()
		{
			PathsCollection paths = base.GetRequiredAttributes();

			paths.Add(new Path(REMOTE_LPU.siaCode));
			paths.Add(new Path(REMOTE_LPU.siaLpuCode));
			paths.Add(new Path(REMOTE_LPU.siaIsActive));
			paths.Add(new Path(REMOTE_LPU.siaName));
			paths.Add(new Path(REMOTE_LPU.siaShortName));
			paths.Add(new Path(REMOTE_LPU.siaAddressString));
			paths.Add(new Path(REMOTE_LPU.siaRegistryPhone));
			paths.Add(new Path(REMOTE_LPU.siaOrderNum));
			paths.Add(new Path(REMOTE_LPU.sipRemoteServers, REMOTE_SERVERS.siaRemoteServersID));
			paths.Add(new Path(REMOTE_LPU.sipRemoteServers, REMOTE_SERVERS.siaEndpointName));
			paths.Add(new Path(REMOTE_LPU.sipRemoteServers, REMOTE_SERVERS.siaIP));
			paths.Add(new Path(REMOTE_LPU.sipRemoteServers, REMOTE_SERVERS.sichOptions));
			paths.Add(new Path(REMOTE_LPU.sipSiteArea, SITE_AREA.sichAccessFlag));
			paths.Add(new Path(REMOTE_LPU.sipSiteArea, SITE_AREA.sipSiteRegion, SITE_REGION.siaCode));
			paths.Add(new Path(REMOTE_LPU.sicRemoteBranchs, REMOTE_BRANCH.siaCode));
			paths.Add(new Path(REMOTE_LPU.sicRemoteBranchs, REMOTE_BRANCH.siaIsActive));
			paths.Add(new Path(REMOTE_LPU.sicRemoteBranchs, REMOTE_BRANCH.siaName));
			paths.Add(new Path(REMOTE_LPU.sicRemoteBranchs, REMOTE_BRANCH.siaShortName));
			paths.Add(new Path(REMOTE_LPU.sicRemoteBranchs, REMOTE_BRANCH.siaOrderNum));
			paths.Add(new Path(REMOTE_LPU.sicRemoteBranchs, REMOTE_BRANCH.sipAddress, ADDRESS.siaShortAddressString));

			return paths;
		}

		/// <summary>
		/// Returns key value using information about BO.
		/// </summary>
		/// <param name="bo"><see cref="REMOTE_LPU"/> BO.</param>
		/// <returns>Key for defined data.</returns>
		protected override Guid GetHashKey(REMOTE_LPU bo)
		{
			return bo.RemoteLpuID.Value;
		}

		/// <summary>
		/// Returns the process keys the component is notified of: those of the held entity, and
		/// the inserts and updates of servers and branches after which ToScheduleUpdate is sent.
		/// </summary>
		public override List<ProcessKey> GetNotifyKeys()
		{
			List<ProcessKey> keys = base.GetNotifyKeys();

			keys.Add(new ProcessKey("KERNEL_INSERT", "DORVEZO.REMOTE_SERVERS"));
			keys.Add(new ProcessKey("KERNEL_UPDATE", "DORVEZO.REMOTE_SERVERS"));
			keys.Add(new ProcessKey("KERNEL_INSERT", "DORVEZO.REMOTE_BRANCH"));
			keys.Add(new ProcessKey("KERNEL_UPDATE", "DORVEZO.REMOTE_BRANCH"));

			return keys;
		}

		/// <summary>
		/// Keeps the held LPUs in step with the saved ones; after the commit the collected
		/// ToScheduleUpdate keys go to the web servers as update_schedule messages, each key once.
		/// </summary>
		public override void Notify(NotifyStage stage, Process process, ProcessOutput processOutput)
		{
			base.Notify(stage, process, processOutput);

			if (stage == NotifyStage.AfterCommit)
			{
				HashSet<string> keys = new HashSet<string>();
				string key;
				while (ToScheduleUpdate.TryTake(out key))
					keys.Add(key);

				foreach (string k in keys)
					DictionariesHolder.CurrentHolder.SendScheduleUpdates(k);
			}
		}

		/// <summary>
		/// Returns the held LPU whose portal code (Code) equals code, or null. isActive tells
		/// whether the LPU is active; an inactive LPU is returned as well.
		/// </summary>
		public REMOTE_LPU GetRemoteLPU(string code, out bool isActive)
		{
			isActive = false;

			this.AcquireReaderLock();

			try
			{
				foreach (REMOTE_LPU lpu in innerHashtable.Values)
				{
					if (lpu.Code.Value == code)
					{
						isActive = lpu.IsActive.Value;
						return lpu;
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
		/// The same lookup for the replies to clients: when no LPU has the code, errors holds the
		/// error object to send back; otherwise it is null.
		/// </summary>
		public REMOTE_LPU GetRemoteLPU(string code, out DataObject errors)
		{
			bool isActive;
			REMOTE_LPU lpu = GetRemoteLPU(code, out isActive);

			// The holder keeps every stored LPU, so a code it lacks is not in the database.
			errors = lpu == null ? Helper.remoteLpuNotFound(true, code) : null;

			return lpu;
		}

		/// <summary>
		/// Returns the held LPU whose code on its remote server (LpuCode) equals lpuCode, or null.
		/// </summary>
		public REMOTE_LPU GetRemoteLPUByLpuCode(string lpuCode)
		{
			this.AcquireReaderLock();

			try
			{
				foreach (REMOTE_LPU lpu in innerHashtable.Values)
				{
					if (lpu.LpuCode.Value == lpuCode)
						return lpu;
				}

				return null;
			}
			finally
			{
				this.ReleaseReaderLock();
			}
		}

		/// <summary>
		/// Returns the branch of the LPU whose Code equals code, or null, from the held copy of the
		/// LPU when there is one. isActive tells whether the branch is active; an inactive branch
		/// is returned as well.
		/// </summary>
		public REMOTE_BRANCH GetRemoteBranch(REMOTE_LPU lpu, string code, out bool isActive)
		{
			isActive = false;

			this.AcquireReaderLock();

			try
			{
				REMOTE_LPU held;
				if (!innerHashtable.TryGetValue(lpu.RemoteLpuID.Value, out held))
					held = lpu;

				foreach (REMOTE_BRANCH branch in held.RemoteBranchs)
				{
					if (branch.Code.Value == code)
					{
						isActive = branch.IsActive.Value;
						return branch;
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
		/// Builds the LPU list for the clients (the "lpu_list" cache of VersionHolder): the LPUs in
		/// order with their branches. onlyActive leaves out inactive LPUs and branches; a non-empty
		/// regionCode (SITE_REGION.Code, "region_code" of the region list) keeps only the LPUs of
		/// that region.
		/// </summary>
		public DataObject GetRemoteLpuList(bool onlyActive, string regionCode)
		{
			DataObject result = DataObject.GetNewInstance("lpu_list");
			DataObjectList lpus = result.SetList("lpus");

			this.AcquireReaderLock();

			try
			{
				foreach (REMOTE_LPU lpu in innerHashtable.Values.OrderBy(l => l.OrderNum.Value).ThenBy(l => l.Name.Value))
				{
					if (onlyActive && !lpu.IsActive.Value)
						continue;

					if (!string.IsNullOrEmpty(regionCode) &&
						(lpu.SiteArea == null || lpu.SiteArea.SiteRegion == null || lpu.SiteArea.SiteRegion.Code.Value != regionCode))
						continue;

					DataObject lpuObj = lpus.Add("lpu");
					lpuObj.SetGuid("id", lpu.RemoteLpuID.Value);
					lpuObj.SetString("code", lpu.Code.Value);
					lpuObj.SetString("name", lpu.Name.Value);
					lpuObj.SetString("short_name", lpu.ShortName.Value);
					lpuObj.SetString("address", lpu.AddressString.Value);
					lpuObj.SetString("contacts", lpu.RegistryPhone.IsNull ? string.Empty : lpu.RegistryPhone.Value);
					lpuObj.SetInt("is_active", lpu.IsActive.Value ? 1 : 0);

					DataObjectList branches = lpuObj.SetList("branches");
					foreach (REMOTE_BRANCH branch in lpu.RemoteBranchs.Cast<REMOTE_BRANCH>().OrderBy(b => b.OrderNum.Value).ThenBy(b => b.Name.Value))
					{
						if (onlyActive && !branch.IsActive.Value)
							continue;

						DataObject branchObj = branches.Add("branch");
						branchObj.SetGuid("id", branch.RemoteBranchID.Value);
						branchObj.SetString("code", branch.Code.Value);
						branchObj.SetString("name", branch.Name.Value);
						branchObj.SetString("short_name", branch.ShortName.Value);
						branchObj.SetString("address", branch.Address == null ? string.Empty : branch.Address.ShortAddressString.Value);
						branchObj.SetInt("is_active", branch.IsActive.Value ? 1 : 0);
					}
				}
			}
			finally
			{
				this.ReleaseReaderLock();
			}

			return result;
		}

		/// <summary>
		/// Passes a request for medical data (VaccinationsFromAllLpu, GetLastDateFG: the clinic
		/// servers tell them apart by the object's name) to every active LPU and gathers the
		/// answers under the request's name, each with the code of the LPU that gave it. LPUs that
		/// cannot be reached or answer with an error are left out.
		/// </summary>
		public DataObject ExchangeMedicalInfo(DataObject request)
		{
			DataObject result = DataObject.GetNewInstance(request.Name);
			DataObjectList answers = result.SetList("lpus");

			foreach (REMOTE_LPU lpu in GetValues())
			{
				if (!lpu.IsActive.Value)
					continue;

				// CallInRemoteLpu routes by "lpu_code" and replaces it with the LPU's own code on
				// its server, so it is set again for each LPU.
				request.SetString("lpu_code", lpu.Code.Value);

				DataObject answer;
				try
				{
					answer = CentralServerProcessHandler.CallInRemoteLpu(request);
				}
				catch (Exception ex)
				{
					TraceWrapper.WriteLine(string.Format("Ошибка обмена медицинскими сведениями с ЛПУ {0}: {1}", lpu.Code.Value, ex.ToString()));
					continue;
				}

				if (answer == null || answer.Name == "error")
					continue;

				DataObject lpuAnswer = answers.AddFromXml(DataObject.Serialize(answer));
				lpuAnswer.SetString("lpu_code", lpu.Code.Value);
			}

			return result;
		}
	}
}

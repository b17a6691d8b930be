// Stand-in for the framework's holders (VCLib.Common.CachedDataHolder, HolderBase,
// GEst.Common.Holders.BaseObjectHolder): server components that keep data in memory behind a reader/writer
// lock, load it when the server starts and refresh it as their mode says.
using GEst.Common;
using GEst.Common.Holders;
using GEst.Expression;

namespace VCLib.Common
{
	public abstract class HolderBase : Component
	{
		readonly ReaderWriterLock rw = new ReaderWriterLock();
		public void AcquireReaderLock() { rw.AcquireReaderLock(Timeout.Infinite); }
		public void ReleaseReaderLock() { rw.ReleaseReaderLock(); }
		public void AcquireWriterLock() { rw.AcquireWriterLock(Timeout.Infinite); }
		public void ReleaseWriterLock() { rw.ReleaseWriterLock(); }
		public void EnterUpgradeableReadLock() { AcquireReaderLock(); }
		public void ExitUpgradeableReadLock() { ReleaseReaderLock(); }
		public LockCookie UpgradeToWriterLock() { return rw.UpgradeToWriterLock(Timeout.Infinite); }
		public void DowngradeFromWriterLock(ref LockCookie cookie) { rw.DowngradeFromWriterLock(ref cookie); }

		internal override void Reload()
		{
			var data = new Dictionary<string, object>();
			OnLoad(data);
			AcquireWriterLock();
			try { OnStart(data); }
			finally { ReleaseWriterLock(); }
		}

		/// <summary>Puts the data that OnLoad loaded in place.</summary>
		internal virtual void Apply(Dictionary<string, object> data) { }

		protected override void OnStart(Dictionary<string, object> data) { Apply(data); }
	}

	/// <summary>A holder of values by key, which OnLoad builds and SetInnerHashtable hands to the start.</summary>
	public abstract class CachedDataHolder<TKey, TValue> : HolderBase
	{
		internal const string DataKey = "innerHashtable";
		public Dictionary<TKey, TValue> innerHashtable { get; set; } = new Dictionary<TKey, TValue>();

		protected void SetInnerHashtable(Dictionary<string, object> data, Dictionary<TKey, TValue> table) { data[DataKey] = table; }

		internal override void Apply(Dictionary<string, object> data)
		{
			if (data.TryGetValue(DataKey, out var t)) innerHashtable = (Dictionary<TKey, TValue>)t;
		}

		public TValue this[TKey key]
		{
			get
			{
				AcquireReaderLock();
				try { return innerHashtable.TryGetValue(key, out var v) ? v : default(TValue); }
				finally { ReleaseReaderLock(); }
			}
		}
	}
}

namespace GEst.Common.Holders
{
	/// <summary>Bits of a holder's refresh mode.</summary>
	public static class HolderRefreshMode
	{
		public const int NONE = 0;
		/// <summary>Loaded when the server starts and kept in step: a saved or deleted object of the entity is put in or taken out at once.</summary>
		public const int Initial = 1;
		/// <summary>Everything is loaded again every RefreshInterval.</summary>
		public const int Interval = 2;
		/// <summary>Loaded when the server starts, and again only when asked for (CI.Refresh).</summary>
		public const int OnDemand = 8;
		public const int RestartOnException = 16;
		public const int All = Initial;
		public const int AllAttributes = All;
	}

	/// <summary>A holder of the stored objects of one entity (storedEntity) that meet GetCriteria, by GetHashKey.</summary>
	public abstract class BaseObjectHolder<TKey, TEntity> : VCLib.Common.CachedDataHolder<TKey, TEntity> where TEntity : BaseObject
	{
		protected const int MODE_INITIAL = HolderRefreshMode.Initial;
		protected const int MODE_INTERVAL = HolderRefreshMode.Interval;
		protected static class RefreshMode
		{
			public const int NONE = HolderRefreshMode.NONE;
			public const int All = HolderRefreshMode.All;
			public const int OnDemand = HolderRefreshMode.OnDemand;
		}
		protected static class RefreshModeEnum
		{
			public const int RestartOnException = HolderRefreshMode.All | HolderRefreshMode.RestartOnException;
		}

		public int refreshMode = HolderRefreshMode.All;
		public string storedEntity;
		public bool TempTableMode;
		static readonly TimeSpan RefreshInterval = TimeSpan.FromMinutes(10);
		Timer timer;

		protected abstract TKey GetHashKey(TEntity bo);
		protected virtual PathsCollection GetRequiredAttributes() { return new PathsCollection(); }
		protected virtual Criteria GetCriteria() { return new Criteria(); }
		protected virtual TEntity OnBaseObjectSave(TEntity bo) { return bo; }
		protected virtual void OnBaseObjectDelete(TEntity bo) { }
		protected virtual void OnUnload() { }

		Dictionary<TKey, TEntity> Load()
		{
			var table = new Dictionary<TKey, TEntity>();
			var query = new Query(storedEntity, GetCriteria()) { ReturnAttributes = GetRequiredAttributes(), TempTableMode = TempTableMode };
			foreach (TEntity bo in query.Run()) table[GetHashKey(bo)] = bo;
			return table;
		}

		protected override void OnLoad(Dictionary<string, object> data)
		{
			SetInnerHashtable(data, Load());
		}

		protected Dictionary<TKey, TEntity> GetInnerHashtable(Dictionary<string, object> data)
		{
			return data.TryGetValue(DataKey, out var t) ? (Dictionary<TKey, TEntity>)t : new Dictionary<TKey, TEntity>();
		}

		protected override void OnStart(Dictionary<string, object> data)
		{
			base.OnStart(data);
			if ((refreshMode & HolderRefreshMode.Interval) != 0 && timer == null)
				timer = new Timer(_ =>
				{
					try { Reload(); }
					catch (Exception ex) { TraceWrapper.WriteLine(GetType().Name + ": " + ex); }
				}, null, RefreshInterval, RefreshInterval);
		}

		protected override void OnStop()
		{
			timer?.Dispose();
			timer = null;
			OnUnload();
		}

		public TEntity GetValue(TKey key, bool load)
		{
			AcquireReaderLock();
			try { if (key != null && innerHashtable.TryGetValue(key, out var v)) return v; }
			finally { ReleaseReaderLock(); }
			if (!load) return null;
			var found = new Query(storedEntity, GetCriteria()).Run().Cast<TEntity>().FirstOrDefault(bo => Equals(GetHashKey(bo), key));
			if (found != null) Put(found);
			return found;
		}

		public IEnumerable<TEntity> GetValues()
		{
			AcquireReaderLock();
			try { return innerHashtable.Values.ToList(); }
			finally { ReleaseReaderLock(); }
		}

		void Put(TEntity bo)
		{
			AcquireWriterLock();
			try { innerHashtable[GetHashKey(bo)] = bo; }
			finally { ReleaseWriterLock(); }
		}

		public override List<ProcessKey> GetNotifyKeys()
		{
			var keys = base.GetNotifyKeys();
			// A Save or Delete runs the kernel process that stores the object: the holder hears that one.
			foreach (var name in new[] { GEst.Processes.LowLevel.KernelInsertProcess.Name, GEst.Processes.LowLevel.KernelUpdateProcess.Name, GEst.Processes.LowLevel.KernelDeleteProcess.Name })
				keys.Add(new ProcessKey(name, storedEntity));
			return keys;
		}

		/// <summary>After a commit, a saved object is put in the holder and a deleted one taken out.</summary>
		public override void Notify(NotifyStage stage, Process process, ProcessOutput processOutput)
		{
			if (stage != NotifyStage.AfterCommit || (refreshMode & HolderRefreshMode.Initial) == 0 || !(process.Object is TEntity bo)) return;
			if (process.Name == GEst.Processes.LowLevel.KernelDeleteProcess.Name)
			{
				AcquireWriterLock();
				try { innerHashtable.Remove(GetHashKey(bo)); }
				finally { ReleaseWriterLock(); }
				OnBaseObjectDelete(bo);
				return;
			}
			var stored = (TEntity)bo.GetTheSameObject(null);
			bool meets = GetCriteria().Count == 0 || new Query(storedEntity, GetCriteria()).Run().Any(o => o.EqualsTo(stored));
			if (!meets)
			{
				AcquireWriterLock();
				try { innerHashtable.Remove(GetHashKey(stored)); }
				finally { ReleaseWriterLock(); }
				return;
			}
			var kept = OnBaseObjectSave(stored);
			if (kept != null) Put(kept);
		}
	}
}

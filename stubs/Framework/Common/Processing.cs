// Stand-in for the application server's process engine (VCLib.Common.Process, GEst.Common.BaseHandler and the
// component model): a process runs the handlers whose process keys match it, notifies the components whose
// notify keys match, stores the objects of Save/Delete/Kernel* processes, and rolls them back on failure.
using System.Collections;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;
using GEst.Threading;

namespace GEst.Common
{
	public class ProcessKey
	{
		public string Name { get; }
		public string Entity { get; }
		public ProcessKey(string name) : this(name, null) { }
		public ProcessKey(string name, string entity) { Name = name; Entity = entity; }

		internal bool Matches(Process p)
		{
			if (Name != p.Name) return false;
			if (Entity == null) return true;
			if (!(p.Object is BaseObject bo)) return false;
			if (bo.DataName == Entity) return true;
			return ObjectDescription.Types.TryGetValue(Entity, out var t) && t.IsInstanceOfType(bo);
		}

		public override string ToString() { return Name + (Entity == null ? "" : "/" + Entity); }
	}

	/// <summary>The stages at which notify handlers are called, in the order a process passes them.</summary>
	public enum NotifyStage
	{
		BeforeRun, BeforeProcess, Before, After, Assimilated, AfterRun, AfterSave, CoreCompleted, AfterProcess, AfterProcessExecution,
		EndTransaction, AfterCommit
	}

	public abstract class BaseHandler : Component { }

	/// <summary>Registers the entity types and the components of a schema.</summary>
	public class Starter
	{
		public static Starter Current { get; private set; }
		readonly Dictionary<ComponentKey, Type> types = new Dictionary<ComponentKey, Type>();
		/// <summary>A starter with the application server's own components, which a schema may override.</summary>
		public Starter()
		{
			Current = this;
			AddComponent(GEst.Server.Holders.UsersHolder.Key, typeof(GEst.Server.Holders.UsersHolder));
			AddComponent(GEst.Common.Holders.ParametersHolder.Key, typeof(GEst.Common.Holders.ParametersHolder));
			AddComponent(GEst.Server.ObjectsHistoryManagerHolder.Key, typeof(GEst.Server.ObjectsHistoryManagerHolder));
			AddComponent(GEst.Server.ReportService.Key, typeof(GEst.Server.ReportService));
			AddComponent(GEst.Server.ServerHolderStateHandler.Key, typeof(GEst.Server.ServerHolderStateHandler));
		}

		public void RegisterObjectType(string name, Type type) { ObjectDescription.Types[name] = type; }
		public void AddComponent(ComponentKey key, Type type) { types[key] = type; }
		public void OverrideComponent(ComponentKey key, Type type) { types[key] = type; }

		public IReadOnlyDictionary<ComponentKey, Type> ComponentTypes { get { return types; } }

		/// <summary>Creates and starts each registered component: Initialize, OnLoad, OnStart, its threads.</summary>
		public void StartComponents()
		{
			foreach (var kv in types)
			{
				if (Component.Find(kv.Key) != null) continue;
				var c = (Component)Activator.CreateInstance(kv.Value, true);
				c.Initialize(new ComponentInfo(kv.Key));
				Component.Register(kv.Key, c);
			}
			var data = Component.All.ToDictionary(c => c, c => new Dictionary<string, object>());
			foreach (var c in data.Keys) c.Load(data[c]);
			foreach (var c in data.Keys) c.Start(data[c]);
		}

		public void StopComponents()
		{
			foreach (var c in Component.All) c.Stop();
			Component.Clear();
		}
	}

	public static class TraceWrapper
	{
		public static void WriteLine(string text) { Console.Error.WriteLine(text); }
		public static void WriteLine(string text, string category) { Console.Error.WriteLine(category + ": " + text); }
		public static void WriteLine(string text, string category, object more) { Console.Error.WriteLine(category + ": " + text + " " + more); }
	}

	public class CommandCollection : List<ProcessCommand>
	{
		public void RemoveByName(string name) { RemoveAll(c => c.Name == name); }
		public void AddToAll(ProcessCommand command, string group, string name) { Add(command); }
	}
}

namespace GEst
{
	public class ProcessCommand
	{
		public string Name { get; }
		public string Text { get; }
		public bool RequiresExternalObject { get; set; }
		public bool Default { get; set; }
		public ProcessCommand(string name, string text) { Name = name; Text = text; }
	}
}

namespace VCLib.Common
{
	public class ComponentKey
	{
		readonly string schema;
		public string ComponentName { get; }
		public ComponentKey(string schema, string name) { this.schema = schema; ComponentName = name; }
		public override bool Equals(object obj) { return obj is ComponentKey k && k.schema == schema && k.ComponentName == ComponentName; }
		public override int GetHashCode() { return (schema + "." + ComponentName).GetHashCode(); }
		public override string ToString() { return schema + "." + ComponentName; }
	}

	/// <summary>A registered component as the server sees it: its key, the component itself, its reload.</summary>
	public class ComponentInfo
	{
		public ComponentKey Key { get; }
		public ComponentInfo(ComponentKey key) { Key = key; }
		public ComponentProvider Provider { get; } = new ComponentProvider();
		public T Get<T>() where T : Component { return (T)Component.Find(Key); }

		/// <summary>Loads the component's data again and puts it in place.</summary>
		public void Refresh() { Component.Find(Key)?.Reload(); }
	}

	public class ComponentProvider
	{
		public ComponentInfo GetComponentInfo(ComponentKey key) { return new ComponentInfo(key); }
	}

	/// <summary>What every server component can be: a process handler, a notify handler, a holder with threads.</summary>
	public abstract class Component
	{
		static readonly List<KeyValuePair<ComponentKey, Component>> all = new List<KeyValuePair<ComponentKey, Component>>();

		internal static void Register(ComponentKey key, Component c) { lock (all) all.Add(new KeyValuePair<ComponentKey, Component>(key, c)); }
		internal static void Clear() { lock (all) all.Clear(); }
		public static List<Component> All { get { lock (all) return all.Select(kv => kv.Value).ToList(); } }
		public static Component Find(ComponentKey key) { lock (all) return all.FirstOrDefault(kv => kv.Key.Equals(key)).Value; }

		public ComponentInfo CI { get; private set; }
		public string Description { get; set; }
		public virtual void Initialize(ComponentInfo info) { CI = info; }
		public virtual List<ProcessKey> GetProcessKeys() { return new List<ProcessKey>(); }
		public virtual List<ProcessKey> GetNotifyKeys() { return new List<ProcessKey>(); }
		public virtual void Prepare(Process process, ProcessOutput processOutput) { }
		public virtual void PostExecute(Process process, ProcessOutput processOutput) { }
		public virtual void Notify(NotifyStage stage, Process process, ProcessOutput processOutput) { }
		public virtual IList<ComponentKey> GetReferences() { return new List<ComponentKey>(); }
		public virtual Dictionary<string, SafeLoopThread> GetThreads() { return new Dictionary<string, SafeLoopThread>(); }
		protected virtual void OnLoad(Dictionary<string, object> parameters) { }
		protected virtual void OnStart(Dictionary<string, object> parameters) { }
		protected virtual void OnStop() { }

		internal void Load(Dictionary<string, object> p) { OnLoad(p); }

		/// <summary>A holder's reload: its data loaded anew and swapped in.</summary>
		internal virtual void Reload() { }
		internal void Start(Dictionary<string, object> p)
		{
			OnStart(p);
			foreach (var t in GetThreads().Values) if (!t.Started) t.Start();
		}
		internal void Stop()
		{
			foreach (var t in GetThreads().Values) t.Stop();
			OnStop();
		}

		/// <summary>The server's refresh of a component: stopped, loaded anew and started again, as at the start.</summary>
		internal void Restart()
		{
			Stop();
			var data = new Dictionary<string, object>();
			Load(data);
			Start(data);
		}
	}

	public class ProcessAbortedException : Exception
	{
		public ProcessAbortedException(string message) : base(message) { }
	}

	/// <summary>What the handlers of a process set, by key (the process itself, or a name).</summary>
	public class ProcessOutput : Hashtable
	{
		/// <summary>A process's own entry is kept under the process's id (a Guid); other keys as they are.</summary>
		public override object this[object key]
		{
			get { return base[key is Process p ? p.Id : key]; }
			set { base[key is Process p ? p.Id : key] = value; }
		}
	}

	public class Process
	{
		public string Name { get; }
		public Guid Id { get; } = Guid.NewGuid();
		public object Object { get; set; }
		public Dictionary<string, object> ParameterValues { get; } = new Dictionary<string, object>();
		readonly Dictionary<string, object> data = new Dictionary<string, object>();
		readonly List<Process> children = new List<Process>();
		Process parent;
		public bool IsProcessIndication { get; private set; }

		public Process(string name) : this(name, null) { }
		public Process(string name, object obj) { Name = name; Object = obj; }
		public Process(string name, object obj, bool indication) : this(name, obj) { IsProcessIndication = indication; }

		internal void SetParent(Process p) { parent = p; }

		public void Add(Process child)
		{
			child.parent = this;
			children.Add(child);
		}

		public void Abort(string message) { throw new ProcessAbortedException(message); }

		public void SetParameterValue(string name, object value) { ParameterValues[name] = value; }
		public object GetParameterValue(string name) { return ParameterValues.TryGetValue(name, out var v) ? v : null; }
		public object GetParameter(string name) { return GetParameterValue(name); }
		public void SetDataValue(string name, object value) { lock (data) data[name] = value; }
		public object GetDataValue(string name) { lock (data) return data.TryGetValue(name, out var v) ? v : null; }
		public Process GetHeadProcess() { var p = this; while (p.parent != null) p = p.parent; return p; }
		public void SetIndicationMode(bool indication, bool a, bool b, int timeout, string text) { IsProcessIndication = indication; }
		public void SetProcesStatus(int percent, string text) { SetDataValue("ProcessStatus", percent); }
		public void SetDependencyOn(string name, object obj) { SetDataValue("DependencyOn." + name, obj); }

		/// <summary>A process that runs the given processes as one transaction.</summary>
		public Process GetTransactionProcess(bool create)
		{
			var t = new Process("Transaction");
			t.Add(this);
			return t;
		}

		public ProcessOutput Run(CancellationToken cancellation) { return Run(); }

		public ProcessOutput Run()
		{
			var output = new ProcessOutput();
			ProcessEngine.Execute(this, output);
			return output;
		}

		public void RunAsync(object state, object callback, Action<Exception> onError, object context)
		{
			Task.Run(() => { try { Run(); } catch (Exception ex) { onError?.Invoke(ex); } });
		}

		internal IEnumerable<Process> Children { get { return children; } }
		public override string ToString() { return Name; }
	}

	/// <summary>The engine: one transaction per outermost process, with a journal for the rollback.</summary>
	internal static class ProcessEngine
	{
		[ThreadStatic] static List<(string entity, object key, Dictionary<string, object> row)> journal;
		[ThreadStatic] static List<(Process p, ProcessOutput o)> ran;

		internal static void Execute(Process p, ProcessOutput o)
		{
			bool outer = journal == null;
			if (outer)
			{
				journal = new List<(string, object, Dictionary<string, object>)>();
				ran = new List<(Process, ProcessOutput)>();
			}
			try
			{
				var components = Component.All;
				var notified = components.Where(c => c.GetNotifyKeys().Any(k => k.Matches(p))).ToList();
				var handlers = components.Where(c => c.GetProcessKeys().Any(k => k.Matches(p))).ToList();
				// Before the kernel's work: the handlers may still change the object (After) or read it as stored (Assimilated,
				// AfterRun: the object history copies the row as it is before an update or a delete).
				foreach (var s in new[] { NotifyStage.BeforeRun, NotifyStage.BeforeProcess, NotifyStage.Before, NotifyStage.After, NotifyStage.Assimilated, NotifyStage.AfterRun })
					foreach (var c in notified) c.Notify(s, p, o);
				Kernel(p, o);
				foreach (var h in handlers) h.Prepare(p, o);
				foreach (var child in p.Children.ToList()) Execute(child, o);
				foreach (var h in handlers) h.PostExecute(p, o);
				foreach (var s in new[] { NotifyStage.AfterSave, NotifyStage.CoreCompleted, NotifyStage.AfterProcess, NotifyStage.AfterProcessExecution })
					foreach (var c in notified) c.Notify(s, p, o);
				ran.Add((p, o));
			}
			catch
			{
				if (outer) Rollback();
				throw;
			}
			finally
			{
				if (outer) journal = null;
			}
			if (outer)
			{
				var done = ran;
				ran = null;
				foreach (var s in new[] { NotifyStage.EndTransaction, NotifyStage.AfterCommit })
					foreach (var (dp, dout) in done)
						foreach (var c in Component.All.Where(c => c.GetNotifyKeys().Any(k => k.Matches(dp))))
							c.Notify(s, dp, dout);
			}
		}

		static void Rollback()
		{
			lock (Store.Tables)
				for (int i = journal.Count - 1; i >= 0; i--)
				{
					var (entity, key, row) = journal[i];
					if (row == null) Store.Table(entity).Remove(key);
					else Store.Table(entity)[key] = row;
				}
			ran = null;
		}

		/// <summary>The kernel's work: a Save or Delete runs the kernel process that stores the object, within it.</summary>
		static void Kernel(Process p, ProcessOutput o)
		{
			if (p.Name == "ExecStoredProcedure")
				ExecStoredProcedureProcess.Run((string)p.Object, (Hashtable)p.GetParameterValue("Parameters"));
			if (!(p.Object is BaseObject bo)) return;
			switch (p.Name)
			{
				case GEst.Processes.SaveProcess.Name:
					var errors = bo.Validate(new ValidationContext());
					if (errors != null && errors.Count > 0) throw new ValidationException(errors);
					StoreByKernel(bo, p, o);
					break;
				case GEst.Processes.LowLevel.KernelInsertProcess.Name:
				case GEst.Processes.LowLevel.KernelUpdateProcess.Name:
					Write(bo);
					break;
				case GEst.Processes.DeleteProcess.Name:
					var delete = GEst.Processes.LowLevel.KernelDeleteProcess.Create(bo);
					delete.SetParent(p);
					Execute(delete, o);
					break;
				case GEst.Processes.LowLevel.KernelDeleteProcess.Name:
					Remove(bo);
					break;
			}
		}

		/// <summary>Runs the kernel insert (a new object) or update that writes the object.</summary>
		internal static void StoreByKernel(BaseObject bo, Process parent, ProcessOutput o)
		{
			var kernel = bo.IsNew ? GEst.Processes.LowLevel.KernelInsertProcess.Create(bo) : GEst.Processes.LowLevel.KernelUpdateProcess.Create(bo);
			kernel.SetParent(parent);
			Execute(kernel, o);
		}

		static void Journal(string entity, object key)
		{
			var old = Store.Table(entity).TryGetValue(key, out var r) ? new Dictionary<string, object>(r) : null;
			journal?.Add((entity, key, old));
		}

		internal static void Write(BaseObject bo)
		{
			// A number key is an identity column: the database numbers the row when it is inserted.
			if (bo.PrimaryKey == null && bo.Description.PrimaryKey != null && bo.Fields[bo.Description.PrimaryKey.Name] is IntField identity)
				identity.Value = Convert.ToInt32(GEst.Common.IdentifierManager.GetId(bo.DataName, bo.Description.PrimaryKey.Name));
			if (bo.PrimaryKey == null) throw new InvalidOperationException("Нет первичного ключа у " + bo.DataName);
			lock (Store.Tables)
			{
				Journal(bo.DataName, bo.PrimaryKey);
				var table = Store.Table(bo.DataName);
				if (!table.TryGetValue(bo.PrimaryKey, out var row)) table[bo.PrimaryKey] = row = new Dictionary<string, object>();
				foreach (var kv in bo.Row()) row[kv.Key] = kv.Value;
			}
			bo.Stored();
			bo.Apartment.Add<BaseObject>(bo);
			foreach (var f in bo.Fields.OfType<ChildList>().ToList())
				if (f.Loaded) f.Store();
			// The objects of its apartment it refers to that are new or changed (an LPU's addresses) are stored with it.
			foreach (var r in bo.Fields.OfType<ReferenceField>().Select(f => f.value).OfType<BaseObject>().Where(r => r.Apartment == bo.Apartment && r.IsModified()).ToList())
				StoreByKernel(r, null, new ProcessOutput());
		}

		/// <summary>Deletes the object, and the children removed from its lists (the kernel deletes no other child).</summary>
		internal static void Remove(BaseObject bo)
		{
			foreach (var f in bo.Fields.OfType<ChildList>().ToList())
				if (f.Loaded) f.Store();
			lock (Store.Tables)
			{
				Journal(bo.DataName, bo.PrimaryKey);
				Store.Table(bo.DataName).Remove(bo.PrimaryKey);
			}
		}
	}
}

namespace GEst.Processes
{
	public static class SaveProcess
	{
		public const string Name = "Save";
		public static Process Create(BaseObject bo) { return new Process(Name, bo); }
		public static void Run(BaseObject bo) { Create(bo).Run(); }
	}

	public static class DeleteProcess
	{
		public const string Name = "Delete";
		public static Process Create(BaseObject bo) { return new Process(Name, bo); }
		public static void Run(BaseObject bo) { Create(bo).Run(); }
	}
}

namespace GEst.Processes.LowLevel
{
	public static class KernelInsertProcess
	{
		public const string Name = "KERNEL_INSERT";
		public static Process Create(BaseObject bo) { return new Process(Name, bo); }
	}

	public static class KernelUpdateProcess
	{
		public const string Name = "KERNEL_UPDATE";
		public static Process Create(BaseObject bo) { return new Process(Name, bo); }
	}

	public static class KernelDeleteProcess
	{
		public const string Name = "KERNEL_DELETE";
		public static Process Create(BaseObject bo) { return new Process(Name, bo); }
	}
}

// Stand-in for the application server's own parts that a schema plug-in uses (GEst.Server, VCLib.Server.Holders,
// VCLib.Processes): the schema starter, the users and parameters holders, the web-service registry, the
// server's settings, stored procedures (recorded: the database is not here), the server version and file content.
using System.Collections;
using System.Configuration;
using System.Data;
using GEst.Common;
using GEst.Common.Holders;
using VCLib.Entities;

namespace GEst.Server
{
	/// <summary>The start of a schema: the host creates it with its Starter and calls the stages in order.</summary>
	public abstract class SchemaStarter
	{
		protected readonly Starter starter;
		protected SchemaStarter(Starter starter) { this.starter = starter; }
		public abstract string Name { get; }
		public virtual void BeforeStart() { }
		public virtual void Start() { }
		public virtual void AfterStart() { }
		public virtual void BeforeStop() { }
		public virtual void Stop() { }
	}

	/// <summary>The server's settings (appSettings of the host's settings file).</summary>
	public static class Configuration
	{
		public static string ConnectionString { get { return ConfigurationManager.AppSettings["ConnectionString"]; } }
		public static int LongCommandTimeout { get { return int.TryParse(ConfigurationManager.AppSettings["LongCommandTimeout"], out var t) ? t : 600; } }
		public static bool TraceSqlCommands { get { return ConfigurationManager.AppSettings["TraceSqlCommands"] == "true"; } }
	}

	/// <summary>The database transaction of the running process: the stand-in's own, with no SQL connection (there is no SQL database).</summary>
	public static class Processing
	{
		public static class ServerProcessor
		{
			public static IDbTransaction GetTransaction(out CancellationToken token)
			{
				token = CancellationToken.None;
				return new Transaction();
			}

			/// <summary>The process engine commits or rolls back the in-memory store itself; the commands on this transaction are recorded, not run.</summary>
			class Transaction : IDbTransaction
			{
				public IDbConnection Connection { get { return null; } }
				public IsolationLevel IsolationLevel { get { return IsolationLevel.ReadCommitted; } }
				public void Commit() { }
				public void Rollback() { }
				public void Dispose() { }
			}
		}
	}
}

namespace GEst.Common.Holders
{
	public class ParametersHolder : VCLib.Common.Component
	{
		public static readonly VCLib.Common.ComponentKey Key = new VCLib.Common.ComponentKey("GEst", "ParametersHolder");
		public static ParametersHolder CurrentHolder { get; private set; }
		public ParametersHolder() { CurrentHolder = this; }
		public BASE_USERS GetCurrentUser() { return LocalConfiguration.CurrentUser; }
	}

}

namespace GEst.Server.Holders
{
	/// <summary>The users of the server, by their key.</summary>
	public class UsersHolder : BaseObjectHolder<Guid, BASE_USERS>
	{
		public static readonly VCLib.Common.ComponentKey Key = new VCLib.Common.ComponentKey("GEst", "UsersHolder");
		public UsersHolder() { storedEntity = BASE_USERS._Entity; }
		protected override Guid GetHashKey(BASE_USERS bo) { return bo.UserID.Value; }
	}
}

namespace VCLib.Server.Holders
{
	/// <summary>
	/// The web services the schemas register, by name, each at its address under the WebServicesUrl setting, where
	/// the host serves those with a service contract.
	/// </summary>
	public class WebServiceHolder : Dictionary<string, WebServiceHolder.WebServiceInfo>
	{
		public static readonly WebServiceHolder CurrentHolder = new WebServiceHolder();

		public class WebServiceInfo
		{
			/// <summary>The holder the service is registered with; null while the service has no address.</summary>
			public object Host { get; internal set; }
			public ServiceDescriptionInfo ServiceInfo { get; } = new ServiceDescriptionInfo();
			public Type ServiceType { get; internal set; }
		}

		public class ServiceDescriptionInfo
		{
			public List<Uri> BaseAddresses { get; } = new List<Uri>();
		}

		public void AddService(string name, string displayName, Type type)
		{
			var info = new WebServiceInfo { ServiceType = type };
			var baseUrl = System.Configuration.ConfigurationManager.AppSettings["WebServicesUrl"];
			if (!string.IsNullOrEmpty(baseUrl))
			{
				info.Host = this;
				info.ServiceInfo.BaseAddresses.Add(new Uri(new Uri(baseUrl), name));
			}
			lock (this) this[name] = info;
		}
	}

	/// <summary>The holder of the objects' state diagrams (started only where the setting enables it).</summary>
	public class StateDiagramHolder : VCLib.Common.Component
	{
		public static readonly VCLib.Common.ComponentKey Key = new VCLib.Common.ComponentKey("VCLib", "StateDiagramHolder");
	}
}

namespace VCLib.Common
{
	/// <summary>
	/// Runs a stored procedure of the server's database. The database is not in this repository: each call is
	/// recorded with its parameters (Calls), and no procedure body is run.
	/// </summary>
	public static class ExecStoredProcedureProcess
	{
		public static readonly List<(string Procedure, Hashtable Parameters)> Calls = new List<(string, Hashtable)>();

		public static Process Create(string procedure, Hashtable parameters)
		{
			var p = new Process("ExecStoredProcedure", procedure);
			p.SetParameterValue("Parameters", parameters);
			return p;
		}

		public static void Run(string procedure) { Run(procedure, null); }

		public static void Run(string procedure, Hashtable parameters)
		{
			lock (Calls) Calls.Add((procedure, parameters == null ? new Hashtable() : new Hashtable(parameters)));
			TraceWrapper.WriteLine("exec " + procedure, "ExecStoredProcedureProcess");
		}
	}
}

namespace VCLib.Processes
{
	public static class GetServerVersionProcess
	{
		public static string Run() { return typeof(GetServerVersionProcess).Assembly.GetName().Version.ToString(); }
	}

	/// <summary>The stored content of a file.</summary>
	public static class GetFileContentProcess
	{
		public static byte[] Run(BaseObject file)
		{
			var stored = file.GetTheSameObject(null);
			return ((FILE)stored).Content.Value;
		}
	}
}

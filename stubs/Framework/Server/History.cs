// Stand-in for the application server's object history (GEst.Server.ObjectsHistoryManagerHolder, CHANGESET) and
// its SQL command builder (Parser): which entities keep a history, and the commands that write it. The server's
// SQL database is not here: the commands are built and recorded by LogFile.SqlLogFile, not run.
using System.Data;
using System.Runtime.Serialization;
using GEst.Common.Fields;
using GEst.Description;
using Microsoft.Data.SqlClient;
using VCLib.Entities;

namespace GEst.Common
{
	public static class Parser
	{
		public class Dialect
		{
			public IDbCommand GetCommand() { return new Command(); }
			public string GetParameterPrefix() { return "@"; }
			public IDbDataParameter CreateParameter(string name, object value)
			{
				return new SqlParameter(GetParameterPrefix() + name, value ?? DBNull.Value);
			}
		}

		public static Dialect Current { get; } = new Dialect();

		public static void TraceCommand(IDbCommand command) { TraceWrapper.WriteLine(command.CommandText, "SQL"); }

		/// <summary>A command of the dialect on the server's transaction: built and recorded (LogFile.SqlLogFile), never run here.</summary>
		class Command : IDbCommand
		{
			public string CommandText { get; set; }
			public int CommandTimeout { get; set; }
			public CommandType CommandType { get; set; }
			public IDbConnection Connection { get; set; }
			public IDataParameterCollection Parameters { get; } = new SqlCommand().Parameters;
			public IDbTransaction Transaction { get; set; }
			public UpdateRowSource UpdatedRowSource { get; set; }
			public IDbDataParameter CreateParameter() { return new SqlParameter(); }
			public void Prepare() { }
			public void Cancel() { }
			public void Dispose() { }
			public int ExecuteNonQuery() { throw new NotSupportedException("There is no SQL database here."); }
			public object ExecuteScalar() { throw new NotSupportedException("There is no SQL database here."); }
			public IDataReader ExecuteReader() { throw new NotSupportedException("There is no SQL database here."); }
			public IDataReader ExecuteReader(CommandBehavior behavior) { throw new NotSupportedException("There is no SQL database here."); }
		}
	}
}

namespace GEst.Server
{
	/// <summary>The entities whose changes are kept in a history entity (setting HistoryEntities: entity=history;...).</summary>
	public class ObjectsHistoryManagerHolder : VCLib.Common.Component
	{
		public static readonly VCLib.Common.ComponentKey Key = new VCLib.Common.ComponentKey("GEst", "ObjectsHistoryManagerHolder");

		static Dictionary<string, string> Map()
		{
			var map = new Dictionary<string, string>();
			foreach (var pair in (System.Configuration.ConfigurationManager.AppSettings["HistoryEntities"] ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries))
			{
				var p = pair.Split('=');
				map[p[0].Trim()] = p[1].Trim();
			}
			return map;
		}

		public IObjectDescription GetHistoryEntity(int entityIndex)
		{
			var entity = ObjectDescription.Get(entityIndex);
			return entity != null && Map().TryGetValue(entity.Name, out var history) ? ObjectDescription.Get(history) : null;
		}

		/// <summary>An attribute is tracked where the history entity has an attribute of its name.</summary>
		public bool IsAttributeTracked(int entityIndex, string attribute)
		{
			var history = GetHistoryEntity(entityIndex);
			return history != null && history.Attributes.ContainsKey(attribute);
		}
	}
}

namespace VCLib.Entities
{
	/// <summary>A set of changes made by one process: when, by whom, in what context.</summary>
	[Serializable]
	public class CHANGESET : RaldaVia.Common.RaldaViaDataObject
	{
		public const string _Entity = "VCLib.CHANGESET";
		public const string aID = "ID";
		public const string aTimestamp = "Timestamp";
		public const string aContext = "Context";
		public const string pUser = "User";

		public CHANGESET() : base(_Entity) { }
		protected CHANGESET(IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }
		protected CHANGESET(SerializationInfo info, StreamingContext context) : base(info, context) { }
		protected internal override GEst.Common.BaseObject KernelGetObject(IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) { return new CHANGESET(od, apartment, pkValue); }

		public IntField ID { get { return (IntField)Fields[aID]; } }
		public DateTimeField Timestamp { get { return (DateTimeField)Fields[aTimestamp]; } }
		public StringField Context { get { return (StringField)Fields[aContext]; } }
		public BASE_USERS User { get { return (BASE_USERS)Fields[pUser].Value; } set { Fields[pUser].Value = value; } }
	}
}

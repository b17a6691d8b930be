/*
 * Opens connections to folder-based table files through ODBC or OLE DB, then runs commands or
 * loads whole tables into memory. Every operation in Provider is a static method. The only part
 * that differs per provider is createConnection, which each subclass overrides and which the
 * static CreateConnection reaches through one static instance of T. DbfProvider and VfpProvider
 * differ only in connection type and connection string, and both first require the folder to
 * exist.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.OleDb;
using System.IO;
using Microsoft.Data.SqlClient;

namespace DORVEZO.Common
{
	public class DbfProvider : Provider<DbfProvider, OdbcConnection, OdbcCommand, OdbcDataReader>
	{
		protected override OdbcConnection createConnection(string dataSource)
		{
			// The data source is a folder, not a file; a missing folder fails here, with the path
			// appended to the message, before any driver is touched.
			if (!Directory.Exists(dataSource))
				throw new DirectoryNotFoundException(DIRECTORY_NOT_FOUND + dataSource);

			return new OdbcConnection(@"Driver=Microsoft dBASE Driver (*.dbf);Dbq=" + dataSource);
		}
	}
	public class VfpProvider : Provider<VfpProvider, OleDbConnection, OleDbCommand, OleDbDataReader>
    {
        protected override OleDbConnection createConnection(string dataSource)
        {
			if (!Directory.Exists(dataSource))
				throw new DirectoryNotFoundException(DIRECTORY_NOT_FOUND + dataSource);

			return new OleDbConnection(@"Provider=VFPOLEDB.1;Data Source=" + dataSource);
        }
    }
	/// <summary>
	/// T is the subclass itself, so each closed type gets its own static provider field, and its
	/// static methods call that subclass's createConnection.
	/// </summary>
	public abstract class Provider<T, TConnection, TCommand, TReader> where T : Provider<T, TConnection, TCommand, TReader>, new()
		where TConnection : DbConnection, new()
		where TCommand : DbCommand, new()
		where TReader : DbDataReader
	{
		protected const string DIRECTORY_NOT_FOUND = "Указанной папки на диске не существует. Проверьте правильность указания пути:\r\n";

		protected abstract TConnection createConnection(string dataSource);

		public static int Execute(string commandText, TConnection conn)
		{
			using (TCommand command = new TCommand())
			{
				command.CommandText = commandText;
				command.Connection = conn;
				return command.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Opens and disposes its own connection, unlike the overload above, which uses a
		/// connection the caller has already opened.
		/// </summary>
		public static int Execute(string commandText, string dataSource)
		{
			using (TConnection conn = CreateConnection(dataSource))
			{
				conn.Open();

				using (TCommand command = new TCommand())
				{
					command.CommandText = commandText;
					command.Connection = conn;
					return command.ExecuteNonQuery();
				}
			}
		}

		public static TReader ExecuteReader(string commandText, TConnection conn)
		{
			using (TCommand command = new TCommand())
			{
				// Text with no space is taken as a bare table name, e.g. "people" becomes "select
				// * from people"; anything containing a space runs unchanged.
				if (!commandText.Contains(" "))
					commandText = "select * from " + commandText;

				command.CommandText = commandText;

				command.Connection = conn;

				return (TReader)(object)command.ExecuteReader();
			}
		}

		public static IDataReader GetReader(string dataSource, string commandText)
		{
			// The rows are loaded into memory, so the returned reader does not depend on the
			// connection, which is disposed before this method returns.
			return GetTable(dataSource, commandText).CreateDataReader();
		}

		public static DataTable GetTable(string dataSource, string commandText)
		{
			using (TConnection conn = CreateConnection(dataSource))
			{
				conn.Open();

				using (TReader reader = ExecuteReader(commandText, conn))
				{
					DataTable dt = new DataTable();
					dt.Load(reader);
					return dt;
				}
			}
		}

		/// <summary>
		/// Splits a file path into folder and table name: "C:\data\people.dbf" gives data source
		/// "C:\data" and command "people", which ExecuteReader expands to a select of the whole
		/// table.
		/// </summary>
		public static DataTable GetTable(string dbfFile)
		{
			string dataSource = System.IO.Path.GetDirectoryName(dbfFile);
			string commandText = System.IO.Path.GetFileNameWithoutExtension(dbfFile);

			return GetTable(dataSource, commandText);
		}

		public static TConnection CreateConnection(string dataSource)
		{
			return provider.createConnection(dataSource);
		}

		private static T provider = new T();
	}
}

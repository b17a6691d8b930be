/*
 * Copies business objects into an OLE DB target through a set of table mappings. Each object gets
 * its own transaction: every table first collects that object's commands and follow-up processes,
 * then the commands run in order and the processes run as one batch before commit. A failure rolls
 * back only that object, which is recorded with its exception, and the loop goes on. The counts
 * and errors come back in an ExportResult.
 */
using System;
using System.Data.OleDb;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PriteTra.Common;
using PriteTra.Description;
using PriteTra.Expression;
using VCLib.Entities;
using VCLib.Common;
using VCLib.Expressions;
using Microsoft.Data.SqlClient;

namespace DORVEZO.Common
{
	/// <summary>
	/// Класс для выгрузки данных из ЦС в ЛПУ.
	/// </summary>
	
	public class Export
	{
		private List<Table> tables = new List<Table>();

		public void AddTable( Table table )
		{
			tables.Add( table );
		}

		public ExportResult Run( Query query, OleDbConnection conn, object param)
		{
			PathsCollection pc = query.ReturnAttributes;
			foreach( Table t in tables )
			{
				// Adds each table's required attributes to the query's own return collection,
				// changing the caller's query before it runs in temp-table mode.
				pc.Add( t.GetRequiredAttributes() );
			}
			query.TempTableMode = true;
            return Run( query.Run(), conn, param );
		}

        public event InsertedDelegate OnInserted;

        public ExportResult Run(IList objects, OleDbConnection conn, object param )
        {
            foreach ( Table t in tables ) 
            {
                // Every table is initialised on the connection once, before any object is
                // processed.
                t.Initalize( conn );
            }
            ExportResult result = new ExportResult();
            result.Total = objects.Count;
            // The three collections are reused for every object and cleared at the end of each
            // pass, success or failure.
            List<OleDbCommand> commandList = new List<OleDbCommand>();
            List<Process> processList = new List<Process>();
			Hashtable resolveList = new Hashtable();
			foreach ( BaseObject obj in objects )
            {
                OleDbTransaction tran = null;
				try
				{
					foreach ( Table t in tables )
					{
						t.CollectCommands( obj, commandList, processList, resolveList );
					}

                    tran = conn.BeginTransaction();
					foreach ( OleDbCommand command in commandList )
					{
						using ( command )
						{
							command.Connection = conn;
							command.Transaction = tran;
							command.ExecuteNonQuery();
						}
					}
					
					// The first process absorbs all the others so they run as one; it runs inside
					// the open transaction, so a failing process also rolls back that object's
					// commands.
					if ( processList.Count > 0 )
					{
						Process p = processList[ 0 ];
						for ( int i = 1; i < processList.Count; i++ )
						{
							p.Add( processList[ i ] );
						}
						p.Run();
					}
					tran.Commit();
					tran = null;
					result.Inserted++;
                    // Handlers run only after commit. An exception from a handler is caught below
                    // with the transaction already null, so the object stays committed and counted
                    // but is also listed as an error.
                    if (OnInserted != null)
                    {
                        OnInserted.Invoke(obj, param );
                    }

				}
				catch( Exception ex )
				{
					if ( tran != null )
					{
						tran.Rollback();
					}
                    // The exception is its own key, and the failed object is the value in its
                    // Data, so the object can be recovered from the error list.
                    ex.Data[ex] = obj;
                    result.Exceptions.Add(ex);
				}
				commandList.Clear();
                processList.Clear();
				resolveList.Clear();
            }

			return result;
        }
        
        public delegate void InsertedDelegate( BaseObject obj, object param );
	}

	[Serializable]
	public class ExportResult
	{
		// Выгружаемые данные
		public int Total = 0;

		// Успешно выгружеро
		public int Inserted = 0;

		// Ошибки
		private List<Exception> exceptions;
		/// <summary>
		/// Created on first read, so Exceptions is never null and ToString can always count it.
		/// </summary>
		public List<Exception> Exceptions
		{
			get
			{
				if ( exceptions == null )
				{
					exceptions = new List<Exception>();
				}
				return exceptions;
			}
		}
		
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder( "Результат экспорта:" );
			sb.Append( "\r\n" ).AppendFormat( "Всего:{0}; Выгружено:{1}; Ошибок:{2}", Total,  Inserted, Exceptions.Count);

			return sb.ToString();
		}
	}

	[Serializable]
	public class ExportException : Exception
	{
		public ExportException( string message ) : base( message )
		{ }

		public ExportException( string message, Exception innerException )
			: base( message, innerException )
		{ }

		protected ExportException( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context )
			: base( info, context )
		{ }
	}
}

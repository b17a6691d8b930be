/*
 * Builds parameterised OLE DB insert commands for one named table, and types each parameter from
 * that table's column schema. A derived table is created with its name and needs Initalize, or the
 * Schema setter, before any parameter is made. It implements CollectCommands to add commands for a
 * business object to caller-owned lists. Inside a derived class, GetBuilder gives an
 * InsertCommandBuilder bound to the table: its Add overloads turn non-null values into typed
 * parameters, and SaveCommand writes the collected columns as one insert appended to a command
 * list.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Expression;

namespace DORVEZO.Common
{
    /// <summary>
    /// Доступ к таблицам VFP
    /// </summary>
    public abstract class Table : IRequiredAttributes
    {
        private string name;
        /// <summary>
        /// Column schema rows for this table. It stays null until Initalize or the setter runs, and
        /// CreateParameter dereferences it, so calling that first throws NullReferenceException.
        /// </summary>
        private DataTable schema = null;

        /// <summary>
        /// Each concrete table implements this to append the OleDbCommand objects for obj to
        /// commandList. The lists and objState belong to the caller.
        /// </summary>
        public abstract void CollectCommands(BaseObject obj, List<OleDbCommand> commandList, List<VCLib.Common.Process> processList, Hashtable objState);

        public string TableName
        {
            get { return this.name; }
        }

        public DataTable Schema
        {
            get { return this.schema; }
            set { this.schema = value; }
        }

        public Table(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// Runs a provider call whose text carries the table name inside single quotes, then reads
        /// the Columns schema. The table name goes in the third restriction slot, which OLE DB uses
        /// for TABLE_NAME, so only this table's columns are returned.
        /// </summary>
        public virtual void Initalize(OleDbConnection conn)
        {
            Provider<VfpProvider, OleDbConnection, OleDbCommand, OleDbDataReader>.Execute("Initalize('" + name + "')", conn);
            schema = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Columns, new object[] { null, null, this.name, null });
        }

        protected InsertCommandBuilder GetBuilder()
        {
            return new InsertCommandBuilder(this);
        }

        public virtual PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
        {
            return new PathsCollection();
        }

        /// <summary>
        /// Scans the schema rows for a column whose name matches case-insensitively, and builds a
        /// parameter with that column's OLE DB type and maximum character length. The parameter
        /// keeps the caller's spelling of the name. Non-character columns have a null length and
        /// get size 0. A column missing from the schema throws InvalidOperationException.
        /// </summary>
        public OleDbParameter CreateParameter(string column, object value)
        {
            foreach (DataRow row in schema.Rows)
            {
                if (string.Compare((string)row["COLUMN_NAME"], column, true) == 0)
                {
                    OleDbType type = (OleDbType)(int)row["DATA_TYPE"];
                    long length = 0;
                    if (!row.IsNull("CHARACTER_MAXIMUM_LENGTH"))
                    {
                        // The unboxing cast needs the cell to hold a boxed Int64; the value is
                        // then narrowed to int for the parameter size.
                        length = (long)row["CHARACTER_MAXIMUM_LENGTH"];
                    }
                    return new OleDbParameter(column, type, (int)length) { Value = value };
                }
            }
            throw new InvalidOperationException("В таблице нет поля '" + column + "'.");
        }

        public string Name { get { return this.name; } }

        /// <summary>
        /// Current year as text with its first two characters removed, so a four-digit year yields
        /// its last two digits.
        /// </summary>
        protected static string GOD
        {
            get { return DateTime.Now.Year.ToString().Substring(2); }
        }

        protected class InsertCommandBuilder : Dictionary<string, OleDbParameter>
        {
            private Table table;

            public InsertCommandBuilder(Table table)
            { this.table = table; }

            /// <summary>
            /// A null value adds nothing, so the column is left out of the generated insert
            /// altogether. Adding the same column twice throws ArgumentException from the
            /// dictionary.
            /// </summary>
            public void Add(string column, object value)
            {
                if (value != null)
                {
                    base.Add(column, this.table.CreateParameter(column, value));
                }
            }

            public void Add(string column, GEst.Common.BaseObject bo, GEst.Expression.Lexem lexem)
            {
                object value = lexem.Evaluate(bo, null);
                if (value is IObjectField)
                {
                    if (!((IObjectField)value).IsNull)
                    {
                        value = ((IObjectField)value).Value;
                    }
                    else
                    {
                        value = null;
                    }
                }
                this.Add(column, value);
            }

            /// <summary>
            /// A null result, or a field that is null, is replaced by defval. If defval is null
            /// too, the column is still skipped.
            /// </summary>
            public void Add(string column, GEst.Common.BaseObject bo, GEst.Expression.Lexem lexem, object defval)
            {
                object value = lexem.Evaluate(bo, null);
                if (value is IObjectField)
                {
                    if (!((IObjectField)value).IsNull)
                    {
                        value = ((IObjectField)value).Value;
                    }
                    else
                    {
                        value = null;
                    }
                }
                this.Add(column, value ?? defval);
            }

            /// <summary>
            /// Writes the keys as the column list and one positional ? per key. OLE DB binds ?
            /// markers by position, and Values enumerates in the same order as Keys, so the
            /// parameters line up with the columns. For a table named T, Add("A",1), Add("B",null),
            /// Add("C",2) gives "insert into T (A,C) values(?,?)" with two parameters.
            /// </summary>
            public void SaveCommand(List<OleDbCommand> commandList)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("insert into ").Append(table.Name).Append(" (");
                bool first = true;
                foreach (string key in this.Keys)
                {
                    if (!first)
                    {
                        sb.Append(",");
                    }
                    sb.Append(key);
                    first = false;
                }
                sb.Append(") values(");
                first = true;
                foreach (string key in this.Keys)
                {
                    if (!first)
                    {
                        sb.Append(",");
                    }
                    sb.Append("?");
                    first = false;
                }
                sb.Append(")");
                // No connection or transaction is attached here; whoever executes commandList has
                // to supply them.
                OleDbCommand cmd = new OleDbCommand(sb.ToString());
                foreach (OleDbParameter par in this.Values)
                {
                    // An OleDbParameter can belong to only one parameter collection, so these
                    // parameter objects end up in a single command.
                    cmd.Parameters.Add(par);
                }
                commandList.Add(cmd);
            }
        }
    }
}

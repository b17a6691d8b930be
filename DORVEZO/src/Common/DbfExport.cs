/*
 * Copies every row of a SQL Server query result into a table of a folder-based OLE DB database.
 * Run opens the target folder through VfpProvider, sets session options, loads the target table's
 * column schema in Initalize, and then issues one parameterized insert per source row.
 * CreateParameter matches each source column against that schema to get its OLE DB type and size.
 * Columns that are null in the row, or absent from the target, are left out of that row's insert.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.IO;
using System.Data.OleDb;
using Microsoft.Data.SqlClient;

namespace DORVEZO.Common
{
    public class DbfExport
    {
        string targetFolder;
        string targetTable;

        DataTable schema;

        public DbfExport(string target)
        {
            // The target path supplies both the folder, used as the data source, and the table,
            // taken from the file name without extension.
            targetTable = System.IO.Path.GetFileNameWithoutExtension(target);
            targetFolder = System.IO.Path.GetDirectoryName(target);
        }

        public void Run(SqlCommand sourceCmd)
        {
            using (OleDbConnection targetConnection = VfpProvider.CreateConnection(targetFolder))
            {
                targetConnection.Open();

                VfpProvider.Execute("SET EXCLUSIVE ON", targetConnection);
                VfpProvider.Execute("SET NULL OFF", targetConnection);

                // Must run before any row is read, since CreateParameter looks columns up in the
                // schema loaded here and schema is null until then.
                Initalize(targetConnection);

                using (SqlDataReader reader = sourceCmd.ExecuteReader())
                {
                    // Maps source column names to ordinals; a query that returns two columns with
                    // the same name makes Add throw before any row is copied.
                    Dictionary<string, int> columns = new Dictionary<string, int>(reader.FieldCount);

                    for (int i = 0; i < reader.FieldCount; i++)
                        columns.Add(reader.GetName(i), i);

                    while (reader.Read())
                    {
                        using (OleDbCommand insert = new OleDbCommand())
                        {
                            StringBuilder st = new StringBuilder();
                            st.Append("insert into ").Append(targetTable).Append(" (");

                            // The column list and the placeholder list are built in the same pass,
                            // so their order matches; OLE DB binds "?" parameters by position.
                            // Example: a row with A=1, B null and C="x", where the target has A
                            // and C, yields "insert into T (A,C) values(?,?)".
                            StringBuilder values = new StringBuilder(") values(");

                            bool first = true;
                            foreach (KeyValuePair<string, int> column in columns)
                            {
                                object value = reader[column.Value];

                                if (!(value is DBNull))
                                {
                                    OleDbParameter parameter = CreateParameter(column.Key, value);

                                    if (parameter != null)
                                    {
                                        insert.Parameters.Add(parameter);
                                        if (!first)
                                        {
                                            st.Append(",");
                                            values.Append(",");
                                        }

                                        st.Append(column.Key);
                                        values.Append("?");
                                        first = false;
                                    }
                                }
                            }

                            st.Append(values).Append(")");

                            insert.CommandText = st.ToString();
                            insert.Connection = targetConnection;

                            insert.ExecuteNonQuery();
                        }
                    }
                }
            }
        }

        private void Initalize(OleDbConnection conn)
        {
            // Restricts the schema to the columns of targetTable; the four restriction values are
            // catalog, schema, table name and column name.
            schema = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Columns, new object[] { null, null, targetTable, null });

            VfpProvider.Execute("Initalize('" + targetTable + "')", conn);
        }

        private OleDbParameter CreateParameter(string column, object value)
        {
            foreach (DataRow row in schema.Rows)
            {
                // Names are compared ignoring case, and the first matching schema row is used.
                if (string.Compare((string)row["COLUMN_NAME"], column, true) == 0)
                {
                    int dt = (int)row["DATA_TYPE"];
                    long maxLength = 0;

                    // Non-character columns have no maximum length, so their parameter size stays
                    // 0.
                    if (!(row.IsNull("CHARACTER_MAXIMUM_LENGTH")))
                        maxLength = (long)row["CHARACTER_MAXIMUM_LENGTH"];
                    
                    OleDbParameter p = new OleDbParameter(column, (OleDbType)dt, (int)maxLength);

                    p.SourceColumn = column;

                    p.Value = value;
                    return p;
                }
            }
            // When the target has no column of that name, Run omits this source column from the
            // insert.
            return null;
        }
    }
}

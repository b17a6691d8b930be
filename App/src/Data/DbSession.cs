/*
 * Groups one database session's dialect, connection, transaction and command timeout as read-only
 * fields.
 */
namespace App.Data {
    using System.Data.Common;
    using System.Data;

    public class DbSession {

        readonly App.Data.Dialects.DatabaseDialect dialect;
        readonly IDbConnection connection;
        readonly IDbTransaction transaction;
        readonly int commandTimeout;
    }
}

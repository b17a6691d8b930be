/*
 * Declares the settings a connection needs and an abstract contract that each database dialect
 * fills in with its SQL fragments, driver details, parameter prefix and connection factories. It
 * also declares a native initializer that picks a 32-bit or 64-bit library from the process
 * pointer size, and a static logger holder.
 */
namespace App.Data.Models {
    public class ConnectionSettings {
        public string Server;
        public string Database;
        public string UserName;
        public string Password;
        public bool IntegratedSecurity;
    }
}
namespace App.Data.Dialects {
    public abstract class DatabaseDialect {
        /// <summary>
        /// Plain string identifiers for dialects, shared as constants by every subclass.
        /// </summary>
        public const string DialectSqlServer2000 = "MSSQL2000";
        public const string DialectPostgre = "POSTGRE";
        public const string DialectOracle = "ORACLE";
        /// <summary>
        /// No initializer here, so it stays null unless a subclass or caller assigns it before
        /// lookups.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> TypeMappings;
        public abstract string GetDatabaseName();
        public abstract string GetDriverName();
        public abstract string GetCreateTableSql();
        public abstract string GetDropTableSql();
        public abstract string GetPagingSql();
        public abstract string GetQuoteIdentifier();
        public abstract string GetLastInsertIdSql();
        public abstract string GetConnectionStringTemplate();
        public abstract string GetDefaultSchema();
        public abstract string GetParameterPrefix();
        /// <summary>
        /// Protected, so only subclasses can turn a connection string into settings.
        /// </summary>
        protected abstract App.Data.Models.ConnectionSettings ParseConnectionString(string connectionString);
        /// <summary>
        /// One of two factory routes: this one takes a whole connection string, and the next builds
        /// the connection from separate parts.
        /// </summary>
        public abstract System.Data.IDbConnection CreateConnection(string connectionString);
        public abstract System.Data.IDbConnection CreateConnectionWithCredentials(string server, string database, string userName, string password, bool integratedSecurity);
    }
}
namespace App.Native {
    internal static class NativeInitializer {
        [System.Runtime.InteropServices.DllImport("DeCryptDll", EntryPoint = "Initialize", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void Initialize32();
        [System.Runtime.InteropServices.DllImport("DeCryptDll64", EntryPoint = "Initialize", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern void Initialize64();
        internal static void InitializeForPlatform() {
            // Pointer size is 4 bytes in a 32-bit process; any other size takes the 64-bit branch.
            if (System.IntPtr.Size == 4) {
                CallInitialize32();
                return;
            }
            CallInitialize64();
        }
        /// <summary>
        /// Each import is reached only through its own non-inlined method, so only the branch taken
        /// calls into its library.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void CallInitialize32() {
            Initialize32();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void CallInitialize64() {
            Initialize64();
        }
    }
}
#region Logger
namespace App.Logging {
    using Microsoft.Extensions.Logging;
    using System;
    using System.Collections.Generic;
    using System.Data;


    /// <summary>
    /// Logger
    /// </summary>
    public static class DatabaseLogging {

        /// <summary>
        /// Static and unassigned in this class, so it is null until some code sets it.
        /// </summary>
        private static ILogger logger;
    }
}
#endregion

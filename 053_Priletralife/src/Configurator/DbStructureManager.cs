/*
 * Opens a separate SqlConnection using the connection string of a fresh data context and switches
 * that connection into a SQL Server application role with sys.sp_setapprole, so commands sent
 * through SqlCommand then run with the role's permissions. sys.sp_unsetapprole later reverts the
 * role using the cookie the server returned. Calls must go Open, then ActivateAppContext, then any
 * work on SqlCommand, then ActivateUserContext or Dispose. RoleCommand, the cookie parameter and
 * IsInAppContext carry the state between these steps, and Dispose reverts a still active role
 * before releasing the commands and the connection.
 */
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Raldero.Infrastructure.Extensions;
using System;
using System.Data;
using System.Security;

namespace Priletra.life.Configurator {
    /// <summary>Datenbankstrukturänderungen an einer <see cref="QlDataContext"/>-Datenbankverbindung vorbereiten.</summary>
    public class DbStructureManager : IDisposable {
        // https://learn.microsoft.com/de-de/sql/relational-databases/stored-procedures/sp-setapprole-transact-sql?view=sql-server-ver16
        // https://learn.microsoft.com/de-de/sql/relational-databases/stored-procedures/sp-unsetapprole-transact-sql?view=sql-server-ver16
        private const String SP_SetAppRole = "sys.sp_setapprole";
        private const String SP_UnsetAppRole = "sys.sp_unsetapprole";
        private static readonly SecureString AppRoleSec = "<APP_ROLE_PASSWORD>".ToSecure();
        private const String AppRoleName = "priletra.life.pageconfigurator";
        /// <summary>Eine eigene <see cref="SqlConnection"/>.</summary>
        private SqlConnection? SqlConnection;
        /// <summary>
        /// Runs only the two role procedures and is kept apart from SqlCommand, so the role
        /// parameters it collects never mix with the commands callers run.
        /// </summary>
        private SqlCommand? RoleCommand;
        /// <summary>
        /// Created on the same connection as RoleCommand, so once ActivateAppContext succeeds,
        /// anything executed through it runs under the application role.
        /// </summary>
        internal SqlCommand? SqlCommand;
        /// <summary>Für <see cref="ActivateUserContext"/>.</summary>
        private Byte[]? Cookie;
        /// <summary>Für <see cref="ActivateUserContext"/>.</summary>
        private SqlParameter? CookieInParameter;
        /// <summary>Ist die Verbindung <see cref="IsInAppContext"/>?</summary>
        private Boolean IsInAppContext;

        public DbStructureManager() {
        }
        /// <summary>Datenbankanwendung öffnen.</summary>
        public void Open() {
            // The data context only supplies the connection string and is disposed when the block
            // ends; the connection built from it stays open and independent.
            using (var DataContext = ConnectionManager.NewDataContext()) {
                var dbConnection = DataContext.Database.GetDbConnection();
                SqlConnection = new SqlConnection(dbConnection.ConnectionString);
                RoleCommand = SqlConnection.CreateCommand();
                SqlCommand = SqlConnection.CreateCommand();
                // A newly constructed SqlConnection starts closed, so in practice this always
                // opens it.
                if (SqlConnection.State != ConnectionState.Open) {
                    SqlConnection.Open();
                }
            }
        }
        /// <summary>Datenbankanwendung schließen.</summary>
        public void Close() {
            // Open must have run first, because SqlConnection is only assigned there.
            if (SqlConnection.State == ConnectionState.Open) {
                SqlConnection.Close();
            }
        }

        /// <summary>Berechtigung im Anwendungskontext aktivieren.</summary> 
        public void ActivateAppContext() {
            // Receives the cookie the server creates; varbinary with size 8000 leaves room for it.
            var cookieParameter = new SqlParameter("@cookie", SqlDbType.VarBinary) {
                Direction = ParameterDirection.Output,
                Size = 8000
            };
            RoleCommand.CommandType = CommandType.StoredProcedure;
            RoleCommand.CommandText = SP_SetAppRole;
            RoleCommand.Parameters.Add(new SqlParameter("@rolename", AppRoleName) { Direction = ParameterDirection.Input });
            RoleCommand.Parameters.Add(new SqlParameter("@password", AppRoleSec.ToUnsecure()) { Direction = ParameterDirection.Input });
            // Asking for a cookie is what makes the later sys.sp_unsetapprole call possible;
            // without one the role could not be reverted on this connection.
            RoleCommand.Parameters.Add(new SqlParameter("@fCreateCookie", SqlDbType.Bit) { Direction = ParameterDirection.Input, Value = true });
            RoleCommand.Parameters.Add(cookieParameter);
            try {
                Log.Info($"Execute command: {RoleCommand.CommandText}");
                RoleCommand.ExecuteNonQuery();
                Log.Info($"Successful");

            } catch (Exception ex) {
                // Any failure surfaces as InvalidOperationException with the original as inner
                // exception, and Cookie, CookieInParameter and IsInAppContext keep their previous
                // values.
                throw new InvalidOperationException("Die Berechtigungsebene konnte nicht auf den Anwendungskontext geändert werden. Änderungen an der Datenbankstruktur sind nicht möglich.", ex);
            }
            // The output value is only filled after the procedure has run, so it is read here and
            // not before execution.
            Cookie = (Byte[])RoleCommand.Parameters["@cookie"].Value;
            // Prepared now as an input parameter so ActivateUserContext can hand the same cookie
            // back to the server.
            CookieInParameter = new SqlParameter("@cookie", Cookie) { Direction = ParameterDirection.Input };
            IsInAppContext = true;
        }
        /// <summary>Berechtigung im Anwendungskontext deaktivieren.</summary>
        public void ActivateUserContext() {
            // CommandType is still StoredProcedure from ActivateAppContext, which must have run
            // first or CookieInParameter is null.
            RoleCommand.CommandText = SP_UnsetAppRole;
            // Removes the sp_setapprole parameters so only the cookie is sent.
            RoleCommand.Parameters.Clear();
            RoleCommand.Parameters.Add(CookieInParameter);

            var cmdResult = 0;
            try {
                Log.Info($"Execute command: {RoleCommand.CommandText}");
                // The scalar is turned into text and parsed: a null or non-numeric result counts
                // as 0, and a result of "1" gives 1.
                cmdResult = int.TryParse(RoleCommand.ExecuteScalar()?.ToString(), out var intResult) ? intResult : 0;
                Log.Info($"Successful: {cmdResult}");
            } catch (SqlException) {
            } catch (Exception) {
            }
            // Only a nonzero result closes the connection. With 0, including after a swallowed
            // exception above, it stays open, and the flag below is cleared either way.
            if (cmdResult != 0) {
                Close();
            }
            IsInAppContext = false;
        }


        #region IDisposable




        // To detect redundant calls
        private bool disposedValue;

        /// <summary>
        /// Reverts the app role before disposing the commands and the connection.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            // disposedValue makes repeated Dispose calls do nothing.
            if (!disposedValue) {
                if (disposing) {
                    // Berechtigung zurücksetzen
                    if (IsInAppContext) {
                        // Must run before the commands and connection below are disposed, because
                        // it executes on RoleCommand.
                        ActivateUserContext();
                    }
                    SqlCommand.Dispose();
                    RoleCommand.Dispose();
                    SqlConnection.Dispose();
                }

            }
            // Set even when disposing is false, so a later Dispose(true) skips the cleanup.
            disposedValue = true;
        }

        // This code added to correctly implement the disposable pattern.
        public void Dispose() {
            // Do not change this code. Put cleanup code in
            // Dispose(bool disposing) above.
            Dispose(true);
        }

        #endregion
    }
}

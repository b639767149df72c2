using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure.Extensions;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;

namespace Priletra.life
{
    /// <summary>
    /// This class defines the database connection, wich could (in future) be changed during an application is running. This class is based on http://www.codeproject.com/Articles/39043/Design-Considerations-for-Database-Connections-in#UseAsingleConnectionthatchangesatRuntime3
    /// </summary>
    internal static class ConnectionManager
    {
        #region EntityConnection - Declarations, Delegates & Events
        private static DbConnection _EntityConnection;

        internal static DbConnection EntityConnection
        {
            get
            {
                if (_EntityConnection == null)
                    Log.Debug("The Entityconnection is nothing. Use property EntityConnection(ConnectionString As String) to auto-initiate.");
                return _EntityConnection;
            }
            set
            {
                // Changing receives the old connection and Changed the new one, so handlers can
                // release the former and attach to the latter.
                EntityConnection_Changing?.Invoke("UNKNOWN", _EntityConnection);
                _EntityConnection = value;
                EntityConnection_Changed?.Invoke("UNKNOWN", _EntityConnection);
            }
        }


        internal delegate void EntityConnection_ChangingEventHandler(string Connectionname, DbConnection Connection);

        internal delegate void EntityConnection_ChangedEventHandler(string Connectionname, DbConnection Connection);

        internal static event EntityConnection_ChangingEventHandler EntityConnection_Changing;

        internal static event EntityConnection_ChangedEventHandler EntityConnection_Changed;
        #endregion


        [DebuggerStepThrough]
        public static SecureString GetConnectionString(SecureString ConnectionString)
        {
            // The check only throws when no string was supplied and the user is neither signed in
            // nor signing out; a null string that passes it still reaches ToUnsecure on the next
            // line.
            if (ConnectionString == null && !IdentityManager.IsLoggingOut && !IdentityManager.IsLoggedIn)
                throw new IdentityInvalidException("Der Benutzer ist nicht angemeldet. Daher kann keine Datenbankverbindung abgerufen werden.");
            var builder = new SqlConnectionStringBuilder(ConnectionString.ToUnsecure())
            {
                Pooling = !App.Settings.DisableConnectionPooling,
                MultipleActiveResultSets = true,
                ApplicationName = App.Info.ProductName + " " + App.Info.Version?.ToString()
            };

            return builder.ConnectionString.ToSecure();
        }

        public static void RenewDataContext(ref QlDataContext Context, string ContainerName = null, SecureString ConnectionString = null)
        {
            Context = NewDataContext(ContainerName, ConnectionString);
        }

        public static QlDataContext NewDataContext(string ContainerName, string ConnectionString)
        {
            return NewDataContext(ContainerName: ContainerName, ConnectionString: ConnectionString != null ? ConnectionString.ToSecure() : null);
        }

        /// <summary>Options of a context on another provider (tests hand in SQLite); the program leaves it null.</summary>
        internal static Func<DbContextOptions<QlDataContext>> DataContextOptions;

        [DebuggerStepThrough, OverloadResolutionPriority(1)]
        public static QlDataContext NewDataContext([CallerMemberName] string ContainerName = "", SecureString ConnectionString = null)
        {
            try
            {
                string sConStr = ConnectionString?.ToUnsecure();
                // A connection string beginning with "metadata" is passed through unchanged; any
                // other non-null string is rebuilt by GetConnectionString, and null is handed to
                // QlDataContext as null.
                QlDataContext context = DataContextOptions != null ? new QlDataContext(DataContextOptions()) : new QlDataContext(sConStr != null ? sConStr.StartsWith("metadata") ? ConnectionString : GetConnectionString(ConnectionString) : null);
                context.ContextName = ContainerName;
                // Raised for every new context so listeners see which caller created which
                // connection; the EntityConnection setter raises the same event with the name
                // "UNKNOWN".
                EntityConnection_Changed?.Invoke(ContainerName, context.Database.GetDbConnection());
                return context;
            }
            catch (Exception ex)
            {
                // Writes to the console and rethrows, so callers still receive the original
                // exception.
                Console.WriteLine(ex);
                throw;
            }
        }

        public static async Task<(bool Result, Exception Exception)> CheckDatabaseConnectionAsync(Action connectionDelayedCallback = null)
        {
            var cancellationToken = CancellationToken.None;

            bool canConnectExecuted = false;
            if(connectionDelayedCallback!=null)
            {
                // Fire-and-forget timer: if CanConnectAsync has not finished after 10 seconds, the
                // callback runs once, on a thread-pool thread rather than the caller's.
                _ = Task.Run(async () =>
               {
                   await Task.Delay(10000, cancellationToken);
                   if(!canConnectExecuted)
                       connectionDelayedCallback();
               }, cancellationToken);
            }
            // Called without arguments, so the context name becomes "CheckDatabaseConnectionAsync"
            // through CallerMemberName and the default connection string is used.
            await using var db = NewDataContext();
            var result = await db.CanConnectAsync(cancellationToken);
            // Set only after CanConnectAsync returns, so a check that throws leaves the flag false
            // and the delayed callback can still fire.
            canConnectExecuted = true;
            return result;
        }


    }



    public class HistoryEntriesManager
    {
        /// <summary>
        /// async void: exceptions from loading the history are not returned to the caller.
        /// </summary>
        public static async void ShowHistory<TEntityType>(string SchemeName, TEntityType Entry, string IdentifierName = "ID") where TEntityType : CommonEntityBase
        {
            var View = new Raldero.Components.HistoryControl.HistoryView();
            if (await LoadHistoryAsync(SchemeName, Entry, IdentifierName, (Raldero.Components.HistoryControl.HistoryViewModel)View.DataContext))
            {
                // Dialog.Settings is shared, so this size also applies to dialogs opened later
                // unless they set their own.
                Raldero.Components.Dialogs.Dialog.Settings.Height = 800;
                Raldero.Components.Dialogs.Dialog.Settings.Width = 1200;
                Raldero.Components.Dialogs.Dialog.ShowEditDialog("Änderungsverlauf", View);
            }
            else
            {
                Raldero.Components.Dialogs.Msg.Show("Änderungsverlauf", "Änderungsverlauf", "Zu diesem Eintrag sind keine vorherigen Versionen vorhanden. Die aktuelle Anzeige beinhaltet die Originaldaten.");
            }
        }


        public static async Task<bool> LoadHistoryAsync<TEntityType>(string SchemeName, TEntityType Entry, string IdentifierName, Raldero.Components.HistoryControl.HistoryViewModel HistoryVM) where TEntityType : CommonEntityBase
        {
            var db = ConnectionManager.NewDataContext();
            try
            {
                var EntityType = Entry.GetType();

                var IdentifierProperty = EntityType.GetProperty(IdentifierName);

                // If the entity has no such property, nothing is loaded but true is still
                // returned, so an empty history dialog opens.
                if (IdentifierProperty != null)
                {
                    // The identifier property must hold a long; any other type makes this cast
                    // throw.
                    var Result = await Task.Run(() => db.GetHistoryEntriesResults(SchemeName, EntityType.Name, IdentifierName, (long)IdentifierProperty.GetValue(Entry)));


                    if (Result.Rows.Count > 0)
                    {
                        List<Raldero.Components.HistoryControl.HistoryEntryViewModel> Entries = new List<Raldero.Components.HistoryControl.HistoryEntryViewModel>();

                        DateTime? DatenDatum = (Entry.GetType().GetProperty("TechDaten")?.GetValue(Entry) as TechDatenType)?.GeaendertDatum;

                        // The current entity is shown as the newest entry, dated by
                        // TechDaten.GeaendertDatum, or by the current time when that is missing.
                        var HistoryEntryViewModel = new Raldero.Components.HistoryControl.HistoryEntryViewModel(DatenDatum ?? DateTime.Now, EntityType.Name, Entry);
                        HistoryVM.ApplyEntityEntry(HistoryEntryViewModel);

                        foreach (DataRow DataRow in Result.Rows)
                        {
                            // Column 0 holds the change date as text and column 4 the stored
                            // version data.
                            Entries.Add(new Raldero.Components.HistoryControl.HistoryEntryViewModel(DateTime.Parse(DataRow[0].ToString()), EntityType.Name, DataRow[4].ToString()));
                        }
                        // Numbering runs from newest to oldest: with three rows, the latest gets
                        // version 3 and the oldest gets version 1.
                        var version = Entries.Count;
                        foreach (var x in Entries.OrderByDescending(x => x.Datum))
                        {
                            x.Version = version;
                            HistoryVM.HistoryEntries.Add(x);
                            version--;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            finally
            {
                if (db != null)
                    await db.DisposeAsync();
            }

            return true;
        }


    }
}

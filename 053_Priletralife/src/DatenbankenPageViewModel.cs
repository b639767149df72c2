/*
 * Manages a list of database entries for a page. New and existing entries are edited in a modal
 * dialog and saved through a fresh data context on each attempt. A bulk operation gives a set of
 * databases new random SQL passwords by running a script against each server. The dialog methods
 * and save methods work as two nested loops: the dialog reopens while the user confirms but saving
 * fails, and the save method retries while the user agrees in an error box. On success the view
 * model is refreshed from the saved entity and, for additions, appended to Items and selected.
 */
using Priletra.life.Components.Passwordview;
using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;

using Raldero.Components.BaseClasses;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;

using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using static Priletra.life.Licensing;
using Priletra.life.Resources;

namespace Priletra.life
{
    public class DatenbankenPageViewModel : ListDataItemsViewModel<DatabaseEntryViewModel>
    {
        #region events
        /// <summary>
        /// Shared dialog buttons; their Id carries the MessageResult that ShowDialog hands back,
        /// which the dialog loops cast and compare against OK and Cancel.
        /// </summary>
        private static readonly UICommand OkDialogCommand = new() { Id = MessageResult.OK, Caption = Strings.ButtonTextSaveAndClose, IsCancel = false, IsDefault = true };
        private static readonly UICommand CancelDialogCommand = new() { Id = MessageResult.Cancel, Caption = Strings.ButtonTextCancelAndDiscard, IsCancel = true, IsDefault = false };

        #endregion

        #region fields
        internal DatenbankenPage Parent;
        #endregion

        #region methods

        /// <summary>
        /// The page-level load and save hooks do nothing here; entries are persisted one at a time
        /// by AddItemAsync and UpdateItemAsync.
        /// </summary>
        public override void LoadData(LoadEventMessage data)
        {
        }

        public override bool LoadDataRequested(LoadEventMessage data)
        {
            return false;
        }

        public override bool SaveDataRequested(SaveEventMessage data)
        {
            return false;
        }

        public override bool SaveData(SaveEventMessage data)
        {
            return false;
        }

        internal async void AddByDialog()
        {

            // The new entity starts with fixed user names and three generated passwords: the
            // connection password uses the Mixed strategy with 20 characters, and the admin and
            // support passwords use the default generation.
            var newItem = new PriletraVerträgeDatenbanken()
            {
                AdminBenutzername = "Administrator",
                AdminPasswort = await PasswordController.GenerateAsync(),
                SupportBenutzername = "supportuser",
                SupportPasswort = await PasswordController.GenerateAsync(),
                Passwort = await PasswordController.GenerateAsync(PasswordGenerationStrategies.Mixed, 20),
                Timeout = 60,
                Status = 2,
                Einrichtungszustand = 1,
                UseConnectionPooling=true,
                IstQL6=true,
            };

            var newDatebase = new DatabaseEntryViewModel(newItem);
            // Reopens the dialog with the same view model, so entered values survive, while the
            // user presses OK and the save does not succeed; Cancel or a successful save ends the
            // loop.
            while ((MessageResult)DialogService.ShowDialog(
                dialogCommands: [OkDialogCommand, CancelDialogCommand],
                title: "Datenbestand hinzufügen",
                viewModel: newDatebase).Id == MessageResult.OK)
            {
                if (await AddItemAsync(newDatebase))
                    break;
            }
        }
        /// <summary>
        /// Saves a new entry, retrying as long as the user answers Yes in the error box; returns
        /// true only after a successful save and false once the user declines.
        /// </summary>
        private async Task<bool> AddItemAsync(DatabaseEntryViewModel Item)
        {
            var result = false;

            while (true)
            {
                try
                {
                    await using (var db = ConnectionManager.NewDataContext("AddItemAsync", null))
                    {
                        // Values are copied from the view model into its entity before the entity
                        // is added, and read back after saving so values set by the database, such
                        // as the ID logged below, reach the view model.
                        Item.WriteValues(Item.OriginalItem);
                        db.PriletraVerträgeDatenbanken.Add(Item.OriginalItem);
                        await db.SaveChangesAsync();
                        Item.ReadValues(Item.OriginalItem);
                        Item.ReadAdditionalValues(Item.OriginalItem);
                    }

                    // The item enters the list only after the database accepted it, so a failed
                    // attempt leaves Items unchanged.
                    Items.Add(Item);
                    SelectedItem = Item;
                    Log.Info($"Datenbank hinzugefügt: ID {Item.ID}");

                    result = true;
                    break;
                }
                catch (Exception ex)
                {
                    Log.Info("DatenbankenPageViewModel-AddItem-Exception: " + ex.Message);
                    // Yes retries the whole save with a new context; any other answer leaves the
                    // loop with result still false.
                    if (Msg.Show("Datenbestände", "Fehler beim Speichern",
                        "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.",
                        MsgButtons.YesNo, MsgIcons.Exclamation, MsgResult.Yes, ex) != MsgResult.Yes)
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Edits SelectedItem in place: Cancel restores its original values, OK saves and reopens
        /// the dialog if saving fails, and any other dialog result closes without restoring.
        /// </summary>
        internal async void EditByDialog()
        {
            while (true)
            {
                var dialogResult = (MessageResult)DialogService.ShowDialog(
                    dialogCommands: [OkDialogCommand, CancelDialogCommand],
                    title: "Datenbestand bearbeiten",
                    viewModel: SelectedItem).Id;

                if (dialogResult == MessageResult.Cancel)
                {
                    SelectedItem.RestoreOriginalValues();
                    break;
                }

                if (dialogResult != MessageResult.OK || await UpdateItemAsync(SelectedItem))
                    break;
            }
        }
        /// <summary>
        /// Loads the stored row by ID, copies the edited values onto it and saves only if the
        /// context sees changes; with no changes the result is still true.
        /// </summary>
        private async Task<bool> UpdateItemAsync(DatabaseEntryViewModel Item)
        {
            var result = false;

            while (true)
            {
                try
                {
                    await using (var db = ConnectionManager.NewDataContext("UpdateItemAsync", null))
                    {
                        // Single throws when no row or several rows have this ID, which lands in
                        // the catch block like a failed save.
                        var DbItem = db.PriletraVerträgeDatenbanken.Single(b => b.ID == Item.ID);
                        Item.WriteValues(DbItem);
                        if (db.HasChanges(true))
                        {
                            // The change audit fields use local time and the current user's
                            // acronym, and are set only when something else changed.
                            DbItem.TechDaten.GeaendertDatum = DateTime.Now;
                            DbItem.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
                            await db.SaveChangesAsync();
                            Log.Info($"Datenbank aktualisiert: ID {Item.ID}");

                            Item.ReadValues(DbItem);
                            Item.ReadAdditionalValues(DbItem);
                        }
                    }

                    result = true;
                    break;
                }
                catch (Exception ex)
                {
                    Log.Info("DatabaseEntryViewModel-UpdateItem-Exception: " + ex.Message);
                    if (Msg.Show("Datenbestände", "Fehler beim Speichern",
                        "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.",
                        MsgButtons.YesNo, MsgIcons.Exclamation, MsgResult.Yes, ex) != MsgResult.Yes)
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Gives each database in DbList a new 20-character password and runs ChangePassword.sql
        /// for it on that database's server. Returns an object array: {true, message} when all
        /// succeed, or {false, title, message, exception} at the first failure, after which the
        /// remaining databases are skipped.
        /// </summary>
        internal async Task<object> UpdateSqlPasswordsAsync(IEnumerable<PriletraVerträgeDatenbanken> DbList)
        {
            // Pfad zur Scriptdatei ermitteln
            string strScriptPath = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "Scripts");
            // First throws if the script is not in the Scripts folder; this happens before the try
            // block, so that exception reaches the caller.
            string ScriptFile = Directory.GetFiles(strScriptPath, "ChangePassword.sql").First();

            Log.Info("START: SQL-PasswordUpdate");

            int DbCounter = 1;
            int DbMaxCount = DbList.Count();

            // alle Datenbanken durchlaufen und Kennwort ändern
            foreach (var DbItem in DbList)
            {
                Log.Info("SQL-PasswordUpdate: DB " + DbItem.DbName);
                // The new password is set on the entity before the script is read, so the
                // {USERPWD} placeholder receives it.
                DbItem.Passwort = await PasswordController.GenerateAsync(PasswordGenerationStrategies.Mixed, 20);

                // Connects to the master database on the entry's server with Windows
                // authentication and a 120-second connect timeout.
                SqlConnectionStringBuilder SqlBuilder = new SqlConnectionStringBuilder()
                {
                    DataSource = DbItem.Server,
                    InitialCatalog = "MASTER",
                    IntegratedSecurity = true,
                    ConnectTimeout = 120
                };

                using var cn = new SqlConnection(SqlBuilder.ConnectionString);

                var currentStatement = string.Empty;
                try
                {
                    var fi = new FileInfo(ScriptFile);

                    // Script einlesen
                    // und die Zeichenfolge GO durch ein Sonderzeichen ersetzen (SqlCommand.ExecuteNonQuery kann GO nicht interpretieren)
                    string[] scriptLines = File.ReadAllText(ScriptFile, Encoding.GetEncoding(1252))
                        .Replace("{USERNAME}", DbItem.Benutzername)
                        .Replace("{USERPWD}", DbItem.Passwort)
                        .Replace("GO" + Environment.NewLine, "" + '\u000E').Split('\u000E');

                    var debugCount = 0;
                    var cmd = new SqlCommand("", cn);
                    await cn.OpenAsync();
                    foreach (var line in scriptLines)
                    {
                        debugCount++;
                        currentStatement = line;
                        // Empty or whitespace-only segments, such as the text after a trailing GO,
                        // are skipped.
                        if (string.IsNullOrEmpty(currentStatement.Trim()) || currentStatement.Trim().Equals(Environment.NewLine))
                            continue;

                        // SQL-Befehle ausführen
                        cmd.CommandText = currentStatement;
                        cmd.CommandTimeout = 120;

                        object CmdResult = await cmd.ExecuteNonQueryAsync();
                        if (CmdResult.GetType() == typeof(SqlException))
                        {
                            throw (SqlException)CmdResult;
                        }
                        else if (CmdResult.GetType() == typeof(Exception))
                        {
                            throw (Exception)CmdResult;
                        }
                    }

                    // BusyContent is set on the UI thread; for three databases it reads (1/3)
                    // after the first one completes, since DbCounter only advances once a
                    // database's script has fully run.
                    App.Dispatcher.Invoke(() =>
                    {
                        BusyContent = $"Kennwort wird angewendet ({DbCounter}/{DbMaxCount}) (Datenbestand: {DbItem.DbName})";
                    });
                    DbCounter += 1;
                }
                catch (SqlException ex)
                {
                    Log.Info("SQL-PasswordUpdate - Fehler bei DB: " + DbItem.DbName);
                    return new object[] { false, "Fehler bei der Ausführung des Datenbankscripts", $"{"Fehler beim Datenbestand: "+DbItem.DbName+". Die Ausführung wurde unterbrochen."}",  ex };
                }
                catch (Exception ex)
                {
                    Log.Info("SQL-PasswordUpdate - Fehler bei DB: " + DbItem.DbName);
                    return new object[] { false, "Fehler bei der Ausführung des Datenbankscripts", $"{"Fehler beim Datenbestand: "+DbItem.DbName+". Die Ausführung wurde unterbrochen."}",  ex };
                }
                finally
                {
                    // Closing in finally covers both the success path and the early returns from
                    // the catch blocks.
                    cn.Close();
                }
            }

            Log.Info("END: SQL-PasswordUpdate");
            return new object[] { true, "Der Vorgang wurde erfolgreich ausgeführt." };
        }
        #endregion
    }
}

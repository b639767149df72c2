/*
 * Sets up, checks, backs up and removes SQL Server databases for a database entry, and starts the
 * desktop program against one of them. CreateDatabaseAsync runs CreateDatabase off the UI thread.
 * CreateDatabase walks the entry's Einrichtungszustand through script-driven steps: it creates the
 * database on MASTER, runs the structure scripts and runs the standard-data scripts, then seeds
 * users and a Mandanten record with Entity Framework. Every SQL step gets its connection from
 * GetSqlConnectionString, so all connections use Windows authentication and a 120-second connect
 * timeout. Script and connection failures are shown through Msg.Show and turned into a false
 * result instead of being thrown. CheckStdResportDefinitions separately mirrors a document library
 * of report definitions from the main database into the entry's database.
 */
using DevExpress.Emf.Core;
using DevExpress.Utils.Serializing;
using Microsoft.Data.SqlClient;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Infrastructure.Extensions;
using Raldero.Types.Enums;
using Priletra.emaw;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.life.Resources;
using Priletra.Licences;
using Priletra.Licencing;
using Priletra.Logging;
using Priletra.Security;
using Priletra.Setup.Helper;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime;
using System.Security;
using System.Security.Policy;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Media.Animation;
using DevExpress.Xpf.Grid;
using DevExpress.Office.Utils;
using System;
using System.Data.Common;
using System.Linq;


namespace Priletra.life
{
    /// <summary>
    /// One instance is shared through Instance(). The class keeps no other state, so every method
    /// works only from the DatabaseEntryViewModel it is given.
    /// </summary>
    public class DatabaseManager
    {
        /// <summary>
        /// Backing field for Instance(); it stays null until the first call.
        /// </summary>
        static DatabaseManager _Instance;
        /// <summary>
        /// Creates the instance on the first call and returns that same object on every later call.
        /// </summary>
        public static DatabaseManager Instance()
        {
            if (_Instance == null)
            {
                _Instance = new DatabaseManager();
            }

            return _Instance;
        }


        /// <summary>
        /// Wraps CreateDatabase in Task.Run so the blocking script and database calls run on a
        /// thread-pool thread while the caller awaits. The true/false result of CreateDatabase is
        /// passed through unchanged.
        /// </summary>
        internal async Task<bool> CreateDatabaseAsync(DatabaseEntryViewModel Entry)
        {
            // führt CreateDatabase() im ThreadPool aus UND hält UI responsive
            return await Task.Run(() => CreateDatabase(Entry));
        }

        /// <summary>
        /// Advances Entry.Einrichtungszustand one step at a time. Each block runs only if the state
        /// equals the value the previous block leaves behind. An entry already at
        /// MitErstellterStruktur therefore skips database and structure creation and starts at the
        /// standard-data import. A failing script step returns false and leaves the state at the
        /// last completed step, so a later call resumes there. Returns true once the state has
        /// reached MitStandardDatenDefinitionen.
        /// </summary>
        private bool CreateDatabase(DatabaseEntryViewModel Entry)
        {
            // Only a missing database triggers the create script; Status is set to 1 only after
            // that script has succeeded.
            if (Entry.Einrichtungszustand == PriletraDbEinrichtungszustände.KeineDatenbank)
            {
                Entry.SetBusy("Datenbank wird erstellt...");
                if (CreatePriletraDB(Entry))
                {
                    Entry.Status = 1;
                    Entry.Einrichtungszustand = PriletraDbEinrichtungszustände.MitQuallilifeDatenbank;
                }
                else
                    return false;
            }

            // Runs only once a database exists, either created just above or already present when
            // the method was entered.
            if (Entry.Einrichtungszustand == PriletraDbEinrichtungszustände.MitQuallilifeDatenbank)
            {
                Entry.SetBusy("Datenbankstruktur wird erstellt...");
                if (CreateDbStructure(Entry))
                    Entry.Einrichtungszustand = PriletraDbEinrichtungszustände.MitErstellterStruktur;
                else
                    return false;
            }

            if (Entry.Einrichtungszustand == PriletraDbEinrichtungszustände.MitErstellterStruktur)
            {
                Entry.SetBusy("Standard-Daten werden importiert...");
                if (ImportStandardData(Entry))
                    Entry.Einrichtungszustand = PriletraDbEinrichtungszustände.MitImportiertenStdDaten;
                else

                    return false;
            }

            // InitialSetup returns nothing, so the state advances even when InitialSetup stops
            // early because users or a Mandanten record already exist.
            if (Entry.Einrichtungszustand == PriletraDbEinrichtungszustände.MitImportiertenStdDaten)
            {
                Entry.SetBusy("Automatische Ersteinrichtung...");
                InitialSetup(Entry);
                Entry.Einrichtungszustand = PriletraDbEinrichtungszustände.RollWestfalenLippeEinrichtung;
            }

            // This block only shows the busy text and moves the state to
            // MitStandardDatenDefinitionen; no import is run here.
            if (Entry.Einrichtungszustand == PriletraDbEinrichtungszustände.RollWestfalenLippeEinrichtung)
            {
                Entry.SetBusy("Auswertungsdefintionen werden importiert...");
                Entry.Einrichtungszustand = PriletraDbEinrichtungszustände.MitStandardDatenDefinitionen;
            }
            return true;
        }


        /// <summary>
        /// Builds the connection string used by every method here: Windows authentication through
        /// IntegratedSecurity, the given catalog and a 120-second connect timeout.
        /// </summary>
        private string GetSqlConnectionString(string Server, string InitialCatalog)
        {
            // Every ".de" in the server name becomes ".net" before use. For example,
            // "sql01.example.de" is connected as "sql01.example.net"; a server name without ".de"
            // is used unchanged.
            return new SqlConnectionStringBuilder()
            {
                DataSource = Server.Replace(".de", ".net"),
                InitialCatalog = InitialCatalog,
                IntegratedSecurity = true,
                ConnectTimeout = 120
            }
            .ConnectionString;
        }

        /// <summary>
        /// Runs the database creation script against the MASTER catalog of Entry.Server. Shows a
        /// message and returns false if the script file is missing, the connection fails or any
        /// batch fails; otherwise returns true.
        /// </summary>
        private bool CreatePriletraDB(DatabaseEntryViewModel Entry)
        {
            //Ermitteln des / der Scripte 
            string SdirName = System.IO.Path.Combine(
                Path.GetDirectoryName(Assembly.GetEntryAssembly().Location),
                "Scripts");

            // Searches the Scripts folder next to the entry assembly for one exact file name, so
            // the list holds zero or one element.
            var SourceList = Directory.GetFiles(SdirName, "DB-Create.sql").ToList();
            if (SourceList.Count == 0)
            {
                Msg.Show("Datenbank erstellen", "Keine Scripts vorhanden", "Das Datenbank-Erstellungsscript wurde gesucht unter <br/>" + SdirName + "<br/>und dort nicht gefunden.", MsgButtons.OK, MsgIcons.Error);
                return false;
            }
            // Connects to MASTER because the target database does not exist yet at this step.
            var connection = new SqlConnection(GetSqlConnectionString(Entry.Server, "MASTER"));
            try
            {
                connection.Open();
            }
            catch (SqlException e)
            {
                Msg.Show(Strings.TopError, "Fehler bei der DB-Verbindung", "Fehler bei der DB-Verbindung.", MsgButtons.OK, MsgIcons.Error, MsgResult.Abort, e);
                return false;
            }
            catch (Exception e)
            {
                Msg.Show(Strings.TopError, "Fehler bei der DB-Verbindung", "Fehler bei der DB-Verbindung.", MsgButtons.OK, MsgIcons.Error, MsgResult.Abort, e);
                return false;
            }

            // Scr always holds the batch being executed, so the error message can show the section
            // of script that failed.
            string Scr = String.Empty;
            try
            {
                foreach (var scriptfilename in SourceList)
                {
                    FileInfo Info = new FileInfo(scriptfilename);

                    // Script files are read with code page 1252. The placeholders {DBNAME},
                    // {USERNAME} and {USERPWD} are replaced with the entry's database name, user
                    // name and password before any batch runs.
                    string script = File.ReadAllText(scriptfilename, Encoding.GetEncoding(1252))
                                    .Replace("{DBNAME}", Entry.DbName)
                                    .Replace("{USERNAME}", Entry.Benutzername)
                                    .Replace("{USERPWD}", Entry.Passwort);

                    // Splits the script into batches at each "GO" that is directly followed by
                    // Environment.NewLine: each such occurrence is replaced by one control
                    // character, and the text is split there. On Windows, "CREATE TABLE A (X
                    // INT)\r\nGO\r\nCREATE TABLE B (Y INT)" yields two batches. GO is a
                    // client-side separator that SQL Server does not accept inside a command text,
                    // hence the split.
                    var Befehle = script.Replace("GO" + Environment.NewLine, char.ConvertFromUtf32(14)).Split(char.ConvertFromUtf32(14).ToCharArray());
                    int i = 0;
                    // One command object is reused for all batches of a file; only CommandText
                    // changes between them.
                    SqlCommand command = new SqlCommand("", connection);

                    foreach (var Befehl in Befehle)
                    {
                        i++;
                        // Scr is set before the empty check, so it always names the most recent
                        // batch even if later ones are skipped.
                        Scr = Befehl;
                        // Batches that are empty or whitespace only, such as the text after a
                        // trailing GO, are skipped.
                        if (String.IsNullOrEmpty(Scr.Trim()) || Scr.Trim() == Environment.NewLine)
                            continue;
                        command.CommandText = Scr;
                        // Each batch may run up to 120 seconds before the command times out and
                        // the catch blocks below report it.
                        command.CommandTimeout = 120;
                        object Fehler = command.ExecuteNonQuery();
                        if (Fehler.GetType() == typeof(SqlException))
                            throw ((SqlException)Fehler);
                        else if (Fehler.GetType() == typeof(Exception))
                            throw ((Exception)Fehler);
                    }
                }
            }
            catch (SqlException e)
            {
                // A failing batch stops the whole run. Batches already executed stay applied,
                // because this method opens no transaction around them.
                Msg.Show(Strings.TopError, "Fehler bei der Ausführung des Datenbankskripts", "<u>Scriptabschnitt:</u><br/>" + Scr, MsgButtons.OK, MsgIcons.Error, MsgResult.Abort, e);
                return false;
            }
            catch (Exception e)
            {
                Msg.Show(Strings.TopError, "Fehler bei der Ausführung des Datenbankskripts", "<u>Scriptabschnitt:</u><br/>" + Scr, MsgButtons.OK, MsgIcons.Error, MsgResult.Abort, e);
                return false;
            }
            finally
            {
                // The connection is closed on success and on failure alike.
                connection.Close();
            }

            return true;
        }

        /// <summary>
        /// Runs every Structure-*.sql file from the ql6 subfolder of Scripts against the entry's
        /// own database. Placeholder replacement, batch splitting and error handling are the same
        /// as in CreatePriletraDB.
        /// </summary>
        private bool CreateDbStructure(DatabaseEntryViewModel Entry)
        {
            //Ermitteln des / der Scripte 
            string SdirName = System.IO.Path.Combine(
                Path.GetDirectoryName(Assembly.GetEntryAssembly().Location),
                "Scripts");

            // Files run in the order Directory.GetFiles returns them, and a failure in one file
            // stops all remaining files.
            var SourceList = Directory.GetFiles(Path.Combine(SdirName, "ql6"), "Structure-*.sql").ToList();
            if (SourceList.Count == 0)
            {
                Msg.Show("Datenbankstruktur erstellen", "Keine Scripts vorhanden", "Das Datenbank-Erstellungsscript wurde gesucht unter <br/>" + SdirName + "<br/>und dort nicht gefunden.", MsgButtons.OK, MsgIcons.Error);
                return false;
            }
            // Connects to Entry.DbName rather than MASTER, so the database created in the previous
            // step must already exist.
            var connection = new SqlConnection(GetSqlConnectionString(Entry.Server, Entry.DbName));
            try
            {
                connection.Open();
            }
            catch (SqlException e)
            {
                Msg.Show(Strings.TopError, "Fehler bei der DB-Verbindung", "Fehler bei der DB-Verbindung.", MsgButtons.OK, MsgIcons.Error, MsgResult.Abort, e);
                return false;
            }
            catch (Exception e)
            {
                Msg.Show(Strings.TopError, "Fehler bei der DB-Verbindung", "Fehler bei der DB-Verbindung.", MsgButtons.OK, MsgIcons.Error, MsgResult.Abort, e);
                return false;
            }

            string Scr = String.Empty;
            try
            {
                foreach (var scriptfilename in SourceList)
                {
                    FileInfo Info = new FileInfo(scriptfilename);

                    string script = File.ReadAllText(scriptfilename, Encoding.GetEncoding(1252))
                                    .Replace("{DBNAME}", Entry.DbName)
                                    .Replace("{USERNAME}", Entry.Benutzername)
                                    .Replace("{USERPWD}", Entry.Passwort);

                    var Befehle = script.Replace("GO" + Environment.NewLine, char.ConvertFromUtf32(14)).Split(char.ConvertFromUtf32(14).ToCharArray());
                    int i = 0;
                    SqlCommand command = new SqlCommand("", connection);

                    foreach (var Befehl in Befehle)
                    {
                        i++;
                        Scr = Befehl;
                        if (String.IsNullOrEmpty(Scr.Trim()) || Scr.Trim() == Environment.NewLine)
                            continue;
                        command.CommandText = Scr;
                        command.CommandTimeout = 120;
                        object Fehler = command.ExecuteNonQuery();
                        if (Fehler.GetType() == typeof(SqlException))
                            throw ((SqlException)Fehler);
                        else if (Fehler.GetType() == typeof(Exception))
                            throw ((Exception)Fehler);
                    }
                }
            }
            catch (SqlException e)
            {
                Msg.Show(Strings.TopError, "Fehler bei der Ausführung des Datenbankskripts", "<u>Scriptabschnitt:</u><br/>" + Scr, MsgButtons.OK, MsgIcons.Error, MsgResult.Abort, e);
                return false;
            }
            catch (Exception e)
            {
                Msg.Show(Strings.TopError, "Fehler bei der Ausführung des Datenbankskripts", "<u>Scriptabschnitt:</u><br/>" + Scr, MsgButtons.OK, MsgIcons.Error, MsgResult.Abort, e);
                return false;
            }
            finally
            {
                connection.Close();
            }

            return true;
        }

        /// <summary>
        /// Same procedure as CreateDbStructure, but for the Standarddata-*.sql files, run against
        /// the entry's database once the structure exists.
        /// </summary>
        private bool ImportStandardData(DatabaseEntryViewModel Entry)
        {
            //Ermitteln des / der Scripte 
            string SdirName = System.IO.Path.Combine(
                Path.GetDirectoryName(Assembly.GetEntryAssembly().Location),
                "Scripts");

            var SourceList = Directory.GetFiles(
                Path.Combine(SdirName, "ql6"), "Standarddata-*.sql").ToList();

            if (SourceList.Count == 0)
            {
                Msg.Show("Datenbankstruktur erstellen",
                         "Keine Scripts vorhanden",
                         "Das Datenbank-Erstellungsscript wurde gesucht unter <br/>" + SdirName + "<br/>und dort nicht gefunden.",
                         MsgButtons.OK, MsgIcons.Error);
                return false;
            }

            // The opened connection belongs to this method alone and is closed in the finally
            // block below.
            var connection = new SqlConnection(GetSqlConnectionString(Entry.Server, Entry.DbName));
            try
            {
                connection.Open();
            }
            catch (SqlException e)
            {
                Msg.Show(Strings.TopError,
                         "Fehler bei der DB-Verbindung",
                         "Fehler bei der DB-Verbindung.",
                         MsgButtons.OK, MsgIcons.Error, MsgResult.Abort, e);
                return false;
            }
            catch (Exception e)
            {
                Msg.Show(Strings.TopError,
                         "Fehler bei der DB-Verbindung",
                         "Fehler bei der DB-Verbindung.",
                         MsgButtons.OK, MsgIcons.Error, MsgResult.Abort, e);
                return false;
            }

            string Scr = String.Empty;
            try
            {
                foreach (var scriptfilename in SourceList)
                {
                    FileInfo Info = new FileInfo(scriptfilename);

                    // Data scripts get the same three placeholder replacements, so they can also
                    // refer to the database name and the entry's credentials.
                    string script = File.ReadAllText(scriptfilename, Encoding.GetEncoding(1252))
                                    .Replace("{DBNAME}", Entry.DbName)
                                    .Replace("{USERNAME}", Entry.Benutzername)
                                    .Replace("{USERPWD}", Entry.Passwort);

                    var Befehle = script.Replace("GO" + Environment.NewLine, char.ConvertFromUtf32(14))
                                        .Split(char.ConvertFromUtf32(14).ToCharArray());

                    int i = 0;
                    SqlCommand command = new SqlCommand("", connection);

                    foreach (var Befehl in Befehle)
                    {
                        i++;
                        Scr = Befehl;

                        if (String.IsNullOrEmpty(Scr.Trim()) || Scr.Trim() == Environment.NewLine)
                            continue;

                        command.CommandText = Scr;
                        command.CommandTimeout = 120;

                        object Fehler = command.ExecuteNonQuery();
                        if (Fehler.GetType() == typeof(SqlException))
                            throw ((SqlException)Fehler);
                        else if (Fehler.GetType() == typeof(Exception))
                            throw ((Exception)Fehler);
                    }
                }
            }
            catch (SqlException e)
            {
                Msg.Show(Strings.TopError,
                         "Fehler bei der Ausführung des Datenbankskripts",
                         "<u>Scriptabschnitt:</u><br/>" + Scr,
                         MsgButtons.OK, MsgIcons.Error, MsgResult.Abort, e);
                return false;
            }
            catch (Exception e)
            {
                Msg.Show(Strings.TopError,
                         "Fehler bei der Ausführung des Datenbankskripts",
                         "<u>Scriptabschnitt:</u><br/>" + Scr,
                         MsgButtons.OK, MsgIcons.Error, MsgResult.Abort, e);
                return false;
            }
            finally
            {
                connection.Close();
            }

            return true;
        }




        /// <summary>
        /// Seeds a fresh database with the administrator, the support user and, if requested, the
        /// SBHADMIN user, plus one Mandanten record copied from the contract's customer. Everything
        /// is added to one context and written by the single SaveChanges at the end. If the
        /// contract or address lookup throws, the exception leaves this method and no user is saved
        /// either.
        /// </summary>
        private void InitialSetup(DatabaseEntryViewModel Entry)
        {
            // Context on the new database, built with the same connection string as the script
            // steps.
            using (QlDataContext db = ConnectionManager.NewDataContext("Ersteinrichtung", GetSqlConnectionString(Entry.Server, Entry.DbName)))
            {
                // The holder is filled inside the second context's using block and read after that
                // block ends.
                var c = new VertragHolder();

                // Guards against running twice: any existing User row, or any Mandanten among
                // FirmenBase, ends the method after a message without making changes.
                if (db.User.Any() || db.FirmenBase.OfType<Mandanten>().Any())
                {
                    Msg.Show("Datenbanktools", "Ersteinrichtung bereits erfolgt", "Die Ersteinrichtung kann nicht durchgeführt werden, da bereits Daten vorhanden sind.", MsgButtons.OK, MsgIcons.Information);
                    return;
                }
                #region Users
                // Each seeded user is a PersonenBase with an attached User record and one empty
                // address that serves as both main and correspondence address, all marked as
                // created by "SYS".
                PersonenBase Admin = new PersonenBase()
                {
                    User = new User(),
                    Name = new NameType
                    {
                        Nachname = "Administrator",
                        Vorname = "Priletra"
                    },
                    TechDaten =
                    {
                        ErstelltDatum = DateTime.Now,
                        ErstelltUser = "SYS",
                    }
                };

                PersonenAdressen advAdmin = new PersonenAdressen()
                {
                    IstHauptanschrift = true,
                    IstKorrespondenzanschrift = true,
                    Anzeigename = "Hauptanschrift",
                    Anschrift = new AdressenType(),
                    TechDaten =
                    {
                        ErstelltUser = "SYS",
                        ErstelltDatum = DateTime.Now
                    }
                };
                Admin.Adressen.Add(advAdmin);

                // The admin user name comes from the entry. IsGlobalAdmin is set for all seeded
                // users, and LockReason 0 and a failed-attempt count of 0 start each account
                // fresh.
                Admin.User.Username = Entry.AdminBenutzername;
                Admin.User.CreateDate = DateTime.Now;
                Admin.User.LockReason = 0;
                Admin.User.IsGlobalAdmin = true;
                Admin.User.Kürzel = "ADM";
                // ExternalUserID gets a new random Guid for each user.
                Admin.User.ExternalUserID = Guid.NewGuid();

                // Each user gets its own freshly generated salt, so identical passwords still
                // produce different stored values.
                string salt = Password.GenerateSalt();
                // The plain password is copied character by character into a SecureString, because
                // EncodePassword takes a SecureString.
                SecureString sPassword = new SecureString();
                foreach (char c1 in Entry.AdminPasswort)
                {
                    sPassword.AppendChar(c1);
                }
                // The encoded value and the salt go to UserSec and UserSecSalt; PasswordMode is
                // set to the same UTF16 mode that is passed to EncodePassword here.
                string password = Password.EncodePassword(Priletra.Security.Password.PasswortModus.UTF16, sPassword, salt);

                Admin.User.PasswordMode = (byte)Priletra.Security.Password.PasswortModus.UTF16;
                Admin.User.UserSec = password;
                Admin.User.UserSecSalt = salt;
                Admin.User.LastPasswordChangeDate = DateTime.Now;
                Admin.User.FaildPasswordAttempCount = 0;

                db.PersonenBase.Add(Admin);

                // The support user is built the same way, with a fixed user name and its password
                // taken from Entry.SupportPasswort.
                var Support = new PersonenBase()
                {
                    User = new User(),
                    Name = new NameType
                    {
                        Nachname = "Support",
                        Vorname = "Hersteller"
                    },
                    TechDaten =
                    {
                        ErstelltDatum = DateTime.Now,
                        ErstelltUser = "SYS",
                    }
                };

                var PersonAdresseSupport = new PersonenAdressen()
                {
                    IstHauptanschrift = true,
                    IstKorrespondenzanschrift = true,
                    Anzeigename = "Hauptanschrift",
                    Anschrift = new AdressenType(),
                    TechDaten =
                    {
                        ErstelltUser = "SYS",
                        ErstelltDatum = DateTime.Now,
                    }

                };
                Support.Adressen.Add(PersonAdresseSupport);

                Support.User.Username = "herstellersupport";
                Support.User.CreateDate = DateTime.Now;
                Support.User.LockReason = 0;
                Support.User.IsGlobalAdmin = true;
                Support.User.Kürzel = "NSUP";
                Support.User.ExternalUserID = Guid.NewGuid();

                salt = Password.GenerateSalt();
                sPassword = new SecureString();
                foreach (char c1 in Entry.SupportPasswort)
                {
                    sPassword.AppendChar(c1);
                }
                password = Password.EncodePassword(Priletra.Security.Password.PasswortModus.UTF16, sPassword, salt);

                Support.User.PasswordMode = (byte)Priletra.Security.Password.PasswortModus.UTF16;
                Support.User.UserSec = password;
                Support.User.UserSecSalt = salt;
                Support.User.LastPasswordChangeDate = DateTime.Now;
                Support.User.FaildPasswordAttempCount = 0;

                db.PersonenBase.Add(Support);


                // Optional third global administrator, added only when AddSBHADMIN is set. Its
                // password comes from a string literal instead of from the entry.
                if (Entry.AddSBHADMIN)
                {
                    var UserSbhadmin = new PersonenBase()
                    {
                        User = new User(),
                        Name = new NameType
                        {
                            Nachname = "Admin",
                            Vorname = "SBH"
                        },
                        TechDaten =
                        {
                            ErstelltDatum = DateTime.Now,
                            ErstelltUser = "SYS",
                        }
                    };

                    var PersonenAdresseSbhAdmin = new PersonenAdressen()
                    {
                        IstHauptanschrift = true,
                        IstKorrespondenzanschrift = true,
                        Anzeigename = "Hauptanschrift",
                        Anschrift = new AdressenType(),
                        TechDaten =
                        {
                            ErstelltUser = "SYS",
                            ErstelltDatum = DateTime.Now,
                        }

                    };
                    UserSbhadmin.Adressen.Add(PersonenAdresseSbhAdmin);

                    UserSbhadmin.User.Username = "SBHADMIN";
                    UserSbhadmin.User.CreateDate = DateTime.Now;
                    UserSbhadmin.User.LockReason = 0;
                    UserSbhadmin.User.IsGlobalAdmin = true;
                    UserSbhadmin.User.Kürzel = "SBH";
                    UserSbhadmin.User.ExternalUserID = Guid.NewGuid();

                    salt = Password.GenerateSalt();
                    sPassword = new SecureString();
                    foreach (char c1 in "<SBHADMIN_PASSWORD>")
                    {
                        sPassword.AppendChar(c1);
                    }
                    password = Password.EncodePassword(Priletra.Security.Password.PasswortModus.UTF16, sPassword, salt);

                    UserSbhadmin.User.PasswordMode = (byte)Priletra.Security.Password.PasswortModus.UTF16;
                    UserSbhadmin.User.UserSec = password;
                    UserSbhadmin.User.UserSecSalt = salt;
                    UserSbhadmin.User.LastPasswordChangeDate = DateTime.Now;
                    UserSbhadmin.User.FaildPasswordAttempCount = 0;

                    db.PersonenBase.Add(UserSbhadmin);
                }




                #endregion

                c.Vertrag = null;
                FirmenAdressen HauptAnschrift = null;
                // The contract is read through a second context that is created with only a name,
                // not with the new database's connection string. That context is disposed before
                // the copied values are used.
                using (QlDataContext db2 = ConnectionManager.NewDataContext("InitialSetup"))
                {
                    // Single throws if no contract, or more than one, matches VertragsNr and
                    // VertragVersion. Include loads Kunde so that its names can still be read
                    // after the context is disposed.
                    c.Vertrag = db2.Verträge
                        .Include("Kunde")
                        .Single(d => d.VertragsNr == Entry.VNr &&
                                     d.Version == Entry.VertragVersion);

                    // Likewise, exactly one non-deleted main address of the contract's customer
                    // must exist, or Single throws.
                    HauptAnschrift = db2.FirmenAdressen
                    .Single(x => x.FirmaId == c.Vertrag.KundeID &&
                        x.IstHauptanschrift == true &&
                        x.TechDaten.Geloescht == false);
                }

                // Only values and ids are copied into new objects, so no entity loaded by the
                // second context is added to db.
                var Mandant = new Mandanten();
                Mandant.Anzeigename = c.Vertrag.Kunde.Anzeigename;
                Mandant.Firmenname = new FirmennameType
                {
                    Name1 = c.Vertrag.Kunde.Firmenname.Name1,
                    Name2 = c.Vertrag.Kunde.Firmenname.Name2,
                };
                Mandant.Name = new NameType
                {
                    Vorname = c.Vertrag.Kunde.Name.Vorname,
                    Nachname = c.Vertrag.Kunde.Name.Nachname,
                    Anrede = c.Vertrag.Kunde.Name.Anrede,
                    Titel = c.Vertrag.Kunde.Name.Titel,
                };

                // A new FirmenAdressen is added to the collection and then taken back with First
                // so it can be filled in.
                Mandant.Adressen.Add(new FirmenAdressen());
                var HauptAdresse = Mandant.Adressen.First();
                HauptAdresse.Anzeigename = "Hauptanschrift";
                HauptAdresse.Anschrift = new AdressenType()
                {
                    Ort = HauptAnschrift.Anschrift.Ort,
                    Plz = HauptAnschrift.Anschrift.Plz,
                    Postfach = HauptAnschrift.Anschrift.Postfach,
                    Straße = HauptAnschrift.Anschrift.Straße,
                    HausNr = HauptAnschrift.Anschrift.HausNr,
                    Zustellzusatz = HauptAnschrift.Anschrift.Zustellzusatz,
                };
                HauptAdresse.Kommunikation.EMail1 = HauptAnschrift.Kommunikation.EMail1;
                HauptAdresse.Kommunikation.EMail2 = HauptAnschrift.Kommunikation.EMail2;
                HauptAdresse.Kommunikation.Homepage = HauptAnschrift.Kommunikation.Homepage;
                HauptAdresse.Kommunikation.Mobil1 = HauptAnschrift.Kommunikation.Mobil1;
                HauptAdresse.Kommunikation.Mobil2 = HauptAnschrift.Kommunikation.Mobil2;
                HauptAdresse.Kommunikation.Telefax = HauptAnschrift.Kommunikation.Telefax;
                HauptAdresse.Kommunikation.Telefon1 = HauptAnschrift.Kommunikation.Telefon1;
                HauptAdresse.Kommunikation.Telefon2 = HauptAnschrift.Kommunikation.Telefon2;

                HauptAdresse.IstHauptanschrift = true;
                HauptAdresse.IstKorrespondenzanschrift = true;
                // Region and country are carried over as ids only.
                HauptAdresse.BundeslandID = HauptAnschrift.BundeslandID;
                HauptAdresse.LandID = HauptAnschrift.LandID;
                HauptAdresse.TechDaten.ErstelltUser = "SYS";
                HauptAdresse.TechDaten.GeaendertUser = "SYS";

                Mandant.TechDaten.ErstelltUser = "SYS";
                Mandant.TechDaten.GeaendertUser = "SYS";

                // The Mandant and its address are added to the same context as the users, so all
                // of them are written together below.
                db.FirmenBase.Add(Mandant);

                db.SaveChanges();
            }
        }

        /// <summary>
        /// Makes the target's standard report-definition library match the source library in the
        /// main database. It first removes target folders and files that have no source
        /// counterpart, then removes duplicated target files, then copies each source file version
        /// by version. Document types are carried over by Bezeichnung, and TypIdMapping caches
        /// source type Id to target type Id for the length of this call.
        /// </summary>
        internal void CheckStdResportDefinitions(DatabaseEntryViewModel Entry)
        {

            string ConnectionString = GetSqlConnectionString(Entry.Server, Entry.DbName);
            Dictionary<int, int> TypIdMapping = new Dictionary<int, int>();
            // The source library opens on MainModule.DbConnectionString and the target library on
            // the entry's database; both use the same library name and kind.
            var rd_Q = new OnlineDokumentenBibliothek("StandardAuswertungsdefinitionen_Quelle", MainModule.DbConnectionString,
                 "[intern] StandardAuswertungsdefinitionen_(Standardauswertungsdefinitionen)", InterneBibliotheksarten.StandardAuswertungsdefinitionen);
            var rd_T = new OnlineDokumentenBibliothek("StandardAuswertungsdefinitionen_Ziel", ConnectionString.ToSecure(),
                "[intern] StandardAuswertungsdefinitionen_(Standardauswertungsdefinitionen)", InterneBibliotheksarten.StandardAuswertungsdefinitionen);

            // CheckSpace and CheckContext are switched off on both libraries before any tree is
            // read.
            rd_Q.CheckSpace = false;
            rd_Q.CheckContext = false;
            rd_T.CheckSpace = false;
            rd_T.CheckContext = false;

            var dir_rd_Q = rd_Q.DirectoryRootTreeNode;
            var dir_rd_T = rd_T.DirectoryRootTreeNode;
            // Folders are matched by internTitle only.
            var Directorynames = dir_rd_Q.Children.Select(d => d.internTitle).ToList();

            //Ungewünschte Verzeichnisse löschen
            var DeleteList = dir_rd_T.Children.Where(d => !Directorynames.Contains(d.internTitle)).ToList();

            // Target top-level folders whose internTitle is not among the source folders are
            // deleted with Delete(item, false).
            foreach (var itemToDelete in DeleteList)
            {
                rd_T.Delete(itemToDelete, false);
            }

            // db reads document types on the source side, and dbTarget writes them into the
            // entry's database.
            using (QlDataContext db = ConnectionManager.NewDataContext("CheckStdResportDefinitions"))
            using (QlDataContext dbTarget = ConnectionManager.NewDataContext("StandardAuswertungsdefinitionen_Ziel", ConnectionString))
            {

                foreach (var quell_subdir in dir_rd_Q.Children.ToList())
                {
                    // Missing target folders are created with the source folder's title and
                    // LinkID.
                    var target_subdir = dir_rd_T.GetOrCreateChildDirectory(quell_subdir.internTitle, quell_subdir.LinkID);

                    var _Quellfiles = new List<OnlineDirectoryEntryFile>(from f in quell_subdir.GetFileList(true).OfType<OnlineDirectoryEntryFile>() select f);
                    // Source files are split into two key sets: linked files are identified by
                    // LinkId, unlinked files by their normalized name.
                    var source_LinkIDs = _Quellfiles.Where(f => f.LinkId != null).Select(f => f.LinkId).Distinct().ToList();
                    // The normalized name is AsFilenameName() of internBezeichnung with
                    // "Quallilife" replaced by "QL". The same normalization is used for every name
                    // comparison below and for the names of newly created target files.
                    var source_Filenames = _Quellfiles.Where(f => f.LinkId == null).Select(f => f.internBezeichnung.AsFilenameName().Replace("Quallilife", "QL")).ToList();

                    //_ZielFiles der TargetDir bereinigen
                    var _Zielfiles = new List<OnlineDirectoryEntryFile>(from f in target_subdir.GetFileList(true).OfType<OnlineDirectoryEntryFile>() select f);
                    // A target file is kept only if its key matches the source: a linked file's
                    // LinkId must be among the source LinkIds, and an unlinked file's normalized
                    // name must be among the source names.
                    foreach (var file in _Zielfiles.Where(f => f.LinkId != null ? !source_LinkIDs.Contains(f.LinkId) : !source_Filenames.Contains(f.internBezeichnung.AsFilenameName().Replace("Quallilife", "QL"))).ToList())
                    {
                        file.Delete();
                    }

                    // Pairs of target files with the same internBezeichnung and LinkId but
                    // different ID count as duplicates, and both files are deleted.
                    foreach (var dupl in (from f in _Zielfiles
                                          join f2 in _Zielfiles on f.internBezeichnung equals f2.internBezeichnung
                                          where f.ID != f2.ID && f.LinkId == f2.LinkId
                                          select new { f, f2 }).ToList())
                    {
                        dupl.f.Delete();
                        dupl.f2.Delete();
                    }

                    // The file list is read from the source again before the copy loop.
                    foreach (OnlineDirectoryEntryFile sfile in quell_subdir.GetFileList(true).OfType<OnlineDirectoryEntryFile>().ToList())
                    {
                        sfile.maxversion = null;

                        // Each document type is resolved once per source TypId and then taken from
                        // the cache.
                        if (!TypIdMapping.ContainsKey(sfile.TypId))
                        {
                            var styp = db.Dokumententypen.Where(s => s.Id == sfile.TypId).FirstOrDefault();
                            if (styp != null)
                            {
                                // Detached from the source context so that the same object can be
                                // added to dbTarget if the target lacks that type.
                                db.Detach(styp);

                                // Types are matched across the two databases by Bezeichnung, not
                                // by Id; the mapping then translates the ids.
                                var tytp = dbTarget.Dokumententypen.Where(s => s.Bezeichnung == styp.Bezeichnung).FirstOrDefault();

                                // A missing type is inserted and saved at once, so its target Id
                                // is known before it goes into the mapping.
                                if (tytp == null)
                                {
                                    tytp = styp;
                                    dbTarget.Dokumententypen.Add(tytp);
                                    dbTarget.SaveChanges();
                                }

                                // If the source type is not found, nothing is added here, and the
                                // later TypIdMapping[sfile.TypId] lookup throws
                                // KeyNotFoundException.
                                TypIdMapping.Add(sfile.TypId, tytp.Id);
                            }
                        }

                        // Both files are rewound to their first version so their versions can be
                        // walked in step from the start.
                        while (sfile.HasPrevVersion(true))
                            sfile.PrevVersion(true);

                        // Unlinked files are looked up by normalized name, linked ones by
                        // normalized name together with LinkId.
                        OnlineDirectoryEntryFile? tfile;
                        if (!sfile.LinkId.HasValue)
                            tfile = target_subdir.GetFile(sfile.internBezeichnung.AsFilenameName().Replace("Quallilife", "QL"), true) as OnlineDirectoryEntryFile;
                        else
                            tfile = target_subdir.GetFile(sfile.internBezeichnung.AsFilenameName().Replace("Quallilife", "QL"), sfile.LinkId!.Value) as OnlineDirectoryEntryFile;

                        if (tfile != null)
                        {
                            while (tfile.HasPrevVersion(true))
                                tfile.PrevVersion(true);
                        }

                        // LastVersionKnown holds the source version handled in the previous pass;
                        // it is 0 before the first pass.
                        int LastVersionKnown = 0;
                        do
                        {
                            // Each pass streams the source file's current version, and the stream
                            // is disposed at the end of the pass.
                            using (var filestream = sfile.ToStream(true, true, true))
                            {
                                // With no target file yet, the current source version creates it,
                                // carrying the mapped type, the CRC and the version number.
                                if (tfile == null)
                                {
                                    tfile = target_subdir.CreateFile(filestream, sfile.internBezeichnung.AsFilenameName().Replace("Quallilife", "QL"),
                                        sfile.LinkId, TypIdMapping[sfile.TypId], sfile.LastMeta.CRCwert, sfile.LastMeta.Version) as OnlineDirectoryEntryFile;
                                }
                                else
                                {
                                    // The type is updated only for files whose name does not start
                                    // with "[intern]".
                                    if (tfile.TypId != sfile.TypId && !tfile.internBezeichnung.StartsWith("[intern]"))
                                        tfile.TypId = TypIdMapping[sfile.TypId];

                                    // Moves the target forward until it reaches the source version
                                    // or has no next version. Each target version passed over that
                                    // differs from the last handled source version is removed with
                                    // DeleteLastMeta.
                                    while (tfile.LastMeta.Version < sfile.LastMeta.Version && tfile.HasNextVersion())
                                    {
                                        if (tfile.LastMeta.Version != LastVersionKnown)
                                            tfile.DeleteLastMeta();

                                        tfile.NextVersion(true);
                                    }

                                    //eine vorhandene Version gefunden  (ggf mehrere auf ggf unterschiedlichen Branches) )
                                    if (tfile.LastMeta.Version == sfile.LastMeta.Version)
                                    {
                                        // For equal version numbers, the target content is
                                        // overwritten only when the CRC or the size differs, so
                                        // unchanged versions are not rewritten.
                                        if (tfile.LastMeta.CRCwert != sfile.LastMeta.CRCwert || tfile.LastMeta.Groesse != sfile.LastMeta.Groesse)
                                        { //Aktuellste Version des Targets pro überschreiben
                                            tfile.OverrideWithStream(filestream);
                                        }
                                    }
                                    //haben noch Änderungen, die zusätzlich sind
                                    else if (tfile.LastMeta.Version > sfile.LastMeta.Version)
                                    {
                                        // The target is already past the source version, so the
                                        // source content is filled in under that version number
                                        // and the target moves on one step. Example: with source
                                        // versions 1, 2, 3 and target versions 1, 3, the second
                                        // pass finds the target at 3 and the source at 2, so
                                        // version 2 is filled in from the source.
                                        tfile.FillWithStream(filestream, version: sfile.LastMeta.Version);
                                        tfile.NextVersion(true);
                                    }
                                    // nur am Ende der Leiter, als neue Version fügen wir hinzu (mit neuer Version)
                                    else
                                    {
                                        // The target ended below the source version, so the source
                                        // content is added under the source's version number.
                                        tfile.FillWithStream(filestream, version: sfile.LastMeta.Version);
                                    }
                                }
                            }
                            // Recorded for the next pass's DeleteLastMeta check; the loop ends
                            // when the source has no next version.
                            LastVersionKnown = sfile.LastMeta.Version;
                        }
                        while (sfile.NextVersion(true));
                    }
                }
            }
        }

        private void FinalizeCreation(DatabaseEntryViewModel Entry)
        {
        }

        /// <summary>
        /// Runs DB-Delete.sql from the Scripts folder against MASTER with {DBNAME} replaced, then
        /// shows a success message that includes any server info messages. Shows a message and
        /// returns false if the script is missing, the connection fails or a batch fails.
        /// </summary>
        internal bool DeleteDbInServer(DatabaseEntryViewModel Entry)
        {
            string SdirName = System.IO.Path.Combine(
                Path.GetDirectoryName(
                    Assembly.GetEntryAssembly().Location),
                "Scripts");

            var SourceList = Directory.GetFiles(SdirName, "DB-Delete.sql").ToList();
            if (SourceList.Count == 0)
            {
                Msg.Show("Datenbanken", "Keine Scripts vorhanden", "Das Datenbank-Löschskript wurde gesucht unter <br/>" + SdirName + "<br/>und dort nicht gefunden.", MsgButtons.OK, MsgIcons.Error);
                return false;
            }
            // This method uses System.Data.SqlClient types, which is why its catch blocks name
            // System.Data.SqlClient.SqlException.
            var connection = new System.Data.SqlClient.SqlConnection(GetSqlConnectionString(Entry.Server, "MASTER"));
            try
            {
                connection.Open();
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                Msg.Show(Strings.TopError, "Fehler bei der DB-Verbindung", "Fehler bei der Verbindung mit der Datenbank.", MsgButtons.OK, MsgIcons.Error, MsgResult.Abort, e);
                return false;
            }
            catch (Exception e)
            {
                Msg.Show(Strings.TopError, "Fehler bei der DB-Verbindung", "Fehler bei der Verbindung mit der Datenbank.", MsgButtons.OK, MsgIcons.Error, MsgResult.Abort, e);
                return false;
            }

            try
            {
                // Only the first file found is used, and only {DBNAME} is replaced.
                string script = File.ReadAllText(SourceList.FirstOrDefault(), Encoding.GetEncoding(1252))
                                .Replace("{DBNAME}", Entry.DbName);


                List<string> messages = new List<string>();

                // Server info messages, such as PRINT output, are collected over the whole run and
                // shown afterwards.
                connection.InfoMessage += (_, args) =>
                {
                    messages.Add(args.Message);
                };

                // Splits at lines that contain only GO, with optional spaces or tabs and an
                // optional trailing carriage return; Multiline lets ^ and $ match at every line.
                // For example, "ALTER DATABASE X SET OFFLINE\r\n  GO\r\nDROP DATABASE X" gives
                // "ALTER DATABASE X SET OFFLINE\r\n" and "\nDROP DATABASE X", and both are trimmed
                // before use.
                foreach (var Befehl in Regex.Split(script, @"^[ \t]*GO[ \t]*\r?$", RegexOptions.Multiline))
                {
                    // Whitespace-only pieces, such as the text after a final GO, are skipped.
                    if (string.IsNullOrWhiteSpace(Befehl))
                        continue;

                    // Unlike the creation methods, a new command is created and disposed for each
                    // batch.
                    using (var command = new System.Data.SqlClient.SqlCommand(Befehl.Trim(), connection))
                    {
                        command.CommandTimeout = 120;

                        command.ExecuteNonQuery();
                    }
                }

                if (messages.Any())
                {
                    // Messages are joined with <br/>, and line breaks inside each message become
                    // <br/>, matching the markup used in the message text.
                    string output = string.Join("<br/>", messages.Select(x => x.Replace("\r\n", "<br/>")));
                    Msg.Show("Datenbanken", "Erfolgreich", $"Die Datenbank {Entry.DbName} wurde erfolgreich gelöscht.<br/><br/>Protokoll:<br/>{output}", MsgButtons.OK, MsgIcons.Success);
                    Log.Info("Löschprotokoll: " + output);
                }
                else
                    Msg.Show("Datenbanken", "Erfolgreich", $"Die Datenbank {Entry.DbName} wurde erfolgreich gelöscht.", MsgButtons.OK, MsgIcons.Success);

            }
            catch (System.Data.SqlClient.SqlException e)
            {
                Msg.Show(Strings.TopError, "Fehler bei der Ausführung des Datenbankskripts", "Fehler bei der Ausführung des Skripts.", MsgButtons.OK, MsgIcons.Error, MsgResult.Abort, e);
                return false;
            }
            catch (Exception e)
            {
                Msg.Show(Strings.TopError, "Fehler bei der Ausführung des Datenbankskripts", "Fehler bei der Ausführung des Skripts.", MsgButtons.OK, MsgIcons.Error, MsgResult.Abort, e);
                return false;
            }
            finally
            {
                connection.Close();
            }
            return true;
        }

        /// <summary>
        /// Prüft, ob die genannten Datenbanken auf den vorgegebenen Server vorhanden sind.
        /// </summary>
        /// <returns>
        /// Ein assoziatives Array der Form {ServerName:DbName} = {Vorhanden}
        /// </returns>
        internal Dictionary<string, bool> CheckDatabaseExists(DatabaseEntryViewModel[] entries)
        {
            var result = new Dictionary<string, bool>();
            // Groups the entries by server, so each server is contacted once with a single query
            // covering all of its database names.
            var serverGroups = entries.GroupBy(e => e.Server);

            foreach (var serverGroup in serverGroups)
            {
                var serverName = serverGroup.Key;
                var dbNames = serverGroup.Select(e => e.DbName).ToArray();

                using (var conn = new System.Data.SqlClient.SqlConnection(GetSqlConnectionString(serverName, "MASTER")))
                {
                    try
                    {
                        conn.Open();

                        // The IN list is built from numbered parameter names, never from the
                        // database names themselves; two names give "IN (@DbName0,@DbName1)", and
                        // the values are bound below. A group always has at least one entry, so
                        // the list is never empty.
                        var query = @"
                SELECT name
                FROM sys.databases
                WHERE name IN (" + string.Join(",", dbNames.Select((_, i) => $"@DbName{i}")) + ")";

                        using (var cmd = new System.Data.SqlClient.SqlCommand(query, conn))
                        {
                            for (int i = 0; i < dbNames.Length; i++)
                                cmd.Parameters.AddWithValue($"@DbName{i}", dbNames[i]);

                            using (var reader = cmd.ExecuteReader())
                            {
                                // The comparison ignores case, so "Test" and "test" count as the
                                // same database.
                                var foundDbs = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                                while (reader.Read())
                                {
                                    foundDbs.Add(reader.GetString(0));
                                }

                                // Rückgabewert in Form { "Server:DbName", vorhanden }
                                foreach (var dbName in dbNames)
                                {
                                    // Every requested name gets an entry, and a name repeated
                                    // within a group just writes the same key again. The key uses
                                    // the server name as given, before GetSqlConnectionString
                                    // replaces ".de"; for example, "sql01.example.de:Kunde".
                                    result[$"{serverName}:{dbName}"] = foundDbs.Contains(dbName);
                                }
                            }
                        }
                    }
                    catch (System.Data.SqlClient.SqlException ex)
                    {
                        // A server that cannot be reached produces one message, and all of its
                        // names are reported false, so false means either absent or not checked.
                        Msg.Show("Fehler", $"Fehler bei der Verbindung zum SQL-Server '{serverName}'.", ex.Message, MsgButtons.OK, MsgIcons.Error);
                        // Markiere alle Datenbanken des Servers als „nicht vorhanden“
                        foreach (var dbName in dbNames)
                            result[$"{serverName}:{dbName}"] = false;
                    }
                    catch (Exception ex)
                    {
                        Msg.Show("Fehler", $"Ein unerwarteter Fehler ist auf dem Server '{serverName}' aufgetreten.", ex.Message, MsgButtons.OK, MsgIcons.Error);
                        foreach (var dbName in dbNames)
                            result[$"{serverName}:{dbName}"] = false;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Erstellt im Ordner "backupPath" ein Backup
        /// </summary>
        /// <returns>falls true, hat alles geklappt</returns>
        internal bool CreateBackup(DatabaseEntryViewModel entry, string backupPath)
        {
            // The file is named after the database without "-LIFE" and placed in backupPath. For
            // example, DbName "KUNDE-LIFE" and backupPath "D:\Backup" give "D:\Backup\KUNDE.bak".
            // FORMAT and INIT below overwrite an existing backup file of that name.
            backupPath = Path.Combine(backupPath, entry.DbName.Replace("-LIFE", "")+ ".bak");
            using (var conn = new System.Data.SqlClient.SqlConnection(GetSqlConnectionString(entry.Server, "MASTER")))
            {
                try
                {
                    conn.Open();

                    // BACKUP cannot take the database name as a parameter, so the name is
                    // bracket-quoted with each "]" doubled, while the path goes in as @BackupPath.
                    // COPY_ONLY keeps this backup outside the regular backup sequence, and STATS =
                    // 10 reports progress in 10-percent steps.
                    var query = $@"
            BACKUP DATABASE [{entry.DbName.Replace("]", "]]")}]
            TO DISK = @BackupPath
            WITH COPY_ONLY, FORMAT, INIT, STATS = 10;
        ";

                    using (var cmd = new System.Data.SqlClient.SqlCommand(query, conn))
                    {
                        cmd.Parameters.AddWithValue("@BackupPath", backupPath);
                        // The start message is shown before ExecuteNonQuery, so the backup runs
                        // only after that call returns.
                        Msg.Show("Backup", "Backup gestartet", $"Das Copy-Only-Backup für die Datenbank '{entry.DbName}' wird erstellt.", MsgButtons.OK, MsgIcons.None);
                        // No CommandTimeout is set here, so the SqlCommand default applies to the
                        // whole backup.
                        cmd.ExecuteNonQuery();


                        Msg.Show("Backup", "Erfolg", $"Das Backup für die Datenbank '{entry.DbName}' wurde erfolgreich erstellt.<br/>Pfad: {backupPath}", MsgButtons.OK, MsgIcons.Success);
                    }
                }
                catch (System.Data.SqlClient.SqlException ex)
                {
                    Msg.Show("Backup-Fehler", $"Fehler beim Erstellen des Backups", ex.Message, MsgButtons.OK, MsgIcons.Error);
                    return false;
                }
                catch (Exception ex)
                {
                    Msg.Show("Backup-Fehler", "Ein unerwarteter Fehler ist aufgetreten", ex.Message, MsgButtons.OK, MsgIcons.Error);
                    return false;
                }
                finally
                {
                    conn.Close();
                }
            }

            return true;
        }

        /// <summary>
        /// Starts Priletra.life.exe from the debug or release path in App.Settings, passing the
        /// current access token, the database id and the user id on the command line. A failure to
        /// start shows a message instead of throwing.
        /// </summary>
        public void StartQlProcess(bool debug, int dbId)
        {
            try
            {
                var path = debug ? App.Settings.QL6DebugStartPath : App.Settings.QL6ReleaseStartPath;
                // For dbId 7 the arguments read "/QlIdToken:<token> /DbId:7 /UserId:<id>", each
                // value taken at the moment of the call.
                string args = $"/QlIdToken:{IdentityManager.GetAccessToken()} /DbId:{dbId} /UserId:{IdentityManager.User.Id}";
                // The log line records only the database id and the user id, not the token.
                Log.Info($"Datenbank: {dbId} wird gestartet von {IdentityManager.User.Id}");
                Process.Start(Path.Combine(path, "Priletra.life.exe"), args);
            }
            catch (Exception e)
            {
                Msg.Show(Strings.TopError, "Fehler beim Prozessstart", "Die " + (debug ? "Debug" : "Release") + "-Version von Priletra.life konnte nicht gestartet werden.", MsgButtons.OK, MsgIcons.Error, MsgResult.Abort, e);

            }
        }

        /// <summary>
        /// Holds the loaded contract in a field of a reference object; InitialSetup fills it inside
        /// the second context's using block and reads it afterwards.
        /// </summary>
        private sealed class VertragHolder
        {
            public Verträge Vertrag;
        }

    }
}

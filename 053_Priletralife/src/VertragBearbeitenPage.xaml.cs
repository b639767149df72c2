/*
 * Edits one version of a contract on a WPF page. The view model taken from the page resources
 * holds the contract and every list the page shows. Routed command handlers add, edit and delete
 * conditions, sites and responsibilities, and write them back through SavePage. Loading happens in
 * three stages: LoadDataAsyncBegin empties the lists, LoadDataAsync queries under dbLock and
 * passes each result to PartialdataLoaded with a slot number, and LoadDataAsyncPartial switches on
 * that same number to file the result into the view model. SaveData stamps change data on tracked
 * entries, logs edits in edit mode and loops until the user stops retrying. The space check and
 * the support tool run on their own threads and report back through the Dispatcher, while a flag
 * read under a lock keeps their commands disabled until then.
 */
using Priletra.life.Components.Passwordview;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using evrilix.Reporting;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Metadata;
using seltania.controlsWPF;
using Raldero.Components.Dialogs;
using Raldero.Components.Editors;
using Priletra.life;
using Priletra.life.Content.Druckbloecke;
using Priletra.life.Content.Sd;
using Priletra.life.Content.SdKontakt;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Extensions;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Domains.Formatters;
using Priletra.life.emawUi;
using Priletra.life.Enumerations;
using Priletra.life.Printing;
using Priletra.life.Resources;
using Priletra.life.Types;
using Priletra.life.Types.Enums;
using Priletra.Navigator;
using Raldero.Types.Enums;

namespace Priletra.life
{
    /// <summary>
    /// Logik für die Anzeige und Verwaltung der Vertragsdaten.
    /// </summary>
    public partial class VertragBearbeitenPage : BasePage
    {
        #region Felder
        /// <summary>
        /// Taken from the page resources in the parameterless constructor, not created here. Every
        /// command, load stage and save step reads and writes the contract through this object, so
        /// it has to be set before any handler or the second constructor touches it.
        /// </summary>
        private readonly VertragBearbeitenPageViewModel ViewModel;

        /// <summary>
        /// AfterPrintExecute removes each condition in this list from the contract's Priletra
        /// conditions and then empties the list.
        /// </summary>
        private readonly List<PriletraVerträgeBedingungen> TempRvBedingungen = [];

        /// <summary>
        /// True from the start of a space check until its Dispatcher callback runs. It is written
        /// and read under the lock on CheckSpaceCommand, which keeps CheckSpaceCommandCanExecute
        /// returning false while a check is running.
        /// </summary>
        private bool Checking;

        /// <summary>
        /// Plays the same role for the support tool as Checking does for the space check. It is set
        /// before the worker thread starts and cleared on the UI thread in the callback.
        /// </summary>
        private bool SupportToolworking;
        #endregion 

        #region Befehle
        /// <summary>
        /// These commands are static, so every instance of the page shares the same command
        /// objects. CheckSpaceCommand and SupportToolCommand also serve as lock objects, so a check
        /// running in one open instance holds the same monitor as every other instance.
        /// </summary>
        public static RoutedCommand OkCommand = new RoutedCommand();
        public static RoutedCommand CancelCommand = new RoutedCommand();
        public static RoutedCommand GeneratePassCommand = new RoutedCommand();
        public static RoutedCommand AddPriletraBedingungCommand = new RoutedCommand();
        public static RoutedCommand DeletePriletraBedingungCommand = new RoutedCommand();
        public static RoutedCommand CheckSpaceCommand = new RoutedCommand();
        public static RoutedCommand SupportToolCommand = new RoutedCommand();
        public static RoutedCommand AddBedingungCommand = new RoutedCommand();
        public static RoutedCommand DeleteBedingungCommand = new RoutedCommand();
        public static RoutedCommand AddStandortCommand = new RoutedCommand();
        public static RoutedCommand EditStandortCommand = new RoutedCommand();
        public static RoutedCommand DeleteStandortCommand = new RoutedCommand();
        public static RoutedCommand NavigateToEditKundeCommand = new RoutedCommand();
        public static RoutedCommand EditFieldsCommand = new RoutedCommand();
        public static RoutedCommand UnlockCommand = new RoutedCommand();
        #endregion

        #region Konstruktoren
        /// <summary>
        /// Standartkonstruktor für die Klasse
        /// </summary>
        public VertragBearbeitenPage()
        {
            // Has to run first, because MainTab, ZuständigkeitenControl and the resources used
            // below exist only after the XAML is loaded.
            this.InitializeComponent();
            // F12 cycles the visibility of the history area. See VertragBearbeitenPage_KeyDown.
            this.KeyDown += this.VertragBearbeitenPage_KeyDown;
            // The responsibilities control asks the page to add a responsibility, to save after a
            // change and to edit an entry. The page decides each case and applies the locked
            // state.
            this.ZuständigkeitenControl.AddRequired += this.ZuständigkeitenControl_AddRequired;
            this.ZuständigkeitenControl.DataChanged += this.ZuständigkeitenControl_DataChanged;
            this.ZuständigkeitenControl.EditVertragRequired += this.ZuständigkeitenControl_EditRequired;
            // FindResource throws if no resource with this key exists, and the cast fails if the
            // resource is of another type. Either way the page cannot be built without its view
            // model.
            ViewModel = (VertragBearbeitenPageViewModel)this.FindResource("ViewModel");
        }

        /// <summary>
        /// Konstruktor für die Klasse.
        /// </summary>
        public VertragBearbeitenPage(bool AddMode, int? VertragsNr, int Version)
            : this()
        {
            // A new contract opens ready for input. An existing one opens locked and only becomes
            // editable through UnlockCommand, either by correction or as an amendment contract.
            if (AddMode)
            {
                ViewModel.Mode = VertragPageModes.AddMode;
            }
            else
            {
                ViewModel.Mode = VertragPageModes.LockedMode;
            }

            // Any version below 1 is clamped to 1. For example, 0 or -3 becomes 1, while 2 stays
            // 2.
            if (Version == 0 || Version < 1)
            {
                Version = 1;
            }

            // Number and version together select the single row that LoadDataAsync reads. The
            // number can be null when a contract is being added.
            ViewModel.VertragsNr = VertragsNr;
            ViewModel.Version = Version;
        }
        #endregion 

        #region Methoden
        /// <summary>
        /// Nimmt Parameter entgegen, die durch die Navigation gesendet wurden
        /// </summary>
        /// <param name="Params">Navigationsparameter</param>
        public override void NavigatedTo(object[] Params)
        {
            // Reads only index 1, and only when it holds an int. A parameter array such as {
            // false, 17, 2 } sets VertragsNr to 17. A missing or non-int entry leaves the number
            // unchanged, and the version is never touched here.
            if (Params.Length > 1)
            {
                if (Params[1] is int) // VertragsNr
                {
                    ViewModel.VertragsNr = (int)Params[1];
                }
            }
        }

        /// <summary>
        /// Returns Read for any page name and either flag value. Neither argument is used.
        /// </summary>
        public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return PageRightZuständigkeitart.Read;
        }

        /// <summary>
        /// Gibt Zuständigkeitsart zurück
        /// </summary>
        /// <param name="ChangeRights">Rechte bei Änderungen überprüfen</param>
        /// <returns>Nur-Lesen-Recht</returns>
        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            // Returns Read whether or not ChangeRights is set.
            return PageRightZuständigkeitart.Read;
        }
        #endregion 

        #region Get

        /// <summary>
        /// Holt den Titel der Seite der sich im Seitenreiter auch anzeigt
        /// </summary>
        public static string GetTitle(params object[] Params)
        {
            // The title is fixed, and the parameters are ignored.
            return "Vertrag bearbeiten";
        }
        #endregion 

        #region Ereignishandler
        /// <summary>
        /// Commits the entity being edited in the selected tab. The DataContext is cast to
        /// CommonEntityBase, so an editor bound to another type fails with an InvalidCastException
        /// before anything is saved.
        /// </summary>
        private void OkCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var content = (CommonEntityBase)this.MainTab.SelectedItem.EditContent.DataContext;
            if (content is VerträgeStandorte)
            {
                var adressid = ((VerträgeStandorte)content).FirmenAdressenID; // Es brauch ein bisschen um eine Adresse zu laden und zum Speichern aufzubereiten
                var adresse = db.AdressenBase.Where(x => x.ID == adressid).FirstOrDefault();
            }
            // The steps below run only when saving succeeds. On failure the tab stays in its add
            // or edit mode, so the user can correct the input and press OK again.
            if (SavePage())
            {
                if (content is VerträgeZuständigkeiten)
                {
                    // A responsibility created through ZuständigkeitenControl_AddRequired is not
                    // yet in the view model list. It is added only here, after saving, so the list
                    // shows it once it has been written.
                    if (this.MainTab.SelectedItem.EditMode == EditModeEventArgs.Modes.AddMode)
                    {
                        ViewModel.Zuständigkeiten.Add((VerträgeZuständigkeiten)content);
                    }
                    // If only PersonID is set, the Person navigation is loaded explicitly. When
                    // PersonID is null, nothing is loaded and Person stays null.
                    if (((VerträgeZuständigkeiten)content).Person == null)
                    {
                        if (((VerträgeZuständigkeiten)content).PersonID.HasValue)
                        {
                            db.LoadProperty((VerträgeZuständigkeiten)content, "Person");
                        }
                    }
                }
                // Locking the tab ends the editing state, whether the entity was new or changed.
                this.MainTab.SelectedItem.EditMode = EditModeEventArgs.Modes.Lock;
            }
        }

        private void OkCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Both OK and Cancel dereference the selected tab, its EditContent and the DataContext
            // without further checks, so this guard has to hold all three.
            e.CanExecute = this.MainTab.SelectedItem != null &&
                this.MainTab.SelectedItem.EditContent != null &&
                this.MainTab.SelectedItem.EditContent.DataContext != null;
        }

        /// <summary>
        /// Undoes the edit in the selected tab according to its mode. In EditMode the entity's
        /// changes are rejected. In any other mode the entity is treated as newly added and is
        /// removed again.
        /// </summary>
        private void CancelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var content = this.MainTab.SelectedItem.EditContent.DataContext;
            // Change detection runs before the rollback, so edits made through data binding are
            // picked up before they are rejected.
            db.DetectChanges();
            if (this.MainTab.SelectedItem.EditMode == EditModeEventArgs.Modes.EditMode)
            {
                db.RejectChanges((CommonEntityBase)content);
            }
            else
            {
                db.Remove((CommonEntityBase)content);
            }

            // The tab is locked in both branches, so the editor closes whether the change was
            // rolled back or the entity was removed.
            this.MainTab.SelectedItem.EditMode = EditModeEventArgs.Modes.Lock;
        }

        private void CancelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.MainTab.SelectedItem != null &&
                this.MainTab.SelectedItem.EditContent != null &&
                this.MainTab.SelectedItem.EditContent.DataContext != null;
        }

        /// <summary>
        /// Only the parameter "Web" changes anything. An empty web password is filled without
        /// asking. An existing one is replaced only after the user confirms with Yes. Any other
        /// non-null parameter still shows the question but changes nothing.
        /// </summary>
        private async void GeneratePassCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var vertrag = this.ViewModel.Vertrag;
            bool overwrite = false;

            if (e.Parameter.ToString() == "Web")
            {
                overwrite = string.IsNullOrEmpty(vertrag.WebbPasswort);
            }

            // The parameter is non-null here because CanExecute requires it, so ToString cannot
            // fail on null.
            if (overwrite || Msg.Show(WindowTitle: "Passwort generieren", Caption: "Passwort ändern", DetailText: "Wollen Sie das Passwort wirklich ändern?", MsgButton: MsgButtons.YesNo, MsgIcon: MsgIcons.Warning, DefaultButton: MsgResult.Yes) == MsgResult.Yes)
            {
                if (e.Parameter.ToString() == "Web")
                {
                    // Because this is an async void handler, the await resumes on the UI thread
                    // and the password is assigned through the same view model binding as a typed
                    // value. It stays unsaved until the next save.
                    vertrag.WebbPasswort = await PasswordController.GenerateAsync();
                }
            }
        }

        private void GeneratePassCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The handler needs a parameter to compare with "Web", and it refuses to work on a
            // locked contract.
            e.CanExecute = e.Parameter != null && this.ViewModel != null && !this.ViewModel.IsLocked;
        }

        /// <summary>
        /// A static wrapper around the same generator, for use outside an instance of this page.
        /// </summary>
        public static async Task<string> GenerateRandomPass()
        {
            return await PasswordController.GenerateAsync();
        }

        /// <summary>
        /// Creates an empty Priletra condition that already carries the contract number and
        /// navigation, then puts it into the contract's collection. Nothing is saved here. The
        /// condition is written by the next save together with the other changes.
        /// </summary>
        private void AddPriletraBedingungCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
#pragma warning disable S3028
            Verträge vertrag = this.ViewModel.Vertrag;
#pragma warning restore S3028
#pragma warning disable S3028
            PriletraVerträgeBedingungen bedingung = new PriletraVerträgeBedingungen()
#pragma warning restore S3028
            {
                VertragsNr = vertrag.VertragsNr,
                Vertrag = vertrag
            };
            vertrag.PriletraBedingungen.Add(bedingung);
        }

        private void AddPriletraBedingungCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Allowed only while the Priletra conditions tab is selected and the contract is not
            // locked.
            e.CanExecute = this.MainTab.SelectedItem == this.PriletraBedingungenTab &&
                this.ViewModel != null && !this.ViewModel.IsLocked;
        }

        private void DeletePriletraBedingungCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // A parameter of any other type does nothing. A condition still in the Added state has
            // never been written, so it is simply dropped. A stored condition is kept as a row and
            // marked as deleted with date and user acronym.
            if (e.Parameter is PriletraVerträgeBedingungen bedingung)
            {
                if (db.GetState(bedingung) == EntityState.Added)
                {
                    db.PriletraVerträgeBedingungen.Remove(bedingung);
                }
                else
                {
                    // Soft-deleted conditions are filtered out on the next load because
                    // LoadDataAsync keeps only rows with Geloescht == false. SaveData also writes
                    // a "gelöscht" log entry for them in edit mode.
                    bedingung.TechDaten.Geloescht = true;
                    bedingung.TechDaten.GeloeschtDatum = DateTime.Now;
                    bedingung.TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
                }
                // Deleting a Priletra condition saves right away, while the general conditions
                // handler below leaves the change for the next save.
                SavePage();
            }
        }

        private void DeletePriletraBedingungCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Uses the same tab and lock conditions as adding a Priletra condition.
            e.CanExecute = this.MainTab.SelectedItem == this.PriletraBedingungenTab &&
               this.ViewModel != null && !this.ViewModel.IsLocked;
        }

        private void CheckSpaceCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Locks the static command object. CanExecute and the completion callback take the
            // same lock, so the Checking flag is never read half-updated.
            lock (CheckSpaceCommand)
            {
                var vertrag = this.ViewModel.Vertrag;

                // A check is started only if the contract has at least one database flagged
                // IstQL6. Otherwise a warning is shown and no thread is started.
                if (vertrag.PriletraDatenbanken.Where(db => db.IstQL6).Any())
                {
                    // The wait cursor and the flag are set before the thread starts and reset only
                    // in the Dispatcher callback, which keeps the command disabled for the whole
                    // check.
                    Mouse.OverrideCursor = Cursors.Wait;
                    Checking = true;

                    // A plain thread keeps GetLicenseSpace off the UI thread. Its tuple holds
                    // covered bytes in Item1 and used bytes in Item2, as the message text labels
                    // them.
                    var checkThread = new Thread(() =>
                    {
                        var VertragSpace = Licensing.GetLicenseSpace(vertrag);

                        // BeginInvoke queues the result display on the UI thread, where the cursor
                        // and the message box have to be handled.
                        Dispatcher.BeginInvoke(new Action<Tuple<long, long>>(VertragSpace =>
                        {
                            // Both byte counts are formatted for display by the converter. A null
                            // or blank result falls back to "0 Byte".
                            var total = seltania.controlsWPF.ValueConverter.ToByteSizeConverter.Instance.Convert(VertragSpace.Item1, null, null, null)?.ToString();
                            var used = seltania.controlsWPF.ValueConverter.ToByteSizeConverter.Instance.Convert(VertragSpace.Item2, null, null, null)?.ToString();

                            if (string.IsNullOrWhiteSpace(total)) total = "0 Byte";
                            if (string.IsNullOrWhiteSpace(used)) used = "0 Byte";

                            // The reset happens under the same lock that CanExecute uses, so the
                            // command is enabled again only after both values have been cleared.
                            lock (CheckSpaceCommand)
                            {
                                Checking = false;
                                Mouse.OverrideCursor = null;
                            }

                            // Caption and icon depend on whether used is at most covered. For
                            // example, covered 10 GB with used 12 GB gives the warning that the
                            // covered space is exceeded, while equal values count as sufficient.
                            // The detail text always shows the raw byte counts as well.
                            Msg.Show(WindowTitle: "Speicherplatzprüfung",
                                Caption: VertragSpace.Item2 <= VertragSpace.Item1 ? "Speicherplatz ist ausreichend" : "Durch Vertrag gedeckter Speicherplatz überschritten",
                                DetailText: $"Es wird {used} von gedeckten {total} genutzt. " +
                                $"<br/>Genauere Angabe:" +
                                $"<br/>gedeckt = {VertragSpace.Item1} Bytes " +
                                $"<br/>genutzt = {VertragSpace.Item2} Bytes",
                                MsgButton: MsgButtons.OK,
                                MsgIcon: VertragSpace.Item2 <= VertragSpace.Item1 ? MsgIcons.Info : MsgIcons.Warning,
                                DefaultButton: MsgResult.OK);
                        }), VertragSpace);
                    });
                    checkThread.Start();
                }
                else
                    Msg.Show(WindowTitle: "Speicherplatzprüfung",
                    Caption: "keine Priletra.life 14 Datenbank im Vertrag gefunden",
                    DetailText: "Es wurde keine Priletra.life 14 Datenbank gefunden die mit diesem Vertrag verbunden ist.",
                    MsgButton: MsgButtons.OK,
                    MsgIcon: MsgIcons.Warning,
                    DefaultButton: MsgResult.OK);
            }
        }

        private void CheckSpaceCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            lock (CheckSpaceCommand)
            {
                // Disabled until loading has finished and while a check is running.
                e.CanExecute = this.IsLoadedComplete && !this.Checking;
            }
        }

        /// <summary>
        /// Runs a maintenance job over every QL6 database of the contract on a background thread.
        /// Progress questions appear per item, and a single summary is shown at the end.
        /// </summary>
        private void SupportToolCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            lock (SupportToolCommand)
            {
                var vertrag = this.ViewModel.Vertrag;

                // Same precondition as the space check: at least one database flagged IstQL6,
                // otherwise a warning and no thread.
                if (vertrag.PriletraDatenbanken.Where(db => db.IstQL6).Any())
                {
                    Mouse.OverrideCursor = Cursors.Wait;
                    SupportToolworking = true;

                    var checkThread = new Thread(() =>
                    {
                        // Any exception that escapes the per-item handling ends the whole run. It
                        // is stored here and passed to the callback, which reports it as aborted.
                        Exception error = null;
                        try
                        {
                            // Takes name and connection string of each non-deleted QL6 database
                            // into an array before the loop starts, so the loop works on a fixed
                            // snapshot.
                            var dbitems = vertrag.PriletraDatenbanken.Where(db => db.IstQL6 && !db.TechDaten.Geloescht).Select(db => new Tuple<string, SecureString>(db.Bezeichnung, DatenbankenPage.GetConnectionString(db))).ToArray();
                            // Set when the user chooses Abort in any item prompt. Remaining
                            // databases are then skipped, and the current database's changes are
                            // not saved.
                            bool cancelall = false;
                            foreach (var dbitem in dbitems)
                            {
                                if (!cancelall)
                                {
                                    // Only the parameter "AustrittErgebnisse" does any work. With
                                    // any other parameter the loop passes each database without
                                    // action, and the callback still reports success.
                                    if (e.Parameter?.ToString() == "AustrittErgebnisse")
                                    {
                                        var bib = new OnlineDokumentenBibliothek(dbitem.Item1, dbitem.Item2, "[intern] emaw_(EMAW-Nachrichten)", Raldero.Types.Enums.InterneBibliotheksarten.Emaw);
                                        // A separate data context per database, named after it. It
                                        // is disposed in the finally block even when an item fails
                                        // or the run is aborted.
                                        var db = ConnectionManager.NewDataContext("AustrittErgebnisse_" + dbitem.Item1, dbitem.Item2);
                                        try
                                        {
                                            // Selects non-deleted enrollments of non-deleted
                                            // participants that have EMAW data. For each it finds
                                            // the exit event with the latest EreignisDatum through
                                            // the EMAW data's Austritt ID. Enrollments without
                                            // such an event are dropped before the array is built.
                                            var list = db.Teilnahmeverlauf
                                                .Where(tl => tl.TechDaten.Geloescht == false &&
                                                    tl.Teilnehmer.TechDaten.Geloescht == false &&
                                                    tl.EmawDaten.Any()) // dient zur Optimierung
                                                .Select(tl => new
                                                {
                                                    tl,
                                                    tl.ID,
                                                    tl.Massnahmeergebnisse,
                                                    Austritt = (from ed in db.TeilnehmerEmawDaten
                                                                join erg in db.Ereignisse on ed.Austritt.ID equals erg.EreignisID
                                                                where ed.RegistrierungID == tl.ID && ed.Austritt.ID.HasValue
                                                                orderby erg.EreignisDatum descending
                                                                select erg).FirstOrDefault(),
                                                })
                                                .Where(flö => flö.Austritt != null)
                                                .ToArray();
                                            foreach (var item in list)
                                            {
                                                // Each item has its own try/catch, so one failing
                                                // enrollment leads to a prompt rather than ending
                                                // the whole database.
                                                try
                                                {
                                                    Massnahmeergebnisse erg;
                                                    // If the enrollment has no result row yet, a new one
                                                    // is created and added to the context. Otherwise the
                                                    // first existing row is used.
                                                    if (!item.Massnahmeergebnisse.Any())
                                                    {
                                                        erg = new Massnahmeergebnisse()
                                                        {
                                                            TeilnahmeverlaufID = item.ID
                                                        };
                                                        db.Massnahmeergebnisse.Add(erg);
                                                    }
                                                    else
                                                    {
                                                        erg = item.Massnahmeergebnisse.First();
                                                    }

                                                    // Reads the message data of the exit event from the
                                                    // document library of this database.
                                                    var emawdata = new Priletra.life.emawUi.emawMessageData(item.Austritt, bib);
                                                    var austritt = emawdata.getEmawData();
                                                    if (austritt != null)
                                                    {
                                                        var emawVersion = item.Austritt.EmawVersion;
                                                        // Each prompt offers Abort, Retry and Ignore, with
                                                        // Ignore as the default. Ignore continues with the
                                                        // next item and Abort stops all databases. Retry
                                                        // reaches the end of the loop body too, so the loop
                                                        // also moves on to the next item.
                                                        var res = Msg.Show("Support Tool QL6","Falsche EMAW-Version" ,
                                                            $"Die Austrittsmeldung hat eine nicht unterstützte EMAW-Version DB:{dbitem.Item1} TVID:{item.ID}",
                                                            MsgButtons.AbortRetryIgnore,
                                                            MsgIcons.Question,
                                                            MsgResult.Ignore);

                                                        if (res == MsgResult.Ignore) continue;
                                                        if (res == MsgResult.Abort) { cancelall = true; break; }
                                                    }
                                                    else
                                                    {
                                                        var res = Msg.Show("Support Tool QL6", "XML nicht gefunden",
                                                            $"Die XML-Datei der Austrittsmeldung wurde nicht gefunden DB:{dbitem.Item1} TVID:{item.ID}",
                                                            MsgButtons.AbortRetryIgnore,
                                                            MsgIcons.Question,
                                                            MsgResult.Ignore);

                                                        if (res == MsgResult.Ignore) continue;
                                                        if (res == MsgResult.Abort) { cancelall = true; break; }
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    // Unexpected errors in an item get the same
                                                    // three-way prompt, with the exception attached for
                                                    // details.
                                                    var res = Msg.Show("Support Tool QL6", "Fehler bei der Verarbeitung",
                                                        $"Es ist ein unerwarteter Fehler beim Verarbeiten aufgetreten DB:{dbitem.Item1} TVID:{item.ID}",
                                                        MsgButtons.AbortRetryIgnore,
                                                        MsgIcons.Question,
                                                        MsgResult.Ignore,
                                                        ex);

                                                    if (res == MsgResult.Ignore) continue;
                                                    if (res == MsgResult.Abort) { cancelall = true; break; }
                                                }
                                            }
                                            // The save happens once per database, after all of its
                                            // items, and only when the user did not abort. Result
                                            // rows created for items that were ignored are saved
                                            // along with the rest.
                                            if (!cancelall) db.SaveChanges();
                                        }
                                        finally
                                        {
                                            if (db != null)
                                                db.Dispose();
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception exc)
                        {
                            error = exc;
                        }

                        // Runs on the UI thread. It clears the flag and the cursor before showing
                        // success, or shows the abort message with the stored exception.
                        this.Dispatcher.BeginInvoke(new Action<Exception>(ex =>
                        {
                            SupportToolworking = false;
                            Mouse.OverrideCursor = null;
                            if (ex == null)
                                Msg.Show("Support Tool QL6", "Tool durchgeführt",
                                $"Der gewählte Vorgang ist erfolgreich abgeschlossen worden",
                                MsgButtons.OK,
                                MsgIcons.Info,
                                MsgResult.OK);
                            else
                                Msg.Show("Support Tool QL6", "Tool abgebrochen",
                                $"Der gewählte Vorgang ist abgebrochen worden, genaueres in den details",
                                MsgButtons.OK,
                                MsgIcons.Info,
                                MsgResult.OK, ex);
                        }), error);
                    });
                    checkThread.Start();
                }
                else
                    Msg.Show(WindowTitle: "Support Tool QL6",
                    Caption: "keine Priletra.life 14 Datenbank im Vertrag gefunden",
                    DetailText: "Es wurde keine Priletra.life 14 Datenbank gefunden die mit diesem Vertrag verbunden ist.",
                    MsgButton: MsgButtons.OK,
                    MsgIcon: MsgIcons.Warning,
                    DefaultButton: MsgResult.OK);
            }
        }

        private void SupportToolCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            lock (SupportToolCommand)
            {
                // Disabled until loading has finished and while the tool is running.
                e.CanExecute = this.IsLoadedComplete && !this.SupportToolworking;
            }
        }

        /// <summary>
        /// Creates an empty general condition that carries the contract number and navigation. It
        /// is written by the next save.
        /// </summary>
        private void AddBedingungCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
#pragma warning disable S3028
            Verträge vertrag = this.ViewModel.Vertrag;
#pragma warning restore S3028
#pragma warning disable S3028
            VerträgeBedingungen bedingung = new VerträgeBedingungen()
#pragma warning restore S3028
            {
                VertragsNr = vertrag.VertragsNr,
                Vertrag = vertrag
            };
            vertrag.Bedingungen.Add(bedingung);
        }

        private void AddBedingungCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Allowed only on the general conditions tab of an unlocked contract.
            e.CanExecute = this.MainTab.SelectedItem == this.BedingungenTab && this.ViewModel != null && !this.ViewModel.IsLocked;
        }

        /// <summary>
        /// Same rule as for Priletra conditions: unsaved rows are dropped, stored rows are
        /// soft-deleted. Nothing is saved here.
        /// </summary>
        private void DeleteBedingungCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // A parameter of any other type does nothing.
            if (e.Parameter is VerträgeBedingungen bedingung)
            {
                if (db.GetState(bedingung) == EntityState.Added)
                {
                    db.VerträgeBedingungen.Remove(bedingung);
                }
                else
                {
                    bedingung.TechDaten.Geloescht = true;
                    bedingung.TechDaten.GeloeschtDatum = DateTime.Now;
                    bedingung.TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
                }
            }
        }

        private void DeleteBedingungCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Uses the same tab and lock conditions as adding a general condition.
            e.CanExecute = this.MainTab.SelectedItem == this.BedingungenTab &&
                this.ViewModel != null && !this.ViewModel.IsLocked;
        }

        private void AddStandortCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Allowed only on the sites tab of an unlocked contract.
            e.CanExecute = this.MainTab.SelectedItem == this.StandorteTab &&
                this.ViewModel != null && !this.ViewModel.IsLocked;
        }

        /// <summary>
        /// The sites chosen in the address book join the contract.
        /// </summary>
        private void AddStandortCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The dialog allows multiple selection. Cancelling or choosing nothing returns null or
            // an empty list, and then nothing is added. IDs are widened to long here and narrowed
            // back to int in AddStandorte.
            var adressen = Dialog.ShowSelectDialog<IEnumerable<AdresseDataModel>>(typeof(KontaktePage), "Standorte auswählen", KontaktePage.ModalModus.Standort, true);
            if (adressen != null && adressen.Any())
                AddStandorte(adressen.Select(x => (long)x.ID).ToArray());
        }

        private void EditStandortCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // A direct cast, so a parameter that is not a site throws. The site becomes the
            // editor's DataContext, and OK or Cancel later commits it or rolls it back.
            var standort = (VerträgeStandorte)e.Parameter;
            this.StandorteTab.EditMode = EditModeEventArgs.Modes.EditMode;
            this.StandorteTab.EditContent.DataContext = standort;
        }

        private void EditStandortCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.MainTab.SelectedItem == this.StandorteTab && this.ViewModel != null && !this.ViewModel.IsLocked;
        }

        private void DeleteStandortCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Deleting a site is saved at once. If the save fails, the removal is rejected so the
            // site stays in the contract, and the exception ends the command.
            if (e.Parameter is VerträgeStandorte standort)
            {
                db.VerträgeStandorte.Remove(standort);
                if (!SavePage())
                {
                    db.RejectChanges(standort);
                    throw new Exception("Löschen nicht möglich");
                }
            }
        }

        private void DeleteStandortCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.MainTab.SelectedItem == this.StandorteTab && this.ViewModel != null && !this.ViewModel.IsLocked;
        }

        private void NavigateToEditKundeCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var entry = (Kontakte)e.Parameter;
            // Passes two navigation parameters: whether a Betriebe row with the customer's ID
            // exists, and that ID. The parameter is cast to Kontakte and then to FirmenBase, so it
            // has to be both.
            MainModule.NavigateTo(typeof(SdKontaktPage), new object[] { db.Betriebe.Any(betrieb => betrieb.ID == ((FirmenBase)entry).ID), ((FirmenBase)entry).ID }, "Kunde bearbeiten");
        }

        private void NavigateToEditKundeCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Needs the contract data tab, a loaded contract and a customer on that contract.
            e.CanExecute = this.MainTab.SelectedItem == this.VertragsdatenTab && this.ViewModel != null && this.ViewModel.Vertrag != null && this.ViewModel.Vertrag.Kunde != null;
        }

        private void EditFieldsCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Opens the feature settings for the group assignment page. The command is always
            // enabled.
            MainWindow.PageManager.OpenPage(typeof(MerkmaleConfigPage), new object[] { typeof(Content.Gruppenzuordnung.TnGruppenzuordnungPage) }, "Einstellungen für die Merkmale");
        }

        private void EditFieldsCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void UnlockCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Button1 creates an amendment contract as a new version. Button2 makes this version
            // editable and logs the unlock. Button3 is the default and does nothing, as does
            // closing the dialog.
            var res = Msg.Show("Vertrag entsperren", "Wie soll der Vertrag entsperrt werden?", "Bei einem Änderungsvertrag wird eine neue Version des Vertrags angelegt und muss somit dem Kunden vorgelegt werden. Bei einer Korrektur wird der Vertrag bearbeitbar gemacht. Wie wollen Sie fortfahren?", new MsgCustomButtons() { Button1Content = "Änderungsvertrag", Button2Content = "Korrektur", Button3Content = "Abbrechen", MsgButtons = MsgButtons.Custom }, MsgIcons.Question, MsgResult.Button3);
            switch (res)
            {
                case MsgResult.Button1: VersionChange(); break;
                case MsgResult.Button2: ViewModel.Mode = VertragPageModes.EditMode; ViewModel.AddLogEntry("Vertrag wurde zur Korrektur freigeschaltet"); break;
                default: break;
            }
        }

        private void UnlockCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Offered only while the contract is locked, which also means the view model must
            // exist.
            e.CanExecute = this.ViewModel != null && this.ViewModel.IsLocked;
        }

        private void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The as-cast gives null for other parameter types, and CanExecute checks only for
            // non-null.
            var vm = e.Parameter as VertragViewModel;
            // The array order matches the constructor (AddMode, VertragsNr, Version), and
            // NavigatedTo reads index 1 as the contract number, so the page opens this contract
            // locked.
            MainWindow.PageManager.OpenPage(typeof(VertragBearbeitenPage), new object[] { false, vm.VertragsNr, vm.VertragVersion }, "Vertrag " + vm.VertragsNrV + " bearbeiten");
        }

        private void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = e.Parameter != null;
        }

        /// <summary>
        /// Builds the next version of the current contract: the same number, version plus one,
        /// copies of its conditions, responsibilities and sites, and its activation numbers and
        /// databases moved over. It then saves and switches the page to the new version.
        /// </summary>
        private void VersionChange()
        {
            Verträge vertrag = new Verträge();
            // Frame contracts are refused before anything is copied. The new object built above is
            // simply discarded.
            if (this.ViewModel.Vertrag.IstRahmenvertrag)
            {
                Msg.Show("Änderungsvertrag", "Änderungsvertrag nicht möglich", "Ein Änderungsvertrag ist für einen Rahmenvertrag nicht vorgesehen. Der Vorgang wird abgebrochen.");
                return;
            }
            vertrag.Auftragsdatum = DateTime.Now;
            vertrag.IstRahmenvertrag = this.ViewModel.Vertrag.IstRahmenvertrag;
            vertrag.BedingungenText = this.ViewModel.Vertrag.BedingungenText;
            vertrag.Bemerkungen = this.ViewModel.Vertrag.Bemerkungen;
            vertrag.GeplanterZeitraum = this.ViewModel.Vertrag.GeplanterZeitraum;
            vertrag.KundeID = this.ViewModel.Vertrag.KundeID;
            vertrag.LaufzeitMonate = this.ViewModel.Vertrag.LaufzeitMonate;
            vertrag.ProduktID = this.ViewModel.Vertrag.ProduktID;
            vertrag.Rechnungsform = this.ViewModel.Vertrag.Rechnungsform;
            vertrag.Tarifbezeichnung = this.ViewModel.Vertrag.Tarifbezeichnung;
            vertrag.VertragsartID = this.ViewModel.Vertrag.VertragsartID;
            // For example, version 3 of contract 17 becomes version 3 + 1 = 4 with contract number
            // 17.
            vertrag.Version = this.ViewModel.Vertrag.Version + 1;
            vertrag.VertragsNr = this.ViewModel.Vertrag.VertragsNr;
            vertrag.Vertragszeitraum = this.ViewModel.Vertrag.Vertragszeitraum;
            vertrag.WebBenutzername = this.ViewModel.Vertrag.WebBenutzername;
            vertrag.WebbPasswort = this.ViewModel.Vertrag.WebbPasswort;
            vertrag.ZahlPeriode = this.ViewModel.Vertrag.ZahlPeriode;
            vertrag.Versionshistory = "Änderungsvertrag erstellt";

            // Copies only description and validity of each general condition. Its contract keys
            // come through the relation to the new contract.
            foreach (var item in this.ViewModel.Vertrag.Bedingungen)
            {
#pragma warning disable S3028
                VerträgeBedingungen bedingung = new VerträgeBedingungen()
#pragma warning restore S3028
                {
                    Beschreibung = item.Beschreibung,
                    Gültigkeitszeitraum = item.Gültigkeitszeitraum
                };
                vertrag.Bedingungen.Add(bedingung);
            }

            // Priletra conditions are copied field by field, including licence count, prices,
            // storage and database and client references.
            foreach (var item in this.ViewModel.Vertrag.PriletraBedingungen)
            {
#pragma warning disable S3028
                PriletraVerträgeBedingungen bedingung = new PriletraVerträgeBedingungen()
#pragma warning restore S3028
                {
                    AnzahlLizenzen = item.AnzahlLizenzen,
                    Beschreibung = item.Beschreibung,
                    DatenbankID = item.DatenbankID,
                    Gültigkeitszeitraum = item.Gültigkeitszeitraum,
                    IstAktivBedingung = item.IstAktivBedingung,
                    IstBenutzerBedingung = item.IstBenutzerBedingung,
                    IstMitarbeiterBedingung = item.IstMitarbeiterBedingung,
                    IstStoBedingung = item.IstStoBedingung,
                    IstTextBedingung = item.IstTextBedingung,
                    IstTnBedingung = item.IstTnBedingung,
                    MandantID = item.MandantID,
                    Modul = item.Modul,
                    Preis = item.Preis,
                    PreisProAnzahl = item.PreisProAnzahl,
                    PreisProSpeicherplatz = item.PreisProSpeicherplatz,
                    Speicherplatz = item.Speicherplatz
                };
                vertrag.PriletraBedingungen.Add(bedingung);
            }

            // Responsibilities are copied with person, status and period. Their link to the
            // contract version comes from the new contract's collection.
            foreach (var item in this.ViewModel.Vertrag.Zuständigkeiten)
            {
                VerträgeZuständigkeiten vertrzust = new VerträgeZuständigkeiten()
                {
                    ZustaendigkeitID = item.ZustaendigkeitID,
                    Status = item.Status,
                    Zeitraum = item.Zeitraum,
                    Vertragsbestandteil = item.Vertragsbestandteil,
                    Bezeichnung = item.Bezeichnung,
                    PersonID = item.PersonID,
                };
                vertrag.Zuständigkeiten.Add(vertrzust);
            }

            // Aktivierungsnummern
            foreach (var item in this.ViewModel.Vertrag.PriletraAktivierungsnummern.ToList())
            {
                // Activation numbers are not copied. The existing rows are moved to the new
                // version by setting VertragVersion. ToList takes a snapshot before the rows are
                // changed.
                item.VertragVersion = vertrag.Version;
            }

            // Datenbanken
            foreach (var item in this.ViewModel.Vertrag.PriletraDatenbanken.ToList())
            {
                // Databases are moved to the new version the same way, so the old version no
                // longer owns them once this is saved.
                item.VertragVersion = vertrag.Version;
            }

            // Standorte
            foreach (var item in this.ViewModel.Vertrag.Standorte.ToList())
            {
#pragma warning disable S3028
                // Sites are copied with their address only. Their validity period is not carried
                // over.
                VerträgeStandorte standort = new VerträgeStandorte()
#pragma warning restore S3028

                {
                    FirmenAdressenID = item.FirmenAdressenID
                };
                vertrag.Standorte.Add(standort);
            }

            // The new contract and all the copies go through one SavePage call.
            db.Verträge.Add(vertrag);

            if (SavePage())
            {
                // Only after a successful save does the view model switch to the new version and
                // reload. On failure the page keeps showing the old version.
                ViewModel.Version = vertrag.Version;
                RefreshData();
            }
        }

        /// <summary>
        /// Fügt dem Vertrag Standorte zu den übergebenen Adress-IDs hinzu und speichert
        /// </summary>
        private void AddStandorte(long[] IDs)
        {
            // Each ID becomes one site, narrowed to int. For example, 42L becomes 42. When the
            // contract period has a start date, each site's validity starts on that date.
            foreach (long id in IDs)
            {
                VerträgeStandorte standort = new VerträgeStandorte()
                {
                    FirmenAdressenID = (int)id
                };
                if (ViewModel.Vertrag.Vertragszeitraum.Von.HasValue)
                {
                    standort.Gültigkeitszeitraum = new ZeitraumType() { Von = ViewModel.Vertrag.Vertragszeitraum.Von };
                }
                ViewModel.Vertrag.Standorte.Add(standort);
            }
            // One save after all the sites have been added, not one save per site.
            SavePage();
        }

        /// <summary>
        /// Aktiviert das ActionMenü für entsprechende Buttons
        /// </summary>
        protected override void ActivateActionMenu()
        {
            this.AddMenuItem(this.CloseAndSaveActionMenu, "Schließen", BasePageCore.Icons.ArrowBack);
            // The Priletra-specific actions are shown only when the license module is present. The
            // commands are still bound in XAML.
            if (Licensing.IsLicensed(Licensing.Modules.seltania))
            {
                this.AddMenuItem(AddPriletraBedingungCommand, "Priletra.life-spezifische Vertragsbedingung hinzufügen", BasePageCore.Icons.Add, true);
                this.AddMenuItem(CheckSpaceCommand, "Speicherplatz überprüfen", BasePageCore.Icons.Data, true);
            }
            this.AddMenuItem(AddBedingungCommand, "Vertragsbedingung hinzufügen", BasePageCore.Icons.Add, true);
            this.AddMenuItem(UnlockCommand, "Vertrag ändern", BasePageCore.Icons.Edit);
            this.AddMenuItem(EditFieldsCommand, "Einstellungen für die Merkmale", BasePageCore.Icons.Edit, true);
        }

        /// <summary>
        /// Hier kann vor dem verlagern in ein anderes Thread Invoke vorbereitung geschaffen werden
        /// In diese Methode kann nicht auf andere Threads zugegriffen werden
        /// </summary>
        protected override bool LoadDataAsyncBegin(object Argument)
        {
            // Runs before LoadDataAsync. Every list is emptied here so that a repeated load does
            // not add the same entries a second time.
            ViewModel.SetBusy("Vertragsdaten werden abgerufen...");
            ViewModel.Tarifbezeichnungen.Clear();
            ViewModel.Zahlungsbedingungen.Clear();
            ViewModel.Zuständigkeiten.Clear();
            ViewModel.Datenbanken.Clear();
            ViewModel.Bedingungen.Clear();
            ViewModel.PriletraBedingungen.Clear();
            ViewModel.Standorte.Clear();
            return true;
        }

        /// <summary>
        /// Hier die Daten asynchron laden
        /// </summary>
        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            this.RenewContext(worker);

            lock (this.dbLock)
            {
                // Each cancellation check returns null at once and skips the remaining queries and
                // slots.
                if (worker.CancellationPending) return null;
                // Loads the responsibility types of the current client that are flagged for
                // contracts into slot 3. ZuständigkeitenControl_AddRequired later picks its
                // default type from this list.
                var zustList = db.Zustaendigkeiten.Where(x => x.TechDaten.Geloescht == false && x.MandantID == Identity.IdentityManager.ClientId && x.IstVertragZust).ToArray();
                this.PartialdataLoaded(zustList, 3);
            }

            lock (this.dbLock)
            {
                if (worker.CancellationPending) return null;
                // The monitor is re-entrant, so taking dbLock again on the same thread does not
                // block.
                lock (this.dbLock)
                {
                    // The payment terms for the dropdown go to slot 2.
                    var zvbList = db.RechnungenZahlungsbedingungen.Where(x => x.TechDaten.Geloescht == false).ToArray();

                    // liefert die dropdown-Einträge für Zahlungsbedingungen
                    this.PartialdataLoaded(zvbList, 2);
                }

                if (worker.CancellationPending) return null;

                // One query loads the selected version together with its related data. Deleted
                // conditions, databases, persons and responsibilities are filtered out in the
                // projection.
                var daten = (from rv in db.Verträge.OfType<Verträge>()
                             where rv.VertragsNr == ViewModel.VertragsNr &&
                             rv.Version == ViewModel.Version
                             select new
                             {
                                 // RvVersion is the highest non-deleted version of the frame
                                 // contract this contract belongs to, or 0 when it has no frame
                                 // contract.
                                 Bedingungen = rv.Bedingungen.Where(y => y.TechDaten.Geloescht == false),
                                 PriletraBedingungen = rv.PriletraBedingungen.Where(y => y.TechDaten.Geloescht == false),
                                 Standorte = rv.Standorte,
                                 Merkmale = rv.Merkmale,
                                 Kunde = rv.Kunde,
                                 Vertrag = rv,
                                 RvVersion = rv.RahmenvertragsNr.HasValue ? db.Verträge.Where(v => v.VertragsNr == rv.RahmenvertragsNr.Value && v.TechDaten.Geloescht == false).Max(v => v.Version) : 0,
                                 Datenbanken = rv.PriletraDatenbanken.Where(y => y.TechDaten.Geloescht == false),
                                 Personen = rv.Personen.Where(y => y.TechDaten.Geloescht == false),
                                 Zuständigkeiten = rv.Zuständigkeiten.Where(y => y.TechDaten.Geloescht == false)
                             }).FirstOrDefault();
                if (worker.CancellationPending) return null;
                // The contract goes to slot 0 before the other contract data.
                this.PartialdataLoaded(daten.Vertrag, 0);
                // A frame contract lists its sub-contracts in slot 6. Kundennummer is the value of
                // the customer's first non-deleted debtor reference.
                if (daten.Vertrag.IstRahmenvertrag) // Bei einem Rahmenvertrag die zugehörigen Unterverträge laden
                {
                    if (worker.CancellationPending) return null;
                    var versions = (from rv in db.Verträge.OfType<Verträge>()
                                    where rv.RahmenvertragsNr.HasValue == true && rv.RahmenvertragsNr.Value == ViewModel.VertragsNr
                                    select new
                                    {
                                        Vertragsnummer = rv.VertragsNr,
                                        Version = rv.Version,
                                        Merkmale = rv.Merkmale,
                                        Bezeichnung = rv.Kunde.Anzeigename,
                                        ProduktNr = rv.Produkt.ProduktNr,
                                        Kundennummer = rv.Kunde.Referenznummern.FirstOrDefault(r => r.Art.EnumID == (int)Raldero.Types.Enums.RefNrArten.DebitorNr && r.TechDaten.Geloescht == false).Wert,
                                    });
                    // ToArray runs the query. The mapping to VertragViewModel is a lazy Select
                    // over that array, and the view model receives it as it is.
                    var versionList = versions.ToArray().Select(y => new VertragViewModel()
                    {
                        VertragsNr = y.Vertragsnummer,
                        VertragVersion = y.Version,
                        KundeAnzeigename = y.Bezeichnung,
                        Kundennummer = y.Kundennummer,
                        ProduktNr = y.ProduktNr
                    });
                    this.PartialdataLoaded(versionList, 6);
                }
                else if (daten.Vertrag.RahmenvertragsNr != null) // Wenn wir einen Änderungsvertrag haben, dann den letzen Stand des Rahmenvertrags nehmen
                {
                    // A contract that belongs to a frame contract receives that frame contract's
                    // latest version in slot 7, and its non-deleted conditions of that version in
                    // slots 8 and 9.
                    this.PartialdataLoaded(daten.RvVersion, 7);
                    var rvQlBedingungen = db.PriletraVerträgeBedingungen.Where(x => x.TechDaten.Geloescht == false && x.VertragsNr == daten.Vertrag.RahmenvertragsNr.Value && x.VertragVersion == daten.RvVersion).ToArray();
                    var rvBedingungen = db.VerträgeBedingungen.Where(x => x.TechDaten.Geloescht == false && x.VertragsNr == daten.Vertrag.RahmenvertragsNr.Value && x.VertragVersion == daten.RvVersion).ToArray();

                    this.PartialdataLoaded(rvQlBedingungen, 8);
                    this.PartialdataLoaded(rvBedingungen, 9);
                }

                if (worker.CancellationPending) return null;
                // The responsibilities go to slot 4, where each one is added to the view model
                // list one by one.
                this.PartialdataLoaded(daten.Vertrag.Zuständigkeiten, 4);

                if (worker.CancellationPending) return null;
                {
                    lock (this.dbLock)
                    {
                        // The distinct tariff names across all non-deleted contracts fill the
                        // tariff dropdown in slot 1.
                        var TarifBezeichnungen = db.Verträge.OfType<Verträge>().Where(x => x.TechDaten.Geloescht == false).Select(x => x.Tarifbezeichnung).Distinct().ToArray();
                        this.PartialdataLoaded(TarifBezeichnungen, 1);
                    }
                }
                if (worker.CancellationPending) return null;

                var AdressenIDs = daten.Standorte.Select(x => x.FirmenAdressenID).ToList();
                var Adressen = db.AdressenBase.Where(x => AdressenIDs.Contains(x.ID)).ToArray();

                if (worker.CancellationPending) return null;
                var KundeID = daten.Vertrag.KundeID;
                var AnsprechpartnerList = db.KontakteAnsprechpartner.Where(x => x.KontakteId == KundeID && x.TechDaten.Geloescht == false).ToArray();

                // Each database is passed separately to slot 5 and added one at a time.
                foreach (var item in daten.Datenbanken)
                {
                    this.PartialdataLoaded(item, 5);
                }

                // The return value is null because every result has already reached the view model
                // through the slots.
                return null;
            }
        }

        /// <summary>
        /// Wird bei Daten-Laden asynchron ausgeführt
        /// </summary>
        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
            // PercentageLoaded carries the slot number chosen in LoadDataAsync, not a percentage.
            // For example, 7 holds the frame contract version, which is converted with
            // Convert.ToInt32.
            switch (PercentageLoaded)
            {
                case 0: //Vertrag
                    {
                        // Replaces the contract reference that the bindings and commands read.
                        ViewModel.Vertrag = (Priletra.life.data.EntityClasses.Verträge)PartialLoadedData;
                        break;
                    }
                case 1: //Tarifbezeichnungen
                    {
                        // Appends the tariff names to the list cleared in LoadDataAsyncBegin.
                        ViewModel.Tarifbezeichnungen.AddRange((IEnumerable<string>)PartialLoadedData);
                        break;
                    }
                case 2: //ZahlungsbedingungenListe
                    {
                        foreach (var item in (IEnumerable<RechnungenZahlungsbedingungen>)PartialLoadedData)
                        {
                            ViewModel.Zahlungsbedingungen.Add(item);
                        }
                        break;
                    }
                case 3: //Zuständigkeiten (Liste)
                    {
                        // Replaces the list reference instead of adding to it, unlike slots 2 and
                        // 4.
                        ViewModel.ListeZuständigkeiten = (IEnumerable<Zustaendigkeiten>)PartialLoadedData;
                        break;
                    }
                case 4: //Zuständigkeiten (zum Vertrag)
                    {
                        foreach (var item in (IEnumerable<VerträgeZuständigkeiten>)PartialLoadedData)
                        {
                            ViewModel.Zuständigkeiten.Add(item);
                        }
                        break;
                    }
                case 5: //Datenbanken
                    {
                        ViewModel.Datenbanken.Add((PriletraVerträgeDatenbanken)PartialLoadedData);
                        break;
                    }
                case 6:// unterverträge
                    {
                        // Slots 6, 8 and 9 replace the reference with the sequence built in
                        // LoadDataAsync.
                        ViewModel.Unterverträge = (IEnumerable<VertragViewModel>)PartialLoadedData;
                        break;
                    }
                case 7: //RvVersion
                    {
                        ViewModel.RahmenvertragVersion = System.Convert.ToInt32(PartialLoadedData);
                        break;
                    }
                case 8: //RV QL-Bedingungen
                    {
                        ViewModel.RvQlBedingungen = (IEnumerable<PriletraVerträgeBedingungen>)PartialLoadedData;
                        break;
                    }
                case 9: // Rv Bedingungen
                    {
                        ViewModel.RvBedingungen = (IEnumerable<VerträgeBedingungen>)PartialLoadedData;
                        break;
                    }
                default: break;
            }
        }


        /// <summary>
        /// Wird aufgerufen wenn das Laden abgeschlossen ist
        /// </summary>
        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            {
                // Retry and Ignore clear busy and return true. Abort takes the default branch and
                // returns true as well.
                if (Exception != null)
                {
                    // Retry and Ignore only clear busy; Retry does not start a new load. Returning
                    // false for Cancel is never reached with these Abort/Retry/Ignore buttons.
                    var result = Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Retry, Exception);
                    switch (result)
                    {
                        case MsgResult.Retry:
                        case MsgResult.Ignore:
                            {
                                ViewModel.ClearBusy();
                                break;
                            }
                        case MsgResult.Cancel:
                            {
                                return false;
                            }
                        default:
                            break;
                    }
                }
                else if (!Canceled)
                {
                    // A load that finished without error and without cancellation clears the busy
                    // state.
                    ViewModel.ClearBusy();
                }
            }
            return true;
        }


        /// <summary>
        /// Speichert Daten asynchron
        /// </summary>
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            // Each pass runs the whole save. In the error dialog, Yes starts another pass, No
            // returns true, and Cancel returns false. Cancel is also the default.
            while (true)
            {
                ViewModel.SetBusy(Strings.BusySaveData);
                try
                {
                    // When Cancel is set, no data is written. Busy is cleared and true is
                    // returned.
                    if (!Cancel)
                    {
                        var vertrag = ViewModel.Vertrag;
                        // add starts true for a new contract. It can also become true in edit mode
                        // when a filled filter field that is shown in lists is saved. In both
                        // cases the contract list page is told to reload afterwards.
                        var add = ViewModel.Mode == VertragPageModes.AddMode;

                        if (ViewModel.Mode == VertragPageModes.AddMode)
                        {
                            // The checks look only at the Modul strings of the Priletra
                            // conditions. For example, "fact" without "emaw" gives the caption
                            // that the EMAW module is missing. These are warnings only, and the
                            // save continues.
                            var Bedingungen = ViewModel.Vertrag.PriletraBedingungen.Where(x => x.Modul == "fact").Any();
                            var Emaw = ViewModel.Vertrag.PriletraBedingungen.Where(x => x.Modul == "emaw").Any();
                            var useBase = ViewModel.Vertrag.PriletraBedingungen.Where(x => x.Modul == "base").Any();

                            if (Bedingungen != Emaw)
                            {
                                string Title;
                                if (Bedingungen) Title = "EMAW-Modul fehlt zum fact-Modul";
                                else Title = "fact-Modul fehlt zum emaw-Modul";
                                Msg.Show(WindowTitle: "Vertrag speichern",
                                        Caption: Title,
                                        DetailText: "Die Module emaw und fact hängen i.d.R. voneinander ab. Prüfen Sie, ob die Bedingungen korrekt eingetragen wurden.",
                                        MsgButton: MsgButtons.OK,
                                        MsgIcon: MsgIcons.Warning,
                                        DefaultButton: MsgResult.OK);
                            }

                            // A missing "base" module also only warns.
                            if (!useBase)
                            {
                                Msg.Show(WindowTitle: "Vertrag speichern",
                                       Caption: "Modul \"base\" fehlt",
                                       DetailText: "Dieses Module sollte i.d.R. bei jedem Vertrag Bestandteil sein. Prüfen Sie, ob die Bedingungen korrekt eingetragen wurden.",
                                       MsgButton: MsgButtons.OK,
                                       MsgIcon: MsgIcons.Warning,
                                       DefaultButton: MsgResult.OK);
                            }
                        }

                        // Change detection first, so edits made through bindings show up as
                        // Modified. The entries are then copied to an array, because the filter
                        // field branch detaches or removes entities during the loop.
                        db.DetectChanges();
                        var entities = db.GetEntityEntries(x => x.State == EntityState.Modified ||
                           x.State == EntityState.Added ||
                           x.State == EntityState.Deleted).ToArray();
                        // Each changed contract, condition and responsibility gets the current
                        // date and user acronym as its last change. Sites and filter values are
                        // not stamped.
                        for (int i = 0; i < entities.Length; i++)
                        {
                            var entry = entities[i];
                            if (entry.Entity is Verträge)
                            {
                                var tech = ((Verträge)entry.Entity).TechDaten;
                                tech.GeaendertDatum = DateTime.Now;
                                tech.GeaendertUser = MainModule.ActUser.Acronym;

                                if (ViewModel.Mode == VertragPageModes.EditMode)
                                {
                                    lock (dbLock)
                                    {
                                        var o = db.Entry(vertrag).OriginalValues;
                                        var c = db.Entry(vertrag).CurrentValues;
                                        foreach (var item in db.Entry(vertrag).Properties.Where(x => x.IsModified))
                                        {
                                            var changed = item.OriginalValue;
                                            if (item.Metadata.Name != "Versionshistory" && item.Metadata.Name != "TechDaten" && !object.Equals(changed, item.CurrentValue))
                                            {
                                                throw new NotSupportedException("Tracking ist ganz anders bei EFCore");
                                            }
                                        }
                                    }
                                }
                            }
                            else if (entry.Entity is PriletraVerträgeBedingungen)
                            {
                                var tech = ((PriletraVerträgeBedingungen)entry.Entity).TechDaten;
                                tech.GeaendertDatum = DateTime.Now;
                                tech.GeaendertUser = MainModule.ActUser.Acronym;

                                // Log entries are written only in edit mode, so new contracts get
                                // no change log. A new condition is logged with its module, or
                                // "Leeres Modul" when the module is empty.
                                if (ViewModel.Mode == VertragPageModes.EditMode)
                                {
                                    int ID = ((PriletraVerträgeBedingungen)entry.Entity).ID;
                                    string Title = ((PriletraVerträgeBedingungen)entry.Entity).Modul;
                                    if (entry.State == EntityState.Added)
                                    {
                                        ViewModel.AddLogEntry("PriletraVerträgeBedingungen - " + (string.IsNullOrEmpty(Title) ? "Leeres Modul" : "Modul: " + Title) + " hinzugefügt");
                                    }
                                    else if (entry.State == EntityState.Modified)
                                    {
                                        lock (dbLock)
                                        {
                                            var o = db.ObjectStateManager.GetObjectStateEntry(entry.Entity).OriginalValues;
                                            var c = db.ObjectStateManager.GetObjectStateEntry(entry.Entity).CurrentValues;
                                            foreach (var item in db.ObjectStateManager.GetObjectStateEntry(entry.Entity).GetModifiedProperties())
                                            {
                                                var changed = o[item.Metadata.Name];
                                                if (item.Metadata.Name != "TechDaten" && !object.Equals(o[item.Metadata.Name], c[item.Metadata.Name]))
                                                {
                                                    object oldvalue = o[item.Metadata.Name];
                                                    object newvalue = c[item.Metadata.Name];
                                                    switch (item.Metadata.Name)
                                                    {
                                                        case "Gültigkeitszeitraum":
                                                            throw new NotSupportedException("Tracking ist ganz anders bei EFCore");
                                                        default:
                                                            // Logs old and new value through NoDbNull. For
                                                            // example, a price set from nothing to 12 logs
                                                            // "nothing --> 12".
                                                            ViewModel.AddLogEntry("PriletraVerträgeBedingungen - ID:" + ID.ToString() + " " + item + " geändert: " + NoDbNull(oldvalue) + " --> " + NoDbNull(newvalue));
                                                            break;
                                                    }

                                                }
                                            }
                                        }
                                        var bedingungDel2CommentedOutBecauseItISofUnreachableDeadcode = (PriletraVerträgeBedingungen)entry.Entity;
                                        // A condition marked as deleted is still in the Modified
                                        // state, so its deletion is logged in this branch.
                                        if (bedingungDel2CommentedOutBecauseItISofUnreachableDeadcode.TechDaten.Geloescht)
                                            ViewModel.AddLogEntry("PriletraVerträgeBedingungen - ID:" + ID + (string.IsNullOrEmpty(Title) ? " Leeres Modul" : " Modul: " + Title) + " gelöscht");
                                    }
                                }
                            }
                            else if (entry.Entity is VerträgeBedingungen)
                            {
                                var tech = ((VerträgeBedingungen)entry.Entity).TechDaten;
                                tech.GeaendertDatum = DateTime.Now;
                                tech.GeaendertUser = MainModule.ActUser.Acronym;

                                if (ViewModel.Mode == VertragPageModes.EditMode)
                                {
                                    int ID = ((VerträgeBedingungen)entry.Entity).ID;
                                    if (entry.State == EntityState.Added)
                                    {
                                        // A new general condition is logged without an ID, because
                                        // its ID is not yet known before saving.
                                        ViewModel.AddLogEntry("VerträgeBedingungen - hinzugefügt");
                                    }
                                    else if (entry.State == EntityState.Modified)
                                    {
                                        lock (dbLock)
                                        {
                                            var o = db.ObjectStateManager.GetObjectStateEntry(entry.Entity).OriginalValues;
                                            var c = db.ObjectStateManager.GetObjectStateEntry(entry.Entity).CurrentValues;
                                            foreach (var item in db.ObjectStateManager.GetObjectStateEntry(entry.Entity).GetModifiedProperties())
                                            {
                                                var changed = o[item.Metadata.Name];
                                                if (item.Metadata.Name != "TechDaten" && !object.Equals(o[item.Metadata.Name], c[item.Metadata.Name]))
                                                {
                                                    object oldvalue = o[item.Metadata.Name];
                                                    object newvalue = c[item.Metadata.Name];
                                                    switch (item.Metadata.Name)
                                                    {
                                                        case "Gültigkeitszeitraum":
                                                            throw new NotSupportedException("Tracking ist ganz anders bei EFCore");
                                                        default:
                                                            ViewModel.AddLogEntry("VerträgeBedingungen - ID:" + ID.ToString() + " " + item + " geändert: " + NoDbNull(oldvalue) + " --> " + NoDbNull(newvalue));
                                                            break;
                                                    }

                                                }
                                            }
                                        }
                                        var bedingungDel2CommentedOutBecauseItISofUnreachableDeadcode = (VerträgeBedingungen)entry.Entity;
                                        // As with Priletra conditions, a soft delete shows up as a
                                        // modification and is logged here.
                                        if (bedingungDel2CommentedOutBecauseItISofUnreachableDeadcode.TechDaten.Geloescht)
                                            ViewModel.AddLogEntry("VerträgeBedingungen - ID:" + ID + " gelöscht");
                                    }
                                }
                            }
                            else if (entry.Entity is VerträgeZuständigkeiten)
                            {
                                var tech = ((VerträgeZuständigkeiten)entry.Entity).TechDaten;
                                tech.GeaendertUser = MainModule.ActUser.Acronym;
                                tech.GeaendertDatum = DateTime.Now;

                                if (ViewModel.Mode == VertragPageModes.EditMode)
                                {
                                    int ID = ((VerträgeZuständigkeiten)entry.Entity).ID;
                                    int? PersonID = ((VerträgeZuständigkeiten)entry.Entity).PersonID;
                                    if (entry.State == EntityState.Added)
                                    {
                                        // A responsibility without a person logs an empty
                                        // PersonID.
                                        ViewModel.AddLogEntry("Zuständigkeiten - PersonID:" + PersonID + " hinzugefügt");
                                    }
                                    else if (entry.State == EntityState.Modified)
                                    {
                                        lock (dbLock)
                                        {
                                            throw new NotSupportedException("Tracking ist ganz anders bei EFCore");
                                        }
                                    }
                                }
                            }
                            else if (entry.Entity is VerträgeStandorte)
                            {
                                // Sites are logged only when added or deleted, and only in edit
                                // mode.
                                if (ViewModel.Mode == VertragPageModes.EditMode)
                                {
                                    int ID = ((VerträgeStandorte)entry.Entity).ID;
                                    int AdressId = ((VerträgeStandorte)entry.Entity).FirmenAdressenID;
                                    if (entry.State == Microsoft.EntityFrameworkCore.EntityState.Added)
                                    {
                                        ViewModel.AddLogEntry("VerträgeStandorte - AdressID:" + AdressId + " hinzugefügt");
                                    }
                                    else if (entry.State == Microsoft.EntityFrameworkCore.EntityState.Modified)
                                    {
                                        lock (dbLock)
                                        {
                                            throw new NotSupportedException("Tracking ist ganz anders bei EFCore");
                                        }
                                    }
                                    else if (entry.State == Microsoft.EntityFrameworkCore.EntityState.Deleted)
                                    {
                                        ViewModel.AddLogEntry("VerträgeStandorte - ID:" + ID + " AdressID:" + AdressId + " gelöscht");
                                    }
                                }
                            }
                            else if (entry.Entity is FilterfelderVerträge)
                            {
                                // An empty filter value is never stored. A new one is detached so
                                // nothing is inserted, and an existing one is removed so its row
                                // is deleted. For example, clearing a field's text deletes that
                                // field value.
                                if (string.IsNullOrWhiteSpace(((FilterfelderVerträge)entry.Entity).Eintrag))
                                {
                                    if (entry.State == EntityState.Added)
                                    {
                                        db.Detach((FilterfelderVerträge)entry.Entity);
                                    }
                                    else
                                    {
                                        db.FilterfelderVerträge.Remove((FilterfelderVerträge)entry.Entity);
                                    }
                                }
                                else if (!add && Listings.Filterfelder.Any(x => x.ID == ((FilterfelderVerträge)entry.Entity).FilterfeldID && x.InListenSichtbar))
                                {
                                    // Only filter fields flagged as visible in lists cause the
                                    // contract list to reload.
                                    add = true;
                                }
                            }
                        }

                        // All changes go to the database in one SaveChanges call. If it throws,
                        // the catch below shows the error dialog.
                        db.SaveChanges();

                        if (add)
                        {
                            // Marks the contract list page to reload, so new contracts and changed
                            // list columns appear there.
                            BasePage.MustReload(typeof(VerträgePage));
                        }
                    }
                    ViewModel.ClearBusy();
                    return true;
                }
                catch (Exception ex)
                {
                    ViewModel.ClearBusy();
                    // Busy is cleared before the dialog, so the retry pass can set it again.
                    switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.YesNoCancel, MsgIcons.Error, MsgResult.Cancel, ex))
                    {
                        case MsgResult.No: { return true; }
                        case MsgResult.Cancel: { return false; }
                        case MsgResult.Yes:
                        default: break;
                    }
                }
            }
        }

        /// <summary>
        /// gibt ein string zurück falls <paramref name="obj"/> DBNull ist oder null, "nothing" 
        /// </summary>
        private string NoDbNull(object obj)
        {
            // Returns "nothing" for DBNull, null and values whose text is empty. Any other value
            // returns its ToString().
            if (obj == DBNull.Value || obj == null || string.IsNullOrEmpty(obj.ToString()))
                return "nothing";
            else
                return obj.ToString();
        }

        /// <summary>
        /// Wird nach dem Druckvorgang aufgerufen
        /// </summary>
        public override void AfterPrintExecute(object sender, AfterPrintEventArgs e)
        {
            // The base handler runs first. The temporary conditions are removed from the contract
            // only afterwards.
            base.AfterPrintExecute(sender, e);

            foreach (var item in TempRvBedingungen)
            {
                ViewModel.Vertrag.PriletraBedingungen.Remove(item);
            }
            TempRvBedingungen.Clear();
        }

        /// <summary>
        /// Inferiert den DocumentationType anhand vom Datentyp des Filterfelds
        /// </summary>
        /// <param name="Datentype">Datentyp des Filterfelds</param>
        public LlFieldType GetLlFieldType(int Datentype)
        {
            // 100 is checked before the enum cast and is treated as text. A value outside the
            // listed cases throws NotSupportedException.
            if (Datentype == 100)
            {
                return LlFieldType.Text;
            }
            switch ((FilterfeldDatentyp)Datentype)
            {
                case FilterfeldDatentyp.Text:
                case FilterfeldDatentyp.Zeitraum: //fallthrough
                case FilterfeldDatentyp.Uhrzeitraum: //fallthrough
                case FilterfeldDatentyp.DatumUndZeitraum: //fallthrough
                case FilterfeldDatentyp.UhrzeitUndZeitraum: //fallthrough
                case FilterfeldDatentyp.PasswortText: //fallthrough
                case FilterfeldDatentyp.Memo:
                    {
                        return LlFieldType.Text;
                    }
                case FilterfeldDatentyp.Boolean:
                    {
                        return LlFieldType.Boolean;
                    }
                case FilterfeldDatentyp.Zahl: //fallthrough
                case FilterfeldDatentyp.Kommazahl:
                    {
                        return LlFieldType.Numeric;
                    }
                case FilterfeldDatentyp.Datum: //fallthrough
                case FilterfeldDatentyp.Uhrzeit: //fallthrough
                case FilterfeldDatentyp.DatumUndUhrzeit:
                    {
                        return LlFieldType.Date;
                    }
                default:
                    {
                        throw new NotSupportedException();
                    }
            }
        }

        /// <summary>
        /// Wandelt Text anhand vom Datentyp um
        /// </summary>
        public object Convert(string value, int Datentype)
        {
            // Converts stored text into a typed value for the given field type. A value that
            // cannot be parsed returns null instead of throwing, and the codes the switch does not
            // handle throw NotSupportedException.
            if (Datentype == 100)
            {
                return value;
            }
            switch ((FilterfeldDatentyp)Datentype)
            {
                case FilterfeldDatentyp.Text:
                case FilterfeldDatentyp.Memo:
                    {
                        return value;
                    }
                case FilterfeldDatentyp.PasswortText:
                    {
                        // A password value is never returned. Any non-blank value becomes eight
                        // bullet characters, and a blank one becomes an empty string.
                        if (!string.IsNullOrWhiteSpace(value))
                        {
                            return "••••••••";
                        }
                        else
                        {
                            return "";
                        }
                    }
                case FilterfeldDatentyp.Boolean:
                    {
                        if (bool.TryParse(value, out bool b))
                        {
                            return b;
                        }
                        else
                        {
                            return null;
                        }
                    }
                case FilterfeldDatentyp.Zahl:
                    {
                        if (int.TryParse(value, out int z))
                        {
                            return z;
                        }
                        else
                        {
                            return null;
                        }
                    }
                case FilterfeldDatentyp.Kommazahl:
                    {
                        if (double.TryParse(value, out double k))
                        {
                            return k;
                        }
                        else
                        {
                            return null;
                        }
                    }
                case FilterfeldDatentyp.Datum: //fallthrough
                case FilterfeldDatentyp.Uhrzeit: //fallthrough
                case FilterfeldDatentyp.DatumUndUhrzeit:
                    {
                        if (DateTime.TryParse(value, out DateTime d))
                        {
                            return d;
                        }
                        else
                        {
                            return null;
                        }
                    }
                case FilterfeldDatentyp.Zeitraum:
                    {
                        // The two period types differ only in the flag passed to ToString: false
                        // here, true for DatumUndZeitraum and UhrzeitUndZeitraum.
                        return ZeitraumType.ParseString(value).ToString(false);
                    }
                case FilterfeldDatentyp.Uhrzeitraum:
                    {
                        // Uses the short time format, so only the times are shown. For example, a
                        // start of 08:00 with no end gives "ab 08:00", and no bounds at all give
                        // "keine Zeitraumangabe".
                        var zeitraum = ZeitraumType.ParseString(value);
                        if (!zeitraum.Von.HasValue && !zeitraum.Bis.HasValue)
                        {
                            return "keine Zeitraumangabe";
                        }
                        if (!zeitraum.Von.HasValue)
                        {
                            return $"bis {zeitraum.Bis:t}";
                        }
                        if (!zeitraum.Bis.HasValue)
                        {
                            return $"ab {zeitraum.Von:t}";
                        }
                        return $"{zeitraum.Von:t} - {zeitraum.Bis:t}";
                    }
                case FilterfeldDatentyp.DatumUndZeitraum: //fallthrough
                case FilterfeldDatentyp.UhrzeitUndZeitraum:
                    {
                        return ZeitraumType.ParseString(value).ToString(true);
                    }
                default:
                    {
                        throw new NotSupportedException();
                    }
            }
        }
        #endregion 

        #region Interne Methoden
        private void VertragBearbeitenPage_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F12)
            {
                // Cycles through the three Visibility values: Visible (0) becomes Hidden (1), then
                // Collapsed (2), then Visible again.
                ViewModel.HistoryVisibility = (Visibility)(((int)ViewModel.HistoryVisibility + 1) % 3);
            }
        }

        private void ZuständigkeitenControl_AddRequired()
        {
            if (!this.ViewModel.IsLocked)
            {
                // Prepares a new responsibility for this contract version, starting now with
                // status 0. Its type is the single entry in ListeZuständigkeiten whose InternArt
                // is 250. Single throws if there is no such entry or more than one, and
                // VertragsNr.Value throws if the number is null.
                this.ViewModel.SelectedZuständigkeit = new VerträgeZuständigkeiten()
                {
                    VertragVersion = this.ViewModel.Version,
                    VertragVertragsNr = this.ViewModel.VertragsNr.Value,
                    Zustaendigkeit = this.ViewModel.ListeZuständigkeiten.Where(z => z.InternArt.GetValueOrDefault() == 250).Single(),
                    Status = 0,
                    Zeitraum = new ZeitraumType() { Von = DateTime.Now }
                };
                // Puts the tab into add mode, so that OK saves the entity and then adds it to the
                // list.
                this.MainTab.SelectedItem.EditMode = EditModeEventArgs.Modes.AddMode;
            }
        }

        private void ZuständigkeitenControl_DataChanged()
        {
            // Saves at once and then refreshes the control, so it shows the stored state.
            SavePage();
            ZuständigkeitenControl.Refresh();
        }

        private void ZuständigkeitenControl_EditRequired(VerträgeZuständigkeiten Entry)
        {
            if (!this.ViewModel.IsLocked)
            {
                // The entry becomes the selected responsibility, and the tab switches to edit
                // mode. Cancel will then reject its changes instead of removing it.
                this.ViewModel.SelectedZuständigkeit = Entry;
                this.MainTab.SelectedItem.EditMode = EditModeEventArgs.Modes.EditMode;
            }
        }
        #endregion 
    }
}

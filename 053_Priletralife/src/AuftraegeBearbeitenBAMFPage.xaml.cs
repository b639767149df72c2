/*
 * Edits the BAMF integration-course data of the active Auftrag: its weekly lesson times, the
 * common INGE teaching materials ticked for it, and the data handled by AbrechnungsrelevanteDaten.
 * Loading follows the BasePage pattern. LoadDataAsyncBegin checks that the Auftrag's type supports
 * INGE, LoadDataAsync reads Lehrmittel and the Auftrag with its InGeDaten on a background worker
 * under dbLock, and LoadDataAsyncComplete hands the result to the view model. SaveData checks each
 * weekday row, stages inserts and deletes on the shared db context, lets other parts add their
 * changes, commits once, and then saves the Lehrmittel. Print turns the lesson times into
 * per-weekday report parameters with a weekly hour total.
 */
using evrilix.Reporting;
using Microsoft.EntityFrameworkCore;
using Raldero.bamf.inge;
using Raldero.Components.BaseClasses;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Messages;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;
using Priletra.life.Content.Auftrag.Stammdaten;
using Priletra.life.data.EntityClasses;
using Priletra.life.Printing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;


namespace Priletra.life;

/// <summary>
/// Interaktionslogik für AuftraegeBearbeitenBamfPage.xaml
/// </summary>
public partial class AuftraegeBearbeitenBamfPage : BasePage
{
    /// <summary>
    /// View model declared as the XAML resource keyed "ViewModel" and fetched in the constructor.
    /// All load, save and print steps go through this one instance, so its state lives as long as
    /// the page.
    /// </summary>
    private readonly AuftraegeBearbeitenBamfPageViewModel ViewModel;
    /// <summary>
    /// Id of the Auftrag this page works on. It is copied from AuftragContainer.AktivAuftragID at
    /// the start of every load and then used by the background query, SaveData and Print, so all of
    /// them refer to the same Auftrag until the next load.
    /// </summary>
    private int ActAuftragID;
    /// <summary>
    /// Backing field of ActAuftrag. It is set once the loaded InGeDaten reach
    /// LoadDataAsyncComplete, and it stays null until then.
    /// </summary>
    private Auftraege _ActAuftrag;

    public AuftraegeBearbeitenBamfPage()
    {
        // InitializeComponent must run first, because the "ViewModel" resource is only there once
        // the XAML has been loaded.
        this.InitializeComponent();
        ViewModel = (AuftraegeBearbeitenBamfPageViewModel)this.FindResource("ViewModel");
    }

    /// <summary>
    /// The static variant ignores both arguments and always grants the Alle scope, the same as the
    /// instance override below.
    /// </summary>
    public static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
    {
        return Raldero.Types.Enums.PageRightZuständigkeitart.Alle;
    }

    /// <summary>
    /// ChangeRights is not used here. The page always reports the Alle scope.
    /// </summary>
    public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
    {
        return Raldero.Types.Enums.PageRightZuständigkeitart.Alle;
    }

    /// <summary>
    /// Adds three menu entries. Save and Cancel are tied to the page's own close actions, while the
    /// BAMF course-data entry runs a command that lives on the view model.
    /// </summary>
    protected override void ActivateActionMenu()
    {
        this.AddMenuItem(CloseAndSaveActionMenu, Priletra.life.Resources.Strings.ButtonTextSaveAndClose, Icons.Speichern, false, IconColors.Grün, IconColors.Weiß);
        this.AddMenuItem(CancelActionMenu, Priletra.life.Resources.Strings.ButtonTextCancelAndDiscard, Icons.Abbrechen, false, IconColors.Rot, IconColors.Weiß);
        this.AddMenuItem(ViewModel.BamfActionCommand, "BAMF-Kursdaten", Icons.Anlegen, true, IconColors.Blau, IconColors.Weiß);
    }

    /// <summary>
    /// The current Auftrag entity. Setting it changes what IsReadOnly returns.
    /// </summary>
    public Auftraege ActAuftrag
    {
        get => this._ActAuftrag;
        set
        {
            this._ActAuftrag = value;
            // IsReadOnly depends on the Auftrag's archive flag, so the page must be told to
            // re-evaluate its read-only state each time the Auftrag is replaced.
            this.IsReadOnlyHasChanged();
        }
    }

    /// <summary>
    /// The page is read-only when the base class says so or when the loaded Auftrag is archived.
    /// While ActAuftrag is still null, only the base rule applies.
    /// </summary>
    public override bool IsReadOnly => base.IsReadOnly || (ActAuftrag != null && ActAuftrag.TechDaten.Archiviert);

    public override string ReadOnlyReason
    {
        // If the base class is not what makes the page read-only, the only other cause is the
        // archive flag, so the archive message is returned. Otherwise the base reason is passed
        // on.
        get => !base.IsReadOnly ? Priletra.life.Resources.Strings.DieserAuftragWurdeArchiviert : base.ReadOnlyReason;
    }

    /// <summary>
    /// Runs before the background load. It marks the view model busy, takes the active Auftrag id,
    /// and checks that the Auftrag's type has InGeUnterstuetzung set.
    /// </summary>
    protected override bool LoadDataAsyncBegin(object Argument)
    {
        ViewModel.SetBusy("BAMF-Zusatzdaten werden abgerufen...");
        ActAuftragID = AuftragContainer.AktivAuftragID;

        // The check is true only if a row with this id exists and its type has the flag set
        // exactly to true. An unknown id therefore also counts as not INGE.
        var IstInge = db.Auftraege.Where(a => a.ID == ActAuftragID && (a.Typ.InGeUnterstuetzung == true)).Any();
        if (!IstInge)
        {
            // Auftrag ist nicht für INGE freigestellt
            Msg.Show("BAMF-Konfig nicht erforderlich", "Der Auftrag ist kein Integrationskurs", "Die BAMF-Kursdaten werden bei dem aktuellen Auftragstyp nicht unterstützt. Falls Sie die BAMF-Kursdaten dennoch nutzen wollen, bedarf es einer Änderung des Auftragstyps.");
            // After the message the page is asked to close. The statements below still run and the
            // method still returns true.
            this.ClosePage(true);
        }

        // Starts loading the Lehrmittel part of the view model. It is given no argument.
        ViewModel.LehrmittelData.LoadData(null);
        return true;
    }

    /// <summary>
    /// Runs on the BackgroundWorker. It builds the Lehrmittel list grouped by category, reports
    /// each group through ReportProgress, and returns the Auftrag's InGeDaten. It returns null if
    /// cancellation is pending.
    /// </summary>
    protected override object LoadDataAsync(System.ComponentModel.BackgroundWorker worker, object Argument, ref bool Close)
    {
        // Prepares the db context for use from this worker before any query below runs.
        RenewContext(worker);

        // load possible Lehrmittel
        IEnumerable<NestedKategorie> LehrmittelKategorien;
        // db is also used from the UI thread, so every query on it here runs inside dbLock.
        // ToArray runs the query while the lock is still held.
        lock (dbLock)
        {
            // Select 'common' lehrmittel (that is: without mandanten, and only those in INGE)
            var lists = db.Lehrmittel.Where(x => x.InGe && x.MandantID == null && x.TechDaten.Geloescht == false);

            // Each common Lehrmittel is wrapped with IsChecked, which is true when an
            // AuftraegeLehrmittel link to the current Auftrag exists. Items are grouped by
            // Kategorie and sorted by Bezeichnung within each group. For example, items "B" and
            // "A" in category "Lesen" become one group holding A, then B.
            LehrmittelKategorien = lists.Select(x => new ExtendedLehrmittel
            {
                Lehrmittel = x,
                IsChecked = x.AuftraegeLehrmittel.Any(x => x.AuftragID == ActAuftragID)
            })
            .GroupBy(x => x.Lehrmittel.Kategorie)
            .Select(group => new NestedKategorie { Kategorie = group.Key, ExtendedLehrmittel = group.OrderBy(b => b.Lehrmittel.Bezeichnung).ToList()})
            .ToArray();
        }

        // Cancellation is checked once per category. If it is pending, null is returned,
        // LoadDataAsyncComplete finds no InGeDaten, and it only clears the busy state.
        foreach (NestedKategorie group in LehrmittelKategorien)
        {
            if (worker.CancellationPending)
                return null;
            foreach (var elem in group.ExtendedLehrmittel)
                elem.db = db;
            // Sends each finished category group to the worker's progress channel with a
            // percentage of zero.
            worker.ReportProgress(0, group);
        }

        // Ressource und Auftrag-Daten
        lock (dbLock)
        {
            // Loads the Auftrag with its non-deleted Debitoren, Stufen and Kosten and with its
            // InGeDaten and their Unterrichtszeiten. AsSplitQuery turns this into separate SQL
            // queries instead of one wide join. Single throws if the id matches no row or more
            // than one, and that exception reaches LoadDataAsyncComplete.
            Auftraege auftrag = db.Auftraege.AsSplitQuery()
                .Include(x => x.Debitoren.Where(y => y.TechDaten.Geloescht == false))
                .Include(x => x.InGeDaten)
                .ThenInclude(x => x.Unterrichtszeiten)
                .Include(x => x.Stufen.Where(k => k.TechDaten.Geloescht == false))
                .Include(x => x.Kosten.Where(k => k.TechDaten.Geloescht == false))

                .Single(a => a.ID == ActAuftragID);

            // An Auftrag that has never had BAMF data gets an empty InGeDaten object attached to
            // it, so the view model always gets an object to bind to.
            if (auftrag.InGeDaten == null)
            {
                auftrag.InGeDaten = new AuftraegeInGeDaten();
            }

            // This object is the LoadedData passed to LoadDataAsyncComplete.
            return auftrag.InGeDaten;
        }
    }

    /// <summary>
    /// Left empty, so the groups reported from LoadDataAsync are not handled here.
    /// </summary>
    protected override void LoadDataAsyncPartial(System.ComponentModel.BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
    {
    }

    /// <summary>
    /// Runs after the worker finishes. On error it asks whether to retry. Otherwise it sets
    /// ActAuftrag and fills the view model from the loaded InGeDaten.
    /// </summary>
    protected override bool LoadDataAsyncComplete(System.ComponentModel.BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
    {
        // A load error shows a Retry/Cancel dialog. Cancel clears the busy state and returns true,
        // Retry returns false, and any other answer returns true.
        if (Exception != null)
        {
            var result = Msg.Show(Priletra.life.Resources.Strings.TopError, Priletra.life.Resources.Strings.TopFehlerLaden, Priletra.life.Resources.Strings.TextFehlerLaden,
                Raldero.Components.Dialogs.MsgButtons.RetryCancel, Raldero.Components.Dialogs.MsgIcons.Fehler,
                Raldero.Components.Dialogs.MsgResult.Abbrechen, Exception);
            switch (result)
            {
                case Raldero.Components.Dialogs.MsgResult.Abbrechen: ViewModel.ClearBusy(); return true;
                case Raldero.Components.Dialogs.MsgResult.Wiederholen: return false;
                default: return true;
            }
        }

        // This is false when the worker was cancelled and returned null, so nothing is applied
        // then.
        if (LoadedData is AuftraegeInGeDaten InGeDaten)
        {
            // Setting ActAuftrag here also refreshes the read-only state, for example for an
            // archived Auftrag.
            ActAuftrag = InGeDaten.Auftrag;
            try
            {
                // If applying the data fails, the error is written to the console and the busy
                // state is cleared before the exception is rethrown, so the busy indicator does
                // not stay up.
                ViewModel.ApplyInGeDaten(InGeDaten);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                ViewModel.ClearBusy();
                throw;
            }
        }
        ViewModel.ClearBusy();

        return true;
    }

    /// <summary>
    /// Saves the page. The while loop exists only for the error dialog: choosing retry there runs
    /// the whole save again, Ignore returns true, and Cancel returns false. When Cancel is set,
    /// nothing is saved and true is returned.
    /// </summary>
    protected override bool SaveData(bool Cancel, bool Closing = false)
    {
        while (true)
        {
            try
            {
                if (Cancel)
                {
                    return true;
                }

                // save our view-model
                ViewModel.InGeData.AcceptValues();

                // save unterrichtszeiten
                foreach (var item in ViewModel.Unterrichtszeiten)
                {
                    // Copies the edited values of the row into its entity. The checks below then
                    // decide whether that entity is dropped, deleted or inserted.
                    item.AcceptValues();
                    // A row with no start, no end and no hours counts as an unused weekday,
                    // whatever its pause fields hold. It is removed from the database if it was
                    // saved before (ID not 0); otherwise it is just skipped.
                    if (item.UnterrichtszeitVon == null && item.UnterrichtszeitBis == null && item.Stundenzahl == null)
                    {
                        // Item löschen, falls es schon gespeichert ist; ansonsten einfach nicht speichern
                        if (item.OriginalItem.ID != 0)
                        {
                            // Only marks the row for deletion. The delete happens at the single
                            // SaveChanges further down.
                            db.AuftraegeInGeDatenUnterrichtszeiten.Remove(item.OriginalItem);
                        }
                        continue;
                    }
                    else if (item.UnterrichtszeitVon == null || item.UnterrichtszeitBis == null || item.PausenzeitVon == null && item.PausenzeitBis != null || item.PausenzeitVon != null && item.PausenzeitBis == null || item.Stundenzahl == null)
                    {
                        // wir sind nur dann hier, wenn   entweder: eine der drei Unterrichtsbeschreibungen leer ist ODER
                        //                                      Pause ist zur Hälfte gesetzt
                        var WochentagLocalized = EnumHelper<WochentagEnum>.GetDisplayName(item.Wochentag);
                        // Asks whether to delete this weekday or correct the values. Answering
                        // Nein stops the save with false so the page stays open for corrections.
                        // Any other answer, including the dialog's default, clears the row.
                        var Result = Msg.Show("Unterrichte", "Unterricht nicht vollständig", $@"Zum {WochentagLocalized} wurden Daten unvollständig angegeben.<br/>Achten Sie darauf, dass der Unterricht und die Stunden Pflichtfelder sind. Des Weiteren müssen Unterrichtsbeginn und -ende, sowie Pausenbeginn und -ende immer zusammen eingetragen werden. Dabei sind Pausenzeiten optional.<br/><br/>Möchten Sie die Werte korrigieren oder diesen Unterrichtstag löschen?",
                            new MsgCustomButtons() {MsgButtons = MsgButtons.CustomButtonsYesNoCustom, Button1Content = "Wochentag löschen", Button2Content = "Werte korrigieren"},
                            MsgIcons.Warnung, MsgResult.Keine);
                        if (Result == MsgResult.Nein)
                        {
                            Cancel = true;
                            return false;
                        }
                        else
                        {
                            // nur löschen, wenn schon vorhanden
                            if (item.OriginalItem.ID != 0)
                            {
                                // A row that was already saved is marked for deletion. A new row
                                // is not added, so it never reaches the database.
                                lock (dbLock)
                                {
                                    db.AuftraegeInGeDatenUnterrichtszeiten.Remove(item.OriginalItem);
                                }
                            }

                            // All five fields are cleared and accepted into the entity, so after
                            // the save the weekday shows as empty instead of keeping the rejected
                            // values.
                            item.Stundenzahl = null;
                            item.UnterrichtszeitVon = null;
                            item.UnterrichtszeitBis = null;
                            item.PausenzeitVon = null;
                            item.PausenzeitBis = null;
                            item.AcceptValues();

                            continue;
                        }
                    }

                    // ID 0 means the entity has not been saved yet, so a row that passes the
                    // checks is added to the context. Existing rows are already tracked, and their
                    // changes from AcceptValues are written by SaveChanges.
                    if (item.OriginalItem.ID == 0)
                    {
                        db.AuftraegeInGeDatenUnterrichtszeiten.Add(item.OriginalItem);
                    }

                }

                // request other entities to so the same
                ViewModel.AbrechnungsrelevanteDaten.RequestSaveData(SaveEventMessage.DefaultSelfRequest(this, db));
                lock (dbLock)
                {
                    // Writes the InGeDaten, the staged row inserts and deletes, and the other
                    // staged changes in one SaveChanges call.
                    db.SaveChanges();
                }
                // save this last...
                ViewModel.LehrmittelData.SaveData(null);

                // reload enties that have been changed 
                foreach (var item in ViewModel.Unterrichtszeiten)
                    item.RestoreOriginalValues();
                ViewModel.Changed("Unterrichtszeiten");

                // The Auftrag editing page and the course report page show data that this save may
                // have changed, so both are flagged to reload.
                BasePage.MustReload(typeof(AuftraegeBearbeitenPage));
                BasePage.MustReload(typeof(KursmeldungenPage));
                return true;
            }
            catch (Exception e)
            {
                // Error dialog for the save. Ignore returns true and Cancel returns false. Any
                // other answer leaves the switch, and the loop runs the whole save again.
                var Result = Msg.Show(Priletra.life.Resources.Strings.SaveErrorMessageDialogTilte, Priletra.life.Resources.Strings.SaveErrorMessageTitle, Priletra.life.Resources.Strings.SaveErrorMessageIgnoreCancelRetry,
                    Raldero.Components.Dialogs.MsgButtons.IgnoreCancelRetry, Raldero.Components.Dialogs.MsgIcons.Fehler,
                    Raldero.Components.Dialogs.MsgResult.Abbrechen, e);
                switch (Result)
                {
                    case Raldero.Components.Dialogs.MsgResult.Ignorieren: return true;
                    case Raldero.Components.Dialogs.MsgResult.Abbrechen: return false;
                }
            }
        }
    }

    /// <summary>
    /// Prints the Lehrmittel document for the current Auftrag. It reads the saved lesson times and
    /// linked Lehrmittel from the database, so unsaved edits on the page are not printed.
    /// </summary>
    public override void Print(bool Preview, bool Design)
    {
        // The data root is named "Integrationskurs", with child lists Unterrichtszeiten and
        // Lehrmittel that match the properties of the anonymous data object passed to base.Print.
        var navigationProperties = new EntityDataProvider.NavigationProperties("Integrationskurs", "", null);
        navigationProperties.Add("Unterrichtszeiten");
        navigationProperties.Add("Lehrmittel");

        Dictionary<string, object> parameters = new Dictionary<string, object>();

        // Only rows stored for this Auftrag are read. Every saved row has a Stundenzahl, because
        // SaveData never keeps a row without one.
        var allUnterrichtszeiten = db.AuftraegeInGeDatenUnterrichtszeiten.Where(u => u.InGeDatenAuftragID == ActAuftragID).ToArray();

        // Each weekday field is first added with a null value and its report field type, numeric
        // for hours and date for times. This way the report always sees all 35 fields, even on
        // days without a row, and the loop below only replaces entries.
        parameters.Add("Unterrichtszeiten.Montag.AnzahlStunden", new WritableTuple<dynamic, LlFieldType>() { Item1 = null, Item2 = LlFieldType.Numeric });
        parameters.Add("Unterrichtszeiten.Dienstag.AnzahlStunden", new WritableTuple<dynamic, LlFieldType>() { Item1 = null, Item2 = LlFieldType.Numeric });
        parameters.Add("Unterrichtszeiten.Mittwoch.AnzahlStunden", new WritableTuple<dynamic, LlFieldType>() { Item1 = null, Item2 = LlFieldType.Numeric });
        parameters.Add("Unterrichtszeiten.Donnerstag.AnzahlStunden", new WritableTuple<dynamic, LlFieldType>() { Item1 = null, Item2 = LlFieldType.Numeric });
        parameters.Add("Unterrichtszeiten.Freitag.AnzahlStunden", new WritableTuple<dynamic, LlFieldType>() { Item1 = null, Item2 = LlFieldType.Numeric });
        parameters.Add("Unterrichtszeiten.Samstag.AnzahlStunden", new WritableTuple<dynamic, LlFieldType>() { Item1 = null, Item2 = LlFieldType.Numeric });
        parameters.Add("Unterrichtszeiten.Sonntag.AnzahlStunden", new WritableTuple<dynamic, LlFieldType>() { Item1 = null, Item2 = LlFieldType.Numeric });

        parameters.Add("Unterrichtszeiten.Montag.UnterrichtVon", new WritableTuple<dynamic, LlFieldType>() { Item1 = null, Item2 = LlFieldType.Date });
        parameters.Add("Unterrichtszeiten.Dienstag.UnterrichtVon", new WritableTuple<dynamic, LlFieldType>() { Item1 = null, Item2 = LlFieldType.Date });
        parameters.Add("Unterrichtszeiten.Mittwoch.UnterrichtVon", new WritableTuple<dynamic, LlFieldType>() { Item1 = null, Item2 = LlFieldType.Date });
        parameters.Add("Unterrichtszeiten.Donnerstag.UnterrichtVon", new WritableTuple<dynamic, LlFieldType>() { Item1 = null, Item2 = LlFieldType.Date });
        parameters.Add("Unterrichtszeiten.Freitag.UnterrichtVon", new WritableTuple<dynamic, LlFieldType>() { Item1 = null, Item2 = LlFieldType.Date });
        parameters.Add("Unterrichtszeiten.Samstag.UnterrichtVon", new WritableTuple<dynamic, LlFieldType>() { Item1 = null, Item2 = LlFieldType.Date });
        parameters.Add("Unterrichtszeiten.Sonntag.UnterrichtVon", new WritableTuple<dynamic, LlFieldType>() { Item1 = null, Item2 = LlFieldType.Date });

        parameters.Add("Unterrichtszeiten.Montag.UnterrichtBis", new WritableTuple<dynamic, LlFieldType>() { Item1 = null, Item2 = LlFieldType.Date });
        parameters.Add("Unterrichtszeiten.Dienstag.UnterrichtBis", new WritableTuple<dynamic, LlFieldType>() { Item1 = null, Item2 = LlFieldType.Date });
        parameters.Add("Unterrichtszeiten.Mittwoch.UnterrichtBis", new WritableTuple<dynamic, LlFieldType>() { Item1 = null, Item2 = LlFieldType.Date });
        parameters.Add("Unterrichtszeiten.Donnerstag.UnterrichtBis", new WritableTuple<dynamic, LlFieldType>() { Item1 = null, Item2 = LlFieldType.Date });
        parameters.Add("Unterrichtszeiten.Freitag.UnterrichtBis", new WritableTuple<dynamic, LlFieldType>() { Item1 = null, Item2 = LlFieldType.Date });
        parameters.Add("Unterrichtszeiten.Samstag.UnterrichtBis", new WritableTuple<dynamic, LlFieldType>() { Item1 = null, Item2 = LlFieldType.Date });
        parameters.Add("Unterrichtszeiten.Sonntag.UnterrichtBis", new WritableTuple<dynamic, LlFieldType>() { Item1 = null, Item2 = LlFieldType.Date });

        parameters.Add("Unterrichtszeiten.Montag.PauseVon", new WritableTuple<dynamic, LlFieldType>() { Item1 = null, Item2 = LlFieldType.Date });
        parameters.Add("Unterrichtszeiten.Dienstag.PauseVon", new WritableTuple<dynamic, LlFieldType>() { Item1 = null, Item2 = LlFieldType.Date });
        parameters.Add("Unterrichtszeiten.Mittwoch.PauseVon", new WritableTuple<dynamic, LlFieldType>() { Item1 = null, Item2 = LlFieldType.Date });
        parameters.Add("Unterrichtszeiten.Donnerstag.PauseVon", new WritableTuple<dynamic, LlFieldType>() { Item1 = null, Item2 = LlFieldType.Date });
        parameters.Add("Unterrichtszeiten.Freitag.PauseVon", new WritableTuple<dynamic, LlFieldType>() { Item1 = null, Item2 = LlFieldType.Date });
        parameters.Add("Unterrichtszeiten.Samstag.PauseVon", new WritableTuple<dynamic, LlFieldType>() { Item1 = null, Item2 = LlFieldType.Date });
        parameters.Add("Unterrichtszeiten.Sonntag.PauseVon", new WritableTuple<dynamic, LlFieldType>() { Item1 = null, Item2 = LlFieldType.Date });

        parameters.Add("Unterrichtszeiten.Montag.PauseBis", new WritableTuple<dynamic, LlFieldType>() { Item1 = null, Item2 = LlFieldType.Date });
        parameters.Add("Unterrichtszeiten.Dienstag.PauseBis", new WritableTuple<dynamic, LlFieldType>() { Item1 = null, Item2 = LlFieldType.Date });
        parameters.Add("Unterrichtszeiten.Mittwoch.PauseBis", new WritableTuple<dynamic, LlFieldType>() { Item1 = null, Item2 = LlFieldType.Date });
        parameters.Add("Unterrichtszeiten.Donnerstag.PauseBis", new WritableTuple<dynamic, LlFieldType>() { Item1 = null, Item2 = LlFieldType.Date });
        parameters.Add("Unterrichtszeiten.Freitag.PauseBis", new WritableTuple<dynamic, LlFieldType>() { Item1 = null, Item2 = LlFieldType.Date });
        parameters.Add("Unterrichtszeiten.Samstag.PauseBis", new WritableTuple<dynamic, LlFieldType>() { Item1 = null, Item2 = LlFieldType.Date });
        parameters.Add("Unterrichtszeiten.Sonntag.PauseBis", new WritableTuple<dynamic, LlFieldType>() { Item1 = null, Item2 = LlFieldType.Date });

        // gesamtsumme stunden
        parameters.Add("Unterrichtszeiten.AnzahlWochenstunden", 0m);

        // Each stored row fills the five fields of its weekday and adds its hours to the total.
        // Example: Montag 4 and Mittwoch 4.5 give AnzahlWochenstunden 8.5, and the other five days
        // stay null.
        foreach (var item in allUnterrichtszeiten)
        {
            // Wochentag is stored as a number and cast to WochentagEnum. A value that matches none
            // of the seven cases fills no field and adds nothing to the total.
            switch ((WochentagEnum)item.Wochentag)
            {
                case WochentagEnum.Montag:
                    parameters["Unterrichtszeiten.Montag.AnzahlStunden"] = new WritableTuple<dynamic, LlFieldType>() { Item1 = item.Stundenzahl, Item2 = LlFieldType.Numeric };
                    // Stundenzahl.Value throws if the hours are null. If two rows share a weekday,
                    // the later row's times are printed, while the hours of both rows count toward
                    // the total.
                    parameters["Unterrichtszeiten.AnzahlWochenstunden"] = (decimal)parameters["Unterrichtszeiten.AnzahlWochenstunden"] + (decimal)item.Stundenzahl.Value;
                    parameters["Unterrichtszeiten.Montag.UnterrichtVon"] = new WritableTuple<dynamic, LlFieldType>() { Item1 = item.Unterrichtszeit.Von, Item2 = LlFieldType.Date };
                    parameters["Unterrichtszeiten.Montag.UnterrichtBis"] = new WritableTuple<dynamic, LlFieldType>() { Item1 = item.Unterrichtszeit.Bis, Item2 = LlFieldType.Date };
                    parameters["Unterrichtszeiten.Montag.PauseVon"] = new WritableTuple<dynamic, LlFieldType>() { Item1 = item.Pausenzeit.Von, Item2 = LlFieldType.Date };
                    parameters["Unterrichtszeiten.Montag.PauseBis"] = new WritableTuple<dynamic, LlFieldType>() { Item1 = item.Pausenzeit.Bis, Item2 = LlFieldType.Date };
                    break;
                case WochentagEnum.Dienstag:
                    parameters["Unterrichtszeiten.Dienstag.AnzahlStunden"] = new WritableTuple<dynamic, LlFieldType>() { Item1 = item.Stundenzahl, Item2 = LlFieldType.Numeric };
                    parameters["Unterrichtszeiten.AnzahlWochenstunden"] = (decimal)parameters["Unterrichtszeiten.AnzahlWochenstunden"] + (decimal)item.Stundenzahl.Value;
                    parameters["Unterrichtszeiten.Dienstag.UnterrichtVon"] = new WritableTuple<dynamic, LlFieldType>() { Item1 = item.Unterrichtszeit.Von, Item2 = LlFieldType.Date };
                    parameters["Unterrichtszeiten.Dienstag.UnterrichtBis"] = new WritableTuple<dynamic, LlFieldType>() { Item1 = item.Unterrichtszeit.Bis, Item2 = LlFieldType.Date };
                    parameters["Unterrichtszeiten.Dienstag.PauseVon"] = new WritableTuple<dynamic, LlFieldType>() { Item1 = item.Pausenzeit.Von, Item2 = LlFieldType.Date };
                    parameters["Unterrichtszeiten.Dienstag.PauseBis"] = new WritableTuple<dynamic, LlFieldType>() { Item1 = item.Pausenzeit.Bis, Item2 = LlFieldType.Date };
                    break;
                case WochentagEnum.Mittwoch:
                    parameters["Unterrichtszeiten.Mittwoch.AnzahlStunden"] = new WritableTuple<dynamic, LlFieldType>() { Item1 = item.Stundenzahl, Item2 = LlFieldType.Numeric };
                    parameters["Unterrichtszeiten.AnzahlWochenstunden"] = (decimal)parameters["Unterrichtszeiten.AnzahlWochenstunden"] + (decimal)item.Stundenzahl.Value;
                    parameters["Unterrichtszeiten.Mittwoch.UnterrichtVon"] = new WritableTuple<dynamic, LlFieldType>() { Item1 = item.Unterrichtszeit.Von, Item2 = LlFieldType.Date };
                    parameters["Unterrichtszeiten.Mittwoch.UnterrichtBis"] = new WritableTuple<dynamic, LlFieldType>() { Item1 = item.Unterrichtszeit.Bis, Item2 = LlFieldType.Date };
                    parameters["Unterrichtszeiten.Mittwoch.PauseVon"] = new WritableTuple<dynamic, LlFieldType>() { Item1 = item.Pausenzeit.Von, Item2 = LlFieldType.Date };
                    parameters["Unterrichtszeiten.Mittwoch.PauseBis"] = new WritableTuple<dynamic, LlFieldType>() { Item1 = item.Pausenzeit.Bis, Item2 = LlFieldType.Date };
                    break;
                case WochentagEnum.Donnerstag:
                    parameters["Unterrichtszeiten.Donnerstag.AnzahlStunden"] = new WritableTuple<dynamic, LlFieldType>() { Item1 = item.Stundenzahl, Item2 = LlFieldType.Numeric };
                    parameters["Unterrichtszeiten.AnzahlWochenstunden"] = (decimal)parameters["Unterrichtszeiten.AnzahlWochenstunden"] + (decimal)item.Stundenzahl.Value;
                    parameters["Unterrichtszeiten.Donnerstag.UnterrichtVon"] = new WritableTuple<dynamic, LlFieldType>() { Item1 = item.Unterrichtszeit.Von, Item2 = LlFieldType.Date };
                    parameters["Unterrichtszeiten.Donnerstag.UnterrichtBis"] = new WritableTuple<dynamic, LlFieldType>() { Item1 = item.Unterrichtszeit.Bis, Item2 = LlFieldType.Date };
                    parameters["Unterrichtszeiten.Donnerstag.PauseVon"] = new WritableTuple<dynamic, LlFieldType>() { Item1 = item.Pausenzeit.Von, Item2 = LlFieldType.Date };
                    parameters["Unterrichtszeiten.Donnerstag.PauseBis"] = new WritableTuple<dynamic, LlFieldType>() { Item1 = item.Pausenzeit.Bis, Item2 = LlFieldType.Date };
                    break;
                case WochentagEnum.Freitag:
                    parameters["Unterrichtszeiten.Freitag.AnzahlStunden"] = new WritableTuple<dynamic, LlFieldType>() { Item1 = item.Stundenzahl, Item2 = LlFieldType.Numeric };
                    parameters["Unterrichtszeiten.AnzahlWochenstunden"] = (decimal)parameters["Unterrichtszeiten.AnzahlWochenstunden"] + (decimal)item.Stundenzahl.Value;
                    parameters["Unterrichtszeiten.Freitag.UnterrichtVon"] = new WritableTuple<dynamic, LlFieldType>() { Item1 = item.Unterrichtszeit.Von, Item2 = LlFieldType.Date };
                    parameters["Unterrichtszeiten.Freitag.UnterrichtBis"] = new WritableTuple<dynamic, LlFieldType>() { Item1 = item.Unterrichtszeit.Bis, Item2 = LlFieldType.Date };
                    parameters["Unterrichtszeiten.Freitag.PauseVon"] = new WritableTuple<dynamic, LlFieldType>() { Item1 = item.Pausenzeit.Von, Item2 = LlFieldType.Date };
                    parameters["Unterrichtszeiten.Freitag.PauseBis"] = new WritableTuple<dynamic, LlFieldType>() { Item1 = item.Pausenzeit.Bis, Item2 = LlFieldType.Date };
                    break;
                case WochentagEnum.Samstag:
                    parameters["Unterrichtszeiten.Samstag.AnzahlStunden"] = new WritableTuple<dynamic, LlFieldType>() { Item1 = item.Stundenzahl, Item2 = LlFieldType.Numeric };
                    parameters["Unterrichtszeiten.AnzahlWochenstunden"] = (decimal)parameters["Unterrichtszeiten.AnzahlWochenstunden"] + (decimal)item.Stundenzahl.Value;
                    parameters["Unterrichtszeiten.Samstag.UnterrichtVon"] = new WritableTuple<dynamic, LlFieldType>() { Item1 = item.Unterrichtszeit.Von, Item2 = LlFieldType.Date };
                    parameters["Unterrichtszeiten.Samstag.UnterrichtBis"] = new WritableTuple<dynamic, LlFieldType>() { Item1 = item.Unterrichtszeit.Bis, Item2 = LlFieldType.Date };
                    parameters["Unterrichtszeiten.Samstag.PauseVon"] = new WritableTuple<dynamic, LlFieldType>() { Item1 = item.Pausenzeit.Von, Item2 = LlFieldType.Date };
                    parameters["Unterrichtszeiten.Samstag.PauseBis"] = new WritableTuple<dynamic, LlFieldType>() { Item1 = item.Pausenzeit.Bis, Item2 = LlFieldType.Date };
                    break;
                case WochentagEnum.Sonntag:
                    parameters["Unterrichtszeiten.Sonntag.AnzahlStunden"] = new WritableTuple<dynamic, LlFieldType>() { Item1 = item.Stundenzahl, Item2 = LlFieldType.Numeric };
                    parameters["Unterrichtszeiten.AnzahlWochenstunden"] = (decimal)parameters["Unterrichtszeiten.AnzahlWochenstunden"] + (decimal)item.Stundenzahl.Value;
                    parameters["Unterrichtszeiten.Sonntag.UnterrichtVon"] = new WritableTuple<dynamic, LlFieldType>() { Item1 = item.Unterrichtszeit.Von, Item2 = LlFieldType.Date };
                    parameters["Unterrichtszeiten.Sonntag.UnterrichtBis"] = new WritableTuple<dynamic, LlFieldType>() { Item1 = item.Unterrichtszeit.Bis, Item2 = LlFieldType.Date };
                    parameters["Unterrichtszeiten.Sonntag.PauseVon"] = new WritableTuple<dynamic, LlFieldType>() { Item1 = item.Pausenzeit.Von, Item2 = LlFieldType.Date };
                    parameters["Unterrichtszeiten.Sonntag.PauseBis"] = new WritableTuple<dynamic, LlFieldType>() { Item1 = item.Pausenzeit.Bis, Item2 = LlFieldType.Date };
                    break;
            }
        }

        // Lehrmittel linked to this Auftrag are printed unless the Lehrmittel is missing or marked
        // deleted.
        var allLehrmittel = db.AuftraegeLehrmittel.Where(l => l.AuftragID == ActAuftragID && l.Lehrmittel != null && l.Lehrmittel.TechDaten.Geloescht == false).Select(l => l.Lehrmittel).ToArray();

        // Kursart and Kursabschnitt are taken from the view model's current InGeDaten, while the
        // lesson times come from the database.
        var inge = ViewModel.InGeDaten;
        // Kursart and Kursabschnitt are printed with their display names; a value that is not set
        // yet is printed empty.
        var kursart = inge.Kursart.HasValue ? seltania.controlsWPF.ValueConverter.EnumToDisplayAttributeConverter.Instance.Convert((BamfKursarten)inge.Kursart.Value).Name : null;
        var kursabschnitt = inge.Kursabschnitt.HasValue ? seltania.controlsWPF.ValueConverter.EnumToDisplayAttributeConverter.Instance.Convert((BamfKursabschnitte)inge.Kursabschnitt.Value).Name : null;
        // Kursart and Kursabschnitt are given to the report both as parameters and as fields on
        // the data object below.
        parameters.Add("Kursart", kursart);
        parameters.Add("Kursabschnitt", kursabschnitt);

        base.Print(PrintDocument.Lehrmittel, new { Lehrmittel = allLehrmittel, Unterrichtszeiten = allUnterrichtszeiten, Kursabschnitt = kursabschnitt, Kursart = kursart },
            navigationProperties, parameters, Preview, Design);
    }
}
/// <summary>
/// Klasse zur Repräsentation einer Kategorie mit allen zugehörigen ExtendedLehrmitteln.
/// </summary>
public class NestedKategorie
{
    /// <summary>
    /// Group key taken from Lehrmittel.Kategorie. Lehrmittel with no category end up together in
    /// one group with this key set to null.
    /// </summary>
    public string Kategorie { get; set; }
    /// <summary>
    /// Members of the category, sorted by Bezeichnung. Each one is given the page's db context
    /// before its group is reported from the background load.
    /// </summary>
    public List<ExtendedLehrmittel> ExtendedLehrmittel { get; set; }
}

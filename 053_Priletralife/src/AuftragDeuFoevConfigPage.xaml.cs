/*
 * Edits the language-course data of the currently active order: the weekly teaching times per
 * weekday and the teaching materials held by the view model. Loading starts on the UI thread by
 * checking the order type, then fetches or creates the order's InGe data record on a background
 * worker and pads it with one teaching-time row per weekday. The completion step hands that record
 * to the view model. Saving checks each weekday row, copies the view model back into the entity
 * and commits through the shared context under dbLock, marking dependent pages for reload. The
 * page turns read-only when the active order is archived.
 */
using DevExpress.Data.Filtering;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure;
using Raldero.Types.Enums;
using Priletra.life.Content.Auftrag;
using Priletra.life.data.EntityClasses;
using Priletra.life.Resources;
using Priletra.Navigator;


namespace Priletra.life;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;

/// <summary>
/// Page-Klasse Auftrag - Sprach-(Kurs)daten
/// </summary>
public partial class AuftragDeuFövConfigPage : BasePage
{
    #region Constructor

    public AuftragDeuFövConfigPage()
    {
        InitializeComponent();
        // The view model is taken from the DataContext that the XAML markup sets, so
        // InitializeComponent must run before this line.
        ViewModel = (AuftragDeuFövConfigViewModel)DataContext;
    }

    #endregion Constructor

    #region Specialities

    /// <summary>
    /// Ignores both arguments and returns the same value as the instance override below.
    /// </summary>
    public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
    {
        return PageRightZuständigkeitart.BildungsträgerUndAuftraggeber;
    }

    public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
    {
        return PageRightZuständigkeitart.BildungsträgerUndAuftraggeber;
    }

    protected override void ActivateActionMenu()
    {
        // Save-and-close and cancel go through the base page handlers, while the remaining items
        // bind directly to the Lehrmittel commands of the view model.
        AddMenuItem((s, e) => CloseAndSaveActionMenu(null, null), "Speichern & schließen", Icons.Save, false, BasePageCore.IconColors.Black, BasePageCore.IconColors.White);
        AddMenuItem((s, e) => CancelActionMenu(null, null), "Abbrechen", Icons.Delete, false, BasePageCore.IconColors.Red, BasePageCore.IconColors.White);
        AddMenuItem(ViewModel.Lehrmittel.AddCommand, "Neues Lehrmittel hinzufügen", Icons.Add, true, BasePageCore.IconColors.Black, BasePageCore.IconColors.White);
        AddMenuItem(ViewModel.Lehrmittel.EditCommand, "Gewähltes Lehrmittel bearbeiten", Icons.Edit, false, BasePageCore.IconColors.Green, BasePageCore.IconColors.White);
        AddMenuItem(ViewModel.Lehrmittel.DuplicateCommand, "Gewähltes Lehrmittel duplizieren", Icons.Duplicate, false, BasePageCore.IconColors.Yellow, BasePageCore.IconColors.White);
        AddMenuItem(ViewModel.Lehrmittel.DeleteCommand, "Gewählte Lehrmittel löschen", Icons.Delete, false, BasePageCore.IconColors.Red, BasePageCore.IconColors.White);
    }

    public static string GetTitle()
    {
        return "Sprachkursdaten";
    }

    #endregion Specialities

    #region Fields
    private readonly AuftragDeuFövConfigViewModel ViewModel;
    private int ActAuftragID;
    #endregion

    #region Properties

    private Auftraege _ActAuftrag;
    /// <summary>
    /// The setter raises IsReadOnlyHasChanged because IsReadOnly depends on the Archiviert flag of
    /// this order.
    /// </summary>
    private Auftraege ActAuftrag
    {
        get => _ActAuftrag;
        set
        {
            _ActAuftrag = value;
            IsReadOnlyHasChanged();
        }
    }

    public override bool IsReadOnly
    {
        // A null order never makes the page read-only by itself, so only the base state counts
        // until loading completes.
        get => base.IsReadOnly || ActAuftrag != null && ActAuftrag.TechDaten.Archiviert;
    }

    public override string ReadOnlyReason
    {
        // When the base page is not read-only, the archive flag is the only remaining cause for
        // IsReadOnly, so the archive message is returned; otherwise the base reason wins.
        get => !base.IsReadOnly ? Strings.DieserAuftragWurdeArchiviert : base.ReadOnlyReason;
    }

    #endregion Properties

    #region LoadSave

    protected override bool LoadDataAsyncBegin(object Argument)
    {
        ViewModel.SetBusy("Sprachkursdaten werden abgerufen...");
        // The ID is captured once so that the background load and the completion check both refer
        // to the same order, even if the active order changes meanwhile.
        ActAuftragID = AuftragContainer.AktivAuftragID;

        // The order must exist and carry the type code DeuFöV; otherwise the user is told and the
        // page is closed.
        if (!db.Auftraege.Any(a => a.ID == ActAuftragID && a.Typ.Kuerzel == "DeuFöV"))
        {
            Msg.Show("Sprachkursdaten bearbeiten", "Der Auftrag ist kein Sprachkurs", "Die Sprachkursdaten werden bei dem aktuellen Auftragstyp nicht unterstützt. Falls Sie die Sprachkursdaten dennoch nutzen wollen, bedarf es einer Änderung des Auftragtyps.");
            ClosePage(false);
        }

        ViewModel.Clear();
        return true;
    }

    protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
    {
        // Every access to the shared context on the worker thread is wrapped in dbLock.
        RenewContext(worker);
        AuftraegeInGeDaten InGeDaten;

        lock (dbLock)
        {
            InGeDaten = db.AuftraegeInGeDaten
                .Include(x => x.Unterrichtszeiten)
                .SingleOrDefault(IngeDaten => IngeDaten.Auftrag.ID == ActAuftragID);
        }

        // A missing record is created and saved at once, so the returned entity is already stored
        // under this order.
        if (InGeDaten == null)
        {
            // Sollte mit dem Anlegen des Auftrags angelegt worden sein
            InGeDaten = new AuftraegeInGeDaten()
            {
                AuftragID = ActAuftragID
            };
            lock (dbLock)
            {
                db.AuftraegeInGeDaten.Add(InGeDaten);
                db.SaveChanges();
            }
        }

        // Each weekday value from 0 through Sonntag that has no row gets an empty one; these rows
        // are only added to the context here and are written later by SaveData once the context
        // reports changes.
        for (WochentagEnum DayCount = 0; DayCount <= WochentagEnum.Sonntag; DayCount++)
        {
            if (!InGeDaten.Unterrichtszeiten.Any(U => U.Wochentag == (int)DayCount))
            {
                var NewUnterrichtszeit = new AuftraegeInGeDatenUnterrichtszeiten
                {
                    InGeDaten = InGeDaten,
                    Wochentag = (int)DayCount,
                };
                lock (dbLock)
                {
                    db.AuftraegeInGeDatenUnterrichtszeiten.Add(NewUnterrichtszeit);
                }
            }
        }
        return InGeDaten;
    }

    protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
    {
    }

    protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
    {
        if (Exception != null)
        {
            // Ignore clears the busy state like Cancel and returns true without applying data;
            // Retry returns false so the load is run again.
            switch (Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.Retry | MsgButtons.Cancel | MsgButtons.IgnoreAndContinue, MsgIcons.Error, MsgResult.Cancel, Exception))
            {
                case MsgResult.Ignore:
                case MsgResult.Cancel:
                    ViewModel.ClearBusy();
                    break;
                case MsgResult.Retry:
                    return false;
            }
        }
        else
        {
            // The view model receives the record before the busy state is cleared, so the page
            // never shows stale rows as ready.
            if (LoadedData != null) ViewModel.ApplyInGeDaten((AuftraegeInGeDaten)LoadedData);
            // The archive state is taken from the active order only if it is still the order that
            // was loaded.
            if (ActAuftragID == AuftragContainer.AktivAuftragID)
            {
                ActAuftrag = AuftragContainer.AktivAuftrag;
            }
            ViewModel.ClearBusy();
        }

        return true;
    }

    protected override bool SaveData(bool Cancel, bool Closing = false)
    {
        // The loop ends only through a return; the retry branch of the catch block runs validation
        // and saving again.
        while (true) // Wiederholen, falls das Speichern fehlschlägt
		    try
		    {
                // Cancelling discards edits and reports success without writing anything.
                if (Cancel) return true;

                foreach (var Unterrichtszeit in ViewModel.Unterrichtszeiten.ToList())
                {
                    // A row passes when Von, Bis and Stundenzahl are all set or all empty; break
                    // times play no part in this check. For example, Von and Bis set with
                    // Stundenzahl empty opens the dialog.
                    if ((Unterrichtszeit.UnterrichtszeitVon != null
                     && Unterrichtszeit.UnterrichtszeitBis != null
                     && Unterrichtszeit.Stundenzahl != null)
                     || (Unterrichtszeit.UnterrichtszeitVon == null
                     && Unterrichtszeit.UnterrichtszeitBis == null
                     && Unterrichtszeit.Stundenzahl == null)) continue;

                    var DayName = EnumHelper<WochentagEnum>.GetDisplayName(Unterrichtszeit.Wochentag);
                    switch (Msg.Show("Unterrichte", "Unterricht nicht vollständig", $"Zum {DayName} wurden Daten unvollständig angegeben.<br/>Achten Sie darauf, dass der Unterricht und die Stunden Pflichtfelder sind. Des Weiteren müssen Unterrichtsbeginn und -ende, sowie Pausenbeginn und -ende immer zusammen eingetragen werden. Dabei sind Pausenzeiten optional.<br/><br/>Möchten Sie die Werte korrigieren oder diesen Unterrichtstag löschen?",
                        new MsgCustomButtons { MsgButtons = MsgButtons.Save | MsgButtons.Cancel, Button1Content = "Wochentag löschen", Button2Content = "Werte korrigieren" }
                    ))
                    {
                        // "Werte korrigieren" returns false and keeps the page open for editing;
                        // any other result falls through and empties the whole row, break times
                        // included.
                        case MsgResult.Button2:
                            Cancel = true;
                            return false;
                    }
                    Unterrichtszeit.Stundenzahl = null;
                    Unterrichtszeit.UnterrichtszeitVon = null;
                    Unterrichtszeit.UnterrichtszeitBis = null;
                    Unterrichtszeit.PausenzeitVon = null;
                    Unterrichtszeit.PausenzeitBis = null;
                }

                // Copies the view model into the tracked entity before change detection, so the
                // edits are visible to HasChanges.
                ViewModel.WriteValues(ViewModel.OriginalItem);
                lock (dbLock)
                {
                    // The entity is saved and the order and course-report pages are marked for
                    // reload only when something actually changed.
                    if (db.HasChanges(true))
                    {
                        db.SaveChanges();
                        MustReload(typeof(Content.Auftrag.Stammdaten.AuftraegeBearbeitenPage));
                        MustReload(typeof(KursmeldungenPage));
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // Ignore reports success without saving, Cancel reports failure, and any other
                // answer repeats the whole loop.
                switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.IgnoreCancelRetry, MsgIcons.Error, MsgResult.Cancel, ex))
                {
                    case MsgResult.IgnoreAndContinue:
                        return true;
                    case MsgResult.Cancel:
                        return false;
                    default: continue;
                }
            }

    }

    public override void Print(bool Preview, bool Design)
    {
        var PrintModel = ViewModel.PreparePrintData();
        var NavigationProperties = new Raldero.Reporting.DataProviders.EntityDataProvider.EntityDataProvider.NavigationProperties("Sprachkursdaten");
        var Parameter = new Dictionary<string, object>();

        // The navigation properties tell the entity data provider which related collections to
        // load for the report.
        NavigationProperties.Add(nameof(AuftraegeInGeDaten.Unterrichtszeiten));
        NavigationProperties.Add("Lehrmittel");

        // Parameter setzen
        Parameter.Add("Kursart", PrintModel.KursartAnzeige);
        Parameter.Add("Kursausprägung", PrintModel.KursausprägungAnzeige);

        Print(PrintDocument.Sprachkursdaten, PrintModel, NavigationProperties, Parameter, Preview, Design);
    }

    #endregion LoadSave
}

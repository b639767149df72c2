/*
 * Loads participant rows of type TeilnehmerAnschrift from a QlDataContext into an observable
 * collection for a grid, and exports them through Excel templates. LoadData clears the collection
 * and awaits LoadDataAsync. For the measure, member and case group kinds, LoadDataAsync hands off
 * to a dedicated loader and returns. Otherwise it concatenates a section query with a
 * progress-stage query, narrows the result in memory by status and entry rules, and enriches the
 * same row objects with addresses and primary supervisors. ExcelTemplateExport lets the user pick
 * a template, builds an export model from the selected or all rows, saves it to a temp file and
 * opens that file.
 */
using ViewModelBase = Raldero.Components.UI.ViewModelBase;
using Microsoft.EntityFrameworkCore;
using Microsoft.OData.Client;
using Priletra.life.Content;
using Priletra.life.Content.Library.Templates;
using Priletra.life.Content.Library.Vorlagenverwaltung.Editor;
using Priletra.life.Content.Library.Vorlagenverwaltung.Excel;
using Priletra.life.Content.Library.Vorlagenverwaltung.TemplateDocs;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.OData.Client.Data.Aufträge;
using Priletra.life.OData.Client.Data.Common;
using Priletra.life.OData.Client.Data.Teilnehmer;
using Priletra.life.Resources;
using Raldero.Components.BaseClasses;
using Raldero.Components.Controls.Toolbar;
using Raldero.Components.Dialogs;
using Raldero.Components.Helpers;
using Raldero.Components.ServiceLocator;
using Raldero.Components.UI;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;
using Raldero.Types.Interfaces;
using Raldero.Tokens;
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Core.ServerMode;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Layout.Core;
using DevExpress.XtraRichEdit.Compatibility.System.Text;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Priletra.life.Types.Charts;
using QlDataContext = Priletra.life.OData.Client.Data.Common.QlDataContext;
using Leistungsarten = Priletra.life.OData.Client.Data.Common.Leistungsarten;

namespace Priletra.life
{
    /// <summary>
    /// View-model behind the participant grid. Every filtering step replaces the Teilnehmer
    /// collection instead of editing it, so each step raises a property-change notification for
    /// bound views.
    /// </summary>
    public class TeilnehmerPageViewModel : ViewModelBase
    {
        protected override bool ChangeTrackingEnabled { get { return false; } }

        public List<GridColumn> CustomAddedColumns { get; set; } = new();

        TeilnehmerPage.TeilnehmerAnschrift _SelectedItem;
        /// <summary>
        /// Defaults to true, while ShowAuftragName defaults to false. Both setters raise Changed
        /// even when the new value equals the old one.
        /// </summary>
        bool _HideAuftrag = true;
        bool _ShowAuftragName = false;

        /// <summary>
        /// Starts as an empty collection, so Clear and AddRange work before the first load.
        /// LoadDataAsync later swaps in new instances through the Teilnehmer setter.
        /// </summary>
        ObservableCollection<TeilnehmerPage.TeilnehmerAnschrift> _Teilnehmer = new ObservableCollection<TeilnehmerPage.TeilnehmerAnschrift>();
        /// <summary>
        /// The readonly reference keeps SelectedItems pointing at one instance for its whole
        /// lifetime. The property exposes it only as IEnumerable, so consumers cannot add to it
        /// through the property.
        /// </summary>
        readonly ObservableCollection<TeilnehmerPage.TeilnehmerAnschrift> _SelectedItems = new();

        #region Props
        public bool HideAuftrag { get { return _HideAuftrag; } set { _HideAuftrag = value; Changed("HideAuftrag"); } }
        public bool ShowAuftragName { get { return _ShowAuftragName; } set { _ShowAuftragName = value; Changed("ShowAuftragName"); } }

        /// <summary>
        /// LoadDataAsync assigns this property several times in a row. Each assignment replaces the
        /// instance and raises Changed("Teilnehmer"), so bindings must re-read the property rather
        /// than hold on to the old collection.
        /// </summary>
        public ObservableCollection<TeilnehmerPage.TeilnehmerAnschrift> Teilnehmer { get { return _Teilnehmer; } set { _Teilnehmer = value; Changed("Teilnehmer"); } }
        public TeilnehmerPage.TeilnehmerAnschrift SelectedItem { get { return _SelectedItem; } set { _SelectedItem = value; Changed("SelectedItem"); } }
        public IEnumerable<TeilnehmerPage.TeilnehmerAnschrift> SelectedItems => _SelectedItems;
        #endregion Props

        #region Methods
        /// <summary>
        /// async void, so callers cannot await it, and an exception after the first await is not
        /// returned to them. Rows and busy state come from the ViewModel argument, not from this
        /// instance. The order is: list matching templates, let the user choose one, build the
        /// preview from the export model, save, open. It stops quietly when the user picks no
        /// template.
        /// </summary>
        public async void ExcelTemplateExport(Auftraege Auftrag, int? AbschnittID, TeilnehmerPageViewModel ViewModel)
        {
            // Restricts the manager to templates registered for the AuftragTnListe usage.
            // LoadData(null) fills Items, which the next check reads.
            TemplateManagerPageViewModel TemplateManager = new TemplateManagerPageViewModel(true, TemplateUsageType.AuftragTnListe);
            TemplateManager.LoadData(null);
            // With no usable template, the user only sees the message box: no dialog opens and no
            // file is written.
            if (TemplateManager.Items.Count == 0)
            {
                Msg.Show("Vorlagenmanager", "Vorlagen nicht verfügbar",
                    "Es liegen im Moment keine Vorlagen vor, die für die Tn-Liste verwendet werden können.<br/><br/>Vorlagen müssen mit Hilfe des Vorlagenmanagers konfiguriert werden, bevor Sie hier einsetzbar sind.<br/>Informieren Sie ggfs. Ihren Administrator hierüber.",
                    MsgButtons.OK, MsgIcons.None, MsgResult.None, null);
            }
            else if (OpenTemplate(TemplateManager))
            {
                // The preview is awaited before the busy indicator appears. It receives the export
                // model and a dialog service, so the template can ask which sheet to fill.
                await TemplateManager.UpdateDataPreview(new TemplateDataSettings
                {
                    TnListeSettings = CreateExportModel(Auftrag, AbschnittID, ViewModel),
                    SheetSelectionDialogService = GetDialogService("SheetSelectionDialog")
                });
                // ClearBusy below is reached only after both SaveDocument and the navigation
                // command return.
                ViewModel.SetBusy("Excel-Datei wird gespeichert...", true);
                // The file goes into a "Priletra.life.Spreadsheet" subfolder of the temp path,
                // which EnsureDirectory creates if needed. The name is the template's Bezeichnung
                // made filename-safe, a hyphen, a ddMMyyyy-HHmmss stamp (8 digits, hyphen, 6
                // digits), then the template's Excel extension. Two exports of the same template
                // within one second therefore get the same name.
                string FileName = Path.Combine(FileSystemHelper.EnsureDirectory(Path.GetTempPath(), "Priletra.life.Spreadsheet"),
                    $"{TemplateManager.SelectedItem.Bezeichnung.AsFilenameName()}-{DateTime.Now:ddMMyyyy-HHmmss}{TemplateManager.SelectedItem.GetSaveExcelFileExtension()}");
                TemplateManager.SaveDocument(FileName);
                // Hands the saved path to the external-link command so the file is opened.
                MainModule.NavigateExternLinkCommand.Execute(FileName);
                ViewModel.ClearBusy();
            }
        }

        /// <summary>
        /// Chooses which rows to export and which id kind the tokenizer receives. If any chosen row
        /// lacks a TvID, only rows without TvID are exported, keyed by section ID. Otherwise all
        /// rows are exported, keyed by TvID. Example: rows A (TvID null, ID 5) and B (TvID 7) give
        /// Liste [A], TokenizerIDs [5], Abschnitt. Rows B (7) and C (9) give [7, 9], Teilnahme. An
        /// empty row set takes the else branch and yields empty arrays with Teilnahme.
        /// </summary>
        private TnListeExportModel CreateExportModel(Auftraege Auftrag, int? AbschnittID, TeilnehmerPageViewModel ViewModel)
        {
            // Referenzdatum is today's date with the time part removed, and the export is marked
            // as non-incremental.
            TnListeExportModel Model = new TnListeExportModel { IsIncremental = false, Auftrag = Auftrag, Referenzdatum = DateTime.Now.Date };
            // The selection is used only when more than one row is selected. With one row
            // selected, or with a null selection (null > 1 is false), the whole Teilnehmer list is
            // exported.
            TeilnehmerPage.TeilnehmerAnschrift[] Rows = (ViewModel.SelectedItems?.Count() > 1 ? ViewModel.SelectedItems : ViewModel.Teilnehmer).ToArray();
            if (Rows.Any(t => !t.TvID.HasValue))
            {
                // Rows that carry a TvID are dropped here, so a mixed list never exports
                // progress-stage rows next to section rows.
                Rows = Rows.Where(t => !t.TvID.HasValue).ToArray();
                Model.Liste = Rows.Select(t => new TnListeExportRowModel(t)).ToArray();
                Model.TokenizerIDs = Rows.Select(t => t.ID).ToArray();
                Model.TokenizerReferenceType = ReferenceType.Abschnitt;
            }
            else
            {
                // Every row in this branch has a TvID, so this Where keeps all rows, and
                // GetValueOrDefault below never falls back to its default.
                Rows = Rows.Where(t => t.TvID.HasValue).ToArray();
                Model.Liste = Rows.Select(t => new TnListeExportRowModel(t)).ToArray();
                Model.TokenizerIDs = Rows.Select(t => t.TvID.GetValueOrDefault()).ToArray();
                Model.TokenizerReferenceType = ReferenceType.Teilnahme;
            }
            return Model;
        }

        /// <summary>
        /// Stores the dialog's result in SelectedItem before testing it, because
        /// ExcelTemplateExport later reads Bezeichnung and the file extension from SelectedItem. A
        /// null result returns false, which ends the export.
        /// </summary>
        private bool OpenTemplate(TemplateManagerPageViewModel TemplateManager)
        {
            TemplateManager.SelectedItem = TemplateManager.OpenTemplateByDialog(GetDialogService("OpenTemplateDialog"));
            return TemplateManager.SelectedItem is not null;
        }

        /// <summary>
        /// ObservableCollection.Clear already raises a collection reset. The extra Changed call
        /// also notifies listeners of the Teilnehmer property itself.
        /// </summary>
        public void Clear()
        {
            Teilnehmer.Clear();
            Changed("Teilnehmer");
        }

        /// <summary>
        /// Adds items one at a time, so each item raises its own CollectionChanged event. A null
        /// list throws when the foreach starts.
        /// </summary>
        public void AddRange(List<TeilnehmerPage.TeilnehmerAnschrift> TnList)
        {
            foreach (TeilnehmerPage.TeilnehmerAnschrift item in TnList)
            {
                Teilnehmer.Add(item);
            }
        }
        /// <summary>
        /// Fire-and-forget wrapper around LoadDataAsync. Clear runs synchronously before the first
        /// await, so old rows disappear at once, and the caller cannot wait for or catch failures
        /// of the load.
        /// </summary>
        public async void LoadData(int[] ids, bool useFilter, int[] exceptTnIds, bool needsEmawAktiv,
            GruppenZuordnung? modus, int[] exceptTvIds, GruppenArt art,
            Teilnahmestatus[] onlyTnStatusOrEquivalent, bool needToCheckNachbearbeitung)
        {

            Clear();
            await LoadDataAsync(ids, useFilter, exceptTnIds, needsEmawAktiv, modus, exceptTvIds, art, onlyTnStatusOrEquivalent, needToCheckNachbearbeitung);
        }

        /// <summary>
        /// Statuses that keep a participant visible, and not privacy-relevant, while the end date
        /// lies inside the follow-up window. Stored as ints because they are compared with integer
        /// status columns inside the queries.
        /// </summary>
        private static readonly int[] NachbearbeitungStatus = [(int)Teilnahmestatus.Beendet, (int)Teilnahmestatus.Aktiv, (int)Teilnahmestatus.Wartet];

        /// <summary>
        /// Loads rows for the given group kind. For measure, member and case kinds it returns
        /// straight after the dedicated loader, so those rows skip the status filter, the useFilter
        /// step and the address and supervisor enrichment. For any other kind, modus only chooses
        /// the column that ids is matched against.
        /// </summary>
        public async Task LoadDataAsync(int[] ids, bool useFilter, int[] exceptTnIds, bool needsEmawAktiv, GruppenZuordnung? modus,
            int[] exceptTvIds, GruppenArt art, Teilnahmestatus[] onlyTnStatusOrEquivalent,
            bool needToCheckNachbearbeitung)
        {
            {
                using QlDataContext Qlc = new ();

                // Cutoff for the follow-up window: now minus the configured number of days.
                // Example: a setting of 30 gives a point in time 30 days ago. Any row whose end
                // date falls at or after that point counts as still inside the window.
                DateTime NachbearbeitungSeit = DateTime.Now.AddDays(-Qlc.Einstellungens.Key(EinstellungsSektion.PersonenAnzeigeProzess,
                    EinstellungsEintrag.DatenschutzNachbearbeitungAbTeilnahmeEndeTage).Wert.AsInt());
                // modus.Value throws InvalidOperationException when modus is null, so modus is
                // required for these three kinds.
                if (art == GruppenArt.Maßnahmeart)
                {
                    Teilnehmer = new ObservableCollection<TeilnehmerPage.TeilnehmerAnschrift>(await GruppenArtMaLoadMethodenAsync(modus.Value, ids, exceptTvIds));
                    return;
                }
                else if (art == GruppenArt.Mitglied)
                {
                    // exceptTnIds is passed as the member-id list, and the member loader uses it
                    // to find addresses to exclude.
                    Teilnehmer = new ObservableCollection<TeilnehmerPage.TeilnehmerAnschrift>(await GruppenArtMitgliederLoadMethodenAsync(modus.Value, ids, exceptTnIds));
                    return;
                }
                else if (art == GruppenArt.Fall)
                {
                    Teilnehmer = new ObservableCollection<TeilnehmerPage.TeilnehmerAnschrift>(await GruppenArtFälleLoadMethodenAsync(modus.Value, ids, exceptTvIds));
                    return;
                }

                int[] OnlyStatusInts = onlyTnStatusOrEquivalent?.Select(x => (int)x).ToArray();
                bool FilterAktiv = needsEmawAktiv;
                int WartetStatusInt = (int)Teilnahmestatus.Wartet;

                // Section rows must not be cancelled and must be active, waiting, or inside the
                // follow-up window with a stored or computed status from NachbearbeitungStatus.
                // Excluded participant and stage ids are removed. With NachFirmenadressenID, ids
                // is matched against FirmenadressenID, where null becomes 0 and so never matches.
                // Otherwise it is matched against AbschnittID. With needsEmawAktiv, an active row
                // whose section has EmawGesperrt set needs EmawGesperrt 0, and every other row
                // needs emaw_aktiv 1. Stage rows follow the same rules using their own status and
                // additionally set TvID. The ObservableCollection constructor runs the
                // concatenated query synchronously.
                Teilnehmer = new ObservableCollection<TeilnehmerPage.TeilnehmerAnschrift>(Qlc.PersonenAbschnittsSet.Where(a => !a.TAAufgehobenTag.HasValue
                                    && (a.Teilnehmer.Status == (int)Teilnahmestatus.Aktiv || a.Teilnehmer.Status == (int)Teilnahmestatus.Wartet
                                    || (NachbearbeitungSeit <= QlSqlFunctions.DateTimeAdd(DateInterval.Day, 0, a.Teilnehmer.Teilnehmerende)
                                        && (NachbearbeitungStatus.Contains(a.Teilnehmer.Status) ||
                                            NachbearbeitungStatus.Contains(CleExpressions.PersonenAbschnitteQE_fnTeilnehmerStatus(a))))
                                    || (!(onlyTnStatusOrEquivalent ?? new[] { Teilnahmestatus.Aktiv, Teilnahmestatus.Wartet }).Except(
                                        new[] { Teilnahmestatus.Aktiv, Teilnahmestatus.Wartet }).Any() &&
                                        OnlyStatusInts.Contains(CleExpressions.PersonenAbschnitteQE_fnTeilnehmerStatus(a))))
                                    && (exceptTnIds == null || !exceptTnIds.Contains(a.TeilnehmerId))
                                    && (ids == null || ids.Contains(modus == GruppenZuordnung.NachFirmenadressenID ? a.FirmenadressenID ?? 0 : a.AbschnittID))
                                    && (exceptTvIds == null || a.Teilnehmerverlauf == null || !exceptTvIds.Contains(a.Teilnehmerverlauf.ID))
                                    && (!needsEmawAktiv || (a.Abschnitt.EmawGesperrt.HasValue
                                        && a.Teilnehmer.Status == (int)Teilnahmestatus.Aktiv
                                            ? a.Abschnitt.EmawGesperrt.Value == 0
                                            : a.emaw_aktiv == 1)
                                        )).Select(a =>
                                            new TeilnehmerPage.TeilnehmerAnschrift
                                            {
                                                AbschnittsDauer = a.AbschnittsDauer,
                                                Anrede = a.Anrede.HasValue ? a.AnredeType.Name : "",
                                                AuftragID = a.AuftragsID,
                                                AktenzeichenStatus = a.AktenzeichenStatus,
                                                AuftragÜberschrift = a.Auftrag.Ueberschrift,
                                                Bezeichnung = a.Bezeichnung,
                                                Ende = a.TAEnde ?? a.Teilnehmer.Teilnehmerende,
                                                EntlassungsGrund = a.EntlassungsGrund,
                                                EntlassungsgründeID = a.EntlassungsgründeID.HasValue ? a.Entlassungsgründe.Name : "",
                                                Firmenadresse = a.FirmenadressenID ?? 0,
                                                ID = a.AbschnittID,
                                                LeistungID = a.LeistungID,
                                                Leistungstage = a.LeistungID.HasValue && a.Leistungen.LeistungsartenID == (int)Leistungsarten.Leistungstage &&
                                                    a.Beginn.HasValue? 1 : 0,
                                                MaßnahmenID = a.Auftrag.MaßnahmenID,
                                                Maßnahmenummer = a.Auftrag.Maßnahmenummer,
                                                Massnahmetitel = a.Auftrag.Ueberschrift,
                                                Massnahmebetreuer = a.Mitarbeiter.KürzelKomputed,
                                                Nachname = a.Nachname,
                                                NichtDatenschutzrelevant =
                                                    a.Teilnehmer.Status == (int)Teilnahmestatus.Aktiv || a.Teilnehmer.Status == (int)Teilnahmestatus.Wartet
                                            || (NachbearbeitungSeit <= a.Teilnehmer.Teilnehmerende
                                                && (NachbearbeitungStatus.Contains(a.Teilnehmer.Status) ||
                                                    NachbearbeitungStatus.Contains(CleExpressions.PersonenAbschnitteQE_fnTeilnehmerStatus(a)))) ? false : true,
                                                Organisation = a.Firmenadressen.Firmenanschrifts.FirstOrDefault() != null ? a.Firmenadressen.Firmenanschrifts.FirstOrDefault().OrganisationKurz : "",
                                                AnsprechpartnerID = (a.KontaktpersonenID ?? 0),
                                                PNID = a.PersonenStammID,
                                                PAID = a.FirmenadressenID,
                                                Postleitzahl = a.FirmenadressenID != null ? a.Firmenadressen.Firmenanschrifts.FirstOrDefault().PLZ : "",
                                                Ort = a.FirmenadressenID != null ? a.Firmenadressen.Firmenanschrifts.FirstOrDefault().Ort : "",
                                                Typ = a.FaArt,
                                                TnGesamtHonorar = a.TeilnehmerGesamtHonorar,
                                                TnGesamtZahlung = a.TeilnehmerZahlungsart,
                                                TnGesamtZahlungHonorarDavon = null,
                                                TnGesamtZahlungUVTDavon = null,
                                                TnId = a.TeilnehmerId,
                                                Vorname = a.Vorname,
                                                Zahlung = 0,
                                            })
            .Concat(Qlc.PersonenAbschnitteTeilnehmerverlaufsets.Where(tv => !tv.Teilnehmerverläufe.Abschnitt.TAAufgehobenTag.HasValue
                &&    (tv.Status == (int)Teilnahmestatus.Aktiv || tv.Status == (int)Teilnahmestatus.Wartet
                    || (NachbearbeitungSeit <= tv.Teilnehmerende && (NachbearbeitungStatus.Contains(tv.Status))))
                && (exceptTnIds == null || !exceptTnIds.Contains(tv.PersonenAbschnitts.TeilnehmerId))
                && (ids == null || ids.Contains(modus == GruppenZuordnung.NachFirmenadressenID ? tv.PersonenAbschnitts.FirmenadressenID ?? 0 : tv.Teilnehmerverläufe.AbschnittID))
                && (exceptTvIds == null || !exceptTvIds.Contains(tv.Teilnehmerverläufe.ID))
                && (!needsEmawAktiv || (tv.PersonenAbschnitts.Abschnitt.EmawGesperrt.HasValue
                    && tv.Status == (int)Teilnahmestatus.Aktiv
                    ? tv.PersonenAbschnitts.Abschnitt.EmawGesperrt.Value == 0 : tv.PersonenAbschnitts.emaw_aktiv == 1)
                )
                ).Select(tv => new TeilnehmerPage.TeilnehmerAnschrift()
                {
                    AbschnittsDauer = tv.AbschnittsDauer,
                    Anrede = tv.PersonenAbschnitts.Anrede.HasValue ? tv.PersonenAbschnitts.AnredeType.Name : "",
                    AuftragID = tv.AuftragsID,
                    AktenzeichenStatus = tv.AktenzeichenStatus,
                    AuftragÜberschrift = tv.Teilnehmerverläufe.Abschnitt.Auftrag.Ueberschrift,
                    Bezeichnung = tv.PersonenAbschnitts.Bezeichnung,
                    Ende = tv.Teilnehmerende ?? tv.PersonenAbschnitts.Teilnehmer.Teilnehmerende,
                    EntlassungsGrund = tv.EntlassungsGrund,
                    EntlassungsgründeID = tv.PersonenAbschnitts.EntlassungsgründeID.HasValue ? tv.PersonenAbschnitts.Entlassungsgründe.Name : "",
                    Firmenadresse = tv.PersonenAbschnitts.FirmenadressenID ?? 0,
                    ID = tv.PersonenAbschnitts.AbschnittID,
                    TvID = tv.Teilnehmerverläufe.ID,
                    TnVerlaufStufenId = tv.ID,
                    LeistungID = tv.PersonenAbschnitts.LeistungID,
                    Leistungstage = tv.PersonenAbschnitts.Leistungen.LeistungsartenID == (int)Leistungsarten.Leistungstage &&
                        tv.RealerZeitraumVon.HasValue ? 1 : 0,
                    MaßnahmenID = tv.PersonenAbschnitts.Abschnitt.Auftrag.MaßnahmenID,
                    Maßnahmenummer = tv.PersonenAbschnitts.Abschnitt.Auftrag.Maßnahmenummer,
                    Massnahmetitel = tv.Teilnehmerverläufe.Abschnitt.Auftrag.Ueberschrift,
                    Massnahmebetreuer = tv.Teilnehmerverläufe.Abschnitt.Mitarbeiter.KürzelKomputed,
                    Nachname = tv.PersonenAbschnitts.Nachname,
                    NichtDatenschutzrelevant = tv.PersonenAbschnitts.Teilnehmer.Status == (int)Teilnahmestatus.Aktiv || tv.PersonenAbschnitts.Teilnehmer.Status == (int)Teilnahmestatus.Wartet
                        || (NachbearbeitungSeit <= tv.PersonenAbschnitts.Teilnehmer.Teilnehmerende && (NachbearbeitungStatus.Contains(tv.PersonenAbschnitts.Teilnehmer.Status))) ? false : true,
                    Organisation = tv.PersonenAbschnitts.Firmenadressen.Firmenanschrifts.FirstOrDefault() != null ? tv.PersonenAbschnitts.Firmenadressen.Firmenanschrifts.FirstOrDefault().OrganisationKurz : "",
                    AnsprechpartnerID = (tv.PersonenAbschnitts.KontaktpersonenID ?? 0),
                    PNID = tv.PersonenAbschnitts.PersonenStammID,
                    PAID = tv.PersonenAbschnitts.FirmenadressenID,
                    Postleitzahl = tv.PersonenAbschnitts.FirmenadressenID != null ? tv.PersonenAbschnitts.Firmenadressen.Firmenanschrifts.FirstOrDefault().PLZ : "",
                    Ort = tv.PersonenAbschnitts.FirmenadressenID != null ? tv.PersonenAbschnitts.Firmenadressen.Firmenanschrifts.FirstOrDefault().Ort : "",
                    Typ = tv.FaArt,
                    TnGesamtHonorar = tv.PersonenAbschnitts.TeilnehmerGesamtHonorar,
                    TnGesamtZahlung = tv.PersonenAbschnitts.TeilnehmerZahlungsart,
                    TnGesamtZahlungHonorarDavon = null,
                    TnGesamtZahlungUVTDavon = null,
                    TnId = tv.PersonenAbschnitts.TeilnehmerId,
                    Vorname = tv.PersonenAbschnitts.Vorname,
                    Zahlung = 0,
                })));

                // Narrows rows in memory to the requested statuses. An empty or null filter leaves
                // the rows untouched.
                if (OnlyStatusInts is { Length: > 0 })
                {
                    var vc2 = Teilnehmer.Where(t => OnlyStatusInts.Contains((int)t.Status)).ToList();
                    this.Teilnehmer = new ObservableCollection<TeilnehmerPage.TeilnehmerAnschrift>(vc2);
                }

                // Keeps new-entry rows, active rows, and waiting rows with Leistungstage 0.
                // Example: a waiting row whose service is of the Leistungstage type and has a
                // begin date has Leistungstage 1 and is dropped. This step runs after the status
                // filter, so both narrow the same set.
                if (useFilter)
                {
                    var vc1 = Teilnehmer.Where(z => z.EinstiegStatus == EinstiegStatus.Neuer_TN ||
                        (z.Status == (int)Teilnahmestatus.Aktiv ||
                            (z.Status == (int)Teilnahmestatus.Wartet && z.Leistungstage == 0)));
                    this.Teilnehmer = new ObservableCollection<TeilnehmerPage.TeilnehmerAnschrift>(vc1);
                }

                // The list holds the same row objects as Teilnehmer, so the enrichment steps
                // change the rows already in the collection without replacing it. Addresses are
                // added before primary supervisors.
                var TeilnehmerListe = Teilnehmer.ToList();
                await AppendApDataAsync(TeilnehmerListe);
                await AppendPrimäreBetreuerAsync(TeilnehmerListe);
            }
        }
        #endregion Methods

        /// <summary>
        /// Loads progress-stage rows that are not cancelled and have no discharge planning that
        /// points back to the stage's own section. A row passes when it is active or waiting. It
        /// also passes when it ended inside the follow-up window, but only if its stage id is in
        /// tvIds. ids is matched against the address or section id according to modus.
        /// NichtDatenschutzrelevant is the negation of the visibility test, giving the same result
        /// as the ternary form in LoadDataAsync.
        /// </summary>
        private async Task<List<TeilnehmerPage.TeilnehmerAnschrift>> GruppenArtTnLoadMethodenAsync(
            GruppenZuordnung modus,
            int[] ids,
            int[] tvIds,
            int[] tnIds = null)
        {
            using var Qlc = new QlDataContext();
            var NachbearbeitungSeit = DateTime.Now.AddDays(
                -Qlc.Einstellungens.Key(
                    EinstellungsSektion.PersonenAnzeigeProzess,
                    EinstellungsEintrag.DatenschutzNachbearbeitungAbTeilnahmeEndeTage
                ).Wert.AsInt()
            );

            var teilnehmer = await Qlc.PersonenAbschnitteTeilnehmerverlaufsets
                .Where(tv => !tv.Teilnehmerverläufe.Abschnitt.TAAufgehobenTag.HasValue
                             && !tv.Teilnehmerverläufe.Entlassungsplanungen.Any(e => e.ZuweisungsabschnittID == tv.Teilnehmerverläufe.Abschnitt.ID)
                             && ((tv.Status == (int)Teilnahmestatus.Aktiv || tv.Status == (int)Teilnahmestatus.Wartet)
                                 || (NachbearbeitungSeit <= tv.Teilnehmerende && tvIds.Contains(tv.ID))))
                .Where(a => ids.Contains(modus == GruppenZuordnung.NachFirmenadressenID ? a.PersonenAbschnitts.FirmenadressenID ?? 0 : a.Teilnehmerverläufe.AbschnittID))
                .Select(tv => new TeilnehmerPage.TeilnehmerAnschrift
                {
                    AbschnittsDauer = tv.AbschnittsDauer,
                    Anrede = tv.PersonenAbschnitts.Anrede.HasValue ? tv.PersonenAbschnitts.AnredeType.Name : "",
                    AuftragID = tv.AuftragsID,
                    AktenzeichenStatus = tv.AktenzeichenStatus,
                    AuftragÜberschrift = tv.Teilnehmerverläufe.Abschnitt.Auftrag.Ueberschrift,
                    Bezeichnung = tv.PersonenAbschnitts.Bezeichnung,
                    Ende = tv.Teilnehmerende ?? tv.PersonenAbschnitts.Teilnehmer.Teilnehmerende,
                    EntlassungsGrund = tv.EntlassungsGrund,
                    EntlassungsgründeID = tv.PersonenAbschnitts.EntlassungsgründeID.HasValue ? tv.PersonenAbschnitts.Entlassungsgründe.Name : "",
                    Firmenadresse = tv.PersonenAbschnitts.FirmenadressenID ?? 0,
                    ID = tv.PersonenAbschnitts.AbschnittID,
                    TvID = tv.Teilnehmerverläufe.ID,
                    TnVerlaufStufenId = tv.ID,
                    LeistungID = tv.PersonenAbschnitts.LeistungID,
                    Leistungstage = tv.PersonenAbschnitts.Leistungen.LeistungsartenID == (int)Leistungsarten.Leistungstage && tv.RealerZeitraumVon.HasValue ? 1 : 0,
                    MaßnahmenID = tv.PersonenAbschnitts.Abschnitt.Auftrag.MaßnahmenID,
                    Maßnahmenummer = tv.PersonenAbschnitts.Abschnitt.Auftrag.Maßnahmenummer,
                    Massnahmetitel = tv.Teilnehmerverläufe.Abschnitt.Auftrag.Ueberschrift,
                    Massnahmebetreuer = tv.Teilnehmerverläufe.Abschnitt.Mitarbeiter.KürzelKomputed,
                    Nachname = tv.PersonenAbschnitts.Nachname,
                    NichtDatenschutzrelevant = !(tv.PersonenAbschnitts.Teilnehmer.Status == (int)Teilnahmestatus.Aktiv
                                                 || tv.PersonenAbschnitts.Teilnehmer.Status == (int)Teilnahmestatus.Wartet
                                                 || (NachbearbeitungSeit <= tv.PersonenAbschnitts.Teilnehmer.Teilnehmerende
                                                     && NachbearbeitungStatus.Contains(tv.PersonenAbschnitts.Teilnehmer.Status))),
                    Organisation = tv.PersonenAbschnitts.Firmenadressen.Firmenanschrifts.FirstOrDefault() != null
                                   ? tv.PersonenAbschnitts.Firmenadressen.Firmenanschrifts.FirstOrDefault().OrganisationKurz : "",
                    AnsprechpartnerID = tv.PersonenAbschnitts.KontaktpersonenID ?? 0,
                    PNID = tv.PersonenAbschnitts.PersonenStammID,
                    PAID = tv.PersonenAbschnitts.FirmenadressenID,
                    Postleitzahl = tv.PersonenAbschnitts.FirmenadressenID != null ? tv.PersonenAbschnitts.Firmenadressen.Firmenanschrifts.FirstOrDefault().PLZ : "",
                    Ort = tv.PersonenAbschnitts.FirmenadressenID != null ? tv.PersonenAbschnitts.Firmenadressen.Firmenanschrifts.FirstOrDefault().Ort : "",
                    Typ = tv.FaArt,
                    TnGesamtHonorar = tv.PersonenAbschnitts.TeilnehmerGesamtHonorar,
                    TnGesamtZahlung = tv.PersonenAbschnitts.TeilnehmerZahlungsart,
                    TnGesamtZahlungHonorarDavon = null,
                    TnGesamtZahlungUVTDavon = null,
                    TnId = tv.PersonenAbschnitts.TeilnehmerId,
                    Vorname = tv.PersonenAbschnitts.Vorname,
                    Zahlung = 0,
                })
                .ToListAsync();

            return teilnehmer;
        }

        /// <summary>
        /// Returns orders instead of persons. Orders match when TeilnehmerNe is in tvIds or
        /// MaßnahmenID (null becomes 0) is in ids. Person fields such as names, PNID and TnId stay
        /// null, ID holds the order ID, Source is "MA", and NichtDatenschutzrelevant is false for
        /// every row. modus does not affect this query.
        /// </summary>
        private async Task<List<TeilnehmerPage.TeilnehmerAnschrift>> GruppenArtMaLoadMethodenAsync(
                GruppenZuordnung modus, int[] ids, int[] tvIds)
        {
            using var Qlc = new QlDataContext();
            // KoordUnverbindlichGesendet needs the non-binding flag set to 1 and an EndeZuDatum of
            // today or later. KoordSeit takes the first available of UnverbindlichSeitDatum,
            // ChargeStart and AbBeginnDatum. A null KoordBestätigt becomes 0. Organisation joins
            // Name1 and Name2 of the first company address with a space.
            var teilnehmer = await Qlc.AuftraegesSet
                .Where(a => tvIds.Contains(a.TeilnehmerNe) || ids.Contains(a.MaßnahmenID ?? 0))
                .Select(a => new TeilnehmerPage.TeilnehmerAnschrift
                {
                    AbschnittsDauer = null,
                    Anrede = null,
                    AuftragID = a.ID,
                    AktenzeichenStatus = (AktenzeichenStatus?)a.AktenzeichenStatus,
                    AuftragÜberschrift = a.Ueberschrift,
                    Bezeichnung = a.MaßnahmenID.HasValue ? a.Massnahmen.NameMaßnahmenart.Name : "",
                    Ende = a.BisZuDatum,
                    EntlassungsGrund = null,
                    EntlassungsgründeID = "-",
                    Firmenadresse = a.KoordKundenForderungenHauptAnschriftID,
                    ID = a.ID,
                    TvID = a.TeilnehmerNe,
                    TnVerlaufStufenId = 0,
                    LeistungID = null,
                    Leistungstage = a.Massnahmen.NameMaßnahmenart.Durchfuehrung == 2 ? 1 : 0,
                    MaßnahmenID = a.MaßnahmenID,
                    Maßnahmenummer = a.Maßnahmenummer,
                    Massnahmetitel = a.Ueberschrift,
                    Massnahmebetreuer = a.Mitarbeiter.KürzelKomputed,
                    Nachname = null,
                    NichtDatenschutzrelevant = false,
                    Organisation = a.Firmenadressen.Firmenanschrifts.FirstOrDefault().Name1 +
                                    " " + a.Firmenadressen.Firmenanschrifts.FirstOrDefault().Name2,
                    AnsprechpartnerID = a.KontaktpersonenID ?? 0,
                    PNID = null,
                    PAID = a.FirmenadressenID,
                    Postleitzahl = a.FirmenadressenID != null ? a.Firmenadressen.Firmenanschrifts.FirstOrDefault().PLZ : null,
                    Ort = a.FirmenadressenID != null ? a.Firmenadressen.Firmenanschrifts.FirstOrDefault().Ort : null,
                    Typ = a.Kontaktpersonen
                          != null ? a.Kontaktpersonen.Firmenadressen.FaArt : null,
                    TnGesamtHonorar = null,
                    TnGesamtZahlung = null,
                    TnGesamtZahlungHonorarDavon = null,
                    TnGesamtZahlungUVTDavon = null,
                    TnId = null,
                    Vorname = null,
                    Zahlung = 0,
                    DebitorAnschriftenID = a.PersonenStammsQDE.DebitorAnschriftens.FirstOrDefault().ID,
                    Kontaktperson = a.Kontaktanschriften.Anrede.NameKurz,
                    Source = "MA",
                    KoordUnverbindlich = a.UnverbindlichKoordination == 1,
                    KoordUnverbindlichGesendet = a.UnverbindlichKoordination == 1 && a.EndeZuDatum.HasValue && a.EndeZuDatum.Value >= DateTimeHelper.GetDateTime(NbsDate.Heute),
                    KoordSeit = a.UnverbindlichSeitDatum ?? a.AktiveKlassenManagement.ChargeStart ?? a.AbBeginnDatum,
                    KoordGesendet = a.EndeZuDatum.HasValue,
                    KoordBestätigt = a.KoordKundenBestätigt ?? 0,
                    PersönlicheKontaktAnrede = a.Kontaktanschriften.Firmenadresse.PersoenlAnredeKomputiert,
                    Firmenname = a.Firmenadressen.Name,
                    Person = a.Kontaktanschriften.Person,
                    Kontaktanrede = a.Kontaktanschriften.PersoenlAnredeKomputiert,
                    DatumTageAPZahlung = a.DatumTageAPZahlung,
                })
                .ToListAsync();
            return teilnehmer;
        }

        /// <summary>
        /// Runs in two steps. First it collects StammFirmenadressenID values for member rows whose
        /// address master is in mitgliedIds. Then it loads member rows matched by address id or
        /// order id (per modus), restricted to TeilnehmersTypID 1, and drops rows whose
        /// TeilnehmerID appears in that first array. Ende here comes from TAAufgehobenTag, and
        /// Vorname is always an empty string.
        /// </summary>
        private async Task<List<TeilnehmerPage.TeilnehmerAnschrift>> GruppenArtMitgliederLoadMethodenAsync(
            GruppenZuordnung modus, int[] ids, int[] mitgliedIds)
        {
            using var Qlc = new QlDataContext();
            // Materialized first because the second query uses the resulting array inside its
            // filter.
            var firmenadressenIds = await Qlc.PersonenAbschnittsMitgliedsets.Where(a => mitgliedIds.Contains(a.PersonenStammsDE.PersonenAbschnitts.Firmenadressen.AdressenstammID))
                    .Select(a => a.StammFirmenadressenID).ToArrayAsync();
            var teilnehmer = await Qlc.PersonenAbschnittsMitgliedsets
                .Where(a => ids.Contains(modus == GruppenZuordnung.NachFirmenadressenID ? a.FirmenadressenID ?? 0 : a.PersonenStammsDE.PersonenAbschnitts.Abschnitt.AuftragsID)
                            && !firmenadressenIds.Contains(a.PersonenStammsDE.PersonenAbschnitts.TeilnehmerID)
                            && a.PersonenStammsDE.PersonenAbschnitts.Teilnehmer.TeilnehmersTypID == 1)
                .Select(a => new TeilnehmerPage.TeilnehmerAnschrift
                {
                    PNID = a.PersonenStammsDE.PersonenAbschnitts.TeilnehmerID,
                    ID = a.ID,
                    TnId = a.PersonenStammsDE.PersonenAbschnitts.TeilnehmerID,
                    Ende = a.PersonenStammsDE.PersonenAbschnitts.TAAufgehobenTag,
                    PAID = a.FirmenadressenID,
                    Anrede = a.PersonenStammsDE.PersonenAbschnitts.AnredeType.Name,
                    Typ = a.PersonenStammsDE.PersonenAbschnitts.FaArt,
                    AbschnittsDauer = a.PersonenStammsDE.PersonenAbschnitts.AbschnittsDauer,
                    AuftragID = a.PersonenStammsDE.PersonenAbschnitts.Abschnitt.AuftragsID,
                    Bezeichnung = a.PersonenStammsDE.PersonenAbschnitts.Bezeichnung,
                    Firmenadresse = a.PersonenStammsDE.PersonenAbschnitts.FirmenadressenID ?? 0,
                    TvID = null,
                    LeistungID = a.PersonenStammsDE.PersonenAbschnitts.LeistungID,
                    Leistungstage = a.PersonenStammsDE.PersonenAbschnitts.Leistungen.LeistungsartenID == (int)Leistungsarten.Leistungstage && a.PersonenStammsDE.PersonenAbschnitts.TASeitTag.HasValue ? 1 : 0,
                    MaßnahmenID = a.PersonenStammsDE.PersonenAbschnitts.Abschnitt.Auftrag.MaßnahmenID,
                    Maßnahmenummer = a.PersonenStammsDE.PersonenAbschnitts.Abschnitt.Auftrag.Maßnahmenummer,
                    AuftragÜberschrift = a.PersonenStammsDE.PersonenAbschnitts.Abschnitt.Auftrag.Ueberschrift,
                    Massnahmetitel = a.PersonenStammsDE.PersonenAbschnitts.Abschnitt.Auftrag.Ueberschrift,
                    Lektionen = 0,
                    Nachname = a.PersonenStammsDE.PersonenAbschnitts.Nachname,
                    Organisation = a.PersonenStammsDE.PersonenAbschnitts.Firmenadressen.Firmenanschrifts.FirstOrDefault().OrganisationKurz,
                    Postleitzahl = a.FirmenadressenID.HasValue ? a.PersonenStammsDE.PersonenAbschnitts.Firmenadressen.Firmenanschrifts.FirstOrDefault().PLZ : "",
                    Ort = a.PersonenStammsDE.PersonenAbschnitts.Firmenadressen.Firmenanschrifts.FirstOrDefault().Ort,
                    TnGesamtHonorar = a.PersonenStammsDE.TeilnehmerGesamtHonorar,
                    TnGesamtZahlung = a.PersonenStammsDE.TeilnehmerZahlungsart,
                    TnGesamtZahlungHonorarDavon = 0,
                    TnGesamtZahlungUVTDavon = 0,
                    Vorname = ""
                }
                )
                .ToListAsync();
                
            // Each row with a TnId triggers its own synchronous query, so the number of database
            // round trips grows with the row count. Rows without a TnId get a null
            // DebitorAnschriftenID.
            foreach(var tn in teilnehmer)
            {
                // Takes the first debtor address of that person whose section belongs to the row's
                // order. If none exists, FirstOrDefault returns the default value.
                tn.DebitorAnschriftenID = tn.TnId.HasValue ? Qlc.PersonenStammsDebitorAnschriftens.Where(a => a.PersonenStammsID == tn.TnId && a.Abschnitte != null && a.Abschnitte.AuftragsID == tn.AuftragID).Select(a => a.ID)
                                                                    .FirstOrDefault() : null;
            }

            return teilnehmer;
        }

        /// <summary>
        /// Loads every non-cancelled progress-stage row whose address or section id is in ids,
        /// according to modus. There is no status or follow-up filter, NichtDatenschutzrelevant is
        /// false for every row, and Anrede uses the short salutation name instead of the full name
        /// used elsewhere.
        /// </summary>
        private async Task<List<TeilnehmerPage.TeilnehmerAnschrift>> GruppenArtFälleLoadMethodenAsync(
            GruppenZuordnung modus, int[] ids, int[] tvIds)
        {
            using var Qlc = new QlDataContext();
            var teilnehmer = await Qlc.PersonenAbschnittsTeilnehmerverlaufsets
                .Where(tv => !tv.Teilnehmerverläufe.Abschnitt.TAAufgehobenTag.HasValue
                             && ids.Contains(modus == GruppenZuordnung.NachFirmenadressenID ? tv.PersonenAbschnitts.FirmenadressenID ?? 0 : tv.Teilnehmerverläufe.AbschnittID))
                .Select(tv => new TeilnehmerPage.TeilnehmerAnschrift
                {
                    AbschnittsDauer = tv.AbschnittsDauer,
                    Anrede = tv.PersonenAbschnitts.AnredeType.NameKurz,
                    AuftragID = tv.AuftragsID,
                    AktenzeichenStatus = tv.AktenzeichenStatus,
                    AuftragÜberschrift = tv.Teilnehmerverläufe.Abschnitt.Auftrag.Ueberschrift,
                    Bezeichnung = tv.PersonenAbschnitts.Bezeichnung,
                    Ende = tv.Teilnehmerende != null ? tv.Teilnehmerende : tv.PersonenAbschnitts.Teilnehmer.Teilnehmerende,
                    EntlassungsGrund = tv.EntlassungsGrund,
                    EntlassungsgründeID = tv.PersonenAbschnitts.EntlassungsgründeID.HasValue ? tv.PersonenAbschnitts.Entlassungsgründe.Name : "",
                    Firmenadresse = tv.PersonenAbschnitts.FirmenadressenID ?? 0,
                    ID = tv.PersonenAbschnitts.AbschnittID,
                    TvID = tv.Teilnehmerverläufe.ID,
                    TnVerlaufStufenId = tv.ID,
                    LeistungID = tv.PersonenAbschnitts.LeistungID,
                    Leistungstage = tv.PersonenAbschnitts.Leistungen.LeistungsartenID == (int)Leistungsarten.Leistungstage && tv.RealerZeitraumVon.HasValue ? 1 : 0,
                    MaßnahmenID = tv.PersonenAbschnitts.Abschnitt.Auftrag.MaßnahmenID,
                    Maßnahmenummer = tv.PersonenAbschnitts.Abschnitt.Auftrag.Maßnahmenummer,
                    Massnahmetitel = tv.Teilnehmerverläufe.Abschnitt.Auftrag.Ueberschrift,
                    Massnahmebetreuer = tv.Teilnehmerverläufe.Abschnitt.Mitarbeiter.KürzelKomputed,
                    Nachname = tv.PersonenAbschnitts.Nachname,
                    NichtDatenschutzrelevant = false,
                    Organisation = tv.PersonenAbschnitts.Firmenadressen.Firmenanschrifts.FirstOrDefault().OrganisationKurz,
                    AnsprechpartnerID = tv.PersonenAbschnitts.KontaktpersonenID ?? 0,
                    PNID = tv.PersonenAbschnitts.PersonenStammID,
                    PAID = tv.PersonenAbschnitts.FirmenadressenID,
                    Postleitzahl = tv.PersonenAbschnitts.FirmenadressenID != null ? tv.PersonenAbschnitts.Firmenadressen.Firmenanschrifts.FirstOrDefault().PLZ : "",
                    Ort = tv.PersonenAbschnitts.FirmenadressenID != null ? tv.PersonenAbschnitts.Firmenadressen.Firmenanschrifts.FirstOrDefault().Ort : "",
                    Typ = tv.FaArt,
                    TnGesamtHonorar = tv.PersonenAbschnitts.TeilnehmerGesamtHonorar,
                    TnGesamtZahlung = tv.PersonenAbschnitts.TeilnehmerZahlungsart,
                    TnGesamtZahlungHonorarDavon = null,
                    TnGesamtZahlungUVTDavon = null,
                    TnId = tv.PersonenAbschnitts.TeilnehmerId,
                    Vorname = tv.PersonenAbschnitts.Vorname,
                    Zahlung = 0,
                })
                .ToListAsync();

            return teilnehmer;
        }

        /// <summary>
        /// Fetches all matching address records in one query, then splits them across the rows in
        /// memory. Each row gets up to three addresses in Anschriften, and rows without a TvID also
        /// get up to three order-level entries in Preise. Rows with a TvID receive an empty Preise
        /// list.
        /// </summary>
        private async Task AppendApDataAsync(List<TeilnehmerPage.TeilnehmerAnschrift> teilnehmer)
        {
            await using var Qlc = new QlDataContext();
            // Only rows that carry a TvID contribute here. Section rows take part through
            // personIds, tnIds and auftragIds instead.
            var tvIds = teilnehmer.Where(t => t.TvID.HasValue).Select(t => t.TvID.Value).ToArray();
            var personIds = teilnehmer.Select(t => t.ID).ToArray();
            var tnIds = teilnehmer.Select(t => t.TnId).ToArray();
            // Rows without an order are left out, so they cannot match on AuftragsID.
            var auftragIds = teilnehmer.Select(t => t.AuftragID).Where(i => i != null).Select(t => t.Value).ToArray();

            // Keeps address records that are not cancelled and are linked by stage, person or
            // order. A record tied to a stage must also have its section period overlap the
            // stage's real period, where an open end always counts as overlapping. Example: a
            // section from day 10 to 20 and a stage from day 15 to 30 pass, because 10 <= 30 and
            // 20 >= 15.
            var esv = await Qlc.PersonenAbschnitteAnschriftenSet
                .Where(a => a.AufgehobenTag == null &&
                    (tvIds.Contains(a.TeilnehmerverläufeID.Value) ||
                     personIds.Contains(a.PersonenAbschnitte.TeilnehmerID) ||
                     tnIds.Contains(a.PersonenAbschnitte.TeilnehmerID) ||
                     auftragIds.Contains(a.PersonenAbschnitte.Abschnitt.AuftragsID)) &&
                    (!a.TeilnehmerverläufeID.HasValue ||
                        ((a.PersonenAbschnitte.Abschnitt.SeitTag <= a.PersonenAbschnitte.Teilnehmerverlauf.RealerZeitraumBis ||
                          a.PersonenAbschnitte.Teilnehmerverlauf.RealerZeitraumBis == null) &&
                         (a.PersonenAbschnitte.Abschnitt.BisTag == null ||
                          a.PersonenAbschnitte.Abschnitt.BisTag >= a.PersonenAbschnitte.Teilnehmerverlauf.RealerZeitraumVon))))
                .Select(a => new TeilnehmerPage.TeilnehmerAnschriftAnschrift
                {
                    PersonId = a.PersonenAbschnitte.TeilnehmerID,
                    TvId = a.TeilnehmerverläufeID,
                    AuftragID = a.PersonenAbschnitte.Abschnitt.AuftragsID,
                    Nummer = 1,
                    Name = a.Adressmerkmale.Name,
                    Organisation = a.OrganisationFunktionSALUT,
                    PLZ = a.PLZ,
                    Ort = a.Ort,
                    Telefon = a.Telefon,
                    Fax = a.Fax,
                    Mobil = a.Mobil,
                    Mail = a.Mail,
                    Ansprechpartner = a.AnredePersönlichKonditionell
                })
                .ToArrayAsync();

            foreach (var item in teilnehmer)
            {
                // Stage-bound addresses attach only to the row with that TvID. Unbound addresses
                // attach when their PersonId equals the row's ID or TnId. Take(3) caps each row at
                // three, in the order the query returned them, and the range is appended to
                // whatever Anschriften already holds.
                item.Anschriften.AddRange(esv.Where(a => (a.TvId.HasValue && a.TvId == item.TvID) || (!a.TvId.HasValue && (a.PersonId == item.ID || a.PersonId == item.TnId))).Take(3));
                // Overwrites Preise on every call. The TvID == null condition gives stage rows an
                // empty list.
                item.Preise = esv.Where(a => a.AuftragID == item.AuftragID && item.TvID == null).Take(3).ToList();
            }
        }

        /// <summary>
        /// Sets Primarybetreuer for each row that has a TvID or TnId, using one synchronous query
        /// per row against orders whose TeilnehmerNe equals the row's TvID.
        /// </summary>
        private async Task AppendPrimäreBetreuerAsync(List<TeilnehmerPage.TeilnehmerAnschrift> teilnehmer)
        {
            await using var Qlc = new QlDataContext();
            // The stage ids also drive the lookup query below. For each order, that query takes
            // MitarbeiterID unless it is 0, and falls back to MitarbeiterID2 in that case.
            var tvIds = teilnehmer.Where(t => t.TvID.HasValue).Select(t => t.TvID.Value).ToArray();
            // Matched commissions sharing a TeilnehmerNe value are grouped under the same key.
            var mitarbeiterIds = (await Qlc.AuftraegesSet
                .Where(a => tvIds.Contains(a.TeilnehmerNe))
                .Select(a => new { a.TeilnehmerNe, a.MitarbeiterID, a.MitarbeiterID2 })
                .ToListAsync())
                .ToLookup(t => t.TeilnehmerNe, t => t.MitarbeiterID != 0 ? t.MitarbeiterID : t.MitarbeiterID2);

            // Rows with neither a TvID nor a TnId are skipped and keep their current
            // Primarybetreuer.
            foreach (var tn in teilnehmer.Where(t => t.TvID.HasValue || t.TnId.HasValue))
            {
                // Uses the first matching order. mitarbeiterId falls back to MitarbeiterID2 when
                // MitarbeiterID is 0. Vorname comes from a subquery that takes NamensZusatz from
                // an employee with the same address master. Telefon and Mail take the first
                // numbers of telecom types 99 and 97. The result is null when no order matches.
                tn.Primarybetreuer = Qlc.AuftraegesSet.Where(qw => qw.TeilnehmerNe == tn.TvID)
                    .Select(qw => new TeilnehmerPage.TeilnehmerAnschriftPrimärbetreuer()
                    {
                        mitarbeiterId = qw.MitarbeiterID != 0 ? qw.MitarbeiterID : qw.MitarbeiterID2,
                        Name = qw.Mitarbeiter.Anrede,
                        Vorname = Qlc.MitarbeitersSet.Where(qwe => qwe.AdressenstammID == qw.Mitarbeiter.AdressenstammID).Select(a => a.NamensZusatz).FirstOrDefault(),
                        EW = qw.Mitarbeiter.Ew,
                        Telefon = qw.Mitarbeiter.Dienstanschriften.Telekommunikationencoll.Where(qwe => qwe.SystemTelekomTypID == 99).Select(a => a.Telcomnummer).FirstOrDefault(),
                        Mail = qw.Mitarbeiter.Dienstanschriften.Telekommunikationencoll.Where(qwe => qwe.SystemTelekomTypID == 97).Select(a => a.Telcomnummer).FirstOrDefault(),
                        Nummer = qw.Mitarbeiter.PersID
                    }).FirstOrDefault();
            }
        }
    }
}

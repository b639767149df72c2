/*
 * Builds per-participant hour summaries from recorded services and fills embedded Excel templates
 * for monthly, yearly compensation and non-participant-related exports. Each Start method shows a
 * splash screen, resets the shared SheetsToIgnore list, loads a template stream from the
 * assembly's resources and passes it to an ExcelExport overload. That overload fills a workbook
 * via GenerateWorkbook, saves it to a temp subfolder and opens it. GetTnList splits each
 * participant's services into social-pedagogical and training-support sets and counts services
 * found in both as double care, optionally adding a second row per participant.
 */
using LeistungBaseViewModel = Priletra.life.Content.Doku.Leistungserfassung.LeistungBaseViewModel;
using System.IO;
using System.Collections.Concurrent;

using Aspose.Cells;

using Raldero.Components.ActionMenu;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.Interfaces;
using Raldero.Types.Enums;

using Priletra.life.Content.Begleitung;
using Priletra.life.Content.Doku;
using Priletra.life.Content.Doku.Leistungserfassung;
using Priletra.life.Content.PageElements;
using Priletra.life.Content.Services;
using Priletra.life.Documents;
using Priletra.life.Infrastructure.Services;
using Priletra.life.Managers;
using Priletra.life.Managers.Permissions;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent {
    public partial class AsaContingentPageViewModel
        : PermissionHamburgerMenuViewModelBase, ILoadDataAware, ISupportsActionMenu {

        /// <summary>
        /// Returns one TnModel per participant, or two (tn then tn2) when the template version uses
        /// a second line for double care, so callers get rows in participant order.
        /// </summary>
        private TnModel[] GetTnList(OrderViewModel project, TemplateVersion version, EvaluationTnModelBase[] Tn,
            LeistungBaseViewModel[] Leistungen) {
            var ret = new List<TnModel>();
            // Only non-group services of either of the project's two ASA products are considered,
            // so group services never enter any of the sums below.
            var singleLeistungen = Leistungen.Where(x => !x.IsGruppe &&
                                                         (x.ProduktId == project.AsaProductSufId || x.ProduktId == project.AsaProductSbbId)).ToArray();

            foreach (var item in Tn) {
                var tn = item.As<TnModel, EvaluationTnModelBase>();
                TnModel tn2 = null;

                // A service belongs to the participant when its Teilnahme.ID equals the item's
                // TeilnahmeverlaufId.
                var tnLeistungen = singleLeistungen.Where(x => x.Teilnahme.ID == item.TeilnahmeverlaufId).ToArray();

                // Social-pedagogical services are those matching the SozPäd role names with a
                // regular capture source; the training-support set below accepts Duplicate or
                // default sources instead.
                var sozPädLeistungen = GetRoleSpecificLeistungen(tnLeistungen, LeistungenManager.SozPädRoleNames,
                    [LeistungserfassungQuellen.Regulär]).ToArray();

                var ausbLeistungen = GetRoleSpecificLeistungen(tnLeistungen, LeistungenManager.AusbildungbegleiterRoleNames,
                    [LeistungserfassungQuellen.Duplicate, default]).ToArray();

                // Services of the participant not yet in either set are added to training support,
                // then every service of the SuF product is removed from that set. ProduktId.Value
                // is non-null here because the filter above already compared it to a product id.
                ausbLeistungen = ausbLeistungen.Concat(tnLeistungen.Except(sozPädLeistungen.Concat(ausbLeistungen)))
                    .Where(x => x.ProduktId.Value != project.AsaProductSufId).ToArray();

                // Services present in both role sets are the double-care cases; Intersect compares
                // with the element type's equality.
                var doubleLeistungen = ausbLeistungen.Intersect(sozPädLeistungen).ToArray();

                tn.Hours = SumLeistungenHours(tnLeistungen, doubleLeistungen);
                // Double-care services are excluded from each role-specific sum so they appear
                // only in the intersected values set further down.
                tn.SozPädHours = SumLeistungenHours(sozPädLeistungen.Except(doubleLeistungen));

                var sozPädAgLeistungen = GetRoleSpecificLeistungen(sozPädLeistungen, LeistungenManager.AgKontaktRoleNames).ToArray();
                tn.SozPädAgKontaktHours = SumLeistungenHours(sozPädAgLeistungen.Except(doubleLeistungen));
                tn.AusbildungsbegleitungHours = SumLeistungenHours(ausbLeistungen.Except(doubleLeistungen));

                var ausbAgLeistungen = GetRoleSpecificLeistungen(ausbLeistungen, LeistungenManager.AgKontaktRoleNames).ToArray();
                tn.AusbildungsbegleitungAgKontaktHours = SumLeistungenHours(ausbAgLeistungen.Except(doubleLeistungen));

                // Only services with more than one participant are grouped, keyed by group size,
                // separately for each role.
                tn.SozPädGruppenbetreuung = sozPädLeistungen.Where(x => x.Gruppengröße > 1).GroupBy(x => x.Gruppengröße, x => x).ToArray();
                tn.AusbBglGruppenbetreuung = ausbLeistungen.Where(x => x.Gruppengröße > 1).GroupBy(x => x.Gruppengröße, x => x).ToArray();

                // A null IsNotProvided counts as provided; the remaining services are summed per
                // reason, giving one UnprovidedHoursModel per distinct reason.
                tn.UnprovidedHours = tnLeistungen.Where(x => x.IsNotProvided.GetValueOrDefault())
                    .GroupBy(x => x.IsNotProvidedReason)
                    .Select(x => new UnprovidedHoursModel(SumLeistungenHours(x.ToArray()), x.Key))
                    .ToArray();

                // sozpäd+begl doppelbetreuung
                if (version.UseSecondLineDoppelbetreuung) {
                    // A second model is built from the same source item and flagged as the
                    // additional SozPäd row; its SozPäd hour fields are set only when double-care
                    // services include SozPäd ones.
                    tn2 = item.As<TnModel, EvaluationTnModelBase>();
                    tn2.IsAdditionalSozPädEntry = true;
                }

                // wenn es sogar doppelte leistungen gab
                if (doubleLeistungen.Any()) {
                    var AgLeistungen = sozPädAgLeistungen.Concat(ausbAgLeistungen);
                    // Intersected AG-contact hours cover double-care services found in either
                    // role's AG-contact subset.
                    tn.IntersectedAgKontaktHours = SumLeistungenHours(doubleLeistungen.Where(x => AgLeistungen.Contains(x)));

                    tn.IntersectedHours = SumLeistungenHours(doubleLeistungen);
                    if (version.UseSecondLineDoppelbetreuung) {
                        var doubledSozPädServices = doubleLeistungen.Where(x => sozPädLeistungen.Contains(x)).ToArray();
                        if (doubledSozPädServices.Any()) {
                            tn2.SozPädHours = SumLeistungenHours(doubledSozPädServices);

                            var doubledSozPädAgKontaktServices = doubleLeistungen.Where(x => sozPädAgLeistungen.Contains(x));
                            tn2.SozPädAgKontaktHours = SumLeistungenHours(doubledSozPädAgKontaktServices);

                            // The count is the number of double-care services that are also
                            // social-pedagogical.
                            tn2.IntersectedSozPädEntryCount = doubledSozPädServices.Count();
                        }
                    }
                }

                // Group sizes 1 through 6 each get an hours value; both rows receive identical
                // group figures from the same inputs.
                for (int i = 1; i <= 6; i++) {
                    tn.SetGroupCount(i, GetGroupCountHours(i, tnLeistungen, doubleLeistungen));
                    if (tn2 != null) {
                        tn2.SetGroupCount(i, GetGroupCountHours(i, tnLeistungen, doubleLeistungen));
                    }
                }

                ret.Add(tn);
                if (version.UseSecondLineDoppelbetreuung) {
                    ret.Add(tn2);
                }
            }

            return [.. ret];
        }

        /// <summary>
        /// Sums the hours of services whose group size equals Size, counting a double-care service
        /// twice and a missing duration as 0. Example: size-2 services of 1.5 h and 2 h where the 2
        /// h one is double care give 1.5 + 4 = 5.5.
        /// </summary>
        private decimal GetGroupCountHours(int Size, LeistungBaseViewModel[] Leistungen, LeistungBaseViewModel[] IntersectedLeistungen) {
            return (decimal)Leistungen.Where(x => x.Gruppengröße == Size)
                .Sum(x => IntersectedLeistungen.Contains(x) ? 2 * x.GesamtDauerStunden.GetValueOrDefault() : x.GesamtDauerStunden.GetValueOrDefault());
        }

        /// <summary>
        /// Exports the Contingents array using the template named after the current template
        /// version.
        /// </summary>
        private void StartExportMonth() {
            MainModule.ActivateSplashScreen("Vorlage wird geladen...", true, true);

            EnsureSheetsToIgnore();

            var XlsTemplateStream = GetTemplateStream(CurrentTemplateVersion.Name);
            try {
                ExcelExport(XlsTemplateStream, Contingents);
            } catch {
                throw;
            }
        }

        private void StartExportYear() {
            // Without a price per hour the user may continue and fill the cell by hand, or cancel;
            // cancelling returns before any splash screen or export starts.
            if (!Compensation.PricePerHour.HasValue) {
                var res = Msg.Show("Ausgleichszahlung exportieren", "Nachbearbeitung erforderlich",
                    "Der \"Preis pro Zeitstunde\" wurde in den Stammdaten der Maßnahme nicht angegeben.<br/><br/>" +
                    "Sie können diese Meldung ignorieren und das Feld Q30 in Tabellenblatt 'Ausgleichszahlung' bzw. Q32 in Tabellenblatt" +
                    " 'Ausgleichszahlung mit Übertrag' in dem Excel-Dokument manuell befüllen oder Sie brechen den Vorgang hier ab und vervollständigen" +
                    " die Angabe in den Einstellungen zur AsA-Abrechnung in den Stammdaten der jeweiligen Maßnahme. Nach der Änderung muss die Auswertung erneut erstellt werden.",

                    MsgButtons.OKCancel);

                if (res == MsgResult.Cancel)
                    return;
            }

            // This notice appears on every yearly export, whether or not the price was set.
            Msg.Show("Ausgleichszahlung exportieren", "Nachbearbeitung erforderlich",
                    "Das Feld N27 in Tabellenblatt 'Ausgleichszahlung' bzw. N29 in Tabellenblatt 'Ausgleichszahlung mit Übertrag' in dem Excel-Dokument kann nicht automatisch gefüllt werden,"
                    + " daher müssen Sie dies nach dem Export manuell eintragen.<br/><br/>"
                    + "<u>Ausfüllhinweis:</u><br/>"
                    + "Wurde das pro Maßnahmejahr eingekaufte Stundenkontingent nicht überschritten, muss das Feld leer bleiben.<br/>"
                    + "Wenn das eingekaufte Stundenkontingent überschritten und mit dem Bedarfsträger abgestimmt wurde, ist die Antwort \"ja\" auszuwählen,"
                    + " andernfalls ist die Antwort \"nein\" auszuwählen.");

            MainModule.ActivateSplashScreen("Vorlage wird geladen...", true, true);

            EnsureSheetsToIgnore();

            // The compensation template is chosen by IsAsaFlex2024 alone, not by
            // GetTemplateVersion.
            var templateName = IsAsaFlex2024 ? "240422_Vordruck_Ausgleichszahlung_2024" : "230731_Vordruck_Ausgleichszahlung_2023";

            var XlsTemplateStream = GetTemplateStream(templateName);
            try {
                ExcelExport(XlsTemplateStream, Compensation);
            } catch {
                throw;
            }
        }


        /// <summary>
        /// Exports non-participant-related services month data through the same per-item monthly
        /// export overload.
        /// </summary>
        private void StartExportLeistungenMonth(MonthlyLeistungenExportModel[] exportData) {
            MainModule.ActivateSplashScreen("Vorlage wird geladen...", true, true);

            EnsureSheetsToIgnore();

            var XlsTemplateStream = GetTemplateStream("231009_AsA_nicht-teilnehmendenbezogene_Leistungen");

            try {
                ExcelExport(XlsTemplateStream, exportData);
            } catch {
                throw;
            }
        }

        private Stream GetTemplateStream(string name) {
            var assy = typeof(Resources.Resources).Assembly;

            // The resource name is the fixed namespace prefix plus the given name and .xlsx;
            // GetManifestResourceStream returns null when no such resource exists.
            return assy.GetManifestResourceStream($"Priletra.life.Resources.BA.AsA.{name}.xlsx");
        }

        /// <summary>
        /// Picks the template version whose optional start and end bounds, both inclusive and open
        /// when null, contain a reference date. ExportDate mode uses today; otherwise today is
        /// clamped into the evaluation month: a month starting today or later yields its start
        /// date, a month ended before today yields its end date.
        /// </summary>
        private TemplateVersion GetTemplateVersion(Raldero.Types.Enums.AsaTemplateVersionMode templateVersionMode, EvaluationMonthModel evaluationMonth) {
            DateTime referenceDate;

            if (templateVersionMode == AsaTemplateVersionMode.ExportDate) {
                referenceDate = DateTime.Now.Date;
            } else {
                referenceDate = evaluationMonth.StartDate >= DateTime.Now.Date
                    ? evaluationMonth.StartDate
                    : (evaluationMonth.EndDate < DateTime.Now.Date ? evaluationMonth.EndDate : DateTime.Now.Date);
            }

            // SingleOrDefault returns null when no version matches and throws when more than one
            // does, so version ranges must not overlap.
            return (IsAsaFlex2024 ? TemplateVersions2024 : TemplateVersions).SingleOrDefault(x =>
                (!x.StartDateTime.HasValue || x.StartDateTime.Value <= referenceDate) &&
                (!x.EndDateTime.HasValue || x.EndDateTime.Value >= referenceDate));

        }

        /// <summary>
        /// The list is cleared first so a previous export's choice does not carry over; when both
        /// debtor values are not shown, exactly one of the two sheet names is added depending on
        /// whether there are multiple debtors.
        /// </summary>
        private void EnsureSheetsToIgnore() {
            SheetsToIgnore.Clear();
            if (!this.ShowBothDebitorValues) {
                if (this.HasMultipleDebitors)
                    SheetsToIgnore.Add("SuF_II");
                else SheetsToIgnore.Add("SuF_I");
            }
        }

        /// <summary>
        /// Writes and opens one file per data item, reusing the same template stream for each.
        /// </summary>
        private void ExcelExport(Stream XlsTemplateStream, ISupportsMonthlyContingent[] Data) {
            // Eine Datei pro Debitor
            MainModule.ActivateSplashScreen("Excel-Arbeitsmappe wird vorbereitet...", true, true);
            foreach (var item in Data) {
                // The stream is rewound before every workbook because the previous
                // CreateFromTemplate call consumed it.
                XlsTemplateStream.Position = 0;
                using (var document = ExcelDocument.CreateFromTemplate(SaveFormat.Xlsx, XlsTemplateStream)) {
                    var workbook = document.Workbook;
                    MainModule.ActivateSplashScreen("Excel-Arbeitsmappe wird beladen...", true, true);
                    if (IsAsaFlex2024) {
                        // The item is cast through object to the concrete view model type selected
                        // by IsAsaFlex2024 so the matching GenerateWorkbook overload is used.
                        GenerateWorkbook((MonthlyContingentViewModelV2)(object) item, workbook); 
                    } else {
                        GenerateWorkbook((MonthlyTotalHoursContingentViewModel)(object) item, workbook); 
                    }

                    MainModule.ActivateSplashScreen("Excel-Datei wird gespeichert...", true, true);
                    // The debtor name is appended only when there are several items, keeping their
                    // file names distinct.
                    var addDebName = Data.Length > 1;
                    var tempPath = FileSystemHelper.EnsureDirectory(Path.GetTempPath(), "Priletra.life.Spreadsheet");
                    var FilePath = Path.Combine(tempPath, $"ÜbersichtGesamtstunden-{SelectedEvaluationMonth.StartDate:yyyy-MM}{(addDebName ? "-" + item.Debitor.AsVariableName(true, false, true) : "")}.xlsx");
                    // An existing file is deleted; if deletion fails, a numbered name from -2
                    // upward is tried, and the loop ends once a name is free or a delete succeeds.
                    // Example: base name locked and -2 free gives the -2 file and loop = 3; the
                    // exception fires once loop passes 1000.
                    int loop = 2;
                    while (System.IO.File.Exists(FilePath)) {
                        try {
                            System.IO.File.Delete(FilePath);
                            break;
                        } catch {
                            FilePath = Path.Combine(tempPath, $"ÜbersichtGesamtstunden-{SelectedEvaluationMonth.StartDate:yyyy-MM}{(addDebName ? "-" + item.Debitor.AsVariableName(true, false, true) : "")}-{loop}.xlsx");
                            loop++;
                        }
                        if (loop > 1000)
                            throw new InvalidOperationException("Es konnte kein Dateiname für die temporäre Dateien gefunden werden (1000 Versuche). Säubern Sie ggfs. das temporäre Verzeichnis.");
                    }
                    document.Save(FilePath);
                    MainModule.ActivateSplashScreen("Excel-Datei wird geöffnet...", true, true);
                    // The window title always carries a -{loop} suffix, which is -2 even when no
                    // renaming took place.
                    OpenExcelIntern($"Übersicht Gesamtstunden {SelectedEvaluationMonth.StartDate:M\\/yyyy}" + (addDebName ? " (" + item.Debitor + ")" : "") + $"-{loop}", FilePath);
                }
            }
            // The splash screen is closed only after all files are saved and opened.
            MainModule.DeactivateSplashScreen();
        }

        /// <summary>
        /// Writes a single compensation workbook for the whole period.
        /// </summary>
        private void ExcelExport(Stream XlsTemplateStream, ISupportsYearlyCompensation Data) {
            MainModule.ActivateSplashScreen("Excel-Arbeitsmappe wird vorbereitet...", true, true);
            XlsTemplateStream.Position = 0;
            using (var document = ExcelDocument.CreateFromTemplate(SaveFormat.Xlsx, XlsTemplateStream)) {
                var workbook = document.Workbook;
                MainModule.ActivateSplashScreen("Excel-Arbeitsmappe wird beladen...", true, true);
                GenerateWorkbook(Data, workbook);


                MainModule.ActivateSplashScreen("Excel-Datei wird gespeichert...", true, true);
                var tempPath = FileSystemHelper.EnsureDirectory(Path.GetTempPath(), "Priletra.life.Spreadsheet");
                // The file name combines the start and end years with the VergabeNr.
                var newFilename = $"Ausgleichszahlung {Data.StartDate.ToString("yyyy")}-{Data.EndDate.ToString("yyyy")} {Data.VergabeNr}";
                var FilePath = Path.Combine(tempPath, newFilename + ".xlsx");
                // Same delete-or-rename loop as the monthly export, trying numbered suffixes from
                // -2 when the existing file cannot be deleted.
                int loop = 2;
                while (System.IO.File.Exists(FilePath)) {
                    try {
                        System.IO.File.Delete(FilePath);
                        break;
                    } catch {
                        FilePath = Path.Combine(tempPath, newFilename + $"-{loop}.xlsx");
                        loop++;
                    }
                    if (loop > 1000)
                        throw new InvalidOperationException("Es konnte kein Dateiname für die temporäre Dateien gefunden werden (1000 Versuche). Säubern Sie ggfs. das temporäre Verzeichnis.");
                }
                document.Save(FilePath);
                MainModule.ActivateSplashScreen("Excel-Datei wird geöffnet...", true, true);
                // Unlike the monthly export, the window title carries no numeric suffix or
                // VergabeNr.
                OpenExcelIntern($"Ausgleichszahlung {Data.StartDate.ToString("yyyy")}-{Data.EndDate.ToString("yyyy")}", FilePath);

            }
            MainModule.DeactivateSplashScreen();

        }
    }


}

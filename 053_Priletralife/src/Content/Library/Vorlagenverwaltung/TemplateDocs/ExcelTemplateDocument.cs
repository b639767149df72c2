/*
 * Fills a spreadsheet template with data and keeps it in a DevExpress workbook held in
 * ExcelWorkbook, which server mode creates itself and UI mode takes from a spreadsheet control.
 * UpdateDataPreview runs the filling in a fixed order: pick the sheet, read or build the
 * configuration kept as a custom XML part, find participant tables marked by begin/pause/end cells
 * and fill one row block per ID, expand repeating table blocks, fill all remaining cells, update
 * shapes through an Aspose round trip, and finally store the configuration and document
 * properties. Each tokenizer pass follows BeginCollection, Collect with a callback, then
 * ExecuteCollection, and the callbacks are what write into cells. A running per-cell counter gives
 * every cell its own token names, so values from different rows cannot overwrite each other.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Linq;
using System.Threading.Tasks;
using Aspose.Cells;
using Aspose.Cells.Drawing;
using DevExpress.Spreadsheet;
using DevExpress.Xpf.Spreadsheet;
using Raldero.Tokens.TokenModel;
using Priletra.life.Content.Library.Templates;
using Priletra.life.data.EntityClasses;
using Priletra.life.Documents;
using Raldero.Components.UI;
using System;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using DevExpress.XtraSpreadsheet;
using Raldero.Components.BaseClasses;
using Raldero.Components.Media;
using Raldero.Infrastructure.Extensions;
using Raldero.Tokens;
using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Formulare;
using Priletra.life.data;
using String = System.String;
using Cell = DevExpress.Spreadsheet.Cell;
using Worksheet = DevExpress.Spreadsheet.Worksheet;

namespace Priletra.life.Content.Library.Vorlagenverwaltung.TemplateDocs
{
    /// <summary>
    /// Spreadsheet implementation of the template document. Callers load a stream first
    /// (LoadDocument, or SetUiControl in UI mode), because every data, save and shape method reads
    /// ExcelWorkbook.
    /// </summary>
    public class ExcelTemplateDocument : TemplateDocumentBase
    {
        /// <summary>
        /// The workbook that all reading and writing goes through. It is null until Initialize
        /// (server mode), LoadDocument or SetUiControl assigns it, and in UI mode it is the
        /// control's own Document, so writes show up in the control directly.
        /// </summary>
        internal DevExpress.Spreadsheet.IWorkbook ExcelWorkbook = null;

        #region Template format handling

        /// <summary>
        /// Stored format of the template as an Aspose SaveFormat, read from
        /// TemplateItem.ExcelFormat in LoadDocument; a null format becomes 0.
        /// </summary>
        private SaveFormat CurrentTemplateExcelFormatAspose;
        /// <summary>
        /// The same stored format mapped to DevExpress by ConvertAsposeToDxSpreadSheetFormat;
        /// LoadDocument uses it to read the template stream.
        /// </summary>
        private DevExpress.Spreadsheet.DocumentFormat CurrentTemplateExcelFormatDevExpress;
        /// <summary>
        /// Format intended for documents created from the template; LoadDocument starts from the
        /// template format and swaps the template kinds Xlt and Xltm for Xls and Xlsm.
        /// </summary>
        private DevExpress.Spreadsheet.DocumentFormat CurrentNewExcelFormatDevExpress;

        #endregion

        #region TN table handling

        /// <summary>
        /// Matches a whole cell text of the form "[#TnTabelle.&lt;Word&gt;]" or
        /// "[#TnTabelle.&lt;Word&gt;:&lt;Name&gt;]". Only the first letter after the dot is
        /// restricted to B/b, E/e or P/p; the switch below compares the token case-sensitively
        /// against the three constants and skips anything else.
        /// </summary>
        private static readonly Regex TableBeginTokenRexEx = new Regex($"^(\\[(?<Token>#TnTabelle[.][BbEePp][a-zA-Z]+)(:(?<Name>.*))?])$", RegexOptions.Compiled);
        /// <summary>
        /// The three marker texts are matched exactly and case-sensitively by the switch in
        /// DetermineTnTables, but FixContentTypes compares them ignoring case, so a lower-case
        /// marker gets a marker content type without opening or closing a table.
        /// </summary>
        internal const string TableBeginToken = "#TnTabelle.Beginn";
        internal const string TablePauseToken = "#TnTabelle.Pause";
        internal const string TableEndToken = "#TnTabelle.Ende";

        #endregion

        /// <summary>
        /// Drawing kinds that CheckForUnsupportedControls picks out of the Aspose worksheets; only
        /// shapes whose MsoDrawingType is in this array become unsupported elements.
        /// </summary>
        private static readonly MsoDrawingType[] SupportedShapeTypes;

        /// <summary>
        /// Only passes its arguments to the base class; the workbook is attached later by
        /// Initialize, LoadDocument or SetUiControl.
        /// </summary>
        public ExcelTemplateDocument(bool ServerMode, TemplateViewModel TemplateItem, TemplateManagerPageViewModel PageVm)
            : base(ServerMode, TemplateItem, PageVm)
        {
        }

        #region Designer only properties

        /// <summary>
        /// Casts the base UiControl to the spreadsheet control. It is null while no control is set,
        /// and SetUiControl only assigns controls of this type.
        /// </summary>
        internal Raldero.Components.SpreadsheetControl.SpreadsheetControl SpreadSheet => (Raldero.Components.SpreadsheetControl.SpreadsheetControl) UiControl;
        /// <summary>
        /// Set by LoadDocument in UI mode and cleared by ResetDocumentSource; HasDocumentUi needs
        /// it to be non-null.
        /// </summary>
        internal SpreadsheetDocumentSource DocumentSource { get; set; }
        /// <summary>
        /// Sheet chosen by name through SelectSheetOrPage.
        /// </summary>
        internal Worksheet SelectedSheet = null;

        #endregion

        #region Private methods

        /// <summary>
        /// Walks the content items in list order and groups them into participant tables. A begin
        /// marker opens a table (a named one can be reopened), a pause marker closes the rows
        /// between the previous marker and itself, and an end marker closes the last block and
        /// completes the table. Plain items are attached to the open table as the part of their
        /// ranges that lies within the head range's address. Because pause and end compute rows
        /// from the previous marker, markers count only if they come after their begin marker in
        /// the list. Throws ArgumentException for markers out of order, unfinished tables or tables
        /// without content.
        /// </summary>
        private Priletra.life.Content.Library.Templates.TnTableCollection DetermineTnTables()
        {
            // Running total of the cells (rows times columns) attached to tables.
            var Row = 0;

            var TnTables = new TnTableCollection();

            TnTable _LastTnTable = null;

            // Shape placeholders have no cell text, so only cell-based items are scanned for
            // markers.
            var TNContent = TemplateItem.ContentItems.Where(x => x.ContentType != ContentTypes.UnsupportedElement).ToArray();

            foreach (var ContentItem in TNContent)
            {
                var Content = ContentItem.Content;
                // The regex must match the whole cell text, e.g. "[#TnTabelle.Beginn:Kurs]" gives
                // Token "#TnTabelle.Beginn" and Name "Kurs".
                var Match = TableBeginTokenRexEx.Match(Content);

                if (Match.Success)
                {
                    var Token = Match.Groups["Token"]?.Value;
                    var Name = Match.Groups["Name"]?.Value;

                    // An unnamed begin marker gets a fresh GUID, so two unnamed tables never share
                    // one collection entry.
                    if (string.IsNullOrEmpty(Name))
                    {
                        Name = Guid.NewGuid().ToString();
                    }

                    // Markers are resolved against the whole workbook; their worksheet is later
                    // used to build the block ranges on the same sheet.
                    var Range = GetRangeFromReferenceA1String(ExcelWorkbook, ContentItem.FirstCellRange);
                    var CurrentWorksheet = Range.Worksheet;

                    switch (Token)
                    {
                        case TableBeginToken:
                            // With no table yet, "?? true" allows the first begin; otherwise the
                            // previous table must have seen its end marker.
                            if (!(_LastTnTable?.IsCompleted ?? true))
                            {
                                throw new ArgumentException($"Es wurde eine neue Tn-Tabelle definiert, bevor die vorherige abgeschlossen wurde. Die Tabelle muss so konfiguriert sein, dass mindestens ein Startpunkt ({TableBeginToken}) und ein Endpunkt ({TableEndToken}) vorhanden sind.");
                            }

                            // Reusing a name continues the existing table and moves its head to
                            // the new marker, so later pause or end markers measure from there.
                            if (TnTables.Contains(Name))
                            {
                                _LastTnTable = TnTables[Name];
                                _LastTnTable.HeadRange = Range;
                            }
                            else
                            {
                                _LastTnTable = TnTables.Create(ContentItem, Range, Name);
                            }

                            // Marker items are remembered as metadata so that the ordinary cell
                            // pass in UpdateDataPreview skips them.
                            TnTables.AddMetaDataContent(ContentItem);
                            break;

                        case TablePauseToken:
                            // Checks that any table exists at all, not that the last one is still
                            // open.
                            if (!TnTables.HasTnTable)
                            {
                                throw new ArgumentException($"Die definierte Tn-Tabelle hat einen Pausenpunkt, jedoch keinen Startpunkt. Die Tabelle muss so konfiguriert sein, dass der Startpunkt ({TableBeginToken}) vor dem Endpunkt ({TableEndToken}) vorhanden ist.");
                            }

                            // Pause closes a block that stops one row above the pause marker.
                            // Example: head at row index 4 and pause at row index 10 give rows
                            // 4..9 in the head's columns; a second pause at row index 20 then
                            // gives rows 11..19, starting below the previous break.
                            var LastBreakRange = _LastTnTable?.BreakRanges.LastOrDefault();

                            if (LastBreakRange == null)
                            {
                                _LastTnTable?.AddRange(CurrentWorksheet.Range.FromLTRB(
                                    _LastTnTable.HeadRange.LeftColumnIndex,
                                    _LastTnTable.HeadRange.TopRowIndex,
                                    _LastTnTable.HeadRange.RightColumnIndex,
                                    Range.TopRowIndex - 1));
                            }
                            else
                            {
                                _LastTnTable.AddRange(CurrentWorksheet.Range.FromLTRB(
                                    LastBreakRange.LeftColumnIndex,
                                    LastBreakRange.BottomRowIndex + 1,
                                    LastBreakRange.RightColumnIndex,
                                    Range.TopRowIndex - 1));
                            }

                            // The pause range itself is stored as a break, so the next pause or
                            // the end marker starts one row below it.
                            _LastTnTable?.AddBreakRange(Range);
                            TnTables.AddMetaDataContent(ContentItem);
                            break;

                        // Unlike a pause, the end marker's own row is included in the final block.
                        case TableEndToken:
                            if (!TnTables.HasTnTable)
                            {
                                throw new ArgumentException($"Die definierte Tn-Tabelle hat einen Endpunkt, jedoch keinen Startpunkt. Die Tabelle muss so konfiguriert sein, dass der Startpunkt ({TableBeginToken}) vor dem Endpunkt ({TableEndToken}) vorhanden ist.");
                            }

                            // A table without any block yet: if the end marker overlaps the head,
                            // the block runs from the head's top row down to row index 1048575 in
                            // the head's columns; otherwise the head and end ranges are united.
                            if (_LastTnTable != null && !_LastTnTable.HasRange)
                            {
                                if (_LastTnTable.HeadRange.IsIntersecting(Range))
                                {
                                    _LastTnTable.AddRange(CurrentWorksheet.Range.FromLTRB(
                                        _LastTnTable.HeadRange.LeftColumnIndex,
                                        _LastTnTable.HeadRange.TopRowIndex,
                                        _LastTnTable.HeadRange.RightColumnIndex,
                                        1048575));
                                }
                                else
                                {
                                    _LastTnTable.AddRange(_LastTnTable.HeadRange.Union(Range));
                                }
                            }
                            else if (_LastTnTable != null && _LastTnTable.LastBreakRange != null)
                            {
                                _LastTnTable.AddRange(CurrentWorksheet.Range.FromLTRB(
                                    _LastTnTable.LastBreakRange.LeftColumnIndex,
                                    _LastTnTable.LastBreakRange.BottomRowIndex + 1,
                                    _LastTnTable.LastBreakRange.RightColumnIndex,
                                    Range.TopRowIndex));
                            }
                            else if (_LastTnTable != null && _LastTnTable.HeadRange.IsIntersecting(Range))
                            {
                                _LastTnTable.AddRange(CurrentWorksheet.Range.FromLTRB(
                                    _LastTnTable.HeadRange.LeftColumnIndex,
                                    _LastTnTable.HeadRange.TopRowIndex,
                                    _LastTnTable.HeadRange.RightColumnIndex,
                                    1048575));
                            }
                            else
                            {
                                _LastTnTable?.AddRange(_LastTnTable.HeadRange.Union(Range));
                            }

                            // Completion stores the end item, which lets the next begin marker
                            // pass its check.
                            _LastTnTable?.Complete(ContentItem);
                            TnTables.AddMetaDataContent(ContentItem);
                            break;

                        // Texts that fit the regex but differ from all three constants, such as
                        // different casing, are skipped and not marked as metadata, so the
                        // ordinary cell pass later treats them as normal content.
                        default:
                            continue;
                    }
                }
                else
                {
                    // Plain items only join a table while one has begun and has not yet been
                    // completed; items before the first begin or after an end stay ordinary
                    // content.
                    if (TnTables.HasTnTable == false)
                    {
                        continue;
                    }

                    if (ContentItem.CellRanges == null)
                    {
                        continue;
                    }

                    if (_LastTnTable?.IsCompleted ?? true)
                    {
                        continue;
                    }

                    // Each range is intersected with the head range's address re-parsed on the
                    // item's own sheet, so only cells within that address count; empty or missing
                    // intersections are dropped, and an item with none is not attached.
                    var ParsedRanges = ContentItem.CellRanges.Select(CellRange => GetRangeFromReferenceA1String(ExcelWorkbook, CellRange))
                        .Where(Range => Range != null)
                        .Select(Range => Range.Intersect(MakeSheetEqual(Range, _LastTnTable?.HeadRange)))
                        .Where(Range => Range != null && Range.RowCount > 0 && Range.ColumnCount > 0)
                        .ToArray();

                    if (ParsedRanges.Any())
                    {
                        _LastTnTable?.AddOrUpdateContent(ContentItem, ParsedRanges);
                        Row += ParsedRanges.Sum(Range => Range.RowCount * Range.ColumnCount);
                    }
                }
            }

            // After the walk, a begin without a matching end is an error even if the table has
            // content.
            if (TnTables.HasTnTable)
            {
                if (TnTables.Any(x => !x.IsCompleted))
                {
                    throw new ArgumentException(
                        $"Mindestens eine definierte Tn-Tabelle hat einen Startpunkt, jedoch keinen Endpunkt. Die Tabelle muss so konfiguriert sein, dass der Startpunkt ({TableBeginToken}) vor dem Endpunkt ({TableEndToken}) vorhanden ist.");
                }
            }

            // A table that received no content item is rejected as well.
            if (TnTables.HasTnTable)
            {
                if (TnTables.Any(x => !x.HasContent))
                {
                    throw new ArgumentException(
                        "Es ist eine Tn-Tabelle definiert, die keinen Inhalt hat. Dies ist nicht erlaubt. Entfernen Sie die Tabelle oder implementieren Sie mindestens ein Inhaltsfeld.");
                }
            }

            return TnTables;
        }

        /// <summary>
        /// Re-parses TargetRange's A1 reference against SourceRange's worksheet so that both ranges
        /// lie on one sheet before they are intersected.
        /// </summary>
        private CellRange MakeSheetEqual(CellRange SourceRange, CellRange TargetRange)
        {
            return SourceRange.Worksheet.Range.Parse(TargetRange.GetReferenceA1());
        }

        /// <summary>
        /// Parses a reference in the context of the whole workbook. Any parse failure becomes
        /// ArgumentOutOfRangeException with a readable message; since that derives from
        /// ArgumentException, UpdateDataPreview's catch rethrows it as an ArgumentException.
        /// </summary>
        private static CellRange GetRangeFromReferenceA1String(IWorkbook Workbook, string ReferenceA1String)
        {
            try
            {
                return Workbook.Range.Parse(ReferenceA1String);
            }
            catch (Exception)
            {
                throw new ArgumentOutOfRangeException($"Die angegebene Referenz {ReferenceA1String} kann hier nicht verwendet werden. Es sind ausschließlich Zellen oder zusammenhängende Zellbereiche erlaubt.");
            }
        }

        /// <summary>
        /// Same parsing with the worksheet as context, for references without a sheet name that
        /// belong to that sheet.
        /// </summary>
        private static CellRange GetRangeFromReferenceA1String(Worksheet Worksheet, string ReferenceA1String)
        {
            try
            {
                return Worksheet.Range.Parse(ReferenceA1String);
            }
            catch (Exception)
            {
                throw new ArgumentOutOfRangeException($"Die angegebene Referenz {ReferenceA1String} kann hier nicht verwendet werden. Es sind ausschließlich Zellen oder zusammenhängende Zellbereiche erlaubt.");
            }
        }

        /// <summary>
        /// Reads the configuration from this document's workbook.
        /// </summary>
        internal PriletraLifeConfiguration GetConfig(bool RemoveAfterGet)
        {
            return GetConfig(ExcelWorkbook, RemoveAfterGet);
        }

        /// <summary>
        /// Tries the custom XML parts in order and returns the first one that loads as a
        /// configuration; parts that throw while loading are skipped. With RemoveAfterGet the part
        /// that was found is removed, so the single part added later by ProcessDocumentProperties
        /// replaces it. Returns null when no part loads.
        /// </summary>
        internal static PriletraLifeConfiguration GetConfig(IWorkbook Workbook, bool RemoveAfterGet)
        {
            PriletraLifeConfiguration Config = null;

            if (Workbook.CustomXmlParts.Any())
            {
                // Iterates a snapshot because a successful read may remove the part from the live
                // collection.
                foreach (var Part in Workbook.CustomXmlParts.ToArray())
                {
                    try
                    {
                        Config = PriletraLifeConfiguration.LoadFromXml(Part.CustomXmlPartDocument);

                        if (RemoveAfterGet)
                        {
                            Workbook.CustomXmlParts.Remove(Part);
                        }
                    }
                    catch (Exception)
                    {
                        // Falls es sich um keine Priletra.life Konfiguration handelt, ignorieren
                        continue;
                    }

                    // Reached only after a successful load, so later parts are not examined.
                    break;
                }
            }

            return Config;
        }

        /// <summary>
        /// Picks the export model types from the usage flags, checking them in a fixed order where
        /// the first match wins. Example: a template flagged both AwListe and AuftragTnListe is
        /// filled as an AwListe. A null usage counts as Ungenutzt and reaches the generic case with
        /// no data settings, so export-model tokens resolve to empty text.
        /// </summary>
        public override Task UpdateDataPreview(ITemplateDataSettings Settings)
        {
            var Usage = TemplateItem.Usage ?? TemplateUsageType.Ungenutzt;

            if (Usage.HasFlag(TemplateUsageType.AwListe) || Usage.HasFlag(TemplateUsageType.AwListeGefiltert))
            {
                // Only the AwListe variant passes a preselected sheet name; the others leave sheet
                // choice to the dialog or the auto-detect flag.
                return UpdateDataPreview<AwListeExportModel, AwListeExportRowModel, AwListeExportHeaderModel>(
                    Settings, Settings.AwListeSettings, Settings.AwListeSettings?.PreselectedSheetName);
            }

            if (Usage.HasFlag(TemplateUsageType.AuftragTnListe))
            {
                return UpdateDataPreview<TnListeExportModel, TnListeExportRowModel, TnListeExportHeaderModel>(
                    Settings, Settings.TnListeSettings, null);
            }

            if (Usage.HasFlag(TemplateUsageType.AuftragFormulare) || Usage.HasFlag(TemplateUsageType.TnFormulare))
            {
                return UpdateDataPreview<AuftragFormularExportModel, AuftragFormularExportRowModel, AuftragFormularExportHeaderModel>(
                    Settings, Settings.AuftragFormularSettings, null);
            }

            // Generic fallback: without DataSettings no IDs, header or list rows are available,
            // and export-model properties become typed tokens with null values.
            return UpdateDataPreview<ExportModelBase<IExportRowModel, IExportHeaderModel>, IExportRowModel, IExportHeaderModel>(Settings, null, null);
        }

        /// <summary>
        /// Fills the active sheet in stages: sheet choice, configuration, participant tables per
        /// ID, repeating table blocks, the remaining cells, shapes, then metadata. Reflection over
        /// TExportModel, TRow and THeader turns their properties into tokens with per-cell unique
        /// names. The workbook is batched with BeginUpdate/EndUpdate and a splash screen offers
        /// cancelling; a cancel returns early, leaving cells written so far in place, and the
        /// finally block still closes the batch.
        /// </summary>
        private async Task UpdateDataPreview<TExportModel, TRow, THeader>(ITemplateDataSettings TemplateSettings, TExportModel DataSettings, String PreselectedSheetName)
            where TExportModel : ExportModelBase<TRow, THeader>
            where TRow : class, IExportRowModel
            where THeader : class, IExportHeaderModel
        {
            var AutoDetectActiveSheet = TemplateSettings.AutoDetectActiveSheet;
            var SheetSelectionDialogService = TemplateSettings.SheetSelectionDialogService;
            var ReferenceDate = PageVm.ReferenceDate;
            var TokenizerReferenceType = DataSettings?.TokenizerReferenceType;
            var TokenizerIDs = DataSettings?.TokenizerIDs.ToArray();

            // Set from the splash screen's cancel action; the loops check it between steps and
            // cells.
            var CancellingPending = false;

            var Cancel = new Action(() => { CancellingPending = true; });

            // Last cell that received a formula; its region is named in the error message when a
            // formula is rejected.
            Cell LastProcessedCell = null;

            // Remembers the date the data was resolved for; the settings' Referenzdatum takes
            // precedence over the page's date.
            LastReferenceDate = DataSettings?.Referenzdatum ?? ReferenceDate;

            try
            {
                MainModule.ActivateSplashScreen("Die Vorlage wird analysiert...", Cancel, true, true);
                // Update batches on control and workbook are opened here and closed in the finally
                // block, also on early return or exception.
                SpreadSheet?.BeginUpdate();
                ExcelWorkbook.BeginUpdate();
                var MaxContentRows = 0;

                var CalculationLineItemCount = 0D;

                // Sheet choice: a preselected name wins; without auto-detect and with several
                // worksheets the user is asked; without auto-detect and a single worksheet the
                // first one is used; with auto-detect the sheet already active stays.
                if (PreselectedSheetName != null)
                {
                    ExcelWorkbook.Worksheets.ActiveWorksheet =
                        ExcelWorkbook.Worksheets[PreselectedSheetName];
                }
                else if (!AutoDetectActiveSheet && ExcelWorkbook.Worksheets.OfType<Worksheet>().Count() > 1)
                {
                    // An injected dialog service is preferred; otherwise the page's named service
                    // is looked up.
                    var Svc = SheetSelectionDialogService ?? PageVm.GetDialogService("SheetSelectionDialog");

                    PageVm.SheetItems = ExcelWorkbook.Worksheets;
                    PageVm.SelectedSheetItem = ExcelWorkbook.Worksheets.ActiveWorksheet;

                    if (Svc != null)
                    {
                        // The busy state is cleared before the modal dialog is shown.
                        PageVm.ClearBusy();

                        // A null dialog result is treated as OK. OK without a selected sheet and
                        // Cancel both throw OperationCanceledException; any other result keeps the
                        // current active sheet.
                        switch ((MessageResult)(Svc.ShowDialog(new[] { PageVm.OkDialogCommand, PageVm.CancelDialogCommand }, "Tabellenblatt auswählen", PageVm) ??
                                PageVm.OkDialogCommand).Id)
                        {
                            case MessageResult.OK:
                                if (PageVm.SelectedSheetItem == null)
                                {
                                    throw new OperationCanceledException("Der Vorgang wurde vom Benutzer abgebrochen");
                                }
                                ExcelWorkbook.Worksheets.ActiveWorksheet = PageVm.SelectedSheetItem;
                                break;

                            case MessageResult.Cancel:
                                throw new OperationCanceledException("Der Vorgang wurde vom Benutzer abgebrochen");

                            default:
                                break;
                        }
                    }
                    else
                    {
                        Log.Warn("Tabellenblattauswahl ist nicht verfügbar, weil der Dialog nicht gefunden wurde. Es wird das aktive Tabellenblatt verwendet.");
                    }
                }
                else if (!AutoDetectActiveSheet)
                {
                    ExcelWorkbook.Worksheets.ActiveWorksheet = ExcelWorkbook.Worksheets.FirstOrDefault();
                }

                // Handle the PriletraLifeConfiguration
                var Config = GetConfig(true);

                // A new configuration is built unless one was found and the settings ask for an
                // incremental update.
                if (Config == null || (DataSettings?.IsIncremental ?? false) == false)
                {
                    var ConfigContent = TokenizerIDs?.ToArray();

                    // The sheet index is taken after the sheet choice above, so it records the
                    // sheet being filled.
                    Config = new PriletraLifeConfiguration(
                        ConfigContent,
                        TokenizerReferenceType ?? ReferenceType.None,
                        TemplateItem.ID ?? 0,
                        TemplateItem.TemplateID,
                        ExcelWorkbook.Worksheets.ActiveWorksheet.Index,
                        DataSettings?.Referenzdatum ?? ReferenceDate);
                }
                else
                {
                    // Incremental: keeps the stored IDs in their order and appends only new ones.
                    // Example: stored 3,5 and data 5,7 give 3,5,7; without data IDs the stored
                    // list is used alone.
                    var ConfigIds = Config.Content.Select(c => c.ID).ToArray();
                    var DataIds = TokenizerIDs == null
                        ? ConfigIds.ToArray()
                        : ConfigIds.Concat(TokenizerIDs.Except(ConfigIds)).ToArray();

                    TokenizerIDs = DataIds;
                }

                // A predefined tokenizer is reused with its existing context; the IDs below are
                // added or replaced on it.
                var Tokenizer = TemplateSettings.PredefinedTokenizer ?? new Tokenizer();

                if (DataSettings?.AbschnittID != null)
                {
                    Tokenizer.ContextIds.AddOrUpdate(ReferenceType.Abschnitt, DataSettings.AbschnittID.Value);
                }

                if (DataSettings?.Auftrag != null)
                {
                    Tokenizer.ContextIds.AddOrUpdate(ReferenceType.Auftrag, DataSettings.Auftrag.ID);
                }

                Tokenizer.ContextIds.AddOrUpdate(ReferenceType.Dokument, TemplateItem.TemplateID);

                Tokenizer.SetReferenceDate(DataSettings?.Referenzdatum ?? ReferenceDate, true);

                // Table detection runs before any cell is written; its ArgumentExceptions leave
                // the workbook unchanged apart from the removed configuration part.
                var TnTables = DetermineTnTables();

                // Counts the cells of all non-table content for the row total.
                MaxContentRows += TemplateItem.ContentItems
                    .Except(TnTables.GetContent())
                    .Where(x => x.ContentType != ContentTypes.UnsupportedElement)
                    .SelectMany(x => x.CellRanges)
                    .Select(x => GetRangeFromReferenceA1String(ExcelWorkbook, x))
                    .Sum(x => x.RowCount * x.ColumnCount);

                // Every ID needs a block in every table, so the smallest capacity limits the ID
                // list. Example: tables holding 20 and 15 rows allow 15 IDs; without tables the
                // limit is 0.
                var MaxTnTableRows = TnTables.Any() ? TnTables.Min(x => x.MaxContentRows) : 0;

                // With tables but no reference type from the data, IDs come from the current
                // participant filter: first Teilnahme IDs ordered by name, capped at the limit;
                // only if that list is empty (not null) are person IDs taken instead.
                if (TnTables.HasTnTable && TokenizerReferenceType == null && TnTables.HasContent)
                {
                    TokenizerReferenceType = ReferenceType.Teilnahme;

                    var TvIds = TeilnehmerFilter.GetFilteredTvIDsOrderedByName();
                    TokenizerIDs = TvIds?.Take(MaxTnTableRows).ToArray();

                    if (TokenizerIDs != null && !TokenizerIDs.Any())
                    {
                        TokenizerReferenceType = ReferenceType.Person;

                        var TnIds = TeilnehmerFilter.GetFilteredTnIDsOrderByName();
                        TokenizerIDs = TnIds?.Take(MaxTnTableRows).ToArray();
                    }
                }
                else if (TnTables.HasTnTable && TokenizerIDs != null)
                {
                    TokenizerIDs = TokenizerIDs.Take(MaxTnTableRows).ToArray();
                }

                // Last cancel point before the configuration is changed.
                if (CancellingPending)
                {
                    return;
                }

                // The configuration's content is rebuilt from the final ID list, so for
                // incremental runs it holds the merged and capped list.
                Config.Content = TokenizerIDs?.Select(i => new PriletraLifeConfigurationContent(i)).ToArray();
                Config.ContextIds = Tokenizer.ContextIds;

                var CountTokenizerIds = TokenizerIDs?.ToArray();
                if (CountTokenizerIds?.Any() ?? false)
                {
                    MaxContentRows += CountTokenizerIds.Length * TnTables.ColumnCellCount;
                }

                // Cells whose text contains ".Liste." or ".Kopf." are matched to row or header
                // properties; both checks ignore case.
                var ListeRegex = new Regex(@"\.Liste\.", RegexOptions.IgnoreCase | RegexOptions.Compiled);
                var KopfRegex = new Regex(@"\.Kopf\.", RegexOptions.IgnoreCase | RegexOptions.Compiled);
                var HListeTokens = new Dictionary<String, TokenBase>(StringComparer.CurrentCultureIgnoreCase);

                var DataSettingsProperties = typeof(TExportModel).GetProperties();
                // Descending name order puts a property before any shorter one it begins with
                // (e.g. NameLang before Name), so the longer ".Liste.NameLang" is rewritten first
                // and the shorter name's replacement cannot cut into it.
                var ListeProperties = typeof(TRow).GetProperties().OrderByDescending(x => x.Name).ToArray();
                var KopfProperties = typeof(THeader).GetProperties().OrderByDescending(x => x.Name).ToArray();
                // Each export model type is expected to expose a public static TokenPräfix; its
                // value starts every token name built here.
                var TokenPräfix = typeof(TExportModel).GetProperty("TokenPräfix", BindingFlags.Static | BindingFlags.Public)
                    .GetValue(null);

                // One text token per export-model property, named "prefix.Property"; without
                // DataSettings each holds empty text. These tokens are handed to every per-ID
                // tokenizer.
                foreach (var propInfo in typeof(TExportModel).GetProperties())
                {
                    HListeTokens.Add($"{TokenPräfix}.{propInfo.Name}",
                        new TextToken(
                            DataSettings == null ? String.Empty : propInfo.GetValue(DataSettings)?.ToString()));
                }

                // Update tn-table first

                if (TnTables.HasTnTable && TokenizerIDs?.Any() == true)
                {
                    // Participant table phase, run only when tables exist and there is at least
                    // one ID.
                    MainModule.ActivateSplashScreen("Tn-Daten werden übernommen...", Cancel, true, false);
                    // Builds each table's IndexArray, one (int, range) entry per ID position,
                    // which places each ID's block.
                    TnTables.CreateIndexRowMappings(TokenizerIDs);

                    // Birthdays for all IDs are loaded in one query before the loop instead of
                    // once per ID.
                    var IdsAndBirthdays = await GetTnBirthdays(TokenizerIDs);
                    var TargetIds = TokenizerIDs;

                    for (var i = 0; i < TargetIds.Length; i++)
                    {
                        var ID = TargetIds[i];
                        // A separate tokenizer per ID resolves tokens for that one record, with
                        // the export-model tokens added.
                        var TourTokenizer = new Tokenizer(ID, TokenizerReferenceType.Value, HListeTokens);

                        TourTokenizer.SetReferenceDate(DataSettings?.Referenzdatum ?? ReferenceDate, true);
                        // IDs without a birthday entry get null.
                        TourTokenizer.SetReferenceBirthday(IdsAndBirthdays.GetValueOrDefault(ID));

                        // First pass resolves each table item's content and condition for this ID;
                        // the results are stored on the shared content items and overwritten by
                        // the next ID.
                        TourTokenizer.BeginCollection();
                        foreach (var ContentItem in TnTables.GetContent())
                        {
                            TourTokenizer.Collect(ContentItem.Content, Result => { ContentItem.ContentResolved = Result; });
                            TourTokenizer.Collect(ContentItem.ConditionFormula, Result => { ContentItem.ConditionFormulaResolved = Result; });
                        }

                        await TourTokenizer.ExecuteCollection();

                        foreach (var TargetTnTable in TnTables)
                        {
                            // TargetIds is the same array as TokenizerIDs, so both lookups give
                            // the position of ID in the list.
                            var CurrentIndex = Array.IndexOf(TokenizerIDs, ID);
                            var ListIndex = Array.IndexOf(TargetIds, ID);

                            // Tr1 is the current row
                            var Tr1 = TargetTnTable.IndexArray[CurrentIndex];
                            // Tr2 is the row from the list (allows to load additional list colums by using .Liste) - this is not recommended
                            TRow Tr2 = ListIndex == -1 ? null : DataSettings?.Liste[ListIndex];

                            // Extra tokens for this table and ID; their names contain the cell
                            // counter, so entries from different cells stay apart.
                            var InnerTokens = new Dictionary<String, TokenBase>(StringComparer.CurrentCultureIgnoreCase);

                            TourTokenizer.BeginCollection();

                            foreach (var CI in TargetTnTable.ContentItems)
                            {
                                if (CancellingPending)
                                {
                                    return;
                                }

                                var ContentItem = CI.Key;

                                foreach (var OriginalRange in CI.Value)
                                {
                                    if (CancellingPending) return;

                                    // Target row = Tr1.Item1 + Tr1.Item2.TopRowIndex + the item's
                                    // distance below the head. Example: Tr1 = (3, range starting
                                    // at row index 10), head at row index 5, item at row index 7
                                    // give 3 + 10 + 2 = 15.
                                    var Row = Tr1.Item1 + Tr1.Item2.TopRowIndex + (OriginalRange.TopRowIndex -
                                                                                   TargetTnTable.HeadRange.TopRowIndex);

                                    // A begin marker with a defined table places rows on the sheet
                                    // of Tr1's range; otherwise rows go to the active sheet.
                                    var SheetIndex = TargetTnTable.BeginContentItem.HasDefinedTable
                                        ? Tr1.Item2.Worksheet
                                        : ExcelWorkbook.Worksheets.ActiveWorksheet;

                                    // Same columns and height as the template range, moved down to
                                    // the computed row.
                                    var RowCell = SheetIndex.Range.FromLTRB(OriginalRange.LeftColumnIndex, Row,
                                        OriginalRange.RightColumnIndex,
                                        OriginalRange.BottomRowIndex - OriginalRange.TopRowIndex + Row);

                                    // Single needs exactly one configuration entry per ID, so the
                                    // ID list must not contain duplicates.
                                    var doc = Config.Content.Single(c => c.ID == ID);
                                    doc.RowIndex = Tr1.Item1;
                                    // Keeps the leftmost column seen for this ID across all its
                                    // cells. Example: cells at columns 4 and then 2 leave 2.
                                    doc.ColumnIndex = Math.Min(doc.ColumnIndex ?? int.MaxValue, RowCell.LeftColumnIndex);
                                    doc.SheetIndex = SheetIndex.Index;

                                    // k is the position of the cell within its range and selects
                                    // the element of array-typed row properties.
                                    var k = 0;
                                    foreach (var Cell in RowCell)
                                    {
                                        if (CancellingPending) return;

                                        var HasMissingValues = false;

                                        // Combines the raw item text with the condition resolved
                                        // for this ID in the first pass.
                                        var InnerText = Tokenizer.Summarize(ContentItem.Content, ContentItem.ConditionFormulaResolved);

                                        foreach (var DataProperty in ListeProperties)
                                        {
                                            if (ListeRegex.IsMatch(InnerText))
                                            {
                                                Type PropertyType = null;

                                                object ItemValue;

                                                // For array properties each cell takes its own
                                                // element: cell k reads element k. A too-short array
                                                // gives null, marks the cell as missing values and
                                                // uses the element type for the token.
                                                if (DataProperty.PropertyType.IsArray && Tr2 != null)
                                                {
                                                    var Items = (Array)DataProperty.GetValue(Tr2);

                                                    if (Items.Length - 1 >= k)
                                                    {
                                                        var NewValue = Items.GetValue(k);
                                                        // For AwListe rows the two key properties are mapped
                                                        // through the template's sign table; an unmapped
                                                        // value stays as it is, and SingleOrDefault throws
                                                        // if one source sign is listed twice.
                                                        if (NewValue != null && typeof(TRow) == typeof(AwListeExportRowModel))
                                                        {
                                                            // Die Anwendeschlüssel werden hier ersetzt, wenn diese in den Vorlagenoptionen definiert wurden.
                                                            if (DataProperty.Name is "SchlüsselPrimär" or "SchlüsselSekundär")
                                                            {
                                                                var s = TemplateItem.SignMappingItems.SingleOrDefault(m =>
                                                                    m.SourceSign == NewValue.ToString());

                                                                if (s != null) NewValue = s.TargetSign;
                                                            }
                                                        }

                                                        ItemValue = NewValue;
                                                    }
                                                    else
                                                    {
                                                        ItemValue = null;
                                                        HasMissingValues = true;
                                                        PropertyType = DataProperty.PropertyType.GetElementType();
                                                    }
                                                }
                                                else
                                                {
                                                    // Non-array properties give the whole value, or
                                                    // empty text when there is no list row.
                                                    if (Tr2 != null)
                                                    {
                                                        ItemValue = DataProperty.GetValue(Tr2);
                                                    }
                                                    else
                                                    {
                                                        ItemValue = String.Empty;
                                                    }

                                                    PropertyType = DataProperty.PropertyType.IsArray
                                                        ? DataProperty.PropertyType.GetElementType()
                                                        : DataProperty.PropertyType;
                                                }

                                                // AdditionalProperties holds named objects; each
                                                // public property of each value becomes its own
                                                // token. Example: key "Feld(1)" with property "Wert"
                                                // at counter 17 turns ".Liste.Feld(1).Wert" into
                                                // ".Liste17.Feld(1).Wert" and adds the token
                                                // "prefix.Liste17.Feld(1).Wert".
                                                if (DataProperty.Name == "AdditionalProperties")
                                                {
                                                    if ((Tr2 != null && ItemValue is Dictionary<String, Object> TokenDict))
                                                    {
                                                        foreach (var TokenDictItem in TokenDict)
                                                        {
                                                            // Parentheses and dots in the key are escaped so the
                                                            // key is matched literally in the patterns below.
                                                            var TokenDictNamePat = TokenDictItem.Key
                                                                .Replace("(", @"\(")
                                                                .Replace(")", @"\)")
                                                                .Replace(".", @"\.");

                                                            foreach (var TokenProperty in TokenDictItem.Value.GetType().GetProperties())
                                                            {
                                                                var MatchExpression = $"{TokenDictNamePat}\\.{TokenProperty.Name}";

                                                                if (Regex.IsMatch(
                                                                        InnerText,
                                                                        $@"\.*{MatchExpression}",
                                                                        RegexOptions.IgnoreCase))
                                                                {
                                                                    InnerTokens.Add($"{TokenPräfix}.Liste{CalculationLineItemCount}.{TokenDictItem.Key}.{TokenProperty.Name}", 
                                                                        Tokenizer.CreateToken(TokenProperty.GetValue(TokenDictItem.Value), TokenProperty.PropertyType));

                                                                    InnerText = Regex.Replace(InnerText,
                                                                        $@"\.Liste\.{MatchExpression}",
                                                                        $".Liste{CalculationLineItemCount}.{TokenDictItem.Key}.{TokenProperty.Name}");
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                else if (Regex.IsMatch(InnerText, $@"\.{DataProperty.Name}", RegexOptions.IgnoreCase))
                                                {
                                                    InnerTokens.Add($"{TokenPräfix}.Liste{CalculationLineItemCount}.{DataProperty.Name}", 
                                                        Tokenizer.CreateToken(ItemValue, PropertyType));

                                                    InnerText = Regex.Replace(
                                                        InnerText,
                                                        $@"\.Liste\.{DataProperty.Name}",
                                                        $".Liste{CalculationLineItemCount}.{DataProperty.Name}");
                                                }
                                            }
                                        }

                                        // The callback splits the result into value and shared
                                        // condition. A condition that the workbook's formula
                                        // engine evaluates as false leaves the cell untouched; an
                                        // empty value marks missing values, which stops formula
                                        // writing in ProcessCellValue.
                                        TourTokenizer.Collect(InnerText, (Result, Source) =>
                                        {
                                            var SeparatedResult = Tokenizer.Separate(Result);

                                            var Value = SeparatedResult[0];
                                            var SharedConditional = SeparatedResult[1];

                                            if (!String.IsNullOrWhiteSpace(SharedConditional) &&
                                                !ExcelWorkbook.FormulaEngine.Evaluate(SharedConditional).BooleanValue)
                                                return;

                                            HasMissingValues = HasMissingValues || String.IsNullOrWhiteSpace(Value);

                                            // ProcessCellValue returns a cell only for formula
                                            // types written without missing values, otherwise
                                            // null.
                                            LastProcessedCell = ProcessCellValue(ContentItem, Cell, Value, HasMissingValues, Tr1, OriginalRange);

                                            ApplyCustomStyle(ContentItem, Cell);
                                        });

                                        // Counted for every cell, even those without list tokens,
                                        // so token names stay unique across all tables, IDs and
                                        // the later header pass.
                                        CalculationLineItemCount++;
                                        k++;
                                    }
                                }
                            }

                            // Resolves all texts collected for this table and ID together with the
                            // extra tokens; the callbacks write the cells during this call.
                            await TourTokenizer.ExecuteCollection(InnerTokens);
                        }
                    }
                }

                MainModule.ActivateSplashScreen("Inhalte werden aktualisiert...", Cancel, true, false);

                // Header tokens are built only if the header type has public properties.
                var IncludeKopf = KopfProperties.Any();

                // Collects header tokens and the export-model tokens for the ordinary cell pass.
                var KopfTokens = new Dictionary<String, TokenBase>(StringComparer.CurrentCultureIgnoreCase);

                // Each table item is paired with the items whose range lies inside its own range
                // on the same sheet.
                var TableContentItems = TemplateItem.ContentItems
                    .Where(x => x.ContentType == ContentTypes.Table);

                var TableRelatedContentItems = TableContentItems
                    .ToDictionary(k => k, GetTableRelatedContentItems);

                foreach (var Table in TableRelatedContentItems)
                {
                    // Each table is filled by its own collection pass on the main tokenizer,
                    // finished before the general pass starts collecting below.
                    await ResolveTableToken(Table, Tokenizer);
                }

                Tokenizer.BeginCollection();

                // Everything left after removing table contents, table markers, repeating table
                // items and their children.
                var OtherContentItemList = TemplateItem.ContentItems
                    .Except(TnTables.GetContent().Concat(TnTables.MetaDataContentItems))
                    .Except(TableRelatedContentItems.Keys)
                    .Except(TableRelatedContentItems.SelectMany(x => x.Value))
                    .ToArray();

                var ContentItemList = OtherContentItemList
                    .Where(x => x.ContentType != ContentTypes.UnsupportedElement)
                    .ToArray();

                // Each item is filled cell by cell over all of its ranges, with k counting cells
                // inside one range.
                for (var j = 0; j < ContentItemList.Length; j++)
                {
                    var ContentItem = ContentItemList[j];

                    foreach (var RangeString in ContentItem.CellRanges)
                    {
                        if (CancellingPending) return;

                        var Range = GetRangeFromReferenceA1String(ExcelWorkbook, RangeString);

                        if (Range == null)
                        {
                            continue;
                        }

                        var k = 0;

                        // Kann dazu führen, dass OriginalRange aktualisiert wird (siehe Regression TPS E1941)
                        Range.Count();

                        foreach (var Cell in Range)
                        {
                            if (CancellingPending) return;

                            LastProcessedCell = Cell;
                            // Unlike the table phase, the raw condition formula is combined here,
                            // since it is resolved together with the content.
                            var InnerText = Tokenizer.Summarize(ContentItem.Content, ContentItem.ConditionFormula);

                            if (IncludeKopf && KopfRegex.IsMatch(InnerText))
                            {
                                object HeaderItemValue;
                                Type PropertyType = null;
                                // The header entry for this cell is Header[k]. Example: a range
                                // A1:C1 reads Header[0], Header[1] and Header[2]; past the end of
                                // the array it is null.
                                THeader KopfItem = DataSettings == null || DataSettings.Header.Length < k + 1
                                    ? default
                                    : DataSettings.Header[k];

                                foreach (var DataProperty in KopfProperties)
                                {
                                    // Array header properties take element k as in the list pass;
                                    // a missing element gives null with the element type.
                                    if (DataProperty.PropertyType.IsArray && KopfItem != null)
                                    {
                                        var Items = (Array)DataProperty.GetValue(KopfItem);

                                        if (Items.Length - 1 >= k)
                                        {
                                            HeaderItemValue = Items.GetValue(k);
                                        }
                                        else
                                        {
                                            HeaderItemValue = null;
                                            PropertyType = DataProperty.PropertyType.GetElementType();
                                        }
                                    }
                                    else
                                    {
                                        if (KopfItem != null)
                                        {
                                            HeaderItemValue = DataProperty.GetValue(KopfItem);
                                        }
                                        else
                                        {
                                            HeaderItemValue = null;
                                            PropertyType = DataProperty.PropertyType.IsArray
                                                ? DataProperty.PropertyType.GetElementType()
                                                : DataProperty.PropertyType;
                                        }
                                    }

                                    if (Regex.IsMatch(InnerText, $@"\.{DataProperty.Name}",
                                            RegexOptions.IgnoreCase))
                                    {
                                        KopfTokens.Add($"{TokenPräfix}.Kopf{CalculationLineItemCount}.{DataProperty.Name}", 
                                            Tokenizer.CreateToken(HeaderItemValue, PropertyType));

                                        InnerText = Regex.Replace(
                                            InnerText,
                                            $@"\.Kopf\.{DataProperty.Name}",
                                            $".Kopf{CalculationLineItemCount}.{DataProperty.Name}");
                                    }
                                }
                            }

                            // Export-model properties the text mentions are added once under
                            // "prefix.Property"; the ContainsKey check stops a second cell from
                            // adding the same key again.
                            foreach (var DataSettingsProperty in DataSettingsProperties)
                            {
                                object DataSettingsItemValue;
                                Type PropertyType = null;

                                if (DataSettings != null)
                                {
                                    DataSettingsItemValue = DataSettingsProperty.GetValue(DataSettings);
                                }
                                else
                                {
                                    DataSettingsItemValue = null;
                                    PropertyType = DataSettingsProperty.PropertyType;
                                }

                                if (Regex.IsMatch(InnerText, $@"\.{DataSettingsProperty.Name}", RegexOptions.IgnoreCase))
                                {
                                    if (KopfTokens.ContainsKey($"{TokenPräfix}.{DataSettingsProperty.Name}"))
                                    {
                                        continue;
                                    }

                                    KopfTokens.Add($"{TokenPräfix}.{DataSettingsProperty.Name}",
                                        Tokenizer.CreateToken(DataSettingsItemValue, PropertyType));
                                }
                            }

                            // Writes the value by content type once the shared condition holds;
                            // unlike ProcessCellValue, formulas are written here even when values
                            // are empty-free checks are not made.
                            Tokenizer.Collect(InnerText, Result =>
                            {
                                var SeparatedResult = Tokenizer.Separate(Result);

                                var Value = SeparatedResult[0];
                                var SharedConditional = SeparatedResult[1];

                                if (!String.IsNullOrWhiteSpace(SharedConditional) &&
                                    !ExcelWorkbook.FormulaEngine.Evaluate(SharedConditional).BooleanValue)
                                    return;

                                switch (ContentItem.ContentType)
                                {
                                    case ContentTypes.Default:
                                        // SetValueFromText parses the text as typed input, so
                                        // numeric text becomes a number, while Text stores the
                                        // string unchanged.
                                        Cell.SetValueFromText(Value);
                                        break;
                                    case ContentTypes.Text:
                                        Cell.Value = Value;
                                        break;
                                    // A non-empty value creates a comment authored by the current
                                    // user (full name, else acronym) or is appended to the
                                    // existing comment after a blank line.
                                    case ContentTypes.Comment:
                                        if (!String.IsNullOrWhiteSpace(Value))
                                        {
                                            if (!Cell.Worksheet.Comments.GetComments(Cell).Any())
                                            {
                                                Cell.Worksheet.Comments.Add(Cell,
                                                        MainModule.ActUser.FullName ?? MainModule.ActUser.Acronym)
                                                    .Text = Value;
                                            }
                                            else
                                            {
                                                var Comment = Cell.Worksheet.Comments.GetComments(Cell)
                                                    .First();

                                                Comment.Text += (Environment.NewLine +
                                                                 Environment.NewLine + Value);
                                            }
                                        }

                                        break;
                                    // A value that cannot be converted to a color leaves the fill
                                    // unchanged.
                                    case ContentTypes.Background:
                                        if (!string.IsNullOrWhiteSpace(Value))
                                        {
                                            try
                                            {
                                                Cell.Fill.BackgroundColor =
                                                    ColorHelper.ToDrawingColor(ColorHelper.ConvertFromString(Value));
                                            }
                                            catch (Exception e)
                                            {
                                                // Ignore color conversion errors
                                            }
                                        }

                                        break;
                                    case ContentTypes.Foreground:
                                        if (!string.IsNullOrWhiteSpace(Value))
                                        {
                                            try
                                            {
                                                Cell.Font.Color =
                                                    ColorHelper.ToDrawingColor(ColorHelper.ConvertFromString(Value));
                                            }
                                            catch (Exception e)
                                            {
                                                // Ignore color conversion errors
                                            }
                                        }

                                        break;
                                    // The formula is normalized to a single "= " prefix. Example:
                                    // "==SUM(A1:A3)" becomes "= SUM(A1:A3)". A formula the engine
                                    // rejects is skipped; for FormulaResult the cell is calculated
                                    // and its value assigned back, replacing the formula by the
                                    // result.
                                    case ContentTypes.Formula:
                                    case ContentTypes.FormulaResult:
                                        if (!String.IsNullOrWhiteSpace(Value))
                                        {
                                            var FormulaValue = "= " + Value.TrimStart('=', ' ');

                                            try
                                            {
                                                Cell.Formula = FormulaValue;
                                            }
                                            catch (Exception)
                                            {
                                                // Ignore.
                                            }

                                            if (ContentItem.ContentType == ContentTypes.FormulaResult)
                                            {
                                                Cell.Calculate();
                                                Cell.Value = Cell.Value;
                                            }
                                        }

                                        break;
                                    default:
                                        break;
                                }

                                // Alignment from the item is applied only to cells that were
                                // written, i.e. whose condition held.
                                ApplyCustomStyle(ContentItem, Cell);
                            });

                            CalculationLineItemCount++;
                            k++;
                        }
                    }
                }

                // The collected texts of the general pass are resolved here with the header and
                // export-model tokens, and the callbacks above write the cells now.
                await Tokenizer.ExecuteCollection(KopfTokens);

                // Shapes come last because ProcessUnsupportedElements may reload the whole
                // workbook from an Aspose copy.
                var Elements = OtherContentItemList.Where(x => x.ContentType == ContentTypes.UnsupportedElement).ToArray();

                if (Elements.Any())
                {
                    MainModule.ActivateSplashScreen("Nicht-unterstützte Elemente werden verarbeitet...", Cancel, true, false);
                    await ProcessUnsupportedElements(Tokenizer, Elements);
                }

                MainModule.ActivateSplashScreen("Metadaten werden integriert...", Cancel, true, true);
                // Adds the configuration as a new custom XML part and sets document properties.
                ProcessDocumentProperties(Config);

                MainModule.ActivateSplashScreen("Der Vorgang wird abgeschlossen...", Cancel, true, true);
            }
            catch (ArgumentException e)
            {
                throw new ArgumentException(
                    e.Message.Replace("Formula is incorrect. Formula:",
                        $"Die Formel im Zellbereich '{LastProcessedCell?.CurrentRegion}' ist fehlerhaft:<br/>"));
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Runs on every exit path, including cancel returns, so update batches and splash
                // screen are always closed.
                this.ExcelWorkbook.EndUpdate();
                SpreadSheet?.EndUpdate();
                MainModule.DeactivateSplashScreen();
            }
        }

        /// <summary>
        /// Writes one resolved value into Cell according to the item's content type and returns the
        /// cell only when a formula was written. Formula and FormulaResult cells with missing
        /// values are left untouched.
        /// </summary>
        private Cell ProcessCellValue(
            TemplateContentViewModel ContentItem,
            Cell Cell,
            String InnerText,
            Boolean HasMissingValues,
            (Int32, CellRange) CurrentRow,
            CellRange OriginalRange)
        {
            Cell LastProcessedCell = null;

            switch (ContentItem.ContentType)
            {
                case ContentTypes.Default:
                    Cell.SetValueFromText(InnerText);
                    break;
                case ContentTypes.Text:
                    Cell.Value = InnerText;
                    break;
                case ContentTypes.Comment:
                    if (!String.IsNullOrWhiteSpace(InnerText))
                    {
                        if (!Cell.Worksheet.Comments.GetComments(Cell).Any())
                        {
                            Cell.Worksheet.Comments.Add(Cell,
                                    MainModule.ActUser.FullName ?? MainModule.ActUser.Acronym)
                                .Text = InnerText;
                        }
                        else
                        {
                            var Comment = Cell.Worksheet.Comments.GetComments(Cell).First();
                            Comment.Text += (Environment.NewLine + Environment.NewLine + InnerText);
                        }
                    }

                    break;
                case ContentTypes.Background:
                    if (!string.IsNullOrWhiteSpace(InnerText))
                    {
                        try
                        {
                            Cell.Fill.BackgroundColor =
                                ColorHelper.ToDrawingColor(ColorHelper.ConvertFromString(InnerText));
                        }
                        catch (Exception e)
                        {
                            // Ignore color conversion errors
                        }
                    }

                    break;
                case ContentTypes.Foreground:
                    if (!string.IsNullOrWhiteSpace(InnerText))
                    {
                        try
                        {
                            Cell.Font.Color =
                                ColorHelper.ToDrawingColor(ColorHelper.ConvertFromString(InnerText));
                        }
                        catch (Exception e)
                        {
                            // Ignore color conversion errors
                        }
                    }

                    break;
                case ContentTypes.Formula:
                case ContentTypes.FormulaResult:
                    var FormulaValue = "= " + InnerText.TrimStart('=', ' ');

                    // Missing values would give a broken formula, so nothing is written for such
                    // cells.
                    if (!HasMissingValues)
                    {
                        LastProcessedCell = Cell;
                        // A copy by PasteSpecial.FormattingAndFormulas
                        // leads to an invalid copy of the relative row index.
                        // Therefore, a manual adjustment of the formula for the first cell is required.
                        if (CurrentRow.Item1 == 0 || OriginalRange.Precedents.Count == 0)
                        {
                            try
                            {
                                Cell.Formula = FormulaValue;
                            }
                            catch (Exception)
                            {
                                // Ignore.
                            }
                        }
                        else
                        {
                            // Otherwise the formula is placed into the template range for a moment
                            // and copied with formatting, so relative references shift by the row
                            // distance (e.g. "=A5*2" at row 5 copied to row 12 gives "=A12*2");
                            // the template's own formula is restored afterwards.
                            var OriginalFormula = OriginalRange.Formula;

                            try
                            {
                                OriginalRange.Formula = FormulaValue;
                            }
                            catch (Exception)
                            {
                                // Ignore.
                            }

                            Cell.CopyFrom(OriginalRange,
                                PasteSpecial.FormattingAndFormulas);

                            try
                            {
                                OriginalRange.Formula = OriginalFormula;
                            }
                            catch (Exception)
                            {
                                // Ignore.
                            }
                        }

                        // FormulaResult keeps only the computed value: the cell is calculated and
                        // its value written back over the formula.
                        if (ContentItem.ContentType == ContentTypes.FormulaResult)
                        {
                            Cell.Calculate();
                            Cell.Value = Cell.Value;
                        }
                    }
                    break;
                default:
                    break;
            }

            return LastProcessedCell;
        }

        /// <summary>
        /// Expands a repeating table block. The number of copies comes from the token "&lt;table
        /// text&gt;.Anzahl" and is capped by how many template heights fit in the table range; a
        /// result that is not an integer stops the method. Each copy fills the child items with
        /// "##" replaced by the numbered table token.
        /// </summary>
        private async Task ResolveTableToken(
            KeyValuePair<TemplateContentViewModel, IEnumerable<TemplateContentViewModel>> table,
            Tokenizer tokenizer)
        {
            var tableDefContent = table.Key.Content?.Trim();
            var cellContentPrefix = tableDefContent + ".Anzahl";

            var tableSizeResult = await tokenizer.ReplaceTokens(cellContentPrefix);
            if (!int.TryParse(tableSizeResult, out var tableSize))
            {
                return;
            }

            var contentRange = ExcelTemplateDocument.GetRangeFromReferenceA1String(ExcelWorkbook, table.Key.CellRange);
            var rangeArray = table.Value.Select(
                    x => ExcelTemplateDocument.GetRangeFromReferenceA1String(ExcelWorkbook, x.CellRange))
                .ToArray();
            // Template height spans the child items. Example: children on row indexes 5..6 give
            // height 2; a table range ending at row index 14 fits (14 - 5 + 1) / 2 = 5 copies by
            // integer division; a count of 3 then fills copies 1..3.
            var top = rangeArray.Min(x => x.TopRowIndex);
            var rowsPerTempalte = rangeArray.Max(x => x.BottomRowIndex) - top + 1;
            var maxImportedTemplates = (contentRange.BottomRowIndex - top + 1) / rowsPerTempalte;

            tokenizer.BeginCollection();

            for (int i = 1; i <= Math.Min(tableSize, maxImportedTemplates); i++)
            {
                // Child items without content are not copied.
                foreach (var cellContent in table.Value.Where(x => !String.IsNullOrWhiteSpace(x.Content)))
                {
                    var content = this.ReplaceRelativeToken(cellContent.Content, tableDefContent, i);

                    var condition = cellContent.HasConditionFormula
                        ? this.ReplaceRelativeToken(cellContent.ConditionFormula, tableDefContent, i)
                        : string.Empty;

                    var contentCellRange =
                        ExcelTemplateDocument.GetRangeFromReferenceA1String(ExcelWorkbook, cellContent.CellRange);
                    // Copy i is shifted by i × height − 1 rows. Example: height 2 gives offsets 1,
                    // 3 and 5 for i = 1..3.
                    var rowOffset = i * rowsPerTempalte - 1;
                    var targetRange =
                        contentRange.Worksheet.Range.FromLTRB(
                            contentCellRange.LeftColumnIndex,
                            contentCellRange.TopRowIndex + rowOffset,
                            contentCellRange.RightColumnIndex,
                            contentCellRange.BottomRowIndex + rowOffset);

                    Cell currentCell = targetRange.First();

                    // Here the condition is summarized first and the content second, and the
                    // separated parts are read in that same order.
                    tokenizer.Collect(Tokenizer.Summarize(condition, content), r =>
                    {
                        var segregated = Tokenizer.Separate(r);
                        var conValue = segregated[0];
                        var contentValue = segregated[1];

                        if (!string.IsNullOrWhiteSpace(conValue) &&
                            !ExcelWorkbook.FormulaEngine.Evaluate(conValue).BooleanValue)
                        {
                            return;
                        }

                        // The row tuple (0, cell) makes ProcessCellValue write formulas directly
                        // instead of copying them from the template.
                        this.ProcessCellValue(cellContent, currentCell, contentValue, false,
                            (0, currentCell), contentCellRange);
                    });
                }
            }

            await tokenizer.ExecuteCollection();
        }

        /// <summary>
        /// Turns relative references into numbered ones. Example: "##Name" with parent "Tab" and
        /// counter 2 becomes "Tab(2).Name"; blank content gives empty text.
        /// </summary>
        private string ReplaceRelativeToken(string content, string parentContent, int counter)
        {
            if (string.IsNullOrWhiteSpace(content))
            {
                return string.Empty;
            }

            return content.Replace("##", $"{parentContent}({counter}).");
        }

        /// <summary>
        /// Returns all other items whose range lies inside the table item's range on the same
        /// worksheet. Every item's CellRange is parsed, so one unparsable reference throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private IEnumerable<TemplateContentViewModel> GetTableRelatedContentItems(TemplateContentViewModel parentItem)
        {
            var tableRange = ExcelTemplateDocument.GetRangeFromReferenceA1String(
                ExcelWorkbook,
                parentItem.CellRange);

            return TemplateItem.ContentItems.Where(x =>
            {
                var itemRange = ExcelTemplateDocument.GetRangeFromReferenceA1String(ExcelWorkbook, x.CellRange);

                return x != parentItem &&
                       tableRange.Worksheet == itemRange.Worksheet &&
                       tableRange.Contains(itemRange);
            }).ToList();
        }

        /// <summary>
        /// Overrides only the alignments the item sets away from Default, batched between
        /// BeginUpdateFormatting and EndUpdateFormatting; values outside the listed cases throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void ApplyCustomStyle(TemplateContentViewModel ContentItem, Cell Cell)
        {
            if (ContentItem == null)
            {
                throw new ArgumentNullException(nameof(ContentItem));
            }

            if (Cell == null)
            {
                throw new ArgumentNullException(nameof(Cell));
            }

            var formatting = Cell.BeginUpdateFormatting();

            if (ContentItem.HorizontalAlignment != HorizontalAlignments.Default)
            {
                formatting.Alignment.Horizontal = ContentItem.HorizontalAlignment switch
                {
                    HorizontalAlignments.Center => SpreadsheetHorizontalAlignment.Center,
                    HorizontalAlignments.Left => SpreadsheetHorizontalAlignment.Left,
                    HorizontalAlignments.Right => SpreadsheetHorizontalAlignment.Right,
                    HorizontalAlignments.Fill => SpreadsheetHorizontalAlignment.Fill,
                    HorizontalAlignments.Justify => SpreadsheetHorizontalAlignment.Justify,
                    HorizontalAlignments.CenterContinuous => SpreadsheetHorizontalAlignment.CenterContinuous,
                    HorizontalAlignments.Distributed => SpreadsheetHorizontalAlignment.Distributed,
                    _ => throw new ArgumentOutOfRangeException()
                };
            }

            if (ContentItem.VerticalAlignment != VerticalAlignments.Default)
            {
                formatting.Alignment.Vertical = ContentItem.VerticalAlignment switch
                {
                    VerticalAlignments.Center => SpreadsheetVerticalAlignment.Center,
                    VerticalAlignments.Bottom => SpreadsheetVerticalAlignment.Bottom,
                    VerticalAlignments.Distributed => SpreadsheetVerticalAlignment.Distributed,
                    VerticalAlignments.Justify => SpreadsheetVerticalAlignment.Justify,
                    VerticalAlignments.Default => SpreadsheetVerticalAlignment.Top,
                    _ => throw new ArgumentOutOfRangeException()
                };
            }

            Cell.EndUpdateFormatting(formatting);
        }

        #endregion

        /// <summary>
        /// Only server mode creates its own workbook; in UI mode the workbook comes from the
        /// control through SetUiControl or LoadDocument.
        /// </summary>
        public override void Initialize()
        {
            if (ServerMode)
            {
                this.ExcelWorkbook = new DevExpress.Spreadsheet.Workbook();
            }
        }

        /// <summary>
        /// Derives the template format and the format for new documents, then loads the stream:
        /// server mode into a fresh workbook, UI mode by giving a document source to the view and
        /// taking the control's Document as workbook. Afterwards every sheet of the control is
        /// scrolled to the top left.
        /// </summary>
        public override void LoadDocument(Stream DataStream)
        {
            CurrentTemplateExcelFormatAspose = TemplateItem.ExcelFormat ?? 0;
            CurrentTemplateExcelFormatDevExpress = this.ConvertAsposeToDxSpreadSheetFormat(CurrentTemplateExcelFormatAspose);
            CurrentNewExcelFormatDevExpress = CurrentTemplateExcelFormatDevExpress;

            if (CurrentNewExcelFormatDevExpress == DevExpress.Spreadsheet.DocumentFormat.Xlt)
            {
                CurrentNewExcelFormatDevExpress = DevExpress.Spreadsheet.DocumentFormat.Xls;
            }
            else if (CurrentNewExcelFormatDevExpress == DevExpress.Spreadsheet.DocumentFormat.Xltm)
            {
                CurrentNewExcelFormatDevExpress = DevExpress.Spreadsheet.DocumentFormat.Xlsm;
            }

            if (ServerMode)
            {
                this.Initialize();
                this.ExcelWorkbook.LoadDocument(DataStream, CurrentTemplateExcelFormatDevExpress);
            }
            else
            {
                DocumentSource = new SpreadsheetDocumentSource(DataStream, CurrentTemplateExcelFormatDevExpress);
                this.ExcelWorkbook = SpreadSheet?.Document;
            }

            if (this.SpreadSheet != null)
            {
                foreach (Worksheet Sheet in this.SpreadSheet.Document.Worksheets)
                {
                    Sheet.ScrollTo(0, 0);
                }
            }
        }

        public override void SaveDocument(Stream DataStream, String SaveFormat)
        {
            // The target format comes from the file extension. If DevExpress has no matching
            // format, the workbook is saved as xlsx into memory and Aspose converts it to the
            // format for that extension. The target stream is rewound at the end, so it must be
            // seekable.
            var DevExpressFormat = Documents.ExcelDocument.GetDocumentFormatFromFileExtension(SaveFormat);
            var ForceConversion = DevExpressFormat == DevExpress.Spreadsheet.DocumentFormat.Undefined;

            Stream WorkStream = ForceConversion ? new MemoryStream() : DataStream;
            ExcelWorkbook.SaveDocument(WorkStream, ForceConversion ? DevExpress.Spreadsheet.DocumentFormat.Xlsx : DevExpressFormat);
            WorkStream.Position = 0;

            if (ForceConversion)
            {
                var asposeWorkbook = new Aspose.Cells.Workbook(WorkStream);

                using (var localDataStream = new MemoryStream())
                {
                    asposeWorkbook.Save(localDataStream, Documents.ExcelDocument.GetSaveFormatFromFileExtension(SaveFormat));
                    localDataStream.Position = 0;
                    localDataStream.CopyTo(DataStream);
                    WorkStream.Dispose();
                }
            }

            DataStream.Position = 0;
        }

        /// <summary>
        /// The library picks the format from the file name.
        /// </summary>
        public override void SaveDocument(String fileName)
        {
            ExcelWorkbook.SaveDocument(fileName);
        }

        /// <summary>
        /// Closes an open cell editor before the control starts a new empty document.
        /// </summary>
        public override void UnloadDocument()
        {
            SpreadSheet?.CloseCellEditor(CellEditorEnterValueMode.Default);
            SpreadSheet?.CreateNewDocument();
        }

        /// <summary>
        /// Accepts only the spreadsheet control, takes its Document as the workbook and applies the
        /// UI restrictions; any other element throws ArgumentException.
        /// </summary>
        public override void SetUiControl(UIElement element)
        {
            if (element is Raldero.Components.SpreadsheetControl.SpreadsheetControl myElement)
            {
                this.UiControl = element;
                this.ExcelWorkbook = myElement.Document;
                this.ApplySpreadSheetSettings();
            }
            else
            {
                throw new ArgumentException("Element must be from type SpreadsheetControl");
            }
        }

        public override void ResetDocumentSource()
        {
            this.DocumentSource = null;
        }

        /// <summary>
        /// Assigns content types to Default items: texts equal to one of the marker constants
        /// (ignoring case) become marker types, and text starting with "=" after leading spaces
        /// becomes Formula with leading spaces and "=" stripped. Example: " =SUM(A1)" becomes
        /// Formula "SUM(A1)".
        /// </summary>
        public override void FixContentTypes()
        {
            foreach (var ContentItem in TemplateItem.ContentItems)
            {
                if (ContentItem.ContentType == ContentTypes.Default)
                {
                    if (String.Compare(ContentItem.Content, TableBeginToken, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        ContentItem.ContentType = ContentTypes.TnTableStart;
                    }
                    else if (String.Compare(ContentItem.Content, TablePauseToken,
                                 StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        ContentItem.ContentType = ContentTypes.TnTablePause;
                    }
                    else if (String.Compare(ContentItem.Content, TableEndToken,
                                 StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        ContentItem.ContentType = ContentTypes.TnTableEnd;
                    }
                    else if (!String.IsNullOrEmpty(ContentItem.Content) && ContentItem.Content.TrimStart().StartsWith("="))
                    {
                        ContentItem.ContentType = ContentTypes.Formula;
                        ContentItem.Content = ContentItem.Content.TrimStart(' ', '=');
                    }
                }
            }
        }

        /// <summary>
        /// Scrolls only in UI mode and only when the item's selection lies outside the visible
        /// range; a null visible range compares unequal to false, so no scroll happens.
        /// </summary>
        public override void ScrollFieldIntoView(TemplateContentViewModel reference)
        {
            if (this.ServerMode || this.SpreadSheet == null)
            {
                return;
            }

            if (this.SpreadSheet.VisibleRange?.Contains(reference.Selection) == false)
            {
                (this.SpreadSheet.ActiveSheet as Worksheet)?.ScrollTo(reference.Selection);
            }
        }

        /// <summary>
        /// True only with a control and a document source from LoadDocument.
        /// </summary>
        public override bool HasDocumentUi => this.SpreadSheet != null && this.DocumentSource != null;

        /// <summary>
        /// Looks the name up in ExcelWorkbook first and in the control's document only when the
        /// workbook is null or has no such sheet.
        /// </summary>
        public override void SelectSheetOrPage(String SheetName)
        {
            this.SelectedSheet = this.ExcelWorkbook?.Worksheets[SheetName] ?? this.SpreadSheet.Document.Worksheets[SheetName];
        }

        /// <summary>
        /// Uses the stored format, or the SaveFormat value 62 when none is stored.
        /// </summary>
        public override String GetFileFormatExtension()
        {
            return FileFormatUtil.SaveFormatToExtension(this.TemplateItem.ExcelFormat ?? (SaveFormat)62);
        }

        /// <summary>
        /// Re-reads the stored template with Aspose and rebuilds the list of shapes whose drawing
        /// kind is listed in SupportedShapeTypes. Shapes that UnsupportedElement rejects with
        /// NotSupportedException are logged as ignored; other errors propagate. Each element then
        /// gets a content item: a new one if none references it, or existing items using
        /// ReferenceCompatible are moved to Reference. The method returns false in every case.
        /// </summary>
        public override Boolean CheckForUnsupportedControls()
        {
            using (var Workbook = new Aspose.Cells.Workbook(this.TemplateItem.GetStream()))
            {
                TemplateItem.UnsupportElements.Clear();

                var Sb = new StringBuilder();
                var Sb2 = new StringBuilder();

                foreach (var Ws in Workbook.Worksheets.Where(x => x.Shapes.Any()))
                {
                    // Filter for supported shape types
                    foreach (var Shape in Ws.Shapes.Where(s =>
                                 SupportedShapeTypes.Contains(s.MsoDrawingType)))
                    {
                        // Other drawing objects can be present in a Excel file
                        try
                        {
                            TemplateItem.UnsupportElements.Add(new UnsupportedElement(Shape, Ws));

                            Sb.AppendLine($"Das nicht unterstützte Element {Shape.Name} vom Typ {Shape.GetType()} wurde hinzugefügt.");
                        }
                        catch (NotSupportedException e)
                        {
                            Sb2.AppendLine($"Das nicht unterstützte Element {Shape.Name} vom Typ {Shape.GetType()} wird ignoriert.");
                        }
                        catch (Exception e)
                        {
                            throw;
                        }
                    }
                }

                if (Sb.Length > 0)
                {
                    Log.Info(Sb.ToString());
                }

                if (Sb2.Length > 0)
                {
                    Log.Warn(Sb2.ToString());
                }
            }

            foreach (var Item in TemplateItem.UnsupportElements)
            {
                if (!TemplateItem.ContentItems.Any(x =>
                        x.CellRange == Item.Reference || x.CellRange == Item.ReferenceCompatible))
                {
                    TemplateItem.ContentItems.Add(new TemplateContentViewModel()
                    {
                        CellRange = Item.Reference,
                        ContentType = ContentTypes.UnsupportedElement
                    });
                }
                else if (!TemplateItem.ContentItems.Any(x => x.CellRange == Item.Reference))
                {
                    foreach (var x in TemplateItem.ContentItems.Where(x => x.CellRange == Item.ReferenceCompatible).ToArray())
                    {
                        x.CellRange = Item.Reference;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Updates shapes from their content items. The workbook is saved in the template's format,
        /// opened with Aspose, and each item's text of the form {CMD:"PARAM"}CONTENT is resolved,
        /// e.g. {Text:"x"}Hallo gives command Text, parameter x and content Hallo. The shape is
        /// searched by name on the first worksheet containing it. Only when at least one
        /// SetExcelValue call reports a change is the DevExpress workbook reloaded from the Aspose
        /// copy.
        /// </summary>
        public override async Task ProcessUnsupportedElements(Tokenizer Tokenizer, TemplateContentViewModel[] Elements)
        {
            var Elms = Elements?.Where(x => x?.Content != null).ToArray();

            if (!Elms?.Any() ?? true)
            {
                return;
            }

            var hasChanges = false;
            var ewb = this.ExcelWorkbook;

            using (var ms = new MemoryStream())
            {
                ewb.SaveDocument(ms, this.ConvertAsposeToDxSpreadSheetFormat(this.TemplateItem.ExcelFormat));
                ms.Position = 0;
                using (var Workbook = new Aspose.Cells.Workbook(ms))
                {
                    var ContentRegex = new Regex(@"(\{(?<CMD>[^}:]+)(\:\""(?<PARAM>[^""]*)\"")?\})?(?<CONTENT>.*)",
                        RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);

                    Tokenizer.BeginCollection();

                    foreach (var ConItem in Elms)
                    {
                        var Match = ContentRegex.Match(ConItem.Content);
                        var Command = Match.Groups["CMD"]?.Value;
                        var InnerText = Match.Groups["CONTENT"]?.Value;
                        var Param = Match.Groups["PARAM"]?.Value;

                        // check all worksheets (for workbooks)
                        if (Command != null)
                        {
                            var Sheet = Workbook.Worksheets.FirstOrDefault(x =>
                                x.Shapes.Any(s =>
                                    s.Name == ConItem.UnsupportedElementName));

                            var Shape = Sheet?.Shapes.FirstOrDefault(s => s.Name == ConItem.UnsupportedElementName);

                            if (Shape != null)
                            {
                                var Element = new UnsupportedElement(Shape, Sheet);

                                Tokenizer.Collect(
                                    Tokenizer.Summarize(InnerText, ConItem.ConditionFormula),
                                    Result =>
                                    {
                                        var SeparatedResult = Tokenizer.Separate(Result);

                                        InnerText = SeparatedResult[0];
                                        String SharedConditional = SeparatedResult[1];

                                        // An empty shared condition or one evaluated true lets the
                                        // value through; a false condition leaves the shape
                                        // unchanged.
                                        if (String.IsNullOrWhiteSpace(SharedConditional) ||
                                            ewb.FormulaEngine.Evaluate(SharedConditional)
                                            .BooleanValue)
                                        {
                                            hasChanges = Element.SetExcelValue(Shape, InnerText, Command, Param) ||
                                                         hasChanges;
                                        }
                                    });
                            }
                        }
                    }

                    await Tokenizer.ExecuteCollection();

                    if (hasChanges)
                    {
                        ewb.LoadDocument(Workbook.SaveToStream());
                    }
                }
            }
        }

        /// <summary>
        /// Adds the configuration as a custom XML part and stamps company, subject, author,
        /// application and a three-part version number into the document properties.
        /// </summary>
        public override void ProcessDocumentProperties(PriletraLifeConfiguration Config)
        {
            this.ExcelWorkbook.CustomXmlParts.Add(Config.SaveAsXml());

            this.ExcelWorkbook.DocumentProperties.Custom["Created by Priletra.life"] = true;
            this.ExcelWorkbook.DocumentProperties.Company = MainModule.ActMandant.Firmenname.ToString(" ");
            this.ExcelWorkbook.DocumentProperties.Subject = this.TemplateItem.Bezeichnung;
            this.ExcelWorkbook.DocumentProperties.Version = App.Info.Version.ToString(3);
            this.ExcelWorkbook.DocumentProperties.Application = "Priletra.life";
            this.ExcelWorkbook.DocumentProperties.Author = MainModule.ActUser.FullName ?? MainModule.ActUser.UserName;
        }

        /// <summary>
        /// Maps a sheet selection to a content item. Items without a parsed selection are parsed
        /// first when a workbook exists, ignoring parse errors. Among items on the selection's
        /// sheet, one whose range equals the selection wins; otherwise the first item in list order
        /// that lies inside the selection is chosen. Example: selecting A1:C3 with items B2 and C3,
        /// neither equal, picks B2. With no match the selected item is left as it was.
        /// </summary>
        public void SelectDependedContentItem(CellRange Selection)
        {
            if (this.ExcelWorkbook != null)
            {
                foreach (var ContentItem in TemplateItem.ContentItems.Where(x =>
                             x.Selection == null && x.ContentType != ContentTypes.UnsupportedElement &&
                             !String.IsNullOrEmpty(x.CellRange)).ToArray())
                {
                    try
                    {
                        ContentItem.Selection = this.ExcelWorkbook.Range.Parse(ContentItem.CellRange);
                    }
                    catch (Exception)
                    {
                        // ignored
                    }
                }
            }

            // Only consider items on the same worksheet to avoid confusion
            var ContentItems = TemplateItem.ContentItems.Where(x => x.Selection != null &&
                                                                    x.Selection.Worksheet == Selection.Worksheet)
                .ToArray();

            // This is for WriteBack and means that this range was selected on the spreadsheet
            foreach (var ContentItem in ContentItems)
            {
                try
                {
                    if (Object.Equals(Selection, ContentItem.Selection))
                    {
                        TemplateItem.SelectedContentItem = ContentItem;
                        return;
                    }
                }
                catch (Exception)
                {
                    // ignored
                }
            }

            foreach (var ContentItem in ContentItems)
            {
                try
                {
                    // Use first result
                    if (Selection.Contains(ContentItem.Selection))
                    {
                        TemplateItem.SelectedContentItem = ContentItem;
                        break;
                    }
                }
                catch (Exception)
                {
                    // ignored
                }
            }
        }

        /// <summary>
        /// Hides print, save, save-as and new-document commands, allows only single selection,
        /// hides undo in server mode and scrolls all sheets to the top left.
        /// </summary>
        private void ApplySpreadSheetSettings()
        {
            SpreadSheet.Options.Behavior.Print = DevExpress.XtraSpreadsheet.DocumentCapability.Hidden;
            SpreadSheet.Options.Behavior.Save = DevExpress.XtraSpreadsheet.DocumentCapability.Hidden;
            SpreadSheet.Options.Behavior.SaveAs = DevExpress.XtraSpreadsheet.DocumentCapability.Hidden;
            SpreadSheet.Options.Behavior.CreateNew = DevExpress.XtraSpreadsheet.DocumentCapability.Hidden;
            SpreadSheet.Options.Behavior.Selection.AllowMultiSelection = false;
            SpreadSheet.Options.DocumentCapabilities.Undo = this.ServerMode
                ? DevExpress.XtraSpreadsheet.DocumentCapability.Hidden
                : DevExpress.XtraSpreadsheet.DocumentCapability.Default;

            SetDefaultScrollPosition(SpreadSheet.Document);
        }

        private void SetDefaultScrollPosition(IWorkbook Book)
        {
            foreach (var Ws in Book.Sheets.OfType<Worksheet>())
            {
                Ws.ScrollTo(0, 0);
            }
        }

        /// <summary>
        /// Maps the Aspose formats that have a DevExpress counterpart; any other value, or null,
        /// gives Xltx.
        /// </summary>
        internal DevExpress.Spreadsheet.DocumentFormat ConvertAsposeToDxSpreadSheetFormat(SaveFormat? AsposeFormat)
        {
            if (AsposeFormat != null)
            {
                switch (AsposeFormat)
                {
                    case SaveFormat.Excel97To2003:
                        return DevExpress.Spreadsheet.DocumentFormat.Xls;

                    case SaveFormat.Csv:
                        return DevExpress.Spreadsheet.DocumentFormat.Csv;

                    case SaveFormat.Xlsm:
                        return DevExpress.Spreadsheet.DocumentFormat.Xlsm;

                    case SaveFormat.Xlsx:
                        return DevExpress.Spreadsheet.DocumentFormat.Xlsx;

                    case SaveFormat.Xltx:
                        return DevExpress.Spreadsheet.DocumentFormat.Xltx;

                    case SaveFormat.Xltm:
                        return DevExpress.Spreadsheet.DocumentFormat.Xltm;
                }
            }

            // Better to create new templates as a valid type.
            // Because the current used template type was
            // set by default at the beginning of the import.
            return DevExpress.Spreadsheet.DocumentFormat.Xltx;
        }

        /// <summary>
        /// Empty for spreadsheets; selecting by UI element is not done here.
        /// </summary>
        public override void TrySelectContentElement(UIElement element, bool isDelegated)
        {
        }

        /// <summary>
        /// A performance optimized import of the birthdays for Tn-Table cutting.
        /// </summary>
        /// <param name="tnIds">Ids of the TV-object (not the TN!)</param>
        /// <returns>Dictionary of tn-tokenizer IDs as Key and birthday as value type</returns>
        private async Task<Dictionary<int, DateTime?>> GetTnBirthdays(int[] tnIds)
        {
            // One no-tracking query with a projection; the context is disposed when the method
            // ends. IDs with no match are absent from the result, which callers read as null
            // through GetValueOrDefault.
            await using var dbContext = ConnectionManager.NewDataContext();

            var tns = await dbContext.Teilnahmeverlauf.AsNoTracking()
                .Include(x => x.Teilnehmer)
                .Where(x => tnIds.Contains(x.ID))
                .Select(x => new { x.ID, x.Teilnehmer.Geburtsdatum })
                .ToDictionaryAsync(x => x.ID, x => x.Geburtsdatum);

            return tns;
        }
    }
}

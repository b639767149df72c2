/*
 * Exports view-model data into Excel workbooks built from a template, and keeps this page's
 * hamburger menu entries in step with the contract type. ExcelExport builds one workbook per
 * export item and passes it to a GenerateWorkbook overload. That overload picks a template version
 * and calls FillWithData, which reads the properties' cell, formula and range attributes and
 * writes the values into worksheet cells, handing row-wise ranges to FillTableWithData. The
 * workbook then recalculates its formulas, is saved to a temp folder and opens in a new
 * spreadsheet tab. SheetsToIgnore is shared by both fill methods, and the menu methods build,
 * insert and remove navigation items based on IsAsaFlex2024.
 */
#pragma warning disable CA1416
using Aspose.Cells;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using Priletra.life.Documents;
using Priletra.life.Managers.Permissions;
using Priletra.life.Navigation;
using Priletra.life.Spreadsheet;
using Raldero.Components.ActionMenu;
using Raldero.Components.Attributes;
using Raldero.Components.HamburgerMenu;
using Raldero.Components.HamburgerMenu.Models;
using Raldero.Components.Miscellaneous;
using Raldero.Components.UI;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;
using Priletra.life.Content.Auftrag.AsA.Kontingente.Views;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using InteractionEventArgs = DevExpress.Mvvm.UI.InteractionEventArgs;


namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent;

#region Document See "2_Dokumentation - AsA-Tool Fachlandschaft 2.x.odt" Page ~ 28 !

public partial class AsaContingentPageViewModel : PermissionHamburgerMenuViewModelBase, Raldero.Infrastructure.Interfaces.ILoadDataAware, ISupportsActionMenu
{
    /// <summary>
    /// Creates, saves and opens one workbook per element of Data. The template stream must be
    /// seekable because its position is reset for every element. The splash screen text changes at
    /// each step and is only deactivated after the last element.
    /// </summary>
    private void ExcelExport(Stream XlsTemplateStream, MonthlyLeistungenExportModel[] Data)
    {
        MainModule.ActivateSplashScreen("Excel-Arbeitsmappe wird vorbereitet...", true, true, SplashScreenPosition.CenterPage);

        foreach (var item in Data)
        {
            // Rewinds so each element reads the template from its start. Otherwise the second
            // element would start reading where the previous one left off.
            XlsTemplateStream.Position = 0;

            using ExcelDocument document = ExcelDocument.CreateFromTemplate(SaveFormat.Xlsx, XlsTemplateStream);
            var workbook = document.Workbook;

            MainModule.ActivateSplashScreen("Excel-Arbeitsmappe wird beladen...", true, true, SplashScreenPosition.CenterPage);
            GenerateWorkbook(item, workbook);

            MainModule.ActivateSplashScreen("Excel-Datei wird gespeichert...", true, true, SplashScreenPosition.CenterPage);

            string tempPath = FileSystemHelper.EnsureDirectory(Path.GetTempPath(), "Priletra.life.Spreadsheet");
            string tmpName = $"Maßnahmebezogene Leistungen {item.Month}-{item.Year} {item.Debitor.AsVariableName(true, false, true)}";
            string tempFile = Path.Combine(tempPath, tmpName + ".xlsx");

            // An existing file of the same name is deleted and reused. If deletion fails, for
            // example because the file is still open, the name gets a suffix starting at -2 and
            // the check repeats. Names up to "-999" are tried; once "-1000" would be next, i is
            // 1001 and the exception is thrown before that name is checked.
            int i = 2;
            while (File.Exists(tempFile))
            {
                try
                {
                    File.Delete(tempFile);
                    break;
                }
                catch { }

                tempFile = Path.Combine(tempPath, $"{tmpName}-{i}.xlsx");
                i++;
                if (i > 1000)
                    throw new InvalidOperationException("Es konnte kein Dateiname für die temporäre Dateien gefunden werden (1000 Versuche). Säubern Sie ggfs. das temporäre Verzeichnis.");
            }

            document.Save(tempFile);

            MainModule.ActivateSplashScreen("Excel-Datei wird geöffnet...", true, true, SplashScreenPosition.CenterPage);
            OpenExcelIntern(tmpName, tempFile);
        }

        MainModule.DeactivateSplashScreen();
    }

    /// <summary>
    /// Opens the saved file in a SpreadsheetPage. The page is always a fresh tab titled with the
    /// file name without extension.
    /// </summary>
    private void OpenExcelIntern(string PageName, string tempFile)
    {
        var dstFile = new FileInfo(tempFile);

        NavigationProvider.NavigateToPage<SpreadsheetPage>(
            PageName,
            Priletra.Navigator.PageManager.NewTabOption.AlwaysNewTab,
            dstFile
        );
    }

    /// <summary>
    /// Uses the current template version, so only attributes whose version range includes it are
    /// written.
    /// </summary>
    private void GenerateWorkbook(MonthlyContingentViewModelV2 Data, Workbook Workbook)
    {
        int acutVersion = CurrentTemplateVersion.Version;

        FillWithData(acutVersion, Data, Workbook);

        Workbook.CalculateFormula();
    }

    /// <summary>
    /// Fills the top-level model and its SbB and SuF sub-models into the same workbook. Formulas
    /// are recalculated once, after all writes, so dependent cells see every value.
    /// </summary>
    private void GenerateWorkbook(MonthlyTotalHoursContingentViewModel Data, Workbook Workbook)
    {
        var currentVersion = CurrentTemplateVersion.Version;

        FillWithData(currentVersion, Data, Workbook);
        FillWithData(currentVersion, Data.SbB, Workbook);
        FillWithData(currentVersion, Data.SuF, Workbook);

        Workbook.CalculateFormula();
    }

    /// <summary>
    /// Version is fixed at 1. SheetsToIgnore is reset to hold only this data's sheet name, so both
    /// fill methods skip every attribute that targets that sheet. The other overloads leave
    /// SheetsToIgnore as it is.
    /// </summary>
    private void GenerateWorkbook(ISupportsYearlyCompensation Data, Workbook Workbook)
    {
        int acutVersion = 1; 
        SheetsToIgnore.Clear();
        SheetsToIgnore.Add(Data.SheetNameToIgnore);

        FillWithData(acutVersion, Data, Workbook);

        Workbook.CalculateFormula();
    }

    private void GenerateWorkbook(MonthlyLeistungenExportModel Data, Workbook Workbook)
    {
        int acutVersion = 1;

        FillWithData(acutVersion, Data, Workbook);

        Workbook.CalculateFormula();
    }

    /// <summary>
    /// Walks every public property of Data by reflection. Each attribute kind is filtered to those
    /// whose inclusive VersionFrom..VersionTo range contains version. For example, VersionFrom 1
    /// and VersionTo 3 match versions 1, 2 and 3 but not 4.
    /// </summary>
    private void FillWithData(int version, object Data, Workbook workbook)
    {
        var viewModelProps = Data.GetType().GetProperties();

        foreach (var item in viewModelProps)
        {
            var attribs = item.GetCustomAttributes(true);
            var cellAttribs = attribs.OfType<ExcelCellAttribute>().Where(x => x.VersionFrom <= version && x.VersionTo >= version).ToArray();
            var cellFormula = attribs.OfType<ExcelCellFormulaAttribute>().Where(x => x.VersionFrom <= version && x.VersionTo >= version).ToArray();
            var cellRange = attribs.OfType<ExcelCellRangeAttribute>().Where(x => x.VersionFrom <= version && x.VersionTo >= version).ToArray();
            bool hasRange = cellRange.Any();

            // A plain value is written only when no active formula attribute has
            // OverWriteWithValue false. Formula attributes that allow overwriting do not block the
            // write, but any formula attribute that does not allow it keeps the template's
            // formula.
            if (cellAttribs.Any() && !cellFormula.Any(x => !x.OverWriteWithValue))
            {
                foreach (var Attrib in cellAttribs.Where(x => !SheetsToIgnore.Contains(x.SheetName)))
                {
                    // Single throws if no worksheet, or more than one, matches the sheet name
                    // case-insensitively. The property value is read again for each attribute.
                    workbook.Worksheets.Single(x => string.Compare(x.Name, Attrib.SheetName, true) == 0)
                        .Cells[Attrib.CellName]
                        .PutValue(item.GetValue(Data));
                }
            }
            // Range properties are handled independently of the single-cell write above. An
            // enumerable value writes its elements to consecutive rows, with row index 0, 1, 2 and
            // so on. Any other non-null value is written as one row at index 0.
            if (hasRange)
            {
                foreach (var CellRange in cellRange)
                {
                    var cellValue = item.GetValue(Data);
                    if (cellValue is not null)
                    {
                        // If the range's sheet is missing, the range is skipped without an error,
                        // unlike the single-cell path which throws.
                        if (workbook.Worksheets.SingleOrDefault(x => string.Compare(x.Name, CellRange.SheetName, true) == 0) is not null)
                        {
                            if (cellValue is System.Collections.IEnumerable vals)
                            {
                                var markerEnum = vals?.GetEnumerator();
                                if (markerEnum is not null)
                                {
                                    int rowIdx = 0;
                                    while (markerEnum.MoveNext())
                                    {
                                        var current = markerEnum.Current;
                                        FillTableWithData(version, workbook, rowIdx, current, CellRange);
                                        rowIdx++;
                                    }
                                }
                            }
                            else
                            {
                                FillTableWithData(version, workbook, 0, cellValue, CellRange);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Writes one element's attributed properties into the row at RowIndex within the given range.
    /// Only attributes on the range's sheet that are not in SheetsToIgnore are written.
    /// </summary>
    private void FillTableWithData(int version, Workbook workbook, int RowIndex, object CurrentData, ExcelCellRangeAttribute CellRange)
    {
        var props = CurrentData.GetType().GetProperties();
        int? offset = null;

        foreach (var prop in props)
        {
            var attribs = prop.GetCustomAttributes(true);
            var cellAttribs = attribs.OfType<ExcelCellAttribute>().Where(x => x.VersionFrom <= version && x.VersionTo >= version).ToArray();
            var cellFormula = attribs.OfType<ExcelCellFormulaAttribute>().Where(x => x.VersionFrom <= version && x.VersionTo >= version).ToArray();

            // Because && binds tighter than ?:, this reads as (attributes present and formula
            // array not null) ? no blocking formula : false. That is the same rule as in
            // FillWithData.
            if (cellAttribs is not null && cellAttribs.Any() && cellFormula is not null ? !cellFormula.Any(x => !x.OverWriteWithValue) : false)
            {
                foreach (var Attrib in cellAttribs.Where(x => !SheetsToIgnore.Contains(x.SheetName)))
                {
                    if (string.Compare(CellRange.SheetName, Attrib.SheetName, true) == 0)
                    {
                        var ws = workbook.Worksheets.SingleOrDefault(x => string.Compare(x.Name, Attrib.SheetName, true) == 0);
                        if (ws is not null)
                        {
                            // The offset is taken from the first attribute that gets written and
                            // reused for every later property of this element. All columns
                            // therefore shift by the same amount and keep their relative rows.
                            // Example: the range starts at row 10 and the first attribute sits on
                            // row 2, so the offset is 8. Element 3 with an attribute on row 2 then
                            // lands on row 2 + 3 + 8 = 13.
                            int offs = offset ?? (CellRange.StartCell.RowIndex - Attrib.RowIndex);
                            offset = offs;

                            var targetRowIndex = Attrib.RowIndex + RowIndex + offs;
                            var cell = ws.Cells[targetRowIndex, Attrib.ColumnIndex];
                            cell.PutValue(prop.GetValue(CurrentData));

                            Log.Debug($"Written to cell '{ws.Name}'!{cell.Name}: {cell.Value} - RowIndex={targetRowIndex} ColumnIndex={Attrib.ColumnIndex}");
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Asks the content currently shown by the navigation service to save, passing null. Nothing
    /// happens when there is no navigation service or the content does not implement
    /// ISaveDataAware.
    /// </summary>
    internal void SaveCurrentView()
    {
        var Content = NavigationService?.Current as Raldero.Infrastructure.Interfaces.ISaveDataAware;

        Content?.SaveData(null);
    }

    #region ISupportsHamburgerMenu Members

    /// <summary>
    /// Returns the two fixed entries, monthly and yearly evaluation. Both hand this view model to
    /// their views as the navigation parameter.
    /// </summary>
    public override IList<IHamburgerMenuItem> InitializeMenuItems()
    {
        var ret = new List<IHamburgerMenuItem>();

        ret.Add(new NavigationItem("Monatliche Stundenabrechnung"){
            NavigationTarget = typeof(StammdatenView),
            NavigationTargetName = nameof(StammdatenView),
            NavigationTargetParameter = this,
            Glyph = "calendar-selection-all",
            ToolTipText = "Auswertung der monatlichen Stundennachweise"
        });

        ret.Add(new NavigationItem("Jährliche Ausgleichszahlung"){
            NavigationTarget = typeof(CompensationView),
            NavigationTargetName = nameof(CompensationView), 
            NavigationTargetParameter = this, 
            Glyph = "calendar-sum",
            ToolTipText = "Auswertung der jährlichen Stundennachweise"
        });

        return ret;
    }

    /// <summary>
    /// Only builds the timesheet entries; AddTimesheetMenuEntries inserts them. The 2024 variant
    /// creates three TnView entries, each with its own UbTnViewModel for UB, SbB or SuF. The other
    /// variant creates separate SbB and SuF views that receive this view model.
    /// </summary>
    private void InitializeTimeesheetMenuEntries()
    {
        if (IsAsaFlex2024)
        {
            TimesheetMenuEntries = new[] {
                new NavigationItem("Unterstützungsbudget"){
                    NavigationTarget = typeof(TnView),
                    NavigationTargetName = nameof(TnView),
                    NavigationTargetParameter = new UbTnViewModel(UbProductType.UB, this),
                    Glyph = "Ub", 
                    IsAutoGlyph = true, 
                    AutoGlyphType = AutoIconGeometryType.AnyShapeFilled, 
                    GlyphBackground = GlyphBackgroundBrush, 
                    GlyphForeground = GlyphForegroundBrush, 
                    GlyphBorderThickness = DefaultBorderThickness, 
                    GlyphCornerRadius = DefaultCornerRadius, 
                    ToolTipText = "Unterstützungsbudget der TN"
                },
                new NavigationItem("Unterstützungsbudget SbB") { 
                    NavigationTarget = typeof(TnView), 
                    NavigationTargetName = nameof(TnView), 
                    NavigationTargetParameter = new UbTnViewModel(UbProductType.SbB, this), 
                    Glyph = "SbB", 
                    IsAutoGlyph = true, 
                    AutoGlyphType = AutoIconGeometryType.AnyShapeFilled, 
                    GlyphBackground = GlyphBackgroundBrush, 
                    GlyphForeground = GlyphForegroundBrush, 
                    GlyphBorderThickness = DefaultBorderThickness, 
                    GlyphCornerRadius = DefaultCornerRadius,
                    ToolTipText = "Unterstützungsbudget für die Stabilisierung der betrieblichen Berufsausbildung (SbB)"
                },
                new NavigationItem("Unterstützungsbudget SuF") { 
                    NavigationTarget = typeof(TnView), 
                    NavigationTargetName = nameof(TnView), 
                    NavigationTargetParameter = new UbTnViewModel(UbProductType.SuF, this), 
                    Glyph = "SuF", 
                    IsAutoGlyph = true, 
                    AutoGlyphType = AutoIconGeometryType.AnyShapeFilled,
                    GlyphBackground = GlyphBackgroundBrush,
                    GlyphForeground = GlyphForegroundBrush,
                    GlyphBorderThickness = DefaultBorderThickness,
                    GlyphCornerRadius = DefaultCornerRadius,
                    ToolTipText = "Unterstützungsbudget für den Stütz- und Förderunterricht (SuF)"
                }
            };
        }
        else
        {
            TimesheetMenuEntries = new[] {
                new NavigationItem("Stundennachweis SbB") { 
                    NavigationTarget = typeof(SbbTnView), 
                    NavigationTargetName = nameof(SbbTnView), 
                    NavigationTargetParameter = this,
                    Glyph = "SbB", 
                    IsAutoGlyph = true, 
                    AutoGlyphType = AutoIconGeometryType.AnyShapeFilled, 
                    GlyphBackground = GlyphBackgroundBrush, 
                    GlyphForeground = GlyphForegroundBrush, 
                    GlyphBorderThickness = DefaultBorderThickness, 
                    GlyphCornerRadius = DefaultCornerRadius,
                    ToolTipText = "Stundennachweis für die Stabilisierung der betrieblichen Berufsausbildung (SbB)"
                },
                new NavigationItem("Stundennachweis SuF") { 
                    NavigationTarget = typeof(SufTnView), 
                    NavigationTargetName = nameof(SufTnView), 
                    NavigationTargetParameter = this,
                    Glyph = "SuF", 
                    IsAutoGlyph = true, 
                    AutoGlyphType = AutoIconGeometryType.AnyShapeFilled, 
                    GlyphBackground = GlyphBackgroundBrush, 
                    GlyphForeground = GlyphForegroundBrush, 
                    GlyphBorderThickness = DefaultBorderThickness, 
                    GlyphCornerRadius = DefaultCornerRadius, 
                    ToolTipText = "Stundennachweis für den Stütz- und Förderunterricht (SuF)"
                }
            };
        }
    }

    /// <summary>
    /// Keeps at most one Leistungen entry, present only when IsAsaFlex2024 is true. SingleOrDefault
    /// throws if more than one such entry exists.
    /// </summary>
    private void EnsureLeistungenView()
    {
        var leist = HamburgerMenuItems.OfType<NavigationItem>().SingleOrDefault(x => x.NavigationTarget == typeof(AuftragLeistungenView));
        var exists = leist is not null;
        if (IsAsaFlex2024 && !exists)
        {
            // Inserts before the last menu item. The list must hold at least one item, since an
            // empty list gives index -1 and Insert throws.
            HamburgerMenuItems.Insert(HamburgerMenuItems.Count - 1, new NavigationItem("Leistungen"){
                NavigationTarget = typeof(AuftragLeistungenView), 
                NavigationTargetName = nameof(AuftragLeistungenView),
                Glyph = "sheet-calculate", 
                ToolTipText = "Maßnahmebezogene Leistungen"
            });
        }
        else if (!IsAsaFlex2024 && exists)
        {
            HamburgerMenuItems.Remove(leist!);
        }
    }

    /// <summary>
    /// Inserting each entry at index 1 in reverse order leaves them in array order directly after
    /// the first menu item. For entries A, B, C, inserting C, then B, then A at index 1 gives
    /// first, A, B, C, followed by the rest.
    /// </summary>
    private void AddTimesheetMenuEntries()
    {
        TimesheetMenuEntries
            .Reverse()
            .ForEach(x => HamburgerMenuItems.Insert(1, x));
    }

    /// <summary>
    /// Removes entries by reference. TimesheetMenuEntries must still hold the same instances that
    /// were inserted; rebuilding the array first would leave the old entries in the menu.
    /// </summary>
    private void RemoveTimesheetMenuEntries()
    {
        TimesheetMenuEntries
            .ForEach(x => HamburgerMenuItems.Remove(x));
    }

    #endregion ISupportsHamburgerMenu Members
}
#endregion

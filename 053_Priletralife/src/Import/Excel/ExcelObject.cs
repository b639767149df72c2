/*
 * Turns the selected Excel worksheets into one import table. Parse reads each used sheet's header
 * columns into ColumnSheetMapping, keyed by column reference, and checks that shared references
 * link all used sheets. GetTable then groups sheets by which columns they contain and joins the
 * groups pairwise until one table is left, which it passes to SetRelations. SheetViewModel builds
 * and caches a sheet's header columns from its HeaderCellArea. Parse must therefore run after the
 * header areas are set and before GetTable, which looks up each non-ignored field's reference in
 * the mapping.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Spreadsheet;
using Priletra.life.data;
using Priletra.life.Import;
using Raldero.Components.UI;
using Priletra.life.Components;

namespace Priletra.life.Import.Excel
{
    public class ExcelObject : ImportDataObject
    {

        /// <summary>
        /// When false, Parse ignores UsePrevTableAsHeader and GetTable builds a single table from
        /// all used sheets without joining.
        /// </summary>
        public bool JoinTables { get; set; }

        /// <summary>
        /// Maps a column reference to each (worksheet, column) pair that carries it. A reference
        /// listed for two or more worksheets is what links those sheets, and Parse allows at most
        /// one entry per worksheet under a key.
        /// </summary>
        public Dictionary<string, List<(Worksheet WS, Column Column)>> ColumnSheetMapping = new Dictionary<string, List<(Worksheet WS, Column Column)>>();

        public override Column[] Columns
        {
            get
            {
                // Flattens all mapped columns, drops duplicates by Column's equality, and
                // recomputes on every read.
                return ColumnSheetMapping.Values.SelectMany(x => x.Select(y => y.Column))
                    .Distinct()
                    .ToArray();
            }
        }

        public SheetViewModel[] Worksheets { get; set; }

        public override void Parse()
        {
            // Starts from an empty mapping, so repeated calls do not keep columns from an earlier
            // header setup.
            ColumnSheetMapping.Clear();
            int TableIndex = 0;
            SheetViewModel PrevWorksheet = null;
            var UseWorksheets = Worksheets.Where(s => s.UseSheet).ToArray();
            foreach (var Table in UseWorksheets)
            {
                TableIndex++;
                // A sheet's columns are left out only when joining is on, the sheet has no header
                // area and it is set to reuse the previous table's header. That case needs an
                // earlier sheet to have taken this branch.
                if (!JoinTables || Table.HeaderCellArea != null || !Table.UsePrevTableAsHeader)
                {
                    if (Table.HeaderCellArea != null)
                    {
                        foreach (var Spalte in Table.Columns)
                        {
                            if (!ColumnSheetMapping.ContainsKey(Spalte.Reference))
                                ColumnSheetMapping.Add(Spalte.Reference, new List<(Worksheet WS, Column Column)>());
                            // Rejects a reference that occurs twice for the same worksheet, since
                            // each key may point to at most one column per sheet.
                            if (ColumnSheetMapping[Spalte.Reference].Where(f => f.WS == Table.Worksheet).Any())
                                throw new Exception("Referenzen dürfen in einer Tabelle nur einmal vorkommen!\nTabelle: " + Table.Name +
                                    "\nReferenz: " + Spalte.Reference);
                            ColumnSheetMapping[Spalte.Reference].Add((Table.Worksheet, Spalte));
                        }
                    }
                    PrevWorksheet = Table;
                }
                else
                {
                    if (PrevWorksheet == null)
                        throw new Exception("Die erste Tabelle kann die Feldnamen nicht von der vorherigen Tabelle übernehmen!" + System.Environment.NewLine +
                            " Tabelle:" + Table.Name);
                }
            }

            // Maps each sheet to the sheets found to be connected with it, itself included; the
            // lists grow as connections are merged.
            Dictionary<SheetViewModel, List<SheetViewModel>> Relations = new Dictionary<SheetViewModel, List<SheetViewModel>>();

            bool graphGeschlossen = false;

            // Example: in sheets A, B and C, A and B share one reference and B and C share
            // another. With t1 = A only B joins, so A's list is {A, B}. With t1 = B, C is added,
            // C's list takes A and A's list takes C, so B's list reaches three entries and the
            // check succeeds.
            foreach (var t1 in UseWorksheets)
            {
                if (!Relations.ContainsKey(t1))
                    Relations.Add(t1, new List<SheetViewModel>(new SheetViewModel[] { t1 }));

                foreach (var t2 in UseWorksheets)
                {
                    if (t1 == t2 || Relations[t1].Contains(t2))
                        continue;

                    // Two sheets are connected when some mapping key has entries for both
                    // worksheets.
                    if (ColumnSheetMapping.Where(f => f.Value.Where(v => v.WS == t2.Worksheet).Any()).Select(f => f.Key).Any(f => ColumnSheetMapping[f].Where(v => v.WS == t1.Worksheet).Any()))
                    {
                        if (!Relations.ContainsKey(t2))
                            Relations.Add(t2, new List<SheetViewModel>(new SheetViewModel[] { t2 }));

                        Relations[t1].Add(t2);
                        Relations[t2].Add(t1);

                        // Copies t2's connections into t1's list and back-links them, and the next
                        // loop does the same in the other direction, so both groups are merged.
                        foreach (var tc in Relations[t2])
                        {
                            if (!Relations[t1].Contains(tc))
                            {
                                Relations[t1].Add(tc);
                                Relations[tc].Add(t1);
                            }
                        }

                        foreach (var tc in Relations[t1])
                        {
                            if (!Relations[t2].Contains(tc))
                            {
                                Relations[t2].Add(tc);
                                Relations[tc].Add(t2);
                            }
                        }

                        if (Relations[t1].Count == UseWorksheets.Length)
                        {
                            graphGeschlossen = true;
                            break;
                        }
                    }
                }

                if (Relations[t1].Count == UseWorksheets.Length)
                {
                    graphGeschlossen = true;
                    break;
                }
            }

            // Also thrown when no sheet is in use, since no list is ever built; a single used
            // sheet passes because its own list already has length one.
            if (!graphGeschlossen)
                throw new Exception("Konnte nicht alle Tabellen miteinander verknüpfen.");

        }

        public override void Prepare()
        {
            // Turns off header reuse on every sheet, so a following Parse records each sheet that
            // has a header area.
            foreach (var Table in Worksheets)
            {
                Table.UsePrevTableAsHeader = false;
            }
        }


        public override ImportTableViewModel GetTable(BackgroundWorker BW, QlDataContext db, FeldObject[] Felder, ImportSettings Settings)
        {
            var ExcelObject = this;

            // Creates one import column per non-ignored field. The dictionary indexer throws if a
            // field's Reference is not a key that Parse added.
            var Columns = Felder.Where(x => !x.IsIgnored)
               .Select(f => new ImportColumnExcel()
               {
                   Feld = f,
                   Zuordnung = f.Art,
                   Tabellen = ExcelObject.ColumnSheetMapping[f.Reference]
               }).ToList();

            Dictionary<string, ImportTableViewModel> AllTables = new Dictionary<string, ImportTableViewModel>();            

            if (ExcelObject.JoinTables)
            {
                foreach (var Table in ExcelObject.Worksheets.Where(x => x.UseSheet))
                {                    
                    // Builds a pattern with one character per column: 'k' for a column in this
                    // sheet and in others, 'f' for a column only here, '_' for a column absent
                    // here. Example: Id in A and B, Name only in A, Price only in B gives A =
                    // "kf_" and B = "k_f".
                    string BK = "";
                    foreach (var col in Columns)
                    {
                        if (BW.CancellationPending)
                            return null;

                        if (col.Tabellen.Where(t => t.WS == Table.Worksheet).Any())
                            BK += col.Tabellen.Count == 1 ? col.Feld.IsIgnored ? "_" : "f" : "k";
                        else
                            BK += "_";
                    }
                    // Sheets with the same pattern share one table, whose columns are those
                    // present in the first such sheet.
                    if (!AllTables.ContainsKey(BK))
                    {                        
                        AllTables.Add(BK,
                            new TableViewModel(new List<SheetViewModel>(),
                                Columns.Where(c => c.Tabellen.Where(t => t.WS == Table.Worksheet).Any()).ToList()));
                    }
                    ((TableViewModel)AllTables[BK]).Sheets.Add(Table);

                }
            }
            else
            {
                // Without joining, all used sheets and all columns form the only table, so the
                // merge loop below does not run.
                AllTables.Add("", new TableViewModel(ExcelObject.Worksheets.Where(w => w.UseSheet).ToList(), Columns));
            }

            // Each pass removes two tables and adds back at most one, so the count falls by one or
            // two per pass until one table remains.
            while (AllTables.Count > 1)
            {
                if (BW.CancellationPending)
                    return null;

                string T1Columns = "";
                string T2Columns = "";
                string CombinedColumnPattern = "";

                ImportTableViewModel Computed1 = null;
                ImportTableViewModel Computed2 = null;

                // With two tables left they are joined directly. The combined pattern keeps 'k'
                // only where the first table has it and 'f' where either has it, so "kf_" and
                // "k_f" give "kff".
                if (AllTables.Count == 2)
                {
                    var t1 = AllTables.ElementAt(0);
                    var t2 = AllTables.ElementAt(1);
                    Computed1 = t1.Value;
                    Computed2 = t2.Value;
                    T1Columns = t1.Key;
                    T2Columns = t2.Key;

                    for (int i = 0; i < T1Columns.Length; i++)
                    {
                        CombinedColumnPattern += T1Columns[i].ToString() == "k" ? "k" :
                            T1Columns[i].ToString() == "f" || T2Columns[i].ToString() == "f" ? "f" : "_";
                    }
                }
                else
                {
                    // Groups ordered table pairs by the key columns both share.
                    var Relations = new Dictionary<string, List<Tuple<KeyValuePair<string, ImportTableViewModel>, KeyValuePair<string, ImportTableViewModel>>>>();

                    foreach (var t1 in AllTables)
                    {
                        foreach (var t2 in AllTables)
                        {
                            if (BW.CancellationPending)
                                return null;

                            if (t1.Key == t2.Key)
                                continue;

                            string JoinPattern = "";
                            for (int i = 0; i < t1.Key.Length; i++)
                            {
                                // Gives 'k' only where both tables have a shared column, e.g.
                                // "kf_" and "k_f" give "k__".
                                JoinPattern += t1.Key[i].ToString() == "k" && t2.Key[i].ToString() == "k" ? "k" : "_";
                            }

                            if (JoinPattern.Contains("k"))
                            {
                                if (!Relations.ContainsKey(JoinPattern))
                                    Relations.Add(JoinPattern, new List<Tuple<KeyValuePair<string, ImportTableViewModel>, KeyValuePair<string, ImportTableViewModel>>>());

                                Relations[JoinPattern].Add(new Tuple<KeyValuePair<string, ImportTableViewModel>, KeyValuePair<string, ImportTableViewModel>>(t1, t2));
                            }

                            // Pairs whose patterns match once 'f' is read as '_' have the same key
                            // layout; they are joined at once, which ends both loops.
                            if (t1.Key.Replace("f", "_") == t2.Key.Replace("f", "_"))
                            {
                                Computed1 = t1.Value;
                                Computed2 = t2.Value;
                                T1Columns = t1.Key;
                                T2Columns = t2.Key;

                                for (int i = 0; i < T1Columns.Length; i++)
                                {
                                    CombinedColumnPattern += T1Columns[i].ToString() == "k" ? "k" :
                                        T1Columns[i].ToString() == "f" || T2Columns[i].ToString() == "f" ? "f" : "_";
                                }
                                break;
                            }
                        }
                        if (Computed1 != null)
                            break;

                    }

                    if (Computed1 == null) //es gibt noch mehrere Tabellen, die sich nicht zusammenfassen lassen, daher m.b. nochmal von vorne beginnen
                    {
                        // No pair shares any key column, so the remaining tables cannot be joined.
                        if (Relations.Count == 0)
                            throw new Exception($"Es fehlen Verbindungen zwischen min {AllTables.Count} Tabellen");

                        // Picks the first recorded pair under the join pattern with the most
                        // shared 'k' columns. OrderByDescending is stable, so ties go to the
                        // pattern recorded first.
                        var R = Relations.OrderByDescending(t => t.Key.Count(c => c == 'k'))
                            .Where(t => t.Value.Count > 0)
                            .Select(t => t.Value.FirstOrDefault()).FirstOrDefault();


                        Computed1 = R.Item1.Value;
                        T1Columns = R.Item1.Key;
                        Computed2 = R.Item2.Value;
                        T2Columns = R.Item2.Key;

                        for (int i = 0; i < T1Columns.Length; i++)
                        {
                            // Unlike the equal-layout case, 'k' from either table is kept here.
                            CombinedColumnPattern += T1Columns[i].ToString() == "k" || T2Columns[i].ToString() == "k" ? "k" :
                                T1Columns[i].ToString() == "f" || T2Columns[i].ToString() == "f" ? "f" : "_";
                        }
                    }
                }

                var nt = new ImportTableViewModel(Computed1, Computed2);

                AllTables.Remove(T1Columns);
                AllTables.Remove(T2Columns);

                // If another table already has the combined pattern, it is joined with the new
                // one, so no two tables are kept under the same key.
                if (AllTables.ContainsKey(CombinedColumnPattern))
                    AllTables[CombinedColumnPattern] = new ImportTableViewModel(nt, AllTables[CombinedColumnPattern]);
                else
                    AllTables.Add(CombinedColumnPattern,nt);

            }

            // With joining on and no sheet in use the dictionary is empty, and First throws
            // InvalidOperationException.
            var Tabelle = AllTables.First().Value;
            return SetRelations(BW, db, Tabelle, Settings);
        }
    }

    public class ImportExcelCell : ImportCell
    {
        public Cell Cell;
        /// <summary>
        /// Null when no cell is assigned; otherwise the text as the cell displays it.
        /// </summary>
        public override string Textvalue => Cell?.DisplayText;
    }

    public class SheetViewModel : ViewModelBase
    {
        public Worksheet Worksheet;
        /// <summary>
        /// Header area the cached columns were built from; Columns compares against it to decide
        /// when to rebuild them.
        /// </summary>
        private string LastHeaderCellArea;
        private IEnumerable<Column> _Columns;

        public string Name { get; set; }

        public bool UseSheet {
            get { return _UseSheet; }
            set { _UseSheet = value; Changed("UseSheet"); }
        }
        private bool _UseSheet = true;
        /// <summary>
        /// Defaults to the whole first row.
        /// </summary>
        private string _headerCellArea = "1:1";
        public string HeaderCellArea
        {
            get { return _headerCellArea;  }
            set { SetValue(ref _headerCellArea, value, HeaderCellAreaChanged); }
        }

        /// <summary>
        /// Also announces Columns, because that list is derived from the header area.
        /// </summary>
        private void HeaderCellAreaChanged()
        {
            Changed("HeaderCellArea");
            Changed("Columns");
        }

        public IEnumerable<Column> Columns
        {
            get
            {
                // Rebuilds only when nothing is cached or the area has changed, ignoring case. A
                // blank area keeps the previous list, which is null if none was built yet.
                if (_Columns == null || string.Compare(HeaderCellArea, LastHeaderCellArea,
                        StringComparison.OrdinalIgnoreCase) != 0)
                {
                    if (!string.IsNullOrWhiteSpace(HeaderCellArea))
                    {
                        List<Column> NewColumns = new List<Column>();
                        var UsedRange = Worksheet.GetUsedRange();
                        // Limits the header area to the used range, so a full row such as "1:1"
                        // over data in A:C yields three columns.
                        var CR = Worksheet.Range.Parse(HeaderCellArea).Intersect(UsedRange);
                        var lines = CR.RowCount;
                        for (int i = 0; i <= CR.ColumnCount - 1; i++)
                        {
                            string txt = string.Empty;
                            for (int j = 0; j <= lines - 1; j++)
                            {
                                var c = Worksheet.Cells[CR.TopRowIndex + j, CR.LeftColumnIndex + i];
                                // Header text joins each header row's cell text with spaces. An
                                // empty cell adds only a space, so an all-empty column becomes
                                // "n/a".
                                txt += NormalizeText(c.Value.TextValue) + " ";
                            }

                            // Covers this column over the header rows only; its sheet-qualified A1
                            // reference becomes the Reference key that Parse uses.
                            var FR = Worksheet.Range.FromLTRB(CR.LeftColumnIndex + i, CR.TopRowIndex, CR.LeftColumnIndex + i, CR.BottomRowIndex);
                            NewColumns.Add(new Column()
                            {
                                Index = CR.LeftColumnIndex + i,
                                HeaderText = string.IsNullOrWhiteSpace(txt) ? "n/a" : txt.Trim(),
                                Reference = FR.GetReferenceA1(ReferenceElement.IncludeSheetName),
                                SimpleReference = FR.GetReferenceA1()
                            });


                        }
                        _Columns = NewColumns;
                        LastHeaderCellArea = HeaderCellArea;
                    }
                }
                return _Columns;
            }
        }
        private string NormalizeText(string Text)
        {
            // Drops line feeds inside a cell and trims; null input stays null.
            return Text?.Replace("\n", "").Trim();
        }

        /// <summary>
        /// Defaults to true; Parse honours it only while JoinTables is on and the sheet has no
        /// header area.
        /// </summary>
        public bool UsePrevTableAsHeader { get; set; } = true;

        protected override bool ChangeTrackingEnabled => false;
    }
}

/*
 * Builds import tables and can merge two tables into one. The merge constructor joins both column
 * lists and pairs rows whose cells agree on the shared columns. Each pair becomes one new row
 * through AddRow, and rows without a partner are added alone. SaveDataModel bundles a parent key,
 * a field, an entity and a connect flag.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.Types;
using Priletra.life.Types.Logic;
using Raldero.Components.UI;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life.Import
{
    public class ImportTableViewModel : ViewModelBase
    {
        /// <summary>
        /// Leaves out columns whose field is ignored and builds a new list on every read.
        /// </summary>
        public IEnumerable<ImportColumn> Columns => _Columns.Where(c => c.Feld.IsIgnored == false).ToList();
        public bool HasRowsToImport => Rows.Where(r => r.Import).Any();
        public virtual List<ImportRow> Rows => _Rows;
        public List<ImportColumn> _Columns;
        public List<ImportRow> _Rows = new List<ImportRow>();


        public ImportTableViewModel(List<ImportColumn> Columns)
        {
            _Columns = Columns;
        }

        /// <summary>
        /// Columns come in order: all of FirstTable's, then those of SecondTable not already
        /// present. The key columns are the ones both tables share.
        /// </summary>
        public ImportTableViewModel(ImportTableViewModel FirstTable, ImportTableViewModel SecondTable)
        {
            {
                _Columns = new List<ImportColumn>();
                _Columns.AddRange(FirstTable._Columns);
                _Columns.AddRange(SecondTable._Columns.Where(c => _Columns.Contains(c) == false));

                var srl = SecondTable.Rows.ToList();
                var Keys = SecondTable._Columns.Where(c => FirstTable._Columns.Contains(c)).ToList();
                foreach (var row1 in FirstTable.Rows)
                {
                    var r1 = row1._Cells.Where(c => Keys.Contains(c.Column)).ToList();
                    var match = true;
                    foreach (var row2 in SecondTable.Rows)
                    {
                        var r2 = row2._Cells.Where(c => Keys.Contains(c.Column)).ToList();
                        // A pair matches when every key cell of row1 has a cell in row2 with the
                        // same column and equal text, with two nulls counting as equal. For
                        // example, key A with "5" in both rows gives AddRow(row1, row2). With no
                        // shared columns r1 is empty, so every pair matches.
                        if (!r1.Where(v1 => !r2.Any(v2 => v1.Column == v2.Column && (v1.Textvalue == null && v2.Textvalue == null || (v1.Textvalue != null && v1.Textvalue.Equals(v2.Textvalue))))).Any())
                        {                            
                            AddRow(row1, row2);
                            // A second row that paired with any first row leaves srl, so the
                            // closing loop does not add it again on its own.
                            if (srl.Contains(row2))
                                srl.Remove(row2);
                            match = false;
                        }
                    }
                    // match is still true only when no second row paired with row1.
                    if (match)
                        AddRow(row1, null);
                }
                foreach (var row2 in srl)
                    AddRow(row2, null);

            }
        }

        public void AddRow(ImportRow row1, ImportRow row2= null)
        {
            // The new row's index is the row count before adding, so rows are numbered in
            // insertion order.
            var newRow = new ImportRow(this, _Rows.Count);
            foreach (var c in _Columns)
            {
                // Per column, row1's cell comes first and row2's cell fills the gap; with no row2,
                // a new empty cell for that column is made.
                ImportCell cell = row1._Cells.Where(cl => cl.Column == c).FirstOrDefault();
                if (cell == null)
                {
                    if (row2 == null)
                    {
                        cell = new ImportCell { Column = c };
                    }
                    else
                    {
                        cell = row2._Cells.Where(cl => cl.Column == c).FirstOrDefault();
                    }
                }
                newRow._Cells.Add(cell);
            }
            _Rows.Add(newRow);
        }
        protected override bool ChangeTrackingEnabled => false;
    }

    internal class SaveDataModel(string ParentKey, FeldObject Field, CommonEntityBase Entity, bool CanConnect)
    {
        internal readonly string ParentKey = ParentKey;
        internal readonly FeldObject Field = Field;
        internal readonly CommonEntityBase Entity = Entity;
        /// <summary>
        /// ParentKey, Field and Entity are fixed at construction, while CanConnect can still be
        /// changed later.
        /// </summary>
        internal bool CanConnect { get; set; } = CanConnect;
    }
}

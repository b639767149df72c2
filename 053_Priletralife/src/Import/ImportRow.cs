/*
 * Holds one row of an import table as a list of cells. It gives a one-based row number and an
 * indexer that finds cell text by column name. It also tells the owning table when the row's
 * import flag changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life.Import
{
    public class ImportRow
    {
        private readonly ImportTableViewModel _tableViewModel;
        private readonly int _Index;

        public IEnumerable<LoadEntry> DataList { get; set; }
        public int? DataID { get; set; }
        public int DataNr { get; set; }
        public List<ImportCell> _Cells = new List<ImportCell>();
        private bool _Import = true;

        public ImportRow(ImportTableViewModel TableViewModel, int Index)
        {
            _tableViewModel = TableViewModel;
            _Index = Index;
        }

        public int Index
        {
            // _Index is the zero-based position given at construction, so adding one yields a
            // count from 1; the row built at position 0 reports 1.
            get { return _Index + 1; }
        }
        public bool Import
        {
            get => _Import;
          set
            {
                _Import = value;
                // HasRowsToImport is computed from every row's flag, so the table must be told
                // each time one flag changes.
                _tableViewModel.Changed("HasRowsToImport");
            }
        }

        public bool FoundTn
        {
            get; set;
        }
        public string Key { get; set; }

        /// <summary>
        /// Yields null when no non-ignored column has this name.
        /// </summary>
        public string this[string ColumnName] => _Cells.Where(c => c.Column.Name == ColumnName && c.Column.Feld.IsIgnored == false).Select(c => c.Textvalue).FirstOrDefault();
    }
}

/*
 * Collects the columns of one separator option and numbers them in the order they are added;
 * whether they are labelled by name or by number is one flag shared by the whole row.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life.Import.Csv
{
    public class ImportRow
    {
        private readonly List<ColumnViewModel> _Columns = new List<ColumnViewModel>();
        public string Sep { get; set; }

        private bool _UseNumber;

        public bool UseNumber
        {
            get { return _UseNumber; }
            set
            {
                _UseNumber = value;
                // Every existing column is told that its Bezeichnung changed.
                foreach (ColumnViewModel Column in _Columns)
                {
                    Column.Changed("Bezeichnung");
                }
            }
        }

        public IEnumerable<ColumnViewModel> Columns => _Columns;



        public void AddColumn(string Name)
        {
            if (string.IsNullOrWhiteSpace(Name))
            {
                // A single blank name switches the whole row to numbers, e.g. header Name;;Ort
                // shows Spalte: 0 to Spalte: 2; nothing here switches it back.
                UseNumber = true;
            }
            _Columns.Add(new ColumnViewModel() { Name = Name, Nr = _Columns.Count, Row = this });
        }
    }
}

/*
 * Detects the separator of a CSV file held in memory, builds the column list from its first line
 * and turns the data lines into an import table. Prepare must run first: it keeps characters that
 * are found in every non-blank line and that also split each line into the same number of fields,
 * and it sets ColumnSep and RowSepChoose from them. Parse rejects duplicate names among the
 * columns marked for import. GetTable rereads Filestream with TextFieldParser and fills each
 * declared field from the column of the same name.
 */
using Priletra.life.data;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.VisualBasic.FileIO;

using seltania.controlsWPF;

namespace Priletra.life.Import.Csv
{
    /// <summary>
    /// Data object for the UI representation of a CSV file (see <see cref="ImportDataObject"/>).
    /// </summary>
    public class CsvObject : ImportDataObject
    {

        /// <summary>
        /// The whole file; Prepare and GetTable each rewind it to position 0.
        /// </summary>
        internal MemoryStream Filestream;

        public char? RowSep = null;


        private ImportRow _ColumnSep;

        /// <summary>
        /// Only columns marked for import, with their label as both header text and reference.
        /// </summary>
        public override Column[] Columns
        {
            get
            {
                return ColumnSep.Columns.Where(s => s.Import).Select(s => new Column()
                {
                    HeaderText = s.Bezeichnung,
                    Reference = s.Bezeichnung
                }).ToArray();
            }
        }

        public override void Parse()
        {
            var Headers = ColumnSep.Columns.Where(s => s.Import).Select(s => s.Bezeichnung).ToList();
            if (Headers.Count() > Headers.Distinct().Count())
            {
                // For headers A, B, A the count 3 exceeds the distinct count 2, and A, the first
                // repeated name, goes into the message.
                var ExceedingHeader = Headers.Where(f => Headers.Where(k => k == f).Count() > 1).FirstOrDefault();
                throw new Exception("Feldnamen dürfen in einer Tabelle nur einmal vorkommen!"
                    + Environment.NewLine
                    + " Feldname:" + ExceedingHeader);
            }
        }

        /// <summary>
        /// Can be use to change the used <see cref="ColumnSep"/>.
        /// </summary>
        public ImportRow ColumnSep { get { return _ColumnSep; } set { _ColumnSep = value; Changed(); } }

        public override void Prepare()
        {
            StreamReader Stream = new StreamReader(Filestream);

            // Candidate separators are all distinct characters of the first line.
            IEnumerable<char> Seps = Stream.ReadLine().ToList().Distinct();

            while (!Stream.EndOfStream)
            {
                string Zeile = Stream.ReadLine();
                if (!string.IsNullOrWhiteSpace(Zeile))
                {
                    // A candidate survives only if every non-blank line contains it.
                    Seps = Seps.Where(c => Zeile.Contains(c)).ToList();
                }
            }
            Stream.BaseStream.Position = 0;

            // Detection and column setup run for any number of lines after the header, a single
            // data line included.
            {
                // Each pattern matches one field: text without the separator or quotes, where
                // quoted sections may hold the separator, ending at the separator or line end.
                // Third keeps the expected field count, with 0 meaning not yet measured.
                var SepRegex = Seps.Select(c => new Triple<char, string, int>()
                {
                    First = c,
                    Second = "^([^" + c + "\"]*(\"[^\"]*\")*)*($|" + c + ")",
                    Third = 0
                }).ToList();

                while (!Stream.EndOfStream)
                {
                    string Zeile = Stream.ReadLine();

                    // Looping over a copy allows removal from SepRegex inside the loop.
                    foreach (var RE in SepRegex.ToList())
                    {
                        int TokenCount = 0;
                        string Rest = Zeile;
                        Match M;
                        do
                        {
                            // For ; and the line a;"b;c";d the matches are a;, "b;c"; and d, so 3
                            // fields; when a match takes the whole rest, Rest becomes null and
                            // counting stops.
                            M = Regex.Match(Rest, RE.Second);
                            if (Rest.Length > M.Length)
                            {
                                Rest = Rest.Substring(M.Length);
                            }
                            else
                            {
                                Rest = null;
                            }
                            if (M.Success)
                            {
                                TokenCount++;
                            }
                        } while (M.Success && Rest != null);
                        // The first measured line fixes the count; a candidate with a different
                        // count on any later line is dropped.
                        if (RE.Third == 0)
                        {
                            //Erste Zeile
                            RE.Third = TokenCount;
                        }
                        else if (RE.Third != TokenCount)
                        {
                            SepRegex.Remove(RE);
                        }
                    }
                }
                Stream.BaseStream.Position = 0;
                // Column names come from the first line split by plain Split, without the quote
                // handling used above.
                var ColumnNames = Stream.ReadLine();
                if (SepRegex.Count == 1)
                {
                    char UseSep = SepRegex.First().First;
                    var Columns = new ImportRow() { Sep = UseSep.ToString() };
                    foreach (var ColumnName in ColumnNames.Split(UseSep))
                    {
                        Columns.AddColumn(ColumnName);
                    }
                    ColumnSep = Columns;
                    RowSepChoose = new[] { Columns };
                }
                else if (SepRegex.Any())
                {
                    // Several candidates become options with the first preselected; if none is
                    // left, ColumnSep and RowSepChoose are not changed.
                    var Optionen = new List<ImportRow>();
                    foreach (var Sep in SepRegex.Select(c => c.First))
                    {
                        var ColumnsOption = new ImportRow() { Sep = Sep.ToString() };
                        foreach (var ColumnName in ColumnNames.Split(Sep))
                        {
                            ColumnsOption.AddColumn(ColumnName);
                        }
                        Optionen.Add(ColumnsOption);
                    }
                    ColumnSep = Optionen.FirstOrDefault();
                    RowSepChoose = Optionen;
                }
            }
        }

        public IEnumerable<ImportRow> RowSepChoose { get; set; }




        /// <summary>
        /// Converts the CSV File into a <see cref="ImportTableViewModel"/> to be viewed.
        /// The user can (among other things) map the columns of the CSV table 
        /// to the data object fields.
        /// </summary>
        /// <param name="BW">Used only for the UI update animation.</param>
        /// <param name="Felder">The available declared columns</param>
        /// <param name="Settings">The user imports settings</param>
        public override ImportTableViewModel GetTable(BackgroundWorker BW, QlDataContext db, FeldObject[] Felder, ImportSettings Settings)
        {
            var Tabelle = new ImportTableViewModel(Felder.Select(f => new ImportColumn() { Feld = f, Zuordnung = f.Art }).ToList());

            var Columns = ColumnSep;

            Filestream.Position = 0;
            // The two true arguments make TextFieldParser detect the encoding from a byte order
            // mark and leave Filestream open.
            var Parser = new TextFieldParser(Filestream, Encoding.Default, true, true);
            Parser.SetDelimiters(ColumnSep.Sep.ToString()); //Das Trennzeichen wird festgelegt
            Parser.HasFieldsEnclosedInQuotes = true;

            // With numbered columns the first line is read as data.
            if (!Columns.UseNumber)
            {
                //First row is the header. 
                //We now have it, so we skip it.
                Parser.ReadLine();
            }
            int CounterRow = 0;
            while (!Parser.EndOfData)
            {
                string[] CurrentRow = Parser.ReadFields(); //Zeile wird gelesen
                var Zeile = new Priletra.life.Import.ImportRow(Tabelle, CounterRow);
                foreach (ImportColumn Column in Tabelle.Columns)
                {
                    // The value comes from the CSV column labelled like the declared field, or is
                    // null if there is none; a line with fewer fields than that column's Nr throws
                    // IndexOutOfRangeException.
                    var Columnnumber = Columns.Columns.Where(column => column.Bezeichnung == Column.Feld.Bezeichnung).Select(column => CurrentRow[column.Nr]).FirstOrDefault();

                    Zeile._Cells.Add(new ImportCsvCell() { Column = Column, Value = Columnnumber });
                }
                Tabelle._Rows.Add(Zeile);
                CounterRow++;
            }
            return SetRelations(BW, db, Tabelle, Settings);
        }
    }
}

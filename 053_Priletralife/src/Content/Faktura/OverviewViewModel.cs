/*
 * Builds an invoice preview: on navigation it loads the creditor address and its firm from the
 * database. It then refreshes the bound debtor and creditor text properties and rebuilds the
 * position rows of the view's table as WPF flow-document rows. NavigatedTo must run first, since
 * it stores the view and the CancellationTokenSource that LoadDataAsync and NavigatingFrom use.
 * NavigatingFrom cancels the token, and a cancelled load returns before LoadDataEnded, so the
 * table is left untouched. Rows to replace are found only by names beginning with "Pos".
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Types.Enums;
using static Priletra.life.data.Common;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using Table = System.Windows.Documents.Table;
using TableCell = System.Windows.Documents.TableCell;
using TableRow = System.Windows.Documents.TableRow;

namespace Priletra.life.Content.Faktura
{
    public class OverviewViewModel : InvoiceViewModel, DevExpress.Xpf.WindowsUI.Navigation.INavigationAware
    {

        /// <summary>
        /// Set by NavigatedTo and read by LoadDataEnded to reach the positions table.
        /// </summary>
        private OverviewView View;

        private CancellationTokenSource CancellationTokenSource;

        /// <summary>
        /// True whenever FirmaID has a value, whatever Debitor holds.
        /// </summary>
        public bool IsDebitorFirma => FirmaID != null;

        public string DebitorName
        {
            get
            {
                // Firm name parts are joined with line breaks; the person name uses
                // NameFormat.AnredeVornameNachname.
                var t1 = Firmenname?.ToString(Environment.NewLine);
                var t2 = Personname?.ToString(NameType.NameFormat.AnredeVornameNachname);
                // With a blank firm name the person text alone is returned, which may be null;
                // otherwise the person text follows on a new line only if it is not blank.
                if (string.IsNullOrWhiteSpace(t1)) return t2;
                return t1 + (string.IsNullOrWhiteSpace(t2) ? string.Empty : Environment.NewLine + t2);
            }
        }

        public string DebitorAnschrift
        {
            get
            {
                // A non-blank Postfach takes precedence over Strasse; with no Anschrift the result
                // is null.
                return !string.IsNullOrWhiteSpace(Anschrift?.Postfach)
                    ? Anschrift?.Postfach
                    : Anschrift?.Strasse;
            }
        }

        public string DebitorPlzOrt
        {
            get
            {
                // Trim drops the separating space when Plz or Ort is missing; with no Anschrift
                // the result is an empty string.
                return $"{Anschrift?.Plz} {Anschrift?.Ort}".Trim();
            }
        }

        public string KreditorName
        {
            get
            {
                // The address firm name is tested joined with spaces; if it is blank, or
                // KreditorAdresse is null, the Kreditor firm name is shown instead, one part per
                // line.
                return !string.IsNullOrWhiteSpace($"{KreditorAdresse?.Firmenname.ToString(" ")}")
                    ? KreditorAdresse?.Firmenname.ToString(Environment.NewLine)
                    : Kreditor?.Firmenname.ToString(Environment.NewLine);
            }
        }

        public string KreditorAnschrift
        {
            get
            {
                // Same Postfach-over-Strasse rule as for the debtor, taken from
                // KreditorAdresse.Anschrift.
                return !string.IsNullOrWhiteSpace(KreditorAdresse?.Anschrift?.Postfach)
                    ? KreditorAdresse?.Anschrift?.Postfach
                    : KreditorAdresse?.Anschrift?.Strasse;
            }
        }

        public string KreditorPlzOrt
        {
            get
            {
                return $"{KreditorAdresse?.Anschrift?.Plz} {KreditorAdresse?.Anschrift?.Ort}".Trim();
            }
        }

        public string LeistungszeitraumText
        {
            get
            {
                // Dates use the short date format. With both ends null, " - " trims to "-" and
                // then to empty; with one end missing a single date remains, possibly with a space
                // beside it.
                return $"{Leistungszeitraum?.Von:d} - {Leistungszeitraum?.Bis:d}".Trim().Trim('-');
            }
        }

        public FirmenBase Kreditor { get; set; }

        public FirmenAdressen KreditorAdresse { get; set; }

        public CommonEntityBase Debitor { get; set; }

        /// <summary>
        /// Null when Debitor is not a FirmenBase; DebitorPerson behaves the same for PersonenBase.
        /// </summary>
        public FirmenBase DebitorFirma => Debitor as FirmenBase;

        public PersonenBase DebitorPerson => Debitor as PersonenBase;

        /// <summary>
        /// Started without awaiting from NavigatedTo; it loads the Kreditor data and only then
        /// hands over to LoadDataEnded.
        /// </summary>
        private async void LoadDataAsync(CancellationToken CancellationToken)
        {
            SetBusy("Die Belegvorschau wird generiert...");

            try
            {

                // The context is disposed asynchronously when the method leaves, including on the
                // early returns.
                await using var db = ConnectionManager.NewDataContext();

                // SingleAsync throws if KreditorAdresseID matches no row or more than one.
                var Kreditoren = await db.AdressenBase
                    .Where(x => x.ID == KreditorAdresseID)
                    .SingleAsync(CancellationToken);

                // The cast requires the loaded address to be a FirmenAdressen; any other type
                // throws InvalidCastException, which the catch blocks below do not handle.
                KreditorAdresse = (FirmenAdressen)Kreditoren;

                // Checked between the two queries so a cancelled load does not start the firm
                // query.
                if (!CancellationToken.IsCancellationRequested)
                {

                    var KreditorFirmaID = KreditorAdresse.FirmaId;
                    // SingleOrDefaultAsync leaves Kreditor null when no firm has that ID;
                    // KreditorName copes with this through its null-conditional access.
                    var Kreditorfirma = await db.FirmenBase
                        .Where(x => x.ID == KreditorFirmaID)
                        .SingleOrDefaultAsync(CancellationToken);

                    Kreditor = Kreditorfirma;

                }
                else
                    return;
            }
            catch (Microsoft.Data.SqlClient.SqlException)
            {
                // A query cancelled through the token can end in SqlException; it is swallowed
                // only when cancellation was requested and rethrown otherwise.
                if (CancellationToken.IsCancellationRequested)
                    return;
                else
                    throw;
            }
            catch (OperationCanceledException) when (CancellationToken.IsCancellationRequested)
            {
                return;
            }

            // Reached only when both queries completed without cancellation.
            LoadDataEnded();
        }

        private void LoadDataEnded()
        {
            // These getters are computed, so bindings see new values only after this notification.
            RaisePropertiesChanged(
                    nameof(IsDebitorFirma),
                    nameof(LeistungszeitraumText),
                    nameof(DebitorName),
                    nameof(DebitorAnschrift),
                    nameof(DebitorPlzOrt),
                    nameof(KreditorName),
                    nameof(KreditorAnschrift),
                    nameof(KreditorPlzOrt)
                    );

            Table T = View.GetPositionsTable();

            // Only the first row group is rebuilt; its row 0 stays on top because new rows are
            // inserted at index 1.
            var TableCellsInRowGroup = T.RowGroups.First();

            // ToArray snapshots the matches so Rows is not changed while it is enumerated. Every
            // generated row, PosNoData included, starts with "Pos", so a reload removes the
            // previous ones.
            foreach (var r in TableCellsInRowGroup.Rows.Where(x => x.Name.StartsWith("Pos")).ToArray()) TableCellsInRowGroup.Rows.Remove(r);

            if (Positions.Any())
            {
                // Walking in reverse and inserting each row at index 1 restores the original
                // order: for A, B, C the inserts of C, B, A give row 0, A, B, C. Rows not named
                // Pos stay after them.
                foreach (var item in Positions.Reverse())
                {
                    var TableRow = new TableRow
                    {
                        Name = $"Pos{item.PositionsNr ?? 0}" // For eg: Pos3
                    };

                    // Both paragraphs are built for every position but added to Cell only when
                    // their text is non-blank; Textbaustein and Seitenumbruch rows do not use
                    // Cell.
                    Paragraph
                        BezeichnungParagraph = new(new Bold(new Run(item.Bezeichnung ?? "")))
                        {
                            TextAlignment = TextAlignment.Left
                        },
                        PositionstextParagraph = new(new Run(item.Positionstext ?? "")
                        {
                            Foreground = Brushes.Gray
                        })
                        {
                            TextAlignment = TextAlignment.Left
                        };



                    TableCell Cell = new TableCell() { ColumnSpan = 1 };

                    if (!string.IsNullOrWhiteSpace(item.Bezeichnung))
                        Cell.Blocks.Add(BezeichnungParagraph);

                    if (!string.IsNullOrWhiteSpace(item.Positionstext))
                        Cell.Blocks.Add(PositionstextParagraph);

                    switch (item.Art)
                    {


                        case RechnungspositionArten.Textbaustein:

                            {

                                // An empty first cell precedes a text cell spanning four columns;
                                // Bezeichnung is not shown for this kind.
                                TableRow.Cells.Add(new TableCell(new Paragraph(new Run(""))));

                                TableRow.Cells.Add(new TableCell(
                                            new Paragraph(
                                                new Run(item.Positionstext ?? "")
                                                {
                                                    Foreground = Brushes.Gray
                                                }
                                            )
                                            { TextAlignment = TextAlignment.Left }
                                        )
                                { ColumnSpan = 4 });
                            }
                            break;

                        case RechnungspositionArten.Betestellung:

                            // Only number and description cells are added, so the price columns of
                            // this row stay empty.
                            TableRow.Cells.Add(new TableCell(new Paragraph(new Run($"{item.PositionsNr}")) { TextAlignment=TextAlignment.Right }));

                            TableRow.Cells.Add(Cell);

                            break;

                        case RechnungspositionArten.Seitenumbruch:

                            TableRow.Cells.Add(new TableCell(new Paragraph(new Italic(new Run("------------------- Seitenwechsel -------------------")
                            {
                                Foreground = Brushes.LightGray
                            })))

                            {
                                // Spans every column of the table so the marker fills the whole
                                // row.
                                ColumnSpan = T.Columns.Count
                            });
                            break;

                        default:

                            TableRow.Cells.Add(new TableCell(new Paragraph(new Run($"{item.PositionsNr}")) { TextAlignment = TextAlignment.Right }));

                            TableRow.Cells.Add(Cell);

                            // Einzelpreis and Preis are formatted as currency, Rabatt and MwSt as
                            // percent with one decimal, so 0.19 shows as 19.0 % in the current
                            // culture's form.
                            TableRow.Cells.Add(new TableCell(new Paragraph(new Run($"{item.Einzelpreis:C}")) { TextAlignment = TextAlignment.Right }));
                            TableRow.Cells.Add(new TableCell(new Paragraph(new Run(item.AnzahlText ?? "")) { TextAlignment = TextAlignment.Right }));
                            TableRow.Cells.Add(new TableCell(new Paragraph(new Run($"{item.Rabatt:P1}")) { TextAlignment = TextAlignment.Right }));
                            TableRow.Cells.Add(new TableCell(new Paragraph(new Run($"{item.MwSt:P1}")) { TextAlignment = TextAlignment.Right }));
                            TableRow.Cells.Add(new TableCell(new Paragraph(new Run($"{item.Preis:C}")) { TextAlignment = TextAlignment.Right }));
                            break;
                    }

                    TableCellsInRowGroup.Rows.Insert(1, TableRow);

                }
            }
            else
            {
                // A single placeholder row spanning all columns; its Pos prefix lets the next load
                // remove it.
                var TableRow = new TableRow
                {
                    Name = $"PosNoData"
                };

                TableRow.Cells.Add(
                            new TableCell(
                                new Paragraph(new Italic(new Run("-- keine Belegpositionen vorhanden --")
                                {
                                    Foreground = Brushes.Gray
                                }))
                                {
                                    TextAlignment = TextAlignment.Center,
                                    Margin = new Thickness(20.0)
                                })
                                { ColumnSpan = T.Columns.Count }
                                );
                TableCellsInRowGroup.Rows.Insert(1, TableRow);
            }

            // Clears the busy message set at the start of LoadDataAsync.
            ClearBusy();
        }

        public void NavigatedTo(DevExpress.Xpf.WindowsUI.Navigation.NavigationEventArgs e)
        {
            // e.Content is cast to OverviewView; any other content throws InvalidCastException.
            View = (OverviewView)e.Content;
            // A fresh source per navigation, so cancelling an earlier load does not affect this
            // one.
            CancellationTokenSource = new CancellationTokenSource();
            LoadDataAsync(CancellationTokenSource.Token);
        }

        public void NavigatingFrom(DevExpress.Xpf.WindowsUI.Navigation.NavigatingEventArgs e)
        {
            // Cancels the running load; the source exists only once NavigatedTo has run.
            CancellationTokenSource.Cancel();
        }

        public void NavigatedFrom(DevExpress.Xpf.WindowsUI.Navigation.NavigationEventArgs e)
        {
        }
    }
}

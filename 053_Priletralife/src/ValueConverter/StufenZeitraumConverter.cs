/*
 * Builds a WPF TextBlock that shows a stage's date range and, unless the converter parameter is
 * "SHORT", its location on a second line. Convert accepts either a TeilnahmeverlaufsStufen or a
 * page view model that wraps one in DbEntry. It picks real dates over planned ones for the start
 * and the end separately, then joins the two runs in one of four phrasings depending on which
 * dates exist. The converter is shared through a lazily created static Instance.
 */
using System;
using System.Globalization;
using System.Linq;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;



using Priletra.life.Pages.Teilnehmer.TnVerlauf;
using Priletra.life.data.EntityClasses;


namespace Priletra.life.ValueConverter
{
    public class StufenZeitraumConverter : IMultiValueConverter
    {
        private StufenZeitraumConverter() { }

        /// <summary>
        /// Backing field for Instance, filled on the first read; the private constructor keeps
        /// other code from creating further instances.
        /// </summary>
        private static StufenZeitraumConverter _Instance;
        public static StufenZeitraumConverter Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new StufenZeitraumConverter();
                }
                return (_Instance);
            }
        }

        /// <summary>
        /// Only values[0] is read; any further bound values are ignored by the conversion itself.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null array or a null first value yields an empty string instead of a TextBlock, so
            // the target receives plain text in that case.
            if (values == null || values[0] == null) { return (string.Empty); }
            // Turning a null parameter into an empty string lets the later "SHORT" checks call
            // ToString without a null check.
            if (parameter == null) { parameter = string.Empty; }

            // The check compares exact types, so a subclass of either accepted type is rejected
            // with this exception.
            if ((values[0].GetType() != typeof(TeilnahmeverlaufsStufen)) && (values[0].GetType() != typeof(TeilnehmerMassnahmedatenPageAbschnitteViewModel)))
            {
                throw new ArgumentException("ERROR. Type of Value must be TeilnahmeverlaufsStufen");
            }
            else
            {
                // For the view model, the stage entity is taken from its DbEntry.
                TeilnahmeverlaufsStufen Stufe = (values[0].GetType() == typeof(TeilnehmerMassnahmedatenPageAbschnitteViewModel)
                                         ? ((TeilnehmerMassnahmedatenPageAbschnitteViewModel)values[0]).DbEntry
                                         : (TeilnahmeverlaufsStufen)values[0]);

                TextBlock tb = new()
                {
                    TextWrapping = TextWrapping.Wrap,
                    VerticalAlignment = VerticalAlignment.Center
                };

                Run r1 = new Run();
                // Records whether r1 received a start date; together with date2_exists it chooses
                // the layout further down.
                var date1_exists = true;

                // A real start date wins over a planned one, and the tooltip tells the user which
                // of the two is shown.
                if (Stufe.RealerZeitraum.Von.HasValue)
                {
                    r1.Text = Stufe.RealerZeitraum.Von.Value.ToShortDateString();

                    r1.ToolTip = new ToolTip() { Content = "Tatsächliches Einstiegsdatum" };
                }
                else if (Stufe.GeplanterZeitraum.Von.HasValue)
                {
                    r1.Text = Stufe.GeplanterZeitraum.Von.Value.ToShortDateString();
                    r1.ToolTip = new ToolTip() { Content = "Geplantes Einstiegsdatum" };
                }
                else
                {
                    date1_exists = false;
                }

                Run r2 = new Run();
                var date2_exists = true;

                // The end date uses the same precedence, decided independently of the start, so a
                // real start can be paired with a planned end.
                if (Stufe.RealerZeitraum.Bis.HasValue)
                {
                    r2.Text = Stufe.RealerZeitraum.Bis.Value.ToShortDateString();
                    r2.ToolTip = new ToolTip() { Content = "Tatsächliches Ausstiegsdatum" };
                }
                else if (Stufe.GeplanterZeitraum.Bis.HasValue)
                {
                    r2.Text = Stufe.GeplanterZeitraum.Bis.Value.ToShortDateString();
                    r2.ToolTip = new ToolTip() { Content = "Geplantes Ausstiegsdatum" };
                }
                else
                {
                    date2_exists = false;
                }

                Run r3 = new Run();
                // Location lookup in order: external flag, loaded Standort, Standort ID resolved
                // through the current Mandant's addresses, then the same two checks on the order's
                // location. An ID that matches no address makes FirstOrDefault return null, and
                // the text becomes "()".
                if (parameter.ToString() != "SHORT")
                {
                    if (Stufe.IstExtern) { r3.Text = "(extern - abwesend)"; }
                    else if (Stufe.Standort != null) { r3.Text = $"({Stufe.Standort.Anzeigename})"; }
                    else if (Stufe.StandortID != null) { r3.Text = $"({MainModule.ActMandant.Adressen.Where(x => x.ID == Stufe.StandortID.Value).Select(x => x.Anzeigename).FirstOrDefault()})"; }
                    else if (Stufe.Auftragsstufe?.Auftrag?.Standort != null) { r3.Text = $"({Stufe.Auftragsstufe.Auftrag.Standort.Anzeigename})"; }
                    else if (Stufe.Auftragsstufe?.Auftrag?.StandortID != null) { r3.Text = $"({MainModule.ActMandant.Adressen.Where(x => x.ID == Stufe.Auftragsstufe.Auftrag.StandortID.Value).Select(x => x.Anzeigename).FirstOrDefault()})"; }
                    else { r3.Text = string.Empty; }
                }

                // Example: with only a start date the text reads "ab dem <date>", with only an end
                // date "bis zum <date>", and with both dates "<start> - <end>". Dates use the
                // current culture's short format.
                if (date1_exists && !date2_exists)
                {
                    r1.Text = "ab dem " + r1.Text;
                    tb.Inlines.Add(r1);
                }
                else if (date2_exists && !date1_exists)
                {
                    r2.Text = "bis zum " + r2.Text;
                    tb.Inlines.Add(r2);
                }
                else if (!date1_exists && !date2_exists)
                {
                    // Neither date exists: a red notice is placed in r1 instead. The hint tooltip
                    // is added only in the long form.
                    r1.Text = "keine Zeitraumangaben";
                    r1.Foreground = Brushes.Red;
                    if (parameter.ToString() != "SHORT")
                    {
                        r1.ToolTip = new ToolTip() { Content = "Klicken Sie rechts auf das Bearbeiten-Symbol, um die Zeitraumangaben zu korrigieren." };
                    }
                    tb.Inlines.Add(r1);
                }
                else
                {
                    // Both dates exist: the separator is prepended to the end run so the two runs
                    // read as one range.
                    r2.Text = " - " + r2.Text;
                    tb.Inlines.Add(r1);
                    tb.Inlines.Add(r2);
                }

                if (parameter.ToString() != "SHORT")
                {
                    // An empty or whitespace location adds no line break. In the "SHORT" form r3
                    // is never filled, so this block is also skipped there.
                    if (!string.IsNullOrWhiteSpace(r3.Text))
                    {
                        tb.Inlines.Add(new LineBreak());
                        tb.Inlines.Add(r3);
                    }
                }

                return (tb);
            }
        }

        /// <summary>
        /// Returns an empty array and does not convert the TextBlock back.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return new object[0];
        }
    }
}

/*
 * Links one target field (ZVField) to a list of candidate results and copies the chosen result's
 * values into that field. Both TryMap and AcceptValues act only when ZVField is a ZvDoubleRow and
 * do nothing otherwise. TryMap sets SelectedErgebnis automatically, and a binding may also set it.
 * AcceptValues then writes that selection into the row's sides, so a selection has to exist before
 * AcceptValues is called.
 */
using Raldero.Components.UI;
using System.Collections.ObjectModel;
using System.Linq;

namespace Priletra.life.Ziele
{
    /// <summary>
    /// Ziele und Kompetenzen Mapping Analyse: ViewModel für die Analyse des Ergebnisfeldes
    /// </summary>
    public class ZielePageMappingFieldViewModel : ViewModelBase
    {
        public ObservableCollection<ZielePageMappingObjectViewModel> Ergebnisse { get; set; } = new ObservableCollection<ZielePageMappingObjectViewModel>();

        private object _ZVField;
        public object ZVField
        {
            get { return _ZVField; }
            set
            {
                _ZVField = value;
                this.Changed("ZVField");
            }
        }

        private ZielePageMappingObjectViewModel _SelectedErgebnis;
        public ZielePageMappingObjectViewModel SelectedErgebnis
        {
            get { return _SelectedErgebnis; }
            set
            {
                _SelectedErgebnis = value;
                this.Changed("SelectedErgebnis");
            }
        }

        public void AcceptValues()
        {
            if (this.ZVField is ZvDoubleRow row1)
            {
                var row = row1;
                // Nothing is written when no result is selected or when the row has neither side.
                if (SelectedErgebnis != null && (row.LeftSide != null || row.RightSide != null))
                {
                    if (row.LeftSide != null)
                    {
                        Log.Info($"Ziele und Kompetenzen - Übernahme der Gesamteinschätzung: {row.KompetenzBezeichnung} (Einschätzung): {(row.LeftSide.Value == null ? "Nothing" : row.LeftSide.Value.ToString())}-->{(string.IsNullOrEmpty(SelectedErgebnis.Einschätzung) ? "Nothing" : SelectedErgebnis.Einschätzung)}");
                        // With both sides present, the left side gets Einschätzung and the right
                        // side gets Förderbedarf. With only a left side, the left side gets
                        // Förderbedarf instead.
                        row.LeftSide.Value = row.RightSide == null ? SelectedErgebnis.Förderbedarf : SelectedErgebnis.Einschätzung;
                    }

                    if (row.RightSide != null)
                    {
                        Log.Info($"Ziele und Kompetenzen - Übernahme der Gesamteinschätzung: {row.KompetenzBezeichnung} (Förderbedarf): {(row.RightSide.Value == null ? "Nothing" : row.RightSide.Value.ToString())}-->{(string.IsNullOrEmpty(SelectedErgebnis.Förderbedarf) ? "Nothing" : SelectedErgebnis.Förderbedarf)}");
                        row.RightSide.Value = SelectedErgebnis.Förderbedarf;
                    }
                }
            }
        }

        public void TryMap()
        {
            if (this.ZVField is ZvDoubleRow row1)
            {
                var row = row1;
                // The match is a substring test in list order, so Kompetenz "Teamfähigkeit"
                // matches "Teamfähigkeit im Beruf". If no result matches, the selection becomes
                // null and AcceptValues writes nothing.
                SelectedErgebnis = Ergebnisse.Where(x => row.KompetenzBezeichnung.Contains(x.Kompetenz)).FirstOrDefault();
            }
        }

        protected override bool ChangeTrackingEnabled => false;
    }

}

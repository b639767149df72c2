using Raldero.Components.UI;

namespace Priletra.life.Ziele
{
    /// <summary>
    /// Ziele und Kompetenzen Mapping Analyse: ViewModel für ein einzelnes Ergebnisobjekt
    /// </summary>
    public class ZielePageMappingObjectViewModel : ViewModelBase
    {
        /// <summary>
        /// Defaults to empty, but the constructor overwrites it with whatever is passed, including
        /// null.
        /// </summary>
        public string Kompetenz { get; set; } = string.Empty;
        public ZielePageMappingObjectViewModel(string Kompetenz, string Einschätzung, string Förderbedarf)
        {
            this.Kompetenz = Kompetenz;
            this.Einschätzung = Einschätzung;
            this.Förderbedarf = Förderbedarf;
        }

        /// <summary>
        /// Name
        /// </summary>
        public string Header
        {
            // Header shows the competency name and is read-only, so it changes only when Kompetenz
            // is replaced.
            get { return Kompetenz; }
        }

        /// <summary>
        /// Ergebnis Einschätzung
        /// </summary>
        public string Einschätzung { get; set; }
        /// <summary>
        /// Ergebnis Förderbedarf
        /// </summary>
        public string Förderbedarf { get; set; }

        /// <summary>
        /// Change tracking is disabled for these result objects.
        /// </summary>
        protected override bool ChangeTrackingEnabled => false;
    }
}

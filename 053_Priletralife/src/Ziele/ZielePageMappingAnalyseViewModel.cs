using Raldero.Components.UI;
using System.Collections.ObjectModel;

namespace Priletra.life.Ziele
{
    /// <summary>
    /// Ziele und Kompetenzen Mapping Analyse: ViewModel für die Analyse der passenden Ergebnisse aus Einschätzung und Förderbedarf
    /// </summary>
    public class ZielePageMappingAnalyseViewModel : ViewModelBase
    {
        /// <summary>
        /// Holds the result objects available for analysis; starts empty and is filled by the
        /// caller.
        /// </summary>
        public ObservableCollection<ZielePageMappingObjectViewModel> Ergebnisse { get; set; } = new ObservableCollection<ZielePageMappingObjectViewModel>();

        public ZielePageMappingAnalyseViewModel(string Bezeichnung)
        {
            this.Bezeichnung = Bezeichnung;
        }

        public string Bezeichnung { get; set; }

        /// <summary>
        /// Change tracking is switched off, so edits here are not reported as unsaved changes.
        /// </summary>
        protected override bool ChangeTrackingEnabled => false;
    }

}

using Raldero.Types.Enums;
using Priletra.life.Content.Doku.Tools;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Doku
{
    /// <summary>
    /// Groups services under one heading; it inherits all behaviour and adds only the label-only
    /// constructor.
    /// </summary>
    public class LeistungGroupViewModel : LeistungBaseViewModel
    {
        /// <summary>
        /// Initialisiert die Klasse.
        /// </summary>
        public LeistungGroupViewModel()
        {
        }

        /// <summary>
        /// Initialisiert die Klasse mit der gegebenen Bezeichnung.
        /// </summary>
        public LeistungGroupViewModel(string initialBezeichnung)
        {
            this.Bezeichnung = initialBezeichnung;
        }

        /// <summary>
        /// Initialisiert die Klasse auch anhand eines Leistungs-Objektes.
        /// </summary>
        public LeistungGroupViewModel(Leistungen OrignialItem, LeistungParameters Settings) : base(OrignialItem, Settings)
        {
        }
    }
}

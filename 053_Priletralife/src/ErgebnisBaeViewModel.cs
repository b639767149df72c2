/*
 * Final BaE result; ZvErgebnisSyncManager appends AbschlussZusammenfassungErgebnis agreement
 * content to Tätigkeitsbereich, which is stored in String1.
 */
using Raldero.Types.Enums;

namespace Priletra.life
{
    public class ErgebnisBaeViewModel : ErgebnisGesamtViewModel, IAuftragstypAbhängig
    {
        /// <summary>
        /// Lists only BaE, while EntwicklungBaeViewModel also lists BaEDeltaPlus.
        /// </summary>
        public System.Collections.Generic.IEnumerable<Auftragstyp> Auftragstypen => new[] { Auftragstyp.BaE };
        public override string Title => "Abschlussergebnis BaE";
        /// <summary>The activity area text, stored in String1.</summary>
        public string Tätigkeitsbereich { get => String1; set => String1 = value; }
    }
}

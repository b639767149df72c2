/*
 * Final result for order type AsAflexV; ZvErgebnisSyncManager appends the AussagenVerbleib_Vermerk
 * agreement content to String1.
 */
using System.Collections.Generic;
using Raldero.Types.Enums;

namespace Priletra.life
{
    public class ErgebnisAsaflexvViewModel : ErgebnisGesamtViewModel, IAuftragstypAbhängig
    {
        public override string Title => "Abschlussergebnis AsA flex Vorphase";
        public IEnumerable<Auftragstyp> Auftragstypen => new[] { Auftragstyp.AsAflexV };
    }
}

/*
 * Final result for order type AsA; ZvErgebnisSyncManager fills String3 and AussagenVerbleib from
 * agreement contents.
 */
using System.Collections.Generic;
using Raldero.Types.Enums;

namespace Priletra.life
{
    public class ErgebnisAsaViewModel : ErgebnisGesamtViewModel, IAuftragstypAbhängig
    {
        public override string Title => "Abschlussergebnis AsA";
        public IEnumerable<Auftragstyp> Auftragstypen => new[] { Auftragstyp.AsA };
    }
}

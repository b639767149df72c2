/*
 * Final result for order type AusbBbwBvb; ZvErgebnisSyncManager fills Taetigkeit and
 * AussagenVerbleib from agreement contents.
 */
using System.Collections.Generic;
using Raldero.Types.Enums;

namespace Priletra.life
{
    public class ErgebnisAusbBBWViewModel : ErgebnisGesamtViewModel, IAuftragstypAbhängig
    {
        public override string Title => "Abschlussergebnis Ausbildung BBW";
        public IEnumerable<Auftragstyp> Auftragstypen => new[] { Auftragstyp.AusbBbwBvb };
    }
}

/*
 * Final result for order type ANA; ZvErgebnisSyncManager fills its AussagenVerbleib from the
 * latest closing agreement.
 */
using System.Collections.Generic;
using Raldero.Types.Enums;

namespace Priletra.life
{
    public class ErgebnisAbhViewModel : ErgebnisGesamtViewModel, IAuftragstypAbhängig
    {
        public override string Title => "Abschlussergebnis abH";
        public IEnumerable<Auftragstyp> Auftragstypen => new[] { Auftragstyp.ANA };
    }
}

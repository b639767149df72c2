/*
 * Final result for order types bbA_A and NachBbA; ZvErgebnisSyncManager appends agreement content
 * to String1.
 */
using System.Collections.Generic;
using Raldero.Types.Enums;

namespace Priletra.life
{
    public class ErgebnisBbaViewModel : ErgebnisGesamtViewModel, IAuftragstypAbhängig
    {
        public override string Title => "Abschlussergebnis bbA";
        public IEnumerable<Auftragstyp> Auftragstypen => new[] { Auftragstyp.bbA_A, Auftragstyp.NachBbA };
    }
}

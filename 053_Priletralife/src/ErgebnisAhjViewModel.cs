/*
 * Final result for order type AHJ; ZvErgebnisSyncManager fills String1, String2 and String3 from
 * agreement contents.
 */
using System.Collections.Generic;
using Raldero.Types.Enums;

namespace Priletra.life
{
    public class ErgebnisAhjViewModel : ErgebnisGesamtViewModel, IAuftragstypAbhängig
    {
        public override string Title => "Abschlussergebnis Ahj";
        public IEnumerable<Auftragstyp> Auftragstypen => new[] { Auftragstyp.AHJ };
    }
}

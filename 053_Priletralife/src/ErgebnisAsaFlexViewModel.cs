/*
 * Final result shared by order types AsAgD and AsA0802; templates come from the
 * ErgebnisAsaflexView dictionary.
 */
using System.Collections.Generic;
using Raldero.Types.Enums;

namespace Priletra.life
{
    public class ErgebnisAsaflexViewModel : ErgebnisGesamtViewModel, IAuftragstypAbhängig
    {
        public override string Title => "Abschlussergebnis AsA flex";
        public IEnumerable<Auftragstyp> Auftragstypen => new[] { Auftragstyp.AsAgD, Auftragstyp.AsA0802 };
    }
}

/*
 * Development entry for order type AusbBbwBvb; templates come from the ErgebnisAusbBBWView
 * dictionary.
 */
using System.Collections.Generic;
using Raldero.Types.Enums;

namespace Priletra.life
{
    public class EntwicklungAusbBBWViewModel : WeitereEntwicklungItemViewModel, IAuftragstypAbhängig
    {
        public IEnumerable<Auftragstyp> Auftragstypen => new[] { Auftragstyp.AusbBbwBvb };
    }
}

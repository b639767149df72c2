/*
 * Development entry for order type BvbBbwBvb; templates come from the ErgebnisBvbBBWView
 * dictionary.
 */
using System.Collections.Generic;
using Raldero.Types.Enums;

namespace Priletra.life
{
    public class EntwicklungBvbBBWViewModel : WeitereEntwicklungItemViewModel, IAuftragstypAbhängig
    {
        public IEnumerable<Auftragstyp> Auftragstypen => new[] { Auftragstyp.BvbBbwBvb };
    }
}

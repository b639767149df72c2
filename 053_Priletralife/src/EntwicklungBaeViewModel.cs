/*
 * Development entry for order types BaE and BaEDeltaPlus; templates come from the ErgebnisBaeView
 * dictionary.
 */
using System.Collections.Generic;
using Raldero.Types.Enums;

namespace Priletra.life
{
    public class EntwicklungBaeViewModel : WeitereEntwicklungItemViewModel, IAuftragstypAbhängig
    {
        public IEnumerable<Auftragstyp> Auftragstypen => new[] { Auftragstyp.BaE, Auftragstyp.BaEDeltaPlus };
    }
}

/*
 * Development entry for order type IRMA_V04; templates come from the ErgebnisIrMoV04View
 * dictionary.
 */
using System.Collections.Generic;
using Raldero.Types.Enums;

namespace Priletra.life
{
    public class EntwicklungIrMoV04ViewModel : WeitereEntwicklungItemViewModel, IAuftragstypAbhängig
    {
        public IEnumerable<Auftragstyp> Auftragstypen => new[] { Auftragstyp.IRMA_V04 };
    }
}

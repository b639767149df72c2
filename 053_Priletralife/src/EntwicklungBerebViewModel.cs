/*
 * Development entry for order type BerEb; the template selector maps it to the ErgebnisBerebView
 * dictionary.
 */
using System.Collections.Generic;
using Raldero.Types.Enums;

namespace Priletra.life
{
    public class EntwicklungBerebViewModel : WeitereEntwicklungItemViewModel, IAuftragstypAbhängig
    {
        public IEnumerable<Auftragstyp> Auftragstypen => new[] { Auftragstyp.BerEb };
    }
}

/*
 * Development entry for order type AsAflexV; the template selector maps it to the
 * ErgebnisAsaflexvView dictionary.
 */
using System.Collections.Generic;
using Raldero.Types.Enums;

namespace Priletra.life
{
    public class EntwicklungAsaflexvViewModel : WeitereEntwicklungItemViewModel, IAuftragstypAbhängig
    {
        public IEnumerable<Auftragstyp> Auftragstypen => new[] { Auftragstyp.AsAflexV };
    }
}

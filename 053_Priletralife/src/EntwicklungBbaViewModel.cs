/*
 * Development entry for order types bbA_A and NachBbA; templates come from the ErgebnisBbaView
 * dictionary.
 */
using System.Collections.Generic;
using Raldero.Types.Enums;

namespace Priletra.life
{
    public class EntwicklungBbaViewModel : WeitereEntwicklungItemViewModel, IAuftragstypAbhängig
    {
        public IEnumerable<Auftragstyp> Auftragstypen => new[] { Auftragstyp.bbA_A, Auftragstyp.NachBbA };
    }
}

/*
 * Development entry for order type BvbReha; the template selector maps it to the
 * ErgebnisBvbRehaView dictionary.
 */
using System.Collections.Generic;
using Raldero.Types.Enums;

namespace Priletra.life
{
    public class EntwicklungBvbRehaViewModel : WeitereEntwicklungItemViewModel, IAuftragstypAbhängig
    {
        public IEnumerable<Auftragstyp> Auftragstypen => new[] { Auftragstyp.BvbReha };
    }
}

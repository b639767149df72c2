/*
 * Development entry for order type BvbPro; the template selector maps it to the ErgebnisBvbProView
 * dictionary.
 */
using System.Collections.Generic;
using Raldero.Types.Enums;

namespace Priletra.life
{
    public class EntwicklungBvbProViewModel : WeitereEntwicklungItemViewModel, IAuftragstypAbhängig
    {
        public IEnumerable<Auftragstyp> Auftragstypen => new[] { Auftragstyp.BvbPro };
    }
}

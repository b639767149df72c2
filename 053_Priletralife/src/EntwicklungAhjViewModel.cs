/*
 * Development entry for order type AHJ; the template selector maps it to the ErgebnisAhjView
 * dictionary.
 */
using System.Collections.Generic;
using Raldero.Types.Enums;

namespace Priletra.life
{
    public class EntwicklungAhjViewModel : WeitereEntwicklungItemViewModel, IAuftragstypAbhängig
    {
        public IEnumerable<Auftragstyp> Auftragstypen => new[] { Auftragstyp.AHJ };
    }
}

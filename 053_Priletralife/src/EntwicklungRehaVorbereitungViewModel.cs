/*
 * Development entry for order type RehaVorbereitung; templates come from the
 * ErgebnisRehaVorbereitungView dictionary.
 */
using System.Collections.Generic;
using Raldero.Types.Enums;

namespace Priletra.life
{
    public class EntwicklungRehaVorbereitungViewModel : WeitereEntwicklungItemViewModel, IAuftragstypAbhängig
    {
        public IEnumerable<Auftragstyp> Auftragstypen => new[] { Auftragstyp.RehaVorbereitung };
    }
}

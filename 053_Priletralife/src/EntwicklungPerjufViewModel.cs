/*
 * Development entry for order type PerjuF_H, templated via the ErgebnisPerjufView dictionary;
 * ZvErgebnisSyncManager appends agreement content of type Taetigkeit to PersBemerkungen.
 */
using System.Collections.Generic;
using Raldero.Types.Enums;

namespace Priletra.life
{
    public class EntwicklungPerjufViewModel : WeitereEntwicklungItemViewModel, IAuftragstypAbhängig
    {
        public IEnumerable<Auftragstyp> Auftragstypen => new[] { Auftragstyp.PerjuF_H };
        /// <summary>The remarks of the personal recommendations, stored as PostVermittlungBemerkung.</summary>
        public string PersBemerkungen { get => PostVermittlungBemerkung; set => PostVermittlungBemerkung = value; }
    }
}

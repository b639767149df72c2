/*
 * Development entry for order type THB; the template selector maps it to the ErgebnisThbView
 * dictionary.
 */
namespace Priletra.life
{
    public class EntwicklungThbViewModel : WeitereEntwicklungItemViewModel, IAuftragstypAbhängig
    {
        public System.Collections.Generic.IEnumerable<Raldero.Types.Enums.Auftragstyp> Auftragstypen => new[] { Raldero.Types.Enums.Auftragstyp.THB };
    }
}

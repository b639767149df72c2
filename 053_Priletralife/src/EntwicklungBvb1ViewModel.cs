/*
 * Development entry for order type BvB1; the template selector maps it to the ErgebnisBvb1View
 * dictionary.
 */
namespace Priletra.life
{
    public class EntwicklungBvb1ViewModel : WeitereEntwicklungItemViewModel, IAuftragstypAbhängig
    {
        public System.Collections.Generic.IEnumerable<Raldero.Types.Enums.Auftragstyp> Auftragstypen => new[] { Raldero.Types.Enums.Auftragstyp.BvB1 };
    }
}

/*
 * Theme resource key typed on Vermittlungsarten, matched by the template selector through
 * ResourceKeyToString.
 */
using DevExpress.Xpf.Utils.Themes;
using Raldero.Types.Enums;

namespace Priletra.life
{
    public class VermittlungResourceKey : ThemeKeyExtensionBase<Vermittlungsarten>
    {
    }
}

/*
 * A BvbMnType variant that changes only the reported order type to BvB_Pro_Mn.
 */
using Raldero.Types.Enums;
using Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.LuvTypen;
using Priletra.life.Ziele;

namespace Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.Auftragstypen
{
    public class BvbProMnType<TLuvType>(Zielvereinbarung zv) : BvbMnType<TLuvType>(zv)
        where TLuvType : LuvTypeBase
    {
        internal override Auftragstyp AuftragstypMT => Auftragstyp.BvB_Pro_Mn;
    }
}

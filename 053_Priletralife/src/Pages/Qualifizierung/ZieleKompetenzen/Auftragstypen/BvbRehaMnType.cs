/*
 * Reuses BvbMnType and reports BvB_Reha_Mn as its order type. It replaces only the label of the
 * closing need row.
 */
using Raldero.Types.Enums;
using Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.LuvTypen;
using Priletra.life.Ziele;

namespace Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.Auftragstypen
{
    public class BvbRehaMnType<TLuvType>(Zielvereinbarung zv) : BvbMnType<TLuvType>(zv)
        where TLuvType : LuvTypeBase
    {
        internal override Auftragstyp AuftragstypMT => Auftragstyp.BvB_Reha_Mn;

        /// <summary>
        /// Adds the "Qualifikationsniveau" need row in place of the base "abH" row; content type
        /// and sizes stay the same.
        /// </summary>
        public override void CreateAbschlussSpecificZvFields()
        {
            zv.ZielvereinbarungFields.Add(new ZvInhaltRow("Aussagen zum Förderbedarf (Qualifikationsniveau)", zv, LuvInhaltTypen.Bedarf, 22, 100));
        }
    }
}

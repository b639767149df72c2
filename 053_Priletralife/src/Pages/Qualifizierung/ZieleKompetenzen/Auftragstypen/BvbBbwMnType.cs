/*
 * Reuses all BvbMnType behaviour but reports the Bvb_Bbw_Mn order type and relabels the single
 * closing field.
 */
using Raldero.Types.Enums;
using Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.LuvTypen;
using Priletra.life.Ziele;

namespace Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.Auftragstypen
{
    public class BvbBbwMnType<TLuvType>(Zielvereinbarung zv) : BvbMnType<TLuvType>(zv)
        where TLuvType : LuvTypeBase
    {
        internal override Auftragstyp AuftragstypMT => Auftragstyp.Bvb_Bbw_Mn;

        /// <summary>
        /// Replaces the base closing row, so only this "Qualifikationsniveau" label is added, with
        /// the same content type and sizes.
        /// </summary>
        public override void CreateAbschlussSpecificZvFields()
        {
            zv.ZielvereinbarungFields.Add(new ZvInhaltRow("Aussagen zum Förderbedarf (Qualifikationsniveau)", zv, LuvInhaltTypen.Bedarf, 22, 100));
        }
    }
}

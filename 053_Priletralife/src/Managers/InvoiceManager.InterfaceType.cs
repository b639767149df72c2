/*
 * Adds an explicit syntax and version to an invoice interface flag set that names only a ZUGFeRD
 * generation, changing the caller's value through the ref parameter and keeping the existing
 * flags.
 */
using System.Linq;

namespace Priletra.life.Managers
{
    public partial class InvoiceManager
    {
        public void UpgradeInterfaceType(ref Raldero.Types.Enums.RechnungenSchnittstellenArt art)
        {
            var value = art.HasFlag(Raldero.Types.Enums.RechnungenSchnittstellenArt.ZUGFeRD1) ||
                        art.HasFlag(Raldero.Types.Enums.RechnungenSchnittstellenArt.ZUGFeRD2);
            var value2 = art.HasFlag(Raldero.Types.Enums.RechnungenSchnittstellenArt.CII) ||
                         art.HasFlag(Raldero.Types.Enums.RechnungenSchnittstellenArt.UBL);
            // A ref parameter cannot be used inside a lambda, so the lambda reads this copy.
            var Art = art;
            var value3 = AllEinvoiceVersions.Any(version => Art.HasFlag(version));
            // Continues only when a ZUGFeRD flag is set and no CII, UBL or listed version flag is
            // set.
            if (!value || !(!value2 && !value3))
            {
                return;
            }

            // If both ZUGFeRD flags are set, ZUGFeRD1 wins and gets CrossIndustryInvoice2p3p.
            if (art.HasFlag(Raldero.Types.Enums.RechnungenSchnittstellenArt.ZUGFeRD1))
            {
                art = art | (Raldero.Types.Enums.RechnungenSchnittstellenArt.CII |
                             Raldero.Types.Enums.RechnungenSchnittstellenArt.CrossIndustryInvoice2p3p);
            }
            else if (art.HasFlag(Raldero.Types.Enums.RechnungenSchnittstellenArt.ZUGFeRD2))
            {
                art = art | (Raldero.Types.Enums.RechnungenSchnittstellenArt.CII |
                             Raldero.Types.Enums.RechnungenSchnittstellenArt.PeppolBIS3p0);
            }
        }
    }
}

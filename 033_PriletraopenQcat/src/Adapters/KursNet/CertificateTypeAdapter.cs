/*
 * Expands a ';'-separated list into certificate entries, keeping only the text before each entry's
 * first ',' as CERTIFIER_NUMBER. Every entry gets the same status, cast from ZulassungFörderung.
 * For example, "A,x;B" yields A and B, and an empty string yields one entry with an empty number.
 */
using System.Linq;
using Raldero.Enums;
using Priletra.openQcat.Models.V1_1;

namespace Priletra.openQcat.Adapters.KursNet {
    class CertificateTypeAdapter {
        internal static typeCERTIFICATE[] Adapt(string SerializedString, int ZulassungFörderung) {
            if(SerializedString == null) return null;

            var AzavZertifikate = SerializedString.Split(';');
            return AzavZertifikate.Select(x => new typeCERTIFICATE() {
                CERTIFICATE_STATUS = (typeCERTIFICATECERTIFICATE_STATUS)(ZulassungFörderung),
                CERTIFICATE_STATUSSpecified = true,
                CERTIFIER_NUMBER = x.Split(',')[0],
                CERT_VALIDITY = new typePERIOD_DATE(), // No date exists for this
            }).ToArray();
        }
    }
}

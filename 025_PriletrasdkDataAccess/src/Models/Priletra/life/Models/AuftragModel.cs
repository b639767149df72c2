/*
 * Minimal order reference: a nullable ID plus Typ and Anzeigename strings.
 */
namespace Priletra.sdk.DataAccess.Models.Priletra.life.Models
{
    public class AuftragModel
    {
        public int? ID { get; set; }

        public string Typ { get; set; }

        public string Anzeigename { get; set; }
    }
}

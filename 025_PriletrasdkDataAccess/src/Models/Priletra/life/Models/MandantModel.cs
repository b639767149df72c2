/*
 * Client with a nullable ID, a bidder-consortium flag, a name and a company designation.
 */
namespace Priletra.sdk.DataAccess.Models.Priletra.life.Models
{
    public class MandantModel
    {
        public int? ID { get; set; }
        public bool? IstBieterGemeinschaft { get; set; }
        public string Name { get; set; }
        public string Unternehmensbezeichnung { get; set; }
    }
}

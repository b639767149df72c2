/*
 * Residential home responsibility with the same fields as WerkstattModel: institution, file
 * number, period and caseworker.
 */
namespace Priletra.sdk.DataAccess.Models.Priletra.life.Models
{
    public class WohnheimModel
    {
        public string Institut { get; set; }
        public string Aktenzeichen { get; set; }
        public ValueTypes.Zeitraum Zeitraum { get; set; }
        public string Sachbearbeiter { get; set; }
    }
}

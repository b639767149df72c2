/*
 * Co-payment entry: active flag, period and whether it covers medication and transport.
 */
namespace Priletra.sdk.DataAccess.Models.Priletra.life.Models
{
    public class ZuzahlungModel
    {
        public bool? Aktiv { get; set; }
        public ValueTypes.Zeitraum Zeitraum { get; set; }
        public bool? GiltFürMedikamente { get; set; }
        public bool? GiltFürTransporte { get; set; }
    }
}

/*
 * Accommodation: kind as a nullable enum, facility and period, then unit, house, room and group
 * leader as free text.
 */
namespace Priletra.sdk.DataAccess.Models.Priletra.life.Models
{
    public class UnterbringungModel
    {
        public Types.UnterbringungsType? Art { get; set; }
        public string Einrichtung { get; set; }
        public ValueTypes.Zeitraum Zeitraum { get; set; }
        public string Einheit { get; set; }
        public string Haus { get; set; }
        public string Zimmer { get; set; }
        public string GruppenLeiter { get; set; }
    }
}

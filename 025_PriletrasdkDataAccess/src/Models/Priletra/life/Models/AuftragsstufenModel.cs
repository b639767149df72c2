/*
 * Order stage described by designation, abbreviation (Kürzel) and the Zeitraum it covers.
 */
using Priletra.sdk.DataAccess.Models.ValueTypes;

namespace Priletra.sdk.DataAccess.Models.Priletra.life.Models
{
    public class AuftragsstufenModel 
    {
        public string Bezeichnung { get; set; }
        public string Kürzel { get; set; }
        public Zeitraum Zeitraum { get; set; }
    }
}

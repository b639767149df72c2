/*
 * Section of a participation with designation, remarks, status text, order stage, planned and
 * actual periods and a nullable active flag.
 */
namespace Priletra.sdk.DataAccess.Models.Priletra.life.Models
{
    public class AbschnittModel
    {
        public string Bezeichnung { get; set; }
        public string Bemerkungen { get; set; }
        public string TeilnahmeStatus { get; set; }
        public AuftragsstufenModel Auftragsstufe { get; set; }
        public ValueTypes.Zeitraum GeplantZeitraum { get; set; }
        public ValueTypes.Zeitraum RealZeitraum { get; set; }
        public bool? Aktiv { get; set; }
    }
}

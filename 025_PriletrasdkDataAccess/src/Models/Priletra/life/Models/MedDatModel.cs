/*
 * Medical data: resilience, blood pressure and blood group as free text, weight and height as
 * nullable doubles, plus remarks.
 */
namespace Priletra.sdk.DataAccess.Models.Priletra.life.Models
{
    public class MedDatModel
    {
        public string Belastbarkeit { get; set; }
        public string Bemerkungen { get; set; }
        public string Besonderheiten { get; set; }
        public string Blutdruck { get; set; }
        public string Blutgruppe { get; set; }
        public double? Gewicht { get; set; }
        public double? Größe { get; set; }
    }
}

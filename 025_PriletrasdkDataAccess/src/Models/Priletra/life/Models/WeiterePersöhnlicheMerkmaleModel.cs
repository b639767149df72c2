/*
 * Further personal traits: marital status, denomination, licence classes and clothing and shoe
 * sizes as text, child count as nullable int, and childcare and car flags.
 */
namespace Priletra.sdk.DataAccess.Models.Priletra.life.Models
{
    public class WeiterePersöhnlicheMerkmaleModel
    {
        public string Familienstand { get; set; }
        public int? AnzahlKinder { get; set; }
        public string Konfession { get; set; }
        public string Führerscheinklassen { get; set; }
        public bool? Kinderbetreuung { get; set; }
        public bool? KfzVorhanden { get; set; }
        public string Konfektionsgröße { get; set; }
        public string Schuhgröße { get; set; }
    }
}

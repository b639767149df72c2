/*
 * Additional participant info: remarks plus nested legal situation, migration, participation
 * traits and personal traits models.
 */
namespace Priletra.sdk.DataAccess.Models.Priletra.life.Models
{
    public class Zusatzinformation
    {
        public string Bemerkungen { get; set; }

        public RechtlicheLageModel RechtlicheLage { get; set; }
        public MigrationModel Migration { get; set; }
        public WeitereTeilnahmeMerkmaleModel WeitereTeilnahmeMerkmale { get; set; }
        public WeiterePersöhnlicheMerkmaleModel WeiterePersöhnlicheMerkmale { get; set; }
    }
}

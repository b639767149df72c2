/*
 * Responsibilities grouping custody, workshop and residential home records, each of which may be
 * null.
 */
namespace Priletra.sdk.DataAccess.Models.Priletra.life.Models
{
    public class ZuständigkeitenModel
    {
        public SorgerechtModel Sorgerecht { get; set; }
        public WerkstattModel Werkstatt { get; set; }
        public WohnheimModel Wohnheim { get; set; }

    }
}

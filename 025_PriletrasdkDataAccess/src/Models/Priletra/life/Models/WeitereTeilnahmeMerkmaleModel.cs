/*
 * Participation traits as nullable flags: rehab case, migration background, work permit, separated
 * parents.
 */
namespace Priletra.sdk.DataAccess.Models.Priletra.life.Models
{
    public class WeitereTeilnahmeMerkmaleModel
    {
        public bool? RehaFall { get; set; }
        public bool? Migrationshintergrund { get; set; }
        public bool? Arbeitserlaubnis { get; set; }
        public bool? ElternGetrenntLebend { get; set; }
    }
}

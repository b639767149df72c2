/*
 * Nullable flags for migration background, resettler status, unaccompanied minor refugee status
 * and whether a work permit exists.
 */
namespace Priletra.sdk.DataAccess.Models.Priletra.life.Models
{
    public class MigrationModel
    {
        public bool? MigrationshintergrundVorhanden { get; set; }
        public bool? Aussiedler { get; set; }
        public bool? SpätAussiedler { get; set; }
        public bool? MinderjährigerUnbegleiteterFlüchtling { get; set; }
        public bool? ArbeitserlaubnisLiegtVor { get; set; }
    }
}

/*
 * Holds one workstation property rule: an id, a query modus and the query text.
 */
using Priletra.Setup.Helper.WorkstationInfo.Enums;

namespace Priletra.Setup.Helper
{
    public class AllowedWorkstationProperty
    {
        public int Id { get; set; }
        public QueryModus Modus { get; set; }
        public string Query { get; set; }
    }
}

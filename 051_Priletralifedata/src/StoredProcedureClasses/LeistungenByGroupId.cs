/*
 * Flat result row with a nullable Id and ParentId, a Bezeichnung and a Pfad string.
 */
namespace Priletra.life.data.StoredProcedureClasses
{
    public class LeistungenByGroupId
    {
        public int? Id { get; set; }
        public int? ParentId { get; set; }
        public string Bezeichnung { get; set; }
        public string Pfad { get; set; }
    }
}

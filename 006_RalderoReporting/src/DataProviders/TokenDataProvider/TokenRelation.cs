/*
 * Names a relation purely by table and column names; TokenRow.GetParentRow resolves it by finding
 * the parent table by name and matching its column value to the child's key.
 */
using evrilix.Reporting.DataProviders;

namespace Raldero.Reporting.DataProviders.TokenDataProvider
{
    public class TokenRelation: ITableRelation
    {
        public string RelationName { get; set; }
        public string ParentColumnName { get; set; }
        public string ChildColumnName { get; set; }
        public string ParentTableName { get; set; }
        public string ChildTableName { get; set; }
        public override string ToString() => $"{RelationName} ({ParentTableName}.{ParentColumnName} - {ChildTableName}.{ChildColumnName})"; 
    }
}

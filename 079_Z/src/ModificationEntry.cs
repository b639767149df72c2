/*
 * Plain field bag that describes one entity modification with its command tree, key value,
 * property metadata and naming data. It has no behavior, so callers fill and read its fields
 * directly.
 */
using System.Collections.Generic;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;

internal class ModificationEntry
{

    public object KeyValue;

    public List<KeyValuePair<int, System.Data.Entity.Core.Common.CommandTrees.DbSetClause>> SetClauses;

    public List<EdmProperty> Properties;

    public Dictionary<string, EdmProperty> PropertyMap;

    public byte Kind;

    public List<KeyValuePair<string, object>> ValuePairs;

    public string ColumnName;

    public DbModificationCommandTree CommandTree;

    public string TableName;

    public object Function;

}

/*
 * A report row whose columns are created per row and stored under their original names. It
 * resolves relations by matching FK and PK values across the rows of related tables.
 */
using System.Runtime.Versioning;

using evrilix.Reporting.DataProviders;

using Raldero.Infrastructure.Extensions;
using Raldero.Types;

namespace Raldero.Reporting.DataProviders.EntityDataProvider;

[SupportedOSPlatform("windows")]
class EntityRow : BaseRow<EntityColumn>
{
    public EntityRow(EntityTable Table) : base(Table)
    {
    }

    public EntityTable ParentEntityTable => (EntityTable)this.ParentTable;

    public IEnumerable<EntityColumn> Columns => base.Columns.OfType<EntityColumn>();

    public override ITableColumn AddColumn(string ColumnName, Type DataType, string OriginalName)
    {
        return this.AddEntityColumn(ColumnName, DataType, OriginalName);
    }
    /// <summary>
    /// The column is stored under its original name, the name that ProvideData and the relation
    /// lookups use.
    /// </summary>
    public EntityColumn AddEntityColumn(string ColumnName, Type DataType, string OriginalName)
    {
        var NewColumn = new EntityColumn(ParentEntityTable, ColumnName, DataType, OriginalName);
        availableColumns.Add(OriginalName, NewColumn);
        return NewColumn;
    }

    /// <summary>
    /// Checks original names, so ProvideData can find flattened navigation prefixes such as Buyer_.
    /// </summary>
    public bool HasColumnWithPräfix(string Präfix) => AvailableColumns.Where(c => c.OriginalName.StartsWith(Präfix)).Any();

    public override ITable GetChildTable(ITableRelation relation)
    {
        return this.GetChildEntityTable((EntityRelation)relation);
    }

    public override ITableRow GetParentRow(ITableRelation relation)
    {
        return this.GetParentRow((EntityRelation)relation);
    }

    /// <summary>
    /// Returns null when the FK is empty; otherwise exactly one parent row must match, since Single
    /// throws on none or several.
    /// </summary>
    public EntityRow GetParentRow(EntityRelation relation)
    {
        var FK = this.GetColumn(relation.ChildColumn.OriginalName).Content;

        if(FK != null)
        {
            return relation.ParentTable.Rows.Where(r => object.Equals(r.GetColumn(relation.ParentColumn.OriginalName).Value, FK)).Single();
        }
        return null;
    }

    /// <summary>
    /// Builds a new table holding only the child rows whose FK equals this row's PK, with the child
    /// table's columns, key flags and values copied; the child table itself is left unchanged.
    /// </summary>
    public EntityTable GetChildEntityTable(EntityRelation relation)
    {
        var NewTable = new EntityTable(relation.ParentTable.Provider, relation.ChildTableName, relation.ChildTable.OriginalName);
        foreach(var c in relation.ChildTable.Columns)
        {
            NewTable.AddColumn(c.ColumnName, c.DataType, c.OriginalName);
        }

        var PK = this.GetColumn(relation.ParentColumn.OriginalName).Content;

        foreach (var Row in relation.ChildTable.Rows)
        {
            var FK = Row.GetColumn(relation.ChildColumn.OriginalName).Content;
            if (object.Equals(FK, PK))
            {
                var NewRow = NewTable.NewRow();
                foreach(var c in NewRow.Columns)
                {
                    var Column = Row.GetColumn(c.OriginalName);
                    c.IsPrimaryKey = Column.IsPrimaryKey;
                    c.IsForeignKey = Column.IsForeignKey;
                    c.Value = Column.Value;
                }
                NewTable.SetRow(NewRow, false);
            }
        }

        return NewTable;
    }
}

/*
 * Links a parent column to a child column and reads tables and names through those columns, so a
 * relation follows whatever table each column belongs to. When no relation name is given, one is
 * generated from both ends.
 */
using System.Runtime.Versioning;

using evrilix.Reporting.DataProviders;

namespace Raldero.Reporting.DataProviders
{
  [SupportedOSPlatform("windows")]
  internal abstract class BaseRelation<TTableType, TColumnType, TRowType> : ITableRelation
    where TColumnType : BaseColumn
    where TTableType : BaseTable<TRowType, TColumnType>
    where TRowType : BaseRow<TColumnType>
  {

    protected BaseRelation(TColumnType ParentColumn, TColumnType ChildColumn)
    {
      _ChildColumn = ChildColumn;
      _ParentColumn = ParentColumn;
    }
    protected BaseRelation(string RelationName, TColumnType ParentColumn, TColumnType ChildColumn)
    {
      _ChildColumn = ChildColumn;
      _ParentColumn = ParentColumn;
      _RelationName = RelationName;
    }

    private readonly TColumnType _ChildColumn;
    private readonly TColumnType _ParentColumn;
    private readonly string _RelationName;

    /// <summary>
    /// The column's table is cast to TTableType, which throws InvalidCastException if the column
    /// belongs to another table type.
    /// </summary>
    public TTableType ParentTable => (TTableType)_ParentColumn.Table;

    public TTableType ChildTable => (TTableType)_ChildColumn.Table;

    public TColumnType ChildColumn => _ChildColumn;

    public TColumnType ParentColumn => _ParentColumn;

    public string ChildColumnName => _ChildColumn.ColumnName;

    public string ChildTableName => _ChildColumn.Table.TableName;

    public string ParentColumnName => _ParentColumn.ColumnName;

    public string ParentTableName => _ParentColumn.Table.TableName;

    /// <summary>
    /// Only the generated name has dots replaced: parent table "Orders", column "Id", child table
    /// "Items", column "Order.Id" gives "Orders_Id_Items_Order_Id"; an explicit name is returned as
    /// passed.
    /// </summary>
    public string RelationName => (_RelationName ?? (_ParentColumn.Table.TableName + "_" + _ParentColumn.ColumnName + "_" + _ChildColumn.Table.TableName + "_" + _ChildColumn.ColumnName).Replace(".", "_"));
  }
}

/*
 * Row base that keeps its columns in a name-keyed dictionary and exposes them through a cached
 * list. That list is rebuilt when the owning table flags a sort change. Derived rows add columns
 * and resolve parent rows and child tables for relations.
 */
using System.Collections.ObjectModel;
using System.Runtime.Versioning;

using evrilix.Reporting.DataProviders;

namespace Raldero.Reporting.DataProviders
{
  [SupportedOSPlatform("windows")]
  internal abstract class BaseRow<IColumnType> : ITableRow where IColumnType : BaseColumn
  {
    public bool SortIdentifiersChanged = false;
    protected readonly Dictionary<string, IColumnType> availableColumns = [];
    public IEnumerable<IColumnType> AvailableColumns => availableColumns.Values;

    protected IEnumerable<BaseColumn> columns;

    public IColumnType GetColumn(string ColumnName)
    {
      // Lookup is by exact ColumnName; a missing name returns null rather than throwing.
      if (availableColumns.TryGetValue(ColumnName, out IColumnType? value))
      {
        return value;
      }

      return default;
    }

    public IColumnType GetColumn(IColumnType Column) => GetColumn(Column.ColumnName);

    public abstract ITable GetChildTable(ITableRelation relation);

    public abstract ITableRow GetParentRow(ITableRelation relation);

    public bool SupportsGetParentRow => true;

    public virtual ITable ParentTable { get; }

    public string TableName => ParentTable.TableName;

    public override string ToString() => "Row in " + (TableName ?? "Flö") + "-Table";

    protected BaseRow(ITable Table)
    {
      ParentTable = Table;
    }

    public virtual ReadOnlyCollection<ITableColumn> Columns
    {
      get
      {
        // BaseTable.ApplySort sets SortIdentifiersChanged, so the next read reruns
        // InitializeColumns, which overrides may change, and then clears the flag.
        if (columns is null || SortIdentifiersChanged)
        {
          InitializeColumns();
          SortIdentifiersChanged = false;
        }
        // Each read copies into a fresh array, so callers get a snapshot that later AddColumn
        // calls do not change.
        return new ReadOnlyCollection<ITableColumn>(columns.ToArray());
      }
    }

    internal virtual void InitializeColumns()
    {
      columns = availableColumns.Values;
    }

    public abstract ITableColumn AddColumn(string ColumnName, Type DataType, string OriginalName);
  }
}

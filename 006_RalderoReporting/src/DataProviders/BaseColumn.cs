/*
 * Column base for report tables that holds a name, data type, owning table and a mutable value.
 * Its key flags use an explicit setting first and a name prefix second. The dotted column name can
 * be split into a path queue for nested lookups.
 */
using System.Runtime.Versioning;

using evrilix.Reporting;
using evrilix.Reporting.DataProviders;

namespace Raldero.Reporting.DataProviders
{
  [SupportedOSPlatform("windows")]
  internal abstract class BaseColumn : ITableColumn
  {
    private string originalName;
    /// <summary>
    /// Only an exactly empty stored name falls back to ColumnName; a null original name is returned
    /// unchanged.
    /// </summary>
    public string OriginalName
    {
      get
      {
        if (originalName == string.Empty)
        {
          return columnName;
        }
        return originalName;
      }
    }

    private bool? isPrimaryKey;

    public bool IsPrimaryKey
    {
      get
      {
        // An explicit setting wins; if unset, a name such as "PK_Order" counts as a primary key
        // and "Order" does not.
        return isPrimaryKey ?? columnName.StartsWith("PK_");
      }
      set
      {
        isPrimaryKey = value;
      }
    }

    private bool? isForeignKey;

    public bool IsForeignKey
    {
      get
      {
        // Same rule as IsPrimaryKey with the "FK_" prefix, e.g. "FK_Customer" is a foreign key
        // until set otherwise.
        return isForeignKey ?? columnName.StartsWith("FK_");
      }
      set
      {
        isForeignKey = value;
      }
    }

    private readonly LlFieldType fieldType = LlFieldType.Expression | LlFieldType.String;
    private readonly ITable table;
    private readonly string columnName;
    public string ColumnName => columnName;
    private readonly Type dataType;
    public Type DataType => dataType;
    private object content;
    public object Content => content;
    public LlFieldType FieldType => fieldType;
    public ITable Table => table;

    public object Value
    {
      get => content;
      set
      {
        content = value;
      }
    }

    protected BaseColumn(ITable Table, string ColumnName, Type DataType, string OriginalName, object Value)
    {
      columnName = ColumnName;
      dataType = DataType;
      table = Table;
      originalName = OriginalName;
      content = Value;
    }

    protected BaseColumn(ITable Table, string ColumnName, Type DataType, string OriginalName) : this(Table, ColumnName, DataType, OriginalName, null)
    {
    }

    #region ignored

    internal Queue<string> GetPathQueue()
    {

      // Each dot starts a new segment, so "Customer.Address.City" yields a queue of three names
      // dequeued in that order.
      return new Queue<string>(ColumnName.Split('.'));
    }

    #endregion
  }
}

/*
 * Generic report table that keeps a schema row for column definitions and a list of data rows
 * created on first access. Reading rows goes through EnsureInitialization and then applies the
 * sort queue built by ApplySort. ApplySort also tells already loaded rows to refresh their column
 * lists. SuppressLoadData bypasses all of this and offers only the schema row. Table options set
 * here decide whether data loads and what record limit is reported.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.Versioning;

using evrilix.Reporting;
using evrilix.Reporting.DataProviders;

using Raldero.Infrastructure.Extensions;
using Raldero.Reporting.DataProviders.TokenDataProvider;

namespace Raldero.Reporting.DataProviders
{
  [SupportedOSPlatform("windows")]
  internal abstract class BaseTable<TRowType, TColumnType> : ITable, ISupportTableOptions where TRowType : BaseRow<TColumnType>, ITableRow where TColumnType : BaseColumn, ITableColumn
  {
    internal bool IsInitialized = false;
    internal readonly IDataProvider Provider;

    /// <summary>
    /// Logging works only when the provider is a TokenDataProvider; otherwise this is null and the
    /// Log?.Debug calls below do nothing.
    /// </summary>
    internal ILlLogger Log => (Provider as TokenDataProvider.TokenDataProvider)?.Log;
    protected BaseTable(IDataProvider provider, string name, string originalName)
    {
      Provider = provider;
      // CreateRow runs before tableName and originalName are assigned, so a derived CreateRow must
      // not read TableName or OriginalName.
      schemaRow = this.CreateRow();
      tableName = name;
      this.originalName = originalName;
    }
    public bool SupportsCount => true;

    public bool SupportsSorting => true;

    public bool SupportsAdvancedSorting => true;

    public bool SupportsFiltering => true;

    /// <summary>
    /// Counting enumerates ITable.Rows, so it triggers initialization and, with a sort queue, a
    /// full sort of every row.
    /// </summary>
    public int Count => Rows.Count();

    public abstract TRowType CreateRow();

    public abstract TRowType NewRow(Guid? PrimaryKey = null, Guid? ForeignKeyValue = null);

    private readonly string tableName;
    public string TableName => tableName;

    protected IList<ITableRow> rows;

    private string originalName;

    public string OriginalName
    {
      get
      {
        if (!string.IsNullOrEmpty(originalName))
        {
          return originalName;
        }
        return TableName;
      }
    }

    public IEnumerable<TRowType> Rows => ((ITable)this).Rows.OfType<TRowType>();

    /// <summary>
    /// Unlike Rows, this does not initialize; it throws until InitializeRows or SetRow has created
    /// the list.
    /// </summary>
    public IEnumerable<TRowType> GetRows() => rows != null ? rows.OfType<TRowType>() : throw new ArgumentNullException();

    //IEnumerable<ITableRow> ITable.Rows if SuppressLoadData is true, return [SchemaRow] (needed for Simple List for end user of LL Doc Creator)
    IEnumerable<ITableRow> ITable.Rows
    {
      get
      {
        if (SuppressLoadData)
        {
          // With data suppressed, only the schema row is offered, and the record limit is set to 1
          // to match.
          SetOption(TableOption.MaximumRecordCount, 1);
          return [SchemaRow];
        }
        else
        {
          EnsureInitialization();
          // Sorting consumes a copy of the sorting queue, so every read of Rows applies the
          // current sort until ApplySort runs again.
          if (SupportsSorting && SortingQueue != null && SortingQueue.Count > 0)
          {
            Queue<(ITableColumn, ListSortDirection)> pendingSorts = new(SortingQueue);
            return GetSortedRows(rows.OfType<TRowType>(), pendingSorts.Dequeue(), pendingSorts).ToArray();
          }
          return rows;
        }

      }
    }

    public ReadOnlyCollection<TColumnType> Columns => new(schemaRow.AvailableColumns.ToArray());

    /// <summary>
    /// Later queued keys are sorted first and each level sorts stably, so the first queued key
    /// stays the primary one; Single throws if a row lacks the column or holds it twice.
    /// </summary>
    private IEnumerable<TRowType> GetSortedRows(IEnumerable<TRowType> unsortedRows, (ITableColumn Custom, ListSortDirection Item2) CurrentSortDesc, Queue<(ITableColumn, ListSortDirection)> sortingQueue)
    {
      // Example with queue A ascending, B descending: the caller passes A and leaves B. The
      // recursion orders by B descending, then this level orders that result by A ascending,
      // keeping the B order among equal A values.
      IEnumerable<TRowType> source = sortingQueue.Count == 0
          ? unsortedRows
          : GetSortedRows(unsortedRows, sortingQueue.Dequeue(), sortingQueue);

      TRowType[] result = (CurrentSortDesc.Item2 == ListSortDirection.Ascending
                      ? source.OrderBy(x => x.AvailableColumns.Single(c => c.ColumnName == CurrentSortDesc.Item1.ColumnName).Content)
                      : source.OrderByDescending(x => x.AvailableColumns.Single(c => c.ColumnName == CurrentSortDesc.Item1.ColumnName).Content)).ToArray();

      return result;
    }

    public ReadOnlyCollection<string> SortDescriptions
    {
      get
      {
        List<string> result = [];
        foreach (TColumnType Column in Columns)
        {
          Type type = Column.DataType;
          // Only value types and strings are offered; e.g. a decimal "Amount" column yields
          // "Amount [+]" and "Amount [-]", while other reference-type columns yield nothing.
          if (type.IsValueType || typeof(string).IsAssignableFrom(type))
          {
            result.Add(Column.ColumnName + " [+]");
            result.Add(Column.ColumnName + " [-]");
          }
        }
        return result.AsReadOnly();
      }
    }

    ITableRow ITable.SchemaRow => schemaRow;
    public TRowType SchemaRow => (TRowType)((ITable)this).SchemaRow;

    internal TRowType schemaRow;

    private TColumnType primaryKey;
    public TColumnType PrimaryKey
    {
      get { return primaryKey; }
    }

    protected virtual void InitializeRows(bool SuppressDataLoading = false)
    {
      // Marking the table initialized here keeps EnsureInitialization from calling this again.
      rows = [];
      IsInitialized = true;
    }

    protected void EnsureInitialization(bool SuppressDataLoading = false)
    {
      // Only the first call reaches InitializeRows, so its SuppressDataLoading argument decides;
      // later values have no effect.
      if (!IsInitialized)
      {
        InitializeRows(SuppressDataLoading);
      }
    }
    public TColumnType AddColumn(string ColumnName, Type DataType)
    {
      return AddColumn(ColumnName, DataType, ColumnName);
    }

    public TColumnType AddColumn(string ColumnName, Type DataType, string OriginalName)
    {

      // Columns live on the schema row's own AddColumn; the cast throws if that returns another
      // column type.
      return (TColumnType)SchemaRow.AddColumn(ColumnName, DataType, OriginalName);
    }
    internal void SetRow(TRowType Data, bool SuppressDataLoading = false)
    {
      EnsureInitialization(SuppressDataLoading);
      rows.Add(Data);

    }

    internal void AddPrimaryKey()
    {
      // "__Pk" lacks the "PK_" prefix, so the flag is set explicitly to mark it as the primary
      // key.
      primaryKey = AddColumn("__Pk", typeof(Guid));
      PrimaryKey.IsPrimaryKey = true;
    }

    public void ApplyFilter(string filter)
    {
      throw new NotSupportedException();
    }

    internal List<string> SortingIdentifiers;
    private Queue<(ITableColumn, ListSortDirection)> SortingQueue;
#pragma warning disable CA1416 // Validate platform compatibility
    [SupportedOSPlatform("windows")]
    public void ApplySort(string sortDescription)
    {
      // Sort keys are tab-separated, e.g. "Name [+]\tAmount [-]" gives Name ascending, then Amount
      // descending.
      string[] sortDescDefinitions = sortDescription.Split('\t');
      SortingQueue = new Queue<(ITableColumn, ListSortDirection)>(sortDescDefinitions.Length);
      SortingIdentifiers = new List<string>(sortDescDefinitions.Length);
      foreach (string definition in sortDescDefinitions)
      {
        // Trailing spaces, brackets, plus and minus signs are stripped to get the name; Single
        // throws if no column or several columns carry it. Any definition without "[+]" sorts
        // descending.
        string ColumnName = definition.TrimEnd(' ', '[', '+', '-', ']');
        bool isAscending = definition.Contains("[+]");
        SortingQueue.Enqueue((Columns.Single(x => x.ColumnName == ColumnName), isAscending ? ListSortDirection.Ascending : ListSortDirection.Descending));
        SortingIdentifiers.Add(ColumnName);

      }

      // Rows not yet loaded need no flag, because a row with no column list builds one on its
      // first read.
      if (IsInitialized)
      {
        // Mark rows for refresh, so that they listen to the change of the sortident-list
        foreach (var row in rows.OfType<TRowType>())
        {
          row.SortIdentifiersChanged = true;
        }
      }
    }
#pragma warning restore CA1416 // Validate platform compatibility

    public bool SuppressLoadData { get; set; }
    public int? MaximumRecordCount { get; set; }

    public bool SetOption(TableOption option, object value)
    {
      Log?.Debug(LogCategory.DataBinding, $"Set table option: {option}; value: {value}");

      switch (option)
      {
        case TableOption.SuppressLoadData:
          // A value of the wrong type throws InvalidCastException from the cast here and for
          // MaximumRecordCount.
          SuppressLoadData = (bool)value;
          return true;
        case TableOption.MaximumRecordCount:
          MaximumRecordCount = (int)value;
          return true;
        case TableOption.SynchronousLoad:
          // Rows always load synchronously, so the option is accepted without further action.
          return true;
        case TableOption.MaxCharsPerColumn:
        case TableOption.MaxCharsPerColumnInDetail:
        case TableOption.SimplePaging:
        case TableOption.NoExceptions:
          // These options are declined with false; options not listed throw
          // ArgumentOutOfRangeException.
          return false;
        default:
          throw new ArgumentOutOfRangeException(nameof(option), option, null);
      }
    }

    public bool GetOption(TableOption option, ref object value)
    {
      Log?.Debug(LogCategory.DataBinding, $"Get table option: {option}; value: {value}");

      switch (option)
      {
        case TableOption.MaximumRecordCount:
          // Only MaximumRecordCount is reported, and only after SetOption or a suppressed-data
          // read of Rows has set it; otherwise value stays unchanged.
          if (!MaximumRecordCount.HasValue)
          {
            return false;
          }
          value = MaximumRecordCount.Value;
          return true;
        case TableOption.MaxCharsPerColumn:
        case TableOption.MaxCharsPerColumnInDetail:
        case TableOption.SimplePaging:
        case TableOption.SynchronousLoad:
        case TableOption.SuppressLoadData:
        case TableOption.NoExceptions:
          return false;
        default:
          throw new ArgumentOutOfRangeException(nameof(option), option, null);
      }
    }
  }
}

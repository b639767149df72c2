// Stand-in for the report engine "evrilix.Reporting" (List & Label), not served here: the data-provider
// contracts that Raldero.Reporting (006) implements, the logger and the used-identifier helper.
using System.Collections.ObjectModel;

namespace evrilix.Reporting.DataProviders
{
    public interface IDataProvider
    {
        ReadOnlyCollection<ITable> Tables { get; }
        ITable GetTable(string tableName);
        ITableRelation GetRelation(string relationName);
        ReadOnlyCollection<ITableRelation> Relations { get; }
        bool SupportsAnyBaseTable { get; }
    }

    public interface ITable
    {
        bool SupportsCount { get; }
        bool SupportsSorting { get; }
        bool SupportsAdvancedSorting { get; }
        bool SupportsFiltering { get; }
        int Count { get; }
        string TableName { get; }
        IEnumerable<ITableRow> Rows { get; }
        ITableRow SchemaRow { get; }
        ReadOnlyCollection<string> SortDescriptions { get; }
        void ApplySort(string sortDescription);
        void ApplyFilter(string filter);
    }

    public interface ITableRow
    {
        bool SupportsGetParentRow { get; }
        string TableName { get; }
        ReadOnlyCollection<ITableColumn> Columns { get; }
        ITable GetChildTable(ITableRelation relation);
        ITableRow GetParentRow(ITableRelation relation);
    }

    public interface ITableColumn
    {
        string ColumnName { get; }
        Type DataType { get; }
        object Content { get; }
        LlFieldType FieldType { get; }
    }

    public interface ITableRelation
    {
        string RelationName { get; }
        string ParentColumnName { get; }
        string ChildColumnName { get; }
        string ParentTableName { get; }
        string ChildTableName { get; }
    }

    public interface ICanHandleUsedIdentifiers
    {
        void SetUsedIdentifiers(ReadOnlyCollection<string> identifiers);
    }

    public interface ISupportsLogger
    {
        void SetLogger(ILlLogger logger, bool overrideExisting);
    }

    public interface ISupportTableOptions
    {
        bool SetOption(TableOption option, object value);
        bool GetOption(TableOption option, ref object value);
    }

    public enum TableOption { SuppressLoadData, MaximumRecordCount, SynchronousLoad, MaxCharsPerColumn, MaxCharsPerColumnInDetail, SimplePaging, NoExceptions }

    /// <summary>
    /// Splits the engine's used identifiers ("Table.Field", "Parent.Relation.Field") into the field
    /// names used in one table: the part after the table name, for identifiers that name the table.
    /// </summary>
    public class UsedIdentifierHelper(ReadOnlyCollection<string> identifiers)
    {
        public ReadOnlyCollection<string> GetIdentifiersForTable(IDataProvider provider, string tableName)
            => identifiers
                .Select(id => id.Split('.'))
                .Where(parts => parts.Length > 1 && Array.IndexOf(parts, tableName) is int i && i >= 0 && i < parts.Length - 1)
                .Select(parts => string.Join(".", parts.Skip(Array.IndexOf(parts, tableName) + 1)))
                .Distinct()
                .ToList()
                .AsReadOnly();
    }
}

namespace evrilix.Reporting
{
    [Flags]
    public enum LlFieldType
    {
        Unknown = 0, String = 1, Numeric = 2, Date = 4, Boolean = 8, Drawing = 16, Barcode = 32, Html = 64, Expression = 0x100,
        // further kinds the program's variables are declared with
        Text = String, Char = 0x200, Number = Numeric, Numeric_Integer = 0x802, Date_yyyymmdd = 0x404, DateTime = 0x408,
        Image = 0x1000, Blob = 0x2000, PDF = 0x4000, HTML = Html, ResultIllegal = 0x8000,
    }

    public enum LogCategory { Data, DataProvider, DataBinding, Infrastructure, Other }

    public interface ILlLogger
    {
        void Debug(LogCategory category, string message);
        void Warn(LogCategory category, string message) => Debug(category, message);
        void Error(LogCategory category, string message) => Debug(category, message);
    }

    /// <summary>
    /// The print engine object; the data provider only registers table and relation descriptions for the designer.
    /// </summary>
    public partial class ListLabel
    {
        public DesignerDictionary Dictionary { get; } = new();
    }

    public class DesignerDictionary
    {
        public Dictionary<string, string> Tables { get; } = new();
        public Dictionary<string, string> Relations { get; } = new();
    }
}

namespace evrilix.Reporting
{
    public static class LoggingHelper
    {
        /// <summary>The logger that writes to the debug output; the stand-in's writes to System.Diagnostics.Debug.</summary>
        public static ILlLogger LlCoreDebugOutputLogger { get; } = new DebugOutputLogger();

        class DebugOutputLogger : ILlLogger
        {
            public void Debug(LogCategory category, string message) => System.Diagnostics.Debug.WriteLine($"{category}: {message}");
        }
    }
}

namespace evrilix.Reporting.DataProviders
{
    /// <summary>A parameter that a data source takes (name and value).</summary>
    public class DatasourceParameter
    {
        public string Name { get; set; }
        public object Value { get; set; }
    }
}

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using evrilix.Reporting.AdhocDesign.ObjectModel;
using evrilix.Reporting.AdhocDesign.SessionHandling;
using evrilix.Reporting.DataProviders;
using Newtonsoft.Json;

namespace evrilix.Reporting.AdhocDesign.Utils
{
    /// <summary>Gap: a data provider that names its top-level tables (the table converter nests the others under them).</summary>
    public interface ISupplyBaseTables
    {
        ReadOnlyCollection<string> GetBaseTableList();
    }

    /// <summary>Gap: an error of a designer job, handed on to the caller's thread.</summary>
    public class WrappedException(Exception inner) : Exception(inner?.Message, inner);

    /// <summary>Gap: a designer job was cancelled (by the user or its time limit).</summary>
    public class AdhocJobCanceledException(string message) : ListLabelException(message);

    /// <summary>Gap: the expressions of a project that the engine reported as faulty.</summary>
    public class AdhocExpressionErrorsException(IReadOnlyCollection<string> errors)
        : ListLabelException(string.Join(Environment.NewLine, errors))
    {
        public IReadOnlyCollection<string> Errors { get; } = errors;
    }

    /// <summary>Gap: where sessions put their temporary files.</summary>
    public static class AdhocDesignerBaseConfiguration
    {
        public static string BaseTempDirectory { get; set; } = Path.Combine(Path.GetTempPath(), "AdhocDesigner");
    }

    /// <summary>Gap: writes to the logger of a session's options (nothing without one); returns whether it logged.</summary>
    internal sealed class AdhocDesignLog(ILlLogger logger)
    {
        public static AdhocDesignLog For(object source)
            => new((source as AdhocDesignerSessionBase)?.Options.Logger);

        public bool Warn(LogCategory category, string format, params object[] args)
        {
            logger?.Warn(category, string.Format(format, args));
            return logger != null;
        }
    }

    /// <summary>Gap: the JSON form of the ad-hoc projects (the project and its abstract members carry their type names).</summary>
    public sealed class AdhocObjectJsonSerializer
    {
        public static AdhocObjectJsonSerializer Instance { get; } = new();

        private readonly JsonSerializerSettings _settings = new()
        {
            TypeNameHandling = TypeNameHandling.Auto,
            NullValueHandling = NullValueHandling.Ignore,
        };

        public string EncodeJson(object value) => JsonConvert.SerializeObject(value, typeof(object), _settings);

        public T DecodeJson<T>(string json) => JsonConvert.DeserializeObject<T>(json, _settings);
    }

    /// <summary>Gap: a set of strings as a JSON array.</summary>
    public class StringHashSetJsonConverter : JsonConverter<HashSet<string>>
    {
        public override void WriteJson(JsonWriter writer, HashSet<string> value, JsonSerializer serializer)
            => serializer.Serialize(writer, value?.ToArray());

        public override HashSet<string> ReadJson(JsonReader reader, Type objectType, HashSet<string> existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            var items = serializer.Deserialize<string[]>(reader) ?? [];
            existingValue ??= new HashSet<string>();
            existingValue.UnionWith(items);
            return existingValue;
        }
    }

    /// <summary>
    /// Gap: reads tables, relations, columns and sort orders of a data provider into a <see cref="DbStructure"/>.
    /// With lazy loading, the columns of a table are read when it is first asked for (except the tables named in
    /// <see cref="TablesWithoutLazyLoading"/>). A table that fails to read is passed to the error handler; it is
    /// skipped when the handler returns true, else the error is thrown.
    /// </summary>
    public class DbStructureAnalyzer(Func<ITable, Exception, bool> tableErrorHandler) : IDbStructureAnalyzer
    {
        private IDataProvider _dataProvider;

        public bool SuppressBinaryColumns { get; set; } = true;

        public bool LazyLoadColumns { get; set; }

        public HashSet<string> TablesWithoutLazyLoading { get; set; }

        public DbStructure ExtendDbModelFromDataProvider(DbStructure existingModel, IDataProvider dataProvider)
        {
            _dataProvider = dataProvider;
            var model = existingModel ?? new DbStructure(this);
            var tables = new List<DbTableInfo>();
            foreach (var table in dataProvider.Tables)
            {
                try
                {
                    var info = new DbTableInfo(table.TableName, table.TableName) { CanFilter = table.SupportsFiltering };
                    tables.Add(!LazyLoadColumns || TablesWithoutLazyLoading?.Contains(table.TableName) == true ? ExtendTableInfoWithColumns(info, model) : info);
                }
                catch (Exception ex) when (tableErrorHandler?.Invoke(table, ex) == true)
                {
                }
            }
            model.AddTables(tables);
            model.AddRelations(dataProvider.Relations.Select(r => new DbTableRelation(r.RelationName, r.ParentTableName, r.ParentColumnName, r.ChildTableName, r.ChildColumnName)));
            return model;
        }

        public DbTableInfoWithColumns ExtendTableInfoWithColumns(DbTableInfo tableWithBaseInfo, DbStructure dbModel)
        {
            var result = new DbTableInfoWithColumns(tableWithBaseInfo);
            var table = _dataProvider?.GetTable(tableWithBaseInfo.PhysicalTableName);
            if (table == null)
                return result;

            foreach (var column in table.SchemaRow.Columns)
            {
                var type = Nullable.GetUnderlyingType(column.DataType) ?? column.DataType;
                var columnType = type == typeof(bool) ? DbColumnTypes.Boolean
                    : type == typeof(DateTime) || type == typeof(DateTimeOffset) ? DbColumnTypes.DateTime
                    : type == typeof(byte[]) || column.FieldType.HasFlag(LlFieldType.Drawing) ? DbColumnTypes.Image
                    : type.IsPrimitive || type == typeof(decimal) ? DbColumnTypes.Number
                    : DbColumnTypes.String;
                if (columnType == DbColumnTypes.Image && SuppressBinaryColumns)
                    continue;
                result.Columns.Add(new DbTableColumn(column.ColumnName, column.ColumnName, columnType, type.FullName, type.Name));
            }

            if (table.SupportsSorting && table.SortDescriptions != null)
                result.SortDescriptors.AddRange(table.SortDescriptions.Select(d => DbSortDescriptor.ParseFromInternalDescriptor(d, tableWithBaseInfo.TableName)));
            return result;
        }
    }
}

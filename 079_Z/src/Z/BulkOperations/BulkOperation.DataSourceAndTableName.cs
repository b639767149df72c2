/*
 * Prepares a bulk operation's data source and destination table. It reads data-annotation
 * attributes through reflection by matching type names, and wraps the source in an
 * AccessorIterator stored as Context.SchemaProvider. That provider is then read by name
 * resolution, diagnostics and column mapping, so CreateAccessorIterator has to run before them. It
 * derives and optionally quotes Context.EffectiveName, and rewrites DataTable columns as needed.
 * MakeColumnsWritable records the columns it unlocks in Context.DataColumns, so that
 * MakeColumnsReadOnly can lock them again afterwards.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Dynamic;
using System.Linq;
using System.Text;
using System.Reflection;
using Z.BulkOperations.Internal;
using Z.BulkOperations.Internal.InformationSchema;

using System.ComponentModel;

namespace Z.BulkOperations
{

    public partial class BulkOperation : IDisposable
    {

        /// <summary>
        /// Attributes are matched by full type name, so any attribute type named DisplayAttribute
        /// in that namespace counts, whichever assembly defines it. Returns false when there is no
        /// match, when there is more than one, when there is no Name property, or when Name is null
        /// or empty. For example, Name "Customer Id" sets s to "Customer Id".
        /// </summary>
        internal static bool TryGetMappedName(MemberInfo i, out string s)
        {
            object by;
            System.Reflection.PropertyInfo @do;



            s = null;

            // Passing false skips attributes declared only on inherited members.
            var @in = i.GetCustomAttributes(false);

            var @as =
                from a in @in
                where a.GetType().FullName == "System.ComponentModel.DataAnnotations.DisplayAttribute"
                select a;

            var asArray = @as.ToArray();

            if (asArray.Length != 1)
            {
                return false;
            }

            by = asArray[0];
            @do = by.GetType().GetProperty("Name");

            if (@do == null)
            {
                return false;
            }

            // Name is read through reflection, so its value comes back as object and is turned
            // into text with ToString.
            var ds = @do.GetValue(by, null);

            if (ds != null && !string.IsNullOrEmpty(ds.ToString()))
            {
                s = ds.ToString();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Follows the same steps as TryGetMappedName, but looks for ColumnAttribute in the Schema
        /// namespace.
        /// </summary>
        private bool TryGetColumnName(System.Reflection.MemberInfo i, out string s)
        {
            s = null;

            var @in = i.GetCustomAttributes(false);

            var @as =
                from a in @in
                where a.GetType().FullName == "System.ComponentModel.DataAnnotations.Schema.ColumnAttribute"
                select a;

            var asArray = @as.ToArray();

            if (asArray.Length != 1)
            {
                return false;
            }

            var by = asArray[0];
            var @do = by.GetType().GetProperty("Name");

            if (@do == null)
            {
                return false;
            }

            var ds = @do.GetValue(by, null);

            if (ds != null && !string.IsNullOrEmpty(ds.ToString()))
            {
                s = ds.ToString();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true only when exactly one TimestampAttribute is present; two or more such
        /// attributes give false.
        /// </summary>
        private bool HasSingleCustomAttribute(System.Reflection.MemberInfo i)
        {
            var @in = i.GetCustomAttributes(false);

            var @as =
                from a in @in
                where a.GetType().FullName == "System.ComponentModel.DataAnnotations.TimestampAttribute"
                select a;

            var asArray = @as.ToArray();

            return (asArray.Length == 1);
        }

        private void MakeColumnsWritable()
        {
            // With no pending mappings it returns before Context.DataColumns is replaced, so that
            // list keeps whatever value it had.
            if (this.Context.PendingBatch14.Count <= 0)
            {
                return;
            }

            if (DataSourceValue is DataTable)
            {
                Context.DataColumns = new List<DataColumn>();
                DataTable dt = (DataTable)DataSourceValue;

                foreach (var @as in this.Context.PendingBatch14)
                {
                    if (@as.Mapping == null)
                    {
                        continue;
                    }

                    // A mapping's SourceName is preferred, and SourceOrdinal is used only when
                    // SourceName is null.
                    DataColumn by = @as.Mapping.SourceName != null ? dt.Columns[@as.Mapping.SourceName] : dt.Columns[@as.Mapping.SourceOrdinal];

                    // Only columns that were read-only are recorded, so MakeColumnsReadOnly later
                    // locks just those and leaves columns that were already writable unchanged.
                    if (by.ReadOnly)
                    {
                        by.ReadOnly = false;
                        Context.DataColumns.Add(by);
                    }
                }
            }
            else if (DataSourceValue is IEnumerable<DataRow>)
            {
                var hhh = (IEnumerable<DataRow>)DataSourceValue;
                Context.DataColumns = new List<DataColumn>();
                // Columns are looked up on the table of the first row. An empty sequence makes
                // First throw InvalidOperationException.
                var gtt = hhh.First().Table;

                foreach (var ds in Context.PendingBatch14)
                {
                    if (ds.Mapping == null)
                    {
                        continue;
                    }

                    DataColumn ddd = ds.Mapping.SourceName != null ? gtt.Columns[ds.Mapping.SourceName] : gtt.Columns[ds.Mapping.SourceOrdinal];

                    if (ddd.ReadOnly)
                    {
                        ddd.ReadOnly = false;
                        this.Context.DataColumns.Add(ddd);
                    }
                }
            }
        }

        private void MakeColumnsReadOnly()
        {
            // If Context.DataColumns is null, MakeColumnsWritable replaced nothing, so there is
            // nothing to restore.
            if (Context.DataColumns == null)
            {
                return;
            }

            foreach (var ddd in Context.DataColumns)
            {
                ddd.ReadOnly = true;
            }
        }

        /// <summary>
        /// A null source gets an empty AccessorIterator. Any failure while creating it is rethrown
        /// as a general Exception, with the original kept as the inner exception.
        /// </summary>
        private void CreateAccessorIterator()
        {
            Exception @do = null;

            bool by = false;

            try
            {
                if (DataSourceValue == null)
                {
                    this.Context.SchemaProvider = new AccessorIterator();
                }
                else
                {
                    this.Context.SchemaProvider = AccessorIterator.Create(DataSourceValue);
                }

                by = true;
            }
            catch (Exception s)
            {
                @do = s;
            }

            // The flag stays false only when the try block threw, and then @do holds that
            // exception.
            if (!by)
            {
                throw new Exception("An error occured while converting the DataSource to AccessorIterator. See the inner exception for details.", @do);
            }
        }

        private void ValidateDataSource()
        {
            if (DataSourceValue == null)
            {
                throw new Exception("The DataSource property cannot be null. You must specify a valid DataSource.");
            }
        }

        /// <summary>
        /// Builds a text report on the source and the iterator, then throws it as an exception in
        /// every case. Reading through the iterator advances it, so it is left positioned past its
        /// end.
        /// </summary>
        private void ThrowIteratorDiagnostics()
        {
            StringBuilder @in = new StringBuilder();

            @in.AppendLine("Original DataSource Type: " + DataSource.GetType().FullName);
            @in.AppendLine("IsStreaming: " + Context.SchemaProvider.IsStreaming.ToString());
            @in.AppendLine("IteratorType: " + Context.SchemaProvider.GetType().FullName);

            BulkReaderSource @do = Context.SchemaProvider;

            if (@do is AccessorIterator)
            {
                var @as = (AccessorIterator)@do;

                while (@as.ReadNext())
                {
                    if (@as.current == null)
                    {
                        // For each position where the current item is null, it also reports
                        // whether the backing list holds null there.
                        @in.AppendLine("Iterator Null Value At: " + @as.Position.ToString());

                        if (@as.list != null)
                        {
                            var by = @as.list[@as.Position];
                            @in.AppendLine("ValueList IsNull? " + (by == null).ToString());
                        }
                    }
                }
            }

            throw new Exception(@in.ToString());
        }

        private void ApplySchemaToTableName()
        {
            // The executor joins DestinationSchemaName with the current name to form the effective
            // table name.
            this.Context.EffectiveName = this.Executor.JoinSubsetNames(this.DestinationSchemaName, this.Context.EffectiveName);
        }

        private void ResolveTableName()
        {
            this.Context.EffectiveName = this.Executor.ToSubsetKey(this.Context.EffectiveName);
        }

        private bool HasDestinationTableName()
        {
            return !string.IsNullOrEmpty(this.Context.EffectiveName);
        }

        /// <summary>
        /// Derives a default table name. A DataTable gives its TableName, and a list of rows gives
        /// the first row's table name. A generic source gives its first generic argument's
        /// attribute name, or the class name. For example, List&lt;Customer&gt; with table
        /// "Customers" and schema "dbo" gives "dbo.Customers", and with no attribute it gives
        /// "Customer".
        /// </summary>
        private void ResolveDestinationTableName()
        {
            var i = "";

            if (DataSourceValue != null)
            {
                // The DataTable and row-list checks look at the provider's Source, while the
                // generic check looks at DataSourceValue itself.
                object s = Context.SchemaProvider.Source;

                if (s is DataTable)
                {
                    i = ((DataTable)s).TableName;
                }
                else if (s is IList<DataRow>)
                {
                    i = ((IList<DataRow>)s).First().Table.TableName;
                }
                else if (CoreExtensions.IsGenericTypeCore(DataSourceValue.GetType()))
                {
                    var by = CoreExtensions.GetGenericArgumentsCore(DataSourceValue.GetType())[0];

                    // Element types object and ExpandoObject, names starting with "<>", and types
                    // in System.* are skipped. These leave i empty, so EffectiveName is left as it
                    // was.
                    if (by != typeof(object)
                        && by != typeof(ExpandoObject)
                        && !CoreExtensions.StartsWith_InvariantCulture_Core(by.Name, "<>")
                        && !CoreExtensions.StartsWith_InvariantCulture_Core(by.FullName, "System."))
                    {
                        if (TryGetNameAndSchemaAttribute(by, out var @do, out var @if))
                        {
                            if (!string.IsNullOrEmpty(@if) && !string.IsNullOrEmpty(@do))
                            {
                                i = @if + "." + @do;
                            }
                            else if (!string.IsNullOrEmpty(@do))
                            {
                                i = @do;
                            }
                            else if (!string.IsNullOrEmpty(@if))
                            {
                                // A schema name without a table name is rejected, while a table
                                // name without a schema is used on its own.
                                throw new Exception("Oops! A schema name has been found in the DataAnnoation but not table name. The table name is mandatory.");
                            }
                        }
                        else
                        {
                            i = by.Name;
                        }
                    }
                }
            }
            else
            {
                // Without a data source, the name comes from EntityClrType.
                i = EntityClrType.Name;
            }

            if (!string.IsNullOrEmpty(i))
            {
                Context.EffectiveName = i;

                // Quoting is applied here only when IsRetryOnFailure is set.
                if (IsRetryOnFailure)
                {
                    ResolveQuotedTableName();
                }
            }
        }

        private void ValidateDestinationTableName()
        {
            if (string.IsNullOrEmpty(Context.EffectiveName))
            {
                throw new Exception("The DestinationTableName cannot be null or empty. You must specify a valid DestinationTableName.");
            }
        }

        private void ResolveQuotedTableName()
        {
            Context.MappedName = Quoting.NameQuoter.Quote(Context.EffectiveName, true);
            // ApplyNameReplace is true only when quoting changed the text of the name.
            Context.ApplyNameReplace = !Context.EffectiveName.Equals(Context.MappedName);
        }

        /// <summary>
        /// Runs only when ExpandNestedProperties is set. An IAccessorReader source maps its own
        /// columns. For a DataTable, each string column mapped to a Bit column is swapped for a
        /// bool column in place.
        /// </summary>
        private void MapDataColumns()
        {
            if (!ExpandNestedProperties)
            {
                return;
            }

            if (DataSourceValue is IAccessorReader)
            {
                ((IAccessorReader)DataSourceValue).MapDataColumns(Context.PendingBatch32);
                return;
            }

            if (!(DataSourceValue is DataTable))
            {
                return;
            }

            var i = (DataTable)DataSourceValue;

            foreach (var nj in Context.PendingBatch32)
            {
                // The source column is found by the text of the mapping's Metadata accessor.
                DataColumn by = i.Columns[nj.Metadata.ToString()];

                if (nj.SchemaColumn.DbType == null || !nj.SchemaColumn.DbType.Equals(SqlDbType.Bit) || by.DataType != typeof(string))
                {
                    continue;
                }

                // A new Guid gives a temporary column name that is unlikely to clash with existing
                // columns.
                Guid hhh = Guid.NewGuid();
                string @do = hhh.ToString();
                i.Columns.Add(@do, typeof(bool));

                foreach (DataRow dt in i.Rows)
                {
                    string val = dt[by].ToString();

                    if (dt[by] == DBNull.Value)
                    {
                        dt[@do] = DBNull.Value;
                        continue;
                    }

                    // Text that parses as an integer gives false for 0 and true otherwise, so "0"
                    // becomes false and "5" becomes true. Other text, such as "True", goes through
                    // Convert.ToBoolean, which throws FormatException for unrecognised words.
                    if (int.TryParse(val, out var @in))
                    {
                        dt[@do] = Convert.ToBoolean(@in);
                    }
                    else
                    {
                        dt[@do] = Convert.ToBoolean(val);
                    }
                }

                // The bool column takes the original column's name, but it now sits at the end of
                // the column list.
                i.Columns.Remove(by);
                i.Columns[@do].ColumnName = by.ColumnName;
            }
        }

        private void UpdateRowsAffectedValidation()
        {
            // HasPrimaryKey becomes true if EnableCommandCombining or ForceRowsAffectedValidation
            // is set. These two lines never change true back to false.
            Context.HasPrimaryKey = Context.HasPrimaryKey || EnableCommandCombining;
            Context.HasPrimaryKey = ForceRowsAffectedValidation || Context.HasPrimaryKey;
        }

        private bool MapColumnsToMetadata(IEnumerable<string> i)
        {
            Column column = null;
            foreach (var current in i)
            {
                string text = current;
                
                // ColumnNameMap turns a source name into a destination column name, while the path
                // accessor below is still built from the original source name.
                if (ColumnNameMap != null && ColumnNameMap.ContainsKey(text))
                {
                    text = this.ColumnNameMap[text];
                }
                try
                {
                    // ResolveColumn looks the name up among the destination's schema columns,
                    // using the current KeepIdentity and IgnoreCase settings.
                    column = ResolveColumn(text, this.Context.KeepIdentity, IgnoreCase, false);

                    var aa = new ColumnMappingState
                    {
                        Metadata = Context.SchemaProvider.CreatePathAccessor(current),
                        SchemaColumn = column,
                        Direction = ColumnMappingDirectionType.Input
                    };

                    // The column's name, escaped name and full type name are stored in
                    // DefaultValue, DataType, TableName and SchemaName as assigned here.
                    aa.DefaultValue = column.Name;
                    aa.DataType = column.EscapedName;
                    aa.TableName = aa.DataType;
                    aa.SchemaName = column.FullTypeName;

                    // If a mapping to the same schema column already exists, the later source name
                    // is skipped and the first mapping stays.
                    if (Context.PendingBatch11.Any(l => l.SchemaColumn == aa.SchemaColumn))
                    {
                        continue;
                    }

                    Context.PendingBatch36.Add(aa);

                    Context.PendingBatch11.Add(aa);
                }
                catch
                {
                    // In batch mode a name that fails to resolve is skipped quietly; otherwise the
                    // exception is rethrown.
                    if (!IsBatchMode)
                    {
                        throw;
                    }
                }
            }

            // The result is true on every path that returns normally.
            return true;
        }
    }
}

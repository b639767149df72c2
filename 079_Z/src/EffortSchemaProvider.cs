/*
 * Builds table metadata for a bulk operation by reading the connection's in-memory table
 * description through dynamic calls, and supplies the naming and subset hooks that the base class
 * calls. GetTableInfo splits the mapped qualified name into schema and table, and asks the
 * connection for the table handler and the table. It then fills the columns, primary keys and
 * identity column, and finally indexes the columns by name. Subset items come from one reader
 * field and are passed to the executor field that Context also returns, so both hooks share that
 * one instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Z.BulkOperations.Internal;
using Z.BulkOperations.Internal.InformationSchema;

internal class EffortSchemaProvider : SubsetBulkOperationBase
{
    private readonly InMemoryBulkExecutor bulkQueryNMemoryInformationSchema = new InMemoryBulkExecutor();
    private readonly TableDataReader bulkQueryNMemoryCollectionNColumn = new TableDataReader();

    internal override Table GetTableInfo()
    {
        Column identityColumn = null;
        var fullTableName = this.CurrentOperation.Mapping.QualifiedTableName;
        var schemaName = "";
        var tableName = fullTableName;
        // With no dot the schema stays empty. "dbo.Orders" gives schema "dbo" and table "Orders",
        // while "a.b.c" gives schema "a" and table "b.c", because Substring keeps everything after
        // the first dot.
        if (this.CurrentOperation.Mapping.QualifiedTableName.Contains('.'))
        {
            schemaName = this.CurrentOperation.Mapping.QualifiedTableName.Split('.')[0];
            tableName = fullTableName.Substring(schemaName.Length + 1);
        }

        var table = new Table { Name = fullTableName };

        using (var context = new StrictConnectionInit(this.CurrentOperation))
        {
            // Get information from the database directly :
            dynamic connection = context.Connection;
            dynamic persistentHandler = connection.GetTableInfo(schemaName, tableName);
            dynamic persistentTable = connection.GetTable(persistentHandler);

            // Identity counts as enabled unless the table object has a non-public identityEnabled
            // field that reads false. When the table is null or the field is absent, the handler's
            // IdentityField alone decides.
            var isIdentityEnabled = true;
            if (persistentTable != null)
            {
                var identityEnabledField = persistentTable.GetType().GetField("identityEnabled", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.FlattenHierarchy);
                if (identityEnabledField != null)
                {
                    isIdentityEnabled = (bool)identityEnabledField.GetValue(persistentTable);
                }
            }

            table.Tag = persistentHandler;

            foreach (PropertyInfo column in persistentHandler.Properties)
            {
                table.Columns.Add(new Column { Name = column.Name, ClrType = column.PropertyType });
            }

            foreach (PropertyInfo key in persistentHandler.PrimaryKeyInfo.EntityKeyMembers)
            {
                // Single throws if a key name matches no column or matches more than one.
                var pk = table.Columns.Single(x => x.Name == key.Name);
                pk.IsPrimaryKey = true;
                table.PrimaryKeys.Add(pk);
            }

            if (persistentHandler.IdentityField != null && isIdentityEnabled)
            {
                PropertyInfo identityField = (PropertyInfo)persistentHandler.IdentityField;

                // The identity column must already be among the handler's properties, or Single
                // throws.
                identityColumn = table.Columns.Single(x => x.Name == identityField.Name);
                identityColumn.IsIdentity = true;
                table.IdentityColumn = identityColumn;
            }
        }

        foreach (var column in table.Columns)
        {
            table.ColumnsByName.Add(column.Name, column);

            // When a column's name is already in the ignore-case map, the first column keeps that
            // entry and the later name is recorded in ColumnNameSet instead.
            if (!table.ColumnsByNameIgnoreCase.ContainsKey(column.Name))
            {
                table.ColumnsByNameIgnoreCase.Add(column.Name, column);
            }
            else
            {
                // special case where Field and Prop has the same name with different case
                table.ColumnNameSet.Add(column.Name);
            }
        }

        return table;
    }

    internal override string BuildSubsetName(string i)
    {
        return "[" + i + "]";
    }

    internal override string ToSubsetKey(string tableName)
    {
        return tableName;
    }

    static internal string QuoteQualifiedName(string tableName)
    {
        // Names that already start with "[" are treated as quoted and returned unchanged.
        if (CoreExtensions.StartsWith_InvariantCulture_Core(tableName, "["))
        {
            return tableName;
        }

        if (tableName.Contains("."))
        {
            // Only the first two dot-separated parts are kept, so "a.b.c" becomes "[a].[b]", while
            // "Orders" alone becomes "[Orders]".
            var schema = tableName.Split('.')[0];
            var table = tableName.Split('.')[1];

            return '[' + schema + ']' + '.' + '[' + table + ']';
        }

        return "[" + tableName + "]";
    }

    internal override void Execute()
    {
    }

    internal override BulkExecutor Context
    {
        get { return bulkQueryNMemoryInformationSchema; }
    }

    internal override List<BulkContext> GetSubsetItems()
    {
        return bulkQueryNMemoryCollectionNColumn.Execute(CurrentOperation);
    }

    internal override void SetSubsetItems(List<BulkContext> nMemoryQueries)
    {
        bulkQueryNMemoryInformationSchema.Execute(nMemoryQueries);
    }

    internal override string GetTableName()
    {
        using (var connectionInit = new AlternateConnectionInit(CurrentOperation))
        {
            var connection = connectionInit.Connection;

            // The key joins the provider's full type name, the connection string and the mapped
            // table name, so the same table over different connections yields different keys.
            return this.GetType().FullName + ";" + connection.ConnectionString + "." + this.CurrentOperation.Mapping.QualifiedTableName;
        }
    }

    internal override string JoinSubsetNames(string tableName, string destinationSchemaName)
    {
        // A destination schema name is never supported here; every call throws.
        throw new Exception("Oops! Effort/NMemory do not support 'DestinationSchemaName'.");
    }
}

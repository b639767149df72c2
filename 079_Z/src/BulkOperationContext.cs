/*
 * Holds the shared state of a single bulk operation and provides two helpers that act on a
 * BulkOperation. The state covers flags, column lists, target and name fields, per-instance
 * pending lists and a name cache. EffectiveName switches between the raw and mapped table name,
 * and its setter keeps the mapped name in step with the raw one. PrepareOperation registers the
 * provider assembly when a connection is present, or falls back to reflection-based detection.
 * ApplyPostConfiguration runs the operation's post-configuration callback, in some cases against a
 * temporary copy of the internal column mappings.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using Z.BulkOperations;
using Z.BulkOperations.Internal;
using Z.BulkOperations.Internal.InformationSchema;

// ReSharper disable once CheckNamespace
internal class BulkOperationContext
{
    internal bool UseBulkCopy;
    internal List<Column> Columns;
    internal int RowCount;
    internal BulkReaderSource SchemaProvider;
    internal int TimeoutSeconds;
    internal int RetryCount;
    internal List<DataColumn> DataColumns;
    internal string TargetSchema;
    internal bool KeepIdentity;
    /// <summary>
    /// HasMappedName decides which of RawName or MappedName EffectiveName reads and writes.
    /// ApplyNameReplace only affects the setter when no mapped name is in use.
    /// </summary>
    internal bool HasMappedName;
    internal bool ApplyNameReplace;
    internal string RawName;
    internal string MappedName;
    internal string QuotedName;
    internal ConstraintInfo BulkWriter;
    internal bool HasPrimaryKey;
    internal Table TargetTable;
    internal string ErrorMessage;
    internal bool IsCompleted;
    internal int ProcessedRows;
    internal bool IsSuccessful;
    internal bool RequiresConnection;
    internal bool SkipDefaults;
    internal bool IsCancelled;

    /// <summary>
    /// Each instance gets its own empty lists, created at construction, so no two contexts share a
    /// list.
    /// </summary>
    internal List<ColumnMappingState> PendingBatch01 = new List<ColumnMappingState>();
    internal List<ColumnMappingState> PendingBatch02 = new List<ColumnMappingState>();
    internal List<ColumnMappingState> PendingBatch03 = new List<ColumnMappingState>();
    internal List<ColumnMappingState> PendingBatch04 = new List<ColumnMappingState>();
    internal List<ColumnMappingState> PendingBatch05 = new List<ColumnMappingState>();
    internal List<ColumnMappingState> PendingBatch06 = new List<ColumnMappingState>();
    internal List<ColumnMappingState> PendingBatch07 = new List<ColumnMappingState>();
    internal List<ColumnMappingState> PendingBatch08 = new List<ColumnMappingState>();
    internal List<ColumnMappingState> PendingBatch09 = new List<ColumnMappingState>();
    internal List<ColumnMappingState> PendingBatch10 = new List<ColumnMappingState>();
    internal List<ColumnMappingState> PendingBatch11 = new List<ColumnMappingState>();
    internal List<ColumnMappingState> PendingBatch12 = new List<ColumnMappingState>();
    internal List<ColumnMappingState> PendingBatch13 = new List<ColumnMappingState>();
    internal List<ColumnMapping> ColumnMappings = new List<ColumnMapping>();
    internal List<ColumnMappingState> PendingBatch14 = new List<ColumnMappingState>();
    internal List<ColumnMappingState> PendingBatch15 = new List<ColumnMappingState>();
    internal List<ColumnMappingState> PendingBatch16 = new List<ColumnMappingState>();
    internal List<ColumnMappingState> PendingBatch17 = new List<ColumnMappingState>();
    internal List<ColumnMappingState> PendingBatch18 = new List<ColumnMappingState>();
    internal List<ColumnMappingState> PendingBatch19 = new List<ColumnMappingState>();
    internal List<ColumnMappingState> PendingBatch20 = new List<ColumnMappingState>();
    internal List<ColumnMappingState> PendingBatch21 = new List<ColumnMappingState>();
    internal List<ColumnMappingState> PendingBatch22 = new List<ColumnMappingState>();
    internal List<ColumnMappingState> PendingBatch23 = new List<ColumnMappingState>();
    internal List<ColumnMappingState> PendingBatch24 = new List<ColumnMappingState>();
    internal List<ColumnMappingState> PendingBatch25 = new List<ColumnMappingState>();
    internal List<ColumnMappingState> PendingBatch26 = new List<ColumnMappingState>();
    internal List<ColumnMappingState> PendingBatch27 = new List<ColumnMappingState>();
    internal List<ColumnMappingState> PendingBatch28 = new List<ColumnMappingState>();
    internal List<ColumnMappingState> PendingBatch29 = new List<ColumnMappingState>();
    internal List<ColumnMappingState> PendingBatch30 = new List<ColumnMappingState>();
    internal List<ColumnMappingState> PendingBatch31 = new List<ColumnMappingState>();
    internal List<ColumnMappingState> PendingBatch32 = new List<ColumnMappingState>();
    internal List<ColumnMappingState> PendingBatch33 = new List<ColumnMappingState>();
    internal List<ColumnMappingState> PendingBatch34 = new List<ColumnMappingState>();
    internal List<ColumnMappingState> PendingBatch35 = new List<ColumnMappingState>();
    internal List<ColumnMappingState> PendingBatch36 = new List<ColumnMappingState>();
    internal List<ColumnMappingState> PendingBatch37 = new List<ColumnMappingState>();

    /// <summary>
    /// A ConcurrentDictionary, so threads can read and add entries at the same time without outside
    /// locking.
    /// </summary>
    internal ConcurrentDictionary<string, string> NameCache = new ConcurrentDictionary<string, string>();

    /// <summary>
    /// Reads MappedName when HasMappedName is set, and RawName otherwise.
    /// </summary>
    internal string EffectiveName
    {
        get { return HasMappedName ? MappedName : RawName; }
        set
        {
            // With a mapped name in use, only MappedName changes and RawName keeps its old value.
            if (HasMappedName)
            {
                MappedName = value;
                return;
            }

            // Replaces the old raw name inside the new value with the current mapped name. For
            // example, RawName "Orders", MappedName "Orders_Map" and value "[Orders]" give
            // MappedName "[Orders_Map]" and RawName "[Orders]". string.Replace throws when RawName
            // is null or empty, so RawName must already be set before this path runs.
            if (ApplyNameReplace)
            {
                MappedName = value.Replace(RawName, MappedName);
            }

            // RawName is updated last, because the Replace above still needs the old value.
            RawName = value;
        }
    }

    /// <summary>
    /// Reads its flags from operation.Context rather than from this instance. Returns that
    /// context's IsSuccessful flag after any registration or detection has run.
    /// </summary>
    internal bool PrepareOperation(BulkOperation operation)
    {
        // Runs only when the context does not require a connection but the operation already holds
        // one.
        if (!operation.Context.RequiresConnection && operation.Connection != null)
        {
            // An explicitly set provider assembly is preferred. Otherwise the assembly is taken
            // from the connection's runtime type.
            Assembly assembly = operation.ProviderAssembly;
            if (assembly == null)
            {
                assembly = CoreExtensions.GetAssemblyCore(operation.Connection.GetType());
            }

            ProviderAssemblies.RegisterAssembly(operation, assembly);
        }
        else if (!operation.Context.RequiresConnection && operation.Context.SkipDefaults && !string.IsNullOrEmpty(operation.Context.TargetSchema))
        {
            // Runs when there is no connection, SkipDefaults is set and a target schema name is
            // present. If neither branch applies, nothing is registered.
            operation.DetectProviderByReflection();
        }

        // This method never sets the flag itself, so the result reflects whatever the calls above
        // or earlier code left in it.
        return operation.Context.IsSuccessful;
    }

    /// <summary>
    /// Invokes operation.PostConfiguration once, if it is set. When the callback's runtime type is
    /// anything other than Action&lt;BulkOperation&lt;T&gt;&gt;, the callback sees a fresh list
    /// built from _internalColumnMapping in place of ColumnMappingList.
    /// </summary>
    internal static void ApplyPostConfiguration<T>(BulkOperation<T> operation) where T : class
    {
        List<ColumnMapping> savedMappings = null;
        // Computed once and reused after the callback, so the restore step matches the swap even
        // if the callback replaces PostConfiguration.
        var swapMappings = operation.PostConfiguration != null && operation.PostConfiguration.GetType() != typeof(Action<BulkOperation<T>>);

        if (swapMappings)
        {
            savedMappings = operation.ColumnMappingList;
            // Cast throws InvalidCastException if any internal entry is not a ColumnMapping.
            // ToList builds a new list, so items the callback adds to it do not reach
            // _internalColumnMapping.
            operation.ColumnMappingList = operation._internalColumnMapping.Cast<ColumnMapping>().ToList();
        }

        if (operation.PostConfiguration != null)
        {
            operation.PostConfiguration.Invoke(operation);
        }

        if (swapMappings)
        {
            // Puts back the caller's original list, so the substitution only lasts for the
            // callback. No try/finally surrounds the invoke, so if the callback throws, the
            // substituted list stays in place.
            operation.ColumnMappingList = savedMappings;
        }
    }
}

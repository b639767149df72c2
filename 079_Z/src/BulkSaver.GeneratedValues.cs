/*
 * Copies values returned by the database from a DataTable back into result lists and output maps
 * after a bulk save, and prepares bulk operations with a connection, a timeout and a transaction
 * taken from the DbContext. InsertState.ReadRows and GeneratedValueReader.ReadGeneratedValues walk
 * each column and then each row, and pair row i with Entries[i]. They turn text in spatial and
 * hierarchy columns into EF types and pass each value through BulkSaver's buildRowKey,
 * combineRowValue and getRowIndex delegates. DelegateCache and KeySelectors hold lazily created
 * static delegates over ModificationEntry data, and ReadyQueue gathers key values into a sorted
 * set. BulkOperationConfigurer runs the global and per-saver callbacks first, then fills in
 * whatever connection and transaction they left unset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Mapping;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Data.SqlClient;
using System.Linq;
using System.Transactions;
using Z.BulkOperations;
using Z.EntityFramework.Extensions;
using Z.EntityFramework.Extensions.Core.Mapping;
using System.Data.Common;

internal partial class BulkSaver
{
    private sealed partial class InsertState
    {
        /// <summary>
        /// Fills Results and Outputs from Table for every column in ColumnOrdinals. The outer loop
        /// is over columns, so Results is column-major: two columns A and B over three rows append
        /// A0, A1, A2, B0, B1, B2.
        /// </summary>
        internal void ReadRows()
        {
            // Foreach element in the element list, add the value of each row
            foreach (var keyValue in ColumnOrdinals)
            {
                // Add value for each rows
                for (int rowIgg = 0; rowIgg < Table.Rows.Count; rowIgg++)
                {
                    // Get row and identity entry state
                    var row = Table.Rows[rowIgg];
                    // Entries is indexed by row position, so it must hold at least as many items
                    // as Table.Rows, in the same order, or this lookup throws
                    // ArgumentOutOfRangeException.
                    var entry = Entries[rowIgg];

                    // We get the ColumnMetadata relative to the name (ParameterName)
                    var propertyMetadata = BulkSaver.buildRowKey.Invoke(entry.Function, keyValue.Value);

                    // Get DataRow value
                    var rowValue = row[keyValue.Key];

                    // Special case for SqlGeometry, SqlGeography and HierarchyId where the text must be parsed
                    if (this.SkipValueConversion == false && rowValue != DBNull.Value)
                    {
                        // Only columns listed in ColumnTypes are converted, and setting
                        // SkipValueConversion to true stores the raw cell unchanged.
                        if (ColumnTypes.TryGetValue(keyValue.Key, out Type type))
                        {
                            if (type == typeof(System.Data.Entity.Spatial.DbGeometry))
                            {
                                // If the cell is not valid well-known text, FromText throws and
                                // the whole read stops.
                                rowValue = System.Data.Entity.Spatial.DbGeometry.FromText(rowValue.ToString());
                            }
                            else if (type == typeof(System.Data.Entity.Hierarchy.HierarchyId))
                            {
                                // HierarchyId.Parse reads the cell's string form.
                                rowValue = System.Data.Entity.Hierarchy.HierarchyId.Parse(rowValue.ToString());
                            }
                            else
                            {
                                // Every other type found in ColumnTypes falls through to geography
                                // parsing, so the map must hold only geometry, hierarchy and
                                // geography column types.
                                rowValue = System.Data.Entity.Spatial.DbGeography.FromText(rowValue.ToString());
                            }
                        }
                    }

                    // The converted value, not the raw cell, is combined with the metadata and
                    // appended to Results; if Results is not an IList, the cast throws
                    // InvalidCastException.
                    var mdv = BulkSaver.combineRowValue.Invoke(propertyMetadata, rowValue);
                    ((IList)this.Results).Add(mdv);
                    // A result of -1 marks a value that goes only into Results and gets no output
                    // slot.
                    var key = BulkSaver.getRowIndex.Invoke(propertyMetadata);
                    if (key != -1)
                    {
                        // This add has no ContainsKey check, unlike the first pass of
                        // ReadGeneratedValues, so Dictionary.Add throws ArgumentException when two
                        // columns or rows map to the same index.
                        this.Outputs.Add(key, rowValue);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Holds the state for reading store-generated values back for one ModificationEntry. The
    /// caller assigns the fields before ReadGeneratedValues runs, and that method fills Results and
    /// Outputs from Table.
    /// </summary>
    sealed class GeneratedValueReader
    {
        /// <summary>
        /// Supplies PropertyMap for lookups by name, and Properties, which the Ordinals values
        /// index to find store-computed members.
        /// </summary>
        public ModificationEntry Entry;
        /// <summary>
        /// Maps a DataTable column name to an ordinal that serves both as an index into
        /// Entry.Properties and as the second argument to buildRowKey.
        /// </summary>
        public Dictionary<string, int> Ordinals;
        public DataTable Table;
        public System.Collections.Generic.List<ModificationEntry> Entries;
        public bool SkipValueConversion;
        public Dictionary<string, Type> ColumnTypes;
        /// <summary>
        /// Typed as object but used as an IList, with values appended in pass order.
        /// </summary>
        public object Results;
        /// <summary>
        /// Maps an output index to its converted value; both passes write to it.
        /// </summary>
        public Dictionary<int, object> Outputs;
        /// <summary>
        /// Column-name to ordinal pairs that are read for every row in a second pass, without the
        /// store-computed filter that Ordinals gets.
        /// </summary>
        public Dictionary<string, int> GeneratedKeys;
        public Func<DbModificationClause, EdmProperty> PropertySelector;

        public GeneratedValueReader()
        {
        }

        /// <summary>
        /// Casts the clause to DbSetClause and its target to DbPropertyExpression, then looks up
        /// the property name in PropertyMap. Any other clause shape throws InvalidCastException,
        /// and an unknown name throws KeyNotFoundException.
        /// </summary>
        internal EdmProperty GetPropertyByClause(DbModificationClause i)
        {
            return Entry.PropertyMap[((DbPropertyExpression)((DbSetClause)i).Property).Property.Name];
        }

        /// <summary>
        /// Resolves a name/value pair by its key alone and ignores the value; a key missing from
        /// PropertyMap throws KeyNotFoundException.
        /// </summary>
        internal EdmProperty GetPropertyByPair(KeyValuePair<string, object> i)
        {
            return Entry.PropertyMap[i.Key];
        }

        /// <summary>
        /// Runs two passes in order, each over all rows: first the store-computed columns from
        /// Ordinals, then every column in GeneratedKeys. With one computed column, two key columns
        /// and three rows, Results gains 3 + 6 = 9 items, computed values first.
        /// </summary>
        internal void ReadGeneratedValues()
        {
            // Foreach store generated property in the set list, add the value of each row
            foreach (var keyValue in Ordinals)
            {
                // Skip property that is not store generated
                if (((EdmMember)Entry.Properties[keyValue.Value]).IsStoreGeneratedComputed == false)
                {
                    continue;
                }

                // Add value for each rows
                for (int rowIgg = 0; rowIgg < Table.Rows.Count; rowIgg++)
                {
                    // Get row and identity entry state
                    var row = Table.Rows[rowIgg];
                    // Rows and Entries are paired by position here, just as in ReadRows.
                    var entry = Entries[rowIgg];

                    // We get the ColumnMetadata relative to the name (ParameterName)
                    var propertyMetadata = BulkSaver.buildRowKey.Invoke(entry.Function, keyValue.Value);

                    // Get DataRow value
                    var rowValue = row[keyValue.Key];

                    // Special case for SqlGeometry, SqlGeography and HierarchyId where the text must be parsed
                    if (this.SkipValueConversion == false && rowValue != DBNull.Value)
                    {
                        // Conversion follows the same three-way rule as ReadRows: geometry,
                        // hierarchy, and geography for any other listed type.
                        if (ColumnTypes.TryGetValue(keyValue.Key, out Type type))
                        {
                            if (type == typeof(System.Data.Entity.Spatial.DbGeometry))
                            {
                                rowValue = System.Data.Entity.Spatial.DbGeometry.FromText(rowValue.ToString());
                            }
                            else if (type == typeof(System.Data.Entity.Hierarchy.HierarchyId))
                            {
                                rowValue = System.Data.Entity.Hierarchy.HierarchyId.Parse(rowValue.ToString());
                            }
                            else
                            {
                                rowValue = System.Data.Entity.Spatial.DbGeography.FromText(rowValue.ToString());
                            }
                        }
                    }

                    // Results gets one item per processed row even when there is no output index.
                    var mdv = BulkSaver.combineRowValue.Invoke(propertyMetadata, rowValue);
                    ((IList)this.Results).Add(mdv);
                    var key = BulkSaver.getRowIndex.Invoke(propertyMetadata);
                    // The ContainsKey check keeps the first value stored for an index, so a later
                    // column or row that maps to the same slot is ignored instead of throwing.
                    if (key != -1 && Outputs.ContainsKey(key) == false)
                    {
                        this.Outputs.Add(key, rowValue);
                    }
                }
            }

            // Where clause
            // Foreach element in the element list, add the value of each row
            foreach (KeyValuePair<string, int> keyValue in GeneratedKeys)
            {
                // Add value for each rows
                for (int rowIgg = 0; rowIgg < Table.Rows.Count; rowIgg++)
                {
                    // Get row and identity entry state
                    var row = Table.Rows[rowIgg];
                    var entry = Entries[rowIgg];

                    // We get the ColumnMetadata relative to the name (ParameterName)
                    var propertyMetadata = BulkSaver.buildRowKey.Invoke(entry.Function, keyValue.Value);

                    // Get DataRow value
                    var rowValue = row[keyValue.Key];

                    // Special case for SqlGeometry, SqlGeography and HierarchyId where the text must be parsed
                    if (this.SkipValueConversion == false && rowValue != DBNull.Value)
                    {
                        if (ColumnTypes.TryGetValue(keyValue.Key, out Type type))
                        {
                            if (type == typeof(System.Data.Entity.Spatial.DbGeometry))
                            {
                                rowValue = System.Data.Entity.Spatial.DbGeometry.FromText(rowValue.ToString());
                            }
                            else if (type == typeof(System.Data.Entity.Hierarchy.HierarchyId))
                            {
                                rowValue = System.Data.Entity.Hierarchy.HierarchyId.Parse(rowValue.ToString());
                            }
                            else
                            {
                                rowValue = System.Data.Entity.Spatial.DbGeography.FromText(rowValue.ToString());
                            }
                        }
                    }

                    var mdv = BulkSaver.combineRowValue.Invoke(propertyMetadata, rowValue);
                    ((IList)this.Results).Add(mdv);
                    var key = BulkSaver.getRowIndex.Invoke(propertyMetadata);
                    if (key != -1)
                    {
                        // This pass adds without checking, so an index already stored by the
                        // computed-column pass, or repeated within GeneratedKeys, makes
                        // Dictionary.Add throw ArgumentException.
                        Outputs.Add(key, rowValue);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Captures one EdmProperty for HasDifferentName to compare against.
    /// </summary>
    sealed class MemberScope
    {
        public EdmProperty Property;

        public MemberScope()
        {
        }

        /// <summary>
        /// Uses ordinal, case-sensitive string inequality; a null Property throws
        /// NullReferenceException.
        /// </summary>
        internal bool HasDifferentName(EdmProperty i)
        {
            return i.Name != Property.Name;
        }
    }

    /// <summary>
    /// Singleton holder for delegates over state entries, modification clauses and
    /// ModificationEntry lists. Where the methods here fill a static field, it starts null and is
    /// built from an Instance method on first use, then reused.
    /// </summary>
    [global::System.Serializable]
    sealed class DelegateCache
    {
        public static readonly DelegateCache Instance = new DelegateCache();
        public static Func<ObjectStateEntry, bool> NotRelationshipFilter;
        public static Func<ObjectStateEntry, BitArray> BitArraySelector;
        public static Func<DbModificationClause, string> ClauseNameSelector;
        public static Func<KeyValuePair<string, object>, string> PairNameSelector;
        public static Func<EdmProperty, string> PropertyNameSelector;
        public static Func<ModificationEntry, bool> EntryFilter;
        public static Func<ModificationEntry, string> EntryNameSelector;
        public static Func<System.Collections.Generic.List<ModificationEntry>, IEnumerable<string>> ListNamesSelector;
        public static Func<System.Collections.Generic.List<System.Collections.Generic.List<ModificationEntry>>, IEnumerable<string>> NestedNamesSelector;
        public static Action<Action> ActionInvoker;

        public DelegateCache()
        {
        }

        internal bool IsNotRelationship(ObjectStateEntry i)
        {
            return i.IsRelationship == false;
        }

        internal BitArray GetBitArray(ObjectStateEntry i)
        {
            // The value from rowUnwrapper must be a BitArray, or the cast throws
            // InvalidCastException.
            return (BitArray)BulkSaver.rowUnwrapper.Invoke(i);
        }

        internal string GetClauseName(DbModificationClause i)
        {
            // Clauses that are not set clauses, or whose targets are not property expressions,
            // throw InvalidCastException.
            return ((DbPropertyExpression)((DbSetClause)i).Property).Property.Name;
        }

        internal string GetPairKey(KeyValuePair<string, object> i)
        {
            return i.Key;
        }

        internal string GetPropertyName(EdmProperty i)
        {
            return i.Name;
        }

        /// <summary>
        /// Flattens a list of entry lists into one sequence of column names through GetNames. The
        /// result is lazy, so filtering and selection run only when it is enumerated.
        /// </summary>
        internal IEnumerable<string> SelectAllNames(System.Collections.Generic.List<System.Collections.Generic.List<ModificationEntry>> i)
        {
            // The static field is copied to a local and assigned back only when it is null, so the
            // delegate is built on the first call and reused after that.
            var selector = ListNamesSelector;
            if (selector == null)
            {
                selector = new Func<System.Collections.Generic.List<ModificationEntry>, IEnumerable<string>>(Instance.GetNames);
                ListNamesSelector = selector;
            }

            return i.SelectMany(selector);
        }

        /// <summary>
        /// Drops entries whose Kind is 3 and returns the ColumnName of the rest in list order,
        /// keeping duplicate names.
        /// </summary>
        internal IEnumerable<string> GetNames(System.Collections.Generic.List<ModificationEntry> i)
        {
            var filter = EntryFilter;
            if (filter == null)
            {
                filter = new Func<ModificationEntry, bool>(Instance.IsNotFlaggedKind);
                EntryFilter = filter;
            }

            var entries = i.Where(filter);

            var nameSelector = EntryNameSelector;
            if (nameSelector == null)
            {
                nameSelector = new Func<ModificationEntry, string>(Instance.GetColumnName);
                EntryNameSelector = nameSelector;
            }

            return entries.Select(nameSelector);
        }

        internal bool IsNotFlaggedKind(ModificationEntry i)
        {
            return i.Kind != 3;
        }

        internal string GetColumnName(ModificationEntry i)
        {
            return i.ColumnName;
        }

        /// <summary>
        /// Runs the action synchronously on the calling thread; a null action throws
        /// NullReferenceException.
        /// </summary>
        internal void RunAction(Action i)
        {
            i();
        }
    }

    /// <summary>
    /// Collects entry key values into a SortedSet of T0; Values must be assigned before AddValue
    /// runs.
    /// </summary>
    sealed class ReadyQueue<T0>
    {
        public System.Collections.Generic.SortedSet<T0> Values;
        public Action<ModificationEntry> Adder;

        public ReadyQueue()
        {
        }

        internal void AddValue(ModificationEntry i)
        {
            // Unboxing KeyValue to a value-type T0 needs the exact type, so a mismatch throws
            // InvalidCastException and a null throws NullReferenceException. SortedSet.Add skips a
            // value already in the set.
            this.Values.Add((T0)i.KeyValue);
        }
    }

    /// <summary>
    /// Singleton holder for lazily stored selectors over ModificationEntry: key values, table
    /// names, and turning a group into a list.
    /// </summary>
    [global::System.Serializable]
    sealed class KeySelectors<TVertex>
    {
        public static readonly KeySelectors<TVertex> Instance = new KeySelectors<TVertex>();
        public static Func<ModificationEntry, object> ValueSelector;
        public static Func<ModificationEntry, string> NameSelector;
        public static Func<IGrouping<string, ModificationEntry>, System.Collections.Generic.List<ModificationEntry>> GroupToList;
        public static Func<ModificationEntry, object> ValueSelectorCopy;

        public KeySelectors()
        {
        }

        internal object GetKeyValue(ModificationEntry i)
        {
            return i.KeyValue;
        }

        /// <summary>
        /// Returns TableName.
        /// </summary>
        internal string GetKeyName(ModificationEntry i)
        {
            return i.TableName;
        }

        internal System.Collections.Generic.List<ModificationEntry> ToEntryList(IGrouping<string, ModificationEntry> i)
        {
            // Materializes the group's entries through EnumerableHelper.ToList with 0 as the
            // second argument; the group key is not carried into the list.
            return EnumerableHelper.ToList<ModificationEntry>(i, 0);
        }

        /// <summary>
        /// Returns the same KeyValue as GetKeyValue.
        /// </summary>
        internal object GetValue(ModificationEntry i)
        {
            return i.KeyValue;
        }
    }

    /// <summary>
    /// Prepares one BulkOperation against the owner's DbContext. ConnectionOpened records whether
    /// it opened the connection, and OwnedTransaction holds any context transaction it began.
    /// </summary>
    sealed class BulkOperationConfigurer
    {
        public BulkSaver Owner;
        public bool ConnectionOpened;
        public System.Data.Entity.DbContextTransaction OwnedTransaction;

        public BulkOperationConfigurer()
        {
        }

        /// <summary>
        /// The order matters: the connection and transaction are cleared, then the logger, the
        /// global BulkOperationBuilder and the owner's ConfigureOperation run. So either callback
        /// may set a connection, transaction or timeout, and the owner callback can override the
        /// global one.
        /// </summary>
        internal void ConfigureOperation(BulkOperation i)
        {
            // Because both start as null, only a callback or the branches below can supply them. A
            // connection set by a callback skips the whole connection block at the end, including
            // opening and enlistment.
            i.Connection = null;
            i.Transaction = null;

            DbContextExtensions.AttachLogger(i, Owner.dbContext);

            if (EntityFrameworkManager.BulkOperationBuilder != null)
            {
                EntityFrameworkManager.BulkOperationBuilder.Invoke(i);
            }

            if (Owner.ConfigureOperation != null)
            {
                Owner.ConfigureOperation.Invoke(i);
            }

            // Use the context command timeout when no batch timeout is set
            if (i.BatchTimeout == 0)
            {
                // Reached only when no callback set a timeout. With a CommandTimeout of 30 and a
                // ConnectionTimeout of 15, max(120, 30) = 120 and then max(120, 15) = 120; with
                // 300 and 600 it becomes 600. A null CommandTimeout leaves BatchTimeout at 0.
                var commandTimeout = Owner.dbContext.Database.CommandTimeout;
                if (commandTimeout.HasValue)
                {
                    if (commandTimeout.Value != 0)
                    {
                        i.BatchTimeout = Math.Max(120, commandTimeout.Value);
                        i.BatchTimeout = Math.Max(i.BatchTimeout, Owner.dbContext.Database.Connection.ConnectionTimeout);
                    }
                    else
                    {
                        // A CommandTimeout of 0 leaves BatchTimeout at 0 and sets the flag instead
                        // of raising the timeout to at least 120.
                        i.HasNoTimeoutOverride = true;
                    }
                }
            }

            // Assign connection if null and try to take the current transaction if found
            if (i.Connection == null)
            {
                // The type names pick out wrapping connection types. Each flag also needs the
                // unwrapped inner connection to be a SqlConnection, so a wrapper around another
                // provider falls through to the plain branch.
                var profilerApi = Owner.dbContext.Database.Connection.GetType().FullName;
                bool glimpse = Owner.dbContext.Database.Connection.GetType().Name == "GlimpseDbConnection" && ConnectionFactory.UnwrapInnerConnection(Owner.dbContext.Database.Connection) is SqlConnection;

                bool profiledConnection = profilerApi.Contains("StackExchange.Profiling.Data.ProfiledDbConnection") && ConnectionFactory.UnwrapWrappedConnection(Owner.dbContext.Database.Connection) is SqlConnection;
                bool ninjaTraceConnection = profilerApi.StartsWith("HibernatingRhinos.Profiler.Appender", StringComparison.InvariantCulture) && ConnectionFactory.UnwrapInnerConnectionOrInner(Owner.dbContext.Database.Connection) is SqlConnection;

                // The branch order sets precedence when more than one flag is true. Each branch
                // unwraps the connection and, if there is one, the context's store transaction
                // with the matching helper, so both come from the same inner connection.
                if (glimpse)
                {
                    i.Connection = ConnectionFactory.UnwrapInnerConnection(Owner.dbContext.Database.Connection);
                    if (DatabaseExtensions2.GetStoreTransaction(Owner.dbContext.Database) != null)
                    {
                        i.Transaction = ControlFlowHelper.UnwrapStoreTransaction(DatabaseExtensions2.GetStoreTransaction(Owner.dbContext.Database));
                    }
                }
                else if (ninjaTraceConnection)
                {
                    i.Connection = ConnectionFactory.UnwrapInnerConnectionOrInner(Owner.dbContext.Database.Connection);
                    if (DatabaseExtensions2.GetStoreTransaction(Owner.dbContext.Database) != null)
                    {
                        i.Transaction = ControlFlowHelper.UnwrapInnerTransaction(DatabaseExtensions2.GetStoreTransaction(Owner.dbContext.Database));
                    }
                }
                else if (profiledConnection)
                {
                    i.Connection = ConnectionFactory.UnwrapWrappedConnection(Owner.dbContext.Database.Connection);
                    if (DatabaseExtensions2.GetStoreTransaction(Owner.dbContext.Database) != null)
                    {
                        i.Transaction = ControlFlowHelper.UnwrapWrappedTransaction(DatabaseExtensions2.GetStoreTransaction(Owner.dbContext.Database));
                    }
                }
                else
                {
                    // A plain connection uses the context's connection and store transaction as
                    // they are, and the transaction may be null.
                    i.Connection = Owner.dbContext.Database.Connection;
                    i.Transaction = DatabaseExtensions2.GetStoreTransaction(Owner.dbContext.Database);
                }

                // ConnectionOpened is set before the open call, so it stays true even if that call
                // throws; only a Closed state leads to opening.
                if (i.Connection.State == System.Data.ConnectionState.Closed)
                {
                    this.ConnectionOpened = true;
                    DbContextExtensions.OpenIfContextConnection(i.Connection, Owner.dbContext);
                }

                // Handle connection transaction
                if (i.Transaction == null)
                {
                    // With no transaction and UseInternalTransaction on, the connection joins an
                    // ambient System.Transactions transaction when possible. If enlisting throws
                    // for any reason, or there is no ambient transaction, a context transaction
                    // with the operation's IsolationLevel is begun and kept in OwnedTransaction.
                    if (i.UseInternalTransaction)
                    {
                        var transaction = System.Transactions.Transaction.Current;
                        if (transaction != null)
                        {
                            try
                            {
                                i.Connection.EnlistTransaction(transaction);
                            }
                            catch
                            {
                                // Create our internal context
                                OwnedTransaction = DatabaseExtensions.BeginTransaction(Owner.dbContext.Database, i.IsolationLevel);
                            }
                        }
                        else
                        {
                            // Create our internal context
                            OwnedTransaction = DatabaseExtensions.BeginTransaction(Owner.dbContext.Database, i.IsolationLevel);
                        }

                        // The store transaction is read again after enlisting or beginning, using
                        // the same unwrap helper that was chosen for the connection.
                        if (glimpse)
                        {
                            i.Transaction = ControlFlowHelper.UnwrapStoreTransaction(DatabaseExtensions2.GetStoreTransaction(Owner.dbContext.Database));
                        }
                        else if (ninjaTraceConnection)
                        {
                            i.Transaction = ControlFlowHelper.UnwrapInnerTransaction(DatabaseExtensions2.GetStoreTransaction(Owner.dbContext.Database));
                        }
                        else if (profiledConnection)
                        {
                            i.Transaction = ControlFlowHelper.UnwrapWrappedTransaction(DatabaseExtensions2.GetStoreTransaction(Owner.dbContext.Database));
                        }
                        else
                        {
                            i.Transaction = DatabaseExtensions2.GetStoreTransaction(Owner.dbContext.Database);
                        }

                        // Returning here skips the ambient enlistment below, which this branch has
                        // already handled.
                        return;
                    }
                }

                // Reached when a transaction is already set or UseInternalTransaction is off. The
                // connection joins any ambient transaction, and an enlistment failure is rethrown
                // to the caller.
                var currentTransaction = System.Transactions.Transaction.Current;
                if (currentTransaction != null)
                {
                    try
                    {
                        i.Connection.EnlistTransaction(currentTransaction);
                    }
                    catch (Exception exception)
                    {
                        throw exception;
                    }
                }
            }
        }
    }
}

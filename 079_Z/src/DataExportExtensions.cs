/*
 * Turns in-memory entity collections into ADO.NET shapes (an IDataReader, a DataTable or a
 * DataSet) laid out by the Entity Framework conceptual model of a DbContext. It also offers
 * helpers that reach the DbContext behind a query or ObjectContext and that run a command through
 * EF interception. Every builder first resolves a CLR type or an entity name to a SchemaEntityType
 * by simple Name, then checks inheritance rules before building columns. Reader builds keep their
 * inputs in a private state object whose methods become the reader's row-loading and value
 * delegates, so rows are produced as the reader advances. Table builds fill rows up front, then
 * replace DbGeometry, DbGeography and HierarchyId columns with converted values.
 */
using Z.EntityFramework.Extensions.Core;
using Z.EntityFramework.Extensions.Core.Mapping;
using Z.EntityFramework.Extensions.Core.SchemaObjectModel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Infrastructure.Interception;
using System.Data.Entity.Spatial;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Extension methods on DbContext, IQueryable and ObjectContext; the nested private classes at the
/// end hold the per-call values that the predicates and delegates read.
/// </summary>
internal static class DataExportExtensions
{
    /// <summary>
    /// Each of the five As... methods below wraps the given context in a new object of its return
    /// type on every call; nothing is cached here.
    /// </summary>
    public static DefaultConnectionFactory AsBulkInsert(this System.Data.Entity.DbContext context)
    {
        return new DefaultConnectionFactory(context);
    }

    public static SecondaryConnectionFactory AsBulkDelete(this System.Data.Entity.DbContext context)
    {
        return new SecondaryConnectionFactory(context);
    }

    public static QuaternaryConnectionFactory AsBulkUpdate(this System.Data.Entity.DbContext context)
    {
        return new QuaternaryConnectionFactory(context);
    }

    public static SqlConnectionFactory AsBulkMerge(this System.Data.Entity.DbContext context)
    {
        return new SqlConnectionFactory(context);
    }

    public static FallbackConnectionFactory AsBulkSync(this System.Data.Entity.DbContext context)
    {
        return new FallbackConnectionFactory(context);
    }

    /// <summary>
    /// DbContext implements IObjectContextAdapter explicitly, so this cast is how the underlying
    /// ObjectContext is reached.
    /// </summary>
    public static ObjectContext GetObjectContext(this System.Data.Entity.DbContext context)
    {
        return ((IObjectContextAdapter)context).ObjectContext;
    }

    /// <summary>
    /// Uses the static type T0 as the entity type; when T0 is object, BuildDataReader takes the
    /// runtime type of the first item instead.
    /// </summary>
    public static System.Data.IDataReader ToDataReader<T0>(this System.Data.Entity.DbContext context,
        System.Collections.Generic.IEnumerable<T0> items)
    {
        System.Type entityType = typeof (T0);
        System.Data.IDataReader reader = BuildDataReader<T0>(context, items, entityType, null, false, false, null, false);
        return reader;
    }

    public static System.Data.IDataReader ToDataReaderByType<T0>
    (
        this System.Data.Entity.DbContext context,
        System.Collections.Generic.IEnumerable<T0> items,
        System.Type entityType,
        bool includeNulls = false,
        bool includeEntityColumn = false
    )
    {
        System.Data.IDataReader reader = BuildDataReader<T0>(context, items, entityType, null, includeNulls, includeEntityColumn, null, false);
        return reader;
    }

    /// <summary>
    /// Looks the conceptual type up by entity name rather than by CLR type; passing "Object" makes
    /// the name come from the first item.
    /// </summary>
    public static System.Data.IDataReader ToDataReaderByName<T0>
    (
        this System.Data.Entity.DbContext context,
        System.Collections.Generic.IEnumerable<T0> items,
        string entityName,
        bool includeNulls = false,
        bool includeEntityColumn = false
    )
    {
        System.Data.IDataReader reader = BuildNamedDataReader<T0>(context, items, entityName, null, includeNulls, includeEntityColumn, null, false);
        return reader;
    }

    /// <summary>
    /// Same as ToDataReader, but passes extra values through to the row builder and lets the caller
    /// ask for null columns.
    /// </summary>
    internal static System.Data.IDataReader BuildDataReaderFromObjects<T0>
    (
        this System.Data.Entity.DbContext context,
        System.Collections.Generic.IEnumerable<T0> items,
        System.Collections.Generic.List<object> extraValues,
        bool includeNulls = false
    )
    {
        System.Type entityType = typeof (T0);
        System.Data.IDataReader reader = BuildDataReader<T0>(context, items, entityType, extraValues, includeNulls, false, null, false);
        return reader;
    }

    /// <summary>
    /// Builds a MappedDataReader3 over items. It resolves the CLR type (object means the first
    /// item's type), unwraps EF proxy types with GetObjectType, and finds the conceptual entity
    /// with the same simple Name. It rejects a TPC type with no base type and a TPH list whose
    /// items are not all one type. It then adds mapped columns, the optional zzz_entity column and
    /// the spatial column list, and finally hooks up the delegates. An empty list with entity type
    /// object yields an empty reader without touching the model.
    /// </summary>
    internal static System.Data.IDataReader BuildDataReader<T0>
    (
        this System.Data.Entity.DbContext context,
        System.Collections.Generic.IEnumerable<T0> items,
        System.Type entityType,
        System.Collections.Generic.List<object> extraValues,
        bool includeNulls = false,
        bool includeEntityColumn = false,
        System.Collections.Generic.List<string> columnNames = null,
        bool includeInherited = false
    )
    {
        // The state object holds everything the reader's delegates need later, because they run
        // only when the reader is read, after this method has returned.
        DataExportExtensions.ReaderBuildState<T0> state = new DataExportExtensions.ReaderBuildState<T0>();
        state.EntityType = entityType;
        state.Context = context;
        state.ExtraValues = extraValues;
        state.IncludeNulls = includeNulls;
        state.ColumnNames = columnNames;
        state.IncludeInherited = includeInherited;
        if (state.EntityType == null)
            throw new System.Exception("Type cannot be null");

        // Working on a List lets the count size the reader and lets the delegates address items by
        // row number.
        state.Items = EnumerableHelper.ToList<T0>(items, 0);
        if (state.EntityType == typeof (object))
        {
            // Without items there is no runtime type to pick, so an empty reader is returned
            // instead of throwing.
            if (state.Items.Count == 0)
                return new MappedDataReader3();

            T0 first = state.Items[0];
            state.EntityType = first.GetType();
        }

        // GetObjectType maps an EF proxy type back to its entity type, so a proxied item still
        // finds its conceptual type; for example, a proxy subclass of Order resolves to Order.
        state.EntityType = System.Data.Entity.Core.Objects.ObjectContext.GetObjectType(state.EntityType);
        // Find returns the first entity type whose Name equals the CLR type's Name; the namespace
        // plays no part in the match.
        SchemaEntityType conceptualType = DbContextExtensions.GetModel(state.Context).ConceptualModel.EntityTypes.Find
        (
            new System.Predicate<SchemaEntityType>(state.MatchesEntityName)
        );

        state.ConceptualType = conceptualType;
        if (state.ConceptualType == null)
            throw new System.Exception
            (
                string.Format("Conceptual entity type not found: {0}.", state.EntityType.Name)
            );

        // A TPC type without a base type cannot be written as one table here; the message points
        // to ToDataSet with inheritance instead.
        if (state.ConceptualType.IsTPC)
            if (state.ConceptualType.BaseType == null)
                throw new System.Exception
                (
                    "TPC base type is invalid for method \"ToDataTable\", use method \"ToDataSet\" and include inheritance instead."
                );

        // IsProxyType is true for any item whose unwrapped type differs from EntityType, so one
        // derived-type item in a TPH list, such as a Manager among Employees, makes the whole call
        // throw.
        if (state.ConceptualType.IsTPH)
            if (System.Linq.Enumerable.Any<T0>(state.Items, new System.Func<T0, bool>(state.IsProxyType)))
                throw new System.Exception
                (
                    string.Format("All TPH entity must be from the same type: {0}", state.EntityType.Name)
                );

        // The reader is sized by the item count. It must be stored in state before any row is set,
        // because SetCellValue reads state.Reader.
        state.Reader = new MappedDataReader3(state.Items.Count);
        BulkMappingHelper.CollectMappedColumns(state.Reader, state.ConceptualType, state.IncludeNulls, state.ColumnNames, state.IncludeInherited);
        // The zzz_entity column, when requested, is added after all mapped columns, so it comes
        // last among them.
        if (includeEntityColumn)
            state.Reader.Columns.Add(new ColumnDefinition("zzz_entity", typeof (object)));

        // This runs after every column exists, so all geometry, geography and hierarchy columns
        // are seen; the object-typed zzz_entity column is never picked up.
        CollectSpatialColumns(state.Reader, state.Context);
        // RowLoader builds the current row from reader.currentIndex, ValueGetter returns the
        // source item for a row, and ValueSetter writes a value back into that item through the
        // reader's column reference.
        state.Reader.RowLoader = new System.Func<MappedDataReader3, RowValues>(state.BuildRows);
        state.Reader.ValueGetter = new System.Func<int, object>(state.GetItem);
        state.Reader.ValueSetter = new System.Action<int, string, object>(state.SetCellValue);
        return state.Reader;
    }

    /// <summary>
    /// Name-based twin of BuildDataReader. It looks the conceptual type up by EntityName and skips
    /// the TPH same-type check that BuildDataReader performs, so a mixed TPH list is not rejected
    /// here.
    /// </summary>
    internal static System.Data.IDataReader BuildNamedDataReader<T0>
    (
        this System.Data.Entity.DbContext context,
        System.Collections.Generic.IEnumerable<T0> items,
        string entityName,
        System.Collections.Generic.List<object> extraValues,
        bool includeNulls = false,
        bool includeEntityColumn = false,
        System.Collections.Generic.List<string> columnNames = null,
        bool includeInherited = false
    )
    {
        DataExportExtensions.NamedReaderState<T0> state = new DataExportExtensions.NamedReaderState<T0>();
        state.EntityName = entityName;
        state.Context = context;
        state.ExtraValues = extraValues;
        state.IncludeNulls = includeNulls;
        state.ColumnNames = columnNames;
        state.IncludeInherited = includeInherited;
        if (state.EntityName == null)
            throw new System.Exception("Type cannot be null");

        state.Items = EnumerableHelper.ToList<T0>(items, 0);
        // typeof(object).Name is "Object", so only that exact name makes the name come from the
        // first item's unwrapped runtime type.
        if (state.EntityName == typeof (object).Name)
        {
            if (state.Items.Count == 0)
                return new MappedDataReader3();

            T0 first = state.Items[0];
            System.Type firstType = first.GetType();
            state.EntityName = System.Data.Entity.Core.Objects.ObjectContext.GetObjectType(firstType).Name;
        }

        SchemaEntityType conceptualType = DbContextExtensions.GetModel(state.Context).ConceptualModel.EntityTypes.Find
        (
            new System.Predicate<SchemaEntityType>(state.MatchesEntityName)
        );

        state.ConceptualType = conceptualType;
        if (state.ConceptualType == null)
            throw new System.Exception
            (
                string.Format("Conceptual entity type not found: {0}.", state.EntityName)
            );

        if (state.ConceptualType.IsTPC)
            if (state.ConceptualType.BaseType == null)
                throw new System.Exception
                (
                    "TPC base type is invalid for method \"ToDataTable\", use method \"ToDataSet\" and include inheritance instead."
                );

        state.Reader = new MappedDataReader3(state.Items.Count);
        BulkMappingHelper.CollectMappedColumns(state.Reader, state.ConceptualType, state.IncludeNulls, state.ColumnNames, state.IncludeInherited);
        if (includeEntityColumn)
            state.Reader.Columns.Add(new ColumnDefinition("zzz_entity", typeof (object)));

        CollectSpatialColumns(state.Reader, state.Context);
        state.Reader.RowLoader = new System.Func<MappedDataReader3, RowValues>(state.BuildRows);
        state.Reader.ValueSetter = new System.Action<int, string, object>(state.SetCellValue);
        state.Reader.ValueGetter = new System.Func<int, object>(state.GetItem);
        return state.Reader;
    }

    /// <summary>
    /// Records on the reader which of its columns hold DbGeometry, DbGeography or HierarchyId
    /// values, matching on the CLR type's simple name. The first such column triggers a provider
    /// check: a command is created from the context, and if its type is named PgSqlCommand the
    /// method returns at once and leaves reader.extraColumns unchanged. Otherwise every such column
    /// is listed and the list is stored in extraColumns, which is empty when no column matched.
    /// </summary>
    internal static void CollectSpatialColumns(MappedDataReader3 reader, System.Data.Entity.DbContext context)
    {
        System.Data.Common.DbCommand command;
        command = null;
        System.Collections.Generic.List<ColumnDefinition> spatialColumns = new System.Collections.Generic.List<ColumnDefinition>();
        System.Nullable<bool> isPgSql = null;
        using (System.Collections.Generic.IEnumerator<ColumnDefinition> enumerator = reader.Columns.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                ColumnDefinition column = enumerator.Current;
                // The nested ifs skip every column whose type name is none of the three.
                if (column.DataType.Name != "DbGeometry")
                    if (column.DataType.Name != "DbGeography")
                        if (column.DataType.Name != "HierarchyId")
                            continue;

                // isPgSql stays null until the first spatial column, so a command is created at
                // most once, and only when such a column exists.
                if (!isPgSql.HasValue)
                {
                    command = EfQueryExtensions.CreateCommand(GetObjectContext(context));
                    isPgSql = new System.Nullable<bool>(command.GetType().Name == "PgSqlCommand");
                    if (isPgSql.Value)
                        return;
                }

                spatialColumns.Add(column);
            }
        }

        // When any such column was listed and EntityFrameworkManager reports the SQL type assembly
        // as not ready, the call fails before the list is stored.
        if (spatialColumns.Count > 0)
            if (!Z.EntityFramework.Extensions.EntityFrameworkManager.IsSqlTypeAssemblyReady)
                throw new System.Exception
                (
                    "SqlTypeAssembly could not be resolved. Please report us error to help us to fix this issue (support@vendor.example)."
                );

        reader.extraColumns = spatialColumns;
    }

    /// <summary>
    /// Without inheritance, the DataSet holds the single table that ToDataTableByType builds for
    /// T0.
    /// </summary>
    public static System.Data.DataSet ToDataSet<T0>(this System.Data.Entity.DbContext context,
        System.Collections.Generic.IEnumerable<T0> items)
    {
        System.Type entityType = typeof (T0);
        System.Data.DataSet dataSet = BuildDataSet<T0>(context, items, entityType, false);
        return dataSet;
    }

    /// <summary>
    /// Passing true for includeInheritance splits the items into one table per runtime type when
    /// the entity uses an inheritance mapping.
    /// </summary>
    public static System.Data.DataSet ToDataSetWithFlag<T0>
    (
        this System.Data.Entity.DbContext context,
        System.Collections.Generic.IEnumerable<T0> items,
        bool includeInheritance
    )
    {
        System.Type entityType = typeof (T0);
        System.Data.DataSet dataSet = BuildDataSet<T0>(context, items, entityType, includeInheritance);
        return dataSet;
    }

    /// <summary>
    /// Builds a DataSet of DataTables. Without inheritance it holds one table for entityType. With
    /// inheritance, a type mapped as TPC, TPH or TPT is split: items are grouped by unwrapped
    /// runtime type and each group becomes a table through ToDataTableByType. For TPT, one more
    /// table is built from all items, using the base type of the first listed type. Example: items
    /// typed A, B, A give types [A, B], a table A with two rows and a table B with one; under TPT,
    /// a third table for A's base type holds all three.
    /// </summary>
    public static System.Data.DataSet BuildDataSet<T0>
    (
        this System.Data.Entity.DbContext context,
        System.Collections.Generic.IEnumerable<T0> items,
        System.Type entityType,
        bool includeInheritance
    )
    {
        System.Data.DataSet dataSet = null;
        DataExportExtensions.TypeFilterState<T0> filterState = new DataExportExtensions.TypeFilterState<T0>();
        filterState.EntityClrType = entityType;
        dataSet = new System.Data.DataSet();
        if (!includeInheritance)
        {
            dataSet.Tables.Add(ToDataTableByType<T0>(context, items, filterState.EntityClrType, false, false));
            return dataSet;
        }

        System.Collections.Generic.List<T0> list = EnumerableHelper.ToList<T0>(items, 0);
        // An empty list with entity type object gives an empty DataSet, because no item exists to
        // supply a type.
        if (filterState.EntityClrType == typeof (object))
        {
            if (list.Count == 0)
                return dataSet;

            T0 first = list[0];
            filterState.EntityClrType = first.GetType();
        }

        // Proxy types are unwrapped before the lookup so that the name matches the conceptual
        // entity.
        filterState.EntityClrType = System.Data.Entity.Core.Objects.ObjectContext.GetObjectType(filterState.EntityClrType);
        SchemaEntityType conceptualType = DbContextExtensions.GetModel(context).ConceptualModel.EntityTypes.Find
        (
            new System.Predicate<SchemaEntityType>(filterState.MatchesEntityName)
        );

        // A type under none of the three inheritance mappings is exported as a single table, as on
        // the non-inheritance path.
        if (!conceptualType.IsTPC)
            if (!conceptualType.IsTPH)
                if (!conceptualType.IsTPT)
                {
                    dataSet.Tables.Add(ToDataTableByType<T0>(context, list, filterState.EntityClrType, false, false));
                    return dataSet;
                }

        System.Collections.Generic.List<T0> source = list;
        // The selector delegate is stored in a static field per T0 on first use and reused by
        // later calls.
        System.Func<T0, System.Type> selector = DataExportExtensions.TypeResolverCache<T0>.TypeSelector;
        if (selector == null)
        {
            selector = new System.Func<T0, System.Type>(DataExportExtensions.TypeResolverCache<T0>.Instance.ResolveType);
            DataExportExtensions.TypeResolverCache<T0>.TypeSelector = selector;
        }

        // Each distinct unwrapped runtime type among the items gets its own table below.
        System.Collections.Generic.List<System.Type> types = System.Linq.Enumerable
            .ToList<System.Type>(System.Linq.Enumerable.Distinct<System.Type>(
                System.Linq.Enumerable.Select<T0, System.Type>(source, selector)));

        using (System.Collections.Generic.List<System.Type>.Enumerator typeEnumerator = types.GetEnumerator())
        {
            while (typeEnumerator.MoveNext())
            {
                // A new TypeMatchState per type binds each Where filter to its own type; the
                // filter runs when ToDataTableByType turns the items into a list.
                DataExportExtensions.TypeMatchState<T0> matchState = new DataExportExtensions.TypeMatchState<T0>();
                matchState.ClrType = typeEnumerator.Current;
                // Each filtered group holds exactly one type, so the TPH same-type check inside
                // BuildDataTable passes for it.
                dataSet.Tables.Add(ToDataTableByType<T0>(context, System.Linq.Enumerable.Where<T0>(list, new System.Func<T0, bool>(matchState.IsOfType)),
                    matchState.ClrType, false, false));
            }
        }

        // For TPT, a table for the base type of the first listed type is added over the full list;
        // it is skipped when that type has no BaseType.
        if (conceptualType.IsTPT && types.Count > 0)
            if (types[0].BaseType != null)
                dataSet.Tables.Add(ToDataTableByType<T0>(context, list, types[0].BaseType, false, false));

        return dataSet;
    }

    /// <summary>
    /// Static-type entry point; when T0 is object, the first item's runtime type decides the table.
    /// </summary>
    public static System.Data.DataTable ToDataTable<T0>(this System.Data.Entity.DbContext context,
        System.Collections.Generic.IEnumerable<T0> items)
    {
        System.Type entityType = typeof (T0);
        System.Data.DataTable table = BuildDataTable<T0>(context, items, entityType, null, false, false);
        return table;
    }

    public static System.Data.DataTable ToDataTableByType<T0>
    (
        this System.Data.Entity.DbContext context,
        System.Collections.Generic.IEnumerable<T0> items,
        System.Type entityType,
        bool includeNulls = false,
        bool includeEntityColumn = false
    )
    {
        System.Data.DataTable table = BuildDataTable<T0>(context, items, entityType, null, includeNulls, includeEntityColumn);
        return table;
    }

    public static System.Data.DataTable ToDataTableByName<T0>
    (
        this System.Data.Entity.DbContext context,
        System.Collections.Generic.IEnumerable<T0> items,
        string entityName,
        bool includeNulls = false,
        bool includeEntityColumn = false
    )
    {
        System.Data.DataTable table = BuildDataTableByName<T0>(context, items, entityName, null, includeNulls, includeEntityColumn);
        return table;
    }

    internal static System.Data.DataTable BuildDataTableFromObjects<T0>
    (
        this System.Data.Entity.DbContext context,
        System.Collections.Generic.IEnumerable<T0> items,
        System.Collections.Generic.List<object> extraValues,
        bool includeNulls = false
    )
    {
        System.Type entityType = typeof (T0);
        System.Data.DataTable table = BuildDataTable<T0>(context, items, entityType, extraValues, includeNulls, false);
        return table;
    }

    /// <summary>
    /// Builds a filled DataTable eagerly. It resolves and checks the conceptual type the same way
    /// BuildDataReader does and names the table after that type. It then adds scalar columns
    /// through TableBuilder, optionally a zzz_entity column of type object, and writes one row per
    /// item. Finally it converts spatial and hierarchy columns in place. An empty list with entity
    /// type object returns a new DataTable with no columns.
    /// </summary>
    internal static System.Data.DataTable BuildDataTable<T0>
    (
        this System.Data.Entity.DbContext context,
        System.Collections.Generic.IEnumerable<T0> items,
        System.Type entityType,
        System.Collections.Generic.List<object> extraValues,
        bool includeNulls = false,
        bool includeEntityColumn = false
    )
    {
        DataExportExtensions.DataTableState<T0> state = new DataExportExtensions.DataTableState<T0>();
        state.ClrType = entityType;
        if (state.ClrType == null)
            throw new System.Exception("Type cannot be null");

        System.Collections.Generic.List<T0> list = EnumerableHelper.ToList<T0>(items, 0);
        if (state.ClrType == typeof (object))
        {
            if (list.Count == 0)
                return new System.Data.DataTable();

            state.ClrType = list[0].GetType();
        }

        state.ClrType = System.Data.Entity.Core.Objects.ObjectContext.GetObjectType(state.ClrType);
        SchemaEntityType conceptualType = DbContextExtensions.GetModel(context).ConceptualModel.EntityTypes.Find
        (
            new System.Predicate<SchemaEntityType>(state.MatchesEntityName)
        );

        if (conceptualType == null)
            throw new System.Exception
            (
                string.Format("Conceptual entity type not found: {0}.", state.ClrType.Name)
            );

        if (conceptualType.IsTPC)
            if (conceptualType.BaseType == null)
                throw new System.Exception
                (
                    "TPC base type is invalid for method \"ToDataTable\", use method \"ToDataSet\" and include inheritance instead."
                );

        // Any item whose unwrapped type is not exactly ClrType rejects the list; BuildDataSet
        // avoids this by passing one type per call.
        if (conceptualType.IsTPH)
            if (System.Linq.Enumerable.Any<T0>(list, new System.Func<T0, bool>(state.IsProxyType)))
                throw new System.Exception
                (
                    string.Format("All TPH entity must be from the same type: {0}", state.ClrType.Name)
                );

        System.Data.DataTable table = new System.Data.DataTable();
        // The table is named after the conceptual entity, whose Name equals the CLR type's simple
        // name.
        table.TableName = conceptualType.Name;
        TableBuilder.AddScalarColumns(table, conceptualType, includeNulls);
        if (includeEntityColumn)
            table.Columns.Add("zzz_entity", typeof (object));

        // Rows are written before ConvertSpatialColumns runs, because the conversion reads the
        // filled cells of each spatial column.
        TableBuilder.WriteEntityRows<T0>(context, list, table, conceptualType, extraValues, includeNulls);
        ConvertSpatialColumns(table);
        return table;
    }

    /// <summary>
    /// Name-based twin of BuildDataTable: "Object" takes the name from the first item's unwrapped
    /// type, and there is no TPH same-type check.
    /// </summary>
    internal static System.Data.DataTable BuildDataTableByName<T0>
    (
        this System.Data.Entity.DbContext context,
        System.Collections.Generic.IEnumerable<T0> items,
        string entityName,
        System.Collections.Generic.List<object> extraValues,
        bool includeNulls = false,
        bool includeEntityColumn = false
    )
    {
        DataExportExtensions.NamedTableState<T0> state = new DataExportExtensions.NamedTableState<T0>();
        state.EntityName = entityName;
        if (state.EntityName == null)
            throw new System.Exception("Type cannot be null");

        System.Collections.Generic.List<T0> list = EnumerableHelper.ToList<T0>(items, 0);
        if (state.EntityName == typeof (object).Name)
        {
            if (list.Count == 0)
                return new System.Data.DataTable();

            T0 first = list[0];
            System.Type firstType = first.GetType();
            state.EntityName = System.Data.Entity.Core.Objects.ObjectContext.GetObjectType(firstType).Name;
        }

        SchemaEntityType conceptualType = DbContextExtensions.GetModel(context).ConceptualModel.EntityTypes.Find
        (
            new System.Predicate<SchemaEntityType>(state.MatchesEntityName)
        );

        if (conceptualType == null)
            throw new System.Exception
            (
                string.Format("Conceptual entity type not found: {0}.", state.EntityName)
            );

        if (conceptualType.IsTPC)
            if (conceptualType.BaseType == null)
                throw new System.Exception
                (
                    "TPC base type is invalid for method \"ToDataTable\", use method \"ToDataSet\" and include inheritance instead."
                );

        System.Data.DataTable table = new System.Data.DataTable();
        table.TableName = conceptualType.Name;
        TableBuilder.AddScalarColumns(table, conceptualType, includeNulls);
        if (includeEntityColumn)
            table.Columns.Add("zzz_entity", typeof (object));

        TableBuilder.WriteEntityRows<T0>(context, list, table, conceptualType, extraValues, includeNulls);
        ConvertSpatialColumns(table);
        return table;
    }

    /// <summary>
    /// Replaces each DbGeometry, DbGeography or HierarchyId column with an object-typed column of
    /// the same name, holding values from the matching EntityFrameworkManager converter. Matches
    /// are gathered into a list before any column is added or removed, so the first loop never sees
    /// the collection change. For each match, a working column named ZZZWorking_ plus the column
    /// name is added and filled row by row, with DBNull kept as DBNull. The original is then
    /// removed and the working column renamed; for example, Location becomes ZZZWorking_Location,
    /// then Location again, now as the last column.
    /// </summary>
    internal static void ConvertSpatialColumns(System.Data.DataTable table)
    {
        System.Collections.Generic.List<System.Data.DataColumn> spatialColumns =
            new System.Collections.Generic.List<System.Data.DataColumn>();
        System.Collections.IEnumerator enumerator = table.Columns.GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                System.Data.DataColumn column = (System.Data.DataColumn)enumerator.Current;
                if (column.DataType.Name != "DbGeometry")
                    if (column.DataType.Name != "DbGeography")
                        if (column.DataType.Name != "HierarchyId")
                            continue;

                spatialColumns.Add(column);
            }
        }
        finally
        {
            System.IDisposable disposable = enumerator as System.IDisposable;
            if (disposable != null)
                disposable.Dispose();
        }

        if (spatialColumns.Count > 0)
        {
            // The converters are reached only when the SQL type assembly is ready, so a missing
            // assembly fails before any column is touched.
            if (!Z.EntityFramework.Extensions.EntityFrameworkManager.IsSqlTypeAssemblyReady)
                throw new System.Exception
                (
                    "SqlTypeAssembly could not be resolved. Please report us error to help us to fix this issue (support@vendor.example)."
                );

            using (System.Collections.Generic.List<System.Data.DataColumn>.Enumerator columnEnumerator = spatialColumns.GetEnumerator())
            {
                while (columnEnumerator.MoveNext())
                {
                    System.Data.DataColumn column = columnEnumerator.Current;
                    string workingName = "ZZZWorking_" + column.ColumnName;
                    System.Data.DataColumn workingColumn = table.Columns.Add(workingName, typeof (object));
                    // The enumerator variable from the column scan is reused here to walk the
                    // table's rows.
                    enumerator = table.Rows.GetEnumerator();
                    try
                    {
                        while (enumerator.MoveNext())
                        {
                            System.Data.DataRow row = (System.Data.DataRow)enumerator.Current;
                            object value = row[column];
                            object converted;
                            // Any value that is neither DbGeometry nor HierarchyId falls to the
                            // geography branch, which the first loop limits to DbGeography.
                            if (value != System.DBNull.Value)
                            {
                                if (column.DataType.Name == "DbGeometry")
                                {
                                    System.Data.Entity.Spatial.DbGeometry geometry = (System.Data.Entity.Spatial.DbGeometry)value;
                                    converted = Z.EntityFramework.Extensions.EntityFrameworkManager.GeometryConverter.Invoke(geometry);
                                }
                                else if (column.DataType.Name == "HierarchyId")
                                {
                                    System.Data.Entity.Hierarchy.HierarchyId hierarchyId = (System.Data.Entity.Hierarchy.HierarchyId)
                                        value;

                                    converted = Z.EntityFramework.Extensions.EntityFrameworkManager.HierarchyIdConverter.Invoke(hierarchyId);
                                }
                                else
                                {
                                    System.Data.Entity.Spatial.DbGeography geography = (System.Data.Entity.Spatial.DbGeography)value;
                                    converted = Z.EntityFramework.Extensions.EntityFrameworkManager.GeographyConverter.Invoke(geography);
                                }
                            }
                            else
                            {
                                converted = System.DBNull.Value;
                            }

                            row[workingColumn] = converted;
                        }
                    }
                    finally
                    {
                        System.IDisposable rowDisposable = enumerator as System.IDisposable;
                        if (rowDisposable != null)
                            rowDisposable.Dispose();
                    }

                    // The original column must be removed before the rename, because a DataTable
                    // does not allow two columns with the same name.
                    table.Columns.Remove(column);
                    workingColumn.ColumnName = column.ColumnName;
                }
            }
        }
    }

    /// <summary>
    /// Finds the DbContext behind a LINQ query. An ObjectQuery is used directly; a DbQuery is
    /// unwrapped by reflection through its InternalQuery property and then that object's
    /// ObjectQuery property. Each missing link throws the same message. The ObjectQuery's
    /// ObjectContext is then mapped back to a DbContext.
    /// </summary>
    public static System.Data.Entity.DbContext GetDbContextFromQuery<T0>(this System.Linq.IQueryable<T0> query) where T0 : class
    {
        ObjectQuery<T0> objectQuery = query as ObjectQuery<T0>;
        if (objectQuery == null)
        {
            DbQuery<T0> dbQuery = query as DbQuery<T0>;
            if (dbQuery == null)
                throw new System.Exception
                (
                    "Could not find the context from the IQueryable expression. Are you sure this is coming from an Entity Framework Context?"
                );

            // Public and non-public instance members are both searched, so the lookup works
            // whatever the property's visibility.
            PropertyInfo internalQueryProperty = dbQuery.GetType()
                .GetProperty("InternalQuery", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);

            if (internalQueryProperty == null)
                throw new System.Exception
                (
                    "Could not find the context from the IQueryable expression. Are you sure this is coming from an Entity Framework Context?"
                );

            object internalQuery = internalQueryProperty.GetValue(dbQuery, null);
            PropertyInfo objectQueryProperty = internalQuery.GetType()
                .GetProperty("ObjectQuery", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);

            if (objectQueryProperty == null)
                throw new System.Exception
                (
                    "Could not find the context from the IQueryable expression. Are you sure this is coming from an Entity Framework Context?"
                );

            objectQuery = objectQueryProperty.GetValue(internalQuery, null) as ObjectQuery<T0>;
            if (objectQuery == null)
                throw new System.Exception
                (
                    "Could not find the context from the IQueryable expression. Are you sure this is coming from an Entity Framework Context?"
                );
        }

        // The result can be null when the ObjectContext yields no DbContext; see
        // GetDbContextFromObjectContext.
        return objectQuery.Context.GetDbContextFromObjectContext();
    }

    /// <summary>
    /// Reads the ObjectContext's InterceptionContext property by reflection and returns the first
    /// DbContext listed there. It returns null when the value is not a DbInterceptionContext or
    /// lists no context.
    /// </summary>
    public static System.Data.Entity.DbContext GetDbContextFromObjectContext(this ObjectContext objectContext)
    {
        DbInterceptionContext interceptionContext = objectContext.GetType()
            .GetProperty("InterceptionContext", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
            .GetValue(objectContext, null) as DbInterceptionContext;

        if (interceptionContext == null)
            return null;

        return System.Linq.Enumerable.FirstOrDefault<System.Data.Entity.DbContext>(interceptionContext.DbContexts);
    }

    /// <summary>
    /// Non-throwing variant: it also returns false when DbContexts is null, and returns true only
    /// when a DbContext was found.
    /// </summary>
    internal static bool TryGetDbContext(this ObjectContext objectContext, out System.Data.Entity.DbContext context)
    {
        context = null;
        DbInterceptionContext interceptionContext = objectContext.GetType()
            .GetProperty("InterceptionContext", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
            .GetValue(objectContext, null) as DbInterceptionContext;

        if (interceptionContext == null || interceptionContext.DbContexts == null)
            return false;

        context = System.Linq.Enumerable.FirstOrDefault<System.Data.Entity.DbContext>(interceptionContext.DbContexts);
        return context != null;
    }

    /// <summary>
    /// Runs a non-query command through DbInterception, so registered interceptors see it, using
    /// the context's interception context. The connection is opened only when it is not Open, and
    /// it is closed afterwards only in that case, so a connection the caller opened stays open.
    /// </summary>
    internal static async System.Threading.Tasks.Task<int> ExecuteNonQueryAsync
    (
        this System.Data.Entity.DbContext context,
        System.Data.Common.DbCommand command,
        System.Threading.CancellationToken cancellationToken
    )
    {
        // The flag is set before opening, so the finally block also handles an open that fails.
        bool openedConnection = false;
        try
        {
            if (context.Database.Connection.State != System.Data.ConnectionState.Open)
            {
                openedConnection = true;
                await context.Database.Connection.OpenAsync(cancellationToken).ConfigureAwait(false);
            }

            DbCommandInterceptionContext interceptionContext =
                new DbCommandInterceptionContext(EfQueryExtensions.GetInterceptionContext(GetObjectContext(context)));

            return await DbInterception.Dispatch.Command.NonQueryAsync(command, interceptionContext, cancellationToken).ConfigureAwait(false);
        }
        finally
        {
            // The state check avoids closing a connection that is already Closed, for example
            // after a failed open.
            if (openedConnection)
                if (context.Database.Connection.State != System.Data.ConnectionState.Closed)
                    context.Database.Connection.Close();
        }
    }

    /// <summary>
    /// Synchronous twin of ExecuteNonQueryAsync with the same open-and-close rule; it returns the
    /// count from the dispatched NonQuery.
    /// </summary>
    internal static int ExecuteNonQuery(this System.Data.Entity.DbContext context, System.Data.Common.DbCommand command)
    {
        bool openedConnection = false;
        try
        {
            if (context.Database.Connection.State != System.Data.ConnectionState.Open)
            {
                openedConnection = true;
                context.Database.Connection.Open();
            }

            DbCommandInterceptionContext interceptionContext = new DbCommandInterceptionContext(EfQueryExtensions.GetInterceptionContext(GetObjectContext(context)));
            return DbInterception.Dispatch.Command.NonQuery(command, interceptionContext);
        }
        finally
        {
            if (openedConnection)
                if (context.Database.Connection.State != System.Data.ConnectionState.Closed)
                    context.Database.Connection.Close();
        }
    }

    /// <summary>
    /// Captured state for BuildDataReader. Its methods serve as the Find predicate, the TPH check
    /// and the reader's three delegates, all indexing the same Items list.
    /// </summary>
    private sealed class ReaderBuildState<T0>
    {
        public System.Type EntityType;
        public System.Data.Entity.DbContext Context;
        public System.Collections.Generic.List<T0> Items;
        public SchemaEntityType ConceptualType;
        public System.Collections.Generic.List<object> ExtraValues;
        public bool IncludeNulls;
        public System.Collections.Generic.List<string> ColumnNames;
        public bool IncludeInherited;
        public MappedDataReader3 Reader;

        /// <summary>
        /// Compares simple names only, so namespaces are ignored.
        /// </summary>
        internal bool MatchesEntityName(SchemaEntityType schemaType)
        {
            return schemaType.Name == EntityType.Name;
        }

        /// <summary>
        /// True when the item's unwrapped runtime type is not exactly EntityType; a derived type
        /// counts as different.
        /// </summary>
        internal bool IsProxyType(T0 item)
        {
            return System.Data.Entity.Core.Objects.ObjectContext.GetObjectType(item.GetType()) != EntityType;
        }

        /// <summary>
        /// Called by the reader for each row; reader.currentIndex tells BuildEntityRow which item
        /// to use.
        /// </summary>
        internal RowValues BuildRows(MappedDataReader3 reader)
        {
            return BulkMappingHelper.BuildEntityRow<T0>(Context, Items, reader, ConceptualType, reader.currentIndex, ExtraValues, IncludeNulls, ColumnNames, IncludeInherited);
        }

        /// <summary>
        /// Writes the value into the item at index through the reader's column reference for
        /// columnName, so the source object itself is updated.
        /// </summary>
        internal void SetCellValue(int index, string columnName, object value)
        {
            T0 item = Items[index];
            Reader.GetColumnReference(columnName).SetValue(item, value);
        }

        internal object GetItem(int index)
        {
            return Items[index];
        }
    }

    /// <summary>
    /// Same role as ReaderBuildState for BuildNamedDataReader, keyed by EntityName instead of a CLR
    /// type, with no TPH check method.
    /// </summary>
    private sealed class NamedReaderState<T0>
    {
        public string EntityName;
        public System.Data.Entity.DbContext Context;
        public System.Collections.Generic.List<T0> Items;
        public SchemaEntityType ConceptualType;
        public System.Collections.Generic.List<object> ExtraValues;
        public bool IncludeNulls;
        public System.Collections.Generic.List<string> ColumnNames;
        public bool IncludeInherited;
        public MappedDataReader3 Reader;

        internal bool MatchesEntityName(SchemaEntityType schemaType)
        {
            return schemaType.Name == EntityName;
        }

        internal RowValues BuildRows(MappedDataReader3 reader)
        {
            return BulkMappingHelper.BuildEntityRow<T0>(Context, Items, reader, ConceptualType, reader.currentIndex, ExtraValues, IncludeNulls, ColumnNames, IncludeInherited);
        }

        internal void SetCellValue(int index, string columnName, object value)
        {
            T0 item = Items[index];
            Reader.GetColumnReference(columnName).SetValue(item, value);
        }

        internal object GetItem(int index)
        {
            return Items[index];
        }
    }

    /// <summary>
    /// Holds the resolved CLR type for BuildDataSet's conceptual lookup.
    /// </summary>
    private sealed class TypeFilterState<T0>
    {
        public System.Type EntityClrType;

        internal bool MatchesEntityName(SchemaEntityType schemaType)
        {
            return schemaType.Name == EntityClrType.Name;
        }
    }

    /// <summary>
    /// One instance per distinct type in BuildDataSet. IsOfType keeps only items whose unwrapped
    /// type equals ClrType exactly, so derived items land in their own group.
    /// </summary>
    private sealed class TypeMatchState<T0>
    {
        public System.Type ClrType;

        internal bool IsOfType(T0 item)
        {
            return System.Data.Entity.Core.Objects.ObjectContext.GetObjectType(item.GetType()) == ClrType;
        }
    }

    /// <summary>
    /// Per-T singleton with a cached selector; BuildDataSet stores the delegate in TypeSelector on
    /// first use so that later calls reuse it.
    /// </summary>
    [System.Serializable]
    private sealed class TypeResolverCache<T>
    {
        public static readonly DataExportExtensions.TypeResolverCache<T> Instance = new DataExportExtensions.TypeResolverCache<T>();

        public static System.Func<T, System.Type> TypeSelector;

        /// <summary>
        /// Returns the unwrapped runtime type, so proxies group together with their entity type.
        /// </summary>
        internal System.Type ResolveType(T item)
        {
            System.Type resolved = System.Data.Entity.Core.Objects.ObjectContext.GetObjectType(item.GetType());
            return resolved;
        }
    }

    /// <summary>
    /// State for BuildDataTable: the resolved CLR type used for both the name match and the TPH
    /// check.
    /// </summary>
    private sealed class DataTableState<T0>
    {
        public System.Type ClrType;

        internal bool MatchesEntityName(SchemaEntityType schemaType)
        {
            return schemaType.Name == ClrType.Name;
        }

        internal bool IsProxyType(T0 item)
        {
            return System.Data.Entity.Core.Objects.ObjectContext.GetObjectType(item.GetType()) != ClrType;
        }
    }

    /// <summary>
    /// State for BuildDataTableByName: the entity name used for the name match.
    /// </summary>
    private sealed class NamedTableState<T0>
    {
        public string EntityName;

        internal bool MatchesEntityName(SchemaEntityType schemaType)
        {
            return schemaType.Name == EntityName;
        }
    }
}

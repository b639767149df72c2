/*
 * Rewrites the SQL of an Entity Framework 6 command according to query hooks registered for its
 * DbContext. Hooks are found through marker strings in the command's string parameters, which are
 * collected into one hook string and blanked. ApplyHook matches that string against the context's
 * cached hook actions and resolves each action's entity type to mapped store tables.
 * AddMergedCommand merges the resulting table builders per destination table. The SQL is then
 * rewritten either in a single WhereBulkContains pass or by replacing each "[Table] AS [alias]"
 * occurrence, and any command-level actions run last, once the text is set.
 */
namespace Z.EntityFramework.Plus
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Infrastructure.Interception;
    using System.Linq;
    using Z.EntityFramework.Extensions;
    using Z.EntityFramework.Extensions.Core.SchemaObjectModel;
    using Z.EntityFramework.Extensions.Internal;

    public class QueryHookCommandInterceptor : DbCommandInterceptor
    {
        /// <inheritdoc />
        public override void ReaderExecuting(DbCommand command, DbCommandInterceptionContext<DbDataReader> interceptionContext)
        {
            DbContext context = null;

            // ParseParameter blanks every marker parameter it finds, so the markers are stripped
            // even when no hook is applied below.
            string hook = QueryHookCommandInterceptor.ParseParameter(command);

            if (string.IsNullOrEmpty(hook) == false)
            {
                // Hook actions are cached per context, so a context must be resolved. With zero or
                // several contexts the SQL is left untouched, although the marker parameters have
                // already been blanked.
                if (interceptionContext.DbContexts.Count() == 1)
                {
                    context = interceptionContext.DbContexts.First();

                    QueryHookCommandInterceptor.ApplyHook(command, context, hook);
                }
            }

            base.ReaderExecuting(command, interceptionContext);
        }

        /// <summary>
        /// Entry point for callers that already hold the context; isNotCTE is passed through and
        /// only reaches the WhereBulkContains rewrite.
        /// </summary>
        public static void Interceptor(DbCommand command, DbContext context, bool isNotCTE = false)
        {
            string hook = QueryHookCommandInterceptor.ParseParameter(command);

            QueryHookCommandInterceptor.ApplyHook(command, context, hook, isNotCTE);
        }

        /// <summary>
        /// Builds the hook string from parameters whose value starts with
        /// QueryHookManager.HookPrefix, each followed by "!;!". For example, two markers A and B
        /// give "A!;!B!;!", and an empty string is returned when none match.
        /// </summary>
        public static string ParseParameter(DbCommand command)
        {
            string hook = "";

            foreach (DbParameter parameter in command.Parameters)
            {
                switch (parameter.DbType)
                {
                    case System.Data.DbType.AnsiStringFixedLength:
                    case System.Data.DbType.StringFixedLength:
                    case System.Data.DbType.String:
                    case System.Data.DbType.Object:
                    case System.Data.DbType.AnsiString:
                        // Object-typed parameters count only when they actually hold a string;
                        // other Object values are skipped.
                        if (parameter.DbType == System.Data.DbType.Object && parameter.Value is string == false)
                        {
                            continue;
                        }

                        if (parameter.Value != null && parameter.Value.ToString().StartsWith(QueryHookManager.HookPrefix))
                        {
                            hook += parameter.Value + "!;!";
                            // The marker is cleared so it is not sent to the database as query
                            // data.
                            parameter.Value = "";
                        }

                        break;
                }
            }

            return hook;
        }

        /// <summary>
        /// Does nothing when the context has no cached hooks or none of them appears in the hook
        /// string. Otherwise it builds one table builder per mapped table and rewrites
        /// command.CommandText in place.
        /// </summary>
        public static void ApplyHook(DbCommand command, DbContext context, string hook, bool isNotCTE = false)
        {
            ConcurrentDictionary<string, BaseQueryHookAction> cache;

            if (QueryHookManager.CacheWeakHookActionDictionary.TryGetValue(context, out cache) == false)
            {
                return;
            }

            string commandText = command.CommandText;

            // Matching is a substring test on HookPrefix plus each action's key, so the order of
            // markers in the hook string does not matter.
            var list = cache.ToList().Where(x => hook.Contains(QueryHookManager.HookPrefix + x.Value.GetKey())).ToList();

            if (list.Any() == false)
            {
                return;
            }

            bool isWhereBulkContains = false;

            // WhereBulkContains cannot be used with other hook => We throw an exception if we found that
            if (list.Any(x => (x.Value is WhereBulkContainsBuilder)))
            {
                isWhereBulkContains = true;

                // WhereBulkContains rewrites the whole command in one pass, so any other hook type
                // in the same command is rejected.
                if (list.All(x => x.Value is WhereBulkContainsBuilder) == false)
                {
                    throw new Exception("Oops! Only 'WhereBulkContains' methods hook is currently supported. You currently cannot mixte it with other hook.");
                }
            }

            var schemaItems = context.GetModel().ConceptualModel.EntityTypes;
            Dictionary<string, QueryHookCommandTableBuilder> mergedDictionary = new Dictionary<string, QueryHookCommandTableBuilder>();
            List<QueryHookCommandTableBuilder> mergedList = new List<QueryHookCommandTableBuilder>();

            foreach (var item in list)
            {
                var entityType = item.Value.GetTypeOf();
                bool isObject = entityType == typeof(object);
                SchemaEntityType schemaItem = null;

                // An object-typed hook that is not WhereBulkContains is also applied to every
                // many-to-many join table that has a store table mapping.
                if (isWhereBulkContains == false && isObject)
                {
                    // Handle ManyToMany currently with Modify Only
                    foreach (var association in context.GetModel().ConceptualModel.Associations.ToList())
                    {
                        if (association.AssociationSet != null
                            && association.AssociationSet.AssociationSetMapping != null
                            && association.AssociationSet.AssociationSetMapping.StoreEntitySet != null
                            && association.AssociationSet.AssociationSetMapping.StoreEntitySet.Table != null)
                        {
                            string schemaName = association.AssociationSet.AssociationSetMapping.StoreEntitySet.Schema;
                            string table = association.AssociationSet.AssociationSetMapping.StoreEntitySet.Table;
                            string destination = association.AssociationSet.AssociationSetMapping.StoreEntitySet.GetDestinationTableName(context);
                            var builder = new QueryHookCommandTableBuilder {SchemaName = schemaName, TableName = table, SchemaEntityType = null};

                            AddMergedCommand(builder, destination, item, mergedDictionary, mergedList);
                        }
                    }
                }

                // We must look at all the entity to take the first corresponding entityType
                List<SchemaEntityType> entitySchemaItems;

                if (isObject == false)
                {
                    // GetObjectType maps a proxy type to its entity type, so the name matches the
                    // conceptual model. Find yields null when no entity has that name, and the
                    // null entry is skipped in the loop below.
                    string entityName = ObjectContext.GetObjectType(entityType).Name;
                    schemaItem = schemaItems.Find(p => p.Name == entityName);

                    entitySchemaItems = new List<SchemaEntityType> {schemaItem};
                }
                else
                {
                    // With object as the type, every entity type in the model is tried, so one
                    // hook can produce builders for many tables.
                    entitySchemaItems = schemaItems;

                    if (item.Value is WhereBulkContainsBuilder)
                    {
                        throw new Exception("Oops! the `WhereBulkContains`, `WhereBulkNotContains`, `BulkRead` method doesn't support the `object` generic type when used such as `BulkRead<object>(list)`.");
                    }
                }

                foreach (var entitySchemaItem in entitySchemaItems)
                {
                    // Entity types without a mapping fragment, a store entity set or a table name
                    // are skipped, so only entities mapped to a table get a builder.
                    if (entitySchemaItem == null || entitySchemaItem.EntityTypeMapping == null)
                    {
                        continue;
                    }

                    if (entitySchemaItem.EntityTypeMapping.MappingFragment == null || entitySchemaItem.EntityTypeMapping.MappingFragment.StoreEntitySet == null)
                    {
                        continue;
                    }

                    if (string.IsNullOrEmpty(entitySchemaItem.EntityTypeMapping.MappingFragment.StoreEntitySet.Table))
                    {
                        continue;
                    }

                    string schemaName = entitySchemaItem.EntityTypeMapping.MappingFragment.StoreEntitySet.Schema;
                    string table = entitySchemaItem.EntityTypeMapping.MappingFragment.StoreEntitySet.Table;
                    string destination = entitySchemaItem.EntityTypeMapping.MappingFragment.StoreEntitySet.GetDestinationTableName(context);
                    
                    var def = new QueryHookCommandTableBuilder
                    {
                        SchemaName = schemaName,
                        TableName = table,
                        SchemaEntityType = entitySchemaItem
                    };

                    // Merging is keyed by the destination table name, so two entity types sharing
                    // one table resolve to the same entry.
                    AddMergedCommand(def, destination, item, mergedDictionary, mergedList);
                }
            }

            // Multiple WhereBulkContains only when no others hook
            if (isWhereBulkContains)
            {
                // The WhereBulkContains hook will merge all hook in one command
                WhereBulkContainsBuilder whereBulkContainsBuilder = mergedList.First().WhereBulkContainsBuilder;
                commandText = whereBulkContainsBuilder.WhereBulkContains(context, commandText, mergedList, isNotCTE);

                // The cache entry is removed only when exactly one builder was merged and it is
                // flagged KillMeAfterUse.
                if (mergedList.Count() == 1)
                {
                    if (whereBulkContainsBuilder.KillMeAfterUse)
                    {
                        // Remove method hook from collection to avoid becoming a memory leak
                        cache.TryRemove(whereBulkContainsBuilder.GetKey(), out _);
                    }
                }
            }
            else
            {
                // Generic apply modification for all command
                foreach (var def in mergedList)
                {
                    // Applied by its own action once the command text is set
                    if (def.InterceptorCommandExecutingBuilder != null)
                    {
                        // Builders carrying an InterceptorCommandExecutingBuilder do not touch the
                        // text here; their action runs on the command after the text is assigned.
                        continue;
                    }

                    // Schema is no longer use because of table alias and WhereBulkContains can be in multiple schema
                    string prefixName = "[" + def.TableName + "] AS [";

                    for (int index = 0; (index = commandText.IndexOf(prefixName, index)) > -1;)
                    {
                        // With prefixName "[Orders] AS [" (13 chars), length minus 4 takes
                        // "[Orders] " including the trailing space. The alias span then starts at
                        // " AS [" minus its leading space and runs to the next "]", giving "AS
                        // [Extent1]", so search is "[Orders] AS [Extent1]".
                        string tableNameSpace = commandText.Substring(index, index + prefixName.Length - index - 4);

                        int i = commandText.IndexOf("]", index + prefixName.Length);
                        string alias = commandText.Substring(index + prefixName.Length - 4, (i) - (index + prefixName.Length - 4) + 1);
                        string search = tableNameSpace + alias;

                        string replaceBy = def.GetReplaceBy(tableNameSpace, alias, command);


                        // Only the first occurrence at or after index is replaced; the text before
                        // index is kept as is.
                        commandText = commandText.Substring(0, index) + commandText.Substring(index).ReplaceFirst(search, replaceBy);

                        // Advancing past the replacement keeps the loop from matching the pattern
                        // again inside the inserted text.
                        index += replaceBy.Length;
                    }
                }
            }

            // The text is assigned before the actions run, so those actions see the rewritten SQL.
            command.CommandText = commandText.Trim();

            foreach (var def in mergedList)
            {
                // Apply changes on the command
                def.InterceptorCommandExecutingBuilder?.Action(command);
            }
        }

        /// <summary>
        /// Registers def under its destination table or merges it with the builder already there.
        /// It then attaches the hook action to def by its type.
        /// </summary>
        private static void AddMergedCommand(QueryHookCommandTableBuilder def, string destination, KeyValuePair<string, BaseQueryHookAction> item, Dictionary<string, QueryHookCommandTableBuilder> mergedDictionary, List<QueryHookCommandTableBuilder> mergedList)
        {
            if (mergedDictionary.TryGetValue(destination, out var builder))
            {
                if (item.Value is WhereBulkContainsBuilder)
                {
                    // WhereBulkContains may target the same table repeatedly. Each occurrence gets
                    // its own list entry, while the dictionary keeps only the first.
                    mergedList.Add(def);
                }
                else if ((item.Value is TemporalTableBuilder && builder.TemporalTableBuilder == null) || (item.Value is TableHintBuilder && builder.TableHintBuilder == null))
                {
                    // Thrown when a temporal or table-hint hook meets an existing builder for the
                    // same table that lacks that kind of hook, such as a hint added to a table
                    // that already has a temporal filter.
                    throw new Exception("Oops! Some options for QueryHook cannot be mixed for the same table '" + destination + "'");
                }
                else
                {
                    if (item.Value is TemporalTableBuilder otherTemporalTableBuilder)
                    {
                        // A temporal hook with the same filter kind and start and end times is
                        // ignored. This also covers one object-typed hook reaching the same table
                        // through two entity types.
                        if (builder.TemporalTableBuilder != null && builder.TemporalTableBuilder.FilterKind == otherTemporalTableBuilder.FilterKind
                            && builder.TemporalTableBuilder.StartDateTime == otherTemporalTableBuilder.StartDateTime
                            && builder.TemporalTableBuilder.EndDateTime == otherTemporalTableBuilder.EndDateTime)
                        {
                            // Used only for the first TemporalAll with the same destination, then the other one with the same settings will simply be ignored
                            return;
                        }
                    }

                    if (item.Value is TableHintBuilder otherTableHintBuilder && otherTableHintBuilder != null
                        && builder.TableHintBuilder != null 
                        && otherTableHintBuilder.Hint == builder.TableHintBuilder.Hint 
                        && otherTableHintBuilder.SqlServerTableHint == builder.TableHintBuilder.SqlServerTableHint)
                    {
                        // Used only for the first TableHint with the same destination, then the other one with the same settings will simply be ignored
                        return;
                    }

                    // Any other repeat on the same table is rejected, including differing temporal
                    // settings or hints and a second InterceptorCommandExecutingBuilder.
                    throw new Exception("Oops! A QueryHook of type '" + item.Value.ToString() + "' for the table '" + destination + "' has been found more than once. Only a few QueryHook such as `WhereBulkContains` and `WhereBulkNotContains` can be used more than once in the same query.");
                }
            }
            else
            {
                // First builder for this table; the dictionary and the list stay in step, with the
                // list keeping insertion order.
                mergedDictionary.Add(destination, def);
                mergedList.Add(def);
            }

            // Only newly added builders and WhereBulkContains entries get here, because the other
            // duplicate paths return or throw above.
            if (item.Value is TemporalTableBuilder temporalTableBuilder)
            {
                def.TemporalTableBuilder = temporalTableBuilder;
            }
            else if (item.Value is TableHintBuilder tableHintBuilder)
            {
                def.TableHintBuilder = tableHintBuilder;
            }
            else if (item.Value is WhereBulkContainsBuilder whereBulkContainsBuilder)
            {
                def.WhereBulkContainsBuilder = whereBulkContainsBuilder;
            }
            else if (item.Value is InterceptorCommandExecutingBuilder interceptorCommandExecutingBuilder)
            {
                def.InterceptorCommandExecutingBuilder = interceptorCommandExecutingBuilder;
            }
        }
    }
}

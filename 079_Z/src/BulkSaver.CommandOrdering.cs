/*
 * Turns the state manager's pending changes into ordered batches of modification commands.
 * SortIntoBatches first marks every column of modified entities as changed when required, runs the
 * adapter's preparation delegates in order, and then builds a dependency graph from the adapter's
 * members and keys. The graph is passed by reflection to a sorter, and TryTopologicalSort has the
 * tuple shape it must return. That sort wraps each vertex with BuildCommandNodes and drains it in
 * dependency order into batches of same-kind commands. Leftover vertices mean a cycle, which
 * SortIntoBatches turns into an exception.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Text.RegularExpressions;
using Z.EntityFramework.Extensions;

internal partial class BulkSaver
{
	/// <summary>
	/// Sets every entry of each modified non-relationship entry's bit array to true, so all columns
	/// count as modified. This runs when there is no current operation or when it forces unmodified
	/// values to be updated.
	/// </summary>
	public void MarkModifiedColumns()
	{
		if (currentOperation != null && currentOperation.ForceUpdateUnmodifiedValues == false)
		{
			return;
		}

		var states = stateManager.GetObjectStateEntries(EntityState.Modified);
		var addedEntities = states.Where(DelegateCache.Instance.IsNotRelationship).ToList();
		if (addedEntities.Count > 0)
		{
			var isModifieds = addedEntities.Select(DelegateCache.Instance.GetBitArray);
			foreach (var isModified in isModifieds)
			{
				for (int i = 0; i < isModified.Length; i++)
				{
					isModified[i] = true;
				}
			}
		}
	}

	/// <summary>
	/// Wraps each graph vertex in a ModificationEntry. Vertices whose exact type is entityType get
	/// Kind 3 and only their KeyValue. Any other vertex gets its table name, kind, properties,
	/// command tree, clauses and a TableName grouping key.
	/// </summary>
	public static List<ModificationEntry> BuildCommandNodes(IEnumerable operations)
	{
		EntitySet entitySet;
		DbModificationCommandTree tree;
		List<KeyValuePair<int, DbSetClause>> setClause;

		var bulkMappedObjects = new List<ModificationEntry>();

		foreach (var operation in operations)
		{
			if (operation.GetType() == entityType)
			{
				var bulkMappedObject = new ModificationEntry { KeyValue = operation, Kind = 3 };
				bulkMappedObjects.Add(bulkMappedObject);
			}
			else
			{
				// Judging by the casts below, kind 0 is an update, 1 a delete and 2 an insert. A
				// delete reads its mapping from columnGetter, and every other kind reads it from
				// valueGetter.
				var entityState = precisionGetter(operation);
				entitySet = entitySetGetter(operation);
				tree = commandTreeGetter(operation);
				setClause = setClauseListGetter(operation);
				var mapping = entityState == 1 ? columnGetter(operation) : valueGetter(operation);

				// The name falls back to the set name when Table is empty. For example, schema
				// "dbo" and table "Orders" give "dbo.Orders", schema "a.b" gives "[a.b].[Orders]",
				// and an empty schema with table "x.y" gives "[x.y]".
				var schemaTable = string.IsNullOrEmpty(entitySet.Table) ? entitySet.Name : entitySet.Table;
				string fullTableName;
				if (!string.IsNullOrEmpty(entitySet.Schema))
				{
					if (entitySet.Schema.Contains("."))
					{
						fullTableName = "[" + entitySet.Schema + "].[" + schemaTable + "]";
					}
					else if (schemaTable.Contains("."))
					{
						fullTableName = "[" + schemaTable + "]";
					}
					else
					{
						fullTableName = string.IsNullOrEmpty(entitySet.Schema) ? schemaTable : entitySet.Schema + "." + schemaTable;
					}
				}
				else if (schemaTable.Contains("."))
				{
					fullTableName = "[" + schemaTable + "]";
				}
				else
				{
					fullTableName = string.IsNullOrEmpty(entitySet.Schema) ? schemaTable : entitySet.Schema + "." + schemaTable;
				}

				// Without a schema, the schema is taken from a defining query such as "FROM
				// [dbo].[T]". The match value "FROM [dbo].[" splits to "dbo", giving "[dbo].T".
				// Regex.Match never returns null. On no match, Value is empty, so indexing the
				// split throws, the exception is swallowed, and the name stays unchanged.
				if (string.IsNullOrEmpty(entitySet.Schema) && !string.IsNullOrEmpty(entitySet.DefiningQuery))
				{
					var m = Regex.Match(entitySet.DefiningQuery, @"FROM \[([^]]+)].\[");
					if (m != null)
					{
						try
						{
							var value = m.Value.Split('[')[1].Split(']')[0];
							fullTableName = $"[{value}].{fullTableName}";
						}
						catch (Exception)
						{
						}
					}
				}

				var propertyMappings = new List<EdmProperty>();
				var setType = structuralTypeUnwrapper(mapping);
				foreach (var item in (IEnumerable)propertiesGetter(setType))
				{
					propertyMappings.Add((EdmProperty)item);
				}

				// Updates record both their set-clause names and their predicate keys, deletes
				// record only predicate keys, and inserts record only set-clause names. Both lists
				// feed the TableName key.
				List<KeyValuePair<string, object>> correctedSetClauses = null;
				IList<DbModificationClause> realPostSaveSetClauses = null;
				if (entityState == 0)
				{
					realPostSaveSetClauses = ((DbUpdateCommandTree)tree).SetClauses;
					correctedSetClauses = GetPredicateValues(((DbUpdateCommandTree)tree).Predicate);
				}
				else if (entityState == 1)
				{
					correctedSetClauses = GetPredicateValues(((DbDeleteCommandTree)tree).Predicate);
				}
				else if (entityState == 2)
				{
					realPostSaveSetClauses = ((DbInsertCommandTree)tree).SetClauses;
				}

				var modelSetClausesStr = "";
				if (realPostSaveSetClauses != null)
				{
					modelSetClausesStr = String.Join(";", realPostSaveSetClauses.Select(DelegateCache.Instance.GetClauseName));
				}
				string modelCorrectedSetClausesStr = "";
				if (correctedSetClauses != null)
				{
					modelCorrectedSetClausesStr = string.Join(";", correctedSetClauses.Select(DelegateCache.Instance.GetPairKey));
				}

				var bulkMappedObject = new ModificationEntry();
				bulkMappedObject.KeyValue = operation;
				bulkMappedObject.ColumnName = fullTableName;
				bulkMappedObject.Kind = entityState;
				bulkMappedObject.Properties = propertyMappings;
				// ToDictionary throws if two properties share a name.
				bulkMappedObject.PropertyMap = propertyMappings.ToDictionary(DelegateCache.Instance.GetPropertyName);
				bulkMappedObject.Function = mapping;
				bulkMappedObject.CommandTree = tree;
				bulkMappedObject.SetClauses = setClause;
				bulkMappedObject.ValuePairs = correctedSetClauses;
				// This key separates commands that differ in table, kind, set columns or predicate
				// columns. It is the grouping key used when the topological order is preserved.
				bulkMappedObject.TableName = fullTableName + ";" + entityState.ToString() + ";" + modelSetClausesStr + ";" + modelCorrectedSetClausesStr;
				bulkMappedObjects.Add(bulkMappedObject);
			}
		}
		return bulkMappedObjects;
	}

	public List<List<List<ModificationEntry>>> SortIntoBatches()
	{
		MarkModifiedColumns();

		IEnumerable<object> addedEntities;
		object dic;
		IEnumerable<object> requiredKeys;

		// These four adapter delegates run in this order before the members and keys are read.
		commandCleaner(adapterHandle);
		commandCompleter(adapterHandle);
		commandResetter(adapterHandle);
		commandFinalizer(adapterHandle);

		addedEntities = memberEnumerator(adapterHandle);
		requiredKeys = keyEnumerator(adapterHandle);
		dic = joinCombiner(adapterHandle, addedEntities, requiredKeys);

		// The invoked method must return a success flag, the batches, and the vertices it could
		// not order.
		var groupsBatchList = (Tuple<bool, List<List<List<ModificationEntry>>>, IEnumerable>)setValueMethod.Invoke(this, new object[] { dic });
		if (!groupsBatchList.Item1)
		{
			// A false flag means some vertices were never freed, which indicates a dependency
			// cycle. Those vertices go into the exception.
			throw cycleExceptionFactory(adapterHandle, groupsBatchList.Item3);
		}

		return groupsBatchList.Item2;
	}

	/// <summary>
	/// Runs Kahn-style ordering over the orderer's vertices, in-degree counts and edges. It
	/// decrements the counts and removes edges from the orderer's own dictionaries as it goes. The
	/// ready set is ordered by Comparer&lt;TVertex&gt;.Default, so the smallest ready vertex is
	/// always taken first.
	/// </summary>
	public static Tuple<bool, List<List<List<ModificationEntry>>>, IEnumerable> TryTopologicalSort<TVertex>(object orderer)
	{
		var graph = new ReadyQueue<TVertex>();
		graph.Values = new SortedSet<TVertex>(Comparer<TVertex>.Default);
		var vertices = (HashSet<TVertex>)resultGetter(orderer);
		Dictionary<TVertex, int> degree = (Dictionary<TVertex, int>)inDegreesGetter(orderer);
		Dictionary<TVertex, HashSet<TVertex>> edges = (Dictionary<TVertex, HashSet<TVertex>>)edgesGetter(orderer);

		var ordered = BuildCommandNodes(vertices);
		var dic = ordered.ToDictionary(KeySelectors<TVertex>.Instance.GetKeyValue);

		foreach (var vertex in ordered)
		{
			// A vertex with no in-degree entry counts as having none, so it starts out ready.
			if (!degree.TryGetValue((TVertex)vertex.KeyValue, out int count) || count == 0)
			{
				graph.Values.Add((TVertex)vertex.KeyValue);
			}
		}

		var groupsBatch = new List<List<List<ModificationEntry>>>();

		while (graph.Values.Count != 0)
		{
			var list = new List<ModificationEntry>();
			var orderedSameGroup = new List<ModificationEntry>();

			while (graph.Values.Count != 0)
			{
				TVertex first = graph.Values.Min;
				graph.Values.Remove(first);

				if (edges.TryGetValue(first, out HashSet<TVertex> neighbours))
				{
					foreach (TVertex neighbour in neighbours)
					{
						// Every neighbour must also be a vertex passed in, or the dic lookup
						// throws. Newly freed vertices are held in list and join the ready set
						// only after this batch closes, so they always land in a later batch.
						var count = --degree[neighbour];
						if (count == 0)
						{
							list.Add(dic[neighbour]);
						}
					}
					edges.Remove(first);
				}

				var item = dic[first];
				orderedSameGroup.Add(item);
				// Whatever remains in ordered at the end was never freed.
				ordered.Remove(item);

				if (graph.Values.Count > 0)
				{
					// A batch ends when the next ready vertex has a different kind. The remaining
					// ready vertices carry over to the next batch.
					if (item.Kind != dic[graph.Values.Min].Kind)
					{
						break;
					}
				}
			}

			// Seperate by state and fields to preserve orders
			if (EntityFrameworkManager.PreserveTopologicalSortOrder)
			{
				// Splits the batch into consecutive runs with equal TableName keys. For example,
				// keys A,A,B,A give [A,A],[B],[A], whereas the GroupBy branch merges non-adjacent
				// equal keys.
				var stateFieldKey = "";
				List<ModificationEntry> list2 = null;
				var list3 = new List<List<ModificationEntry>>();

				foreach (var item in orderedSameGroup)
				{
					if (item.TableName != stateFieldKey)
					{
						stateFieldKey = item.TableName;
						list2 = new List<ModificationEntry>();
						list3.Add(list2);
					}
					list2.Add(item);
				}

				groupsBatch.Add(new List<List<ModificationEntry>>(list3));
			}
			else
			{
				var list3 = orderedSameGroup.GroupBy(KeySelectors<TVertex>.Instance.GetKeyName).Select(KeySelectors<TVertex>.Instance.ToEntryList);
				groupsBatch.Add(new List<List<ModificationEntry>>(list3));
			}

			if (list.Count > 0)
			{
				list.ForEach(graph.AddValue);
			}
		}

		// When the callback is set, it receives a text dump of each batch, each group, and each
		// command's TableName key.
		if (EntityFrameworkManager.LogUniqueIndexIssue != null)
		{
			var UniqueIndexIssue = new StringBuilder();
			UniqueIndexIssue.AppendLine("-- TryTopologicalSort List Start");
			UniqueIndexIssue.AppendLine();

			for (var batchCount = 0; batchCount < groupsBatch.Count; batchCount++)
			{
				UniqueIndexIssue.AppendLine();
				UniqueIndexIssue.AppendLine("-- Batch Start:" + batchCount);
				UniqueIndexIssue.AppendLine();

				List<List<ModificationEntry>> batch = groupsBatch[batchCount];
				for (var tableNameCount = 0; tableNameCount < batch.Count; tableNameCount++)
				{
					UniqueIndexIssue.AppendLine();
					UniqueIndexIssue.AppendLine("-- Batch:" + batchCount + ", Table:" + tableNameCount);
					UniqueIndexIssue.AppendLine();

					var items = batch[tableNameCount];
					for (var counter = 0; counter < items.Count; counter++)
					{
						UniqueIndexIssue.AppendLine();
						UniqueIndexIssue.AppendLine("-- Batch:" + batchCount + ", Table:" + tableNameCount + ", Command:" + counter);
						UniqueIndexIssue.AppendLine();
						var item = items[counter];
						UniqueIndexIssue.AppendLine(item.TableName);
					}

					UniqueIndexIssue.AppendLine();
					UniqueIndexIssue.AppendLine("-- Batch End:" + batchCount + ", Table End:" + tableNameCount);
				}

				UniqueIndexIssue.AppendLine();
				UniqueIndexIssue.AppendLine("-- Batch End:" + batchCount);
				UniqueIndexIssue.AppendLine();
			}

			UniqueIndexIssue.AppendLine();
			UniqueIndexIssue.AppendLine("-- TryTopologicalSort List End");
			EntityFrameworkManager.LogUniqueIndexIssue(UniqueIndexIssue.ToString());
		}

		// The sort succeeds only if every vertex was emitted. Otherwise the batches built so far
		// are returned together with the unordered vertices.
		if (ordered.Count == 0)
		{
			return new Tuple<bool, List<List<List<ModificationEntry>>>, IEnumerable>(true, groupsBatch.ToList(), Enumerable.Empty<TVertex>());
		}

		bool isbad = false;
		return new Tuple<bool, List<List<List<ModificationEntry>>>, IEnumerable>(isbad, groupsBatch.ToList(), ordered.Select(KeySelectors<TVertex>.Instance.GetValue));
	}
}

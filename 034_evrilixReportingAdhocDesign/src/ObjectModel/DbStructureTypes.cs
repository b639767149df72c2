/*
 * Holds the analyzed shape of a data source: its tables, relations and parameters. It also
 * provides lookups from table and column names to their metadata. Tables start as name-only
 * entries and are swapped in place for column-bearing copies the first time a caller needs
 * columns, using the analyzer passed to the constructor. One lock object guards the table and
 * relation lists. Sort descriptors are parsed from a text format into a field name and a
 * direction, and UsedIdentifierList collects, without duplicates, the tables and table-column
 * names a project refers to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using System.ComponentModel;
using evrilix.Reporting.AdhocDesign.Utils;
using evrilix.Reporting.DataProviders;

namespace evrilix.Reporting.AdhocDesign.ObjectModel
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public sealed class DbStructure
	{
		private readonly List<DbTableInfo> _tables = new List<DbTableInfo>();
		private readonly List<DbTableRelation> _relations = new List<DbTableRelation>();
		private readonly List<DatasourceParameter> _parameters = new List<DatasourceParameter>();
		/// <summary>
		/// This single lock is shared by both lists; Parameters is handed out without it.
		/// </summary>
		private readonly object _listLock = new object();

		private readonly IDbStructureAnalyzer _parentAnalyzer;

		public IList<DbTableInfo> Tables { get { return this._tables; } }
		public IList<DbTableRelation> Relations { get { return this._relations; } }
		/// <summary>
		/// Excluded from JSON, so parameters are not part of the serialized structure.
		/// </summary>
		[JsonIgnore]
		public List<DatasourceParameter> Parameters
		{
			get { return this._parameters; }
		}



		public DbStructure(IDbStructureAnalyzer analyzer)
		{
			this._parentAnalyzer = analyzer;
		}

		public void AddTables(IEnumerable<DbTableInfo> tables)
		{
			lock(this._listLock)
			{
				this._tables.AddRange(tables);

				// The whole list is re-sorted by TableName after each batch, so Tables stays
				// ordered across several calls. An entry with a null TableName can throw here.
				this._tables.Sort(delegate(DbTableInfo f1, DbTableInfo f2)
				{
					return f1.TableName.CompareTo(f2.TableName);
				});
			}
		}

		public void AddRelations(IEnumerable<DbTableRelation> relations)
		{
			lock (this._listLock)
			{
				this._relations.AddRange(relations);
			}
		}

		public DbTableInfo GetTable(string tableIdentifier)
		{
			// Matching ignores case, so "orders" finds "Orders". If two names differ only in case,
			// the first match wins.
			lock (this._listLock)
				return this._tables.FirstOrDefault(t => t.TableName.Equals(tableIdentifier, StringComparison.OrdinalIgnoreCase));
		}

		public DbTableInfoWithColumns GetTableWithColumns(string tableIdentifier)
		{
			var table = this.GetTable(tableIdentifier);
			if (table == null)
				return null;
			// An already extended entry is returned directly, without calling the analyzer again.
			var tableWithCols = table as DbTableInfoWithColumns;
			if (tableWithCols != null)
				return tableWithCols;

			// Column loading runs outside the lock; two concurrent callers may both extend the
			// same table, and the first write is kept.
			var result = this._parentAnalyzer.ExtendTableInfoWithColumns(table, this);

			lock (this._listLock)
			{
				// IndexOf finds the original object by reference. If that object is no longer in
				// the list, the extended copy is still returned but not stored.
				var index = this._tables.IndexOf(table);
				if (index >= 0)
					this._tables[index] = result;
			}
			return result;
		}

		public string TryFindSortDescriptor(string tableIdentifier, string column, bool ascending)
		{
			var table = this.GetTableWithColumns(tableIdentifier);
			if (table == null)
				return null;

			// Field names are compared without case, but the direction must match exactly. An
			// internal descriptor ORDER_NAME is returned wrapped in single quotes as 'ORDER_NAME'.
			// Null means there was no match or no internal descriptor.
			var result = table.SortDescriptors.Find(s => s.FieldName.Equals(column, StringComparison.OrdinalIgnoreCase) && s.IsAscending == ascending);
			if (result == null || result.InternalDescriptor == null)
				return null;

			return string.Format("'{0}'", result.InternalDescriptor);
		}

		public DbTableColumn GetColumnInfo(string tableDotColumn, bool throwIfUnknown)
		{
			// Requires exactly one dot. "Orders.Date" splits into table "Orders" and column
			// "Date", while "dbo.Orders.Date" throws ArgumentException. The table is matched
			// without case and the column with exact case.
			var parts = tableDotColumn.Split('.');
			if (parts.Length != 2)
				throw new ArgumentException("The specified identifier is not of tha format [Table].[Column]. Value was: " + tableDotColumn);

			var table = this.GetTableWithColumns(parts[0]);
			if (table == null)
			{
				if (throwIfUnknown)
					throw new ListLabelException("Tried to use unknown table: " + parts[0]);
				return null;
			}

			var col = table.Columns.FirstOrDefault(c => c.Name == parts[1]);
			if (col == null)
			{
				if (throwIfUnknown)
					throw new ListLabelException(string.Format("Tried to use unknown table column '{0}' from table '{1}'.", parts[1], parts[0]));
				return null;
			}

			return col;
		}

		public string GetPhysicalTableName(string formattedTableName)
		{
			// Uses an exact-case match and reads without the lock. An unknown name, or a table
			// without a physical name, returns the input unchanged.
			return this.Tables.FirstOrDefault(t => t.TableName == formattedTableName)?.PhysicalTableName ?? formattedTableName;
		}
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public class DbTableInfo
	{
		public string PhysicalTableName { get; private set; } // DB name, eventually containing warped "qualifiers/database.prefixes".
		public string TableName { get; private set; } // Formatted, as expected by List & Label.
		public bool CanFilter { get; internal set; }

		internal DbTableInfo(string tableName, string physicalTableName)
		{
			this.TableName = tableName;
			this.PhysicalTableName = physicalTableName;
		}

		/// <summary>
		/// Copies both names and CanFilter, so an extended table keeps the filter flag of the entry
		/// it replaces.
		/// </summary>
		protected DbTableInfo(DbTableInfo tableToClone) : this(tableToClone.TableName, tableToClone.PhysicalTableName)
		{
			CanFilter = tableToClone.CanFilter;
		}
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public sealed class DbTableInfoWithColumns : DbTableInfo
	{
		public DbTableInfoWithColumns(DbTableInfo baseInfo)
			: base(baseInfo)
		{
			this.Columns = new List<DbTableColumn>();
			this.SortDescriptors = new List<DbSortDescriptor>();
		}

		public List<DbTableColumn> Columns { get; set; }
		public List<DbSortDescriptor> SortDescriptors { get; set; }
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public sealed class DbTableRelation
	{
		public string RelationName { get; set; }
		public string ParentTable { get; set; }
		public string ParentColumn { get; set; }
		public string ChildTable { get; set; }
		public string ChildColumn { get; set; }

		public DbTableRelation(string relationName, string parentTable, string parentColumn, string childTable, string childColumn)
		{
			this.RelationName = relationName;
			this.ParentTable = parentTable;
			this.ParentColumn = parentColumn;
			this.ChildTable = childTable;
			this.ChildColumn = childColumn;
		}
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public sealed class DbTableColumn
	{
		public DbTableColumn(string name, string physicalName, DbColumnTypes type, string clrType)
		{
			this.Name = name;
			this.Type = type;
			this.ClrType = clrType;
			this.PhysicalName = physicalName;
		}

		public DbTableColumn(string name, string physicalName, DbColumnTypes type, string clrType, string originalDataTypeName)
			: this(name, physicalName, type, clrType)
		{
			this.OriginalDataTypeName = originalDataTypeName;
		}

		public string Name { get; private set; } // Formatted name used in table defs.
		public string PhysicalName { get; private set; } // In DB
		public DbColumnTypes Type { get; private set; }
		public string ClrType { get; private set; } // C# type
		public string OriginalDataTypeName { get; private set; } // The native name of the DB type.
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public sealed class DbSortDescriptor : IContainsUsedIdentifiers
	{
		public string TableName { get; set; }
		public string FieldName { get; set; }
		public bool IsAscending { get; set; }
		public string InternalDescriptor { get; set; }

		public static DbSortDescriptor ParseFromInternalDescriptor(string descriptor, string tableName)
		{
			// The format is "sort text|internal" or just "sort text". For example, "Name
			// [+]|ORDER_NAME" gives FieldName "Name", ascending, and InternalDescriptor
			// "ORDER_NAME". Without a pipe, the whole text becomes the internal descriptor.
			var parts = descriptor.Split('|');

			var result = new DbSortDescriptor { TableName = tableName };
			if (parts.Length > 1)
				result.InternalDescriptor = parts[1];
			else
				result.InternalDescriptor = parts[0];

			var sortDescr = parts[0];
			// Ascending markers are tried first, either " [+]" or " ASC" in any case, and the
			// later of the two positions is used. Text with no marker for either direction throws
			// NotImplementedException.
			int idx = Math.Max(sortDescr.IndexOf(" [+]"), sortDescr.IndexOf(" ASC", StringComparison.OrdinalIgnoreCase));
			if (idx != -1)
			{
				result.IsAscending = true;
				result.FieldName = sortDescr.Substring(0, idx).Trim();
			}
			else
			{
				idx = Math.Max(sortDescr.IndexOf(" [-]"), sortDescr.IndexOf(" DESC", StringComparison.OrdinalIgnoreCase));
				if (idx != -1)
				{
					result.FieldName = sortDescr.Substring(0, idx).Trim();
					result.IsAscending = false;
				}
				else
				{
					throw new NotImplementedException("Cannot parse sort descriptor: " + descriptor);
				}
			}

			return result;
		}

		public void ExtractUsedIdentifiers(IUsedIdentifierList result)
		{
			result.DefineUsedIdentifier(this.TableName, this.FieldName);
		}
	}





	/// <summary>
	/// JSON stores the private hash sets, under the names TableNames and Identifiers, and the
	/// serializer ignores the public views. Adding an entry twice keeps one copy.
	/// </summary>
	class UsedIdentifierList : IUsedIdentifierList
	{
		[JsonProperty("TableNames")]
		[JsonConverter(typeof(StringHashSetJsonConverter))]
		private HashSet<string> _tableNames = new HashSet<string>();
		[JsonIgnore]
		public IEnumerable<string> TableNames { get { return this._tableNames; } }

		[JsonProperty("Identifiers")]
		[JsonConverter(typeof(StringHashSetJsonConverter))]
		private HashSet<string> _identifiers = new HashSet<string>();
		[JsonIgnore]
		public ICollection<string> Identifiers { get { return this._identifiers; } }

		public void DefineUsedIdentifier(string tableName, string columnName)
		{
			// Joins the names with a dot into the same format the one-argument overload stores, so
			// both forms deduplicate together.
			this._identifiers.Add(tableName + "." + columnName);
		}

		public void DefineUsedIdentifier(string tableAndColumnName)
		{
			this._identifiers.Add(tableAndColumnName);
		}

		public void DefineUsedTable(string tableName)
		{
			this._tableNames.Add(tableName);
		}
	}
}

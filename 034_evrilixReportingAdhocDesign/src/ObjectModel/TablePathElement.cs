/*
 * Parses a semicolon-separated table path into a chain of elements, each linked back to its parent
 * table. It records every table of the chain as used.
 */
using System;
using System.Web;
using System.ComponentModel;

namespace evrilix.Reporting.AdhocDesign.ObjectModel
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public sealed class TablePathElement : IContainsUsedIdentifiers
	{
		public TablePathElement(string table, TablePathElement parent, string usedRelation)
		{
			this.DbTable = table;
			this.ParentTable = parent;
			this.RelationFromParent = usedRelation;
		}

		public string DbTable;
		public TablePathElement ParentTable;
		public string RelationFromParent;

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public static TablePathElement CreateFromSourceTablePath(string path)
		{
			// Entries are separated by a semicolon!
			string[] entries = path.Split(';');
			TablePathElement currentElement = null;

			for(int i = 0; i < entries.Length; i++)
			{
				string entry = entries[i];
				if (entry.Length == 0)
					continue; // Last item after "*;" will be an empty string.

				// Entries are always followed a relation name in brackets ("Addresses(x)").
				int posOpeningParenthesis = entry.IndexOf('(');
				// For example, "Customers(x);Orders(r1);" gives Customers, then Orders with
				// relation "r1" and Customers as its parent, and Orders is returned. The last
				// character of each entry is dropped as the closing bracket, and an entry without
				// "(" throws ArgumentOutOfRangeException. A path made only of empty entries
				// returns null.
				string table = entry.Substring(0, posOpeningParenthesis);
				string usedRelation = entry.Substring(table.Length + 1, entry.Length - table.Length - 2);

				currentElement = new TablePathElement(table, currentElement, usedRelation);
			}

			return currentElement;
		}

		public void ExtractUsedIdentifiers(IUsedIdentifierList result)
		{
			result.DefineUsedTable(this.DbTable);
			if (this.ParentTable != null)
				this.ParentTable.ExtractUsedIdentifiers(result);
		}
	}
}

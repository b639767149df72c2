/*
 * Declares a class-level attribute that describes one SQL join of a mapped class, and orders a
 * class's joins so each one comes after the tables it refers to. The constructor overloads all
 * chain into one constructor that stores the base tables, the join table text, an optional alias,
 * an ON condition and a join kind. Along the way, non-string table arguments become names built
 * from the value's type name and its ToString, and integer ON values are looked up in a fixed
 * table of conditions. A Type argument is turned into a parenthesized subquery through
 * LoadClassBase.GetStdQuery. GetJoins reads the attributes on a type and, given its FROM entries,
 * returns them in dependency order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Priletra.life.data.ZottelOrm
{
	/// <summary>
	/// AllowMultiple lets one class carry several joins, and GetJoins reads them with inherit set
	/// to true, so joins declared on base classes are included.
	/// </summary>
	[System.AttributeUsage(
		AttributeTargets.Class,
		AllowMultiple = true,
		Inherited = true)]
	public class JOIN : Attribute
	{

		/// <summary>
		/// Maps each STDJOIN key to raw ON condition text; the int-On overloads cast their argument
		/// to STDJOIN and index here, so a number without an entry throws KeyNotFoundException when
		/// the attribute is instantiated.
		/// </summary>
		protected static Dictionary<STDJOIN, string> STDJOINS = new Dictionary<STDJOIN, string>() {
			{ STDJOIN.PersonenBase_Teilnehmer, "PersonenBase.ID = Teilnehmer.ID" },
			{ STDJOIN.PersonenBase_Fälle, "PersonenBase.ID = Fälle.ID" },
			{ STDJOIN.PersonenBase_Mitglieder, "PersonenBase.ID = Mitglieder.ID" },
			{ STDJOIN.PersonenBase_MandantenMitarbeiter, "PersonenBase.ID = MandantenMitarbeiter.ID" },
			{ STDJOIN.PersonenBase_Teilnahmeverlauf, "PersonenBase.ID = Teilnahmeverlauf.TeilnehmerID" },
			{ STDJOIN.PersonenBase_PersonenInfos, "PersonenBase.ID = PersonenInfos.PersonID" },
			{ STDJOIN.Teilnehmer_TeilnehmerInfos, "Teilnehmer.ID = TeilnehmerInfos.TeilnehmerID" },
			{ STDJOIN.Teilnahmeverlauf_Auftraege, "Teilnahmeverlauf.AuftragID = Auftraege.ID" },
			{ STDJOIN.Auftraege_AuftraegeTypen, "Auftraege.TypID = AuftraegeTypen.ID" },
			{ STDJOIN.Auftraege_AuftraegeKonfig, "Auftraege.ID = AuftraegeKonfig.AuftragID" },
			{ STDJOIN.ZustaendigkeitenBase_PersonenBase, "ZustaendigkeitenBase.MitarbeiterID = PersonenBase.ID" },
			{ STDJOIN.TeilnehmerZustaendigkeiten_ZustaendigkeitenBase, "TeilnehmerZustaendigkeiten.ID = ZustaendigkeitenBase.ID" },
			{ STDJOIN.ZustaendigkeitenBase_Zustaendigkeiten, "ZustaendigkeitenBase.ZustaendigkeitID = Zustaendigkeiten.ID" },
			{ STDJOIN.Teilnahmeverlauf_AuftraegeDebitoren, "Teilnahmeverlauf.DebitorID = AuftraegeDebitoren.ID" },
			{ STDJOIN.AuftraegeDebitoren_FirmenBase, "AuftraegeDebitoren.DebitorID = FirmenBase.ID" },
			{ STDJOIN.FilterCategoriesBase_Teilnehmerfilter, "FilterCategoriesBase.ID = Teilnehmerfilter.ID" },
			{ STDJOIN.FilterCategoriesBase_TeilnehmerFilterzuordnung, "FilterCategoriesBase.ID = TeilnehmerFilterzuordnung.TeilnehmerfilterID" },
		};

		/// <summary>
		/// Short aliases for the outer join kinds; being constants, they can be used as attribute
		/// arguments.
		/// </summary>
		public const Jointype LEFT = Jointype.LeftOuter;
		public const Jointype RIGHT = Jointype.RightOuter;
		public const Jointype BOTH = Jointype.FullOuter;

		public enum Jointype { Join, LeftOuter, RightOuter, FullOuter };

		/// <summary>
		/// SQL condition text, stored as given with no quoting or checking here.
		/// </summary>
		public string On;
		public Jointype Type;
		/// <summary>
		/// Optional alias, null from overloads without an As parameter; GetJoins matches later
		/// joins against it in preference to the join table name.
		/// </summary>
		public string As;
		/// <summary>
		/// Tables this join depends on; GetJoins compares only the last dot-separated part of each,
		/// with brackets trimmed and lowercased, and ignores blank entries.
		/// </summary>
		public string[] BaseTables;
		/// <summary>
		/// Either a table name or, for the Type overloads, a parenthesized subquery text.
		/// </summary>
		public string JoinTable;

		/// <summary>
		/// Every other overload ends up here; the arguments are stored unchanged.
		/// </summary>
		public JOIN(string[] Tables, string JoinTable, string As, string On, Jointype Type)
		{
			this.As = As;
            this.BaseTables = Tables;
			this.JoinTable = JoinTable;
			this.On = On;
			this.Type = Type;
		}
		/// <summary>
		/// Overloads that take no Jointype produce an inner join.
		/// </summary>
		public JOIN(string[] Tables, string JoinTable, string As, string On) : this(Tables, JoinTable, As, On, Jointype.Join) { }
		/// <summary>
		/// The join kind is used twice, to indent the generated subquery and as the stored Type.
		/// </summary>
		public JOIN(string[] Tables, Type SubTable, string As, string On, Jointype Type) : this(Tables, JOIN.GetSubTableQuery(SubTable, Type), As, On, Type) { }
		public JOIN(string[] Tables, Type SubTable, string As, string On) : this(Tables, SubTable, As, On, Jointype.Join) { }
		/// <summary>
		/// A string element is kept as is; an element whose type is named E and whose ToString
		/// gives V becomes "[E].[V]", and brackets are trimmed off the ends of the type name first,
		/// so "X[]" becomes "X".
		/// </summary>
		public JOIN(object[] Tables, string JoinTable, string As, string On, Jointype Type) : this(Tables.Select(x => x is string ? (string)x : $"[{x.GetType().Name.Trim("[]".ToCharArray())}].[{x.ToString()}]").OfType<String>().ToArray(), JoinTable, As, On, Type) { }
		public JOIN(object[] Tables, string JoinTable, string On, Jointype Type) : this(Tables,JoinTable,null,On,Type) { }
		public JOIN(object[] Tables, string JoinTable, string As, string On) : this(Tables, JoinTable, As, On, Jointype.Join) { }
		public JOIN(object[] Tables, string JoinTable, string On) : this(Tables, JoinTable, On, Jointype.Join) { }
		/// <summary>
		/// The int is cast to STDJOIN and replaced by its condition text, e.g. the
		/// PersonenBase_Teilnehmer key yields "PersonenBase.ID = Teilnehmer.ID".
		/// </summary>
		public JOIN(object[] Tables, string JoinTable, string As, int On, Jointype Type) : this(Tables.Select(x => x is string ? (string)x : $"[{x.GetType().Name.Trim("[]".ToCharArray())}].[{x.ToString()}]").OfType<String>().ToArray(), JoinTable, As, JOIN.STDJOINS[(STDJOIN)On], Type) { }
		public JOIN(object[] Tables, string JoinTable, int On, Jointype Type) : this(Tables,JoinTable,null, On,Type) { }
		public JOIN(object[] Tables, string JoinTable, string As, int On) : this(Tables, JoinTable, As, On, Jointype.Join) { }
		public JOIN(object[] Tables, string JoinTable, int On) : this(Tables, JoinTable, On, Jointype.Join) { }
		/// <summary>
		/// A non-string join table is turned into a name the same way as the base tables.
		/// </summary>
		public JOIN(string[] Tables, object JoinTable, string As, string On, Jointype Type) : this(Tables, $"[{JoinTable.GetType().Name.Trim("[]".ToCharArray())}].[{JoinTable.ToString()}]", As, On, Type) { }
		public JOIN(string[] Tables, object JoinTable, string As, string On) : this(Tables, JoinTable, As, On, Jointype.Join) { }
		public JOIN(object[] Tables, Type SubTable, string As, string On, Jointype Type) : this(Tables, JOIN.GetSubTableQuery(SubTable, Type), As, On, Type) { }
		public JOIN(object[] Tables, Type SubTable, string As, string On) : this(Tables, SubTable, As, On, Jointype.Join) { }
		public JOIN(object[] Tables, object JoinTable, string As, string On, Jointype Type) : this(Tables.Select(x => x is string ? (string)x : $"[{x.GetType().Name.Trim("[]".ToCharArray())}].[{x.ToString()}]").OfType<String>().ToArray(), JoinTable, As, On, Type) { }
		public JOIN(object[] Tables, object JoinTable, string On, Jointype Type) : this(Tables, JoinTable, null, On, Type) { }
		public JOIN(object[] Tables, object JoinTable, string As, string On) : this(Tables, JoinTable, As, On, Jointype.Join) { }
		public JOIN(object[] Tables, object JoinTable, string On) : this(Tables, JoinTable, On, Jointype.Join) { }
		public JOIN(object[] Tables, object JoinTable, string As, int On, Jointype Type) : this(Tables.Select(x => x is string ? (string)x : $"[{x.GetType().Name.Trim("[]".ToCharArray())}].[{x.ToString()}]").OfType<String>().ToArray(), JoinTable, As, JOIN.STDJOINS[(STDJOIN)On], Type) { }
		public JOIN(object[] Tables, object JoinTable, int On, Jointype Type) : this(Tables, JoinTable, null, On, Type) { }
		public JOIN(object[] Tables, object JoinTable, string As, int On) : this(Tables, JoinTable, As, On, Jointype.Join) { }
		public JOIN(object[] Tables, object JoinTable, int On) : this(Tables, JoinTable, On, Jointype.Join) { }

		/// <summary>
		/// Single-table overloads wrap the table in a one-element array and otherwise follow the
		/// array overloads.
		/// </summary>
		public JOIN(string Table, string JoinTable, string As, string On, Jointype Type) : this(new string[] { Table }, JoinTable, As, On, Type) { }
		public JOIN(string Table, string JoinTable, string As, string On) : this(Table, JoinTable, As, On, Jointype.Join) { }
		public JOIN(string Table, Type SubTable, string As, string On, Jointype Type) : this(Table, JOIN.GetSubTableQuery(SubTable, Type), As, On, Type) { }
		public JOIN(string Table, Type SubTable, string As, string On) : this(Table, SubTable, As, On, Jointype.Join) { }
		public JOIN(object Table, string JoinTable, string As, string On, Jointype Type) : this($"[{Table.GetType().Name.Trim("[]".ToCharArray())}].[{Table.ToString()}]", JoinTable, As, On, Type) { }
		public JOIN(object Table, string JoinTable, string On, Jointype Type) : this(Table,JoinTable,null, On,Type) { }
		public JOIN(object Table, string JoinTable, string As, string On) : this(Table, JoinTable, As, On, Jointype.Join) { }
		public JOIN(object Table, string JoinTable, string On) : this(Table, JoinTable, On, Jointype.Join) { }
		public JOIN(object Table, string JoinTable, string As, int On, Jointype Type) : this($"[{Table.GetType().Name.Trim("[]".ToCharArray())}].[{Table.ToString()}]", JoinTable, As, JOIN.STDJOINS[(STDJOIN)On], Type) { }
		public JOIN(object Table, string JoinTable, int On, Jointype Type) : this(Table,JoinTable,null, On,Type) { }
		public JOIN(object Table, string JoinTable, string As, int On) : this(Table, JoinTable, As, On, Jointype.Join) { }
		public JOIN(object Table, string JoinTable, int On) : this(Table, JoinTable, On, Jointype.Join) { }
		public JOIN(string Table, object JoinTable, string As, string On, Jointype Type) : this(Table, $"[{JoinTable.GetType().Name.Trim("[]".ToCharArray())}].[{JoinTable.ToString()}]", As, On, Type) { }
		public JOIN(string Table, object JoinTable, string As, string On) : this(Table, JoinTable, As, On, Jointype.Join) { }
		public JOIN(object Table, Type SubTable, string As, string On, Jointype Type) : this(Table, JOIN.GetSubTableQuery(SubTable, Type), As, On, Type) { }
		public JOIN(object Table, Type SubTable, string As, string On) : this(Table, SubTable, As, On, Jointype.Join) { }
		public JOIN(object Table, object JoinTable, string As, string On, Jointype Type) : this($"[{Table.GetType().Name.Trim("[]".ToCharArray())}].[{Table.ToString()}]", JoinTable, As, On, Type) { }
		public JOIN(object Table, object JoinTable, string On, Jointype Type) : this(Table, JoinTable, null, On, Type) { }
		public JOIN(object Table, object JoinTable, string As, string On) : this(Table, JoinTable, As, On, Jointype.Join) { }
		public JOIN(object Table, object JoinTable, string On) : this(Table, JoinTable, On, Jointype.Join) { }
		public JOIN(object Table, object JoinTable, string As, int On, Jointype Type) : this(Table.GetType().Name.Trim("[]".ToCharArray()) + "." + Table.ToString(), JoinTable, As, JOIN.STDJOINS[(STDJOIN)On], Type) { }
		public JOIN(object Table, object JoinTable, int On, Jointype Type) : this(Table, JoinTable, null, On, Type) { }
		public JOIN(object Table, object JoinTable, string As, int On) : this(Table, JoinTable, As, On, Jointype.Join) { }
		public JOIN(object Table, object JoinTable, int On) : this(Table, JoinTable, On, Jointype.Join) { }

		/// <summary>
		/// Builds the text used as the join table for a Type argument: the type's standard query in
		/// parentheses, or, for an interface marked with UNION, a union over several types'
		/// standard queries.
		/// </summary>
		private static string GetSubTableQuery(Type SubTable, Jointype Type)
		{
			string query;
			if (SubTable.IsInterface)
			{
				// Only the first UNION attribute found is used; an interface without one yields an
				// empty query.
				UNION uni = SubTable.GetCustomAttributes(typeof(UNION), true).OfType<UNION>().FirstOrDefault();;
				if (uni != null)
				{
					// Column list from the interface's property names, e.g. properties ID and Name
					// give "ID, Name"; each union branch selects exactly these names from its
					// subquery.
					string cols = SubTable.GetProperties().Aggregate<PropertyInfo, StringBuilder, string>
						(new StringBuilder(), (sb, x) => sb.Append((sb.Length > 0 ? ", " : "") + x.Name), sb => sb.ToString());

					StringBuilder sb = new StringBuilder();
					foreach(Type typ in uni.SubQueries) 
					{ 
						// The first branch opens the parenthesis and each later one is preceded by
						// a UNION line; plain SQL UNION drops duplicate rows.
						if (sb.Length == 0) sb.Append("(");
						else sb.Append($"UNION\r\n");

						// Each branch wraps one type's standard query as derived table U, with its
						// inner lines indented by six spaces.
						sb.Append($"SELECT {cols}\r\nFROM ({LoadClassBase.GetStdQuery(typ).Replace("\r\n", "\r\n      ")}) AS U\r\n");
					}
					// With no SubQueries nothing was appended, so the query stays empty and gets
					// no parentheses.
					if (sb.Length > 0) sb.Append(")");

					query = sb.ToString();
				}
				else query = "";
			}
			else
			{
				query = $"({LoadClassBase.GetStdQuery(SubTable)})";
			}

			// Puts 6, 17 or 18 spaces after each line break depending on the join kind; only the
			// layout of the text changes, and union branches get this on top of their own indent.
			switch (Type)
			{
				case Jointype.Join:
					return query.Replace("\r\n", "\r\n      ");
				case Jointype.LeftOuter:
				case Jointype.FullOuter:
					return query.Replace("\r\n", "\r\n                 ");
				case Jointype.RightOuter:
					return query.Replace("\r\n", "\r\n                  ");
				default:
					return query;
			}
		}
		
		/// <summary>
		/// Returns the JOIN attributes of typ ordered so that each join's base tables are FROM
		/// tables or were joined earlier in the list.
		/// </summary>
		internal static JOIN[] GetJoins(Type typ, FROM[] froms)
		{
			var tmpRet = typ.GetCustomAttributes(typeof(JOIN), true).OfType<JOIN>();
			// Key for each FROM entry: its alias, or else the last dot part of its table without
			// brackets, lowercased; e.g. "[dbo].[PersonenBase]" with no alias gives
			// "personenbase".
			string[] FromTableNames = froms.Select(x => (x.As ?? x.Table.Split('.').Last().Trim("[]".ToCharArray())).ToLower()).ToArray();
			
            List<JOIN> ret = new List<JOIN>();
			// Base tables are normalized the same way; blank names are dropped, so a join whose
			// base tables are all blank qualifies on the first pass.
			var x = tmpRet.Select(x => new { x,BaseTableNames = x.BaseTables.Select(y=>y.Split('.').Last().Trim("[]".ToCharArray()).ToLower()).Where(y=>!string.IsNullOrWhiteSpace(y)).ToArray()}).ToList();
			// isFromTable holds only for a join with exactly one base table that is a FROM table;
			// joins with several base tables must pass the second test in the loop.
			var collect = x.Select(x => new { 
				Join=x.x,
				BaseTableNames=x.BaseTableNames, 
				isFromTable = x.BaseTableNames.Length==1 && FromTableNames.Contains(x.BaseTableNames.Single()) ,
			}).ToList();
			// Example: with FROM PersonenBase, a join A from PersonenBase to Teilnehmer and a join
			// B from Teilnehmer to TeilnehmerInfos, listed B then A, B fails first because
			// "teilnehmer" is neither in FROM nor placed, A is placed, then B matches A's join
			// table.
			while (collect.Any()) 
			{ 
				// Picks the first pending join whose single base table is a FROM table, or whose
				// base tables each match a FROM table or an alias or last table-name part of a join
				// already placed.
				// If none qualifies, First throws, so a cycle or an unknown base table fails here
				// instead of looping.
				var cur = collect.First(x=> x.isFromTable || ( !x.BaseTableNames.Any(z=>!FromTableNames.Contains(z) && !ret.Any(y=> (y.As ?? y.JoinTable.Split('.').Last().Trim("[]".ToCharArray())).ToLower()==z)) ) );
                // Removing the placed join keeps the loop finite, since each pass removes exactly
                // one entry or throws.
                ret.Add(cur.Join);
				collect.Remove(cur);
			}
			// The array holds the joins in the order they were placed, not the order of their
			// declaration.
			return ret.ToArray();
		}
	}
}

/*
 * Defines four period metrics over VALDELOR.Vorgänge. Each is a QmAbfrageBase whose private nested
 * LoadClassBase subclass carries FROM, JOIN and WHERE attributes, from which Load<T> builds the
 * SQL; the object array handed to it fills @p0, @p1 and onward by position. In every class,
 * Load(Zeitraum) turns the period into whole days, runs the nested LoadWert, and fills
 * Einzelposten and Wert. The two demo-request metrics count distinct customers, while the two
 * error metrics count entries. The per-result demo metric needs Abfragen to run before Load,
 * because Abfragen sets a static filter field ID that Load reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.data;
using System.Xml.Serialization;
using System.Xml.XPath;

namespace Priletra.life
{
	public class AbfrageDemoAnfragenType : QmAbfrageBase
	{
		[DISTINCT]
		[FROM(VALDELOR.Vorgänge)]
		[JOIN(VALDELOR.Vorgänge, QBASE.FirmenBase, "Vorgänge.KundeID = FirmenBase.ID")]
		[WHERE(VALDELOR.Vorgänge, "KundeID <> 2", " AND ", VALDELOR.Vorgänge, "StatusID <> 3", " AND ", " NOT ", VALDELOR.Vorgänge, "TicketTyp", " IS NULL ", " AND ", VALDELOR.Vorgänge, "TicketTyp = 10", " AND ", VALDELOR.Vorgänge, "TechDatenErstelltDatum >", " @p0 ", " AND ", VALDELOR.Vorgänge, "TechDatenErstelltDatum <", " @p1 ", " AND ", " NOT ", "EXISTS (SELECT * FROM VALDELOR.Verträge as v WHERE v.KundeID = Vorgänge.KundeID AND v.TechDatenGeloescht = 0 AND v.TechDatenErstelltDatum <= Vorgänge.TechDatenErstelltDatum)")]
		private class LoadDemoAnfragen : LoadClassBase
		{
			[COLUMN(VALDELOR.Vorgänge, "ID")]
			public int ID { get; set; }

			[COLUMN(QBASE.FirmenBase, "Anzeigename")]
			public string Kunde { get; set; }

			[COLUMN(VALDELOR.Vorgänge, "KundeID")]
			public int? KundeID { get; set; }

			[COLUMN(VALDELOR.Vorgänge, "Titel")]
			public string Titel { get; set; }


			public static IEnumerable<LoadDemoAnfragen> LoadWert(DateTime Von, DateTime Bis)
			{
				using (var db = ConnectionManager.NewDataContext())
					return Load<LoadDemoAnfragen>(db, new object[] { Von, Bis });
			}
		}

		public override void Load(ZeitraumType Zeitraum)
		{
			// A missing end falls back to the other end, then to today. The upper bound is the
			// following midnight, so a Von at 14:00 on day D with no Bis queries from midnight of
			// D to midnight of D+1.
			var r = LoadDemoAnfragen.LoadWert((Zeitraum.Von ?? Zeitraum.Bis ?? DateTime.Now.Date).Date,
				(Zeitraum.Bis ?? Zeitraum.Von ?? DateTime.Now.Date).Date.AddDays(1));
			this.Einzelposten = r.Select(x => new BaseSubEntry
			{
				ID = x.ID,
				Beschreibung = $"\"{x.Titel}\" - {x.Kunde} (#{x.KundeID})"
			}).ToArray();
			// Wert counts distinct KundeID values rather than rows. Three items from one customer
			// give three Einzelposten but a Wert of 1, and a null KundeID counts as one value.
			this.Wert = r.Select(x => x.KundeID).Distinct().Count();
		}

		
		public override string Beschreibung { get; set; } = "Die Anzahl der im Zeitraum erstellten Vorgänge bei dennen die Kunden nicht schon einen Vertrag hatten (Die nicht abgebrochen ID=3 wurden) Welche als Demo-Anfragen Eingestuft wurden. (enthält auch Einträge aus den anderen Demo-Abfragen!)";
		public override string Gruppe { get; set; } = "Anzahl Interessensbekundungen";
		public override string Name { get; set; } = "Einstufung Demo.Anfragen";
		public override int OrderIndex { get; set; } = 20;
		public override string Format { get; set; } = "{0:N0}";
	}

	/// <summary>
	/// Splits the demo-request count by the entry stored in the filter field named DemoErgebnis.
	/// There is one instance per distinct entry, plus the instance Abfragen is called on, which has
	/// no entry.
	/// </summary>
	public class AbfrageDemoAnfragenTypeEntry : QmAbfrageBase
	{
		/// <summary>
		/// Shared by all instances and set only in Abfragen. Before that call it stays 0, so Load
		/// would filter on filter field 0.
		/// </summary>
		static int FilterFeldID;
		[DISTINCT]
		[FROM(VALDELOR.Vorgänge)]
		[JOIN(VALDELOR.Vorgänge, QBASE.FirmenBase, "Vorgänge.KundeID = FirmenBase.ID")]
		[JOIN(VALDELOR.Vorgänge, FILTER.FilterfelderVorgänge, "Vorgänge.ID = FilterfelderVorgänge.[VorgangID]", JOIN.Jointype.LeftOuter)]
		[WHERE(VALDELOR.Vorgänge, "KundeID <> 2", " AND ", "(",
			FILTER.FilterfelderVorgänge, "FilterfeldID", " IS NULL ", " OR ", FILTER.FilterfelderVorgänge, "FilterfeldID =", " @p2 ", ")", " AND ",
			"LTRIM(RTRIM(COALESCE(", FILTER.FilterfelderVorgänge, "Eintrag, ''))) =", " @p3 ", " AND ",
			VALDELOR.Vorgänge, "StatusID <> 3", " AND ", " NOT ", VALDELOR.Vorgänge, "TicketTyp", " IS NULL ", " AND ", VALDELOR.Vorgänge, "TicketTyp = 10", " AND ", VALDELOR.Vorgänge, "TechDatenErstelltDatum >", " @p0 ", " AND ", VALDELOR.Vorgänge, "TechDatenErstelltDatum <", " @p1 ", " AND ", " NOT ", "EXISTS (SELECT * FROM VALDELOR.Verträge as v WHERE v.KundeID = Vorgänge.KundeID AND v.TechDatenGeloescht = 0 AND v.TechDatenErstelltDatum <= Vorgänge.TechDatenErstelltDatum)")]
		private class LoadDemoAnfragen : LoadClassBase
		{
			[COLUMN(VALDELOR.Vorgänge, "ID")]
			public int ID { get; set; }

			[COLUMN(QBASE.FirmenBase, "Anzeigename")]
			public string Kunde { get; set; }

			[COLUMN(VALDELOR.Vorgänge, "KundeID")]
			public int? KundeID { get; set; }

			[COLUMN(VALDELOR.Vorgänge, "Titel")]
			public string Titel { get; set; }


			public static IEnumerable<LoadDemoAnfragen> LoadWert(DateTime Von, DateTime Bis, int FilterFeldID, string Eintrag)
			{
				using (var db = ConnectionManager.NewDataContext())
					return Load<LoadDemoAnfragen>(db, new object[] { Von, Bis, FilterFeldID, Eintrag });
			}
		}

		/// <summary>
		/// Shows the entry text as the name, or "Unbekannt" when there is none. Assignments are
		/// ignored, so the name cannot diverge from Eintrag.
		/// </summary>
		public override string Name { get => Eintrag??"Unbekannt"; set { } }
		string Eintrag;
		public override IEnumerable<QmAbfrageBase> Abfragen()
		{
			using (var Db = ConnectionManager.NewDataContext())
			{
				// FirstOrDefault yields 0 when no filter field is named DemoErgebnis.
				FilterFeldID = Db.Filterfelder.Where(x => x.Feldname == "DemoErgebnis").Select(x => x.ID).FirstOrDefault();
				// Entries from both the used values and the predefined values are trimmed, blanks
				// are dropped and duplicates removed, so " Kauf" and "Kauf" give one instance. The
				// ToArray calls run the queries before the context is disposed.
				return (new QmAbfrageBase[]{this}).Concat(Db.FilterfelderVorgänge.Where(x=> x.FilterfeldID == FilterFeldID && x.Eintrag!=null && !string.IsNullOrEmpty(x.Eintrag.Trim())).Select(x=>x.Eintrag.Trim())
						.Concat(Db.FilterfelderEintraege.Where(x => x.FilterfeldID == FilterFeldID && x.Eintrag != null && !string.IsNullOrEmpty(x.Eintrag.Trim())).Select(x => x.Eintrag.Trim())  ).Distinct().ToArray()
					.Select(x=> new AbfrageDemoAnfragenTypeEntry { Eintrag = x }))
					.ToArray();
			}
		}

		public override void Load(ZeitraumType Zeitraum)
		{
			// An instance without Eintrag passes an empty string, which together with the COALESCE
			// in the WHERE matches items whose value is missing or blank.
			var r = LoadDemoAnfragen.LoadWert((Zeitraum.Von ?? Zeitraum.Bis ?? DateTime.Now.Date).Date,
				(Zeitraum.Bis ?? Zeitraum.Von ?? DateTime.Now.Date).Date.AddDays(1),FilterFeldID, Eintrag ?? string.Empty);
			this.Einzelposten = r.Select(x => new BaseSubEntry
			{
				ID = x.ID,
				Beschreibung = $"\"{x.Titel}\" - {x.Kunde} (#{x.KundeID})"
			}).ToArray();
			// As in the total count, Wert is the number of distinct customers, not of items.
			this.Wert = r.Select(x => x.KundeID).Distinct().Count();
		}

		
		public override string Beschreibung { get; set; } = "Die Anzahl der im Zeitraum erstellten Vorgänge bei dennen die Kunden nicht schon einen Vertrag hatten (Die nicht abgebrochen ID=3 wurden) Welche als Demo-Anfragen Eingestuft wurden. Aufgeteilt auf die eingestellten Ergebnisse der Demo-Anfrage (enthält auch Einträge aus den anderen Demo-Abfragen!)";
		public override string Gruppe { get; set; } = "Interessensbekundungen Ergebnisse";
		public override int OrderIndex { get; set; } = 25;
		public override string Format { get; set; } = "{0:N0}";
	}
	/// <summary>
	/// Counts error reports in filter category 51, collapsing reports whose exception text is the
	/// same apart from tags and whitespace.
	/// </summary>
	public class AbfrageFehlermeldungenKategorie : QmAbfrageBase
	{
		/// <summary>
		/// The NOT EXISTS keeps only the step with the lowest ID per work item, so each item
		/// contributes its first step's description once.
		/// </summary>
		[FROM(VALDELOR.Vorgänge)]
		[JOIN(VALDELOR.Vorgänge, FILTER.VorgangsfilterReg, "Vorgänge.ID = VorgangsfilterReg.VorgängeID")]
		[JOIN(VALDELOR.Vorgänge, VALDELOR.VorgängeArbeitsschritte, "Vorgänge.ID = VorgängeArbeitsschritte.VorgangID")]
		[WHERE(FILTER.VorgangsfilterReg, "VorgangsfilterID = 51", " AND ", VALDELOR.Vorgänge, "StatusID <> 3", " AND ", VALDELOR.Vorgänge, "TechDatenErstelltDatum >", " @p0 ", " AND ", VALDELOR.Vorgänge, "TechDatenErstelltDatum <", " @p1 ", " AND ", " NOT ",
			"EXISTS (SELECT * FROM VALDELOR.VorgängeArbeitsschritte as s WHERE ",VALDELOR.VorgängeArbeitsschritte , "ID > s.ID AND ", VALDELOR.Vorgänge, "ID = s.VorgangID)")]
		private class LoadFehler : LoadClassBase
		{
			[COLUMN(VALDELOR.Vorgänge, "ID")]
			public int ID { get; set; }

			[COLUMN(VALDELOR.VorgängeArbeitsschritte, "Beschreibung")]
			public string Beschreibung { get; set; }
			
			/// <summary>
			/// Group 1 is the rest of the line after "Ausnahme(n):". Because . stops at a line
			/// break, later lines are ignored.
			/// </summary>
			static readonly Regex ExceptionRegEx = new Regex("Ausnahme\\(n\\):(.*)", RegexOptions.Compiled);
			/// <summary>
			/// Builds the grouping key: removing every tag and whitespace run makes
			/// "&lt;b&gt;Null&lt;/b&gt; ref" and "Nullref" compare equal.
			/// </summary>
			static readonly Regex TagsAndSpacesRegEx = new Regex(@"\<[^\>]+\>|\s+", RegexOptions.Compiled);
			/// <summary>
			/// Matches a run of consecutive br tags with their trailing whitespace, so several line
			/// breaks become one Environment.NewLine.
			/// </summary>
			static readonly Regex NewLineTagsRegEx = new Regex(@"\<br\s*\/?\>\s*(\<br\s*\/?\>\s*)*", RegexOptions.Compiled);
			/// <summary>
			/// Captures the text from "Exceptiontype:" up to the first following "Stacktrace". With
			/// no match the group is empty, and the entry's description becomes empty.
			/// </summary>
			static readonly Regex ReadableMessageRegEx = new Regex(@"(Exceptiontype:.*?)Stacktrace", RegexOptions.Compiled);
			/// <summary>
			/// Drops rows with blank descriptions or without the exception marker, groups the rest
			/// by the normalized key and keeps the last row of each group, so Wert in Load equals
			/// the number of distinct messages. The display text is the readable part with br runs
			/// turned into line breaks, trimmed and HTML-decoded.
			/// </summary>
			public static BaseSubEntry[] LoadWert(DateTime Von, DateTime Bis)
			{
				using (var db = ConnectionManager.NewDataContext())
					return Load<LoadFehler>(db, new object[] { Von, Bis })
						.Where(e=> !string.IsNullOrWhiteSpace( e.Beschreibung))
						.Select( e=> new { er = ExceptionRegEx.Match(e.Beschreibung).Groups[1].Value, e.ID})
						.Where(a=> !string.IsNullOrWhiteSpace(a.er))
						.Select(a => new { 
							a.ID,
							Beschreibung = HttpUtility.HtmlDecode(NewLineTagsRegEx.Replace(ReadableMessageRegEx.Match(a.er).Groups[1].Value, Environment.NewLine).Trim()),
							t =TagsAndSpacesRegEx.Replace(a.er, "") })
						.GroupBy(a => a.t,((a,Group)=> new {x= Group.Last() }))
						.Select(a => new BaseSubEntry
						{
							ID = a.x.ID,
							Beschreibung = a.x.Beschreibung
						})
						.ToArray();
			}
		}

		public override void Load(ZeitraumType Zeitraum)
		{
			Einzelposten=  LoadFehler.LoadWert((Zeitraum.Von ?? Zeitraum.Bis ?? DateTime.Now.Date).Date,
				(Zeitraum.Bis ?? Zeitraum.Von ?? DateTime.Now.Date).Date.AddDays(1));
				
			this.Wert =Einzelposten.Count();
		}

		public override string Beschreibung { get; set; } = "Die Anzahl der im Zeitraum erstellten Vorgänge (Die nicht abgebrochen ID=3 wurden) in der Kategorie Errorreporting (ID=51) Identische Fehlermeldungen möglichst raussortiert.";
		public override string Gruppe { get; set; } = "Anzahl Fehlermeldungen durch Kunden";
		public override string Name { get; set; } = "Kategorie Errorreporting";
		public override int OrderIndex { get; set; } = 30;
		public override string Format { get; set; } = "{0:N0}";
	}
	/// <summary>
	/// Counts tickets of TicketTyp 1 outside filter category 51 in the period. Its rows serve
	/// directly as sub entries.
	/// </summary>
	public class AbfrageFehlermeldungenSoftwareBug : QmAbfrageBase
	{
		IEnumerable<ISubEntry> _Einzelposten;
		/// <summary>
		/// Setting the list also sets Wert to its count, or to 0 for null, and then calls Changed
		/// with the property name, so Load only needs to assign Einzelposten.
		/// </summary>
		public override IEnumerable<ISubEntry> Einzelposten
		{
			get => _Einzelposten;
			set
			{
				_Einzelposten = value;
				Wert = value?.Count() ?? 0;
				Changed(nameof(Einzelposten));
			}
		}
		/// <summary>
		/// There is no DISTINCT here, so an item registered in several categories other than 51
		/// yields one row per registration.
		/// </summary>
		[FROM(VALDELOR.Vorgänge)]
		[JOIN(VALDELOR.Vorgänge, FILTER.VorgangsfilterReg, "Vorgänge.ID = VorgangsfilterReg.VorgängeID")]
		[WHERE(FILTER.VorgangsfilterReg, "VorgangsfilterID <> 51", " AND ", VALDELOR.Vorgänge, "StatusID <> 3", " AND ", " NOT ", VALDELOR.Vorgänge, "TicketTyp", " IS NULL ", " AND ", VALDELOR.Vorgänge, "TicketTyp = 1", " AND ",
			VALDELOR.Vorgänge, "TechDatenErstelltDatum >", " @p0 ", " AND ", VALDELOR.Vorgänge, "TechDatenErstelltDatum <", " @p1 ")]
		private class LoadFehler : LoadClassBase, ISubEntry
		{
			[COLUMN(VALDELOR.Vorgänge, "ID")]
			public int ID { get; set; }

			[COLUMN(VALDELOR.Vorgänge, "Titel")]
			public string Beschreibung { get; set; }

			/// <summary>
			/// A SQL NULL column fills the ISubEntry members Wert and Einheit, leaving them null.
			/// </summary>
			[COLUMN("NULL")]
			public double? Wert { get; set; }

			[COLUMN("NULL")]
			public string Einheit { get; set; }

			/// <summary>
			/// ToArray materializes the rows before the context is disposed, and the setter's Count
			/// then works on the array without querying again.
			/// </summary>
			public static IEnumerable<LoadFehler> LoadWert(DateTime Von, DateTime Bis)
			{
				using (var db = ConnectionManager.NewDataContext())
					return Load<LoadFehler>(db, new object[] { Von, Bis }).ToArray();
			}
		}

		/// <summary>
		/// No explicit Wert assignment is needed because the Einzelposten setter derives it.
		/// </summary>
		public override void Load(ZeitraumType Zeitraum)
		{
			Einzelposten = LoadFehler.LoadWert((Zeitraum.Von ?? Zeitraum.Bis ?? DateTime.Now.Date).Date,
				(Zeitraum.Bis ?? Zeitraum.Von ?? DateTime.Now.Date).Date.AddDays(1));
			
		}

		public override string Beschreibung { get; set; } = "Die Anzahl der im Zeitraum erstellten Vorgänge (Die nicht abgebrochen ID=3 wurden) ausserhalb der Kategorie Errorreporting mit der Einstuffung Softwarefehler(Bug)";
		public override string Gruppe { get; set; } = "Anzahl Fehlermeldungen durch Kunden";
		public override string Name { get; set; } = "weitere gemeldete Bugs";
		public override int OrderIndex { get; set; } = 40;
		public override string Format { get; set; } = "{0:N0}";
	}
}

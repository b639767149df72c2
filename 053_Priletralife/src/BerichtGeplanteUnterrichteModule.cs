/*
 * Builds the planned-lessons report module: date filters plus display tags, four column switches
 * stored as '0'/'1' characters, and rows for the planned lessons of one participation. GetData
 * filters, sorts and limits in the query, then reads the results into memory. After that it
 * composes the teacher name and blanks switched-off columns, while DataClass formats the weekday
 * times on each read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priletra.life.data;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Infrastructure;

namespace Priletra.life
{
	public class BerichtGeplanteUnterrichteModule : Berichtsmodul
	{
		protected List<Tuple<int, string>> KursPairs;

		public override string ModulBezeichnung { get; set; } = "Geplante Unterrichte";

		public override string ModulBezeichnungIntern { get; set; } = "geplanteUnterrichte";

		protected override IEnumerable<FilterDescriptor> PossibleFilter { get; set; } = new FilterDescriptor[]
		{
			new FilterDescriptor(1)
			{
				Bezeichnung = "Markierungen",
				Filtertype = typeof(BerichtsmodulMarkierungsfilter),
				Singelton = true,
				ModulAbhängig = true,
			},
			new CountFilterDiscriptor(2)
			{
				Bezeichnung = "Datumsfilterart",
				Filtertype = typeof(BerichtsmodulAuswahlFilter),
				Singelton = false,
				Count = 3,
				AuswahlList = new WritableTuple<int,string>[]
				{
					new WritableTuple<int,string>(0, "Unterrichtsbeginn im Zeitraum"),
					new WritableTuple<int,string>(1, "Erstellt im Zeitraum"),
					new WritableTuple<int,string>(2, "Geändert im Zeitraum"),
				}
			},
			new FilterDescriptor(3)
			{
				Bezeichnung = "Zeitraum",
				Filtertype = typeof(BerichtsmodulZeitraumfilter),
				Singelton = false,

			},
			new FilterDescriptor(5)
			{
				Bezeichnung = "Anzeige-Tags",
				Filtertype = typeof(BerichtsmodulAnzeigefilter),
				Singelton = true,
			}
		};

		public BerichtGeplanteUnterrichteModule(BerichtsmodulGruppe gruppe) : base(gruppe)
		{
		}

		/// <summary>
		/// All four columns start shown until DeSerializePropertys overwrites them.
		/// </summary>
		public bool IsZeitraumSichtbar { get; set; } = true;
		public bool IsZeitenSichtbar { get; set; } = true;
		public bool IsLehrkraftSichtbar { get; set; } = true;
		public bool IsBemerkungenSichtbar { get; set; } = true;
		public override void LoadNewData(QlDataContext db)
		{
		}
		protected override void DeSerializePropertys(string modul)
		{
			// Four characters in the order SerializePropertys writes them; anything but '1' reads
			// as false, and a shorter string throws IndexOutOfRangeException.
			IsZeitraumSichtbar = modul[0] == '1';
			IsZeitenSichtbar = modul[1] == '1';
			IsLehrkraftSichtbar = modul[2] == '1';
			IsBemerkungenSichtbar = modul[3] == '1';
		}

		protected override string SerializePropertys()
		{
			return (IsZeitraumSichtbar ? "1" : "0") +
				(IsZeitenSichtbar ? "1" : "0") +
				(IsLehrkraftSichtbar ? "1" : "0") +
				(IsBemerkungenSichtbar ? "1" : "0");
		}
		public override Type GetDataType => typeof(DataClass);

		/// <summary>
		/// The planned lessons of the report's participation that the filters let through (markings, the start,
		/// creation or change in the period), earliest first, with their time on each weekday; each column only
		/// where switched on.
		/// </summary>
		public override System.Collections.IEnumerable GetData(QlDataContext db)
		{
			var tvId = Report.TvID;
			var query = GetMarkierungenQuery(db.Unterrichtsplanung.Where(u => u.TechDaten.Geloescht == false && u.TeilnahmeverlaufID == tvId));
			// The 2 matches the Datumsfilterart descriptor ID. No end selector is passed, and that
			// filter's three choices name only start, creation and change.
			query = GetZeitraumQuery(query, 2, u => u.Zeitraum.Von, null, u => u.TechDaten.ErstelltDatum, u => u.TechDaten.GeaendertDatum);

			// With a surname, the teacher reads as first and last name joined by a space and
			// trimmed, so a missing first name leaves just the surname. Without a surname, the
			// LehrkraftQL5 text is used. The weekday times are always copied and hidden only when
			// formatted.
			bool zeitraum = IsZeitraumSichtbar, zeiten = IsZeitenSichtbar, lehrkraft = IsLehrkraftSichtbar, bemerkungen = IsBemerkungenSichtbar;
			// Names and visibility are applied after ToArray, so the interpolation and Trim run in
			// memory rather than in the query.
			return query.OrderBy(u => u.Zeitraum.Von).Take(CalculateRows)
				.Select(u => new { u.Bezeichnung, u.Bemerkung, u.Zeitraum, Mo = u.Mo.Zeitraum, Di = u.Di.Zeitraum, Mi = u.Mi.Zeitraum, Do = u.Do.Zeitraum, Fr = u.Fr.Zeitraum, Sa = u.Sa.Zeitraum, So = u.So.Zeitraum, u.Lehrkraft.Name.Vorname, u.Lehrkraft.Name.Nachname, u.LehrkraftQL5 })
				.ToArray()
				.Select(u => new DataClass
				{
					Bezeichnung = u.Bezeichnung,
					Bemerkungen = bemerkungen ? u.Bemerkung : null,
					Lehrkraft = lehrkraft ? (u.Nachname != null ? $"{u.Vorname} {u.Nachname}".Trim() : u.LehrkraftQL5) : null,
					Zeitraum = zeitraum ? u.Zeitraum : null,
					_MoZeit = u.Mo,
					_DiZeit = u.Di,
					_MiZeit = u.Mi,
					_DoZeit = u.Do,
					_FrZeit = u.Fr,
					_SaZeit = u.Sa,
					_SoZeit = u.So,
					Show_Zeitraum = zeitraum,
					Show_Zeiten = zeiten,
					Show_Lehrkraft = lehrkraft,
					Show_Bemerkungen = bemerkungen
				}).ToArray();
		}

		public class DataClass
		{
			public string Bezeichnung { get; set; }
			public string Bemerkungen { get; set; }
			public string Lehrkraft { get; set; }
			public ZeitraumType Zeitraum { get; set; }
			public ZeitraumType _MoZeit;
			public string MoZeit => GetZeitString(_MoZeit);
			public ZeitraumType _DiZeit;
			public string DiZeit => GetZeitString(_DiZeit);
			public ZeitraumType _MiZeit;
			public string MiZeit => GetZeitString(_MiZeit);
			public ZeitraumType _DoZeit;
			public string DoZeit => GetZeitString(_DoZeit);
			public ZeitraumType _FrZeit;
			public string FrZeit => GetZeitString(_FrZeit);
			public ZeitraumType _SaZeit;
			public string SaZeit => GetZeitString(_SaZeit);
			public ZeitraumType _SoZeit;
			public string SoZeit => GetZeitString(_SoZeit);

			/// <summary>
			/// Returns null only when Show_Zeiten is false; a null Show_Zeiten still shows times.
			/// No time or no start and end gives "kein Unterricht", only an end gives "bis …", and
			/// only a start gives "ab …". With both, start 8:00 and end 9:30 give "08:00 - 09:30"
			/// under a German culture, since ToShortTimeString follows the current culture.
			/// </summary>
			private string GetZeitString(ZeitraumType zeit)
			{
				if (Show_Zeiten == false) return null;
				if (zeit == null || zeit.Von == null)
				{
					if (zeit == null || zeit.Bis == null) return "kein Unterricht";
					return "bis " + zeit.Bis.Value.ToShortTimeString();
				}
				if (zeit.Bis == null)
				{
					return "ab "+zeit.Von.Value.ToShortTimeString();
				}
				return zeit.Von.GetValueOrDefault().ToShortTimeString() + " - " + zeit.Bis.GetValueOrDefault().ToShortTimeString();
			}



			public bool? Show_Zeitraum { get; set; }
			public bool? Show_Zeiten { get; set; }
			public bool? Show_Lehrkraft { get; set; }
			public bool? Show_Bemerkungen { get; set; }
		}
	}
}

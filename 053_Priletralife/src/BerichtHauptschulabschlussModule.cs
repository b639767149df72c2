/*
 * Builds the Hauptschulabschluss report module for one participation. It offers only the
 * display-tag filter, stores two column switches as '0'/'1' characters, and returns at most one
 * row. GetData reads both exam kinds and the measure goal's flag, then fills one DataClass with
 * the latest exam and resit. The switches only travel as Show_ flags and blank no values.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life
{
	public class BerichtHauptschulabschlussModule : Berichtsmodul
	{
		public override string ModulBezeichnung { get; set; } = "Hauptschulabschluss";

		public override string ModulBezeichnungIntern { get; set; } = "Hauptschulabschluss";

		public bool IsPruefungSichtbar { get; set; } = true;
		public bool IsWdhPruefungSichtbar { get; set; } = true;

		protected override IEnumerable<FilterDescriptor> PossibleFilter { get; set; } = new FilterDescriptor[]
		{
			new FilterDescriptor(1)
			{
				Bezeichnung = "Anzeige-Tags",
				Filtertype = typeof(BerichtsmodulAnzeigefilter),
				Singelton = true,
			}
		};

		public BerichtHauptschulabschlussModule(BerichtsmodulGruppe gruppe) : base(gruppe)
		{
		}
		protected override void DeSerializePropertys(string modul)
		{
			// Two characters in SerializePropertys order; anything but '1' reads as false, and a
			// shorter string throws IndexOutOfRangeException.
			IsPruefungSichtbar = modul[0] == '1';
			IsWdhPruefungSichtbar = modul[1] == '1';
		}

		protected override string SerializePropertys()
		{
			return (IsPruefungSichtbar ? "1" : "0") +
			(IsWdhPruefungSichtbar ? "1" : "0");
		}
		public override Type GetDataType => typeof(DataClass);

		/// <summary>
		/// One row for the report's participation: whether the lower-secondary certificate is aimed at (its measure
		/// goal), and the latest exam and resit of that kind; none when the participation holds neither.
		/// </summary>
		public override System.Collections.IEnumerable GetData(data.QlDataContext db)
		{
			var tvId = Report.TvID;
			int hsa = (int)Raldero.Types.Enums.Prüfungsarten.HSAPrüfung, wdh = (int)Raldero.Types.Enums.Prüfungsarten.HSAPrüfungWdh;
			// Newest first, so the first entry of each kind picked below is that kind's latest
			// exam.
			var pruefungen = db.Pruefungsergebnisse
				.Where(p => p.TechDaten.Geloescht == false && p.TeilnahmeverlaufID == tvId && (p.Pruefungsart == hsa || p.Pruefungsart == wdh))
				.OrderByDescending(p => p.Datum)
				.Select(p => new { p.Pruefungsart, p.Datum, p.Note, p.NoteAlpha, p.Status, p.Bemerkungen })
				.ToArray();
			// Takes HSAvorgesehen of the first non-deleted measure goal found; it is null when
			// there is none or when the flag itself is null.
			var erwerb = db.Massnahmeziele.Where(m => m.TechDaten.Geloescht == false && m.TeilnahmeverlaufID == tvId).Select(m => m.HSAvorgesehen).FirstOrDefault();
			var prf = pruefungen.FirstOrDefault(p => p.Pruefungsart == hsa);
			var wdhPrf = pruefungen.FirstOrDefault(p => p.Pruefungsart == wdh);
			// The result is empty only when the flag and both exams are all missing; a false flag
			// alone still yields a row.
			if (erwerb == null && prf == null && wdhPrf == null)
				return Array.Empty<DataClass>();

			return new[]
			{
				new DataClass
				{
					// A missing exam leaves its fields null, its status 0 and its Vorhanden flag
					// false. A present exam's status text comes from the Prüfungsstatus
					// description.
					ErwerbHSA = erwerb,
					PrfVorhanden = prf != null,
					PrfDatum = prf?.Datum,
					PrfNote = prf?.Note,
					PrfNoteAlpha = prf?.NoteAlpha,
					PrfStatus = prf?.Status ?? 0,
					PrfStatusString = prf == null ? null : Enumerations.EnumFunctions.GetEnumDescription((Raldero.Types.Enums.Prüfungsstatus)prf.Status, true),
					PrfBemerkungen = prf?.Bemerkungen,
					WdhVorhanden = wdhPrf != null,
					WdhDatum = wdhPrf?.Datum,
					WdhNote = wdhPrf?.Note,
					WdhNoteAlpha = wdhPrf?.NoteAlpha,
					WdhStatus = wdhPrf?.Status ?? 0,
					WdhStatusString = wdhPrf == null ? null : Enumerations.EnumFunctions.GetEnumDescription((Raldero.Types.Enums.Prüfungsstatus)wdhPrf.Status, true),
					WdhBemerkungen = wdhPrf?.Bemerkungen,
					Show_Pruefung = IsPruefungSichtbar,
					Show_WdhPruefung = IsWdhPruefungSichtbar
				}
			};
		}

		public class DataClass
		{
			public bool? ErwerbHSA { get; set; }

			public bool? PrfVorhanden { get; set; }
			public DateTime? PrfDatum { get; set; }
			public double? PrfNote { get; set; }
			public string PrfNoteAlpha { get; set; }
			public int PrfStatus { get; set; }
			public string PrfStatusString { get; set; }
			public string PrfBemerkungen { get; set; }
			public bool? WdhVorhanden { get; set; }
			public DateTime? WdhDatum { get; set; }
			public double? WdhNote { get; set; }
			public string WdhNoteAlpha { get; set; }
			public int WdhStatus { get; set; }
			public string WdhStatusString { get; set; }
			public string WdhBemerkungen { get; set; }

			public bool? Show_Pruefung { get; set; }
			public bool? Show_WdhPruefung { get; set; }

		}
	}
}

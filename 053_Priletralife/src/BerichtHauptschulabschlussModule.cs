using System;
using System.Collections.Generic;

namespace Priletra.life
{
	/// <summary>
	/// Report section for lower-secondary exam results: main exam and resit, each shown or hidden
	/// by its own flag.
	/// </summary>
	public class BerichtHauptschulabschlussModule : Berichtsmodul
	{
		public override string ModulBezeichnung { get; set; } = "Hauptschulabschluss";

		public override string ModulBezeichnungIntern { get; set; } = "Hauptschulabschluss";

		public bool IsPruefungSichtbar { get; set; } = true;
		public bool IsWdhPruefungSichtbar { get; set; } = true;

		/// <summary>
		/// Only the display-tag filter exists here, so no data needs loading.
		/// </summary>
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
		/// <summary>
		/// Reads two characters in the order written by SerializePropertys; a shorter string
		/// throws.
		/// </summary>
		protected override void DeSerializePropertys(string modul)
		{
			IsPruefungSichtbar = modul[0] == '1';
			IsWdhPruefungSichtbar = modul[1] == '1';
		}

		/// <summary>
		/// First character is the exam, second the resit; e.g. resit hidden gives "10".
		/// </summary>
		protected override string SerializePropertys()
		{
			return (IsPruefungSichtbar ? "1" : "0") +
			(IsWdhPruefungSichtbar ? "1" : "0");
		}
		public override Type GetDataType => typeof(DataClass);

		/// <summary>
		/// Exam and resit carry the same field set, with Prf and Wdh prefixes.
		/// </summary>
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

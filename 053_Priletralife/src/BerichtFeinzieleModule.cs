/*
 * Builds the Feinziele report module. It declares which filters a user may place, loads the
 * current competences into the competence filter, and stores six column switches as a string of
 * '0'/'1' characters. It then turns the filtered objectives of one participation into DataClass
 * rows. Until LoadNewData runs, the competence descriptor offers only a placeholder with ID 0, and
 * GetData treats a choice of 0 as no restriction. Each switch both blanks hidden values in the
 * rows and travels along as a Show_ flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Priletra.life.Identity;
using Raldero.Types.Enums;
using Raldero.Infrastructure;

namespace Priletra.life
{
	public class BerichtFeinzieleModule : Berichtsmodul
	{
		public override string ModulBezeichnung { get; set; } = "Feinziele";

		public override string ModulBezeichnungIntern { get; set; } = "Feinziele";
		/// <summary>
		/// Competence starts shown; the other five switches start hidden until DeSerializePropertys
		/// or a caller sets them.
		/// </summary>
		public bool IsKompetenzSichtbar { get; set; } = true;
		public bool IsStatusSichtbar { get; set; }
		public bool IsKontrollartSichtbar { get; set; }
		public bool IsErgebnisSichtbar { get; set; }
		public bool IsAufgabenSichtbar { get; set; }
		public bool IsAufgabenStatusSichtbar { get; set; }

		/// <summary>
		/// Each descriptor's number is the FilterID that LoadNewData and GetData look up: 4 for
		/// competences and 5 for states. Descriptor 2 is the date-filter kind, whose six choices
		/// are numbered 0 to 5.
		/// </summary>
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
				Count = 6,
				AuswahlList = new WritableTuple<int,string>[]
				{
					new WritableTuple<int,string>(0, "Beginn im Zeitraum"),
					new WritableTuple<int,string>(1, "Ende im Zeitraum"),
					new WritableTuple<int,string>(2, "Teilweise im Zeitraum"),
					new WritableTuple<int,string>(3, "Vollständig im Zeitraum"),
					new WritableTuple<int,string>(4, "Erstellt im Zeitraum"),
					new WritableTuple<int,string>(5, "Geändert im Zeitraum"),
				}
			},
			new FilterDescriptor(3)
			{
				Bezeichnung = "Zeitraum",
				Filtertype = typeof(BerichtsmodulZeitraumfilter),
				Singelton = false,

			},
			new CountFilterDiscriptor(4)
			{
				Bezeichnung = "Kompetenz",
				Filtertype = typeof(BerichtsmodulAuswahlFilter),
				Singelton = false,
				AuswahlList = new WritableTuple<int,string>[]
				{
					new WritableTuple<int,string>(0, "Nicht geladen"),
				},
				Count = 1,
				ModulAbhängig = true,
			},
			new CountFilterDiscriptor(5)
			{
				Bezeichnung = "Status",
				Filtertype = typeof(BerichtsmodulEnumAuswahlFilter),
				Singelton = false,
				EnumType = typeof(FeinzielStatus),
				Count = typeof(FeinzielStatus).GetEnumValues().Length -1,

				ModulAbhängig = true,
			},
			new FilterDescriptor(6)
			{
				Bezeichnung = "Anzeige-Tags",
				Filtertype = typeof(BerichtsmodulAnzeigefilter),
				Singelton = true,
			}
		};

		public BerichtFeinzieleModule(BerichtsmodulGruppe gruppe) : base(gruppe)
		{
		}

		public override void LoadNewData(QlDataContext db)
		{
			// Descriptor 4 is declared in the PossibleFilter initializer, which runs per instance,
			// so its Count and AuswahlList are replaced on this module's own array.
			var Kompetenzfilter = PossibleFilter.OfType<CountFilterDiscriptor>().Where(f => f.FilterID == 4).FirstOrDefault();
			// Keeps competences shared by all clients (MandantID null) plus those of the current
			// client. It drops deleted ones and orders by Reihenfolge, with ID breaking ties; each
			// becomes an (ID, Bezeichnung) pair.
			var KompetenzListe = db.Kompetenzen.Where(z => (z.MandantID == null || z.MandantID==IdentityManager.ClientId) && z.TechDaten.Geloescht == false).OrderBy(z => z.Reihenfolge).ThenBy(z=>z.ID).Select(z => new WritableTuple<int, string>() { Item1 = z.ID, Item2 = z.Bezeichnung }).ToArray();
			Kompetenzfilter.Count = KompetenzListe.Length;
			Kompetenzfilter.AuswahlList = KompetenzListe;

			// Competence filters already placed on the report get the same array. A choice whose
			// ID is no longer in it falls back to 0: for example, Selected 17 against IDs 3, 5 and
			// 9 becomes 0, which GetData ignores.
			foreach (var fil in Filter.OfType<BerichtsmodulAuswahlFilter>().Where(f => f.FilterID == Kompetenzfilter.FilterID))
			{
				fil.AuswahlList = KompetenzListe;
				if (!KompetenzListe.Where(k => k.Item1 == fil.Selected).Any())
				{
					fil.Selected = 0;
				}
				// Reports both the list and the selection as changed, even when the selection
				// stayed the same.
				fil.Changed("AuswahlListe");
				fil.Changed("Selected");
			}
		}
		protected override void DeSerializePropertys(string modul)
		{
			// Each switch is one character at a fixed position, in the order SerializePropertys
			// writes them. Any character other than '1' reads as false, and a string shorter than
			// six characters throws IndexOutOfRangeException.
			IsKompetenzSichtbar = modul[0] == '1';
			IsStatusSichtbar = modul[1] == '1';
			IsKontrollartSichtbar = modul[2] == '1';
			IsErgebnisSichtbar = modul[3] == '1';
			IsAufgabenSichtbar = modul[4] == '1';
			IsAufgabenStatusSichtbar = modul[5] == '1';
		}

		protected override string SerializePropertys()
		{
			// Example: with only competence and tasks shown, this gives "100010".
			return (IsKompetenzSichtbar ? "1" : "0") +
			(IsStatusSichtbar ? "1" : "0") +
			(IsKontrollartSichtbar ? "1" : "0") +
			(IsErgebnisSichtbar ? "1" : "0") +
			(IsAufgabenSichtbar ? "1" : "0") +
			(IsAufgabenStatusSichtbar ? "1" : "0");
		}

		public override Type GetDataType => typeof(DataClass);

		/// <summary>
		/// The learning objectives of the report's participation that the filters let through (markings, the period's
		/// begin, end, overlap, creation or change, the competences and states chosen), earliest first, each with its
		/// tasks per role where switched on; each column only where switched on.
		/// </summary>
		public override System.Collections.IEnumerable GetData(QlDataContext db)
		{
			var tvId = Report.TvID;
			// The 2 matches the ID of the Datumsfilterart descriptor; the four selectors give the
			// objective's start, end, creation and change dates.
			var query = GetMarkierungenQuery(db.Feinziele.Where(f => f.TechDaten.Geloescht == false && f.TeilnahmeverlaufID == tvId));
			query = GetZeitraumQuery(query, 2, f => f.Zeitraum.Von, f => f.Zeitraum.Bis, f => f.TechDaten.ErstelltDatum, f => f.TechDaten.GeaendertDatum);
			// Several competence filters may be placed, and an objective passes when its
			// KompetenzID equals any chosen ID. Filters left at 0 are skipped, so with none chosen
			// no competence restriction applies.
			var kompetenzen = Filter.OfType<BerichtsmodulAuswahlFilter>().Where(f => f.FilterID == 4 && f.Selected != 0).Select(f => (int?)f.Selected).ToArray();
			if (kompetenzen.Any()) query = query.Where(f => kompetenzen.Contains(f.KompetenzID));
			// Only status filters with a choice made count; an objective passes when its Status
			// equals any of them.
			var status = Filter.OfType<BerichtsmodulEnumAuswahlFilter>().Where(f => f.FilterID == 5 && f.IstSelected).Select(f => f.Selected).ToArray();
			if (status.Any()) query = query.Where(f => status.Contains(f.Status));

			// Earliest start comes first, with at most CalculateRows objectives. Deleted tasks are
			// left out, and the rest come in Reihenfolge order, which each role's list below
			// keeps.
			var ziele = query.OrderBy(f => f.Zeitraum.Von).Take(CalculateRows)
				.Select(f => new
				{
					f.Ziel, f.Zeitraum, Kompetenz = f.Kompetenz.Bezeichnung, f.Status, f.Kontrolle, f.Ergebnis,
					Aufgaben = f.Aufgaben.Where(a => a.TechDaten.Geloescht == false).OrderBy(a => a.Reihenfolge).ToList()
				})
				.ToArray();

			bool kompetenz = IsKompetenzSichtbar, statusSichtbar = IsStatusSichtbar, kontrollart = IsKontrollartSichtbar, ergebnis = IsErgebnisSichtbar, aufgaben = IsAufgabenSichtbar, aufgabenStatus = IsAufgabenStatusSichtbar;
			// Returns null for every role when tasks are hidden. Otherwise it picks the tasks
			// whose Ausfuehrender text is the role's enum value written as a decimal number, so a
			// role valued 3 matches "3". Task status is blanked unless task status is shown.
			List<T> Aufgaben<T>(IEnumerable<FeinzieleAufgaben> alle, AufgabenArten art) where T : DataClassAufgabe, new()
				=> !aufgaben ? null : alle.Where(a => a.Ausfuehrender == ((int)art).ToString()).Select(a => new T { Aufgabe = a.Aufgabe, Status = aufgabenStatus ? a.Status : null, Show_Status = aufgabenStatus }).ToList();

			// StatusInt is filled even when the status column is hidden; Show_Status carries that
			// choice instead.
			return ziele.Select(f => new DataClass
			{
				Ziel = f.Ziel,
				Zeitraum = f.Zeitraum,
				Kompetenz = kompetenz ? f.Kompetenz : null,
				StatusInt = f.Status,
				Kontrollart = kontrollart ? f.Kontrolle : null,
				Ergebnis = ergebnis ? f.Ergebnis : null,
				AufgabenTeilnehmer = Aufgaben<DataClassAufgabeTn>(f.Aufgaben, AufgabenArten.Tn),
				AufgabenLehrkraft = Aufgaben<DataClassAufgabeLk>(f.Aufgaben, AufgabenArten.Lehrkraft),
				AufgabenSozialpädagogen = Aufgaben<DataClassAufgabeSp>(f.Aufgaben, AufgabenArten.Sozialpädagoge),
				AufgabenGemeinsam = Aufgaben<DataClassAufgabeGm>(f.Aufgaben, AufgabenArten.Gemeinsame),
				AufgabenAusbilder = Aufgaben<DataClassAufgabeAb>(f.Aufgaben, AufgabenArten.Ausbilder),
				AufgabenBetreuer = Aufgaben<DataClassAufgabeBb>(f.Aufgaben, AufgabenArten.Betreuer),
				AufgabenPsychologen = Aufgaben<DataClassAufgabePs>(f.Aufgaben, AufgabenArten.Psychologen),
				AufgabenTherapeuten = Aufgaben<DataClassAufgabeTh>(f.Aufgaben, AufgabenArten.Therapeuten),
				Show_Kompetenz = kompetenz,
				Show_Status = statusSichtbar,
				Show_Kontrollart = kontrollart,
				Show_Ergebnis = ergebnis,
				Show_Aufgaben = aufgaben
			}).ToArray();
		}
		/// <summary>
		/// One task line; each role has its own empty subclass, so each role list has a distinct
		/// element type.
		/// </summary>
		public class DataClassAufgabe
		{
			public string Aufgabe { get; set; }
			public int? Status { get; set; }

			public string StatusString
			{
				get
				{
					// A null status, including the one set when task status is hidden, reads "kein
					// Status". Codes 1 to 4 have texts, and any other code, for example 7, reads
					// "unbekannter Status".
					switch (Status)
					{
						case null: return "kein Status";
						case 1: return "Aufgabe wurde erfüllt";
						case 2: return "Aufgabe wurde teilweise erfüllt";
						case 3: return "Aufgabe wurde nicht erfüllt";
						case 4: return "Aufgabe hinfällig";
					}
					return "unbekannter Status";
				}
			}
			public bool Show_Status { get; set; }
		}
		public class DataClassAufgabeTn : DataClassAufgabe { }
		public class DataClassAufgabeLk : DataClassAufgabe { }
		public class DataClassAufgabeSp : DataClassAufgabe { }
		public class DataClassAufgabeGm : DataClassAufgabe { }
		public class DataClassAufgabeAb : DataClassAufgabe { }
		public class DataClassAufgabeBb : DataClassAufgabe { }
		public class DataClassAufgabePs : DataClassAufgabe { }
		public class DataClassAufgabeTh : DataClassAufgabe { }

		public class DataClass
		{
			public string Ziel { get; set; }
			public ZeitraumType Zeitraum { get; set; }
			public string Kompetenz { get; set; }
			/// <summary>
			/// Derived on each read from StatusInt through the FeinzielStatus description.
			/// </summary>
			public string Status => ((FeinzielStatus)StatusInt).GetEnumDescription(true);
			public string Kontrollart { get; set; }
			public string Ergebnis { get; set; }
			public List<DataClassAufgabeTn> AufgabenTeilnehmer { get; set; }
			public List<DataClassAufgabeLk> AufgabenLehrkraft { get; set; }
			public List<DataClassAufgabeSp> AufgabenSozialpädagogen { get; set; }
			public List<DataClassAufgabeGm> AufgabenGemeinsam { get; set; }
			public List<DataClassAufgabeAb> AufgabenAusbilder { get; set; }
			public List<DataClassAufgabeBb> AufgabenBetreuer { get; set; }
			public List<DataClassAufgabePs> AufgabenPsychologen { get; set; }
			public List<DataClassAufgabeTh> AufgabenTherapeuten { get; set; }

			public bool Show_Kompetenz { get; set; }
			public bool Show_Status { get; set; }
			public bool Show_Kontrollart { get; set; }
			public bool Show_Ergebnis { get; set; }
			public bool Show_Aufgaben { get; set; }

			public int StatusInt;
		}
	}
}

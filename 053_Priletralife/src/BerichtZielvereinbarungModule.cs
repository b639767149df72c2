/*
 * Builds the report section for a participation's current goal agreement. LoadNewData works out
 * the programme type and reads the type and reachability value of the newest non-deleted
 * agreement. It then creates one InhaltCheck per content kind, and these carry the data that the
 * labels are computed from. SerializePropertys and DeSerializePropertys store and restore which
 * contents are checked, plus four visibility flags; both use _Inhalte, so LoadNewData must already
 * have set it. GetData passes the newest agreement to GetZeilen, which fills the row object by
 * reflection, matching members by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.data;
using Priletra.life.Ziele;
using System.Reflection;

namespace Priletra.life
{
	public class BerichtZielvereinbarungModule : Berichtsmodul
	{
		public override string ModulBezeichnung { get; set; } = "Aktuelle Zielvereinbarung";
		public override string ModulBezeichnungIntern { get; set; } = "Zielvereinbarung";

		public bool IsInhaltSichtbar { get; set; } = true;

		#region Variablen

		#region Nicht Speicherbares

		#region AllInhalte
		/// <summary>
		/// Programme type computed in LoadNewData; GetData passes it on for content labels and role
		/// headings.
		/// </summary>
		private Auftragstyp MT;
		private IEnumerable<InhaltCheck> _Inhalte;
		#endregion

		#endregion

		#region Speicherbare
		public bool IsLuVTypSichtbar { get; set; }
		public bool IsAufgabenSichtbar { get; set; }
		public bool IsAufgabenStatusSichtbar { get; set; }
		#endregion

		#region Auslesbare
		#region Combobox
		/// <summary>
		/// The getter returns a new array, but its elements are the same InhaltCheck objects, so
		/// changing IsChecked on them changes this module's state.
		/// </summary>
		public IEnumerable<InhaltCheck> Inhalte
		{
			get => _Inhalte.ToArray();
			set => _Inhalte = value;
		}
		#endregion
		#endregion        
		#endregion
		public BerichtZielvereinbarungModule(BerichtsmodulGruppe gruppe) : base(gruppe)
		{
		}

		public override void LoadNewData(QlDataContext db)
		{
			#region Calculate Auftrag Typ
			// Fallback order: the report's own MassnahmeTyp, then the profile's type mapped by
			// GetAuftragTyp, otherwise the value 99 cast to Auftragstyp.
			MT = (Gruppe.Report.MassnahmeTyp != null ? (Auftragstyp)Gruppe.Report.MassnahmeTyp : ((Gruppe.Report.Profil.Massnahmetyp != null ? ZieleKompetenzenPage.GetAuftragTyp(Gruppe.Report.Profil.Massnahmetyp) : (Auftragstyp)99)));
			#endregion

			#region Get Berwertungstatus

			// These defaults stay in place when the report has no TvID or the participation has no
			// agreement.
			LuvTypen Luv = LuvTypen.Normal0815;
			int ZE = 0;
			
			if (Report.TvID != 0)
            {
				// Takes the newest non-deleted agreement (highest ID), with the value of its first
				// non-deleted content of Art 14.
				var tmp = db.Zielvereinbarungen.Where(zv => zv.TeilnahmeverlaufID == Report.TvID && zv.TechDaten.Geloescht == false)
					.OrderByDescending(zv => zv.ID)
					.Select(zv =>
						new
						{
							LuVTyp = zv.LuVTyp,
							ZielEreichbar = db.ZielvereinbarungenInhalte.Where(inhalt => inhalt.TechDaten.Geloescht == false && inhalt.Art == 14 && inhalt.ZielvereinbarungID == zv.ID).Select(inhalt => inhalt.Wert).FirstOrDefault()
						})
					.FirstOrDefault();
				if (tmp != null)
				{
				if (tmp.LuVTyp != null)
					Luv = (LuvTypen)tmp.LuVTyp;
				// A value that is not blank but is not an integer makes int.Parse throw here.
				if (!string.IsNullOrWhiteSpace(tmp.ZielEreichbar))
					ZE = int.Parse(tmp.ZielEreichbar);
				}
			}
			#endregion

			#region Lade alle Inhalte
			// One entry per LuvInhaltTypen value, all checked by default. Every entry shares the
			// same MT, Luv and ZE, which its Text uses.
			Inhalte = Enum.GetValues(typeof(LuvInhaltTypen)).OfType<LuvInhaltTypen>().Select(r => new InhaltCheck() { Art = r, AuftragTyp = MT, LuvTyp = Luv , ZielEreichbar = ZE}).ToArray();

			#endregion

			Changed("Inhalte");
		}

		#region Classes
		/// <summary>
		/// One task row. StatusString maps the codes 1 to 4 to text; any other number gives
		/// "unbekannter Status".
		/// </summary>
		public class DataClassAufgabe
        {

			public string Aufgabe { get; set; }
			public int? Status;

			public string StatusString
			{
				get
				{
					// Status is also null when GetZeilen hides statuses, so the row then shows
					// "kein Status".
					if (Status == null)
						return "kein Status";


					switch (Status)
					{
						case 1:
							return "Aufgabe wurde erfüllt";
						case 2:
							return "Aufgabe wurde teilweise erfüllt";
						case 3:
							return "Aufgabe wurde nicht erfüllt";
						case 4:
							return "Aufgabe hinfällig";

						default:
							return "unbekannter Status";

					}
				}
			}

			public bool Show_Status { get; set; }
		}

		/// <summary>
		/// Empty subclasses, one per role. GetZeilen reads the element type of each Aufgaben_
		/// property and creates instances of that type.
		/// </summary>
		public class DataClassAufgabeTn : DataClassAufgabe { }
		public class DataClassAufgabeLk : DataClassAufgabe { }
		public class DataClassAufgabeSp : DataClassAufgabe { }
		public class DataClassAufgabeGm : DataClassAufgabe { }
		public class DataClassAufgabeAb : DataClassAufgabe { }
		public class DataClassAufgabeBb : DataClassAufgabe { }
		public class DataClassAufgabePs : DataClassAufgabe { }
		public class DataClassAufgabeTh : DataClassAufgabe { }
		public class DataClassAufgabeFp : DataClassAufgabe { }



		public class DataClassInhalt
		{
			private string _Inhalt;

			public int Art { get; set; }
			public string Inhalt
			{
				get
				{
					// For this kind, the stored value may hold two date parts split by char 30.
					// Contains guarantees that split[1] exists, and an empty part becomes a null
					// end of the period. The formatted text replaces _Inhalt, so later reads
					// return it without parsing again.
					if (Art == (int)LuvInhaltTypen.Abweichung_vom_Zielvorschlag && _Inhalt != null)
                    {
						if (_Inhalt.Contains(((char)30).ToString()))
						{
							var split = _Inhalt.Split((char)30);
							_Inhalt = new ZeitraumType(!string.IsNullOrWhiteSpace(split[0]) ? DateTime.Parse(split[0]) : default(DateTime?), !string.IsNullOrWhiteSpace(split[1]) ? DateTime.Parse(split[1]) : default(DateTime?)).ToString();
						}
					}
					return _Inhalt;
				}
				set => _Inhalt = value;
			}
		}


		
		#region Datenklasse
		/// <summary>
		/// GetZeilen sets members by name. A renamed TypInt, Zeitraum, Show_ or Inhalte member
		/// makes GetZeilen fail, and a renamed Wert_ member stops that content from being filled.
		/// </summary>
		public class DataClass
		{
			public int? TypInt;
			public ZeitraumType Zeitraum { get; set; }

			public string Typ
			{
				get
				{
					// Hidden type and a missing type both show "kein Typ".
					if(!Show_Typ || TypInt == null)
						return "kein Typ";
					return Enumerations.EnumFunctions.GetEnumDescription((LuvTypen)TypInt,true);
				}
			}


			/// <summary>
			/// A field rather than a property, because GetZeilen reads it with GetField and uses
			/// its generic argument as the element type.
			/// </summary>
			public IEnumerable<DataClassInhalt> Inhalte;


			public IEnumerable<DataClassAufgabeTn> Aufgaben_Tn { get; set; }
			public IEnumerable<DataClassAufgabeAb> Aufgaben_Ausbilder { get; set; }
			public IEnumerable<DataClassAufgabeLk> Aufgaben_Lehrkraft { get; set; }
			public IEnumerable<DataClassAufgabeSp> Aufgaben_Sozialpädagoge { get; set; }
			public IEnumerable<DataClassAufgabeBb> Aufgaben_Betreuer { get; set; }
			public IEnumerable<DataClassAufgabeGm> Aufgaben_Gemeinsame { get; set; }
			public IEnumerable<DataClassAufgabePs> Aufgaben_Psychologen { get; set; }
			public IEnumerable<DataClassAufgabeTh> Aufgaben_Therapeuten { get; set; }
			public IEnumerable<DataClassAufgabeFp> Aufgaben_Fachpersonal { get; set; }


			public string AufgabenBezeichnung_Tn { get; set; }
			public string AufgabenBezeichnung_Ausbilder { get; set; }
			public string AufgabenBezeichnung_Lehrkraft { get; set; }
			public string AufgabenBezeichnung_Sozialpädagoge { get; set; }
			public string AufgabenBezeichnung_Betreuer { get; set; }
			public string AufgabenBezeichnung_Gemeinsame { get; set; }
			public string AufgabenBezeichnung_Psychologen { get; set; }
			public string AufgabenBezeichnung_Therapeuten { get; set; }
			public string AufgabenBezeichnung_Fachpersonal { get; set; }


			/// <summary>
			/// Each Wert_ name must equal a LuvInhaltTypen member name, or that name with ö written
			/// as oe, to be filled.
			/// </summary>
			public string Wert_Ziel1 { get; set; }
			public string Wert_Foerderbedarf { get; set; }
			public string Wert_Ziel2 { get; set; }
			public string Wert_BegründungZiel2 { get; set; }
			public string Wert_Stufe { get; set; }
			public string Wert_BegründungStufe { get; set; }
			public string Wert_VerlängerungBis { get; set; }
			public string Wert_VerlängerungUnterstützung { get; set; }
			public string Wert_VerlängerungText { get; set; }
			public string Wert_SachstandVermittlung { get; set; }
			public string Wert_Vorschlag { get; set; }
			public string Wert_ZielErreichbar { get; set; }
			public string Wert_Ergebnis { get; set; }
			public string Wert_Bemerkungen { get; set; }
			public string Wert_AusbildungsreifeErreicht { get; set; }
			public string Wert_StufeZeitraum { get; set; }
			public string Wert_Wochenstunden { get; set; }
			public string Wert_Fächer { get; set; }
			public string Wert_VorbereitungAbschluss { get; set; }
			public string Wert_ErweiterteAbschlüsse { get; set; }
			public string Wert_Unterrichtsort { get; set; }



			public string Bezeichnung_Ziel1 { get; set; }
			public string Bezeichnung_Foerderbedarf { get; set; }
			public string Bezeichnung_Ziel2 { get; set; }
			public string Bezeichnung_BegründungZiel2 { get; set; }
			public string Bezeichnung_Stufe { get; set; }
			public string Bezeichnung_BegründungStufe { get; set; }
			public string Bezeichnung_VerlängerungBis { get; set; }
			public string Bezeichnung_VerlängerungUnterstützung { get; set; }
			public string Bezeichnung_VerlängerungText { get; set; }
			public string Bezeichnung_SachstandVermittlung { get; set; }
			public string Bezeichnung_Vorschlag { get; set; }
			public string Bezeichnung_ZielErreichbar { get; set; }
			public string Bezeichnung_Ergebnis { get; set; }
			public string Bezeichnung_Bemerkungen { get; set; }
			public string Bezeichnung_AusbildungsreifeErreicht { get; set; }
			public string Bezeichnung_StufeZeitraum { get; set; }
			public string Bezeichnung_Wochenstunden { get; set; }
			public string Bezeichnung_Fächer { get; set; }
			public string Bezeichnung_VorbereitungAbschluss { get; set; }
			public string Bezeichnung_ErweiterteAbschlüsse { get; set; }			
			public string Bezeichnung_Unterrichtsort { get; set; }


			/// <summary>
			/// pentry.SetValue sets these true only when the stored value is not blank.
			/// </summary>
			public bool Hat_Ziel1 { get; set; }
			public bool Hat_Foerderbedarf { get; set; }
			public bool Hat_Ziel2 { get; set; }
			public bool Hat_BegründungZiel2 { get; set; }
			public bool Hat_Stufe { get; set; }
			public bool Hat_BegründungStufe { get; set; }
			public bool Hat_VerlängerungBis { get; set; }
			public bool Hat_VerlängerungUnterstützung { get; set; }
			public bool Hat_VerlängerungText { get; set; }
			public bool Hat_SachstandVermittlung { get; set; }
			public bool Hat_Vorschlag { get; set; }
			public bool Hat_ZielErreichbar { get; set; }
			public bool Hat_Ergebnis { get; set; }
			public bool Hat_Bemerkungen { get; set; }
			public bool Hat_AusbildungsreifeErreicht { get; set; }
			public bool Hat_StufeZeitraum { get; set; }
			public bool Hat_Wochenstunden { get; set; }
			public bool Hat_Fächer { get; set; }
			public bool Hat_VorbereitungAbschluss { get; set; }
			public bool Hat_ErweiterteAbschlüsse { get; set; }
			public bool Hat_Unterrichtsort { get; set; }




			/// <summary>
			/// Copied from the module's visibility settings for each row.
			/// </summary>
			public bool Show_Typ { get; set; }
			public bool Show_Inhalte { get; set; }
			public bool Show_Aufgaben { get; set; }


		}

		#endregion
		#region AllInhaltCheck
		/// <summary>
		/// One selectable content kind, with the data its label depends on.
		/// </summary>
		public class InhaltCheck
		{
			public bool IsChecked { get; set; } = true;
			public int ZielEreichbar;
			public Auftragstyp AuftragTyp;
			public LuvTypen LuvTyp;
			public LuvInhaltTypen Art;

			/// <summary>
			/// Uses GetInhaltText for the label and falls back to the enum description when that
			/// text is blank.
			/// </summary>
			public string Text
			{
				get
				{
					if (string.IsNullOrWhiteSpace(Zielvereinbarung.GetInhaltText(Art, AuftragTyp, LuvTyp, ZielEreichbar, null)))
						return Priletra.life.Enumerations.EnumFunctions.GetEnumDescription(Art,true);
					return Zielvereinbarung.GetInhaltText(Art, AuftragTyp, LuvTyp, ZielEreichbar, null);
				}
			}

			/// <summary>
			/// Same as Text, but the parameter hides the field, so the caller's reachability value
			/// is used.
			/// </summary>
			public string getText(int ZielEreichbar)
			{
				if (string.IsNullOrWhiteSpace(Zielvereinbarung.GetInhaltText(Art, AuftragTyp, LuvTyp, ZielEreichbar, null)))
					return Priletra.life.Enumerations.EnumFunctions.GetEnumDescription(Art, true);
				return Zielvereinbarung.GetInhaltText(Art, AuftragTyp, LuvTyp, ZielEreichbar, null);
			}
		}

		protected override IEnumerable<Berichtsmodul.FilterDescriptor> PossibleFilter { get; set; } = new Berichtsmodul.FilterDescriptor[] {
				new Berichtsmodul.FilterDescriptor(1) { Bezeichnung = "Anzeige-Tags", Filtertype = typeof(BerichtsmodulAnzeigefilter),Singelton = true}
			};


		#endregion


		/// <summary>
		/// Links a checked content to its Wert_, Hat_ and Bezeichnung_ members on the row type.
		/// Wert is never null here, because GetZeilen drops entries without it; Hat and Bezeichnung
		/// may be null.
		/// </summary>
		public class pentry
		{
			public InhaltCheck Inhalt;
			public PropertyInfo Wert;
			public PropertyInfo Hat;
			public PropertyInfo Bezeichnung;

			public void SetValue(object target, string Wert,int ZielEreichbar)
			{
				// With 0 the label uses the InhaltCheck's own ZielEreichbar; otherwise it uses the
				// row's value.
				Bezeichnung?.SetValue(target,(ZielEreichbar==0?Inhalt.Text:Inhalt.getText(ZielEreichbar)), null);
				// A blank value is stored as an empty string with Hat false, never as null.
				if(string.IsNullOrWhiteSpace(Wert))
				{
					Hat?.SetValue(target, false, null);
					this.Wert.SetValue(target, string.Empty, null);
				}
				else
				{
					Hat?.SetValue(target, true, null);
					this.Wert.SetValue(target, Wert, null);
				}
			}
		}

		/// <summary>
		/// Expects the format written by SerializePropertys: the checked Art numbers joined by
		/// commas, char 31, then four '0'/'1' characters. For example, "2,5", the separator and
		/// "1011" checks 2 and 5 and hides only the type.
		/// </summary>
		protected override void DeSerializePropertys(string modul)
		{
			var split = modul.IndexOf((char)31);
			var inhalte = modul.Substring(0, split);

			// Everything is unchecked first, so only the listed numbers end up checked.
			foreach (var inhalt in _Inhalte)
				inhalt.IsChecked = false;

			var arten = inhalte.Split(',');
			for(int i = 0;i < arten.Length;i++)
            {
				var inhalt = arten[i];
				if (string.IsNullOrWhiteSpace(inhalt))
					continue;
				// Numbers with no matching content are skipped.
				var at = _Inhalte.Where(i =>(int)i.Art == int.Parse(inhalt)).FirstOrDefault();
				if (at == null)
					continue;
				at.IsChecked = true;
			}

			modul = modul.Substring(split+1);

			// Flag order: contents, type, tasks, task status.
			IsInhaltSichtbar = modul[0] == '1';
			IsLuVTypSichtbar = modul[1] == '1';
			IsAufgabenSichtbar = modul[2] == '1';
			IsAufgabenStatusSichtbar = modul[3] == '1';

		}


		protected override string SerializePropertys()
		{
			var serialzedInhalte = string.Empty;
			// Uses enum order, because _Inhalte is built from Enum.GetValues.
			var checkedArten = _Inhalte.Where(i => i.IsChecked).Select(i=>(int)i.Art).ToArray();
			if(checkedArten.Any())
            {
				foreach (var art in checkedArten)
					serialzedInhalte += art+",";
				// Removes the trailing comma. With nothing checked, the part before the separator
				// stays empty.
				serialzedInhalte = serialzedInhalte.Substring(0, serialzedInhalte.Length - 1);
			}

			return serialzedInhalte +(char)31+ (IsInhaltSichtbar ? "1" : "0") +(IsLuVTypSichtbar?"1":"0")+ (IsAufgabenSichtbar ? "1" : "0") + (IsAufgabenStatusSichtbar ? "1" : "0");
		}

		public override Type GetDataType => typeof(DataClass);

		/// <summary>
		/// The participation's current goal agreement (its newest) as one row.
		/// </summary>
		public override System.Collections.IEnumerable GetData(QlDataContext db)
		{
			var tvId = Report.TvID;
			// Take(1) gives zero rows or one row.
			var aktuelle = db.Zielvereinbarungen.Where(zv => zv.TeilnahmeverlaufID == tvId && zv.TechDaten.Geloescht == false).OrderByDescending(zv => zv.ID).Take(1);
			return GetZeilen<DataClass>(aktuelle, _Inhalte, MT, IsInhaltSichtbar, IsLuVTypSichtbar, IsAufgabenSichtbar, IsAufgabenStatusSichtbar);
		}

		/// <summary>
		/// One row per goal agreement, of this section's row type or the goal agreements section's (both name their
		/// members alike): period and type, each checked content with its label and value (Wert_, Hat_ and
		/// Bezeichnung_ named after the content), and the tasks without a competence per role (Aufgaben_ and
		/// AufgabenBezeichnung_ named after the role, with the role's heading for the programme type).
		/// </summary>
		internal static T[] GetZeilen<T>(IQueryable<Zielvereinbarungen> zielvereinbarungen, IEnumerable<InhaltCheck> inhalte, Auftragstyp mt, bool inhaltSichtbar, bool typSichtbar, bool aufgabenSichtbar, bool statusSichtbar) where T : new()
		{
			var typ = typeof(T);
			// Tries the exact name, then the name with ö replaced by oe, so an enum name
			// containing ö can still match a member spelled with oe.
			PropertyInfo Feld(string vorsilbe, LuvInhaltTypen art) => typ.GetProperty(vorsilbe + art) ?? typ.GetProperty(vorsilbe + art.ToString().Replace("ö", "oe"));
			var geprüft = inhalte.Where(i => i.IsChecked).ToArray();
			// Checked contents without a Wert_ member on T are left out of the fields, but they
			// can still appear in the Inhalte list.
			var felder = geprüft.Select(i => new pentry { Inhalt = i, Wert = Feld("Wert_", i.Art), Hat = Feld("Hat_", i.Art), Bezeichnung = Feld("Bezeichnung_", i.Art) }).Where(p => p.Wert != null).ToArray();
			// T must have a generic field named Inhalte; its element type is created for each
			// content.
			var inhaltTyp = typ.GetField("Inhalte").FieldType.GetGenericArguments()[0];

			// One query per call. It loads the non-deleted contents and the non-deleted tasks that
			// have neither BasiskompetenzID nor AlternativeID, ordered by Reihenfolge.
			var zvs = zielvereinbarungen.Select(zv => new
			{
				zv.LuVTyp,
				zv.Zeitraum,
				Inhalte = zv.Inhalte.Where(i => i.TechDaten.Geloescht == false).Select(i => new { i.Art, i.Wert }).ToList(),
				Aufgaben = zv.Aufgaben.Where(a => a.TechDaten.Geloescht == false && a.BasiskompetenzID == null && a.AlternativeID == null).OrderBy(a => a.Reihenfolge).Select(a => new { a.Ausfuehrender, a.Aufgabe, a.Status }).ToList()
			}).ToArray();

			return zvs.Select(zv =>
			{
				var zeile = new T();
				typ.GetField("TypInt").SetValue(zeile, zv.LuVTyp);
				typ.GetProperty("Zeitraum").SetValue(zeile, zv.Zeitraum);
				typ.GetProperty("Show_Typ").SetValue(zeile, typSichtbar);
				typ.GetProperty("Show_Inhalte").SetValue(zeile, inhaltSichtbar);
				typ.GetProperty("Show_Aufgaben").SetValue(zeile, aufgabenSichtbar);

				// Returns the first non-deleted value of that Art, or null when there is none.
				string Wert(LuvInhaltTypen art) => zv.Inhalte.Where(i => i.Art == (int)art).Select(i => i.Wert).FirstOrDefault();
				// A missing or non-numeric value gives 0, and labels then use InhaltCheck.Text.
				var zielErreichbar = int.TryParse(Wert(LuvInhaltTypen.ZielErreichbar), out var ze) ? ze : 0;
				// When contents are hidden, the Wert_, Hat_ and Bezeichnung_ members keep their
				// defaults and the Inhalte field stays null.
				if (inhaltSichtbar)
				{
					foreach (var feld in felder)
						feld.SetValue(zeile, Wert(feld.Inhalt.Art), zielErreichbar);
					// Only checked contents with a non-blank value are listed, in checked order.
					var liste = geprüft.Where(i => !string.IsNullOrWhiteSpace(Wert(i.Art))).Select(i =>
					{
						var inhalt = Activator.CreateInstance(inhaltTyp);
						inhaltTyp.GetProperty("Art").SetValue(inhalt, (int)i.Art);
						inhaltTyp.GetProperty("Inhalt").SetValue(inhalt, Wert(i.Art));
						return inhalt;
					}).ToArray();
					// A typed array is needed, because an object[] cannot be assigned to a field
					// of IEnumerable of the element type.
					var inhalteListe = Array.CreateInstance(inhaltTyp, liste.Length);
					Array.Copy(liste, inhalteListe, liste.Length);
					typ.GetField("Inhalte").SetValue(zeile, inhalteListe);
				}

				if (aufgabenSichtbar)
				{
					// Roles without an Aufgaben_ property on T are skipped.
					foreach (var art in Enum.GetValues<AufgabenArten>())
					{
						var aufgabenFeld = typ.GetProperty("Aufgaben_" + art);
						if (aufgabenFeld == null) continue;
						var aufgabeTyp = aufgabenFeld.PropertyType.GetGenericArguments()[0];
						// Matches tasks by the role's integer value and keeps the Reihenfolge
						// order.
						var aufgaben = zv.Aufgaben.Where(a => a.Ausfuehrender == (int)art).ToArray();
						var liste = Array.CreateInstance(aufgabeTyp, aufgaben.Length);
						for (var i = 0; i < aufgaben.Length; i++)
						{
							var aufgabe = Activator.CreateInstance(aufgabeTyp);
							aufgabeTyp.GetProperty("Aufgabe").SetValue(aufgabe, aufgaben[i].Aufgabe);
							// A hidden status is stored as null, so StatusString shows "kein
							// Status".
							aufgabeTyp.GetField("Status").SetValue(aufgabe, statusSichtbar ? aufgaben[i].Status : null);
							aufgabeTyp.GetProperty("Show_Status").SetValue(aufgabe, statusSichtbar);
							liste.SetValue(aufgabe, i);
						}
						aufgabenFeld.SetValue(zeile, liste);
						// The heading is the Name of the first DisplayAuftragstyp attribute for
						// this programme type; without one, it is the role's enum name.
						typ.GetProperty("AufgabenBezeichnung_" + art)?.SetValue(zeile,
							Raldero.Infrastructure.EnumHelper.GetAttributes<Raldero.Types.DisplayAuftragstypAttribute>(art).FirstOrDefault(a => a.Auftragstyp == mt)?.Name ?? art.ToString());
					}
				}
				return zeile;
			}).ToArray();
		}
		#endregion

	}
}

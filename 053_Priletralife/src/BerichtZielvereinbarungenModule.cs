/*
 * Builds a report section that lists the goal agreements of one participation, newest data first
 * loaded by LoadNewData and then rows by GetData. LoadNewData works out the measure type and, from
 * the participation's agreement with the highest ID, the LuV type and an Art 14 target value. It
 * then builds one selectable content entry per LuvInhaltTypen value. GetData filters the
 * participation's agreements by the chosen date filter kind and period and turns them into
 * DataClass rows, shaped by the checked entries and four display flags. SerializePropertys and
 * DeSerializePropertys store and restore the check marks and flags as one string, and they
 * enumerate the entry list, so that list must be set first, as LoadNewData does.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpf.Core.Serialization;
using Raldero.Infrastructure;
using Raldero.Types.ValueLists;
using Priletra.life.data;
using Priletra.life.Ziele;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Types.Enums;
using Raldero.Types.Basestuff;
using StringIntervals;
using DevExpress.Xpf.Core;
using Priletra.life.Enumerations;

namespace Priletra.life
{
    public class BerichtZielvereinbarungenModule : Berichtsmodul
    {

        #region Berichtsmodul Implementation

        public override string ModulBezeichnung { get; set; } = "Zielvereinbarungen";

        public override string ModulBezeichnungIntern { get; set; } = "Zielvereinbarung";

        /// <summary>
        /// Written as the first of the four flag characters after the separator in
        /// SerializePropertys; it starts true, while the other three flags start false.
        /// </summary>
        public bool IsInhaltSichtbar { get; set; } = true;

        /// <summary>
        /// Three filters can be attached: display tags (marked Singelton), the date filter kind
        /// with six numbered choices, and the period. The choices' labels name begin, end, partial
        /// overlap, full overlap, creation and change; GetData hands GetZeitraumQuery exactly those
        /// four dates of an agreement.
        /// </summary>
        protected override IEnumerable<FilterDescriptor> PossibleFilter { get; set; } = new FilterDescriptor[]
        {
            new FilterDescriptor(1){Bezeichnung = "Anzeige-Tags",Filtertype = typeof(BerichtsmodulAnzeigefilter), Singelton = true },
            new CountFilterDiscriptor(2) {Bezeichnung = "Datumsfilterart",Filtertype = typeof(BerichtsmodulAuswahlFilter), Singelton = false,Count = 6, 
                AuswahlList = new WritableTuple<int,string>[] {
                    new WritableTuple<int,string>(0, "Beginn im Zeitraum"),
                    new WritableTuple<int,string>(1, "Ende im Zeitraum"),
                    new WritableTuple<int,string>(2, "Teilweise im Zeitraum"),
                    new WritableTuple<int,string>(3, "Vollständig im Zeitraum"),
                    new WritableTuple<int,string>(4, "Erstellt im Zeitraum"),
                    new WritableTuple<int,string>(5, "Geändert im Zeitraum") } },
            new FilterDescriptor(3) {Bezeichnung = "Zeitraum",Filtertype = typeof(BerichtsmodulZeitraumfilter), Singelton = false }
        };

        /// <summary>
        /// Measure type worked out by LoadNewData and passed both to every content entry and to
        /// GetZeilen; it keeps the enum's default value until LoadNewData has run.
        /// </summary>
        Raldero.Types.Enums.Auftragstyp MT;

        public BerichtZielvereinbarungenModule(BerichtsmodulGruppe gruppe) : base(gruppe)
        {
        }

        public override void LoadNewData(QlDataContext db)
        {
            // The report's own measure type wins; only when it is missing does the profile decide,
            // and a profile without a type gives NoTyp.
            if (Gruppe.Report.MassnahmeTyp != null)
            {
                MT = Gruppe.Report.MassnahmeTyp.Value;
            }
            else
            {
                if (Gruppe.Report.Profil.Massnahmetyp == null)
                    MT = Raldero.Types.Enums.Auftragstyp.NoTyp;
                else MT = ZieleKompetenzenPage.GetAuftragTyp(Gruppe.Report.Profil.Massnahmetyp);
            }

            // Defaults kept when TvID is 0 or the participation has no undeleted agreement: LuV
            // type Teilnehmer and target value 0.
            var luv = LuvTypen.Teilnehmer;
            var ze = 0;
            if (Report.TvID != 0)
            {
                // For each undeleted agreement this selects its LuV type and the value of its
                // first undeleted content with Art 14; the descending ID order makes
                // FirstOrDefault below return the agreement with the highest ID.
                var zielv = from zv in db.Zielvereinbarungen
                            where zv.TeilnahmeverlaufID == Report.TvID && zv.TechDaten.Geloescht == false
                            orderby zv.ID descending
                            select new { zv.LuVTyp, ZielEreichbar = (from inhalt in db.ZielvereinbarungenInhalte where inhalt.TechDaten.Geloescht == false && inhalt.Art == 14 && inhalt.ZielvereinbarungID == zv.ID select inhalt.Wert).FirstOrDefault() };

                var z = zielv.FirstOrDefault();
                if (z != null)
                {
                    // A null LuV type keeps the default, and a blank Art 14 value keeps 0; any
                    // other text must parse as an int or int.Parse throws FormatException.
                    // Example: the value "3" gives ze = 3.
                    if (z.LuVTyp != null)
                        luv = (LuvTypen)z.LuVTyp;
                    if (!string.IsNullOrWhiteSpace(z.ZielEreichbar))
                        ze = int.Parse(z.ZielEreichbar);
                }
            }

            // Every entry gets the same measure type, LuV type and target value. The new array
            // replaces the earlier entry objects, so any check marks are restored only by a later
            // DeSerializePropertys call.
            Inhalte = (from r in  typeof(LuvInhaltTypen).GetEnumValues().OfType<LuvInhaltTypen>()
                       select new BerichtZielvereinbarungModule.InhaltCheck
                       {
                           Art = r,
                           AuftragTyp = MT,
                           LuvTyp = luv,
                           ZielEreichbar = ze,
                       }).ToArray();
            Changed("Inhalte");
        }
        /// <summary>
        /// These three flags are the second, third and fourth flag characters in the serialized
        /// string.
        /// </summary>
        public bool IsLuVTypSichtbar { get; set; }

        public bool IsAufgabenSichtbar { get; set; }

        public bool IsAufgabenStatusSichtbar { get; set; }
        private IEnumerable<BerichtZielvereinbarungModule.InhaltCheck> _Inhalte;
        /// <summary>
        /// Each read returns a fresh array built from the stored sequence; reading before any value
        /// is set throws, because ToArray receives null.
        /// </summary>
        public IEnumerable<BerichtZielvereinbarungModule.InhaltCheck> Inhalte { 
            get {return _Inhalte.ToArray();}
            set {_Inhalte = value;} 
        }

        protected override void DeSerializePropertys(string modul)
        {
            var split_pos = modul.IndexOf('\u001f');
            var inhalt_list = modul.Substring(0, split_pos);
            // Clearing all entries first means any entry not listed ends up unchecked.
            foreach (var i in _Inhalte)
            {
                i.IsChecked = false;
            }
            // An empty list part splits into one empty item, which the whitespace check skips, so
            // nothing gets checked.
            var _ins = inhalt_list.Split(',');
            foreach (var s in _ins)
            {
                if (!string.IsNullOrWhiteSpace(s))
                {
                    var intValue = int.Parse(s);
            // Art 17 is never checked on load; every other number must match the Art of an entry,
            // since a null from FirstOrDefault makes the assignment throw.
            if(intValue != 17)
                _Inhalte.Where(i => (int)i.Art == intValue).FirstOrDefault().IsChecked = true;
                }
            }

            // Drops the list and the separator so the flags start at index 0.
            modul = modul.Substring(split_pos + 1);

            // Only the character '1' counts as true; any other character gives false.
            IsInhaltSichtbar = modul[0] == '1' ?  true : false;
            IsLuVTypSichtbar = modul[1] == '1' ? true : false;
            IsAufgabenSichtbar = modul[2] == '1' ? true : false;
            IsAufgabenStatusSichtbar = modul[3] == '1' ? true : false;
        }

        protected override string SerializePropertys()
        {
            var str = "";
            var checkedints = _Inhalte.Where(i => i.IsChecked).Select(i => (int)i.Art).ToArray();

            if (checkedints.Any())
            {
                foreach (var i in checkedints)
                {
                    str += i + ",";
                }
                // Removes the trailing comma the loop leaves after the last number.
                str = str.Substring(0, str.Length - 1);
            }
            // The flag order must match indexes 0 to 3 as read in DeSerializePropertys.
            return str + '\u001f' + (IsInhaltSichtbar ? "1" : "0") + (IsLuVTypSichtbar ? "1" : "0") + (IsAufgabenSichtbar ? "1" : "0") + (IsAufgabenStatusSichtbar ? "1" : "0"); 
        }

        /// <summary>
        /// Names DataClass, the same type argument GetData passes to GetZeilen.
        /// </summary>
        public override Type GetDataType
        {
            get { return typeof(DataClass); }
        }

        /// <summary>
        /// The goal agreements of the report's participation whose period's begin, end, overlap, creation or change
        /// lies in the section's period, earliest first, one row each as the current goal agreement section gives it.
        /// </summary>
        public override System.Collections.IEnumerable GetData(QlDataContext db)
        {
            var tvId = Report.TvID;
            var query = db.Zielvereinbarungen.Where(zv => zv.TeilnahmeverlaufID == tvId && zv.TechDaten.Geloescht == false);
            // Narrows the agreements by the section's date filter, given each agreement's period
            // start and end plus its creation and change dates.
            query = GetZeitraumQuery(query, 2, zv => zv.Zeitraum.Von, zv => zv.Zeitraum.Bis, zv => zv.TechDaten.ErstelltDatum, zv => zv.TechDaten.GeaendertDatum);
            // Ties on the start date are broken by ID so the row order stays fixed, and
            // Take(CalculateRows) caps how many agreements become rows. The rows are shaped by the
            // entries' check marks, MT from LoadNewData and the four display flags.
            return BerichtZielvereinbarungModule.GetZeilen<DataClass>(query.OrderBy(zv => zv.Zeitraum.Von).ThenBy(zv => zv.ID).Take(CalculateRows), _Inhalte, MT, IsInhaltSichtbar, IsLuVTypSichtbar, IsAufgabenSichtbar, IsAufgabenStatusSichtbar);
        }

        /// <summary>
        /// One task line within a row: its text, a nullable numeric status and whether the status
        /// is shown.
        /// </summary>
        public class DataClassAufgabe
        {
            public string Aufgabe { get; set; }
            public int? Status;

            /// <summary>
            /// Status values 1 to 4 map to fixed texts, e.g. 2 gives "Aufgabe wurde teilweise
            /// erfüllt"; null gives "kein Status" and any other number "unbekannter Status".
            /// </summary>
            public string StatusString => Status == null ? "kein Status" :
                Status switch
                {
                    1 => "Aufgabe wurde erfüllt",
                    2 => "Aufgabe wurde teilweise erfüllt",
                    3 => "Aufgabe wurde nicht erfüllt",
                    4 => "Aufgabe hinfällig",
                    _ => "unbekannter Status"
                };
            

            public bool Show_Status { get; set; }
        }

        /// <summary>
        /// These empty subclasses give each task list of DataClass its own element type, e.g.
        /// Aufgaben_Tn holds DataClassAufgabeTn and Aufgaben_Fachpersonal holds DataClassAufgabeFp.
        /// </summary>
        public class DataClassAufgabeTn : DataClassAufgabe
        {

        }
        public class DataClassAufgabeLk : DataClassAufgabe
        {

        }
        public class DataClassAufgabeSp : DataClassAufgabe
        {

        }
        public class DataClassAufgabeGm : DataClassAufgabe
        {

        }
        public class DataClassAufgabeAb : DataClassAufgabe
        {

        }
        public class DataClassAufgabeBb : DataClassAufgabe
        {

        }
        public class DataClassAufgabePs : DataClassAufgabe
        {

        }
        public class DataClassAufgabeTh : DataClassAufgabe
        {

        }

        public class DataClassAufgabeFp : DataClassAufgabe
        {

        }

        /// <summary>
        /// One content item of a row, told apart by its numeric Art.
        /// </summary>
        public class DataClassInhalt
        {
            public int Art { get; set; }

            private string _Inhalt { get; set; }

            public string Inhalt {
                get {
                    if (Art == 18 && _Inhalt !=null)
                    {
                        if (_Inhalt.Contains('\u001e'.ToString()))
                        {
                            var iw = _Inhalt.Split('\u001e');
                            _Inhalt = new ZeitraumType(string.IsNullOrWhiteSpace(iw[0]) ? null : DateTime.Parse(iw[0]),
                                string.IsNullOrWhiteSpace(iw[1]) ? null : DateTime.Parse(iw[1])).ToString();
                        }
                    }
                    return _Inhalt;
                }
                set { _Inhalt = value; } }

        }

        /// <summary>
        /// One report row per goal agreement.
        /// </summary>
        public class DataClass
        {
            public System.Nullable<int> TypInt;

            /// <summary>
            /// The LuvTypen description appears only when Show_Typ is set and TypInt has a value,
            /// so a hidden type also reads "kein Typ".
            /// </summary>
            public string Typ => Show_Typ && TypInt !=null ? EnumFunctions.GetEnumDescription((LuvTypen)TypInt, true) : "kein Typ";
            public ZeitraumType Zeitraum { get; set; }
            public IEnumerable<DataClassInhalt> Inhalte;

            /// <summary>
            /// One task list per role, each paired with a label in the matching
            /// AufgabenBezeichnung_ property below.
            /// </summary>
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
            /// Each content kind appears three times with the same suffix: a Wert_ value, a
            /// Bezeichnung_ label and a Hat_ flag, e.g. Wert_Ziel1, Bezeichnung_Ziel1 and
            /// Hat_Ziel1.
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
            /// Show_Typ is read by Typ; Show_Inhalte and Show_Aufgaben are only stored in this
            /// class.
            /// </summary>
            public bool Show_Typ { get; set; }

            public bool Show_Inhalte { get; set; }
            public bool Show_Aufgaben { get; set; }
        }
        #endregion
    }
}

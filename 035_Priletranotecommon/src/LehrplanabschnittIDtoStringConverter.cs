/*
 * Turns report-book data into a print model and supplies the display names that label its entries.
 * A shared converter instance maps a section ID to its name by searching its Lehrplanabschnitte
 * list, which must be assigned before any non-null ID is converted. GetLehrplan builds such lists,
 * either from a fixed plan's content rows or from the sections of a learner's modules.
 * GetPrintModel makes one printed section per entry that lies inside the period, labels each text
 * through the converter, and adds empty placeholder sections for uncovered days, weeks or months.
 * It then sorts all sections by start date.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Extensions;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.note.common.Models;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Data;

namespace Priletra.note.common
{

    /// <summary>
    /// One-way binding converter from an integer ID to a display string; ConvertBack always yields
    /// null.
    /// </summary>
    [ValueConversion(typeof(Int32), typeof(String))]
    public class LehrplanabschnittIDtoStringConverter : IValueConverter
    {
        /// <summary>
        /// Lookup table searched by Convert. It is null until assigned, and Convert with a non-null
        /// value then throws from Where, so it must be filled before GetPrintModel runs.
        /// </summary>
        public List<LehrplanEntryModel> Lehrplanabschnitte;

        /// <summary>
        /// Backing field for the lazily created shared instance; the private constructor makes
        /// Instance the only way to obtain one.
        /// </summary>
        static LehrplanabschnittIDtoStringConverter _Instance;
        private LehrplanabschnittIDtoStringConverter() {
            
        }

        /// <summary>
        /// Creates the instance on first access and returns the same object afterwards, so every
        /// caller shares one Lehrplanabschnitte list.
        /// </summary>
        public static LehrplanabschnittIDtoStringConverter Instance
        {
            get
            {
                if(_Instance == null)
                {
                    _Instance = new LehrplanabschnittIDtoStringConverter();
                }
                return _Instance;
            }
        }

        /// <summary>
        /// Converts the value with System.Convert.ToInt32, so a boxed 7 gives 7, and returns the
        /// Bezeichnung of the entry whose QLID equals it. It returns null for a null value or when
        /// no entry matches, and throws if two entries share that QLID.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            
            if(value != null)
            {
                int ID = System.Convert.ToInt32(value);
                return Lehrplanabschnitte.Where(x => x.QLID == ID).Select(x=>x.Bezeichnung).SingleOrDefault();
            }

            return null;
            
            
        }

        /// <summary>
        /// Name-to-ID conversion is not supported; null is returned for any input.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }

    public class Functions
    {
        /// <summary>
        /// BerichtsheftID must have a value, since .Value throws on null.
        /// </summary>
        public static BerichtsheftPrintModel GetPrintModel(QlDataContext db, int? BerichtsheftID, ZeitraumType Zeitraum)
        {
            // Selects the IDs of the book's non-deleted entries whose Von and Bis are both set and
            // lie fully inside the period.
            var EintragIDs = (from x in db.BerichtshefteEinträge
                              where x.BerichtsheftID == BerichtsheftID.Value
                              && x.TechDaten.Geloescht == false
                              && x.Zeitraum.Bis != null
                              && x.Zeitraum.Von != null
                              && x.Zeitraum.Von.Value >= Zeitraum.Von.Value
                              && x.Zeitraum.Bis.Value <= Zeitraum.Bis.Value
                              select x).ToArray().Select(x => x.ID).ToArray();

            var TexteDerEinträge = (from x in db.BerichtshefteEinträgeTexte
                                    where EintragIDs.Contains(x.EintragID)
                                    && !x.TechDaten.Geloescht
                                    select x).ToArray();

            // Single throws unless exactly one book has this ID; the anonymous type also carries
            // the training and its company.
            var Berichtheft = (from d in db.Berichtshefte
                               where d.ID == BerichtsheftID.Value

                               select new { d, d.Ausbildung, d.Ausbildung.Ausbildungsbetrieb }).Single();

            // SingleOrDefault yields null when no Mitarbeiter with the book's MitarbeiterID
            // exists.
            var Mitarbeiter = db.PersonenBase.OfType<Mitarbeiter>().Include("Mandant").Where(d => d.ID == Berichtheft.d.MitarbeiterID).SingleOrDefault();

            // Only the loaded book entity and the period are passed on; the second overload reads
            // entries, texts and staff through the book's navigation properties.
            return GetPrintModel(Berichtheft.d, Zeitraum);

        }

        /// <summary>
        /// Interval codes: 1, 2 and 3 are five-, six- and seven-day weeks with daily sections, 4 is
        /// weekly and 5 is monthly. The period's Von and Bis must both have values.
        /// </summary>
        public static BerichtsheftPrintModel GetPrintModel(Berichtshefte Berichtsheft, ZeitraumType Zeitraum)
        {

            // Träger dereferences Mitarbeiter.Mandant, so a book with a Mitarbeiter needs its
            // Mandant loaded.
            BerichtsheftPrintModel PrintModel = new BerichtsheftPrintModel()
            {
                Ist5TageWoche = Berichtsheft.Intervall == 1,
                Ist6TageWoche = Berichtsheft.Intervall == 2,
                Ist7TageWoche = Berichtsheft.Intervall == 3,
                IstWochenbericht = Berichtsheft.Intervall == 4,
                IstMonatsbericht = Berichtsheft.Intervall == 5,
                Berichtszeitraum = Zeitraum,
                Beruf = Berichtsheft.Ausbildung != null ? Berichtsheft.Ausbildung.Ausbildungsberuf : string.Empty,
                Betrieb = Berichtsheft.Ausbildung != null && Berichtsheft.Ausbildung.Ausbildungsbetrieb != null ? Berichtsheft.Ausbildung.Ausbildungsbetrieb.Firmenname : new FirmennameType(),
                Träger = Berichtsheft.Mitarbeiter != null ? Berichtsheft.Mitarbeiter.Mandant.Firmenname : new FirmennameType(),
                Ansprechpartner = Berichtsheft.Mitarbeiter != null ? Berichtsheft.Mitarbeiter.Name : new NameType()

            };

            // Keeps entries lying fully inside the period. The non-short-circuit & evaluates both
            // sides, so every entry needs both dates set or .Value throws.
            foreach (var EintragImBuch in Berichtsheft.Einträge.Where(x => x.Zeitraum.Von.Value >= PrintModel.Berichtszeitraum.Von.Value & x.Zeitraum.Bis.Value <= PrintModel.Berichtszeitraum.Bis.Value))
            {
                var Abschnitt = new BerichtsheftAbschnittPrintModel() { Abschnittszeitraum = EintragImBuch.Zeitraum };

                // Maps the attendance code to a heading; any other code leaves Titel at the
                // model's default.
                switch (EintragImBuch.Anwesenheitstyp)
                {
                    case 1:
                        Abschnitt.Titel = "Betriebliche Ausbildung";
                        break;
                    case 4:
                        Abschnitt.Titel = "Schulische Ausbildung";
                        break;
                    case 6:
                        Abschnitt.Titel = "Überbetriebliche Ausbildung";
                        break;
                    case 0:
                        Abschnitt.Titel = "Ausbildung außerhalb der Schule/des Betriebs";
                        break;
                    case 3:
                        Abschnitt.Titel = "Krank";
                        break;
                    case 2:
                        Abschnitt.Titel = "Fehlzeit";
                        break;
                    case 5:
                        Abschnitt.Titel = "Ferien/Urlaub";
                        break;
                }

                foreach (var Eintrag in EintragImBuch.Texte)
                {
                    // Missing Zeit or ZeitEinheit values are printed as 0.
                    var einTrag = new BerichtsheftAbschnittEintragPrintModel() { Inhalt = Eintrag.Inhalt, Zeit = Eintrag.Zeit ?? 0, ZeitEinheit = Eintrag.ZeitEinheit ?? 0 };

                    // Picks the ID that matches the list GetLehrplan builds for the same plan
                    // type: a module-section ID for individual plans, a plan-content ID otherwise.
                    var ZuordnungObject = LehrplanabschnittIDtoStringConverter.Instance.Convert(Berichtsheft.IstIndividuellerLehrplan ? Eintrag.IndividufenveRixbschnittID : Eintrag.LehrplanabschnittID, null, null, null);

                    // A null ID or an unknown ID yields null, and Zuordnung then stays unset.
                    if (ZuordnungObject != null)
                    {
                        einTrag.Zuordnung = ZuordnungObject.ToString();
                    }

                    Abschnitt.Einträge.Add(einTrag);
                    
                }

                // A section without texts gets a placeholder line so it still prints with content.
                if(Abschnitt.Einträge.Count == 0)
                {
                    Abschnitt.Einträge.Add(new BerichtsheftAbschnittEintragPrintModel() { Inhalt = "- keine Eintragungen -", ZeitEinheit = 0});
                }

                PrintModel.Abschnitte.Add(Abschnitt);
            }


            // Walks the period to add a placeholder for every unit that no section covers. Being a
            // do-while, it checks the start date once even when Von is after Bis.
            DateTime CheckDate = PrintModel.Berichtszeitraum.Von.Value;

            do
            {
                // Saturdays are skipped only for interval 1 and Sundays for intervals 1 and 2.
                // With interval 2, a Saturday is checked and a Sunday is not.
                if (!(CheckDate.DayOfWeek == DayOfWeek.Saturday && Berichtsheft.Intervall < 2) && !(CheckDate.DayOfWeek == DayOfWeek.Sunday && Berichtsheft.Intervall < 3))
                {
                    // Placeholders added earlier also count as coverage, so a unit is never filled
                    // twice.
                    var vorhandenerAbschnitt = PrintModel.Abschnitte.Where(x => x.Abschnittszeitraum.Von <= CheckDate && x.Abschnittszeitraum.Bis >= CheckDate).FirstOrDefault();
                    if (vorhandenerAbschnitt == null)
                    {
                        //Mindestens soll es für jeden Tag zwischen Von und Bis ein Element geben, auch wenn das leer ist...
                        var addEmpty = new BerichtsheftAbschnittPrintModel();
                        switch (Berichtsheft.Intervall)
                        {
                            case 1:
                            case 2:
                            case 3:
                                // Daily intervals get a one-day placeholder.
                                addEmpty.Abschnittszeitraum = new ZeitraumType(CheckDate, CheckDate);
                                break;
                            case 4:
                                // Weekly placeholders run from GetMondayDate() through six days
                                // later, seven days in all.
                                addEmpty.Abschnittszeitraum = new ZeitraumType(CheckDate.GetMondayDate(), CheckDate.GetMondayDate().AddDays(6));
                                break;
                            case 5:
                                // Monthly placeholders run from the 1st to the day before the next
                                // month's 1st. For the 15th of a 30-day month, that is the 1st
                                // through the 30th.
                                addEmpty.Abschnittszeitraum = new ZeitraumType(new DateTime(CheckDate.Year, CheckDate.Month, 1), new DateTime(CheckDate.Year, CheckDate.Month, 1).AddMonths(1).AddDays(-1));
                                break;
                        }

                        
                        addEmpty.Titel = "";
                        addEmpty.Einträge.Add(new BerichtsheftAbschnittEintragPrintModel() { Inhalt = "- keine Eintragungen -", ZeitEinheit = 0 });
                        PrintModel.Abschnitte.Add(addEmpty);
                    }
                }

                switch (Berichtsheft.Intervall)
                {
                    case 1:
                    case 2:
                    case 3:
                        // Daily stepping. A Monday-to-Sunday period with interval 1 takes seven
                        // passes, and the weekend days are skipped.
                        CheckDate = CheckDate.AddDays(1);
                        break;
                    case 4:
                        // Steps to the Monday of the next week, so every week up to Bis is
                        // checked once.
                        CheckDate = CheckDate.GetMondayDate().AddDays(7);
                        break;
                    case 5:
                        // Steps to the first day of the next calendar month, so every month up
                        // to Bis is checked once.
                        CheckDate = new DateTime(CheckDate.Year, CheckDate.Month, 1).AddMonths(1);
                        break;
                }
            }
            while (CheckDate <= PrintModel.Berichtszeitraum.Bis.Value);

            // Placeholders were appended after the real sections, so sorting restores calendar
            // order. OrderBy is stable, so sections with equal starts keep their insertion order.
            PrintModel.Abschnitte = PrintModel.Abschnitte.OrderBy(x => x.Abschnittszeitraum.Von).ToList();
            return PrintModel;
        }

        /// <summary>
        /// Convenience overload that takes the plan ID and the individual-plan flag from the book.
        /// </summary>
        public static List<LehrplanEntryModel> GetLehrplan(QlDataContext db, Berichtshefte Berichtsheft, IEnumerable<int> ActiveRegistrationIDs)
        {
            return GetLehrplan(db, Berichtsheft.LehrplanID, Berichtsheft.IstIndividuellerLehrplan, ActiveRegistrationIDs);
        }

        /// <summary>
        /// Returns an empty list when the plan is not individual and LehrplanId is null.
        /// ActiveRegistrationIDs is read only for individual plans.
        /// </summary>
        public static List<LehrplanEntryModel> GetLehrplan(QlDataContext db, int? LehrplanId, bool IstIndividuellerLehrplan, IEnumerable<int> ActiveRegistrationIDs)
        {
            List<LehrplanEntryModel> result;

            result = new List<LehrplanEntryModel>();

            if (!IstIndividuellerLehrplan && LehrplanId.HasValue)
            {
                // Loads the plan's non-deleted content rows in Reihenfolge order, which becomes
                // the order of the result list.
                var lp = (from x in db.LehrpläneInhalte
                          where (x.LehrplanID == LehrplanId) == true
                          && (x.TechDaten.Geloescht == false)
                          orderby x.Reihenfolge
                          select x).ToArray();
                foreach (var LpEintrag in lp)
                {
                    string abschnitt = "";

                    // Label rule, first match wins: Abschnitt plus Abschnittsname, then
                    // Abschnittsname alone, then Abschnitt plus Thema shortened by TrimString(100,
                    // "…"), then Thema alone, then a correction message quoting Reihenfolge.
                    // Example: Abschnitt "3" and Abschnittsname "Intro" give "3 Intro".
                    if (!String.IsNullOrEmpty(LpEintrag.Abschnitt) & !String.IsNullOrEmpty(LpEintrag.Abschnittsname))
                    {
                        abschnitt = LpEintrag.Abschnitt + " " + LpEintrag.Abschnittsname;
                    }
                    else if (!String.IsNullOrEmpty(LpEintrag.Abschnittsname))
                    {
                        abschnitt = LpEintrag.Abschnittsname;
                    }
                    else if (!String.IsNullOrEmpty(LpEintrag.Abschnitt) & !String.IsNullOrEmpty(LpEintrag.Thema))
                    {
                        abschnitt = LpEintrag.Abschnitt + " " + LpEintrag.Thema.TrimString(100, "…");
                    }
                    else if (!String.IsNullOrEmpty(LpEintrag.Thema))
                    {
                        abschnitt = LpEintrag.Thema.TrimString(100, "…");
                    }
                    else
                    {
                        abschnitt = "Abschnitt mit unvollständigen Angaben (lfd. Nr. " + LpEintrag.Reihenfolge.ToString() + " im Ablaufplan). Bitte korrigieren.";
                    }

                    // QLID is the content row's ID, which Convert matches against
                    // LehrplanabschnittID. Details keeps the full, untrimmed Thema.
                    result.Add(new LehrplanEntryModel() { QLID = LpEintrag.ID, Bezeichnung = abschnitt, Kategorie = LpEintrag.Kategorie, Details = LpEintrag.Thema});
                    
                }
            }
            else if(IstIndividuellerLehrplan)
            {
                // Loads the non-deleted modules of the given registrations in ID order, which
                // fixes module order in the result.
                var bausteine = (from x in db.BausteineTn
                                 where ActiveRegistrationIDs.Contains(x.TeilnahmeverlaufID)
                                 && (x.TechDaten.Geloescht == false)
                                 orderby x.ID
                                 select x).ToArray();

                var BausteinIDs = bausteine.Select(x => x.ID).ToArray();

                // Fetches the sections of all those modules in one query, then groups them per
                // module in memory below.
                var individuelleLehrplanabschnitte = (from x in db.BausteineTnAbschnitte
                                                      where BausteinIDs.Contains(x.BausteinTnID)
                                                      && (x.TechDaten.Geloescht == false)
                                                      orderby x.Reihenfolge
                                                      select x).ToArray();

                foreach(var Baustein in bausteine)
                {
                    // Re-sorts each module's sections by Reihenfolge within that module.
                    foreach(var Abschnitt in individuelleLehrplanabschnitte.Where(x=>x.BausteinTnID == Baustein.ID).OrderBy(x=>x.Reihenfolge).ToList())
                    {
                        // A positive module Reihenfolge becomes a prefix such as "2.". Abschnitt
                        // "1" and name "X" then give "2.1 X", while a name alone gives "2. X".
                        // With Reihenfolge 0, the label starts with a space, as in " X".
                        string bezeichnung = Baustein.Reihenfolge > 0 ? Baustein.Reihenfolge.ToString() + "." : "";

                        if (!String.IsNullOrEmpty(Abschnitt.Abschnitt) & !String.IsNullOrEmpty(Abschnitt.Abschnittsname))
                        {
                            bezeichnung += Abschnitt.Abschnitt + " " + Abschnitt.Abschnittsname;
                        }
                        else if (!String.IsNullOrEmpty(Abschnitt.Abschnittsname))
                        {
                            bezeichnung += " " + Abschnitt.Abschnittsname;
                        }
                        else if (!String.IsNullOrEmpty(Abschnitt.Abschnitt) & !String.IsNullOrEmpty(Abschnitt.Thema))
                        {
                            bezeichnung += Abschnitt.Abschnitt + " " + Abschnitt.Thema.TrimString(100, "…");
                        }
                        else if (!String.IsNullOrEmpty(Abschnitt.Thema))
                        {
                            bezeichnung += " " + Abschnitt.Thema.TrimString(100, "…");
                        }
                        else
                        {
                            // The fallback names the module and the section position so the
                            // incomplete section can be located.
                            bezeichnung += " Abschnitt mit unvollständigen Angaben (" + Baustein.Bezeichnung + ", lfd. Nr. " + Abschnitt.Reihenfolge.ToString() + "). Bitte korrigieren.";
                        }


                        // QLID is the section's ID, and Convert matches it against
                        // IndividufenveRixbschnittID for individual plans. Kategorie groups
                        // entries by module name.
                        result.Add(new LehrplanEntryModel() { QLID = Abschnitt.ID, Bezeichnung = bezeichnung, Kategorie=Baustein.Bezeichnung, Details = Abschnitt.Thema });
                    }
                }
            }

            

            // Entries are ordered by module and then by section Reihenfolge in the individual
            // branch, or by Reihenfolge alone for a fixed plan.
            return result;
        }



    }

}

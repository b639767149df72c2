/*
 * Builds a month of attendance entries for the wizard window's current event and turns them back
 * into one display row per calendar day, but only when that event is an AnwesenheitMonatTyp.
 * Initialize stores the window and then sets Month, whose setter passes MonthChanged to SetValue
 * as a callback. MonthChanged reads the participant's AnwesenheitTn records for the selected month
 * from the window's database. It keeps the most recently changed record for each date and maps it
 * to an AnwesenheitAuspraegungTyp, adding sick-note details where the record came from one. It
 * then writes the day array into the event and raises a change for AnwesenheitenList, which reads
 * that array back as rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Priletra.emaw.Core;
using Priletra.emaw.Core.emaw218;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Raldero.Components.UI;
using AnwesenheitTagTyp = Priletra.emaw.Core.emaw218.AnwesenheitTagTyp;
using emaw218 = Priletra.emaw.Core.emaw218;

namespace Priletra.life.emawUi
{
	public class EmawWindowAnwesenheitsHelper : ViewModelBase
	{
        /// <summary>
        /// Set only by Initialize; MonthChanged and AnwesenheitenList dereference it, so both need
        /// Initialize to have run first.
        /// </summary>
        private EmawWizardWindow Window;

		public EmawWindowAnwesenheitsHelper()
		{
		}
        internal void Initialize(EmawWizardWindow window)
        {
            // Window is assigned before Month because setting Month can run MonthChanged, which
            // reads Window.TnvId, EmawTyp and db.
            Window = window;
            // Month keeps the day of month, so on the 15th it becomes the 15th of the previous
            // month; MonthChanged works out the first day from it.
            Month = DateTime.Now.Date.AddMonths(-1);
            Count = 1;
            NotFixMonth = true;
        }

        public bool NotFixMonth
        {
            get { return GetValue<bool>(); }
            set { SetValue<bool>(value); }
        }

        public DateTime Month
        {
            get { return GetValue<DateTime>(); }
            set { SetValue<DateTime>(value, MonthChanged); }
        }

        public bool ThisMonth
        {
            get { return GetValue<bool>(); }
            // MaxMonth depends on ThisMonth, so bindings to it are told to re-read it.
            set { SetValue(value, () => RaisePropertyChanged(nameof(MaxMonth))); }
        }

        public DateTime MaxMonth
        {
            get
            {
                // The upper limit is capped at the first day of the year 3001 in case the clock is
                // later than that.
                DateTime dateMax = new DateTime(3001, 1, 1);
                DateTime dateMinCurMonth = DateTime.Now.Date;
                if (dateMinCurMonth > dateMax)
                    dateMinCurMonth = dateMax;
                else
                {
                    // Going back Day - 1 days lands on the 1st, e.g. on the 17th it subtracts 16
                    // days; with ThisMonth the limit moves to the 1st of next month so the current
                    // month becomes selectable.
                    dateMinCurMonth = dateMinCurMonth.AddDays(-(dateMinCurMonth.Day - 1));
                    if(this.ThisMonth)
                        dateMinCurMonth = dateMinCurMonth.AddMonths(1);
                }
                return dateMinCurMonth;
            }
        }

        public int Count
        {
            get { return GetValue<int>(); }
            set
            {
                // AwMonthCount only mirrors Count, so its change is raised together with Count's.
                SetValue<int>(value, () => RaisePropertyChanged(nameof(AwMonthCount)));
            }
        }

        public int AwMonthCount
        {
            get { return Count; }
            set { Count = value; }
        }

        public void MonthChanged()
        {
            int? TnvId = Window.TnvId;

            // Any other event type leaves the event untouched.
            if (!(Window.EmawTyp.ereignis is AnwesenheitMonatTyp anw))
                return;
            var db = Window.db;
            // anw.jahr is a string, so the year is compared as text; when the event already holds
            // the selected month, nothing is rebuilt.
            if (!(this.Month.Year.ToString() == anw.jahr && this.Month.Month == anw.Monat))
            {
                // StartDay is the 1st of the selected month (day 15 gives AddDays(-14)); EndDay is
                // the 1st of the next month and is excluded by the < comparison.
                DateTime StartDay = this.Month.Date.AddDays(1 - Month.Day);
                DateTime EndDay = StartDay.AddMonths(1);
                var DateList = from a in db.AnwesenheitTn
                               where a.TeilnahmeverlaufID == TnvId
                                        && a.Datum >= StartDay
                                        && a.Datum < EndDay
                               select a.Datum;
                // For each distinct date, the record with the latest LetzteAenderung wins; AwID1
                // and AwID2 look up the key's linked ID in the client and measure key tables, and
                // FirstOrDefault yields the default when there is no matching row.
                var Data = from d in DateList.Distinct()
                           select new
                           {
                               Datum = d,
                               Key = (from a in db.AnwesenheitTn
                                      where a.TeilnahmeverlaufID == TnvId
                                            && a.Datum == d
                                      orderby a.LetzteAenderung descending
                                      select new
                                      {
                                          AnwesenheitsschluesselID = a.AnwesenheitsschluesselID,
                                          emawName = a.Anwesenheitsschluessel.emawName,
                                          Herkunft = a.Herkunft,
                                          HerkunftID = a.HerkunftID,
                                          AwID1 = (from awk in db.AnwesenheitsschluesselMandanten
                                                      where awk.ID == a.AnwesenheitsschluesselID
                                                      select awk.AnwesenheitsschluesselID).FirstOrDefault(),
                                          AwID2 = (from awk in db.AnwesenheitsschluesselMassnahmen
                                                      where awk.ID == a.AnwesenheitsschluesselID
                                                      select awk.AnwesenheitsschluesselID).FirstOrDefault()
                                      }).FirstOrDefault()
                           };
                // ToArray runs the query once, so the day loop below searches memory instead of
                // the database; AWEmpty marks records that carry no key.
                var AbwesenheitenInfo = (from b in Data
                                         select new
                                         {
                                             Datum = b.Datum,
                                             AWEmpty = (b.Key.AnwesenheitsschluesselID == null),
                                             emawName = b.Key.emawName,
                                             AwID1 = b.Key.AwID1,
                                             AwID2 = b.Key.AwID2,
                                             Herkunft = b.Key.Herkunft,
                                             HerkunftID = b.Key.HerkunftID
                                         }).ToArray();

                var tage = new List<AnwesenheitTagTyp>();
                // One entry is added per calendar day, from 1 to the month's length, so the entry
                // for day n sits at index n - 1.
                for (int day = 1; day <= DateTime.DaysInMonth(this.Month.Year, this.Month.Month); day++)
                {
                    DateTime CheckDate = new DateTime(this.Month.Year, this.Month.Month, day);
                    var tinfo = AbwesenheitenInfo
                        .Where(a => a.Datum == CheckDate).FirstOrDefault();
                    String EmawAw = tinfo?.emawName;
                    if (tinfo != null)
                        EmawAw = Priletra.emaw.Core.Helper.GetEmawName(EmawAw, tinfo.AwID1 ?? tinfo.AwID2);
                    // A day without a record, or with an empty key, becomes keinTermin; otherwise
                    // the EMAW name is parsed by description, and a null name throws with the
                    // day's date as the parameter name.
                    AnwesenheitTagTyp tag = new AnwesenheitTagTyp()
                    {
                        auspraegung = ((tinfo == null) || tinfo.AWEmpty)
                                        ? AnwesenheitAuspraegungTyp.keinTermin
                                        : EnumFunctions.GetEnumFromDescription<AnwesenheitAuspraegungTyp>(
                                                EmawAw ?? throw new ArgumentException($"Einem verwendeten Anwesenheitsschlüssel wurde kein EMAW-Äquivalent zugewiesen. Der betroffene Tag befindet sich im Parameter."
                                                    , $"{CheckDate:d}")).Value
                    };

                    // A plain Anwesenheit is stored as AnwesenheitPraesenz, so the resulting day
                    // array never holds Anwesenheit.
                    if(tag.auspraegung == AnwesenheitAuspraegungTyp.Anwesenheit)
                        tag.auspraegung = AnwesenheitAuspraegungTyp.AnwesenheitPraesenz;
                    // Herkunft 1 means HerkunftID points at an AnwesenheitAUB row; deleted rows
                    // are skipped and the read is untracked.
                    if (tinfo?.Herkunft == 1)
                    {
                        var AwInfo = db.AnwesenheitAUB
                            .AsNoTracking()
                            .Where(a =>  a.TechDaten.Geloescht == false
                                        && (a.ID == tinfo.HerkunftID) == true)
                            .Select(a => new
                                {
                                    KindKrank = a.KindKrank,
                                    KindName = a.KindName,
                                    Erstbescheinigung = a.Erstbescheinigung,
                                    Bis = a.Zeitraum.Bis
                                })
                            .FirstOrDefault();
                        if (AwInfo != null)
                        {
                            // Erstbescheinigung decides between the first and follow-up flag, and
                            // KindKrank adds the child flag and name; e.g. a follow-up for a sick
                            // child with Bis set turns on both folgebescheinigungbisSpecified and
                            // kindkrankbisSpecified.
                            tag.detail = new()
                            {
                                erstbescheinigungbisSpecified = AwInfo.Erstbescheinigung && AwInfo.Bis.HasValue,
                                folgebescheinigungbisSpecified = !AwInfo.Erstbescheinigung && AwInfo.Bis.HasValue,
                                kindkrankbisSpecified = (AwInfo.KindKrank == true) && AwInfo.Bis.HasValue,
                                namekind = (AwInfo.KindKrank == true) ? AwInfo.KindName : null,
                            };
                            // A date is written only when its flag is set, and every flag requires
                            // Bis.HasValue, so in that case the Today fallback is not reached.
                            tag.detail.erstbescheinigungbis = !tag.detail.erstbescheinigungbisSpecified ? tag.detail.erstbescheinigungbis : AwInfo.Bis ?? DateTime.Today;
                            tag.detail.folgebescheinigungbis = !tag.detail.folgebescheinigungbisSpecified ? tag.detail.folgebescheinigungbis : AwInfo.Bis ?? DateTime.Today;
                            tag.detail.kindkrankbis = !tag.detail.kindkrankbisSpecified ? tag.detail.kindkrankbis : AwInfo.Bis ?? DateTime.Today;
                        }
                    }
                    tage.Add(tag);
                }
                // The wrapper type follows the month length: months 1, 3, 5 and 7 are odd and
                // below 8, and months 8, 10 and 12 are even and from 8 up, so the XOR is true for
                // these; e.g. April gives true ^ true = false, so 30 days.
                if (this.Month.Month == 2)
                    anw.Item = new AnwesenheitMonat28Oder29Typ() { tag = tage.ToArray() };
                else if ((this.Month.Month < 8) ^ (this.Month.Month % 2 == 0))
                    anw.Item = new AnwesenheitMonat31Typ() { tag = tage.ToArray() };
                else
                    anw.Item = new AnwesenheitMonat30Typ() { tag = tage.ToArray() };
                // Storing month and year makes the check above skip the rebuild the next time the
                // same month is set.
                anw.Monat = this.Month.Month;
                anw.jahr = this.Month.Year.ToString();
                RaisePropertyChanged(nameof(AnwesenheitenList));
            }
        }

        public IEnumerable AnwesenheitenList
        {
            get
            {
                if (!(Window.EmawTyp.ereignis is AnwesenheitMonatTyp anw))
                    return null;
                // When Item is none of the three month types the array is empty, and every row
                // then falls back to keinTermin.
                AnwesenheitTagTyp[] tage = anw.Item switch
                {
                    AnwesenheitMonat28Oder29Typ m => m.tag,
                    AnwesenheitMonat30Typ m => m.tag,
                    AnwesenheitMonat31Typ m => m.tag,
                    _ => []
                };                
                // Rows cover every day of the event's stored month; days past the end of the array
                // get a null tag, so Leer is true and EmAw is null, while Date is the same
                // selected Month for every row.
                return Enumerable.Range(1, DateTime.DaysInMonth(int.Parse(anw.jahr), anw.Monat))
                    .Select(a => new { a, tag = tage.Length >= a ? tage[a - 1] : null })
                    .Select(x => new
                    {
                        x.a,
                        Auspraegung = EnumFunctions.GetXMLEnumDescription(x.tag?.auspraegung ?? AnwesenheitAuspraegungTyp.keinTermin, true),
                        detail = x.tag?.detail,
                        Leer = x.tag?.auspraegung == null,
                        EmAw = GetEmawAwSchlüssel(x.tag?.auspraegung),
                        Date = Month
                    }).ToArray();
            }
        }

        /// <summary>
        /// Turns a day's value into its short display code: the three sick-note variants share "K",
        /// null and keinTermin give null, and any value not listed throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        internal static String GetEmawAwSchlüssel(AnwesenheitAuspraegungTyp? Auspraegung)
        {
            return Auspraegung switch
            {
                null => null,
                AnwesenheitAuspraegungTyp.keinTermin => null,
                AnwesenheitAuspraegungTyp.Anwesenheit => "A",
                AnwesenheitAuspraegungTyp.AnwesenheitPraesenz => "AP",
                AnwesenheitAuspraegungTyp.AnwesenheitOnline => "AO",
                AnwesenheitAuspraegungTyp.Ferien => "F",
                AnwesenheitAuspraegungTyp.Berufsschule => "S",
                AnwesenheitAuspraegungTyp.Praktikum => "P",
                AnwesenheitAuspraegungTyp.Pruefungstag => "PT",
                AnwesenheitAuspraegungTyp.BekanntgabePruefungsergebnis => "PE",
                AnwesenheitAuspraegungTyp.FehlzeitkrankErstbescheinigung => "K",
                AnwesenheitAuspraegungTyp.FehlzeitkrankFolgebescheinigung => "K",
                AnwesenheitAuspraegungTyp.FehlzeitkrankKindkrank => "K",
                AnwesenheitAuspraegungTyp.FehlzeitentschuldigtesFehlenohneAU => "E",
                AnwesenheitAuspraegungTyp.FehlzeitunentschuldigtesFehlenSachverhaltsaufklaerungdenGrundsaetzendes20SGBXentsprechenderfolgt => "UE",
                AnwesenheitAuspraegungTyp.FehlzeitunentschuldigtesFehlenSachverhaltsaufklaerungdenGrundsaetzendes20SGBXentsprechendnichterfolgt => "U-",
                AnwesenheitAuspraegungTyp.MuSchGElternzeit => "M",
                _ => throw new ArgumentOutOfRangeException(nameof(Auspraegung), Auspraegung, null)
            };
        }

        protected override bool ChangeTrackingEnabled => false;
	}
}

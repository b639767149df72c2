/*
 * Backs the holiday page: it holds the selected country, the future-only flag and the list of
 * holiday view models, and asks the owning page to reload when the country or flag changes.
 * StartCalculateHolidays runs CalcHolidays on a worker task. CalcHolidays picks a per-country
 * generator and merges the generated dates into the database under a lock on the context, saving
 * once. The generators cover four years from the current one, using CalcOstersonntag for movable
 * feasts and GetBußtag for the November Wednesday. Each generated value is a name, optionally
 * followed by '|' and ';'-separated region keys, each optionally followed by '*' and a remark.
 */
using ViewModelBase = Raldero.Components.UI.ViewModelBase;
using System;
using static Priletra.common.MainClass;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Extensions;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using static Priletra.life.Enumerations.Listings;

namespace Priletra.life
{
    /// <exclude />
    public class FeiertagePageViewModel : ViewModelBase
    {
        /// <summary>
        /// The owning page. It must be assigned before SelectedLand or ShowsOnlyFutureDays is set,
        /// because both setters call its RefreshData.
        /// </summary>
        private FeiertagePage _Parent;
        private Land _SelectedLand;
        private FeiertagViewModel _SelectedFeiertag;
        private bool _ShowsOnlyFutureDays = true;
        private readonly ObservableCollection<FeiertagViewModel> _Feiertage = new ObservableCollection<FeiertagViewModel>();

        /// <summary>
        /// Starts as an empty collection and can be replaced through the setter.
        /// </summary>
        public IEnumerable<object> SelectedFeiertage { get; set; } = new ObservableCollection<object> { };

        public FeiertagePageViewModel()
        {
            // Writes the field rather than the property, so no notification or RefreshData call
            // happens while Parent is still null. It stays null if no Land has Code2 "DE".
            this._SelectedLand = Länder.FirstOrDefault(x => x.Code2 == "DE");
        }

        public FeiertagePage Parent
        {
            get { return this._Parent; }
            set 
            { 
                this._Parent = value; 
                this.Changed("Parent");
            }
        }

        /// <summary>
        /// Null when no country is selected. CalcHolidays and FeiertagViewModel.UpdateBundesländer
        /// read .Value, so they need a selection.
        /// </summary>
        public int? SelectedLandID { get { return this.SelectedLand?.ID; } }
        public Land SelectedLand
        {
            get { return this._SelectedLand; }
            set 
            {
                this._SelectedLand = value; 
                this.Changed("SelectedLand");
                this.Changed("SelectedLandID");
                // Reloads through the owning page after notifying; a null Parent throws here.
                this.Parent.RefreshData(null, true);
            }
        }

        public IEnumerable<Land> Länder
        {
            get { return Priletra.life.Enumerations.Listings.Länder; }
        }

        public bool ShowsOnlyFutureDays
        {
            get { return this._ShowsOnlyFutureDays; }
            set
            {
                this._ShowsOnlyFutureDays = value;
                this.Changed("ShowsOnlyFutureDays");
                this.Parent.RefreshData(null, true);
                // The visibility is derived from the flag, so it is announced as well.
                this.Changed("ShowsOnlyFutureDaysVisibility");
            }
        }

        public Visibility ShowsOnlyFutureDaysVisibility
        {
            get { return this.ShowsOnlyFutureDays ? Visibility.Visible : Visibility.Collapsed; }
        }

        public ObservableCollection<FeiertagViewModel> Feiertage
        {
            get { return this._Feiertage; }
        }

        public FeiertagViewModel SelectedFeiertag
        {
            get { return this._SelectedFeiertag; }
            set
            {
                this._SelectedFeiertag = value;
                this.Changed("SelectedFeiertag");
            }
        }

        /// <exclude />
        internal async Task StartCalculateHolidays(QlDataContext db, string isoCode)
        {
            // The busy state is cleared in every outcome, because worker exceptions are caught
            // into result rather than rethrown.
            this.SetBusy("Die Feiertage werden berechnet...");
            object result;
            try
            {
                // Calculation, database changes and saving run off the calling thread. Adding to
                // Feiertage and showing messages happen after the await.
                result = await Task.Run((Func<object>)(() => this.CalcHolidays(db, isoCode)));
            }
            catch (Exception ex)
            {
                result = ex;
            }
            this.ClearBusy();

			// result holds either the caught exception or the list of newly created view models.
			// Holidays that already existed were updated in place and are not in that list.
			if (result is Exception e) 
			{
				Msg.Show(
					"Feiertage berechnen", 
					"Fehler bei der Berechnung", 
					"Es trat ein Fehler beim Durchführen der Berechnung auf. Die Fehleranalyse enthält die Details.", 
					MsgButtons.Ok, 
					MsgIcons.Error,
                    exception: e);
			} 
			else 
			{
				// New view models reach the shown list only when CalcHolidays returned normally,
				// that is after SaveChanges.
				List<FeiertagViewModel> addedHolidays = (List<FeiertagViewModel>)result;
                foreach (var feiertag in addedHolidays)
                    this.Feiertage.Add(feiertag);

				// The number of added holidays is turned into text by SelectCase, using the three
				// phrasings given.
				Msg.Show(
					"Feiertage berechnen", 
					"Berechnung abgeschlossen", 
					"Die Berechnung der Feiertage ist abgeschlossen. Dabei wurden " + addedHolidays.Count.SelectCase("kein Feiertag", "ein Feiertag", "{} Feiertage") + " hinzugefügt.<br/><br/>Überprüfen Sie das Ergebnis.", 
					MsgButtons.Ok,
					MsgIcons.Information);
			}
        }

        /// <exclude />
        private DateTime CalcOstersonntag(int Jahr) 
        {
			// Gregorian Easter by Gauss's method, limited to 1583–8702. Outside that range it
			// throws NotSupportedException, which StartCalculateHolidays reports as an error.
			if (Jahr < 1583 || Jahr > 8702)
				throw new NotSupportedException("Die Berechnung des Ostersonntag ist nur im Bereich 1583-8702 möglich.");

			int a, b, c, d, e, f, g, h, i, j, k;
			// f is the century number. i and j are the century-dependent constants of the method,
			// built from the corrections g and h.
			f = Jahr / 100;       
			g = (f * 8 + 13) / 25;
			h = f / 4;
			i = (15 + f - g - h) % 30;
			a = Jahr % 19;
			b = Jahr % 4;
			c = Jahr % 7;    
			// d counts days from March 21 to the paschal full moon; e counts days from there to
			// the following Sunday.
			d = (19 * a + i) % 30;
			j = (4 + f - h) % 7;                     
			e = (2 * b + 4 * c + 6 * d + j) % 7;
			// k is Easter's day counted from March 1, so k = 22 means March 22. d=29 with e=6
			// would give 57 (April 26) and becomes 50 (April 19). d=28 with e=6 and a>10 would
			// give 56 (April 25) and becomes 49 (April 18).
			if ((d == 29) && (e == 6))
				k = 50;
			else if ((d == 28) && (e == 6) && (a > 10))
				k = 49;
			else
				k = 22 + d + e;

			// Adds k-1 days to March 1, so k = 32 gives April 1.
			return new DateTime(Jahr, 3, 1).AddDays(k - 1);
        }

        private object CalcHolidays(QlDataContext db, string isoCode)
	    {
            // Only DE, CH and AT are handled; any other code throws InvalidOperationException,
            // which ends in the error message.
            var binding = isoCode switch
            {
	            "DE" => CreateGermanHolidays(),
	            "CH" => CreateSwissHolidays(),
	            "AT" => CreateAustrianHolidays(),
	            _ => throw new InvalidOperationException()
            };
		    
	        var addedHolidays = new List<FeiertagViewModel>();
	        // Read once up front, so a missing selection throws before anything is changed.
	        var LandId = this.SelectedLandID.Value;
	        
			// Locks the shared context so that other code locking it cannot interleave with these
			// changes and the final save.
			lock (db) 
			{
				// Processed in date order, so the returned new view models are sorted by date.
				foreach (var Feiertag in binding.OrderBy(x => x.Key)) 
                {
                    // Matching is by exact date only. An existing entry on the same day is
                    // updated, whatever its name.
                    var added = this.Feiertage.FirstOrDefault(x => x.DbEntry.Tag == Feiertag.Key);
                    if (added == null)
                    {
	                    // The new entity is tied to the selected country and the current client.
	                    // It is added to the context only after its region links are built.
	                    added = new FeiertagViewModel { DbEntry = new Feiertage { Tag = Feiertag.Key }, Parent = this };
                        added.DbEntry.LandID = this.SelectedLandID.Value;
                        added.DbEntry.MandantID = Priletra.life.Identity.IdentityManager.ClientId;
                        addedHolidays.Add(added);

                        // For example, "Gründonnerstag|BW*text" splits into the name
                        // "Gründonnerstag" and one key BW with remark text. A value without '|'
                        // gets no region links.
                        var split = Feiertag.Value.Split('|');
                        added.DbEntry.Bezeichnung = split[0];
                        added.DbEntry.AwAutomatik = true;

                        if (split.Length != 1) // Variierender Feiertag
                        {
                            foreach (var land in split[1].Split(';'))
                            {
                                var data = land.Split('*');
                                var feiertagBundesland = new FeiertageBundesländer();
                                // Keys are resolved within the selected country. An unknown key
                                // throws, and SaveChanges is not reached in this call.
                                var bundesland = Bundesländer.SingleOrDefault(x => x.LandID == LandId && x.Schlüssel == data[0]);
                                if (bundesland != null)
                                    feiertagBundesland.BundeslandID = bundesland.ID;
                                else throw new Exception("The country with key '" + data[0] + "' was not found.");

                                // A remark clears AwAutomatik; a key without a remark leaves it
                                // true.
                                if (data.Length == 2)
                                {
                                    feiertagBundesland.Bemerkungen = data[1];
                                    added.DbEntry.AwAutomatik = false;
                                }

                                added.DbEntry.Bundesländer.Add(feiertagBundesland);
                            }
                        }
                        db.Feiertage.Add(added.DbEntry);
                    }
                    else
                    {
                        // An existing entry has its name overwritten and AwAutomatik reset to true
                        // before the region list is reapplied.
                        var split = Feiertag.Value.Split('|');
                        added.DbEntry.Bezeichnung = split[0];
                        added.DbEntry.AwAutomatik = true;

                        if (split.Length != 1) // Variierender Feiertag
                        {
                            foreach (var land in split[1].Split(';'))
                            {
                                // For existing entries any region list clears AwAutomatik, with or
                                // without a remark. For new entries only a remark does.
                                added.DbEntry.AwAutomatik = false;
                                var data = land.Split('*');
                                var bundesland = Bundesländer.SingleOrDefault(x => x.LandID == LandId && x.Schlüssel == data[0]);
                                if (bundesland != null)
                                {
                                    // Only non-deleted links count. A missing link is added, and
                                    // an existing one has its remark replaced only when one is
                                    // given. Links not named in the value are left unchanged.
                                    var feiertagsBundesland = added.DbEntry.Bundesländer.FirstOrDefault(x => !x.TechDaten.Geloescht && x.BundeslandID == bundesland.ID);
                                    if (feiertagsBundesland == null)
                                    {
                                        var newFeiertagBundesland = new FeiertageBundesländer { BundeslandID = bundesland.ID };
                                        added.DbEntry.Bundesländer.Add(newFeiertagBundesland);

                                        if (data.Length == 2)
                                            newFeiertagBundesland.Bemerkungen = data[1];
                                    }
                                    else
                                    {
                                        if (data.Length == 2)
                                            feiertagsBundesland.Bemerkungen = data[1];
                                    }
                                }
                                else throw new Exception("The country with key '" + data[0] + "' was not found.");
                            }
                        }
                    }
                }

				// A single save covers all additions and changes of the run.
				db.SaveChanges();
			}
			// Only newly created entries are returned, because updated ones are already in
			// Feiertage.
			return addedHolidays;
        }

        /// <exclude />
        private Dictionary<DateTime, string> CreateGermanHolidays()
	    {
		    // Keys are dates and must be unique. If two holidays fall on the same day, Add throws
		    // and the run ends in the error message.
		    var feiertage = new Dictionary<DateTime, string>();
		    // Covers the current year and the next three, by the local clock.
		    for (var year = DateTime.Now.Year; year <= DateTime.Now.Year+3; year++) 
		    {
			    var Ostersonntag = CalcOstersonntag(year);
			    // Pentecost is Easter plus 49 days. From Easter, Ascension is +39, Whit Monday +50
			    // and Corpus Christi +60.
			    var Pfingstsonntag = Ostersonntag.AddDays(49);

			    feiertage.Add(new DateTime(year, 1, 1), "Neujahr");
			    feiertage.Add(Ostersonntag.AddDays(-2), "Karfreitag");
			    feiertage.Add(Ostersonntag.AddDays(1), "Ostermontag");
			    feiertage.Add(new DateTime(year, 5, 1), "Tag der Arbeit");
			    feiertage.Add(Ostersonntag.AddDays(39), "Christi Himmelfahrt");
			    feiertage.Add(Pfingstsonntag.AddDays(1), "Pfingstmontag");
			    feiertage.Add(new DateTime(year, 10, 3), "Tag der Deutschen Einheit");
			    feiertage.Add(new DateTime(year, 12, 25), "1. Weihnachtstag");
			    feiertage.Add(new DateTime(year, 12, 26), "2. Weihnachtstag");

			    // Variierende Feiertage
			    feiertage.Add(new DateTime(year, 1, 6), "Heilige Drei Könige|BW;BY;ST");
			    feiertage.Add(Ostersonntag.AddDays(-3), "Gründonnerstag|BW*Gemäß § 4 Abs. 3 des Feiertagsgesetzes von Baden-Württemberg haben Schüler am Gründonnerstag schulfrei.");
			    // Carries no region list, so it is stored without region links even though it sits
			    // among the regional entries.
			    feiertage.Add(Ostersonntag, "Ostersonntag");
			    feiertage.Add(Pfingstsonntag, "Pfingstsonntag|BB");
			    feiertage.Add(Ostersonntag.AddDays(60), "Fronleichnam|BW;BY;HE;NW;RP;SL;SN*Fronleichnam ist kein gesetzlicher Feiertag, außer in folgenden katholisch geprägten Gemeinden des sorbischen Siedlungsgebietes im Landkreis Bautzen: Bautzen (nur in den Ortsteilen Bolbritz und Salzenforst), Crostwitz, Göda (nur im Ortsteil Prischwitz), Großdubrau (nur im Ortsteil Sdier), Hoyerswerda (nur im Ortsteil Dörgenhausen), Königswartha (nicht im Ortsteil Wartha), Nebelschütz, Neschwitz (nur in den Ortsteilen Neschwitz und Saritsch), Panschwitz-Kuckau, Puschwitz, Räckelwitz, Radibor, Ralbitz-Rosenthal und Wittichenau. Entscheidend ist dabei der Arbeitsort, nicht der Wohnort eines Arbeitnehmers. Die gesetzliche Grundlage für diese durch die Fronleichnamsverordnung festgelegte Regelung ergibt sich aus § 1 Abs. 1 des Sächsischen Feiertagsgesetzes.;TH*Fronleichnam ist kein gesetzlicher Feiertag, außer im gesamten Landkreis Eichsfeld (79 Gemeinden am 31. Dezember 2013, Auflistung siehe dort) sowie in folgenden Gemeinden des Unstrut-Hainich-Kreises und des Wartburgkreises: Anrode (nur in den Ortsteilen Bickenriede und Zella), Brunnhartshausen (nur in den Ortsteilen Föhlritz und Steinberg), Buttlar, Dünwald (nur in den Ortsteilen Beberstedt und Hüpstedt), Geisa, Rodeberg (nur im Ortsteil Struth), Schleid, Südeichsfeld und Zella/Rhön. Die gesetzliche Grundlage für diese Regelung ergibt sich aus § 2 Abs. 2 und § 10 Abs. 1 des Thüringer Feiertagsgesetzes.");
			    feiertage.Add(new DateTime(year, 3, 8), "Internationaler Frauentag|MV;BE");
			    feiertage.Add(new DateTime(year, 8, 8), "Augsburger Friedensfest|BY*Das Augsburger Friedensfest ist nur im Stadtgebiet Augsburg (nicht jedoch im angrenzenden Umland) gesetzlicher Feiertag (Art. 1 Abs. 2 Bayerisches Feiertagsgesetz).");
			    feiertage.Add(new DateTime(year, 8, 15), "Mariä Himmelfahrt|SL;BY*Mariä Himmelfahrt ist in Bayern in Gemeinden mit überwiegend katholischer Bevölkerung gesetzlicher Feiertag. In überwiegend evangelischen Gemeinden entfällt gemäß Art. 4 Nr. 3 des Bayerischen Feiertagsgesetzes an allen Schulen der Unterricht.");
			    feiertage.Add(new DateTime(year, 9, 20), "Weltkindertag|TH");
			    // Only BW carries a remark, because a '*' applies only to the key it follows.
			    feiertage.Add(new DateTime(year, 10, 31), "Reformationstag|BB;MV;SN;ST;TH;BW*Gemäß § 4 Abs. 3 des Feiertagsgesetzes von Baden-Württemberg haben Schüler am Reformationstag schulfrei.;SH;HH;NI;HB");
			    feiertage.Add(new DateTime(year, 11, 1), "Allerheiligen|BW;BY;NW;RP;SL");
			    feiertage.Add(this.GetBußtag(year), "Buß- und Bettag|SN;BY*Gemäß Art. 4 Nr. 3 des Bayerischen Feiertagsgesetzes entfällt im gesamten Bundesland am Buß- und Bettag an allen Schulen der Unterricht.");
		    }
		    return feiertage;
	    }

        /// <exclude />
        private Dictionary<DateTime, string> CreateAustrianHolidays()
        {
        	// No entry has a region list, so each is stored without links and keeps AwAutomatik
        	// true.
        	var feiertage = new Dictionary<DateTime, string>();
        	for (var year = DateTime.Now.Year; year <= DateTime.Now.Year+3; year++) 
        	{
        		var Ostersonntag = CalcOstersonntag(year);
        		var Pfingstsonntag = Ostersonntag.AddDays(49);

        		feiertage.Add(new DateTime(year, 1, 1), "Neujahr");
        		feiertage.Add(new DateTime(year, 1, 6), "Heilige Drei Könige");
        		feiertage.Add(Ostersonntag.AddDays(1), "Ostermontag");
        		feiertage.Add(new DateTime(year, 5, 1), "Staatsfeiertag");
        		feiertage.Add(Ostersonntag.AddDays(39), "Christi Himmelfahrt");
        		feiertage.Add(Pfingstsonntag.AddDays(1), "Pfingstmontag");
        		feiertage.Add(Ostersonntag.AddDays(60), "Fronleichnam");
        		feiertage.Add(new DateTime(year, 8, 15), "Mariä Himmelfahrt");
        		feiertage.Add(new DateTime(year, 10, 26), "Nationalfeiertag");
        		feiertage.Add(new DateTime(year, 11, 1), "Allerheiligen");
        		feiertage.Add(new DateTime(year, 12, 8), "Mariä Empfängnis");
        		feiertage.Add(new DateTime(year, 12, 25), "Christtag");
        		feiertage.Add(new DateTime(year, 12, 26), "Stefanitag");
        	}
        	return feiertage;
        }

        /// <exclude />
        private Dictionary<DateTime, string> CreateSwissHolidays()
        {
            // Four entries are nationwide; the rest list canton keys, none with a remark.
            var feiertage = new Dictionary<DateTime, string>();
            for (var year = DateTime.Now.Year; year <= DateTime.Now.Year + 3; year++)
            {
                var Ostersonntag = CalcOstersonntag(year);
                var Pfingstsonntag = Ostersonntag.AddDays(49);

                feiertage.Add(new DateTime(year, 1, 1), "Neujahrstag");
                feiertage.Add(Ostersonntag.AddDays(39), "Auffahrt");
                feiertage.Add(new DateTime(year, 8, 1), "Bundesfeier");
                feiertage.Add(new DateTime(year, 12, 25), "Weihnachtstag");

                // Variierende Feiertage
                feiertage.Add(new DateTime(year, 1, 2), "Berchtoldstag|ZH;BE;LU;OW;GL;ZG;FR;SO;SH;GR;AG;TG;VD;NE;GE;JU");
                feiertage.Add(new DateTime(year, 1, 6), "Heilige Drei Könige|UR;SZ;GR;TI");
                feiertage.Add(new DateTime(year, 3, 19), "Joseftag|LU;UR;SZ;NW;ZG;GR;TI;VS");
                feiertage.Add(Ostersonntag.AddDays(-2), "Karfreitag|ZH;BE;LU;UR;SZ;OW;NW;GL;ZG;FR;SO;BS;BL;SH;AR;AI;SG;GR;AG;TG;VD;NE;GE;JU");
                feiertage.Add(Ostersonntag.AddDays(1), "Ostermontag|ZH;BE;LU;UR;SZ;OW;NW;GL;ZG;FR;SO;BS;BL;SH;AR;AI;SG;GR;AG;TG;TI;VD;NE;GE;JU");
                feiertage.Add(new DateTime(year, 5, 1), "Tag der Arbeit|ZH;FR;SO;BS;BL;SH;AG;TG;TI;NE;JU");
                feiertage.Add(Pfingstsonntag.AddDays(1), "Pfingstmontag|ZH;BE;LU;UR;SZ;OW;NW;GL;ZG;FR;SO;BS;BL;SH;AR;AI;SG;GR;AG;TG;TI;VD;NE;GE;JU");
                feiertage.Add(Ostersonntag.AddDays(60), "Fronleichnam|LU;UR;SZ;OW;NW;ZG;FR;SO;BL;AI;GR;AG;TI;VS;NE;JU");
                feiertage.Add(new DateTime(year, 8, 15), "Mariä Himmelfahrt|LU;UR;SZ;OW;NW;ZG;FR;SO;BL;AI;GR;AG;TI;VS;JU");
                feiertage.Add(new DateTime(year, 11, 1), "Allerheiligen|LU;UR;SZ;OW;NW;GL;ZG;FR;SO;AI;SG;GR;AG;TI;VS;JU");
                feiertage.Add(new DateTime(year, 12, 8), "Mariä Empfängnis|LU;UR;SZ;OW;NW;ZG;FR;SO;BL;AI;GR;AG;TI;VS");
                feiertage.Add(new DateTime(year, 12, 26), "Stephanstag|ZH;BE;LU;UR;SZ;OW;NW;GL;ZG;FR;SO;BS;BL;SH;AR;AI;SG;GR;AG;TG;TI;NE");
            }
            return feiertage;
        }

        /// <exclude />
        public DateTime GetBußtag(int Jahr)
        {
    	    // Returns the last Wednesday strictly before November 23, always between November 16
    	    // and 22. If November 23 is a Friday the result is November 21; if it is a Wednesday,
    	    // the result is November 16.
    	    DateTime bußtag = new DateTime(Jahr, 11, 23);
    	    // Every DayOfWeek value has a case, so this default is always overwritten.
    	    DateTime ergebnis = default;
    	    switch (bußtag.DayOfWeek) 
    	    {
        	    case DayOfWeek.Sunday:
        		    ergebnis = bußtag.AddDays(-4);
        		    break;
        	    case DayOfWeek.Monday:
        		    ergebnis = bußtag.AddDays(-5);
        		    break;
        	    case DayOfWeek.Tuesday:
        		    ergebnis = bußtag.AddDays(-6);
        		    break;
        	    case DayOfWeek.Wednesday:
        		    ergebnis = bußtag.AddDays(-7);
        		    break;
        	    case DayOfWeek.Thursday:
        		    ergebnis = bußtag.AddDays(-1);
        		    break;
        	    case DayOfWeek.Friday:
        		    ergebnis = bußtag.AddDays(-2);
        		    break;
        	    case DayOfWeek.Saturday:
        		    ergebnis = bußtag.AddDays(-3);
        		    break;
    	    }
    	    return ergebnis;
        }

        protected override bool ChangeTrackingEnabled => false;
    }
}

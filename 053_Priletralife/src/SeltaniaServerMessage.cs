/*
 * Wraps message metadata and routing carrier records as display models for WPF views.
 * SeltaniaServerMessage takes a Metadaten record and, on first read, computes and caches display
 * values from it and its log entries; its status number picks one of three brushes and one of two
 * mutually exclusive visibilities. RoutingItemViewModel holds a list of Traeger records and wraps
 * each in a TRFZiel, which wraps each of its measures in an MRFClass. Every wrapper gets the list
 * of active carriers, so it can tell whether a measure number also appears on another carrier.
 * TRFZiel.Ziel may query a CRM database and keeps the last result per id.
 */
using DevExpress.Data;
using Raldero.Components.UI;
using Raldero.Infrastructure.Extensions;
using Priletra.emaw.data.EntityClasses;
using Priletra.life;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Priletra.life
{
    /// <summary>
    /// Each cached property below is computed from whatever Daten holds at its first read, so Daten
    /// must be set before any of them is read.
    /// </summary>
    public class SeltaniaServerMessage : ViewModelBase
    {
        private bool _IsSelected;

        public SeltaniaServerMessage()
            : base()
        {
        
        }

        /// <summary>
        /// If data is null, Daten is assigned first and the next line then throws a
        /// NullReferenceException.
        /// </summary>
        public SeltaniaServerMessage(Metadaten data)
            :this()
        {
            Daten = data;
            QuellProviderID = data.QuellProviderID;
            ZielProviderID = data.ZielProviderID;
            Datum = data.Datum;
        }
        

        public int Index { get; set; }
        public bool IsSelected
        {
            get { return _IsSelected; }
            set
            {
                // Notification is raised only on a real change, so setting the same value again
                // does not signal bound views.
                if (_IsSelected != value)
                {
                    _IsSelected = value;
                    Changed("IsSelected");
                }
            }
        }
       
        /// <summary>
        /// These are plain fields, copied once by the constructor; assigning Daten later does not
        /// update them.
        /// </summary>
        public int QuellProviderID;
        public int ZielProviderID;
        public DateTime Datum { get; set; }
        public bool ShowLog { get; set; }
        private Metadaten _Daten;
        public Metadaten Daten
        {
            get { return _Daten; }
            set { _Daten = value;
                Changed("Daten");
                Refresh();
            }
        }

        private string _QuellProvider;
        public string QuellProvider
        {
            get
            {
                // The provider name is cached in a form with its first letter upper case and the
                // rest lower case, for example "SELTANIA" becomes "Seltania". An empty provider
                // name makes Substring(0, 1) throw.
                if (_QuellProvider == null)
                {
                   _QuellProvider = Daten.QuellProvider.Provider.Substring(0, 1).ToUpper() + Daten.QuellProvider.Provider.Substring(1).ToLower();
                }
                return _QuellProvider;
            }
        }

        private string _MRF;
        public string MRF
        {
            get
            {
                if (_MRF == null)
                {
                    _MRF = Daten.Massnahme.Massnahmenummer.ToStringExtended();
                }
                return _MRF;
            }
        }

        private string _TRF;
        public string TRF
        {
            get
            {
                if (_TRF == null)
                {
                    // The carrier number and sub-procedure are joined by a slash, for example 123
                    // and "A" give "123/A".
                    _TRF = Daten.Traeger.Traegernummer + "/" + Daten.Traeger.Teilverfahren;
                }
                return _TRF;
            }
        }
        private DateTime? _LastDatum;
        public DateTime? LastDatum
        {
            get
            {
                if (_LastDatum == null)
                {
                    // Sorting by date descending and taking the first item yields the latest log
                    // date.
                    _LastDatum = Daten.Dateilog.OrderByDescending(t => t.Datum).Select(t => t.Datum).FirstOrDefault();
                }
                return _LastDatum;
            }
        }
        private string _LastToolTip;
        public string LastToolTip
        {
            get
            {
                if (_LastToolTip == null)
                {
                    // Only entries with non-blank Details count. If none exist, the result is
                    // null, so the query runs again on the next read.
                    _LastToolTip = Daten.Dateilog.Where(t => !string.IsNullOrWhiteSpace(t.Details)).OrderByDescending(t => t.Datum).Select(t => t.Details).FirstOrDefault();
                }
                return _LastToolTip;
            }
        }

        private Traeger _Traeger;
        public Traeger Traeger
        {
            get
            {
                if (_Traeger == null)
                {
                    // Log entries without a TraegerID are skipped, and the carrier of the newest
                    // remaining entry is used. Null results are not cached, so the query repeats.
                    _Traeger = Daten.Dateilog.Where(t => t.TraegerID != null).OrderByDescending(t=>t.Datum).Select(t => t.Traeger).FirstOrDefault();
                }
                return _Traeger;
            }
        }

        /// <summary>
        /// The resources are looked up once, when the type is first used; FindResource throws if a
        /// key is missing. StatusColor relies on the index order: 0 for cancelled, 1 for OK, 2 for
        /// anything else.
        /// </summary>
        public static Brush[] StatusColors = new Brush[]
        {
             (Brush)App.Current.FindResource("dataSampleColorRed"),
             (Brush)App.Current.FindResource("dataSampleColorGreen"),
             (Brush)App.Current.FindResource("dataSampleColorBlue"),
             
        };

        public Brush StatusColor
        {
            get
            {
                // The cancel list is checked before the OK list, and any status in neither list
                // falls through to index 2. Both arrays are rebuilt on every read.
                int[] cancel = new int[] { (int)StatusType.Reject, (int)StatusType.Verzicht, (int)StatusType.Verweigert };
                int[] ok = new int[] { (int)StatusType.gesendet, (int)StatusType.OK, (int)StatusType.AnmeldungAkzeptiert, (int)StatusType.AnmeldungAnTBHS, (int)StatusType.Sent, 
                    (int)StatusType.AbschlussVwPDF, (int)StatusType.BitteNichtMehrVerwenden, (int)StatusType.Info, (int)StatusType.PlanungTurnus, (int)StatusType.PlanungLaeuft, (int)StatusType.PlanungWartet
                };

                if (cancel.Contains(Daten.Status))
                {
                    return StatusColors[0];
                }
                else
                    if (ok.Contains(Daten.Status))
                    {
                        return StatusColors[1];
                    }
                    else
                        return StatusColors[2];


            }
        }
        

        public Visibility FromSourceVisibility
        {
            get
            {
                int[] ToEnd ={(int)StatusType.Verzicht, (int)StatusType.Verweigert , (int)StatusType.Nicht_am_Turnus_Teilgenommen};
                
                // A Reject status counts only together with file type REJ; a Reject with another
                // file type stays collapsed.
                if (ToEnd.Contains(Daten.Status) || (Daten.Status == (int)StatusType.Reject && Daten.Dateityp == (int)DateiTypCode.REJ))
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }
        public Visibility ToSourceVisibility
        {
            get
            {
                // Being the inverse of FromSourceVisibility, exactly one of the two is visible for
                // any status.
                if (FromSourceVisibility == Visibility.Visible)
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
        }
        protected override bool ChangeTrackingEnabled
        {
            get { return false; }
        }
    }

    public class RoutingItemViewModel
    {
        public class TRFZiel : INotifyPropertyChanged
        {
            /// <summary>
            /// _ziele holds the active carriers supplied by RoutingItemViewModel.Ziele, and is used
            /// to find measures shared with other carriers.
            /// </summary>
            public Traeger _ziel;
            public IEnumerable<Traeger> _ziele;

            public bool InAktiv
            {
                get { return _ziel.Inaktiv; }
                // The setter writes straight into the Traeger entity, so the change is visible to
                // every holder of that entity, not just this wrapper.
                set { _ziel.Inaktiv = value; Changed("InAktiv"); }
            }

            public string Version
            {
                // For a "seltania" target with Version 3, this gives "Priletra.life 3".
                get { return Nebenbieter ? "Fremdprovider" : ("Priletra.life " + _ziel.Version.ToString()); }
            }

            public int VersionInt
            {
                get { return _ziel.Version; }
            }
            public bool Nebenbieter
            {
                // Any target provider other than "seltania", compared case-insensitively, counts
                // as a third-party provider.
                get { return _ziel.ZielProvider.Provider.ToLower() != "seltania"; }
            }
            public string Bemerkungen
            {
                // A null remark yields null, so nothing is shown; otherwise the trimmed remark
                // gets a prefix.
                get { return _ziel.Bemerkung != null ? ("Bemerkungen: " + _ziel.Bemerkung.Trim()) : null; }
            }
            public string Traeger
            {
                get
                {
                    // Trim removes the trailing space left when Zusatz is empty or null.
                    return $"{_ziel.KundenNr} - {_ziel.Traegerdaten.Bezeichnung.Name} {_ziel.Traegerdaten.Bezeichnung.Zusatz}".Trim();
                }
            }

            /// <summary>
            /// These two fields keep the last CRM id looked up and its text. They live only as long
            /// as this wrapper, and Ziele creates new wrappers on each read.
            /// </summary>
            private int _dbZielId;
            private string? _dbZielResult;

            public string Ziel
            {
                get
                {
                    string result;
                    if (Nebenbieter)
                        result = "Nebenbieter: " + _ziel.ZielProvider.Provider.Substring(0, 1).ToUpper() + _ziel.ZielProvider.Provider.Substring(1).ToLower();
                    else
                    {
                        // The CRM lookup runs only when CrmDbId differs from the last id it
                        // resolved or nothing has been resolved yet. On a repeated read with the
                        // same id, the earlier lookup result is reused.
                        if (_ziel.CrmDbId.HasValue && (_ziel.CrmDbId.Value != _dbZielId || _dbZielResult == null))
                        {
                            // Each lookup opens its own data context, which the using block
                            // disposes. The id is recorded before the query runs.
                            using (var DB = ConnectionManager.NewDataContext("GetCRMId", "Data Source=sqlserver.example,1433;Initial Catalog=CRMDATA;Integrated Security=True;Connect Timeout=15;Application Name=\"Priletra.life (eMaw)\"".ToSecure()))
                            {
                                _dbZielId = _ziel.CrmDbId.Value;
                                var db = DB.PriletraVerträgeDatenbanken.Where(x => x.ID == _ziel.CrmDbId.Value).Select(x => new { Name = x.DbName, Server = x.Server }).FirstOrDefault();
                                // Name and server are replaced separately, for example a found
                                // name "X" with a blank server gives "X [Server: konnte nicht
                                // ermittelt werden]".
                                result = (!string.IsNullOrWhiteSpace(db?.Name) ? (db.Name ) : "Konnte nicht ermittelt werden") 
                                + " [Server: " +( !string.IsNullOrWhiteSpace(db?.Server)? db.Server: "konnte nicht ermittelt werden") + "]";
                                _dbZielResult = result;
                            }
                        }
                        else if (_ziel.CrmDbId.HasValue)
                            result = _dbZielResult;
                        else
                        {
                            // Without a CrmDbId, the name and server come from the first capture
                            // group of two regexes on RoutingViewModel, applied to the connection
                            // text.
                            if (string.IsNullOrWhiteSpace(_ziel.DBVerbindung))
                                return "Datenbank konnte nicht ermittelt werden!";

                            var matchdb = RoutingViewModel.dbname.Match(_ziel.DBVerbindung);
                            var matchserver = RoutingViewModel.servername.Match(_ziel.DBVerbindung);
                            result =
                                (matchdb.Success && matchdb.Groups.Count > 1 ? matchdb.Groups[1].Value : "Konnte nicht ermittelt werden" )
                                + " [Server: " + (matchserver.Success && matchserver.Groups.Count > 1 ? matchserver.Groups[1].Value : "konnte nicht ermittelt werden") + "]";

                        }
                    }

                    return result;
                }
            }



            public IEnumerable MRF
            {
                get
                {
                    // Measures are sorted by their formatted number as text, so "10" comes before
                    // "9". ToList builds new MRFClass wrappers on every read.
                    return _ziel.Massnahmen.OrderBy(m => m.Massnahme.Massnahmenummer.ToStringExtended()).Select(m => new MRFClass { m = m, _ziele = _ziele }).ToList();
                }
            }

            public class MRFClass
            {
                public IEnumerable<Traeger> _ziele;
                public TraegerMassnahmen m;

                public string Nr
                {
                    get { return m.Massnahme.Massnahmenummer.ToStringExtended(); }
                }

                public string Nrx
                {
                    get
                    {
                        var _nr = m.Massnahme.Massnahmenummer.ToStringExtended();
                        // A "*" is appended when any other carrier in _ziele, by a different ID,
                        // lists the same formatted measure number. For example, "4711" on two
                        // active carriers shows as "4711*" on each.
                        return _ziele.Where(t => t.ID != m.TraegerID && t.Massnahmen.Where(m2 => m2.Massnahme.Massnahmenummer.ToStringExtended() == _nr).Any()).Any() ?
                            _nr + "*"
                            :
                            _nr;
                    }
                }

                public IEnumerable<string> Teilnehmer
                {
                    get
                    {
                        var _nr = m.Massnahme.Massnahmenummer.ToStringExtended();
                        // The test is the same as in Nrx. An unshared measure gives "Alle Tn". A
                        // shared one lists its sorted BAKundenNr values under a header, but only
                        // if it has participants and is not Alternativ; otherwise it gives the
                        // unassigned-participants text.
                        return _ziele.Where(t => t.ID != m.TraegerID && t.Massnahmen.Where(m2 => m2.Massnahme.Massnahmenummer.ToStringExtended() == _nr).Any()).Any() ?
                            (m.Teilnehmer.Any() && m.Alternativ == false ?
                             new string[] { "Die Teilnehmer:" }
                             .Concat(m.Teilnehmer.Select(t => t.BAKundenNr).OrderBy(t => t).ToList())
                             :
                             new string[] { "Alle Tn, die keiner Route zugeordnet wurden" })
                        :
                             new string[] { "Alle Tn" };

                    }
                }
            }

            public void Changed(string Propertyname)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(Propertyname));
            }

            public event PropertyChangedEventHandler? PropertyChanged;
        }

        public IEnumerable<TRFZiel> Ziele
        {
            // The active-carrier list is filtered and materialized once per read and shared by all
            // wrappers built in that read. A null _ziele throws here, unlike in TRFNr and
            // Hauptbieter.
            get { return _ziele.Select(z => new TRFZiel { _ziel = z, _ziele = _ziele.Where(x=>!x.Inaktiv).ToList() }).ToList(); }
        }
        public IEnumerable<Traeger> _ziele;

        public string TRFNr
        {
            get
            {
                if (_ziele == null)
                {
                    return string.Empty;
                }
                // Only the first carrier is used. An empty list makes ElementAtOrDefault return
                // null, and the member access then throws.
                return "TRF: " + _ziele.ElementAtOrDefault(0).Traegerdaten.Traegernummer.ToString() +
                          "/" + _ziele.ElementAtOrDefault(0).Traegerdaten.Teilverfahren;
            }
        }

        public string Hauptbieter
        {
            get
            {
                if (_ziele == null)
                {
                    return string.Empty;
                }

                // The provider name gets the same first-letter capitalization as QuellProvider,
                // and an empty name makes Substring throw.
                return "Hauptbieter: " + _ziele.ElementAtOrDefault(0).QuellProvider.Provider.Substring(0, 1).ToUpper() + 
                                            _ziele.ElementAtOrDefault(0).QuellProvider.Provider.Substring(1).ToLower();
            }
        }

        public string Angemeldet
        {
            get
            {
                // The earliest registered carrier with a date is preferred. Failing that, every
                // registered carrier has a null date, so the fallback takes the first registered
                // one.
                var _aktiv = _ziele.Where(z => z.Angemeldet && z.Anmeldedatum != null).OrderBy(z => z.Anmeldedatum).FirstOrDefault();
                  
                if (_aktiv == null)
                {
                    _aktiv = _ziele.Where(z => z.Angemeldet ).OrderBy(z => z.Anmeldedatum).FirstOrDefault();
                }                
                
                // The && binds tighter than ||. The placeholder path is taken when no registered
                // carrier exists, or when the chosen one has no date and its source provider is
                // not "seltania".
                if (_aktiv == null || _aktiv.Anmeldedatum == null && _aktiv.QuellProvider.Provider.ToLower() != "seltania")
                {
                    // With an empty list, or a first carrier sourced from "seltania", the text is
                    // "wird angemeldet"; otherwise it is "nicht angemeldet".
                    if (_ziele.Any() && _ziele.First().QuellProvider.Provider.ToLower() != "seltania")
                    
                        return "nicht angemeldet";
                    else
                        return "wird angemeldet";
                }

                // This is reached only for a carrier without a date whose source provider is
                // "seltania".
                if (_aktiv.Anmeldedatum == null)
                    return "angemeldet über andere Route";
                // The date uses the current culture's short date format.
                return "angemeldet am " + _aktiv.Anmeldedatum.Value.ToShortDateString();
            }
        }
    }
}

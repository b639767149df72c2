/*
 * Keeps an in-memory list of routes (Traeger) and presents it to the UI as grouped route items, a
 * text search over those routes, flat lists of their measures and a list of providers. It also has
 * a nested view model for entering or editing a single measure number. Routes arrive through
 * addTraeger and providers through SetProvider. Each MRFViewModel keeps a reference to this parent
 * and reads its route list and Provider directly. Computed properties are announced with Changed
 * or SetValue so that bound views read them again.
 */
using Microsoft.EntityFrameworkCore;
using Priletra.emaw.data.EntityClasses;
using Action = System.Action;

namespace Priletra.life;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using System.Collections;
using System.ComponentModel;

using Raldero.Components.Dialogs;
using seltania.controlsWPF;
using Raldero.Components.UI;
using ViewModelBase = Raldero.Components.UI.ViewModelBase;
using Raldero.Components.UI.Tools;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure;


using Msg = Raldero.Components.Dialogs.Msg;


    public class RoutingViewModel : ViewModelBase
    {

        /// <summary>
        /// Captures the text between "Initial Catalog=" and the next semicolon, so a name with no
        /// semicolon after it does not match. For "Data Source=srv,1433;Initial Catalog=Kunden;"
        /// group 1 is "Kunden".
        /// </summary>
        public static Regex dbname = new Regex("Initial Catalog=([^;]*);",
            RegexOptions.Compiled | RegexOptions.IgnoreCase);

        /// <summary>
        /// Captures the Data Source value up to the first comma or semicolon, which leaves out a
        /// port after a comma: the string above gives "srv". A value with neither character after
        /// it does not match.
        /// </summary>
        public static Regex servername = new Regex(@"Data Source=([^,;]*)[,;]",
            RegexOptions.Compiled | RegexOptions.IgnoreCase);

        /// <summary>
        /// Raw text typed for a measure number; RegisterMRF parses it through the ExtendetMRF
        /// setter.
        /// </summary>
        public string MRFNr { get; set; }
        private MRFViewModel _RegMRF;

        /// <summary>
        /// The measure being entered or edited, set by RegisterMRF and EditMRF.
        /// </summary>
        public MRFViewModel RegMRF
        {
            get { return _RegMRF; }
            set
            {
                _RegMRF = value;
                Changed(nameof(RegMRF));
            }
        }

        public bool RegisterMRF()
        {
            // New entry stamped with the current time and the user name, falling back to the full
            // name.
            MRFViewModel newMRF = new MRFViewModel(new TraegerMassnahmen() {
                    Massnahme = new emaw.data.ValueTypeClasses.MassnahmeTyp() {Bezeichnung=""},
                    AnmeldungAm = DateTime.Now,
                    AnmeldungDurch = (MainModule.ActUser.UserName?? MainModule.ActUser.FullName)
                }, this);

            // The setter parses the text, or resets the number when it does not match. The getter
            // then rebuilds the string from what was stored, so the check below sees that rebuilt
            // form.
            newMRF.ExtendetMRF = MRFNr;

            // This literal is the only value treated as incomplete; any other result goes on to
            // the duplicate check.
            if (newMRF.ExtendetMRF != "000/0/0/00/00")
            {
                // A duplicate is an active route whose Teilverfahren equals the last two
                // characters of the new number (its branch) and which already holds a measure with
                // the same AANr, LfdNr, Quelle and Jahr. Inactive routes and other branches do not
                // count.
                if (Traegerlist.Any(x => 
                    x.Inaktiv==false && 
                    x.Traegerdaten.Teilverfahren == newMRF.ExtendetMRF.Substring(newMRF.ExtendetMRF.Length - 2, 2) &&
                    x.Massnahmen.Any(y=>y.Massnahme.Massnahmenummer.AANr == newMRF.DbEntry.Massnahme.Massnahmenummer.AANr &&
                                     y.Massnahme.Massnahmenummer.LfdNr == newMRF.DbEntry.Massnahme.Massnahmenummer.LfdNr &&
                                     y.Massnahme.Massnahmenummer.Quelle == newMRF.DbEntry.Massnahme.Massnahmenummer.Quelle &&
                                     y.Massnahme.Massnahmenummer.Jahr == newMRF.DbEntry.Massnahme.Massnahmenummer.Jahr))){
                    Msg.Show("MRF eintragen", "MRF schon vorhanden",
                        "Die MRF ist schon vorhanden bitte Überprüfen und gegebenenfalls vorher entfernen.",
                        MsgButtons.OK, MsgIcons.Warning);
                    return false;
                }

                RegMRF = newMRF;
                return true;
            }
            Msg.Show("MRF eintragen", "Bitte MRF eingeben", "Sie müssen bitte eine vollständige MRF inkl. Quelle und Verfahrenszweig eingeben bevor sie auf den Hinzufügen Button drücken.",MsgButtons.OK,MsgIcons.Warning);
            return false;
        }

        public void EditMRF(MRFViewModel newMRF)
        {
            RegMRF = newMRF;
            // Order matters here. Setting DBID rebuilds FoundTraeger, which selects its last
            // candidate as Traeger. The next line then puts back the route the entry really
            // belongs to. Swapping the two lines would leave a candidate selected.
            RegMRF.DBID = newMRF.DbEntry.Traeger.CrmDbId;
            RegMRF.Traeger = newMRF.DbEntry.Traeger;


        }

        public IEnumerable<MRFViewModel> MaßnahmenOhneAnmeldung
        {
            get
            {
                // && binds tighter than ||. A measure is listed either when its route number is
                // 0/0/0, or when it is unregistered or has no registration date and was not
                // registered through the EMAW message automation. Each read wraps the measures in
                // new MRFViewModel objects.
                return Traegerlist.SelectMany(x => x.Massnahmen)
                    .Where(x => x.Traeger.Traegerdaten.Traegernummer.AANr==0 && x.Traeger.Traegerdaten.Traegernummer.LfdNr==0 && x.Traeger.Traegerdaten.Traegernummer.Quelle==0 || 
                                ( x.Angemeldet==false || x.Anmeldedatum==null) && x.AnmeldungDurch != "EMAW-Automatik über EMAW-Nachricht")
                    .Select(x=>new MRFViewModel(x,this))
                    .ToList();
            }
        }

        public IEnumerable<MRFViewModel> FastGridData
        {
            get
            {
                // Every measure of every route, wrapped anew on each read, in the order of
                // Traegerlist and each route's Massnahmen.
                return Traegerlist.SelectMany(x => x.Massnahmen).Select(x => new MRFViewModel(x, this)).ToList();
            }
        }

        /// <summary>
        /// Source for TRF, both measure lists and the search; MRFViewModel also reads it through
        /// ParentVM in the DBID setter.
        /// </summary>
        private readonly List<Traeger> Traegerlist = new List<Traeger>();

        public void addTraeger(Traeger Traeger)
        {

            // A null route is ignored, but TRF is still announced. Unlike Clear, the two measure
            // lists are not announced here.
            if (Traeger != null)
            {
                Traegerlist.Add(Traeger);

            }
            Changed(nameof(TRF));

        }

        public void Clear()
        {
            Traegerlist.Clear();
            Changed(nameof(TRF));
            Changed(nameof(MaßnahmenOhneAnmeldung));
            Changed(nameof(FastGridData));
        }

        public void addTraeger(IEnumerable<Traeger> Traeger)
        {

            // AddRange throws ArgumentNullException for a null sequence; only TRF is announced.
            Traegerlist.AddRange(Traeger);
            Changed(nameof(TRF));

        }

        /// <summary>
        /// One entry per provider name. First holds the source provider ID, Second the target
        /// provider ID and Third the display name. The list is empty until SetProvider runs.
        /// </summary>
        IEnumerable<Triple<int,int,string>> _Provider = Array.Empty<Triple<int, int, string>>();
        public void SetProvider(IEnumerable<ExterneProvider> prov)
        {

            // Groups the providers by name. Within a group, First takes the ID of the first
            // QuellProvider and Second the ID of the first ZielProvider, or 0 when the group has
            // none of that kind. The name becomes one capital followed by lower case, so
            // "SELTANIA" gives "Seltania". A name must not be empty, since Substring(0, 1) throws
            // on it.
            _Provider = prov.GroupBy(p => p.Provider)
                .Select(pg=>(pg, Name: pg.Key))
                .Select(a=> new Triple<int,int,string>
                {
                    First = a.pg.Where(f=>f is QuellProvider).Select(f=>f.ID).FirstOrDefault(),
                    Second = a.pg.Where(f=>f is ZielProvider).Select(f=>f.ID).FirstOrDefault(),
                    Third = a.Name.Substring(0, 1).ToUpper() + a.Name.Substring(1).ToLower()
                }).ToList();
            Changed(nameof(Provider));
        }

        public bool findAnmeldung(Traeger traeger)
        {
            // True when the list holds a registered route with the same AANr, LfdNr, Quelle and
            // Teilverfahren. Provider and version are not compared, and the given route itself
            // counts if it is in the list and registered.
            return Traegerlist.Where(t => t.Traegerdaten.Traegernummer.AANr==traeger.Traegerdaten.Traegernummer.AANr
                                          && t.Traegerdaten.Traegernummer.LfdNr== traeger.Traegerdaten.Traegernummer.LfdNr
                                          && t.Traegerdaten.Traegernummer.Quelle==traeger.Traegerdaten.Traegernummer.Quelle
                                          && t.Traegerdaten.Teilverfahren==traeger.Traegerdaten.Teilverfahren
                                          && t.Angemeldet).Any();
        }

        /// <summary>
        /// false sorts before true, so the "seltania" entry comes first and the rest keep their
        /// order.
        /// </summary>
        public IEnumerable<Triple<int,int,string>> Provider => _Provider.OrderBy(x=>x.Third.ToLower() != "seltania").ToList();
        /// <summary>
        /// Chosen by MRFViewModel.Status from the registered flag and the registration date.
        /// </summary>
        public enum MRFStatus
        {
            [Description("Wird Angemeldet")] WirdAngemeldet = 1,
            Angemeldet = 2,
            Fehlgeschlagen = 3
        }
        /// <summary>
        /// Wraps one TraegerMassnahmen row for display and entry. It reads providers and routes
        /// from the parent view model, and caches database and server names per CRM id.
        /// </summary>
        public class MRFViewModel : ViewModelBase
        {

            /// <summary>
            /// Five slash-separated parts: three digits, one to six digits without a leading zero,
            /// one digit, two digits, two digits. "123/45/6/14/01" gives AANr 123, LfdNr 45, Quelle
            /// 6, Jahr 14 and branch "01". "123/045/6/14/01" does not match.
            /// </summary>
            private static readonly Regex ExtendetMRFRegEx = new Regex(@"^([0-9]{3})/([1-9][0-9]{0,5})/([0-9])/([0-9]{2})/([0-9]{2})$");
            public TraegerMassnahmen DbEntry;
            private readonly RoutingViewModel ParentVM;

            private int? _DBID = null;

            /// <summary>
            /// Cache keys and results for Datenbank and Server. The ids start at 0 and the names at
            /// null, so the first read always queries.
            /// </summary>
            int _dbId;
            int _dbServerId;
            string _dbName;
            string _dbServerName;

            /// <summary>
            /// Branch used while the entry has no route; it is "00" until set.
            /// </summary>
            string _VZ = "00";

            public MRFViewModel(TraegerMassnahmen DbEntry, RoutingViewModel vm)
            {
                this.DbEntry = DbEntry;
                this.ParentVM = vm;
            }

            public string ExtendetMRF
            {
                // Extended number plus "/" and the branch, the same shape the setter accepts.
                get { return DbEntry.Massnahme.Massnahmenummer.ToStringExtended() + "/" + VZ; }
                set
                {
                    // A matching value writes the four number parts first and then VZ. If VZ
                    // throws because the route has another branch, the number parts are already
                    // changed. A null or non-matching value replaces the number with a new MRF and
                    // leaves VZ as it is.
                    if (value != null)
                    {
                        var mt = ExtendetMRFRegEx.Match(value);
                        if (mt.Success)
                        {
                            DbEntry.Massnahme.Massnahmenummer.AANr = int.Parse(mt.Groups[1].Value);
                            DbEntry.Massnahme.Massnahmenummer.LfdNr = int.Parse(mt.Groups[2].Value);
                            DbEntry.Massnahme.Massnahmenummer.Quelle = int.Parse(mt.Groups[3].Value);
                            DbEntry.Massnahme.Massnahmenummer.Jahr = int.Parse(mt.Groups[4].Value);
                            VZ = mt.Groups[5].Value;
                            return;
                        }
                    }
                    DbEntry.Massnahme.Massnahmenummer = new emaw.data.ValueTypeClasses.MRF();
                }
            }

            public string TRF => DbEntry.Traeger.Traegerdaten.Traegernummer.ToString();
            public string MRF => DbEntry.Massnahme.Massnahmenummer.ToStringExtended();

            public int Version => DbEntry.Traeger.Version;

            public string VZ
            {

                // Without a route the branch lives in _VZ. With a route it is the route's
                // Teilverfahren, and the setter accepts only that same value, throwing
                // InvalidOperationException for any other.
                get
                {
                    if (DbEntry.Traeger == null)
                    {
                        return _VZ;
                    }

                    return DbEntry.Traeger.Traegerdaten.Teilverfahren;
                }

                set
                {
                    if (DbEntry.Traeger == null)
                    {
                        _VZ = value;
                        return;
                    }

                    if (DbEntry.Traeger.Traegerdaten.Teilverfahren != value)
                    {
                        throw new InvalidOperationException("Änderung des Verfahrenszweiges an dieser Stelle nicht möglich.");
                    }
                }
            }
          
            public int? DBID
            {
                // Setting a value offers routes for that CRM database. The offer starts with two
                // new placeholder routes numbered 0/0/0 in the current branch, for versions 6 and
                // 5. It then adds the parent's existing 0/0/0 routes in the same branch with the
                // same CrmDbId. Both placeholders take the provider IDs of the first Provider
                // entry, which is the seltania entry when one exists, so at least one provider
                // must be set or First() throws.
                get => _DBID;
                set
                {
                    _DBID = value;
                    if (value == null)
                    {
                        FoundTraeger = null;
                    }
                    else
                    {
                        emaw.data.EntityClasses.Traeger[] neueTraeger =
                        [
                            new emaw.data.EntityClasses.Traeger()
                            {
                                Traegerdaten = new emaw.data.ValueTypeClasses.TraegerTyp()
                                {
                                    Bezeichnung = new emaw.data.ValueTypeClasses.BezeichnungTyp()
                                    {
                                        Name = "Neuer Träger QL6"
                                    },
                                    Traegernummer = new emaw.data.ValueTypeClasses.TRF()
                                        {AANr = 0, LfdNr = 0, Quelle = 0},
                                    Teilverfahren = this.VZ
                                },
                                CrmDbId = value,
                                Bemerkung = "Neuer Eintrag von " + (MainModule.ActUser.FullName ?? MainModule.ActUser.UserName) + " - " + DateTime.Now.Date.ToShortDateString(),
                                Anmeldedatum = DateTime.Now,
                                QuellProviderID = this.ParentVM.Provider.First().First,
                                ZielProviderID = this.ParentVM.Provider.First().Second,
                                Version = 6
                            },
                            new emaw.data.EntityClasses.Traeger()
                            {
                                Traegerdaten = new emaw.data.ValueTypeClasses.TraegerTyp()
                                {
                                    Bezeichnung = new emaw.data.ValueTypeClasses.BezeichnungTyp()
                                    {
                                        Name = "Neuer Träger QL5"
                                    },
                                    Traegernummer = new emaw.data.ValueTypeClasses.TRF() {AANr = 0, LfdNr = 0, Quelle = 0},
                                    Teilverfahren = this.VZ
                                },
                                CrmDbId = value,
                                Bemerkung = "Neuer Eintrag von " + (MainModule.ActUser.FullName ?? MainModule.ActUser.UserName) + " - " + DateTime.Now.Date.ToShortDateString(),
                                Anmeldedatum = DateTime.Now,
                                QuellProviderID = this.ParentVM.Provider.First().First,
                                ZielProviderID = this.ParentVM.Provider.First().Second,
                                Version = 5
                            },
                        ];
                        // FoundTraeger selects the last element. With no existing match that is
                        // the QL5 placeholder, otherwise the last matching route. Two existing
                        // matches give an array of four, and the fourth is selected.
                        FoundTraeger = neueTraeger.Concat(this.ParentVM.Traegerlist.Where(trf => (trf.Traegerdaten.Traegernummer.AANr==0 && trf.Traegerdaten.Traegernummer.LfdNr==0 && trf.Traegerdaten.Traegernummer.Quelle==0 && trf.Traegerdaten.Teilverfahren == VZ && trf.CrmDbId.HasValue && trf.CrmDbId.Value == value.Value))).ToArray();
                    }
                }
            }

            public bool Angemeldet
            {
                get { return DbEntry.Angemeldet; }
                set
                {
                    DbEntry.Angemeldet = value;
                    Changed(nameof(Angemeldet));
                }
            }

            public DateTime? Anmeldedatum => DbEntry.Anmeldedatum;


            public string AnmeldungDurch
            {
                // Maps the stored text to a display label. For a value starting with
                // "AnmeldeAutomatik", the part between the first and second colon is shown as the
                // ID: "AnmeldeAutomatik: 42" gives "Priletra.life 6 (ID:42)". Such a value needs a
                // colon, or Split(':')[1] throws. Unmatched values, null included, pass through
                // unchanged.
                get
                {
                    if (DbEntry.AnmeldungDurch != null)
                    {
                        if (DbEntry.AnmeldungDurch.StartsWith("AnmeldeAutomatik"))
                        {
                            return "Priletra.life 6 (ID:" + DbEntry.AnmeldungDurch.Split(':')[1].Trim() + ")";
                        }

                        if (DbEntry.AnmeldungDurch == "EMAW-Automatik über EMAW-Nachricht")
                        {
                            return "EMAW " + DbEntry.Bemerkungen;
                        }

                        if (DbEntry.AnmeldungDurch == "EMAW-Automatik über Übernahmefunktion")
                        {
                            return "Übernahme 18.8.2014";
                        }
                    }

                    return DbEntry.AnmeldungDurch;
                }
            }




            public string Bemerkungen => DbEntry.Bemerkungen;

            public DateTime? AnmeldungAm => DbEntry.AnmeldungAm;
            public RoutingViewModel.MRFStatus Status
            {
                // Flag set with a date gives Angemeldet, and neither flag nor date gives
                // WirdAngemeldet. The two mixed cases, a flag without a date or a date without the
                // flag, give Fehlgeschlagen.
                get
                {
                    if (DbEntry.Angemeldet && DbEntry.Anmeldedatum != null)
                        return RoutingViewModel.MRFStatus.Angemeldet;
                    if (!DbEntry.Angemeldet && DbEntry.Anmeldedatum == null)
                        return RoutingViewModel.MRFStatus.WirdAngemeldet;

                    return RoutingViewModel.MRFStatus.Fehlgeschlagen;
                }
            }

            public string Herkunft
            {
                get
                {
                    // The "seltania" provider is skipped here. A route with no other matching
                    // source provider shows "BA".
                    var ext = this.ParentVM.Provider.FirstOrDefault(x => x.First == this.DbEntry.Traeger.QuellProviderID&& x.Third.Trim().ToLower()!="seltania");
                    if(ext!=null)
                    {
                        // Third is already capitalised by SetProvider, so this normally returns it
                        // unchanged.
                        return ext.Third.Substring(0, 1).ToUpper() + ext.Third.Substring(1);
                    }

                    return "BA";
                }
            }

            public string Datenbank
            {
                get
                {
                    // A target provider other than seltania takes precedence over both the CRM
                    // database and the connection string.
                    var ext = this.ParentVM.Provider.FirstOrDefault(x => x.Second == this.DbEntry.Traeger.ZielProviderID && x.Third.Trim().ToLower() != "seltania");
                    if (ext != null)
                    {
                        return "Externer Provider: " + ext.Third.Substring(0, 1).ToUpper() + ext.Third.Substring(1);
                    }


                    // The database name is queried only when the CRM id differs from the last one
                    // looked up. Later reads with the same id return the stored name.
                    if (DbEntry.Traeger.CrmDbId != null)
                    {
                        // A lookup that finds no row leaves _dbName null, so the next read queries
                        // again.
                        if (DbEntry.Traeger.CrmDbId != _dbId || _dbName == null)
                        {
                            using var dc = ConnectionManager.NewDataContext("GetCRMId");
                            _dbId = DbEntry.Traeger.CrmDbId.Value;

                            _dbName = (from r in dc.PriletraVerträgeDatenbanken where r.ID == DbEntry.Traeger.CrmDbId.Value select r.DbName)
                                .FirstOrDefault();
                        }

                        return _dbName;
                    }

                    // Without a CRM id the name comes from the connection text. Blank text gives
                    // "- keine -", and text with no Initial Catalog part followed by a semicolon
                    // gives null.
                    if (string.IsNullOrWhiteSpace(DbEntry.Traeger.DBVerbindung)) return "- keine -";

                    var m = dbname.Match(DbEntry.Traeger.DBVerbindung);
                    if (!m.Success || m.Groups.Count <= 1) return null;

                    return m.Groups[1].Value;
                }
            }

            public string Server
            {
                get
                {
                    // Server works the same way as Datenbank, with its own cached id and name, so
                    // the two lookups do not suppress each other.
                    if (DbEntry.Traeger.CrmDbId != null)
                    {
                        // A missing row leaves the name null and forces another query on the next
                        // read. Unlike Datenbank, no target provider is checked before this.
                        if (DbEntry.Traeger.CrmDbId != _dbServerId || _dbServerName == null)
                        {
                            using var dc = ConnectionManager.NewDataContext("GetCRMId");
                            _dbServerId = DbEntry.Traeger.CrmDbId.Value;

                            _dbServerName = (from r in dc.PriletraVerträgeDatenbanken where r.ID == DbEntry.Traeger.CrmDbId.Value select r.Server)
                                .FirstOrDefault();
                        }

                        return _dbServerName;
                    }

                    // Blank connection text gives "- keine -", and a Data Source without a
                    // following comma or semicolon gives null.
                    if (string.IsNullOrWhiteSpace(DbEntry.Traeger.DBVerbindung)) return "- keine -";

                    var m = servername.Match(DbEntry.Traeger.DBVerbindung);
                    if (!m.Success || m.Groups.Count <= 1) return null;

                    return m.Groups[1].Value;
                }
            }

            protected override bool ChangeTrackingEnabled => false;

            private Traeger[] _FoundTraeger;

            public Traeger[] FoundTraeger
            {
                get => _FoundTraeger;
                // Setting the candidates also selects one: the last element, or null for a null or
                // empty array.
                set
                {

                    _FoundTraeger = value;
                    if (value == null)
                    {
                        Traeger = null;
                    }
                    else
                    {
                        Traeger = value.LastOrDefault();
                    }
                    Changed(nameof(FoundTraeger));

                }
            }



            private Traeger _Traeger;

            public Traeger Traeger
            {
                get { return _Traeger; }
                set
                {
                   _Traeger = value;
                   Changed(nameof(Traeger));
                    
                }
            }

        }
        /// <summary>
        /// Number and name pairs in the shape returned by LoadVerfahrenszweige.
        /// </summary>
        public IEnumerable<WritableTuple<string, string>> Verfahrenszweige { get; set; }

        /// <summary>
        /// The procedure branches as number and name, by number.
        /// </summary>
        internal static WritableTuple<string, string>[] LoadVerfahrenszweige(data.QlDataContext db)
            => db.Verfahrenszweige.OrderBy(x => x.Nummer).Select(x => new { x.Nummer, x.Bezeichnung }).ToArray()
                .Select(x => new WritableTuple<string, string>(x.Nummer, x.Bezeichnung)).ToArray();

        /// <summary>
        /// The source and target providers of the exchange server.
        /// </summary>
        internal static ExterneProvider[] LoadProvider(emaw.data.QualliemawdataDataContext context)
            => context.ExterneProvider.OrderBy(x => x.ID).ToArray();

        /// <summary>
        /// The routes with their measures and the measures' customer numbers, by provider number.
        /// </summary>
        internal static Traeger[] LoadTraeger(emaw.data.QualliemawdataDataContext context)
            => context.Traeger.Include(x => x.Massnahmen).ThenInclude(x => x.Teilnehmer).OrderBy(x => x.ID).ToArray();

        /// <summary>
        /// _CSearch keeps the text as typed for the getter, and _Search holds the trimmed,
        /// lower-case form used for matching.
        /// </summary>
        private string _CSearch;

        private string _Search;

        public string Search
        {
            get { return _CSearch; }
            set
            {
                _CSearch = value;
                if (value == null) _Search = null;
                else _Search = value.Trim().ToLower();

                // Only text longer than three characters after trimming starts a refresh. Shorter
                // or cleared input leaves RelevantItems as it was, while TRF reads _Search
                // directly and changes at once.
                if (!string.IsNullOrEmpty(_Search) && _Search.Length>3)
                {
                    UpdateSearchResultsAsync();
                }
            }
        }

        /// <summary>
        /// Computes TRF on a worker thread and keeps the items that are RoutingItemViewModel. Each
        /// qualifying change of Search starts its own run, and whichever run finishes last sets
        /// RelevantItems.
        /// </summary>
        async void UpdateSearchResultsAsync()
        {
            SetBusy("Routen werden ermittelt...");
            RelevantItems = (await Task.Run<IEnumerable>(() => TRF)).OfType<RoutingItemViewModel>().ToArray();

            ClearBusy();
        }

        public RoutingItemViewModel[] RelevantItems
        {
            get => GetValue<RoutingItemViewModel[]>(nameof(RelevantItems));
            set
            {

                SetValue(value, nameof(RelevantItems));
            }
        }

        public IEnumerable TRF
        {
            get
            {
                // Groups routes by number, branch and source provider, ordered by those keys, with
                // one RoutingItemViewModel per group. With no search text every route is grouped.
                if (string.IsNullOrWhiteSpace(_Search))
                {
                    return Traegerlist.GroupBy(t => new
                        {t.Traegerdaten.Traegernummer.AANr, t.Traegerdaten.Traegernummer.LfdNr, t.Traegerdaten.Traegernummer.Quelle, t.Traegerdaten.Teilverfahren, t.QuellProviderID})

                        .OrderBy(ziele => ziele.Key.AANr)
                        .ThenBy(ziele => ziele.Key.LfdNr)
                        .ThenBy(ziele => ziele.Key.Quelle)
                        .ThenBy(ziele => ziele.Key.Teilverfahren)
                        .ThenBy(ziele => ziele.Key.QuellProviderID)
                        .Select(ziele => new RoutingItemViewModel()
                        {
                            _ziele = ziele
                        }).ToList();
                }
                // Terms are split on single spaces and empty pieces are dropped, so "abc  12"
                // gives two terms.
                var searchparts = _Search.Split(' ').Where(x=>!string.IsNullOrWhiteSpace(x)).Select(x=>x.Trim()).ToList();
                // A route passes when its count of matching pairs equals the number of terms, so
                // every term has to hit; a repeated term counts twice on both sides. The keys of
                // passing routes are joined back to the whole list, so every route sharing a key
                // with a passing route joins its group. The key selectors must keep the same
                // members in the same order, so that their anonymous types are one type.
                return
                    Traegerlist.Join(
                    Traegerlist.SelectMany(t =>from s in searchparts
                        select new
                        {
                            // Each route is paired with every term, together with the database and
                            // server matches of its connection text, so each pair is tested on its
                            // own.
                            t,
                            s,
                            dbn = dbname.Match(t.DBVerbindung==null ? string.Empty : t.DBVerbindung),
                            dbs = servername.Match(t.DBVerbindung==null ? string.Empty : t.DBVerbindung)
                        })
                        .Where(s1 =>
                    {
                        // Each nested if is entered only when the field before it lacked the term,
                        // and the first field that has it ends the chain at return true. Fields
                        // are wrapped in semicolons, so ";12" matches only at the start of a
                        // field. The term is lower case, but route numbers, provider names and
                        // customer numbers are not lowercased, so capitals there never match.
                        // "ql5" and "ql6" match route versions 5 and 6. Measures are tested last.
                        if (!(";" + s1.t.Traegerdaten.Traegernummer + "/" + s1.t.Traegerdaten.Teilverfahren + ";")
                            .Contains(s1.s))
                            if (!(";" + (s1.t.Traegerdaten.Bezeichnung.Name == null ? string.Empty : s1.t.Traegerdaten.Bezeichnung.Name.Trim()) + " " +
                                    (s1.t.Traegerdaten.Bezeichnung.Zusatz == null ? string.Empty : s1.t.Traegerdaten.Bezeichnung.Zusatz.Trim()) + ";").ToLower().Contains(s1.s))
                                if (s1.t.KundenNr == null || !(";" + s1.t.KundenNr.ToLower() + ";").Contains(s1.s))
                                    if (s1.t.Bemerkung == null || !(";" + s1.t.Bemerkung.ToLower() + ";").Contains(s1.s))
                                        if (!s1.dbn.Success || s1.dbn.Groups.Count <= 1 || !(";" + s1.dbn.Groups[1].Value.Trim().ToLower() + ";").Contains(s1.s))
                                            if (s1.t.QuellProvider?.Provider == null || !(";" + s1.t.QuellProvider.Provider + ";").Contains(s1.s))
                                                if (s1.t.ZielProvider?.Provider == null || !(";" + s1.t.ZielProvider.Provider + ";").Contains(s1.s))
                                                    if (!(s1.s == "ql5" && s1.t.Version == 5))
                                                        if (!(s1.s == "ql6" && s1.t.Version == 6))
                                                            if (!s1.dbs.Success || s1.dbs.Groups.Count <= 1 || !(";" + s1.dbs.Groups[1].Value.Trim().ToLower() + ";").Contains(s1.s))
                                                                return s1.t.Massnahmen.Where(m =>
                                                                    (";" + m.Massnahme.Massnahmenummer.ToStringExtended() + ";").Contains(s1.s) ||
                                                                    m.Teilnehmer.Where(tn => tn.BAKundenNr != null && (";" + tn.BAKundenNr + ";").Contains(s1.s)).Any()
                                                                ).Any();
                        // Reached when one of the fields above contained the term.
                        return true;
                    }).GroupBy(s1 => s1.t, s1 => s1.s)
                        .Where(hits => hits.Count() == searchparts.Count)
                        .Select(hits => new
                        {
                            hits.Key.Traegerdaten.Traegernummer.AANr,
                            hits.Key.Traegerdaten.Traegernummer.LfdNr,
                            hits.Key.Traegerdaten.Traegernummer.Quelle,
                            hits.Key.Traegerdaten.Teilverfahren,
                            hits.Key.QuellProviderID
                        })
                        .Distinct().ToList(),
                        tr => new
                        {
                            tr.Traegerdaten.Traegernummer.AANr,
                            tr.Traegerdaten.Traegernummer.LfdNr,
                            tr.Traegerdaten.Traegernummer.Quelle,
                            tr.Traegerdaten.Teilverfahren,
                            tr.QuellProviderID
                        },
                        a => new { a.AANr, a.LfdNr, a.Quelle, a.Teilverfahren, a.QuellProviderID }, (tr, x) => new { tr, x })
                        .Select(a => a.tr)
                        .GroupBy(rf => new
                        {
                            rf.Traegerdaten.Traegernummer.AANr,
                            rf.Traegerdaten.Traegernummer.LfdNr,
                            rf.Traegerdaten.Traegernummer.Quelle,
                            rf.Traegerdaten.Teilverfahren,
                            rf.QuellProviderID
                        })
                        .OrderBy(rf => rf.Key.AANr)
                        .ThenBy(rf => rf.Key.LfdNr)
                        .ThenBy(rf => rf.Key.Quelle)
                        .ThenBy(rf => rf.Key.Teilverfahren)
                        .ThenBy(rf => rf.Key.QuellProviderID)
                        .Select(rf => new RoutingItemViewModel()
                        {
                            _ziele = rf
                        }).ToList();
            }
        }

        protected override bool ChangeTrackingEnabled => false;

        public RoutingViewModel()
        {


        }
    }

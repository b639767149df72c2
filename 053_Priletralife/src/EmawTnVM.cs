/*
 * Matches incoming eM@w data, whose customer record carries a name and a customer number, against
 * the current client's participants, or sets up a new participant, and prepares the registration
 * and responsibilities the messages will be linked to. Setting emawData clears the candidate list
 * and calls DoStart, which runs LoadTeilnehmer in the background and stores the result. The
 * _ShowTnChanged process scores entries with GetProbabilityIndex, and Teilnehmer shows up to ten
 * entries above the Wahrscheinlichkeit threshold. Choosing Selected and then TVSelected produces
 * one of three outcomes: a new participant, a new registration for an existing participant, or a
 * link to an existing registration. Each outcome carries the client's primary "Maßnahme"
 * responsibility, and PrepareNewTv undoes the previous choice first. Delayed sub-processes raise
 * the change notifications, and Finish drops empty nationalities from a new participant.
 */
using ViewModelBase = Raldero.Components.UI.ViewModelBase;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using Priletra.life.Identity;
using Priletra.life.Managers;
using Raldero.Components.GridControl;
using Raldero.Components.Threading;
using Raldero.Components.UI;
using Raldero.Infrastructure;
using Raldero.Types.Enums;
using seltania.controlsWPF;
using Microsoft.EntityFrameworkCore;
using ProcessExecutionMode = Raldero.Infrastructure.Threading.ProcessExecutionMode;


namespace Priletra.life
{
	public partial class EmawTnVM : ViewModelBase
	{
		/// <summary>
		/// Context for the selection setters' queries and for rejecting or detaching reference
		/// numbers; DoStart also hands it to the background load.
		/// </summary>
		public QlDataContext db;
        #region LoadClasses

        /// <summary>
        /// One registration of a candidate as projected by LoadTeilnehmer; IsAuftrag and IsPrev are
        /// exact opposites, split on whether the registration belongs to the message's order.
        /// </summary>
        public class aufloadclass
		{
			public int ID { get; set; }
			public int PersId { get; set; }
			public int? AktuellID { get; set; }
			public string Anzeigename { get; set; }
			public int? PrevID { get; set; }
			public bool IsPrev { get; set; }
			public bool IsAuftrag { get; set; }
			public bool HasEmaw { get; set; }
			public ZeitraumType Zeitraum { get; set; }
			public bool emawkdnr { get; set; }
			/// <summary>
			/// Ended or aborted registrations with an end date get a follow-up note. With
			/// TimeLessNachbetreuung set the note has no end date. Otherwise the note shows end +
			/// NachbetreuungMonth months + NachbetreuungDays days while that date is still ahead.
			/// With 2 months and 10 days, a registration that ended three weeks ago still shows the
			/// note. Every other case gives just the status name.
			/// </summary>
			public string Status 
            {
                get
                {
                    if (_Status == (int)Teilnahmestatus.Beendet || _Status == (int)Teilnahmestatus.Abgebrochen)
                        if (Zeitraum.Bis.HasValue)
                        {
                            if (App.DbSettings.TimeLessNachbetreuung)
                            {
                                return ((Teilnahmestatus)_Status).ToString() + " (Nachbearbeitungszeit)";
                            }
                            else if (Zeitraum.Bis.Value.AddMonths(App.DbSettings.NachbetreuungMonth).AddDays(App.DbSettings.NachbetreuungDays) > DateTime.Now)
                            {
                                return ((Teilnahmestatus)_Status).ToString() + " (Nachbearbeitungszeit bis zum " + Zeitraum.Bis.Value.AddMonths(App.DbSettings.NachbetreuungMonth).AddDays(App.DbSettings.NachbetreuungDays).ToShortDateString() + ")";
                            }
                            else
                            {
                                return ((Teilnahmestatus)_Status).ToString();
                            }
                        }
                    return ((Teilnahmestatus)_Status).ToString();
                }
            }
			public int _Status;
		};


	

		/// <summary>
		/// A candidate participant for the message, filled by LoadTeilnehmer; orderindex is its
		/// match score and stays 0 until scored.
		/// </summary>
		public class tnloadclass
		{
            public int ID { get; set; }
			public NameType Name { get; set; }
			public int? Geschlecht { get; set; }
			/// <summary>
			/// Write-only hook for the query projection. It copies every number into
			/// Referenznummern and keeps in ba the value of the last one whose type is BAKundenNr.
			/// Single throws unless exactly one reference-number type has that EnumID.
			/// </summary>
			public IEnumerable<Referenznummern> SetReferenznummern
			{
				set
				{
					var ka = Enumerations.Listings.ReferenzNrArten.Where(ra => ra.EnumID == (int)Raldero.Types.Enums.RefNrArten.BAKundenNr).Select(ra => ra.ID).Single();
					foreach (var rn in value.ToArray())
					{
						Referenznummern.Add(rn);
						if (rn.ArtID == ka) ba = rn.Wert;
					}
				}
			}
			public string ba { get; set; }
			public IEnumerable<aufloadclass> AllAuftrag;
			/// <summary>
			/// Registrations of the message's order, those without eM@w data first (false sorts
			/// before true), then newest start first. A missing start counts as DateTime.MaxValue,
			/// so undated ones come before dated ones.
			/// </summary>
			public IEnumerable<aufloadclass> Auftrag => Aufträge.Where(x => x.IsAuftrag).OrderBy(x => x.HasEmaw).ThenByDescending(x=>x.Zeitraum.Von.HasValue ? x.Zeitraum.Von : DateTime.MaxValue);

			public IEnumerable<aufloadclass> _Aufträge;
			/// <summary>
			/// Materialises AllAuftrag on first read; later reads return that same array.
			/// </summary>
			public IEnumerable<aufloadclass> Aufträge
			{
				get
				{
					if (_Aufträge == null) _Aufträge = AllAuftrag.ToArray();
					return _Aufträge;
				}
			}

			/// <summary>
			/// Comma-separated labels "name (status: period)" for every registration; empty string
			/// when there are none.
			/// </summary>
			public string AufträgeList
			{
				get
				{
					StringBuilder b = new StringBuilder();
					bool first = true;
					foreach (var a in Aufträge)
					{
						if (first) first = false; else b.Append(", ");
						b.Append(a.Anzeigename + " (" + a.Status + ": " + a.Zeitraum.ToString() + ")");
					}
					return b.ToString ();
				}
			}

			/// <summary>
			/// Lists, with status only, the registrations missing from Auftrag, i.e. those of other
			/// orders.
			/// </summary>
			public string OldAufträgeList
			{
				get
				{
					StringBuilder b = new StringBuilder();
					bool first = true;
					var mainaufids = Auftrag.Select(x => x.ID ).ToArray();
					foreach (var a in Aufträge.ToArray())
					{
						if (!mainaufids.Contains (a.ID))
						{
							if (first) first = false; else b.Append(", ");
							b.Append(a.Anzeigename + " (" + a.Status + ")");
						}
					}
					return b.ToString ();
				}
			}

			/// <summary>
			/// First registration in load order without eM@w data, from any order; null when every
			/// registration already has some.
			/// </summary>
			public aufloadclass DefaultAuftrag
			{
				get
				{
					return Aufträge.FirstOrDefault(x => !x.HasEmaw);
				}
			}

			/// <summary>
			/// Registrations of other orders, newest start first, with undated ones ahead of dated
			/// ones.
			/// </summary>
			public IEnumerable<aufloadclass> inPrevAuftrag => Aufträge.Where(x => x.IsPrev).OrderByDescending(x => x.Zeitraum.Von.HasValue ? x.Zeitraum.Von : DateTime.MaxValue);

			IEnumerable<WritableTuple<int, string>> _PrevAuftrag;
			/// <summary>
			/// Built once from inPrevAuftrag as (registration ID, label) pairs. The Selected setter
			/// picks VorAuftrag from it, and DoString reads the label for FolgeVonID from it.
			/// </summary>
			public IEnumerable<WritableTuple<int, string>> PrevAuftrag 
			{ 
				get 
				{
					if (_PrevAuftrag == null) _PrevAuftrag = inPrevAuftrag.ToList().Select(p => new WritableTuple<int, string>() { Item1 = p.ID, Item2 = p.Anzeigename + " (" + p.Status + ": " + p.Zeitraum.ToString() + ")" }).ToList();
					return _PrevAuftrag; 
				}
				set { _PrevAuftrag = value; }
			}
			
			public bool emawkdnr { get; set; }
			/// <summary>
			/// Score from GetProbabilityIndex, between 2 and 98 once set; Teilnehmer compares it
			/// with _Wahrscheinlichkeit.
			/// </summary>
			public double orderindex { get; set; }
			public ObservableCollection<Referenznummern> Referenznummern { get; set; } = new ObservableCollection<Referenznummern>();
		};
		
		#endregion

		/// <summary>
		/// One distance calculator shared by all scoring.
		/// </summary>
		static readonly seltania.controlsWPF.Levenshtein lev = new  seltania.controlsWPF.Levenshtein();

		bool _FinishedSearch = false;
		DelayedSubProcess _StopSearchChanged;
		DelayedSubProcess _FinishSearchChanged;
		DelayedSubProcess _ShowTnChanged;

		public ZeitraumType FörderZeitraum;
		public DateTime Datum;
		public LoadEmawAuftrag _Auftrag;

		public EmawTnVM()
		{

			// The setters of StopSearch and FinishedSearch, and the refresh of Teilnehmer, only
			// start these processes; the change notification is raised by the process's action.
			_StopSearchChanged = new DelayedSubProcess(ProcessExecutionMode.StartNew, () => { Changed(nameof(StopSearch)); }, 10, Int32.MaxValue, Priorität: DispatcherPriority.Normal);
			_FinishSearchChanged = new DelayedSubProcess(ProcessExecutionMode.StartNew, () => { Changed(nameof(FinishedSearch)); }, 1000, Int32.MaxValue, Priorität: DispatcherPriority.Normal);
            // Runs only before the search has finished. It scores every candidate still at
            // orderindex 0 against the message's customer data, then starts TDispatcher so
            // Teilnehmer is re-read. The lambda reads TDispatcher at run time, so assigning that
            // field after this line is enough.
            _ShowTnChanged = new DelayedSubProcess(ProcessExecutionMode.Wait, () =>
			{
				if (!FinishedSearch)
				{
                    var tnneu = this._Teilnehmer.ToList();
	                    if (edata != null)
	                    {
	                        foreach (var p in tnneu)
	                        {
                                if (p.orderindex == 0) p.orderindex = GetProbabilityIndex(edata.Kundendaten, p);
	                        }
	                    }

                }
                TDispatcher.Start();
			}, 200, 1000, Priorität: DispatcherPriority.Normal);
			TDispatcher = new DelayedSubProcess(ProcessExecutionMode.StartNew, () => { Changed(nameof(Teilnehmer)); }, 200, Int32.MaxValue, Priorität: DispatcherPriority.Normal);
		}

		protected override bool ChangeTrackingEnabled => false;

		public bool FinishedSearch
		{
			get { return _FinishedSearch; }
			set
			{
				_FinishedSearch = value;
				_FinishSearchChanged.Start();
			}
		}
		public bool _StopSearch = true;

		public bool StopSearch
		{
			get { return _StopSearch; }
			set
			{
				_StopSearch = value;
				_StopSearchChanged.Start();
			}
		}
		/// <summary>
		/// Guards the check and the setting of StopSearch in DoStart and DoStop.
		/// </summary>
		readonly Lock Locker = new Lock();
		public void DoStop()
		{
			using (Locker.EnterScope())
			{
				StopSearch = true;
			}
		}
		
		/// <summary>
		/// Returns early if a search already finished or is still running (StopSearch false). edata
		/// and db are captured in a tuple now, so the load works on the message set at start. The
		/// callback rethrows a failure only while the search is unfinished and marked running. On
		/// success it forces StopSearch back to true once finished, stores the candidates and
		/// starts TDispatcher.
		/// </summary>
		public void DoStart()
		{
			using (Locker.EnterScope())
			{
				if (FinishedSearch || !StopSearch) return;
			}
			var Value = edata;
			ThreadHelper.BeginAsyncThenDispatcher(LoadTeilnehmer, obj =>
			{
				if (obj is Exception)
				{
					if (!FinishedSearch && !StopSearch) throw (Exception)obj;
				}
				else
				{
					if (FinishedSearch) StopSearch = true;
					this._Teilnehmer = (IEnumerable<tnloadclass>)obj;
	                TDispatcher.Start();
	            }
			}, Tuple.Create(Value, this.db));
		}
        /// <summary>
        /// Background load of the candidates for the message's customer: the client's participants
        /// that are not deleted, with their reference numbers and registrations. A registration of
        /// the message's order counts as that order, any other as a possible earlier one; a
        /// person whose eM@w data carry the customer number is marked. The argument is (eM@w data,
        /// context), as DoStart passes it.
        /// </summary>
        object LoadTeilnehmer(object state)
        {
            var (daten, context) = (Tuple<TeilnehmerEmawDaten, QlDataContext>)state;
            // Marks the search as running as soon as the background work begins, so a further
            // DoStart returns early.
            StopSearch = false;
            var kdnr = daten?.Kundendaten?.Kundennummer;
            // Read once here and compared inside the query; each registration is either IsAuftrag
            // or IsPrev, never both.
            var auftragId = _Auftrag?.ID;
            var result = context.Teilnehmer.Where(t => t.MandantenID == IdentityManager.ClientId && !t.TechDaten.Geloescht)
                .Select(t => new tnloadclass
                {
                    ID = t.ID,
                    Name = t.Name,
                    Geschlecht = t.Geschlecht,
                    SetReferenznummern = t.Referenznummern,
                    emawkdnr = kdnr != null && t.Registrierungen.Any(r => r.EmawDaten.Any(e => e.Kundendaten.Kundennummer == kdnr)),
                    AllAuftrag = t.Registrierungen.Where(r => !r.TechDaten.Geloescht).Select(r => new aufloadclass
                    {
                        ID = r.ID,
                        PersId = t.ID,
                        AktuellID = r.AktuellID,
                        Anzeigename = r.Auftrag.Anzeigename,
                        PrevID = r.FolgeVonID,
                        IsAuftrag = r.AuftragID == auftragId,
                        IsPrev = r.AuftragID != auftragId,
                        HasEmaw = r.EmawDaten.Any(),
                        Zeitraum = r.Zeitraum,
                        emawkdnr = kdnr != null && r.EmawDaten.Any(e => e.Kundendaten.Kundennummer == kdnr),
                        _Status = r.Status
                    }).ToList()
                }).ToArray();
            // Set before returning, so the DoStart callback sees it and sets StopSearch back to
            // true.
            FinishedSearch = true;
            return result;
        }

        /// <summary>
        /// Clamp bounds for GetProbabilityIndex. A threshold of 100 filters out every candidate,
        /// while the smallest threshold of 1 lets every scored one through.
        /// </summary>
        const double PROB_MIN = 2.0;   // nie ganz 0
        const double PROB_MAX = 98.0;  // nie ganz 100
        #region parameters

        /// <summary>
        /// Exposed as a fraction (default 0.7) but stored as a percentage for comparison with
        /// orderindex. For example, 0.75 is stored as 75, 0.005 becomes 1, and 1.5 becomes 100.
        /// Only TDispatcher is started, so existing scores are kept and just filtered again.
        /// </summary>
        public double Wahrscheinlichkeit
        {
            get { return _Wahrscheinlichkeit / 100; }
            set
            {
                _Wahrscheinlichkeit = value < 0.01 ? 1 : (value > 1.0 ? 100 : value * 100);
                Changed(nameof(Wahrscheinlichkeit));

                // nur Filter neu berechnen
                TDispatcher.Start();
            }
        }


		private double _Wahrscheinlichkeit = 70.0;

        /// <summary>
        /// Defaults to true; CanCopyZuständigkeiten separately reports whether the continued
        /// registration has responsibilities other than the primary one.
        /// </summary>
        public bool CopyZuständigkeiten { get; set; } = true;
        #endregion
        /// <summary>
        /// Levenshtein-basierte Score, inkl. Kostenträger-Übereinstimmung.
        /// </summary>
        // Levenshtein-basierte Score, höher = besser
        double GetProbabilityIndex(KundeTyp kunde, EmawTnVM.tnloadclass person)
        {
            // Both sides are lower-cased and stripped of diacritics; cName holds the customer's
            // Vorname and cVorName the Name, as the names stand.
            var rd = new RemoveDiacriticsFunction();
            string cVorName = rd.Evaluate(new object[] { kunde.Name }).ToString().ToLower();
            string cName = kunde.Vorname == null ? string.Empty : rd.Evaluate(new object[] { kunde.Vorname }).ToString().ToLower();
           
            string pVName = rd.Evaluate(new object[] { person.Name.Nachname }).ToString().ToLower();
            string pName = person.Name.Vorname == null ? string.Empty : rd.Evaluate(new object[] { person.Name.Vorname }).ToString().ToLower();

            // Case-insensitive; string.Equals counts two nulls as equal, so a person without ba
            // matches a customer without a number.
            bool sameKassenNr = string.Equals(person.ba, kunde.Kundennummer, StringComparison.OrdinalIgnoreCase);

            // Keeps the smaller distance of the two name orders, so a swapped first and last name
            // still scores. A distance of 20 gives score 80 and scoretxt 40.
            double score = 100.0-Math.Min(lev.ComputeDbl(cName + cVorName, pName + pVName), lev.ComputeDbl(cName + cVorName, pVName + pName));
            double scoretxt = score != 0 ? 50 * score / 100 : 0;
            // Gives 50 when the customer number appears both in the person's eM@w data and as ba,
            // and 40 when only one holds. Otherwise a person with a missing or short (under 4
            // characters) ba gets a quarter of the name score, e.g. 20 for score 80. A longer,
            // different ba gets 0.
            double scorekwk = (
                    person.emawkdnr && sameKassenNr ? 50 :
                    (person.emawkdnr || sameKassenNr ?
                        40
                        :
                        ((person.ba?.Length ?? 0) < 4 ?
                            (score == 0 ? 0 : 25 * score / 100)
                            :
                            0
                            )
                    )
                );

            // --- Gesamtscore
            double scorePlain = scoretxt + scorekwk;

            // For example, 40 + 20 = 60 and 40 + 50 = 90 stay unchanged. A distance over 100 makes
            // the name score negative, the sum falls below 2, and 2 is returned.
            return (Math.Min(PROB_MAX, (Math.Max(PROB_MIN, (scorePlain)))));
        }


        EmawTnVM.tnloadclass _Selected;
        /// <summary>
        /// Null means "create a new participant" from the message data, with a new registration for
        /// Auftrag and a primary responsibility. A candidate gets the message's customer number and
        /// a preselected VorAuftrag.
        /// </summary>
        public EmawTnVM.tnloadclass Selected 
		{ 
			get 
			{ 
				return _Selected; 
			} 
			set 
			{
				// Undoes the customer number written into the previous candidate. A saved
				// reference number (ID > 0) has its changes rejected in the context; an unsaved
				// one is removed and detached.
				if (_Selected != null)
                {
                    Referenznummern rn = _Selected.Referenznummern.Where(x => x.ArtID == Enumerations.Listings.ReferenzNrArten.Where(r => r.EnumID == (int)Raldero.Types.Enums.RefNrArten.BAKundenNr).Select(r => r.ID).FirstOrDefault()).FirstOrDefault(); 
					if (rn != null)
					{
						if (rn.ID > 0)
						{
							if (db.IsInContext(rn)) db.RejectChanges (rn);
						}
						else
						{
							_Selected.Referenznummern.Remove(rn);
							if (db.IsInContext(rn)) db.Detach (rn);
						}
					}
				}
                // Assigned before the branches so that TVSelected = null below already sees
                // Selected as null and returns after resetting CanCopyZuständigkeiten.
                this._Selected = value;
				if (value == null)
				{
					// Clears any registration from an earlier choice and fills Zuständigkeitlist,
					// in which the First() below must find a primary entry.
					PrepareNewTv();
                    
					var neuTn = new Teilnehmer()
					{
						MandantenID = IdentityManager.ClientId,
                        Name = new NameType(){ Vorname = emawData.Kundendaten.Vorname, Nachname = emawData.Kundendaten.Name },
                        Geschlecht = emawData.Kundendaten.Geschlecht,
                        Infos = new PersonenInfos(),
                        Zusatzinfos = new TeilnehmerInfos()

					};
					// Anrede follows Geschlecht: 0 gives "Herr", 1 gives "Frau" and any other
					// value an empty string; null leaves it unset.
					if (neuTn.Geschlecht != null)
					{
						if (neuTn.Geschlecht == 0)
						{
							neuTn.Name.Anrede = "Herr";
						}
						else if (neuTn.Geschlecht == 1)
						{
							neuTn.Name.Anrede = "Frau";
						}
						else
						{
							neuTn.Name.Anrede = "";
						}
					}

					neuTn.Referenznummern.Add(new Referenznummern()
					{
						ArtID = Enumerations.Listings.ReferenzNrArten.Where(r => r.EnumID == (int)Raldero.Types.Enums.RefNrArten.BAKundenNr).Select(r => r.ID).FirstOrDefault(),
						Wert = emawData.Kundendaten.Kundennummer
					});
					// FirstOrDefault yields LandID 0 if no country has code "DE"; Finish removes
					// such entries.
					neuTn.Staatsangehörigkeiten.Add(new Staatsangehörigkeiten() { LandID = Enumerations.Listings.Länder.Where(l => l.Code2 == "DE").Select(l => l.ID).FirstOrDefault() });

					// Gives the message a new registration for the order, date and funding period;
					// PrepareNewTv has already released the previous one.
					emawData.Registrierung = TeilnahmeManager.CreateNewEmawTeilnahmeverlauf(this.db, Auftrag.ID, Datum, FörderZeitraum);
					emawData.Registrierung.Teilnehmer = neuTn;
					var neuetv = (new TeilnehmerZustaendigkeiten()
					{
						TechDaten = new TechDatenType(),
						Status = 0,
					});
					// Only an employee user is entered as carer; other users leave MitarbeiterID
					// empty.
					if (MainModule.ActUser.Type == Raldero.connect.core.DataModels.UserType.Employee) neuetv.MitarbeiterID = MainModule.ActUser.UserId;
					neuetv.Zustaendigkeit = Zuständigkeitlist.Where(m => m.InternArt == (int)ZustaendigkeitInternArt.Maßnahme).First();
					emawData.Registrierung.Zustaendigkeiten.Add(neuetv);
					NewTn = neuTn;
                    TVSelected = null;
                    Changed(nameof(Zuständigkeiten));
					Changed(nameof(DoString));
				}
				else
				{
					NewTn = null;
					var rn = value.Referenznummern.Where(x => x.ArtID == Enumerations.Listings.ReferenzNrArten.Where(r => r.EnumID == (int)Raldero.Types.Enums.RefNrArten.BAKundenNr).Select(r => r.ID).FirstOrDefault()).FirstOrDefault(); 
					// Adds the message's customer number to the candidate or overwrites the
					// existing value; the next selection change undoes this.
					if (rn == null)
					{
						value.Referenznummern.Add(new Referenznummern()
						{
							ArtID = Enumerations.Listings.ReferenzNrArten.Where(r => r.EnumID == (int)Raldero.Types.Enums.RefNrArten.BAKundenNr).Select(r => r.ID).FirstOrDefault(),
							Wert = emawData.Kundendaten.Kundennummer
						});
					}
					else
					{
						rn.Wert = emawData.Kundendaten.Kundennummer;
						
					}
					
					// Preselects the first entry in PrevAuftrag's order (newest start first) whose
					// ID belongs to a registration without AktuellID or equals a registration's
					// AktuellID. VorAuftrag is null if no entry qualifies.
					var vroa = value.PrevAuftrag.Where(y => value.Aufträge.Any(x => (x.AktuellID == null && x.ID == y.Item1) || (x.AktuellID != null && x.AktuellID.Value == y.Item1))).FirstOrDefault();
					if (vroa == null)
					{
						VorAuftrag = null;
					}
					else
					{
						VorAuftrag = vroa.Item1;
					}
					Changed(nameof(VorAuftrag));
				}
				// BetreuerID now reads from whichever registration the branch has just prepared.
				Changed(nameof(BetreuerID));
				Changed(nameof(Selected));
			} 
		}
		EmawTnVM.aufloadclass _TVSelected;
        private readonly DelayedSubProcess TDispatcher;
        /// <summary>
        /// Null means a new registration for the selected participant; a value links the message to
        /// that existing registration. With both Selected and value null, only
        /// CanCopyZuständigkeiten is reset.
        /// </summary>
        public EmawTnVM.aufloadclass TVSelected 
		{
			get 
			{
				return _TVSelected; 
			}
			set 
			{
				_TVSelected = value;
				if (value == null && Selected == null)
				{
					CanCopyZuständigkeiten = false;
					Changed(nameof(TVSelected));
					return;
				}
				// Undoes the previous registration choice; pbZustaendigkeit is the client's
				// primary responsibility, and First throws if the list has none.
				PrepareNewTv();
				var pbZustaendigkeit = Zuständigkeitlist.Where(m => m.InternArt == (int)ZustaendigkeitInternArt.Maßnahme).First();
				if (value == null)
				{
					// Without a saved order or a selected participant, the earlier choice is only
					// undone.
					if (Auftrag != null && Auftrag.ID > 0 && Selected != null)
					{

						var time = db.ServerTime.Date;

						emawData.Registrierung = TeilnahmeManager.CreateNewEmawTeilnahmeverlauf(this.db, Auftrag.ID, Datum, FörderZeitraum);
						emawData.Registrierung.TeilnehmerID = Selected.ID;
						// The new registration continues VorAuftrag, whose responsibilities are
						// read next.
						emawData.Registrierung.FolgeVonID = VorAuftrag;

						// Responsibilities of the continued registration that are not deleted,
						// have not ended before today's server date, and whose Status is not 1.
						// AsNoTracking keeps these rows out of the context.
						var prevZust = db.TeilnehmerZustaendigkeiten.AsNoTracking().Where(zs => zs.TeilnahmeverlaufID == this.emawData.Registrierung.FolgeVonID && !zs.TechDaten.Geloescht && (zs.Zeitraum.Bis == null || zs.Zeitraum.Bis >=time) && 
						zs.Status != 1);
						// Only the primary responsibility's fields are copied into a new entity,
						// with the period cut to whole days.
						var oldPRim = prevZust.Where(zs => zs.ZustaendigkeitID == pbZustaendigkeit.ID)
                            .Select(zs => new { zs.Bezeichnung, zs.GruppeID, zs.InstitutionID, zs.KontaktID, zs.MitarbeiterID, zs.Status, zs.Zeitraum, zs.ZustaendigkeitID })
							.FirstOrDefault();
						// True when the continued registration has other active responsibilities
						// besides the primary one.
						CanCopyZuständigkeiten = prevZust.Any(zs => zs.ZustaendigkeitID != pbZustaendigkeit.ID);
						if (oldPRim != null)
						{
							emawData.Registrierung.Zustaendigkeiten.Add(new TeilnehmerZustaendigkeiten()
							{
								Bezeichnung = oldPRim.Bezeichnung,
								GruppeID = oldPRim.GruppeID,
								InstitutionID = oldPRim.InstitutionID,
								KontaktID = oldPRim.KontaktID,
								MitarbeiterID = oldPRim.MitarbeiterID,
								Status = oldPRim.Status,
								Zeitraum = new ZeitraumType(oldPRim.Zeitraum?.Von?.Date, oldPRim.Zeitraum?.Bis?.Date),
                                Zustaendigkeit = Zuständigkeitlist.Single(x => x.ID == oldPRim.ZustaendigkeitID)
                            }); ;

						}
						else if (!emawData.Registrierung.Zustaendigkeiten.Any())
						{
							// Without a primary one to copy, a default primary responsibility is
							// added, but only if the registration has none yet.
							var tz = new TeilnehmerZustaendigkeiten()
							{
								TechDaten = new TechDatenType(),
								Status = 0
							};
							if (MainModule.ActUser.Type == Raldero.connect.core.DataModels.UserType.Employee) tz.MitarbeiterID = MainModule.ActUser.UserId;
							tz.Zustaendigkeit = pbZustaendigkeit;
							emawData.Registrierung.Zustaendigkeiten.Add(tz);
						}
					}
				}
				else
				{
					CanCopyZuständigkeiten = false;
					// Links the message to the existing registration by ID and loads its
					// non-deleted responsibilities into _Zuständigkeiten; nothing can be copied in
					// this case.
					emawData.RegistrierungID = value.ID;
					var query = db.TeilnehmerZustaendigkeiten.Where(b => b.TeilnahmeverlaufID == emawData.RegistrierungID && b.TechDaten.Geloescht == false).ToArray();
					foreach (var q in query)
					{
						_Zuständigkeiten.Add(q);
					}
					// Adds an unsaved primary responsibility if the registration lacks one, so
					// BetreuerID has an entry to read and set.
					if (!query.Any(x => x.Zustaendigkeit == pbZustaendigkeit))
					{
						var tz = new TeilnehmerZustaendigkeiten()
						{
							TechDaten = new TechDatenType(),
							Status = 0,
							TeilnahmeverlaufID = emawData.RegistrierungID
						};
                        if (MainModule.ActUser.Type == Raldero.connect.core.DataModels.UserType.Employee) tz.MitarbeiterID = MainModule.ActUser.UserId;
                        tz.Zustaendigkeit = pbZustaendigkeit;
						_Zuständigkeiten.Add(tz);
					}
				}
				Changed(nameof(BetreuerID));
				Changed(nameof(TVSelected));
				Changed(nameof(Zuständigkeiten));
			} 
		}
		public bool ProcessAll { get; set; } = true;
		public bool ProcessAnmeldungen { get; set; } = true;
		int? _VorAuftrag;
		/// <summary>
		/// Registration that a new registration continues as FolgeVonID.
		/// </summary>
		public int? VorAuftrag
		{
			get
			{
				return this._VorAuftrag;
			}
			set
			{
				this._VorAuftrag = value;
				Changed(nameof(this.VorAuftrag));
			}
		}

		/// <summary>
		/// Setting the order only refreshes AuftragBezeichnung; the registration built from it
		/// changes on the next Selected or TVSelected change.
		/// </summary>
		public LoadEmawAuftrag Auftrag
		{
			private get { return this._Auftrag; }
			set
			{
				this._Auftrag = value;
				Changed(nameof(this.AuftragBezeichnung));
			}
		}
        
        /// <summary>
        /// Null until the first load has been stored. Otherwise it returns up to 10 candidates
        /// whose score reaches the threshold, best first. With threshold 70, candidates scoring 90,
        /// 72 and 60 give 90 and 72.
        /// </summary>
        public IEnumerable<EmawTnVM.tnloadclass> Teilnehmer
        {
            get
            {
                if (_Teilnehmer == null) return null;
                var tn = _Teilnehmer.Where(t => t.orderindex >= this._Wahrscheinlichkeit)
                            .OrderByDescending(t => t.orderindex)
                            .Take(10)          // ← hier die Zahl
                            .ToArray();
                return tn; 
            }
        }

		IEnumerable<EmawTnVM.tnloadclass> _Teilnehmer;

		TeilnehmerEmawDaten edata;

        /// <summary>
        /// Set by TVSelected; only the new-registration path with a continued registration can make
        /// it true.
        /// </summary>
        public bool CanCopyZuständigkeiten
        {
            get => this._CanCopyZuständigkeiten;
			set
			{
				this._CanCopyZuständigkeiten = value;
				Changed(nameof(this.CanCopyZuständigkeiten));
			}
        }
        bool _CanCopyZuständigkeiten = false;
        /// <summary>
        /// Responsibilities of an existing registration chosen in TVSelected; shown and edited when
        /// the message has no new registration.
        /// </summary>
        public ObservableCollection<TeilnehmerZustaendigkeiten> _Zuständigkeiten = new ObservableCollection<TeilnehmerZustaendigkeiten>();

		public ObservableCollection<Zustaendigkeiten> Zuständigkeitlist { get; set; } = new ObservableCollection<Zustaendigkeiten>();

		/// <summary>
		/// A new message clears the candidates and calls DoStart, which skips the load if a search
		/// already finished or is running.
		/// </summary>
		public TeilnehmerEmawDaten emawData
		{
			get { return this.edata; }
			set 
			{
                this.edata = value;
                this._Teilnehmer = null;                
                DoStart();				                     
				Changed(nameof(this.emawData));
				Changed(nameof(this.BAKundennummer));
				Changed(nameof(this.AuftragBezeichnung));

			}
		}
		Teilnehmer _NewTn;
		public Teilnehmer NewTn
		{
            get { return this._NewTn; }
            set
            {
                this._NewTn = value;
                Changed(nameof(this.NewTn));
            }
        }
		/// <summary>
		/// Prefers the order's display name and falls back to the message's measure.
		/// </summary>
		public string AuftragBezeichnung
		{
			get	
            {
                if (this.Auftrag != null) return this.Auftrag.Anzeigename;
                if (this.emawData != null && this.emawData.Massnahme != null) return this.emawData.Massnahme.Bezeichnung;
                return null;
            }
		}

		/// <summary>
		/// Describes in German what will be linked, by case. A new participant, a new registration
		/// for the selected one (naming the continued registration if any), or the chosen existing
		/// registration; empty when nothing is chosen.
		/// </summary>
		public string DoString
		{
			get
			{
				if (Selected == null)
				{
					if (NewTn == null) return "";
					return "Die EMAW-Nachrichten werden hierbei mit einem neu angelegten Teilnehmer: " + NewTn.Name.ToString(NameType.NameFormat.VornameNachname) + " verknüpft.";
				}
				if (TVSelected == null)
				{
					return "Die EMAW-Nachrichten werden hierbei mit einer neuen Maßnahme für dem Teilnehmer: " + Selected.Name.ToString(NameType.NameFormat.VornameNachname) + " verknüpft."
						+ (emawData.Registrierung.FolgeVonID.HasValue
							? " Hierbei wird die Dokumentation von der Maßnahme: " + Selected.PrevAuftrag.Where(a => a.Item1 == emawData.Registrierung.FolgeVonID).Select(a => a.Item2).FirstOrDefault() + " übernommen und weitergeführt"
							: "");
				}
				return "Die EMAW-Nachrichten werden hierbei mit der Maßnahme: " + TVSelected.Anzeigename + " des Teilnehmers: " + Selected.Name.ToString(NameType.NameFormat.VornameNachname) + " verknüpft.";
			}
		}

		/// <summary>
		/// Null when no message is set.
		/// </summary>
		public string BAKundennummer
		{
			get { return emawData == null ? null : emawData.Kundendaten.Kundennummer; }
		}
		/// <summary>
		/// Carer of the primary responsibility, matched by ID or by the loaded navigation, ignoring
		/// deleted entries. It reads from the new registration if there is one, otherwise from
		/// _Zuständigkeiten. Null without a message or an empty list; SingleOrDefault throws on two
		/// matches.
		/// </summary>
		public int? BetreuerID
		{
			get
			{
				if (emawData == null || !Zuständigkeitlist.Any()) return null;
				var PrimID = Zuständigkeitlist.Where(m => m.InternArt == (int)ZustaendigkeitInternArt.Maßnahme).Select(m => m.ID).First();
				if (emawData.Registrierung != null)
				{
                    return emawData.Registrierung.Zustaendigkeiten.Where(x => (x.ZustaendigkeitID == PrimID || x.Zustaendigkeit != null && x.Zustaendigkeit.ID == PrimID) && !x.TechDaten.Geloescht).Select(x => x.MitarbeiterID).SingleOrDefault();
				}
				else
				{
					return _Zuständigkeiten.Where(x => (x.ZustaendigkeitID == PrimID || x.Zustaendigkeit != null && x.Zustaendigkeit.ID == PrimID) && !x.TechDaten.Geloescht).Select(x => x.MitarbeiterID).SingleOrDefault();
				}
			}
			// Null is ignored; otherwise exactly one matching primary responsibility must exist,
			// or Single throws.
			set
			{
				if (value != null)
				{
					var PrimID = Zuständigkeitlist.Where(m => m.InternArt == (int)ZustaendigkeitInternArt.Maßnahme).Select(m => m.ID).First();
					if (emawData.Registrierung != null)
					{
						emawData.Registrierung.Zustaendigkeiten.Single(x => (x.ZustaendigkeitID == PrimID || x.Zustaendigkeit != null && x.Zustaendigkeit.ID == PrimID) && !x.TechDaten.Geloescht).MitarbeiterID = value;
                            
                    }
					else
					{
                        _Zuständigkeiten.Single(x => (x.ZustaendigkeitID == PrimID || x.Zustaendigkeit != null && x.Zustaendigkeit.ID == PrimID) && !x.TechDaten.Geloescht).MitarbeiterID = value;
					}
				}
			}
		}

		/// <summary>
		/// Follows the same source choice as BetreuerID.
		/// </summary>
		public IEnumerable<TeilnehmerZustaendigkeiten> Zuständigkeiten
		{
			get 
			{
				if (emawData == null || emawData.Registrierung == null) return this._Zuständigkeiten;
				return emawData.Registrierung.Zustaendigkeiten; 
			}
		}
		/// <summary>
		/// Drops nationalities of a new participant that have no country (LandID 0, as from a
		/// missing "DE" lookup) or are marked deleted; ToList lets the loop remove from the
		/// collection.
		/// </summary>
		public void Finish()
		{
			if (NewTn != null)
			{
				foreach (var sa in NewTn.Staatsangehörigkeiten.ToList())
				{
					if (sa.LandID == 0 || sa.TechDaten.Geloescht)
					{
						NewTn.Staatsangehörigkeiten.Remove(sa);
					}
				}
			}
		}
        /// <summary>
        /// Loads the client's non-deleted measure responsibilities once, then undoes the previous
        /// choice. A new registration is removed from its new participant's registrations, or for
        /// an existing participant loses TeilnehmerID, levels and responsibilities. A linked
        /// existing registration is released by clearing _Zuständigkeiten and RegistrierungID.
        /// </summary>
        private void PrepareNewTv()
        {
            if (!Zuständigkeitlist.Any())
            {
                foreach (var z in db.Zustaendigkeiten.Where(m => m.MandantID == IdentityManager.ClientId && m.IstMaßnahmeZust == true && !m.TechDaten.Geloescht == true).ToArray())
                {
                    this.Zuständigkeitlist.Add(z);
                }
            }
            if (emawData.Registrierung != null)
            {
                if (emawData.Registrierung.Teilnehmer != null)
                {
                    emawData.Registrierung.Teilnehmer.Registrierungen.Remove(emawData.Registrierung);
                }
                else if (emawData.Registrierung.TeilnehmerID > 0)
                {
                    emawData.Registrierung.TeilnehmerID = 0;
                    emawData.Registrierung.Qualifizierungsstufen.Clear();
                    emawData.Registrierung.Zustaendigkeiten.Clear();
                }
                emawData.Registrierung = null;
            }
            else if (emawData.RegistrierungID > 0)
            {
                foreach (var z in this._Zuständigkeiten)
                {
                    // Unsaved entries (ID 0) lose their navigation before the list is cleared.
                    if (z.ID == 0) z.Zustaendigkeit = null;
                }
                this._Zuständigkeiten.Clear();
                emawData.RegistrierungID = 0;
            }
        }
    }

    /// <summary>
    /// Zustaendigkeiten.InternArt of the measure's own responsibility (the primary carer of an enrolment, InternArt 1
    /// as TnMassnahmeWizardWindow reads it), which the eM@w participant takes on.
    /// </summary>
    public enum ZustaendigkeitInternArt
    {
        /// <summary>
        /// Cast to int wherever it is compared with InternArt.
        /// </summary>
        Maßnahme = 1,
    }
}

/*
 * Holds the state behind the report book screen: the loaded books and trainings, the selected book
 * and entry, and a paging date that picks which entries are shown. The book's Intervall sets the
 * page size: a calendar month, a calendar year, or otherwise a week starting at the date
 * DateTimeHelper.GetMondayDate returns. Setting AktBerichtsheft or PagingDate raises change
 * notifications for PagedEntrys, which is recomputed on every read. The paging methods move
 * PagingDate only to pages that contain entries. Lehrplanabschnitte loads curriculum sections
 * lazily through a data context and refills one shared list instance, which a converter also
 * reads.
 */
namespace Priletra.life;

using Infrastructure;
using Raldero.Infrastructure;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Components.UI;
using ViewModelBase = Raldero.Components.UI.ViewModelBase;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Security;
using System.Windows.Documents;
using Raldero.Types.Enums;

public partial class BerichtshefteViewModel : ViewModelBase
	{
		/// <summary>
		/// Stored on every non-null assignment to AktBerichtsheft and left untouched by Reset, so
		/// LetztenBrichtAnzeigen can select the same book again after Berichtshefte is refilled.
		/// </summary>
		public int? ZuletztAngezeigteBerichtsheftID;

		public ObservableCollection<Berichtshefte> Berichtshefte { get; set; } = new();
		public ObservableCollection<BerufsdatenAusbildungen> Ausbildungen { get; set; } = new();

		public BerichtshefteViewModel()
		{
      // The getter returns the cached list, which stays empty while no book is selected. The
      // converter shares that same list instance, so later reloads reach it.
      note.common.LehrplanabschnittIDtoStringConverter.Instance.Lehrplanabschnitte = Lehrplanabschnitte;
    }

		/// <summary>
		/// Clears the lists in place rather than replacing them, so bindings and the converter that
		/// holds Lehrplanabschnitte keep their references. Zeroing LastLehrplanLoadID makes the
		/// next Lehrplanabschnitte read reload unless the new key is 0.
		/// </summary>
		public void Reset() 
		{
			this.Berichtshefte.Clear();
			this.Ausbildungen.Clear();
			this.Lehrplanabschnitte.Clear();
			this.LastLehrplanLoadID = 0;
			this.PagedEntrys.Clear();
			// Assigned last so that its setter raises the PagedEntrys and PagingDate notifications
			// after the lists are empty. A null value fires no AktBerichtsheftChanged.
			this.AktBerichtsheft = null;
		}

		public delegate void AktBerichtsheftChangedEventHandler(object sender, EventArgs e);

		public event AktBerichtsheftChangedEventHandler? AktBerichtsheftChanged;

		/// <summary>
		/// Looks the remembered ID up in the current Berichtshefte. If none matches,
		/// SingleOrDefault yields null and the selection is cleared; two books with the same ID
		/// make it throw.
		/// </summary>
		public void LetztenBrichtAnzeigen() 
		{
			if (this.ZuletztAngezeigteBerichtsheftID.HasValue) {
				this.AktBerichtsheft = this.Berichtshefte
					.Where(x => x.ID == this.ZuletztAngezeigteBerichtsheftID!.Value).SingleOrDefault()!;
			}
		}

		private Berichtshefte? _AktBerichtsheft;
		public Berichtshefte? AktBerichtsheft
		{
			get => _AktBerichtsheft;
			set
			{

        if (value != null)
				{
					this.ZuletztAngezeigteBerichtsheftID = value.ID;
				}

				// AktBerichtsheftChanged fires only when a non-null book with a different ID
				// arrives, such as selecting a book after none or switching from ID 5 to ID 7.
				// Reassigning an object with the same ID, or setting null, only stores the value.
				if ((_AktBerichtsheft == null && value != null) || (_AktBerichtsheft != null && value != null && _AktBerichtsheft.ID != value.ID))
				{
					_AktBerichtsheft = value;
					AktBerichtsheftChanged?.Invoke(this, EventArgs.Empty);
        }
				else
				{ 
					_AktBerichtsheft = value;
        }

        // These notifications go out on every assignment, including same-ID and null ones, so the
        // paged list and date are always re-read.
        Changed();
        Changed(nameof(PagedEntrys));
        Changed(nameof(PagingDate));
      }
		}

		private BerichtshefteEinträge? _AktEintrag;
		public BerichtshefteEinträge? AktEintrag
		{
			get => _AktEintrag;
			set
			{
				_AktEintrag = value;
				Changed();
			}
		}

		private BerichtshefteEinträgeTexte? _AktEintragText;
		public BerichtshefteEinträgeTexte? AktEintragText
		{
			get => _AktEintragText;
			set
			{
				_AktEintragText = value;
				Changed();
			}
		}
		
		/// <summary>
		/// Passes the current book, which may be null, to the shared helper. NeueMonate and
		/// AlleMonate call it with the flag off and on, and each read builds a new list; the week
		/// methods below work the same way.
		/// </summary>
		public List<Tuple<ZeitraumType, string>> get_NeueMonate(bool AllMonth = false)
		{
			return note.common.Common.GetNeueMonate(AktBerichtsheft, AllMonth);
		}

		public List<Tuple<ZeitraumType, string>> NeueMonate
		{ 
			get 
			{ 
				return get_NeueMonate(); 
			}
		}

		public List<Tuple<ZeitraumType, string>> AlleMonate
		{
			get
			{
				return get_NeueMonate(AllMonth: true);
			}
		}
		public List<Tuple<ZeitraumType, string>> get_NeueWochen(bool AllWeeks = false)
		{
			return note.common.Common.GetNeueWochen(AktBerichtsheft, AllWeeks);
		}

		public List<Tuple<ZeitraumType, string>> NeueWochen
		{
			get
			{
				return get_NeueWochen();
			}
		}

		public List<Tuple<ZeitraumType, string>> AlleWochen
		{
			get
			{
				return get_NeueWochen(AllWeeks: true);
			}
		}


		/// <summary>
		/// Starts at today's date with the time removed. The two membership helpers and PagedEntrys
		/// compare entry start dates against it.
		/// </summary>
		private DateTime _PagingDate = DateTime.Now.Date;
		/// <summary>
		/// Month and year must both match, so March 2023 does not count as March 2024. Entries
		/// without a start date never match.
		/// </summary>
		private bool IstImPagingMonat(BerichtshefteEinträge x)
		{
			if (x.Zeitraum?.Von.HasValue == true)
			{
				if (x.Zeitraum.Von.Value.Month == _PagingDate.Month)
				{
					if (x.Zeitraum.Von.Value.Year == _PagingDate.Year)
					{
						return true;
					}
				}
			}

			return false;
		}

		private bool IstImPagingJahr(BerichtshefteEinträge x)
		{
			if (x.Zeitraum?.Von.HasValue == true)
			{
				if (x.Zeitraum.Von.Value.Year == _PagingDate.Year)
				{
					return true;
				}
			}

			return false;
		}

		public DateTime PagingDate
		{
			get => this._PagingDate;
			set
			{
				this._PagingDate = value;
				Changed();
				Changed(nameof(PagedEntrys));
			}
		}

		/// <summary>
		/// Keeps PagingDate when the current page already has an entry. Otherwise, if the book has
		/// entries, it jumps to the latest start date. The backing field is written directly so
		/// that only the two notifications at the end go out.
		/// </summary>
		public void UpdatePagingDate()
		{
			if (AktBerichtsheft != null)
			{
				var zw = AktBerichtsheft.Einträge.ToList();
				if (AktBerichtsheft.Intervall == (int)Intervall.Monat)
				{
					if (!zw.Where(IstImPagingMonat).Any() && zw.Count > 0)
					{
						_PagingDate = zw
							.Where(x => x.Zeitraum?.Von.HasValue == true)
							.OrderByDescending(x => x.Zeitraum!.Von)
							.Select(x => x.Zeitraum!.Von)
							.First()!.Value;
					}
				}
				else if (AktBerichtsheft.Intervall == (int)Intervall.Jahr)
				{
					if (!zw.Where(IstImPagingJahr).Any() && zw.Count > 0)
					{
						_PagingDate = zw
							.Where(x => x.Zeitraum?.Von.HasValue == true)
							.OrderByDescending(x => x.Zeitraum!.Von)
							.Select(x => x.Zeitraum!.Von)
							.First()!.Value;
					}
				}
				else
				{
					// The week page runs from CheckDate through six days later, with both ends
					// inclusive.
					var CheckDate = DateTimeHelper.GetMondayDate(_PagingDate);
					var CheckEndDate = CheckDate.AddDays(6);
					if (!zw.Where(x => x.Zeitraum?.Von.HasValue == true && x.Zeitraum.Von.Value >= CheckDate && x.Zeitraum.Von.Value <= CheckEndDate).Any() && zw.Count > 0)
					{
						_PagingDate = zw
							.Where(x => x.Zeitraum?.Von.HasValue == true)
							.OrderByDescending(x => x.Zeitraum!.Von)
							.Select(x => x.Zeitraum!.Von)
							.First()!.Value;
					}
				}

				Changed(nameof(PagingDate));
				Changed(nameof(PagedEntrys));
			}
		}


		/// <summary>
		/// Computed fresh on each read from the book's entries, leaving out entries without a start
		/// date and entries marked deleted. Only the week branch sorts by start date.
		/// </summary>
		public List<BerichtshefteEinträge> PagedEntrys
		{ get
			{
				if (AktBerichtsheft != null)
				{
					if (AktBerichtsheft.Intervall == (int)Intervall.Monat)
					{
						return AktBerichtsheft.Einträge.Where(x => x.Zeitraum?.Von.HasValue == true).Where(x => 
							x.Zeitraum!.Von!.Value.Month == this.PagingDate.Month
							&&
							x.Zeitraum.Von.Value.Year == this.PagingDate.Year
							&&
							x.TechDaten.Geloescht == false
							).ToList();
					}
					else if (AktBerichtsheft.Intervall == (int)Intervall.Jahr)
					{
						return AktBerichtsheft.Einträge.Where(x => x.Zeitraum?.Von.HasValue == true).Where(x =>
							x.Zeitraum!.Von!.Value.Year == this.PagingDate.Year
							&&
							x.TechDaten.Geloescht == false
							).ToList();
					}
					else
					{
						var CheckDate = DateTimeHelper.GetMondayDate(this.PagingDate);
						var CheckEndDate = CheckDate.AddDays(6);

						return AktBerichtsheft.Einträge.Where(x => x.Zeitraum?.Von.HasValue == true).OrderBy(x => x.Zeitraum!.Von).Where(x => x.Zeitraum!.Von >= CheckDate && x.Zeitraum.Von <= CheckEndDate && x.TechDaten.Geloescht == false).ToList();
					}
				}
				else
					return [];
			}
		}

		/// <summary>
		/// Moves PagingDate to the first entry start after the current page. First() throws when no
		/// such entry exists, so callers check HasNextPage first.
		/// </summary>
		public void NextPage()
		{
			if (AktBerichtsheft!.Intervall == (int)Intervall.Monat)
			{
				// Year * 12 + Month turns a date into one running month count: December 2023 gives
				// 24288 and January 2024 gives 24289, so the comparison works across year ends.
				this.PagingDate = AktBerichtsheft.Einträge.Where(x => x.Zeitraum?.Von.HasValue == true).OrderBy(x => x.Zeitraum!.Von).Where(x => x.Zeitraum!.Von!.Value.Year * 12 + x.Zeitraum.Von.Value.Month > this.PagingDate.Year * 12 + this.PagingDate.Month).First().Zeitraum!.Von!.Value;
			}
			else if (AktBerichtsheft!.Intervall == (int)Intervall.Jahr)
			{
				this.PagingDate = AktBerichtsheft.Einträge.Where(x => x.Zeitraum?.Von.HasValue == true).OrderBy(x => x.Zeitraum!.Von).Where(x => x.Zeitraum!.Von!.Value.Year > this.PagingDate.Year).First().Zeitraum!.Von!.Value;
			}
			else
			{
				// CheckDate is the last day of the current week. The new PagingDate is moved back
				// to the start of the week that holds the next entry.
				var CheckDate = DateTimeHelper.GetMondayDate(this.PagingDate).AddDays(6);
				this.PagingDate = DateTimeHelper.GetMondayDate(AktBerichtsheft!.Einträge.Where(x => x.Zeitraum?.Von.HasValue == true).OrderBy(x => x.Zeitraum!.Von).Where(x => x.Zeitraum!.Von > CheckDate).First().Zeitraum!.Von!.Value);
			}
		}

		/// <summary>
		/// Runs the same searches as NextPage but returns false instead of throwing, and a failure
		/// while materializing Einträge also yields false. Deleted entries still count here, while
		/// PagedEntrys leaves them out.
		/// </summary>
		public bool HasNextPage()
		{
			if (AktBerichtsheft != null)
			{
				IEnumerable<BerichtshefteEinträge> zw;
				try
				{
					zw = AktBerichtsheft.Einträge.ToArray();
				}
				catch (Exception)
				{
					return false;
				}

				if (AktBerichtsheft.Intervall == (int)Intervall.Monat)
				{
					return zw.Where(x => x.Zeitraum?.Von.HasValue == true).OrderBy(x => x.Zeitraum!.Von).Where(x => x.Zeitraum!.Von!.Value.Year * 12 + x.Zeitraum.Von.Value.Month > this.PagingDate.Year * 12 + this.PagingDate.Month).Any();
				}
				else if (AktBerichtsheft.Intervall == (int)Intervall.Jahr)
				{
					return zw.Where(x => x.Zeitraum?.Von.HasValue == true).OrderBy(x => x.Zeitraum!.Von).Where(x => x.Zeitraum!.Von!.Value.Year > this.PagingDate.Year).Any();
				}
				else
				{
					var CheckDate = DateTimeHelper.GetMondayDate(this.PagingDate).AddDays(6);
					return zw.Where(x => x.Zeitraum?.Von.HasValue == true).OrderBy(x => x.Zeitraum!.Von).Where(x => x.Zeitraum!.Von > CheckDate).Any();
				}
			}

			return false;
		}

		/// <summary>
		/// Searches in descending order for the latest entry before the current page. First()
		/// throws here too when nothing matches, so HasPreviousPage gates it.
		/// </summary>
		public void PreviousPage()
		{

			if (AktBerichtsheft!.Intervall == (int)Intervall.Monat)
			{
				this.PagingDate = AktBerichtsheft.Einträge.Where(x => x.Zeitraum?.Von.HasValue == true).OrderByDescending(x => x.Zeitraum!.Von).Where(x => x.Zeitraum!.Von!.Value.Year * 12 + x.Zeitraum.Von.Value.Month < this.PagingDate.Year * 12 + this.PagingDate.Month).First().Zeitraum!.Von!.Value;
			}
			else if (AktBerichtsheft!.Intervall == (int)Intervall.Jahr)
			{
				this.PagingDate = AktBerichtsheft.Einträge.Where(x => x.Zeitraum?.Von.HasValue == true).OrderByDescending(x => x.Zeitraum!.Von).Where(x => x.Zeitraum!.Von!.Value.Year < this.PagingDate.Year).First().Zeitraum!.Von!.Value;
			}
			else
			{
				// For weeks the bound is the first day of the page, so any entry strictly before
				// it belongs to an earlier week.
				var CheckDate = DateTimeHelper.GetMondayDate(this.PagingDate);
				this.PagingDate = DateTimeHelper.GetMondayDate(AktBerichtsheft!.Einträge.Where(x => x.Zeitraum?.Von.HasValue == true).OrderByDescending(x => x.Zeitraum!.Von).Where(x => x.Zeitraum!.Von < CheckDate).First().Zeitraum!.Von!.Value);
			}
		}

		public bool HasPreviousPage()
		{
			if (AktBerichtsheft != null)
			{
				IEnumerable<BerichtshefteEinträge> zw;
				try
				{
					zw = AktBerichtsheft.Einträge.ToArray();
				}
				catch (Exception)
				{
					return false;
				}

				if (AktBerichtsheft.Intervall == (int)Intervall.Monat)
				{
					return zw.Where(x => x.Zeitraum?.Von.HasValue == true).OrderBy(x => x.Zeitraum!.Von).Where(x => x.Zeitraum!.Von!.Value.Year * 12 + x.Zeitraum.Von.Value.Month < this.PagingDate.Year * 12 + this.PagingDate.Month).Any();
				}
				else if (AktBerichtsheft.Intervall == (int)Intervall.Jahr)
				{
					return zw.Where(x => x.Zeitraum?.Von.HasValue == true).OrderBy(x => x.Zeitraum!.Von).Where(x => x.Zeitraum!.Von!.Value.Year < this.PagingDate.Year).Any();
				}
				else
				{
					var CheckDate = DateTimeHelper.GetMondayDate(this.PagingDate);
					return zw.Where(x => x.Zeitraum?.Von.HasValue == true).OrderBy(x => x.Zeitraum!.Von).Where(x => x.Zeitraum!.Von < CheckDate).Any();
				}
			}

			return false;
		}

		/// <summary>
		/// PagedEntrys has no backing field, so after entries change this notification is what
		/// makes bindings read it again.
		/// </summary>
		public void EntrysChanged()
		{
			Changed(nameof(PagedEntrys));
		}

		private ObservableCollection<Tuple<int, string>>? _Anwesenheitstypen = null;
		public ObservableCollection<Tuple<int, string>> Anwesenheitstypen
		{
			get
			{ 
      	// Built once on first read, pairing each attendance enum value with its display text. That
      	// first read also raises a change notification for the property.
      	if (_Anwesenheitstypen == null) {
					_Anwesenheitstypen = new()
					{
						new Tuple<int, string>((int)BerichtshefteEinträgeAnwesenheitstypenEnum.AnwesendBetrieb, "Anwesend - im Betrieb"),
						new Tuple<int, string>((int)BerichtshefteEinträgeAnwesenheitstypenEnum.AnwesendBerufsschule, "Anwesend - in der Schule"),
						new Tuple<int, string>((int)BerichtshefteEinträgeAnwesenheitstypenEnum.AnwesendÜAU, "Anwesend - in überbetrieblicher Ausbildung"),
						new Tuple<int, string>((int)BerichtshefteEinträgeAnwesenheitstypenEnum.AnwesendSonstige, "Anwesend - sonstige"),
						new Tuple<int, string>((int)BerichtshefteEinträgeAnwesenheitstypenEnum.AbwesenheitKrank, "Fehlzeit - Krank"),
						new Tuple<int, string>((int)BerichtshefteEinträgeAnwesenheitstypenEnum.AbwesenheitSonstige, "Fehlzeit - andere Gründe"),
						new Tuple<int, string>((int)BerichtshefteEinträgeAnwesenheitstypenEnum.Ferien, "Ferien/Urlaub")
					};
					Changed(nameof(Anwesenheitstypen));
				}

				return _Anwesenheitstypen;
			}
		}

		/// <summary>
		/// One instance for the lifetime of the view model. It is cleared and refilled, never
		/// replaced, because the converter keeps a reference to it.
		/// </summary>
		List<note.common.Models.LehrplanEntryModel> _Lehrplanabschnitte = [];
		/// <summary>
		/// Holds the key the list was last loaded for: the LehrplanID of a shared plan, or the
		/// first active registration ID for an individual plan.
		/// </summary>
		private int LastLehrplanLoadID;
		public List<note.common.Models.LehrplanEntryModel> Lehrplanabschnitte
		{
			get
			{
				if (AktBerichtsheft != null)
				{
					// Reloads only when the key for the selected book differs from
					// LastLehrplanLoadID. With an individual plan, ActiveRegistrationIDs must be
					// set and non-empty, because First() throws otherwise. A shared plan without a
					// LehrplanID keeps the current list.
					if ((AktBerichtsheft.IstIndividuellerLehrplan == true && LastLehrplanLoadID != this.ActiveRegistrationIDs.First()) || (AktBerichtsheft.IstIndividuellerLehrplan == false && AktBerichtsheft.LehrplanID.HasValue && LastLehrplanLoadID != AktBerichtsheft.LehrplanID.Value))
					{
						this._Lehrplanabschnitte.Clear();

						// The data context is disposed at the end of the enclosing if block, after
						// GetLehrplan has filled the list.
						using var conn = ConnectionManager.NewDataContext("Lehrplanabschnitte");
						if (AktBerichtsheft.IstIndividuellerLehrplan == false && AktBerichtsheft.LehrplanID.HasValue)
						{
							LastLehrplanLoadID = AktBerichtsheft.LehrplanID.Value;
						}
						else if (AktBerichtsheft.IstIndividuellerLehrplan == true)
						{
							LastLehrplanLoadID = this.ActiveRegistrationIDs.First();
						}

            // This refills the list cleared above, so earlier callers holding it see the new
            // sections.
            _Lehrplanabschnitte.AddRange(note.common.Functions.GetLehrplan(conn, AktBerichtsheft, this.ActiveRegistrationIDs));
        
						// Raised from inside the getter so that bindings read the refilled list
						// again.
						Changed(nameof(Lehrplanabschnitte));
					}
				}

				return _Lehrplanabschnitte;
			}
		}


		/// <summary>
		/// Starts unset. Lehrplanabschnitte takes its first element as the key for an individual
		/// plan.
		/// </summary>
		private IEnumerable<int> _ActiveRegistrationIDs;
		public IEnumerable<int> ActiveRegistrationIDs
		{
			get => _ActiveRegistrationIDs;
			set
			{
				_ActiveRegistrationIDs = value;
				Changed();
			}
		}

		protected override bool ChangeTrackingEnabled { get => false; }
	}

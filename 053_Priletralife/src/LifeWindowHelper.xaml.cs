/*
 * Drives a wizard that turns resource bookings into invoices. The user picks a resource kind,
 * optionally one resource, a billing period and a debtor. LoadBuchungen fills Buchungen;
 * CollectDebitors groups those bookings by source kind and ID into Debitoren; CreateRechnungen
 * builds positions from the first matching billing profile into Rechnungen; SaveRechnungen writes
 * the checked invoices and sets the status of the billed bookings. Each of the three background
 * steps clears its collection, sets busy, runs its query on a worker thread and fills the
 * collection in a completion handler that offers a retry on error. SetParentWizard must run before
 * the profile and selection commands, since they go through ParentWizard.
 */
using seltania.controlsWPF;
using Raldero.Components.Threading;
using Raldero.Components.UI;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Priletra.life
{
	public partial class ResourceBillingViewModel : ViewModelBase
	{
		/// <summary>
		/// Set by SetParentWizard. The profile commands and the selection commands dereference it,
		/// so they fail if they run before that call.
		/// </summary>
		private ResourceBillingWizard ParentWizard;

		protected override bool ChangeTrackingEnabled { get { return false; } }

		/// <summary>
		/// Billing period. A missing Von or Bis leaves that side unfiltered in LoadBuchungenAsync
		/// and serves as the fallback for an invoice's service period in CreateRechnungenAsync.
		/// </summary>
		public ZeitraumType Leistungszeitraum { get ; set; } = new ZeitraumType(); 

		/// <summary>
		/// Order matters: CreateRechnungenAsync gives each booking to the first profile whose Match
		/// accepts it.
		/// </summary>
		public ObservableCollection<BillingProfilViewModel> BillingProfiles { get; private set; } = new ObservableCollection< BillingProfilViewModel>();

		/// <summary>
		/// Filled by LoadBuchungenComplete and read by CollectDebitorsAsync to build Debitoren.
		/// CreateRechnungenAsync then turns the checked Debitoren into Rechnungen.
		/// </summary>
		public ObservableCollection<ResourceRechnungsBuchungenViewModel> Buchungen { get; private set; } = new ObservableCollection<ResourceRechnungsBuchungenViewModel> ();
		public ObservableCollection<ResourceDebitorViewModel> Debitoren { get; private set; } = new ObservableCollection<ResourceDebitorViewModel> ();
		public ObservableCollection<ResourceRechnungenViewModel> Rechnungen { get; private set; } = new ObservableCollection<ResourceRechnungenViewModel>();

		public ResourceBillingViewModel() 
		{
			LoadProfilCommand = new ConditionCommand(async (Parameter) => await LoadProfilAsync(Parameter));
			SaveProfilCommand = new ConditionCommand(SaveProfilAsync);
			SelectRessourceArtCommand = new ConditionCommand(SelectRessourceArt);
			SelectRessourceCommand = new ConditionCommand(SelectRessource);

			SetDebitorCommand = new ConditionCommand(SetDebitor);

			// The DebitorNr setter starts TryLoadDebitor through this object, and the DebitorID
			// setter starts TryFindReferenznummer, instead of calling them directly.
			TryLoadDebitorLater = new Raldero.Components.Threading.DelayedSubProcess(Raldero.Infrastructure.Threading.ProcessExecutionMode.OnlyApplyNewest, TryLoadDebitor, 200, 1500, false, System.Windows.Threading.DispatcherPriority.Normal);
			TryFindReferenznummerLater = new Raldero.Components.Threading.DelayedSubProcess(Raldero.Infrastructure.Threading.ProcessExecutionMode.OnlyApplyNewest, TryFindReferenznummer, 200, 1500, false, System.Windows.Threading.DispatcherPriority.Normal);


			// Assigned through the private property rather than the field, so the
			// CollectionChanged handler that refreshes AllSelectedRowsChecked gets attached.
			_SelectedBuchungen = new ObservableCollection<ResourceRechnungsBuchungenViewModel>();
		}

		public void SetParentWizard(ResourceBillingWizard Wizard)
		{
			ParentWizard = Wizard;

			// Only the first call seeds a profile from the wizard, so calling this again adds no
			// duplicate.
			if (!BillingProfiles.Any())
			{
				BillingProfiles.Add(new BillingProfilViewModel(Wizard.BillingProfil.viewModel));
			}
		}

		/// <summary>
		/// Gibt an, ob bei allen ausgewählten Debitoren die Zahlungsbedingung und ggf. die IBAN des Debitoren korrekt eingestellt sind.
		/// </summary>
		public bool DebitorenOK
		{
			// An empty list counts as not OK. Otherwise each debtor needs a payment condition, and
			// one with Zahlungsweise 2 also needs a bank connection whose account has the SEPA
			// mandate flag. For example, one debtor with Zahlungsweise 2 and no bank connection
			// makes the whole result false.
			get
			{
				if (Debitoren.Any())
					return !Debitoren.Any(x => x.SelectedZahlungsbedingung == null ||
							(x.SelectedZahlungsbedingung.Zahlungsweise == 2 &&
								(x.SelectedBankverbindung == null || !x.SelectedBankverbindung.Konto.SepaLastschriftmandat)));
				return false;
			}
		}

		private int? _WirtschaftsjahrID;
		public int? WirtschaftsjahrID
		{
			get { return _WirtschaftsjahrID; }
			set
			{
				_WirtschaftsjahrID = value;
				Changed(nameof(WirtschaftsjahrID));
			}
		}

        private bool _FixedDebitor;
		/// <summary>
		/// When true, QuelleArt, QuelleID and QuelleMode follow the chosen debtor until the user
		/// overrides the source. CollectDebitorsAsync then puts all matching bookings under that
		/// debtor.
		/// </summary>
		public bool FixedDebitor
		{
			get { return _FixedDebitor; }
			set
			{
				_FixedDebitor = value;
				Changed(nameof(FixedDebitor));
			}
		}

		/// <summary>
		/// Parsed form of the debtor number. It is written only after a lookup confirms the number
		/// or by the reverse lookup, and it drives DebitorDisplayText.
		/// </summary>
		internal int? DebitorNrInt { get { return _DebitorNrInt; } }

		private int? _DebitorNrInt;
		private string _DebitorNr;
		public string DebitorNr
		{
			get { return _DebitorNr; }
			// Notifies first, then queues the company or person lookup for non-empty input. Null
			// or empty input starts no lookup and leaves Debitor as it is.
			set
			{
				_DebitorNr = value;
				Changed(nameof(DebitorNr));
				Changed(nameof(DebitorDisplayText));

				if (!string.IsNullOrEmpty(value))
					TryLoadDebitorLater.Start();
			}
		}

		/// <summary>
		/// Plain field: assigning it raises no change notification.
		/// </summary>
		public string FixedDebitorName;

		CommonEntityBase _Debitor;

		DelayedSubProcess TryLoadDebitorLater;
		DelayedSubProcess TryFindReferenznummerLater;

		public CommonEntityBase Debitor
		{
			get { return _Debitor; }
			// Writes _DebitorID directly instead of going through DebitorID, so a debtor found
			// from its number does not start the reverse number lookup. A null debtor gives a null
			// ID.
			set
			{
				_Debitor = value;
				_DebitorID = value == null ? null : (int?)MainModule.GetIdFromAnonymousType(value);
				Changed(nameof(DebitorID));
				Changed(nameof(DebitorDisplayText));
			}
		}

		public string DebitorDisplayText
		{
			// Joins the parsed number and the debtor's name with " - ". Number 4711 with a person
			// gives "4711 - " followed by Name; a number alone gives "4711"; neither gives the
			// fallback message.
			get
			{
				string Displayname = string.Empty;
				if (_DebitorNrInt != null)
					Displayname = _DebitorNrInt.ToString();
				if (Debitor != null)
				{
					if (!string.IsNullOrEmpty(Displayname))
						Displayname += " - ";
					if (Debitor is FirmenBase fb)
						Displayname += fb.Firmenname.ToString(" ");
					else if (Debitor is PersonenBase pb)
						Displayname += $"{pb.Name}";
				}
				if (string.IsNullOrEmpty(Displayname))
					Displayname = "Es wurde kein Debitor/Kunde ausgewählt.";

				return Displayname;
			}
		}

		void TryLoadDebitor()
		{
			// The entered number is matched only against reference numbers of kind 10.
			int DebitorArt = 10;
			CommonEntityBase InternDebitor = null;

			// Local copy of the number. The UI callback compares it with the current value to drop
			// the result of an outdated input.
			string DebitorNr = this.DebitorNr;

			if (!string.IsNullOrWhiteSpace(DebitorNr))
			{
				using (var db = ConnectionManager.NewDataContext())
				{
					var Referenznummern = db.Referenznummern.Where(x => x.Wert == DebitorNr && x.Art.EnumID == DebitorArt);

					// Adr and Unknown look for a company, and the four person-like origins look
					// for a person. Any other origin leaves InternDebitor null.
					if (DebitorHerkunft == Raldero.Types.Enums.RessourcenTrägerarten.Adr || DebitorHerkunft == Raldero.Types.Enums.RessourcenTrägerarten.Unknown)
						InternDebitor = Referenznummern.Where(x => x.Firma != null).Select(x => x.Firma).FirstOrDefault();
					else if (DebitorHerkunft == Raldero.Types.Enums.RessourcenTrägerarten.Fall ||
							DebitorHerkunft == Raldero.Types.Enums.RessourcenTrägerarten.Mitarbeiter ||
							DebitorHerkunft == Raldero.Types.Enums.RessourcenTrägerarten.Mitglied ||
							DebitorHerkunft == Raldero.Types.Enums.RessourcenTrägerarten.Teilnehmer)
						InternDebitor = Referenznummern.Where(x => x.Person != null).Select(x => x.Person).FirstOrDefault();
				}

				// The result is applied on the UI thread and only if the number has not changed
				// meanwhile, so a slow lookup for an older entry cannot overwrite a newer one.
				Application.Current.Dispatcher.BeginInvoke(new Action(
					() =>
					{
						if (!string.IsNullOrWhiteSpace(this.DebitorNr) && this.DebitorNr == DebitorNr)
						{
							Debitor = InternDebitor;
							// A non-numeric number such as "A12" still sets Debitor but leaves
							// _DebitorNrInt at its previous value.
							if (int.TryParse(DebitorNr, out int DebitorNrTmp))
							{
								_DebitorNrInt = DebitorNrTmp;
								Changed(nameof(DebitorDisplayText));
							}
						}
					}
					));
			}
		}

		/// <summary>
		/// The way back from TryLoadDebitor: shows the debtor number (reference number of kind 10)
		/// of the chosen debtor, a company for address origins, else a person. The number is set
		/// without a new debtor lookup and only if the debtor was not changed meanwhile.
		/// </summary>
		void TryFindReferenznummer()
		{
			// Local copy, so the UI callback can tell whether DebitorID changed during the query.
			int? DebitorID = this.DebitorID;
			if (DebitorID == null)
				return;
			// Same split as in TryLoadDebitor: Adr and Unknown look up by FirmaID, and every other
			// origin by PersonID.
			bool Firma = DebitorHerkunft == Raldero.Types.Enums.RessourcenTrägerarten.Adr || DebitorHerkunft == Raldero.Types.Enums.RessourcenTrägerarten.Unknown;
			string Nr;
			using (var db = ConnectionManager.NewDataContext())
				Nr = db.Referenznummern.Where(x => x.Art.EnumID == (int)Raldero.Types.Enums.RefNrArten.DebitorNr && (Firma ? x.FirmaID == DebitorID : x.PersonID == DebitorID)).Select(x => x.Wert).FirstOrDefault();

			Application.Current.Dispatcher.BeginInvoke(new Action(() =>
			{
				if (this.DebitorID != DebitorID)
					return;
				// Writes the backing field rather than DebitorNr, so no forward debtor lookup is
				// started. A missing or non-numeric number gives a null _DebitorNrInt.
				_DebitorNr = Nr;
				_DebitorNrInt = int.TryParse(Nr, out int NrInt) ? NrInt : null;
				Changed(nameof(DebitorNr));
				Changed(nameof(DebitorDisplayText));
			}));
		}

		IEnumerable<RechnungenZahlungsbedingungen> _Zahlungsbedingungen;
		IEnumerable<RechnungenZahlungsbedingungen> _ZahlungsbedingungenLs;
		IEnumerable<RechnungenZahlungsbedingungen> _ZahlungsbedingungenUw;
		public IEnumerable<RechnungenZahlungsbedingungen> Zahlungsbedingungen
		{
			get { return _Zahlungsbedingungen; }
			set
			{
				// Splits the list into terms with Zahlungsweise 2, which DebitorenOK ties to a
				// SEPA mandate, and all others. Both parts are stored as arrays so the getters do
				// not re-run the filter. The first entry of each part is preselected; an empty
				// part selects null.
				_Zahlungsbedingungen = value;
				_ZahlungsbedingungenLs = _Zahlungsbedingungen.Where(x => x.Zahlungsweise == 2).ToArray();
				_ZahlungsbedingungenUw = _Zahlungsbedingungen.Where(x => x.Zahlungsweise != 2).ToArray();
				Changed(nameof(Zahlungsbedingungen));
				Changed(nameof(ZahlungsbedingungenLs));
				Changed(nameof(ZahlungsbedingungenUw));
				SelectedZahlungsbedingungLs = _ZahlungsbedingungenLs.FirstOrDefault();
				SelectedZahlungsbedingungUw = _ZahlungsbedingungenUw.FirstOrDefault();
			}
		}

		public IEnumerable<RechnungenZahlungsbedingungen> ZahlungsbedingungenLs { get { return _ZahlungsbedingungenLs; } }
		public IEnumerable<RechnungenZahlungsbedingungen> ZahlungsbedingungenUw { get { return _ZahlungsbedingungenUw; } }


		/// <summary>
		/// Selections are stored as IDs and resolved against the current lists on each read. An ID
		/// missing from the list reads as null, and two entries sharing an ID make SingleOrDefault
		/// throw.
		/// </summary>
		int? _ZahlungsbedingungenLsID;
		int? _ZahlungsbedingungenUwID;

		public RechnungenZahlungsbedingungen SelectedZahlungsbedingungLs
		{
			get { return _ZahlungsbedingungenLsID.HasValue ? ZahlungsbedingungenLs.Where(x => x.ID == _ZahlungsbedingungenLsID).SingleOrDefault() : null; }
			set
			{
				_ZahlungsbedingungenLsID = value?.ID;
				Changed(nameof(SelectedZahlungsbedingungLs));
			}
		}

		public RechnungenZahlungsbedingungen SelectedZahlungsbedingungUw
		{
			get { return _ZahlungsbedingungenUwID.HasValue ? ZahlungsbedingungenUw.Where(x => x.ID == _ZahlungsbedingungenUwID).SingleOrDefault() : null; }
			set
			{
				_ZahlungsbedingungenUwID = value?.ID;
				Changed(nameof(SelectedZahlungsbedingungUw));
			}
		}

		int? _DebitorID;
		public int? DebitorID
		{
			get { return _DebitorID; }
			set
			{
				// Every change, including to null, queues TryFindReferenznummer; for null that
				// method returns at once.
				_DebitorID = value;
				TryFindReferenznummerLater.Start();
				Changed(nameof(DebitorID));
			}
		}

		IEnumerable<Raldero.Components.Miscellaneous.EnumMemberInfo> _Herkünfte;
		public IEnumerable<Raldero.Components.Miscellaneous.EnumMemberInfo> Herkünfte
		{
			get
			{
				// Built once and cached, so the licence checks run only on the first read. Adr is
				// always offered; Fall and Teilnehmer need the fact module, Mitarbeiter needs base
				// and Mitglied needs club. Unknown is never offered.
				if (_Herkünfte == null)
				{
					List<Raldero.Components.Miscellaneous.EnumMemberInfo> Temp = new List<Raldero.Components.Miscellaneous.EnumMemberInfo>();
					foreach (var EnumItem in Raldero.Components.Miscellaneous.EnumSourceHelperCore.GetEnumSource(typeof(Raldero.Types.Enums.RessourcenTrägerarten), false))
					{
						switch ((Raldero.Types.Enums.RessourcenTrägerarten)EnumItem.Id)
						{
							case Raldero.Types.Enums.RessourcenTrägerarten.Adr: Temp.Add(EnumItem); break;
							case Raldero.Types.Enums.RessourcenTrägerarten.Fall:
							case Raldero.Types.Enums.RessourcenTrägerarten.Teilnehmer:
								if (Licensing.IsLicensed(Licensing.Modules.fact))
									Temp.Add(EnumItem); break;
							case Raldero.Types.Enums.RessourcenTrägerarten.Mitarbeiter:
								if (Licensing.IsLicensed(Licensing.Modules.@base))
									Temp.Add(EnumItem); break;
							case Raldero.Types.Enums.RessourcenTrägerarten.Mitglied:
								if (Licensing.IsLicensed(Licensing.Modules.club))
									Temp.Add(EnumItem); break;
							case Raldero.Types.Enums.RessourcenTrägerarten.Unknown: break;
						}
					}
					_Herkünfte = Temp.ToArray();
				}
				return _Herkünfte;
			}
		}

        private Raldero.Types.Enums.RessourcenTrägerarten _DebitorHerkunft = Raldero.Types.Enums.RessourcenTrägerarten.Adr;
		public Raldero.Types.Enums.RessourcenTrägerarten DebitorHerkunft
		{
			get { return _DebitorHerkunft; }
			set
			{
				// A new origin clears the number, its parsed value, the debtor and the ID, so no
				// debtor from the previous origin stays selected. DebitorNr = null starts no
				// lookup, and DebitorID = null runs last, after the origin is stored. Unknown is
				// refused: origin and debtor stay as they are, but the notifications still fire so
				// bindings re-read the kept value.
				if (value != Raldero.Types.Enums.RessourcenTrägerarten.Unknown)
				{
					DebitorNr = null;
					_DebitorNrInt = null;
					Debitor = null;
					_DebitorHerkunft = value;
					DebitorID = null;
				}
				Changed(nameof(DebitorHerkunft));
				Changed(nameof (DebitorTextboxContentMode));
			}
		}

		public string DebitorTextboxContentMode
		{
			get
			{
				// Returns the name of the text box mode for the origin. Unknown falls back to
				// Kontakt like Adr, and any unlisted value yields null.
				switch(DebitorHerkunft)
				{
					case Raldero.Types.Enums.RessourcenTrägerarten.Unknown:
					case Raldero.Types.Enums.RessourcenTrägerarten.Adr: return nameof(TextboxWithChoosing.ContentModes.Kontakt);
					case Raldero.Types.Enums.RessourcenTrägerarten.Mitarbeiter: return nameof(TextboxWithChoosing.ContentModes.Mitarbeiter);
					case Raldero.Types.Enums.RessourcenTrägerarten.Fall: return nameof(TextboxWithChoosing.ContentModes.Fall);
					case Raldero.Types.Enums.RessourcenTrägerarten.Teilnehmer: return nameof(TextboxWithChoosing.ContentModes.Teilnehmer);
					case Raldero.Types.Enums.RessourcenTrägerarten.Mitglied: return nameof(TextboxWithChoosing.ContentModes.Mitglieder);
				}

				return null;
			}
		}

		Raldero.Types.Enums.RechnungVersandarten _Versandart;
		public Raldero.Types.Enums.RechnungVersandarten Versandart
		{
			get { return _Versandart; }
			set
			{
				_Versandart = value;
				Changed(nameof(Versandart));
			}
		}

		Raldero.Types.Enums.Kalkulationsmodi _CalcMode;
		/// <summary>
		/// Decides in SaveRechnungen whether a position price counts as the net or the gross
		/// amount.
		/// </summary>
		public Raldero.Types.Enums.Kalkulationsmodi CalcMode
		{
			get { return _CalcMode; }
			set
			{
				_CalcMode = value;
				Changed(nameof(CalcMode));
			}
		}

		int _KreditorAdresseID;
		public int KreditorAdresseID
		{
			get { return _KreditorAdresseID; }
			set
			{
				_KreditorAdresseID = value;
				Changed(nameof(KreditorAdresseID));
			}
		}

		string _SteuerNr;
		public string SteuerNr
		{
			get { return _SteuerNr; }
			set
			{
				_SteuerNr = value;
				Changed(nameof(SteuerNr));
			}
		}

		string _UStIdNr;
		public string UStIdNr
		{
			get { return _UStIdNr; }
			set
			{
				_UStIdNr = value;
				Changed(nameof(UStIdNr));
			}
		}

		string _Titel = "Rechnung #Datum #Adresse.Empfänger";
		public string Titel
		{
			get { return _Titel; }
			set
			{
				_Titel = value;
				Changed(nameof(Titel));
			}
		}

		string _Rechnungstext;
		public string Rechnungstext
		{
			get { return _Rechnungstext; }
			set
			{
				_Rechnungstext = value;
				Changed(nameof(Rechnungstext));
			}
		}

		string _Fußtext;
		public string Fußtext
		{
			get { return _Fußtext; }
			set
			{
				_Fußtext = value;
				Changed(nameof(Fußtext));
			}
		}

		IEnumerable<Steuerarten> _Steuerarten;
		public IEnumerable<Steuerarten> Steuerarten
		{
			get { return _Steuerarten; }
			set
			{
				_Steuerarten = value;
				Changed(nameof(Steuerarten));
			}
		}

		#region Ressourcenauswahl
		IEnumerable<Ressourcenarten> _ResourcenartenList;
		public IEnumerable<Ressourcenarten> ResourcenartenList
		{
			get { return _ResourcenartenList; }
			set
			{
				_ResourcenartenList = value;
				Changed(nameof(ResourcenartenList));
			}
		}

		Ressourcenarten _SelectedResourceArt;
		public Ressourcenarten SelectedResourceArt
		{
			get { return _SelectedResourceArt; }
			set
			{
				_SelectedResourceArt = value;
				// ResourcenList is derived from the chosen kind, so its change is announced as
				// well.
				Changed(nameof(SelectedResourceArt));
				Changed(nameof(ResourcenList));
			}
		}

		/// <summary>
		/// Null while no kind is chosen.
		/// </summary>
		public IEnumerable<Ressourcen> ResourcenList { get { return SelectedResourceArt?.Ressourcen; } }

		Ressourcen _SelectedResource;
		public Ressourcen SelectedResource
		{
			get { return _SelectedResource; }
			set
			{
				_SelectedResource = value;
				Changed(nameof(SelectedResource));
			}
		}
		#endregion Ressourcenauswahl

		IEnumerable<FirmenAdressen> _MandantAdressen;
		public IEnumerable<FirmenAdressen> MandantAdressen
		{
			get { return _MandantAdressen; }
			set
			{
				_MandantAdressen = value;
				Changed(nameof(MandantAdressen));
			}
		}

		public ICommand LoadProfilCommand { get; private set; }
		public ICommand SaveProfilCommand { get; private set; }


		/// <summary>
		/// Needs ParentWizard and SelectedResourceArt to be set; the kind's ID and name identify
		/// the profile.
		/// </summary>
		public async Task LoadProfilAsync(object Parameter) => await ParentWizard.BillingProfil.LoadProfilAsync(this, SelectedResourceArt.ID, SelectedResourceArt.Bezeichnung);
		public async void SaveProfilAsync(object Parameter) => await ParentWizard.BillingProfil.SaveProfilAsync(this, SelectedResourceArt.ID, SelectedResourceArt.Bezeichnung);

		#region Auswahl der Ressource

		public ICommand SelectRessourceArtCommand { get; private set; }
		public ICommand SelectRessourceCommand { get; private set; }

		public void SelectRessourceArt(object Parameter)
		{
			// Cleared first so a resource of the previously chosen kind does not stay selected.
			// The parameter must be a Ressourcenarten, or the cast throws.
			SelectedResource = null;
			SelectedResourceArt = (Ressourcenarten)Parameter;
			ParentWizard.wizard.NavigationController.NavigateForward();
		}

		public void SelectRessource(object Parameter)
		{
			SelectedResource = (Ressourcen)Parameter;
			ParentWizard.wizard.NavigationController.NavigateForward();
		}
		#endregion

		private ObservableCollection<ResourceRechnungsBuchungenViewModel> _SelectedBuchungen
		{
			// Both accessors are synchronized on the instance, so swapping the collection and
			// reading it cannot interleave across threads.
			[MethodImpl(MethodImplOptions.Synchronized)]
			get { return __SelectedBuchungen; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (__SelectedBuchungen != null)
					__SelectedBuchungen.CollectionChanged -= (_, __) => Selectionchanged();

				__SelectedBuchungen = value;

				// Any change to the selected rows refreshes the tri-state AllSelectedRowsChecked.
				if (__SelectedBuchungen != null)
					__SelectedBuchungen.CollectionChanged += (_, __) => Selectionchanged();
			}
		}
		ObservableCollection<ResourceRechnungsBuchungenViewModel> __SelectedBuchungen;

		public ObservableCollection<ResourceRechnungsBuchungenViewModel> SelectedBuchungen
		{
			get { return _SelectedBuchungen; }
			set
			{
				_SelectedBuchungen = value;
				Changed(nameof(SelectedBuchungen));
			}
		}

		void Selectionchanged()
		{
			Changed(nameof(AllSelectedRowsChecked));
		}

		IEnumerable<ResourceRechnungsBuchungenViewModel> _FilteredBuchungen;
		public IEnumerable<ResourceRechnungsBuchungenViewModel> FilteredBuchungen
		{
			get { return _FilteredBuchungen; }
			set
			{
				_FilteredBuchungen = value;
				Changed(nameof(FilteredBuchungen));
				// A new filter changes which rows the header check box covers, so
				// AllFilteredRowsChecked is announced again.
				Changed(nameof(AllFilteredRowsChecked));
			}
		}

		public bool? AllFilteredRowsChecked
		{
			get
			{
				// Returns false when no filtered row is checked. Returns null when some filtered
				// row is unchecked or a row outside the filter is checked. Returns true only when
				// exactly the filtered rows are checked. For example, a filter of 3 checked rows
				// plus one checked row outside gives null.
				if (FilteredBuchungen?.Any(x => x.IsChecked) ?? false)
					return FilteredBuchungen.Any(x => !x.IsChecked) || Buchungen.Where(x => x.IsChecked).Except(FilteredBuchungen).Any() ? (bool?)null : true;
				return false;
			}
			set
			{
				// A null value changes no rows, but the notification still fires so the check box
				// shows the computed state again.
				if (value != null)
				{
					// From the mixed state, the filtered rows are checked only when the filter
					// covers as many rows as Buchungen; otherwise they are unchecked. For example,
					// 5 of 20 rows filtered gives false. When setting true from a non-mixed state,
					// checked rows outside the filter are unchecked first, so afterwards exactly
					// the filtered rows are checked.
					if (AllFilteredRowsChecked == null)
						value = FilteredBuchungen.Count() == Buchungen.Count();
					else if (value.Value)
						foreach (var nfb in Buchungen.Where(x => x.IsChecked).Except(FilteredBuchungen)) nfb.IsChecked = false;

					foreach (var fb in FilteredBuchungen) fb.IsChecked = value.Value;
				}

				Changed(nameof(AllFilteredRowsChecked));
			}
		}

		public bool? AllSelectedRowsChecked
		{
			get
			{
				// Same tri-state for the selected rows: none checked gives false, all checked
				// gives true, a mix gives null. An empty selection gives false.
				if (SelectedBuchungen.Any(x => x.IsChecked))
					return SelectedBuchungen.Any(x => !x.IsChecked) ? (bool?)null : true;
				return false;
			}
			set
			{
				// A null value leaves the rows as they are; true or false is applied to every
				// selected row.
				if (value != null)
					foreach (var b in SelectedBuchungen)
						b.IsChecked = value.Value;

				Changed(nameof(AllSelectedRowsChecked));
			}
		}

		IEnumerable<Raldero.Components.Miscellaneous.EnumMemberInfo> _QuellenArten;
		public IEnumerable<Raldero.Components.Miscellaneous.EnumMemberInfo> QuellenArten
		{
			get
			{
				// Cached on first read like Herkünfte. Kontakt and Person are always offered;
				// Maßnahme needs the fact module and Mitgliedschaft the club module.
				if (_QuellenArten == null)
				{
					List<Raldero.Components.Miscellaneous.EnumMemberInfo> Temp = new List<Raldero.Components.Miscellaneous.EnumMemberInfo>();
					foreach (var EnumItem in Raldero.Components.Miscellaneous.EnumSourceHelperCore.GetEnumSource(typeof(Raldero.Types.Enums.ResourceAssignmentSourceType), false))
					{
						switch ((Raldero.Types.Enums.ResourceAssignmentSourceType)EnumItem.Id)
						{
							case Raldero.Types.Enums.ResourceAssignmentSourceType.Kontakt:
							case Raldero.Types.Enums.ResourceAssignmentSourceType.Person:
								Temp.Add(EnumItem); break;
							case Raldero.Types.Enums.ResourceAssignmentSourceType.Maßnahme:
								if (Licensing.IsLicensed(Licensing.Modules.fact))
									Temp.Add(EnumItem); break;
							case Raldero.Types.Enums.ResourceAssignmentSourceType.Mitgliedschaft:
								if (Licensing.IsLicensed(Licensing.Modules.club))
									Temp.Add(EnumItem); break;
						}
					}
					_QuellenArten = Temp.ToArray();
				}
				return _QuellenArten;
			}
		}

        private Raldero.Types.Enums.ResourceAssignmentSourceType _SelectedQuelleArt;
        private int _SelectedQuelleID;
        /// <summary>
        /// Becomes true once the user picks a source while FixedDebitor is set. While false,
        /// QuelleArt, QuelleMode and QuelleID follow the fixed debtor.
        /// </summary>
        private bool _SelectedOverrideDebitor;
        /// <summary>
        /// While true, QuelleID reads as null and ignores writes.
        /// </summary>
        private bool _QuellIDIsTempNothing;

        public Raldero.Types.Enums.ResourceAssignmentSourceType? QuelleArt
		{
			get
			{
				// A fixed debtor that is not overridden reports no source kind.
				if (FixedDebitor && !_SelectedOverrideDebitor)
					return null;
				return _SelectedQuelleArt;
			}
			set
			{
				if (value != null)
				{
					// Picking a different kind turns the override on and resets the ID. Because
					// the override is already on at that point, QuelleID = null stores 0.
					if (_SelectedQuelleArt != value.Value)
					{
						_SelectedOverrideDebitor = true;
						_SelectedQuelleArt = value.Value;
						QuelleID = null;
						Changed(nameof(QuelleArt));
						Changed(nameof(QuelleMode));
					}
					else if (!_SelectedOverrideDebitor)
					{
						// Re-picking the stored kind while following the fixed debtor only turns
						// the override on. QuelleID reads null while the notifications run, so a
						// control that writes back in reaction changes nothing. Switching the flag
						// back then announces the real ID.
						QuellIDIsTempNothing = true;
						_SelectedOverrideDebitor = true;
						Changed(nameof(QuelleArt));
						Changed(nameof(QuelleMode));
						QuellIDIsTempNothing = false;
					}
				}
				else
				{
					// Null returns to following the fixed debtor, with the same masking of
					// QuelleID while notifying.
					QuellIDIsTempNothing = true;
					_SelectedOverrideDebitor = false;
					Changed(nameof(QuelleArt));
					Changed(nameof(QuelleMode));
					QuellIDIsTempNothing = false;
				}
			}
		}

		public TextboxWithChoosing.ContentModes QuelleMode
		{
			get
			{
				// While following the fixed debtor, the mode comes from the debtor's origin;
				// otherwise it comes from the chosen source kind. The origin Mitglied maps to
				// Mitglieder, but the source kind Mitgliedschaft maps to Mitgliedschaft.
				if (FixedDebitor && !_SelectedOverrideDebitor)
				{
					switch (DebitorHerkunft)
					{
						case Raldero.Types.Enums.RessourcenTrägerarten.Teilnehmer: return TextboxWithChoosing.ContentModes.Teilnehmer;
						case Raldero.Types.Enums.RessourcenTrägerarten.Mitarbeiter: return TextboxWithChoosing.ContentModes.Mitarbeiter;
						case Raldero.Types.Enums.RessourcenTrägerarten.Fall: return TextboxWithChoosing.ContentModes.Fall;
						case Raldero.Types.Enums.RessourcenTrägerarten.Mitglied: return TextboxWithChoosing.ContentModes.Mitglieder;
						case Raldero.Types.Enums.RessourcenTrägerarten.Adr: return TextboxWithChoosing.ContentModes.Kontakt;
						case Raldero.Types.Enums.RessourcenTrägerarten.Unknown: return TextboxWithChoosing.ContentModes.Unknown;
					}
				}
				else
				{
					switch (_SelectedQuelleArt)
					{
						case Raldero.Types.Enums.ResourceAssignmentSourceType.Mitgliedschaft: return TextboxWithChoosing.ContentModes.Mitgliedschaft;
						case Raldero.Types.Enums.ResourceAssignmentSourceType.Maßnahme: return TextboxWithChoosing.ContentModes.Massnahme;
						case Raldero.Types.Enums.ResourceAssignmentSourceType.Person: return TextboxWithChoosing.ContentModes.Person;
						case Raldero.Types.Enums.ResourceAssignmentSourceType.Kontakt: return TextboxWithChoosing.ContentModes.Kontakt;
					}
				}
				return TextboxWithChoosing.ContentModes.Unknown;
			}
		}

		bool QuellIDIsTempNothing
		{
			get { return _QuellIDIsTempNothing; }
			set
			{
				_QuellIDIsTempNothing = value;
				Changed(nameof(QuelleID));
			}
		}
		public int? QuelleID
		{
			get
			{
				// Checks run in order: masking first, then the fixed debtor's ID, then the stored
				// ID, where 0 means none. For example, a stored 0 reads as null, and setting null
				// stores 0.
				if (QuellIDIsTempNothing)
					return null;

				if (FixedDebitor && !_SelectedOverrideDebitor)
					return DebitorID;

				if (_SelectedQuelleID != 0)
					return _SelectedQuelleID;
				else
					return null;
			}
			set
			{
				// Writes are dropped while masked or while following the fixed debtor. The
				// notification still goes out so the binding re-reads the effective value.
				if (!QuellIDIsTempNothing && (!FixedDebitor || _SelectedOverrideDebitor))
					_SelectedQuelleID = value ?? 0;

				Changed(nameof(QuelleID));
			}
		}

		public ICommand SetDebitorCommand { get; private set; }
		public void SetDebitor(object param)
		{
			// Copies the current source onto every selected booking. While following a fixed
			// debtor this writes a null kind together with DebitorID, which CollectDebitorsAsync
			// counts toward the fixed debtor. Each booking's Debitor property is announced so
			// bindings to it re-read.
			foreach (var Buchung in SelectedBuchungen)
			{
				Buchung.QuelleArt = QuelleArt;
				Buchung.QuelleID = QuelleID;
				Buchung.Changed(nameof(ResourceRechnungsBuchungenViewModel.Debitor));
			}
		}

		#region Buchungen wählen/filtern

		bool _LoadCancelledBookings;

		public bool LoadCancelledBookings
		{
			get { return _LoadCancelledBookings; }
			set
			{
				// Each toggle reloads the bookings at once.
				_LoadCancelledBookings = value;
				Changed(nameof(LoadCancelledBookings));
				LoadBuchungen();
			}
		}

		bool _LoadBilledBookings;

		public bool LoadBilledBookings
		{
			get { return _LoadBilledBookings; }
			set
			{
				_LoadBilledBookings = value;
				Changed(nameof(LoadBilledBookings));
				LoadBuchungen();
			}
		}

		public void LoadBuchungen()
		{
			// Clears DebitorAdrID and the list before the background query starts;
			// LoadBuchungenComplete adds the results or shows the error.
			SetBusy("Buchungen werden abgerufen...");
			DebitorAdrID = null;
			Buchungen.Clear();
			Raldero.Components.Threading.ThreadHelper.BeginAsyncThenDispatcher(LoadBuchungenAsync, LoadBuchungenComplete);
		}

		/// <summary>
		/// Reset to null by LoadBuchungen before each load.
		/// </summary>
		internal int? DebitorAdrID;

		/// <summary>
		/// Loads the bookings of the chosen resource, or of every resource of the chosen kind, whose
		/// real period meets the billing period; cancelled and billed ones only when asked for.
		/// </summary>
		public object LoadBuchungenAsync(object param)
		{
			using (var db = ConnectionManager.NewDataContext())
			{
				var Von = Leistungszeitraum.Von;
				var Bis = Leistungszeitraum.Bis;
				// The query reads SelectedResourceArt, SelectedResource and both flags on the
				// worker thread, so SelectedResourceArt must be set before loading.
				var q = db.RessourcenZuweisung.Where(x => x.Ressource.RessourcenartID == SelectedResourceArt.ID);
				if (SelectedResource != null)
					q = q.Where(x => x.RessourceID == SelectedResource.ID);
				if (!LoadCancelledBookings)
					q = q.Where(x => x.Status != (int)Raldero.Types.Enums.RessourcenZuweisungStatus.Storniert);
				if (!LoadBilledBookings)
					q = q.Where(x => x.Status != (int)Raldero.Types.Enums.RessourcenZuweisungStatus.Abgerechnet);
				// Overlap test with open ends: a booking is kept when it ends on or after Von and
				// starts on or before Bis, and a missing date counts as open. For example, a
				// period from the 10th to the 20th keeps a booking from the 5th to the 12th and
				// one with no end, but drops one starting on the 21st.
				if (Von.HasValue)
					q = q.Where(x => x.ZeitraumReal.Bis == null || x.ZeitraumReal.Bis >= Von);
				if (Bis.HasValue)
					q = q.Where(x => x.ZeitraumReal.Von == null || x.ZeitraumReal.Von <= Bis);
				// Entities are fetched with ToList first, and the view models are built inside the
				// using block while the context is still open.
				return q.ToList().Select(x => new ResourceRechnungsBuchungenViewModel(this, x)).ToList();
			}
		}

		public void LoadBuchungenComplete(object Buchungen)
		{
			// On Retry a new load starts and this returns without ClearBusy, leaving that load's
			// completion to clear it. Abort or Ignore keep the list empty and clear busy.
			if (Buchungen is Exception ex)
			{
				if (Raldero.Components.Dialogs.Msg.Show("Rechnungen erstellen", "Fehler beim Laden der Buchungen",
							"Es ist ein Fehler beim Laden der Buchungen aufgetreten. Überprüfen sie die Details, um die Fehlerursache herauszufinden.",
							Raldero.Components.Dialogs.MsgButtons.AbortRetryIgnore, Raldero.Components.Dialogs.MsgIcons.Nothing, Raldero.Components.Dialogs.MsgResult.Retry, ex) == Raldero.Components.Dialogs.MsgResult.Retry)
				{
					this.LoadBuchungen();
					return;
				}
			}
			else if (Buchungen is IEnumerable<ResourceRechnungsBuchungenViewModel> buchungen)
			{
				foreach (var B in buchungen)
					this.Buchungen.Add(B);
			}

			ClearBusy();
		}
		#endregion

		#region Rechnungen speichern

        public void SaveRechnungen()
		{
			// Repeats the whole save with a new data context until it succeeds or the user picks
			// Abort. Retry and Ignore both start another attempt.
			while (true)
			{
				try
				{
					using (var db = ConnectionManager.NewDataContext())
					{
						string Projektnrkonf = db.Rechnungskonfig.Where(k => k.MandantID == IdentityManager.ClientId && k.KonfigArt == 0 && k.Rechnungsart == 0 && k.TechDaten.Geloescht == false).Select(k => k.Wert).FirstOrDefault();

						List<int> BuchungenIDs = new List<int>();

						// Only checked invoices are saved, and within each invoice only checked
						// positions.
						foreach (var Rechnung in Rechnungen.Where(x => x.IsChecked).ToArray())
						{
							// A repeated attempt starts the invoice again from no positions and zero
							// totals, so they are not added a second time.
							Rechnung.DbEntry.Positionen.Clear();
							Rechnung.DbEntry.GesamtbetragNetto = Rechnung.DbEntry.GesamtbetragBrutto = 0;
							// Positions are numbered 1, 2, 3 in list order, with Reihenfolge equal
							// to PositionsNr.
							int PosNr = 1;
							foreach (var Position in Rechnung.Positionen.Where(x => x.IsChecked).ToArray())
							{
								var Pos = Position.DbEntry;
								Pos.PositionsNr = PosNr;
								Pos.Reihenfolge = PosNr++;
								Rechnung.DbEntry.Positionen.Add(Position.DbEntry);
								// The bookings behind each saved position are collected so their
								// status is updated in the same SaveChanges call.
								BuchungenIDs.AddRange(Position.BuchungenIDs);

								// A missing price or MwSt counts as 0. In Netto mode the price is
								// the net amount, so 100 at MwSt 0.19 adds 100 net and 119 gross.
								// Otherwise it is the gross amount, so 119 adds 119 gross and 100
								// net.
								decimal Netto_BrutoPreis = Position.Preis ?? 0;
								if (CalcMode == Raldero.Types.Enums.Kalkulationsmodi.Netto)
								{
									Rechnung.DbEntry.GesamtbetragNetto += Netto_BrutoPreis;
									Rechnung.DbEntry.GesamtbetragBrutto += (Netto_BrutoPreis * (decimal)(1.0 + (Position.MwSt ?? 0.0)));
								}
								else
								{
									Rechnung.DbEntry.GesamtbetragBrutto += Netto_BrutoPreis;
									Rechnung.DbEntry.GesamtbetragNetto += (Netto_BrutoPreis / (decimal)(1.0 + (Position.MwSt ?? 0.0)));
								}
							}
							db.Rechnungen.Add(Rechnung.DbEntry);
						}

						// Every collected booking gets status 4 and the current time. These
						// changes are stored together with the new invoices in the single
						// SaveChanges call below.
						Parallel.ForEach(db.RessourcenZuweisung.Where(x => BuchungenIDs.Contains(x.ID)).ToArray(),
							z =>
							{
								z.Status = 4;
								z.StatusZeit = DateTime.Now;
							});

						db.SaveChanges();
					}
				}
				catch (Exception ex)
				{
					if (Raldero.Components.Dialogs.Msg.Show("Rechnungen erstellen", "Fehler beim Speichern der Rechnungen",
							"Es ist ein Fehler beim Speichern der Rechnungen aufgetreten. Überprüfen sie die Details, um die Fehlerursache herauszufinden.",
							Raldero.Components.Dialogs.MsgButtons.AbortRetryIgnore, Raldero.Components.Dialogs.MsgIcons.Nothing, Raldero.Components.Dialogs.MsgResult.Retry, ex) != Raldero.Components.Dialogs.MsgResult.Abort)
						continue;
				}
				// Reached after a successful save or after Abort.
				break;
			}
		}
		#endregion Rechnung speichern

		#region Rechnungen erstellen

		public void CollectDebitors()
		{
			// Clears Debitoren before the bookings are grouped in the background;
			// CollectDebitorsComplete adds the result or reports the error.
			SetBusy("Debitoren werden abgerufen..." + Environment.NewLine + "Dieser Vorgang kann etwas länger dauern.");
			Debitoren.Clear();
			Raldero.Components.Threading.ThreadHelper.BeginAsyncThenDispatcher(CollectDebitorsAsync, CollectDebitorsComplete);
		}

		public object CollectDebitorsAsync(object param)
		{
			IEnumerable<ResourceDebitorViewModel> Result = new ResourceDebitorViewModel[] { };
			// With a fixed debtor, DebitorID must be set, and the first entry is that debtor: kind
			// Person when Debitor is a PersonenBase, otherwise Kontakt. It takes every booking,
			// checked or not, whose kind and ID are unset or equal to the debtor's. Bookings with
			// a complete, different source form further entries, one per kind and ID.
			if (FixedDebitor)
			{
				var DebitorQuelle = Debitor is PersonenBase ? Raldero.Types.Enums.ResourceAssignmentSourceType.Person : Raldero.Types.Enums.ResourceAssignmentSourceType.Kontakt;
				
				Result = new ResourceDebitorViewModel[] { new ResourceDebitorViewModel(this, DebitorQuelle, DebitorID.Value, true, Buchungen.Where(x => (!x.QuelleArt.HasValue || x.QuelleArt.Value == DebitorQuelle) && (!x.QuelleID.HasValue || x.QuelleID.Value == DebitorID.Value)).ToArray()) }
							.Concat(Buchungen.Where (b => b.QuelleArt.HasValue && b.QuelleID.HasValue && (b.QuelleArt != DebitorQuelle || b.QuelleID != DebitorID)).GroupBy(b => new { QuelleArt = b.QuelleArt.Value, QuelleID = b.QuelleID.Value })
									.Select(Group => new ResourceDebitorViewModel(this, Group.Key.QuelleArt, Group.Key.QuelleID, false, Group)));
			}
			else
			{
				// Without a fixed debtor, only checked bookings with both kind and ID set are
				// grouped. For example, checked bookings from (Person, 7), (Person, 7) and
				// (Kontakt, 3) give two debtors, and a checked booking without a source gives
				// none.
				Result = Buchungen.Where(b => b.IsChecked && b.QuelleArt.HasValue && b.QuelleID.HasValue)
											.GroupBy(b => new { QuelleArt = b.QuelleArt.Value, QuelleID = b.QuelleID.Value }).Select(Group => new ResourceDebitorViewModel(this, Group.Key.QuelleArt, Group.Key.QuelleID, false, Group));
			}

			// ToArray runs the query on the worker thread, so the UI handler gets a finished
			// array.
			return Result.ToArray();
		}

		public void CollectDebitorsComplete(object debitors)
		{
			// Same retry handling as LoadBuchungenComplete.
			if (debitors is Exception ex)
			{
				if (Raldero.Components.Dialogs.Msg.Show("Rechnungen erstellen", "Fehler beim Laden der Zahlungsmodalitäten",
							"Es ist ein Fehler beim Laden der Zahlungsmodalitäten aufgetreten. Überprüfen sie die Details, um die Fehlerursache herauszufinden.",
							Raldero.Components.Dialogs.MsgButtons.AbortRetryIgnore, Raldero.Components.Dialogs.MsgIcons.Nothing, Raldero.Components.Dialogs.MsgResult.Retry, ex) == Raldero.Components.Dialogs.MsgResult.Retry)
				{
					this.CollectDebitors();
					return;
				}
			}
			else if (debitors is IEnumerable<ResourceDebitorViewModel> collection)
			{
				foreach (var B in collection)
					Debitoren.Add(B);
			}

			ClearBusy();
		}

		public void CreateRechnungen()
		{
			SetBusy("Erstelle Rechnungen...");
			// CanSaveRechnungen is announced at once so it is re-read while the build runs.
			Changed(nameof(CanSaveRechnungen));

			Rechnungen.Clear();
			Raldero.Components.Threading.ThreadHelper.BeginAsyncThenDispatcher(CreateRechnungenAsync, CreateRechnungenComplete);
		}
		
		public bool CanSaveRechnungen
		{
			get
			{
				// False while busy or when any checked invoice has a non-blank RechnungError.
				return !IsBusy && !Rechnungen.Where(x => x.IsChecked).Any(x => !string.IsNullOrWhiteSpace(x.RechnungError));
			}
		}

		public object CreateRechnungenAsync(object param)
		{
			try
			{
				// Only checked debtors get an invoice.
				foreach (var D in Debitoren.Where(x => x.IsChecked).ToArray())
				{
					var Rech = D.CreateRechnung();
                    // The service period runs from the date of the earliest booking start to the
                    // date of the latest booking end. Without any start or any end, the billing
                    // period's Von or Bis fills in. For example, bookings from the 3rd at 09:00 to
                    // the 5th and from the 8th to the 12th at 18:00 give the 3rd to the 12th.
                    Rech.Leistungszeitraum = new ZeitraumType(D.Buchungen.Where(x => x.Zeitraum.Von.HasValue).Select(x => x.Zeitraum.Von).Min()?.Date ?? Leistungszeitraum.Von, D.Buchungen.Where(x => x.Zeitraum.Bis.HasValue).Select(x => x.Zeitraum.Bis).Max()?.Date ?? Leistungszeitraum.Bis);

					// A debtor's bookings are grouped again by source kind and ID, and each group
					// gets its own token context.
					foreach (var EB in D.Buchungen.Select(b => new { Model = b, DB = b.DbEntry }).GroupBy(b => new { b.Model.QuelleArt, b.Model.QuelleID }, b => b.DB))
					{
						// Kinds not covered by the switch keep the resource assignment reference
						// type.
						Raldero.Tokens.ReferenceType Qual = Raldero.Tokens.ReferenceType.DataContext_Ressourcenzuweisung;
						switch (EB.Key.QuelleArt)
						{
							case Raldero.Types.Enums.ResourceAssignmentSourceType.Maßnahme: Qual = Raldero.Tokens.ReferenceType.Auftrag; break;
							case Raldero.Types.Enums.ResourceAssignmentSourceType.Kontakt: Qual = Raldero.Tokens.ReferenceType.Kontakt; break;
							case Raldero.Types.Enums.ResourceAssignmentSourceType.Person: Qual = Raldero.Tokens.ReferenceType.Person; break;
							case Raldero.Types.Enums.ResourceAssignmentSourceType.Mitgliedschaft: Qual = Raldero.Tokens.ReferenceType.Mitgliedschaft; break;
						}

						var Tok = new Raldero.Tokens.Tokenizer(EB.Key.QuelleID.Value, Qual);
						// When the debtor has an extra address, it is added to the same token
						// context.
						if (D.WeitereAdresseID.HasValue)
							Tok.ContextIds.Add(Raldero.Tokens.ReferenceType.Adresse, (long)D.WeitereAdresseID.Value);
						Dictionary<int, Rechnungspositionen> PositionenPreProfile = new Dictionary<int, Rechnungspositionen>();
						foreach (var B in EB)
						{
							// Each booking goes to the first profile whose Match accepts it. A
							// booking that no profile matches gets no position, and its status is
							// left unchanged on save.
							foreach (var BP in BillingProfiles)
							{
								if (BP.Match(B))
								{
									// Keyed by booking ID, so each position keeps track of the
									// bookings it covers.
									PositionenPreProfile.Add(B.ID, BP.CreatePosten(B, Tok, Rech));
									break;
								}
							}
						}
						// A group whose bookings no profile matched yields no invoice view model.
						if (PositionenPreProfile.Any())
						{
							ResourceRechnungenViewModel RGVM = new ResourceRechnungenViewModel(this, Rech);
							// Positions that agree in all listed fields are merged into one.
							foreach (var Pos in PositionenPreProfile.GroupBy(flö => new { flö.Value.Art, flö.Value.Bezeichnung, flö.Value.Einheit, flö.Value.Einzelpreis, flö.Value.Konto, flö.Value.Kostenstelle, flö.Value.MwSt, flö.Value.Positionstext, flö.Value.ProduktID, flö.Value.Rabatt, flö.Value.SteuerartID }, pkv => pkv))
							{
								if (Pos.Count() == 1)
								{
									RGVM.Positionen.Add(new ResourceRechnungPositionViewModel(RGVM, Pos.First().Value, Pos.Select(x => x.Key).ToArray()));
								}
								else
								{
									// The first position takes the summed quantity, and its price
									// becomes unit price × quantity: quantities 2, 1 and 1 at 50
									// give 4 and 200. The other positions are dropped, but all
									// their booking IDs stay attached, so saving updates every
									// booking.
									var pReRe = Pos.First().Value;
									pReRe.Anzahl = Pos.Sum(x => x.Value.Anzahl ?? 0d);
									pReRe.Preis = (decimal)((double?)pReRe.Einzelpreis * pReRe.Anzahl);
									RGVM.Positionen.Add(new ResourceRechnungPositionViewModel(RGVM, pReRe, Pos.Select(x => x.Key).ToArray()));
								}
								// Numbers the positions in the order they are added: 1, 2, 3.
								Pos.First().Value.PositionsNr = RGVM.Positionen.Count;
							}
							// Rechnungen is a bound ObservableCollection, so each finished invoice
							// is added through the dispatcher at background priority instead of
							// from this worker thread.
							Application.Current.Dispatcher.BeginInvoke(new Action<ResourceRechnungenViewModel>(
								Rechnung =>
								{
									Rechnungen.Add(Rechnung);
								}), System.Windows.Threading.DispatcherPriority.Background, RGVM);
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Errors are returned rather than thrown, so CreateRechnungenComplete can offer a
				// retry; success returns null.
				return ex;
			}

			return null;
		}

		public void CreateRechnungenComplete(object rechnungen)
		{
			// Retry rebuilds from scratch, clearing Rechnungen again; otherwise busy ends and
			// CanSaveRechnungen is re-read.
			if (rechnungen is Exception ex
					&& Raldero.Components.Dialogs.Msg.Show("Rechnungen erstellen", "Fehler beim Erstellen der Rechnungen",
						"Es ist ein Fehler beim Erstellen der Rechnungen aufgetreten. Überprüfen sie die Details, um die Fehlerursache herauszufinden.",
						Raldero.Components.Dialogs.MsgButtons.AbortRetryIgnore, Raldero.Components.Dialogs.MsgIcons.Nothing, Raldero.Components.Dialogs.MsgResult.Retry, ex) == Raldero.Components.Dialogs.MsgResult.Retry)
			{
				CreateRechnungen();
				return;
			}

			ClearBusy();
			Changed(nameof(CanSaveRechnungen));
		}

		#endregion

		/// <summary>
		/// Plain settable data holder with no logic of its own.
		/// </summary>
		public class MitgliedschaftMitDebitor
		{
			public int ID { get; set; }
			public int? PersonID { get; set; }
			public int? FirmaID { get; set; }
			public int? DebitorPersonID { get; set; }
			public int? DebitorFirmaID { get; set; }
			public int? ZahlungsbedingungID { get; set; }
			public Priletra.life.data.ValueTypeClasses.ZeitraumType Zeitraum { get; set; }
		}

	}
}

/*
 * A view model for one participant group record, a Teilnehmerfilter, held in DbEntry, for a
 * DevExpress/WPF editor. Static groups show FinalizedMembers, which FinalizeLoadedMembers builds
 * from MitgliederMandant by merging rows that share a person and participation. Dynamic groups
 * compute their members from a cached DynGruppen object, pushing the current filter and assignment
 * edits into it on every read. The assignment scope (GruppenZuordnung) is derived lazily from the
 * record's first Filterzuordnung and drives the visibility and label properties. A weak
 * property-change subscription to the DynGruppen object re-raises member and count notifications;
 * KategorieArt and the IsDynamicGroup and PersonFilterString setters need DbEntry set first.
 */
namespace Priletra.life
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.ComponentModel;
	using System.Linq;
	using DevExpress.Data.Filtering;
	using DevExpress.Utils.Extensions;
	using DevExpress.Xpf.Grid;
	using Raldero.Components.Extensions;
	using Raldero.Components.UI;
	using Raldero.Types.Enums;
	using Priletra.life.data;
	using Priletra.life.data.EntityClasses;
	using Priletra.life.data.ValueTypeClasses;
	using Priletra.life.Enumerations;
	using Priletra.life.Identity;

	/// <summary>
	/// Implements IWeakEventListener so it can subscribe to the DynGruppen object through
	/// PropertyChangedEventManager without a strong event handler reference.
	/// </summary>
	public class GruppeViewModel : ViewModelBase, IWeakEventListener
	{
		/// <summary>
		/// Most getters below return 0, empty or null while this is null.
		/// </summary>
		public Teilnehmerfilter DbEntry;
		private string _Zuordnungen;
		public Action DynamicGroupChanged;
		/// <summary>
		/// Cached dynamic group source; DynamicMitglieder replaces it when it is null, or when it
		/// has ID 0 while this record already has an ID.
		/// </summary>
		private DynGruppen gruppe;
		/// <summary>
		/// Parsed form of PersonFilterString; the PersonFilterString setter resets it to null so
		/// that the next PersonFilter read parses the new text.
		/// </summary>
		private CriteriaOperator _PersonFilter;

		/// <summary>
		/// Chains to the parameterless constructor, so RowNumberColumWidth is set before the record
		/// is assigned.
		/// </summary>
		public GruppeViewModel(Teilnehmerfilter DbEntry) : this() =>
			this.DbEntry = DbEntry;

		public List<GruppenTnViewModel> Mitglieder
		{
			get;
			private set;
		} = new List<GruppenTnViewModel>();

		/// <summary>
		/// Filled only by FinalizeLoadedMembers, with one entry per person and participation pair.
		/// </summary>
		public ObservableCollection<GruppenTnViewModel> FinalizedMembers
		{
			get;
			private set;
		} = new ObservableCollection<GruppenTnViewModel>();

		public ObservableCollection<GruppenTnViewModel> MitgliederMandant
		{
			get;
			private set;
		} = new ObservableCollection<GruppenTnViewModel>();

		private ObservableCollection<GruppenTnViewModel> _SelectedTeilnehmer = new ObservableCollection<GruppenTnViewModel>();

		public ObservableCollection<Zustaendigkeiten> Zuständigkeitarten
		{
			get;
			set;
		} = new ObservableCollection<Zustaendigkeiten>();

		public ObservableCollection<GruppeZuordnungViewSource> Filterzuordnungen
		{
			get;
			set;
		} = new ObservableCollection<GruppeZuordnungViewSource>();

		public Dictionary<int, string> Mandanten
		{
			get;
			set;
		} = new Dictionary<int, string>();

		public Dictionary<int, string> Standorte
		{
			get;
			set;
		} = new Dictionary<int, string>();

		public Dictionary<int, string> Aufträge
		{
			get;
			set;
		} = new Dictionary<int, string>();

		public void SetGruppe(Teilnehmerfilter DbEntry)
		{
			this.DbEntry = DbEntry;

			// ID 0 marks a record not yet stored, for which the group tab is preselected.
			if (DbEntry.ID == 0) GroupTabSelected = true;
		}

		/// <summary>
		/// Resets the record and these collections; FinalizedMembers, SelectedTeilnehmer, the
		/// cached gruppe and _GruppenZuordnung keep their values.
		/// </summary>
		public void Clear()
		{
			DbEntry = null;
			Zuständigkeitarten.Clear();
			Filterzuordnungen.Clear();
			MitgliederMandant.Clear();
			Mitglieder.Clear();
			Mandanten.Clear();
			Standorte.Clear();
			Aufträge.Clear();
		}

		public bool GroupTabSelected
		{
			get;
			set;
		}

		public int ID
		{
			get
			{
				if (DbEntry == null) return 0;
				return DbEntry.ID;
			}
		}

		/// <summary>
		/// While this holds Global, the GruppenZuordnung getter keeps re-deriving it from the
		/// record, so Global also means "not yet decided".
		/// </summary>
		internal GruppenZuordnung _GruppenZuordnung = GruppenZuordnung.Global;

		/// <summary>
		/// For dynamic groups each read builds new view model objects through DynamicMitglieder.
		/// </summary>
		public IEnumerable<GruppenTnViewModel> Members
		{
			get
			{
				if (IsDynamicGroup)
				{
					return DynamicMitglieder;
				}
				else
				{
					return FinalizedMembers;
				}
			}
		}

		/// <summary>
		/// Goes through the property setter, so RowNumberColumWidthChanged runs while DbEntry is
		/// still null and Members is the empty FinalizedMembers.
		/// </summary>
		public GruppeViewModel()
		{
			RowNumberColumWidth = new GridColumnWidth(50);
		}

		public ObservableCollection<GruppenTnViewModel> SelectedTeilnehmer
		{
			get
			{
				return _SelectedTeilnehmer;
			}
			set
			{
				_SelectedTeilnehmer = value;
			}
		}

		public List<TeilnehmerfilterZuständigkeiten> Zuständigkeiten
		{
			get
			{
				return DbEntry?.Zuständigkeiten;
			}
		}

		public System.Collections.IList WeitereZuordnungen
		{
			get
			{
				return DbEntry?.FilterfelderGruppen;
			}
		}

		public bool AuftraegeVisible
		{
			get
			{
				return GruppenZuordnung == GruppenZuordnung.Auftrag;
			}
		}
		public bool MandantenVisible
		{
			get
			{
				return GruppenZuordnung == GruppenZuordnung.Mandant;
			}
		}
		public bool StandorteVisible
		{
			get
			{
				return GruppenZuordnung == GruppenZuordnung.Standort;
			}
		}

		public string AdditionalSettingsLabelText
		{
			get
			{
				if (MandantenVisible)
				{
					return "Mandanten:";
				}
				else if (StandorteVisible)
				{
					return "Standorte:";
				}
				else if (AuftraegeVisible)
				{
					return "Aufträge/Maßnahmen:";
				}
				else return string.Empty;
			}
		}

		public System.Windows.Visibility AdditionalSettingsLabelVisibility
		{
			get
			{
				return (MandantenVisible || StandorteVisible || AuftraegeVisible).ToVisibility();
			}
		}

		public string Bezeichnung
		{
			get
			{
				if (DbEntry == null) return string.Empty;
				return DbEntry.Bezeichnung;
			}
			set
			{
				// Nothing happens without a record, and no notification is raised when the value
				// is unchanged.
				if (DbEntry != null && DbEntry.Bezeichnung != value)
				{
					DbEntry.Bezeichnung = value;
					Changed(nameof(Bezeichnung));
				}
			}
		}

		public bool CanSave
		{
			get
			{
				// Bezeichnung is empty without a record, so a view model with no DbEntry never
				// reports CanSave.
				return !string.IsNullOrWhiteSpace(Bezeichnung);
			}
		}

		public bool ShowAuftrag
		{
			get
			{
				return DbEntry != null && new int[] { 0, 3, }.Contains(DbEntry.KategorieArt);
			}
		}

		public IEnumerable<GruppenTnViewModel> GetSelectedTeilnehmer
		{
			get
			{
				// OfType also skips null entries in the selection.
				return _SelectedTeilnehmer.OfType<GruppenTnViewModel>();
			}
		}

		public bool GruppeWriteable
		{
			get
			{
				// Global administrators may edit any group; other users only groups whose scope is
				// not Global.
				return IdentityManager.User.IsGlobalAdmin || GruppenZuordnung != GruppenZuordnung.Global;
			}
		}

		public System.Windows.Visibility GruppeNotWriteableVisibility
		{
			get
			{
				return (!GruppeWriteable).ToVisibility();
			}
		}

		/// <summary>
		/// Maps between the two enums in both directions; any value not listed falls back to
		/// Auftrag.
		/// </summary>
		public GruppenZuordnungOrdered GruppenZuordnungOrdered
		{
			get
			{
				switch (GruppenZuordnung)
				{
					case GruppenZuordnung.Global:
						return GruppenZuordnungOrdered.Global;
					case GruppenZuordnung.Mandant:
						return GruppenZuordnungOrdered.Mandant;
					case GruppenZuordnung.Standort:
						return GruppenZuordnungOrdered.Standort;
					case GruppenZuordnung.Auftrag:
					default:
						return GruppenZuordnungOrdered.Auftrag;
				}
			}
			set
			{
				switch (value)
				{
					case GruppenZuordnungOrdered.Global:
						GruppenZuordnung = GruppenZuordnung.Global;
						break;
					case GruppenZuordnungOrdered.Mandant:
						GruppenZuordnung = GruppenZuordnung.Mandant;
						break;
					case GruppenZuordnungOrdered.Standort:
						GruppenZuordnung = GruppenZuordnung.Standort;
						break;
					case GruppenZuordnungOrdered.Auftrag:
					default:
						GruppenZuordnung = GruppenZuordnung.Auftrag;
						break;
				}
			}
		}

		public bool GruppenZuordnungLocked
		{
			get
			{
				// Any assignment row carrying a concrete client, site or order id locks the scope.
				if (Filterzuordnungen.Any(x => x.AuftragID != null || x.MandantID != null || x.StandortID != null))
				{
					return true;
				}

				if (GruppenZuordnung == GruppenZuordnung.Global)
				{
					// A global group is also locked once it has a member whose MandantID differs
					// from the current client.
					return Mitglieder.Any(x => x.MandantID != IdentityManager.ClientId);
				}

				return false;
			}
		}

		public System.Windows.Visibility GruppenZuordnungLockedVisibility
		{
			get
			{
				return GruppenZuordnungLocked.ToVisibility();
			}
		}

		public bool GroupNotHasMember
		{
			get
			{
				return !Mitglieder.Any();
			}
		}

		public GruppenZuordnung GruppenZuordnung
		{
			get
			{
				// Only the first Filterzuordnung entry is examined. Example: an entry with
				// MandantID 5 and StandortID 7 yields Mandant, because the client id is checked
				// first. Once a non-Global value is stored, it is no longer re-derived.
				if (_GruppenZuordnung == GruppenZuordnung.Global)
				{
					if (DbEntry != null && DbEntry.Filterzuordnung != null && DbEntry.Filterzuordnung.Any())
					{
						var autozuordnung = DbEntry.Filterzuordnung.First();
						if (autozuordnung.MandantID != null)
							_GruppenZuordnung = GruppenZuordnung.Mandant;
						else if (autozuordnung.StandortID != null)
							_GruppenZuordnung = GruppenZuordnung.Standort;
						else if (autozuordnung.AuftragID != null)
							_GruppenZuordnung = GruppenZuordnung.Auftrag;
						else if (DbEntry.ID == 0 && !IdentityManager.User.IsGlobalAdmin) _GruppenZuordnung = GruppenZuordnung.Mandant;
					}
					else
					{
						// A new record created by a user who is not a global administrator
						// defaults to the Mandant scope.
						if (DbEntry != null && DbEntry.ID == 0 && !IdentityManager.User.IsGlobalAdmin) _GruppenZuordnung = GruppenZuordnung.Mandant;
					}
				}

				return _GruppenZuordnung;
			}
			set
			{
				// While locked, the incoming value is dropped, but the notifications below still
				// fire so that bound controls re-read the unchanged value.
				if (!GruppenZuordnungLocked)
				{
					_GruppenZuordnung = value;
					// Lets each assignment row update after the scope changed.
					foreach (var auftrag in Filterzuordnungen) auftrag.Refresh();
				}
				Changed(nameof(GruppenZuordnung));
				Changed(nameof(GruppenZuordnungOrdered));
				Changed(nameof(GruppenZuordnungLocked));
				Changed(nameof(GruppenZuordnungLockedVisibility));
				Changed(nameof(AuftraegeVisible));
				Changed(nameof(StandorteVisible));
				Changed(nameof(MandantenVisible));
				Changed(nameof(AdditionalSettingsLabelText));
				Changed(nameof(AdditionalSettingsLabelVisibility));
			}
		}

		public struct TnClass
		{
			public NameType TnName;
			private string _Auftrag;

			public string Name { get { return TnName.ToString(NameType.NameFormat.NachnameVorname); } }
			public int PersonID;
			public int? TeilnahmeverlaufID;

			public string Auftrag { readonly get => _Auftrag; set { _Auftrag = value; } }
		}

		/// <summary>
		/// Member list for static groups; the setter keeps it non-null.
		/// </summary>
		private IEnumerable<TnClass> _Tn = Array.Empty<TnClass>();
		public IEnumerable<TnClass> Tn
		{
			get
			{
				// Dynamic groups rebuild the list from DynamicMitglieder on every read, so a value
				// passed to the setter is not used then.
				if (IsDynamicGroup)
				{
					var TnAnzahl = (DynamicMitglieder).Select(x =>
					{
						return new TnClass
						{
							PersonID = x.PersonId,
							TeilnahmeverlaufID = x.TeilnahmeId,
							TnName = x.Name,
							Auftrag = x.Auftrag,
						};
					}).ToArray();
						
					return TnAnzahl;
				}
				
				return _Tn;
			}
			set
			{
				// Null becomes an empty array so Tn2 and TnCount can enumerate it.
				_Tn = value ?? Array.Empty<TnClass>();
				Changed(nameof(Tn));
				Changed(nameof(TnCount));
			}
		}

		public IEnumerable<TnClass> Tn2
		{
			get
			{ 
				// Collapses entries per person. Example: person 12 appearing with Auftrag "B" and
				// "A" becomes one entry with Auftrag "A\nB"; TeilnahmeverlaufID is left null.
				return Tn.GroupBy(t => t.PersonID)
					.Select(Group => new TnClass
					{
						PersonID = Group.Key,
						TnName = Group.First().TnName,
						Auftrag = string.Join("\n", Group.OrderBy(x => x.Auftrag).Select(x => x.Auftrag)),
					})
					.ToArray();
			}
		}

		public int? TnCount
		{
			get
			{
				// Counts distinct persons, not entries: entries for persons 4, 4 and 9 give 2.
				return Tn?.Select(tn => tn.PersonID).Distinct().Count();
			}
		}

		public string Zuordnungen
		{
			get
			{
				return _Zuordnungen;
			}
			set
			{
				_Zuordnungen = value;
				Changed(nameof(Zuordnungen));
			}
		}

		public TechDatenType TechDaten
		{
			get
			{
				return DbEntry?.TechDaten;
			}
		}

		public bool IsDynamicGroup
		{
			get
			{
				return DbEntry?.IstDynamischerFilter ?? false;
			}
			set
			{
				// Requires DbEntry; after notifying, it invokes the DynamicGroupChanged callback
				// if one is set.
				DbEntry.IstDynamischerFilter = value;
				Changed(nameof(IsDynamicGroup));
				DynamicGroupChanged?.Invoke();
			}
		}

		public Type PersonenType
		{
			get
			{				
				// The nullable cast lets a missing record fall through to the default case, which
				// returns null.
				switch ((GruppenArt?) DbEntry?.KategorieArt)
				{
					case GruppenArt.Lernende:
						return typeof(DynGruppenTn);
					case GruppenArt.Fälle:
						return typeof(DynGruppenFl);
					case GruppenArt.Mitarbeitende:
						return typeof(DynGruppenMa);
					case GruppenArt.Mitglieder:
						return typeof(DynGruppenMg);
					default:
						return null;
				}
			}
		}

		public string PersonFilterString
		{
			get
			{
				if (DbEntry == null) return string.Empty;

				return DbEntry.Filterbedingungen;
			}
			set
			{
				// Requires DbEntry; clears the parsed cache first so that dependents re-read the
				// new text.
				DbEntry.Filterbedingungen = value;
				_PersonFilter = null;
				Changed(nameof(IsDynamicGroup));
				Changed(nameof(DynamicMitglieder));
				Changed(nameof(Tn));
				Changed(nameof(TnCount));
				Changed(nameof(PersonFilterString));
				Changed(nameof(PersonFilter));
			}
		}

		public IEnumerable<GruppenTnViewModel> DynamicMitglieder
		{
			get
			{
				if (IsDynamicGroup)
				{
					// Looks the source up again when none is cached yet, or when the cached one
					// was built for an unsaved record that now has an ID.
					if (gruppe == null || (gruppe.ID == 0 && ID != 0))
					{
						// Unsubscribes from the old source before replacing it, so that source no
						// longer triggers ReceiveWeakEvent.
						if (gruppe != null) PropertyChangedEventManager.RemoveListener(gruppe, this, string.Empty);
						gruppe = DynGruppen.Gruppen().FirstOrDefault(x => x.ID == ID);
						if (gruppe == null)
						{
							// If no existing group has this ID, one is built from the record; its
							// order and site lists are lazy queries over DbEntry.Filterzuordnung.
							gruppe =
								new DynGruppen
								{
									Bezeichnung = Bezeichnung,
									Filterbedingungen = PersonFilterString,
									Art = DbEntry.KategorieArt,
									Aufträege = DbEntry.Filterzuordnung.Where(z => z.AuftragID.HasValue).Select(z => z.AuftragID.Value),
									Standorte = DbEntry.Filterzuordnung.Where(z => z.StandortID.HasValue).Select(z => z.StandortID.Value),
								};
						}

						// An empty property name subscribes to every property change of the
						// source.
						PropertyChangedEventManager.AddListener(gruppe, this, string.Empty);
					}

					if (gruppe != null)
					{
						IEnumerable<GruppenTnViewModel> result = Array.Empty<GruppenTnViewModel>();

						// Pushes the current editor state (filter text, and order and site ids
						// from Filterzuordnungen rather than the stored record) on every read, so
						// unsaved edits shape the member list.
						gruppe.OverwriteFilterbedingung = PersonFilterString;
						gruppe.OverwriteAufträge = Filterzuordnungen.Where(x => x.AuftragID.HasValue).Select(x => x.AuftragID.Value).ToArray();
						gruppe.OverwriteStandorte = Filterzuordnungen.Where(x => x.StandortID.HasValue).Select(x => x.StandortID.Value).ToArray();

						// A KategorieArt outside these four cases leaves the result empty.
						switch ((GruppenArt) DbEntry.KategorieArt)
						{
							case GruppenArt.Lernende:
								var tnrss = gruppe.Teilnehmer.Select(x => new GruppenTnViewModel
								{
									PersonId = x.Id,
									TeilnahmeId = x.TvId,
									Status = x.Status,
									MandantID = x.MandantenId,
									Name = x.NameType,
									Auftrag = x.Maßnahmekurzname,
									AuftragID = x.AuftragId,
									StandortID = x.StandortId,
									RowNumberColumWidth = RowNumberColumWidth.Value,
								}).ToArray();
								result = tnrss;
								break;
							case GruppenArt.Fälle:
								result = gruppe.Fälle.Select(x => new GruppenTnViewModel
								{
									PersonId = x.Id,
									TeilnahmeId = x.TvId,
									Status = x.Status,
									MandantID = x.MandantenId,
									NameString = x.Fallbezeichnung,
									Auftrag = x.Auftrag,
									AuftragID = x.AuftragId,
									StandortID = x.StandortId,
									RowNumberColumWidth = RowNumberColumWidth.Value,
								}).ToArray();
								break;
							case GruppenArt.Mitarbeitende:
								result = gruppe.Mitarbeiter.Select(x => new GruppenTnViewModel
								{
									PersonId = x.Id,
									TeilnahmeId = x.TvId,
									Status = x.Status,
									MandantID = x.MandantenId,
									Name = x.NameType,
									StandortID = x.StandortId,
									RowNumberColumWidth = RowNumberColumWidth.Value,
								}).ToArray();
								break;
							case GruppenArt.Mitglieder:
								result = gruppe.Mitglieder.Select(x => new GruppenTnViewModel
								{
									PersonId = x.Id,
									MandantID = x.MandantenId,
									Name = x.NameType,
									RowNumberColumWidth = RowNumberColumWidth.Value,
								}).ToArray();
								break;
						}

						if (IsDynamicGroup)
						{
							return result;
						}
					}
				}

				// Non-dynamic groups get null here; Members uses FinalizedMembers for them
				// instead.
				return null;
			}
		}

		internal void FinalizeLoadedMembers()
		{
			FinalizedMembers.Clear();
			// Groups the loaded rows by person and participation pair.
			foreach (var grp in (from x in MitgliederMandant group x by new { x.PersonId, x.TeilnahmeId } into grp select grp).ToArray())
			{
				if (grp.Count() > 1)
				{
					// Keeps the row with the latest Zeitraum.Von and hands it all rows of the
					// pair; of three rows, only the newest is added.
					var members = grp.OrderByDescending(x => x.Zeitraum.Von).ToArray();
					var first = members.First();
					first.ApplyAssociatedMembers(members);
					FinalizedMembers.Add(first);
				}
				else FinalizedMembers.Add(grp.Single());
			}
			// Members switches to this collection for static groups, so bindings must re-read it.
			RaisePropertyChanged(nameof(Members));
		}

		/// <summary>
		/// Names of DynGruppen properties whose change means the member list changed.
		/// </summary>
		private static readonly string[] GroupsWithCount = new string[] { nameof(DynGruppen.Teilnehmer), nameof(DynGruppen.Fälle), nameof(DynGruppen.Mitarbeiter), nameof(DynGruppen.Mitglieder) };

		/// <summary>
		/// Returns true for any property-change event, whether or not the property name is handled,
		/// and false for every other event type.
		/// </summary>
		public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
		{
			if (e is PropertyChangedEventArgs args)
			{
				if (GroupsWithCount.Contains(args.PropertyName))
				{
					Changed(nameof(DynamicMitglieder));
					Changed(nameof(Tn));
					Changed(nameof(TnCount));
				}
				else if (string.CompareOrdinal(nameof(gruppe.IsBusy), args.PropertyName) == 0)
				{
					Changed(nameof(IsDynamicBusy));
				}

				return true;
			}

			return false;
		}

		public CriteriaOperator PersonFilter
		{
			get
			{
				if (_PersonFilter == null)
				{
					// Empty or whitespace filter text yields null, and nothing is cached then.
					if (string.IsNullOrWhiteSpace(PersonFilterString))
					{
						return null;
					}

					_PersonFilter = CriteriaOperator.Parse(PersonFilterString);
				}

				return _PersonFilter;
			}
			set
			{
				// Compares serialized text, so a different but equivalent criteria object causes
				// no update.
				var sPersonFilter = value.LegacyToString();
				if (PersonFilterString != sPersonFilter)
				{
					// The PersonFilterString setter clears _PersonFilter, so the new object must
					// be stored after that call or it would be lost.
					PersonFilterString = sPersonFilter;
					_PersonFilter = value;
					// Reading DynamicMitglieder pushes the new filter into the cached source
					// before the notifications go out; the result is not used.
					var tnsd = DynamicMitglieder;
					Changed(nameof(PersonFilter));
					Changed(nameof(DynamicMitglieder));
					Changed(nameof(Tn));
					Changed(nameof(TnCount));
				}
			}
		}

		public void UpdateMitgliederIfDynamic()
		{
			if (IsDynamicGroup)
			{
				Changed(nameof(DynamicMitglieder));
			}
		}

		public bool IsDynamicBusy
		{
			get
			{
				if (IsDynamicGroup)
				{
					// False until a dynamic source has been created.
					return gruppe?.IsBusy ?? false;
				}
				else
				{
					return false;
				}
			}
		}

		public bool IsDynamicEnabled
		{
			get
			{
				return App.ClientDbSettings.DynamicGroupsEnabled;
			}
		}

		public GridColumnWidth RowNumberColumWidth
		{
			get { return GetValue<GridColumnWidth>(nameof(RowNumberColumWidth)); }
			set { SetValue(value, RowNumberColumWidthChanged, nameof(RowNumberColumWidth)); }
		}

		private void RowNumberColumWidthChanged()
		{
			// Only pixel widths are passed on to the rows as numbers.
			if (RowNumberColumWidth.UnitType == GridColumnUnitType.Pixel)
			{
				foreach (var row in Members)
				{
					row.SetRowNumberColumWidth(RowNumberColumWidth.Value);
				}
			}
		}

		protected override bool ChangeTrackingEnabled
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Requires DbEntry to be set.
		/// </summary>
		public GruppenArt KategorieArt => (GruppenArt) DbEntry.KategorieArt;

		/// <summary>
		/// Returns the stored field as is, without the lazy derivation that the GruppenZuordnung
		/// getter performs.
		/// </summary>
		public GruppenZuordnung Art => _GruppenZuordnung;

		/// <summary>
		/// A display name paired with a scope value.
		/// </summary>
		public struct Gruppenzuordnungsart
		{
			public string Name { get; set; }
			public GruppenZuordnungOrdered Value { get; set; }
		}
	}
}

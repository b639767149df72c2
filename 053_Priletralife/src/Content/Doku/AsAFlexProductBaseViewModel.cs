/*
 * Builds and maintains the view of one participant's AsaFlex services and contingents for a single
 * product. LoadDataAsync takes the parent from the navigation parameter. LoadLeistungenAsync
 * queries the services, the persons they reference, frozen entries and events.
 * UpdateLeistungenView sorts them into contingent and service view models, fills gaps with virtual
 * monthly contingents, and rebuilds Items, EmawKontingente and Kontingente. Action commands drive
 * add, single edit, multi-edit and delete; the update and deletion callbacks then re-link services
 * to groups and recalculate Soll/Ist. SpecificParent must be set by a load before formatting,
 * editing or creating items.
 */
using Priletra.life.Content.Doku.Leistungserfassung;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.ConditionalFormatting;
using DevExpress.Xpf.Grid;
using Priletra.life.Content.Auftrag.AsA;
using Priletra.life.Content.Auftrag.Asa;
using Priletra.life.Content.Properties;
using Priletra.life.Controls;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Extensions;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Managers;
using Priletra.life.WS.AsA;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Components.GridControl;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.Messages;
using Priletra.life.managers;
using Raldero.Components;
using Raldero.Components.UI;
using Raldero.Types.Enums;
using Priletra.common;
using Microsoft.EntityFrameworkCore;

namespace Priletra.life.Content.Doku
{
#pragma warning disable RCS1154, RCS1018, RCS1213
	/// <summary>
	/// Subclasses supply ProductId, the display name and the two view model factories. Type checks
	/// against SbbLeistungenViewModel, SufLeistungenViewModel, UbLeistungenViewModel and
	/// OtherLeistungenViewModel switch filters, flags and wording in the shared code.
	/// </summary>
	public abstract class AsaFlexProductBaseViewModel : LeistungenPersonViewModel
	{
		/// <summary>
		/// Holds every non-contingent service loaded by UpdateLeistungenView, whether grouped or
		/// not. It is cleared on each reload and kept in step by the add and delete callbacks.
		/// UpdateGroupRelations rebuilds group membership from this list, so a service missing here
		/// drops out of every group on the next rebuild.
		/// </summary>
		private List<AsaFlexLeistungPersonViewModel> TnLeistungen = new List<AsaFlexLeistungPersonViewModel>();

		/// <summary>
		/// Products for the order's Sbb and Suf product ids, loaded with their changes and without
		/// tracking in LoadLeistungenAsync; null until the first load.
		/// </summary>
		public ProduktViewModel[] Produkte { get; set; }
		/// <summary>
		/// Used as the product filter in LoadLeistungenAsync, for generating virtual contingents,
		/// and as ProduktId on every service created through CreateNewLeistungViewModel.
		/// </summary>
		public abstract int? ProductId { get; }

		public bool IsSbbView => this is SbbLeistungenViewModel;
		public bool IsSufView => this is SufLeistungenViewModel;

		/// <summary>
		/// One shared time unit, passed to every group and delta created here. It is told whether
		/// this is the Suf view, and its second callback reloads through LoadData.
		/// </summary>
		public AsaTimeUnitViewModel Unit { get; }

		public Visibility IsEmawVisibility => (SpecificParent?.IsEmaw == true).ToVisibility();
		/// <summary>
		/// True only when the parent is an EMAW measure and at least one EMAW group is in
		/// ActionRequired; false when the parent or the collection is null.
		/// </summary>
		public bool HasIncompleteEmawRequests => SpecificParent?.IsEmaw == true && EmawKontingente?.Any(x => x.ActionState == ContingentGroupState.ActionRequired) == true;
		public Visibility HasIncompleteEmawRequestsVisibility => this.HasIncompleteEmawRequests.ToVisibility();

		/// <summary>
		/// Root entries (no OriginalLeistungId) that carry an initial or reaction event id. The
		/// whole collection is replaced by UpdateEmawView, and single groups are added by the
		/// multi-edit and add callbacks.
		/// </summary>
		public ObservableCollection<AsaFlexTnKontingentGroupViewModel> EmawKontingente { get => this.GetValue<ObservableCollection<AsaFlexTnKontingentGroupViewModel>>(); private set => this.SetValue(value); }
		public AsaFlexTnKontingentGroupViewModel SelectedEmawItem { get => GetValue<AsaFlexTnKontingentGroupViewModel>(); set => SetValue(value); }

		/// <summary>
		/// Groups built per CoSachId from entries of Art PersonenbezogenMediatorenstundenAsaFlex.
		/// Replaced on each load by UpdateKontingenteView, and searched together with the groups in
		/// Items whenever services are assigned.
		/// </summary>
		public ObservableCollection<AsaFlexTnKontingentGroupViewModel> Kontingente { get => GetValue<ObservableCollection<AsaFlexTnKontingentGroupViewModel>>(); private set => SetValue(value); }
		public LeistungBaseViewModel SelectedKontingent { get => GetValue<LeistungBaseViewModel>(); set => SetValue(value); }
		/// <summary>
		/// Set from NavigationParameter at the start of LoadDataAsync. Most members dereference it
		/// without a null check, so they need a completed load first.
		/// </summary>
		public AsaFlexLeistungenPersonViewModel SpecificParent { get => GetValue<AsaFlexLeistungenPersonViewModel>(); set => SetValue(value); }

		public override string GroupDisplayName => KontingentDisplayName;
		public abstract string KontingentDisplayName { get; }

		/// <summary>
		/// Items holds both contingent groups and services; a service sitting directly in Items is
		/// one whose start no group period covered.
		/// </summary>
		public bool HasUngroupedLeistungen => Items.OfType<AsaFlexLeistungPersonViewModel>().Any();
		public Visibility HasUngroupedLeistungenVisibility => HasUngroupedLeistungen.ToVisibility();

		internal abstract AsaFlexLeistungPersonViewModel CreateTnLeistungViewModel(Leistungen Item, LeistungParameters Parameters);
		internal abstract AsaFlexTnKontingentViewModel CreateTnKontingentViewModel(Leistungen Item, LeistungParameters Parameters);

		/// <summary>
		/// Replaces FormatConditions with four grid rules. Standard services without a contingent
		/// group get a whole-row highlight. SollIstRate turns yellow below the order's minimum
		/// quota and red above the maximum. The overbooked rate turns red above the maximum minus
		/// one, so with a maximum of 100 it is red from values above 99. Reads
		/// SpecificParent.Order, so it runs inside LoadDataAsync after SpecificParent is set.
		/// </summary>
		private void InitializeFormatConditions()
		{
			var redFormat = new Format() { Foreground = App.GetBrush("QlRedDark") };
			var yellowFormat = new Format() { Foreground = App.GetBrush("QlYellowDark") };

			FormatConditions = new ObservableCollection<FormatConditionModel>(new FormatConditionModel[] {
				new FormatConditionModel("Bezeichnung") {
					Expression = "[HasKontGroup] = False And [IsStandardLeistung] = True", PredefinedFormatName = "LightRedFillWithDarkRedText", ApplyToRow = true
				},
				new FormatConditionModel("SollIstRate") {
					ValueRule = ConditionRule.Less, Value1 = this.SpecificParent.Order.Properties.AsaTnMinQuotaPercent, Format = yellowFormat
				},
				new FormatConditionModel("SollIstRate") {
					ValueRule = ConditionRule.Greater, Value1 = this.SpecificParent.Order.Properties.AsaTnMaxQuotaPercent, Format = redFormat
				},
				new FormatConditionModel("SollIstÜberbuchtRate") {
					ValueRule = ConditionRule.Greater, Value1 = this.SpecificParent.Order.Properties.AsaTnMaxQuotaPercent - 1, Format = redFormat
				}
			});
		}

		/// <summary>
		/// Kontingente starts empty so bindings have a collection before the first load;
		/// EmawKontingente and Items stay unset until UpdateLeistungenView.
		/// </summary>
		public AsaFlexProductBaseViewModel(LeistungenPageViewModel parent) : base(parent)
		{
			Unit = new AsaTimeUnitViewModel(() => this.IsSufView, () => { this.LoadData(); });
			Kontingente = new ObservableCollection<AsaFlexTnKontingentGroupViewModel>();
		}


		/// <summary>
		/// EDITKONT is allowed for a selected contingent unless it is an EMAW contingent without
		/// IsNotEmaw. DELKONT is allowed only for standard services. Unknown parameters fall back
		/// to the base rules.
		/// </summary>
		internal override bool ActionCommandCanExecute(string Parameter)
		{
			return Parameter switch
			{
				"EDITEMAW" => SelectedEmawItem != null,
				"EDITKONT" => SelectedKontingent != null && (!SelectedKontingent.IsEmawKontingent || SelectedKontingent.IsNotEmaw),
				"ADDGROUP" => true,
				"DELGROUP" => SelectedKontingent != null,
				"DELKONT" => SelectedKontingent != null && SelectedKontingent.IsStandardLeistung,
				_ => base.ActionCommandCanExecute(Parameter),
			};
		}

		internal override void ActionCommandExecuted(string Parameter)
		{
			switch (Parameter)
			{
				case "ADDGROUP":
				{
					// Manual contingents are not intended for EMAW measures. Any answer other than
					// "Fortfahren" aborts.
					if (SpecificParent?.IsEmaw == true)
					{
						if (Msg.Show("Leistungen", "Neues Kontingent", "Das Anlegen eines Kontingents ist bei Maßnahmen, die die Elektronische Maßnahmeabwicklung (EMAW) unterstützen, nicht vorgesehen. Die Kontingente sollten durch die BA an den Träger übermittelt werden (Meldung Begleitungsstunden).<br><br>In Ausnahmefällen kann eine manuelle Anlage des Kontingents sinnvoll sein. Prüfen Sie, ob dies in diesem Fall so ist.", new MsgCustomButtons { Button1Content = "Fortfahren", Button2Content = "Abbrechen", MsgButtons = MsgButtons.Custom }, MsgIcons.Info) != MsgResult.Button1)
							return;
					}

					// Starts adding an empty group of Art PersonenbezogenMediatorenstundenAsaFlex;
					// the item itself is built by CreateNewLeistungViewModel.
					StartAdd(Leistungsart.PersonenbezogenMediatorenstundenAsaFlex, null, true);
					break;
				}
				case "EDITEMAW":
				{
					StartEdit(SelectedEmawItem);
					break;
				}
				case "EDITKONT":
				{
					// The selection is copied to a local so the save action below still refers to
					// the item that was opened, even if SelectedKontingent changes meanwhile.
					var kontingentToEdit = SelectedKontingent;

					// Clears any save choice left over from an earlier save before the edit
					// starts.
					if (kontingentToEdit is AsaFlexTnKontingentViewModel asaFlexTnKont)
						asaFlexTnKont.InitialSaveAction = InitialSaveAction.None;

					StartEdit(kontingentToEdit, action: db =>
					{
						// For contingents that are not AsaFlex2024, the save recomputes
						// LbrAnzahlAbs as the month count GetTotalMonths returns for the period.
						if (!this.SpecificParent.IsAsaFlex2024)
							kontingentToEdit.LbrAnzahlAbs = kontingentToEdit.Zeitraum.GetTotalMonths();

						return Task.CompletedTask;
					});
					break;
				}
				case "EDIT":
				{
					// Multi-edit applies only when more than one row is selected, every selected
					// row is a group, and this is not the Other view. multiEditItems is collected
					// in every case and is also what the edit dialog receives.
					var editMultiple = this.SelectedItems.Count > 1 && this.SelectedItems.All(x => x.IsGruppe) && this is not OtherLeistungenViewModel;
					var multiEditItems = this.SelectedItems.OfType<AsaFlexTnKontingentGroupViewModel>().ToList();

					if (editMultiple)
					{
						// Periods are sorted by start, so the first gives the overall start and
						// the last the end. Both are read with .Value, so every period needs a
						// start and the latest-starting one needs an end.
						var sortedTimespans = multiEditItems.Select(x => x.Zeitraum).OrderBy(x => x.Von).ToArray();

						var startDate = (sortedTimespans.First().Von.Value);
						var endDate = (sortedTimespans.Last().Bis.Value);

						// Aborts the whole edit when the periods leave a gap or any selected group
						// is read-only.
						if (!CheckMultiEditPrerequisites(multiEditItems.ToArray(), sortedTimespans, startDate, endDate))
							break;
					}

					// The primary selection is edited in the dialog; its duration and note are
					// then carried to the selected groups in the save action.
					var itemToEdit = this.SelectedItem;
					if (itemToEdit is AsaFlexTnKontingentViewModel asaFlexTnKont)
						asaFlexTnKont.InitialSaveAction = InitialSaveAction.None;

					StartEdit(itemToEdit, action: async db =>
					{
						// Captured before the early returns. Save chosen in BeforeUpdate stores
						// the change without flagging pending contingent changes and without
						// creating an EMAW request below.
						var isInitialSaveOnly = itemToEdit is AsaFlexTnKontingentViewModel kontingentItem && kontingentItem.InitialSaveAction == InitialSaveAction.Save;

						var additionalItems = multiEditItems.ToArray();
						// Returns when the selection holds no groups or when DauerWert did not
						// change; only duration and note are propagated below.
						if (!additionalItems.Any())
							return;

						if (!itemToEdit.AnyPropertyChanged("DauerWert"))
							return;

						// Groups with Id 0 are virtual months. Stored groups get a new delta,
						// while virtual ones have their newest delta overwritten in place.
						var localItems = additionalItems.Where(x => x.Id != 0).ToArray();
						var virtualItems = additionalItems.Except(localItems).ToArray();

						var updatedRelatedEntities = new List<AsaFlexTnKontingentViewModel>();

						var newDauer = itemToEdit.DauerWert;
						var newDauerStd = itemToEdit.DauerStunden;
						var newNote = itemToEdit.Bemerkungen;

						foreach (var item in localItems)
						{
							// The deltas newest first by creation date; the newest serves as
							// template for the new delta.
							var changelog = item.Deltas.OrderByDescending(x => x.TechDaten.ErstelltDatum).ToArray();

							var template = changelog.First();

							var newDelta = DuplicateDelta(template);

							// The new delta enters data clearance with the new duration and note.
							// Clearing OriginalLeistungId makes it a root entry.
							newDelta.State = ContingentState.InDataClearance;
							newDelta.DauerWert = newDauer;
							newDelta.Bemerkungen = newNote;

							newDelta.OriginalLeistungId = null;

							// Pending changes are flagged only when the change is meant to be
							// sent, not for Save.
							if (!isInitialSaveOnly)
								newDelta.HasPendingKontingentChanges = true;

							// Saved first so newDelta.Id exists before the older entries are
							// linked to it.
							await UpdateItemAsync(newDelta);

							updatedRelatedEntities.Add(newDelta);

							foreach (var itemToReplace in changelog)
							{
								// Every older entry is pointed at the new delta through
								// OriginalLeistungId. Those with no state, or a state outside
								// NotAcceptableStatus, also become RejectedAsaFlex2024 and lose
								// their pending flag. Entries already in one of those statuses
								// keep their state.
								if (!itemToReplace.State.HasValue || !AsaHelper.NotAcceptableStatus.Contains(itemToReplace.State.Value))
								{
									itemToReplace.State = ContingentState.RejectedAsaFlex2024;
									itemToReplace.HasPendingKontingentChanges = false;
								}

								itemToReplace.OriginalLeistungId = newDelta.Id;

								await UpdateItemAsync(itemToReplace);

								updatedRelatedEntities.Add(itemToReplace);
							}

							// Rebinds the group to the new delta's entity and drops its unsaved
							// edits. The delta then goes to the head of the history, matching the
							// newest-first order used elsewhere.
							item.OriginalItem = newDelta.OriginalItem;
							item.RestoreOriginalValues();

							item.Deltas.Insert(0, newDelta);
						}

						foreach (var item in virtualItems)
						{
							// Virtual groups get no new delta: their newest delta takes the new
							// values and is saved directly.
							var changeLog = item.Deltas.OrderByDescending(x => x.TechDaten.ErstelltDatum).ToArray();
							var lastDelta = changeLog.First();

							lastDelta.State = ContingentState.InDataClearance;
							lastDelta.DauerWert = newDauer;
							lastDelta.Bemerkungen = newNote;

							if (!isInitialSaveOnly)
								lastDelta.HasPendingKontingentChanges = true;

							await UpdateItemAsync(lastDelta);

							// Here the group itself, not the delta, goes into the list handed to
							// UpdateVisibleContingents.
							updatedRelatedEntities.Add(item);

							item.OriginalItem = lastDelta.OriginalItem;
							item.RestoreOriginalValues();
						}

						// For EMAW measures, a change that is to be sent also creates one EMAW
						// request group, spanning from the earliest start to the latest end of the
						// selected groups.
						if (this.SpecificParent.IsEmaw && !isInitialSaveOnly)
						{
							itemToEdit.HasPendingKontingentChanges = true;

							var startDate = additionalItems.Min(x => x.Zeitraum.Von);
							var endDate = additionalItems.Max(x => x.Zeitraum.Bis);

							var newEmawKont = LeistungenManager.Instance.CreateTnKontingent(itemToEdit.TeilnahmeverlaufId.Value, itemToEdit.ProduktId, newEmawEntryAction: x =>
							{
								x.Art = (int)Leistungsart.PersonenbezogenMediatorenstundenAsaFlex;
								x.Zeitraum = new ZeitraumType(startDate, endDate);
								x.Bezeichnung = AsaHelper.GenerateTnContingentName(x.Zeitraum) + " (von Träger)";
							});

							var newEmawItem = (AsaFlexTnKontingentGroupViewModel)this.CreateNewLeistungViewModel(Leistungsart.PersonenbezogenMediatorenstundenAsaFlex, newEmawKont.OriginalItem);

							newEmawItem.DauerEinheit = AufwandEinheiten.Minuten;
							// With a product, the request carries the edited hour value once.
							// Without a product it is multiplied by the number of selected groups,
							// so 10 over 3 groups gives 30.
							newEmawItem.DauerWert = itemToEdit.ProduktId != null ? newDauerStd : (newDauerStd * additionalItems.Length);

							newEmawItem.State = ContingentState.InDataClearance;
							newEmawItem.HasPendingKontingentChanges = true;

							// Runs after the request is saved. It restores the request's first
							// delta, stamps that delta's Id as ChangeRequestId on the highest-Id
							// delta of every selected group, and shows the request in
							// EmawKontingente. Those deltas are saved by the following loop, which
							// must therefore run after this save.
							await UpdateItemAsync(newEmawItem, (x, isAdd) =>
							{
								var emawGroupItem = (AsaFlexTnKontingentGroupViewModel)x;
								var emawDelta = emawGroupItem.Deltas.First();

								emawDelta.RestoreOriginalValues();

								foreach (var otherItems in additionalItems)
								{
									otherItems.Deltas.OrderByDescending(y => y.Id).First().ChangeRequestId = emawDelta.Id;
								}

								EmawKontingente.Add(emawGroupItem);
							});

							foreach (var addItem in additionalItems)
							{
								var delta = addItem.Deltas.OrderByDescending(x => x.Id).First();
								await UpdateItemAsync(delta);

								addItem.OriginalItem = delta.OriginalItem;
								addItem.RestoreOriginalValues();

								updatedRelatedEntities.Add(addItem);
							}


							// The request joins the list handed to the edit view model through
							// multiEditItems.
							multiEditItems.Add(newEmawItem);
						}

						// Refreshes the visible groups that correspond to the saved deltas and
						// groups.
						UpdateVisibleContingents(updatedRelatedEntities.ToArray());
					}, multiEditItems: multiEditItems);
					break;
				}
				case "DELKONT":
				{
					// The selected contingent goes through StartDelete, which does the checks and
					// the confirmation; DELGROUP below does the same.
					StartDelete(new LeistungBaseViewModel[] { SelectedKontingent });
					break;
				}
				case "DELGROUP":
				{
					StartDelete(new LeistungBaseViewModel[] { SelectedKontingent });
					break;
				}
				default:
				{
					base.ActionCommandExecuted(Parameter);
					break;
				}
			}
		}

		internal AsaFlexTnKontingentDeltaViewModel DuplicateDelta(AsaFlexTnKontingentViewModel template)
		{
			// Sbb and Ub templates take the target total in hours, all others the UE target total.
			// A missing value becomes 0 and a missing LbrAnzahl becomes -1.
			var newDauer = template.IsSbb || template.IsUb ? template.GesamtDauerStundenSoll ?? 0 : template.GesamtDauerUESoll ?? 0;

			// The manager builds the delta from the template's entity; the Art, flags, name, group
			// size and unit are copied afterwards.
			var newDelta = LeistungenManager.Instance.CreateTnKontingentDelta(template.OriginalItem, newDauer, template.LbrAnzahl ?? -1);

			newDelta.Art = template.Art;
			newDelta.IsSbb = template.IsSbb;
			newDelta.IsSuf = template.IsSuf;
			newDelta.Bezeichnung = template.Bezeichnung;
			newDelta.Gruppengröße = template.Gruppengröße;
			newDelta.Unit = template.Unit;

			return newDelta;
		}

		/// <summary>
		/// Walks month by month from startDate and checks that every step lies in some selected
		/// period; the first gap ends the walk with a failure. With periods for January and March,
		/// 15 Jan is covered, but the next step, 1 Feb, lies in neither, so the check fails. A date
		/// equal to endDate is not tested, because the loop runs only while currentDate &lt;
		/// endDate.
		/// </summary>
		private static bool CheckMultiEditPrerequisites(AsaFlexTnKontingentGroupViewModel[] items, ZeitraumType[] timespans, DateTime startDate, DateTime endDate)
		{
			var currentDate = startDate;

			var dateIsContained = false;

			do
			{
				dateIsContained = timespans.Any(x => x.Contains(currentDate));

				if (!dateIsContained)
					break;

				// A date already on the 1st just moves one month ahead; any other date first snaps
				// to the 1st of its month, so 15 Jan becomes 1 Feb.
				currentDate = (currentDate.Day == 1 ? currentDate : DateTimeHelper.FirstDayInMonth(currentDate)).AddMonths(1);
			} while (currentDate < endDate);

			if (!dateIsContained)
			{
				Msg.Show("Leistungen", "Voraussetzungen nicht erfüllt", "Die ausgewählten Kontingente sind nicht zusammenhängend." + "<br/><br/>" +
				                                                        "Die Zeiträume dürfen keine Unterbrechung aufweisen. Ändern Sie ihre Auswahl entsprechend ab und wiederholen Sie den Vorgang." + "<br/><br/>" +
				                                                        "Der Vorgang wird nun abgebrochen.", MsgButtons.Ok);
				return false;
			}

			// Second rule: the selection may hold no read-only group. The message text is chosen
			// by SelectCase from the count and names the group by its Bezeichnung in the single
			// case.
			var readOnlyItems = items.Where(x => x.IsReadOnly).ToArray();
			var readOnlyCount = readOnlyItems.Length;

			if (readOnlyCount != 0)
			{
				Msg.Show("Leistungen", "Voraussetzungen nicht erfüllt", $"{readOnlyCount.SelectCase("", $"Das Kontingent '{readOnlyItems[0].Bezeichnung}' ist", "{} Kontingente der Auswahl sind")} schreibgeschützt." + "<br/><br/>" +
				                                                         "Die Auswahl darf keine Kontingente mit Schreibschutz beinhalten. Ändern Sie ihre Auswahl entsprechend ab und wiederholen Sie den Vorgang." + "<br/><br/>" +
				                                                         "Der Vorgang wird nun abgebrochen.", MsgButtons.Ok);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Order matters: SpecificParent, Parent and OrderUeMinutes must come from the navigation
		/// parameter before the format rules and the queries use them. An open bound (MinValue or
		/// MaxValue) becomes a null filter. The end is widened to the last second of its day, so 31
		/// March becomes 31 March 23:59:59.
		/// </summary>
		internal override async Task LoadDataAsync(LoadEventMessage data)
		{
			this.SpecificParent = (AsaFlexLeistungenPersonViewModel)this.NavigationParameter;
			this.Parent = this.SpecificParent.Parent;
			this.OrderUeMinutes = this.SpecificParent.OrderUeMinutes;

			var filterFrom = SpecificParent.Period.Start == DateTime.MinValue ? null : (DateTime?)SpecificParent.Period.Start;
			var filterTo = SpecificParent.Period.End == DateTime.MaxValue ? null : (DateTime?)SpecificParent.Period.End.Date.AddDays(1).AddSeconds(-1);

			this.InitializeFormatConditions();

			// One short-lived context per load; every query in LoadLeistungenAsync runs untracked.
			using var db = ConnectionManager.NewDataContext();

			var (loadedLeistungen, persons, frozenEntries, ereignisse) = await LoadLeistungenAsync(db, filterFrom, filterTo);

			this.UpdateLeistungenView(loadedLeistungen, persons, frozenEntries, ereignisse, filterFrom, filterTo);
			this.UpdateViewState();
		}

		private void UpdateViewState()
		{
			this.RaisePropertiesChanged("IsEmawVisibility", "HasIncompleteEmawRequests", "HasIncompleteEmawRequestsVisibility");
		}

		/// <summary>
		/// Returns the services, the staff and participants they reference, frozen entries, and
		/// referenced events. The database filter keeps non-deleted entries of this participation.
		/// The Other view takes all of them. The Ub view takes entries of the contingent products,
		/// or product-less entries of the two contingent Arts. Every view also takes entries of its
		/// own ProductId. Entries of Art PersonenbezogenMediatorenstundenAsaFlex skip the period
		/// filter; all others must overlap it.
		/// </summary>
		internal async Task<(Leistungen[] Leistungen, PersonenBase[] Persons, Leistungen[] FrozenEntries, Ereignisse[] Events)> LoadLeistungenAsync(QlDataContext db, DateTime? filterFrom, DateTime? filterTo)
		{
			// Only the Sbb and Suf products set on the order count as contingent products; unset
			// ones are dropped, so the array may be empty.
			var kontingentProductIds = new int?[] { this.SpecificParent.Order.Properties.AsaProductSbb, this.SpecificParent.Order.Properties.AsaProductSuf }.Where(x => x.HasValue).ToArray();

			this.Produkte = (await db.Produkte.OfType<Produkte>().Include("ProduktÄnderungen").AsNoTracking().Where(x => kontingentProductIds.Contains((int?)x.ID)).ToArrayAsync()).Select(x => new ProduktViewModel(x)).ToArray();

			bool isErrorView = this is OtherLeistungenViewModel;
			bool isUeView = this is UbLeistungenViewModel;

			var loadedLeistungenArray = await db.Leistungen.AsNoTracking().Include(x => x.Teilnahmeverlauf)
				.Where(x => x.TeilnahmeverlaufID.HasValue &&
				            x.TeilnahmeverlaufID == this.SpecificParent.Tnv.ID &&
				            x.TechDaten.Geloescht == false &&
				            (isErrorView ||
				             isUeView && (x.ProduktId.HasValue && kontingentProductIds.Contains(x.ProduktId.Value) ||
				                          !x.ProduktId.HasValue && (x.Art == (int)Leistungsart.Kindbezogen101 || x.Art == (int)Leistungsart.PersonenbezogenMediatorenstundenAsaFlex)) ||
				             x.ProduktId == this.ProductId) &&
				            (x.Art == (int)Leistungsart.PersonenbezogenMediatorenstundenAsaFlex ||
				             (!x.Zeitraum.Von.HasValue || !filterTo.HasValue || x.Zeitraum.Von.Value <= filterTo.Value) &&
				             (!x.Zeitraum.Bis.HasValue || !filterFrom.HasValue || x.Zeitraum.Bis.Value > filterFrom.Value)))
				.OrderBy(x => x.Zeitraum.Von)
				.ThenBy(x => x.Zeitraum.Bis)
				.ThenBy(x => x.ID)
				.ToArrayAsync();

			// Event ids come only from entries of Art PersonenbezogenMediatorenstundenAsaFlex,
			// from both the initial and the reaction reference; an id listed twice does not change
			// the Contains query.
			var ereignisIds = loadedLeistungenArray.Where(x => x.Art == (int)Leistungsart.PersonenbezogenMediatorenstundenAsaFlex && (x.EreignisIdIntial != null || x.EreignisIdReaktion != null))
				.ToArray();

			var eventIds = ereignisIds.Where(x => x.EreignisIdIntial != null).Select(x => x.EreignisIdIntial.Value).ToArray();

			eventIds = eventIds.Concat(ereignisIds.Where(x => x.EreignisIdReaktion != null).Select(x => x.EreignisIdReaktion.Value)).ToArray();

			var ereignisse = await db.Ereignisse.AsNoTracking().Where(x => eventIds.Contains(x.EreignisID)).ToArrayAsync();

			// Second filter, in memory. The Other view keeps entries of non-contingent Art, except
			// those for which IsOneMonth holds and that carry a contingent product. The other
			// views keep out-of-offer services, entries of Art
			// PersonenbezogenMediatorenstundenAsaFlex, and any entry for which IsOneMonth holds.
			loadedLeistungenArray = isErrorView ? loadedLeistungenArray.Where(x => x.Art != (int)Leistungsart.PersonenbezogenMediatorenstundenAsaFlex && (!x.Zeitraum.IsOneMonth() || !x.ProduktId.HasValue || !kontingentProductIds.Contains(x.ProduktId))).ToArray()
				: loadedLeistungenArray.Where(x => x.Art == (int)Leistungsart.PersonenbezogenTeilnehmerAusserhalbVonAngeboten || x.Art == (int)Leistungsart.PersonenbezogenMediatorenstundenAsaFlex || x.Zeitraum.IsOneMonth()).ToArray();

			// Staff are found through PersonID and participants through the participation's
			// TeilnehmerID, which is why Teilnahmeverlauf was included. Deleted persons are left
			// out, so their view models get no person.
			var personIds = loadedLeistungenArray.Where(x => x.PersonID != null).Select(x => x.PersonID.Value).Distinct();
			var tnPersonIds = loadedLeistungenArray.Where(x => x.Teilnahmeverlauf.TeilnehmerID != null).Select(x => x.Teilnahmeverlauf.TeilnehmerID!.Value).Distinct();

			personIds = personIds.Distinct();

			var mitarbeiter = await db.PersonenBase.OfType<Mitarbeiter>().AsNoTracking().Where(x => personIds.Contains(x.ID) && !x.TechDaten.Geloescht).ToArrayAsync();

			tnPersonIds = tnPersonIds.Distinct();

			var tnPersons = await db.PersonenBase.OfType<Teilnehmer>().AsNoTracking().Where(x => tnPersonIds.Contains(x.ID) && !x.TechDaten.Geloescht).ToArrayAsync();

			var persons = mitarbeiter.OfType<PersonenBase>().Concat(tnPersons).ToArray();

			// The manager decides which entries are frozen, working from the final filtered list.
			var frozenEntries = LeistungenManager.Instance.GetFrozenTnEntries(loadedLeistungenArray).ToArray();

			return (loadedLeistungenArray, persons, frozenEntries, ereignisse);
		}

		/// <summary>
		/// Sorts each entry by Art. Kindbezogen101 goes to the Sbb contingent list and
		/// PersonenbezogenMediatorenstundenAsaFlex to the Suf list. Everything else becomes a
		/// service in TnLeistungen, with product type and frozen flag applied. Events are then
		/// attached, missing months become virtual Sbb contingents, and the collections are
		/// rebuilt. TnLeistungen must be filled before the group views are built, because grouping
		/// reads it.
		/// </summary>
		internal virtual void UpdateLeistungenView(IEnumerable<Leistungen> loadedLeistungen, IEnumerable<PersonenBase> persons, Leistungen[] frozenEntries, Ereignisse[] ereignisse,
			DateTime? filterFrom, DateTime? filterTo)
		{
			var items = new List<LeistungBaseViewModel>();
			var kontingenteSbb = new List<AsaFlexTnKontingentViewModel>();
			var kontingenteSuf = new List<AsaFlexTnKontingentViewModel>();

			this.TnLeistungen.Clear();

			foreach (var item in loadedLeistungen)
			{
				var param = this.GetViewModelParameters(persons, (int)item.Teilnahmeverlauf.AuftragID, item.PersonID, item.Teilnahmeverlauf.TeilnehmerID);

				// Entries whose source is OnlyAsAFlexProtocol have source and source id cleared on
				// the loaded entity.
				if (item.Quelle == (int)Leistungsquelle.OnlyAsAFlexProtocol)
				{
					item.Quelle = null;
					item.QuelleID = null;
				}

				switch ((Leistungsart)item.Art)
				{
					case Leistungsart.Kindbezogen101:
						kontingenteSbb.Add(this.CreateTnKontingentViewModel(item, param));
						break;
					case Leistungsart.PersonenbezogenMediatorenstundenAsaFlex:
						kontingenteSuf.Add(this.CreateTnKontingentViewModel(item, param));
						break;
					default:
						var tnViewModel = this.CreateTnLeistungViewModel(item, param);
						tnViewModel.ApplyProductType(this.SpecificParent.Order.Properties);
						tnViewModel.IsFrozen = frozenEntries.Contains(item);
						this.TnLeistungen.Add(tnViewModel);
						break;
				}
			}

			foreach (var item in kontingenteSbb.Concat(kontingenteSuf))
			{
				// SingleOrDefault expects at most one event per id; a null id matches none.
				item.EreignisInitial = ereignisse.SingleOrDefault(x => x.EreignisID == item.EreignisIdInitial);
				item.EreignisReaktion = ereignisse.SingleOrDefault(x => x.EreignisID == item.EreignisIdReaktion);
			}

			// The period for virtual months is the participation's period, or the order's when the
			// participation is open-ended, clipped to the filter. A lifted comparison against a
			// null filter is false, so a missing bound leaves that side unchanged.
			var ueTimespan = new ZeitraumType(this.SpecificParent.Tnv.Zeitraum.IsInfinityTimespan ? this.SpecificParent.Order.Zeitraum : this.SpecificParent.Tnv.Zeitraum);

			if (ueTimespan.Von < filterFrom)
				ueTimespan.Von = filterFrom;

			if (ueTimespan.Bis > filterTo)
				ueTimespan.Bis = filterTo;

			if (ueTimespan.IsValidTimespan)
			{
				// The manager receives the existing Sbb contingents and returns entries for the
				// months they leave open; these go through the one-argument factory.
				var missingKontingentMonths = LeistungenManager.Instance.GenerateVirtualKontingents(this.SpecificParent.Tnv.ID, this.ProductId, ueTimespan, kontingenteSbb.ToArray());

				foreach (var item in missingKontingentMonths)
				{
					kontingenteSbb.Add(this.CreateTnKontingentViewModel(item));
				}
			}

			// UpdateView turns the Sbb contingents into groups in Items. The Suf list feeds both
			// EmawKontingente and Kontingente, so one Suf entry can show up in both.
			this.UpdateView(kontingenteSbb, items);
			this.UpdateEmawView(kontingenteSuf.ToArray());
			
			this.UpdateKontingenteView(kontingenteSuf.ToArray(), ereignisse);
		}

		/// <summary>
		/// Groups the Suf contingents by CoSachId, ignoring those without one. The highest Id in
		/// each group backs it, and all entries, newest first, form the history. Non-Ub groups get
		/// LbrAnzahlAbs from their month count. Services are assigned from a separate copy of
		/// TnLeistungen, so this does not change which services UpdateView leaves ungrouped in
		/// Items.
		/// </summary>
		private void UpdateKontingenteView(AsaFlexTnKontingentViewModel[] groups, Ereignisse[] ereignisse)
		{
			var list = new List<AsaFlexTnKontingentGroupViewModel>();
			var tempLeistungen = this.TnLeistungen.ToList();

			foreach (var coSach in groups.Where(x => x.CoSachId != null).ToArray().GroupBy(x => x.CoSachId!.Value).ToArray())
			{
				var coSachGroup = coSach.ToArray();

				var rootKont = coSachGroup.OrderByDescending(x => x.Id).FirstOrDefault();

				if (rootKont == null)
					continue;

				var history = coSachGroup.OrderByDescending(x => x.Id).Select(x => new AsaFlexTnKontingentDeltaViewModel(x.OriginalItem, x.Parameters) { IsSbb = x.IsSbb, IsSuf = x.IsSuf, EreignisInitial = x.EreignisInitial, EreignisReaktion = x.EreignisReaktion, Unit = Unit }).ToArray();
				var kontingent = this.CreateNewKontingentGroup(rootKont, history);

				if (!kontingent.IsUb)
					kontingent.LbrAnzahlAbs = kontingent.Zeitraum.GetTotalMonths();

				AssignLeistungenToGroup(tempLeistungen, kontingent);

				list.Add(kontingent);
			}

			Kontingente = new ObservableCollection<AsaFlexTnKontingentGroupViewModel>(list);
		}

		/// <summary>
		/// IsSbb and IsSuf come from the view type, not from the root entry; the quotas come from
		/// the order properties.
		/// </summary>
		private AsaFlexTnKontingentGroupViewModel CreateNewKontingentGroup(AsaFlexTnKontingentViewModel rootKont, AsaFlexTnKontingentDeltaViewModel[] history)
		{
			return new AsaFlexTnKontingentGroupViewModel(rootKont.OriginalItem, rootKont.Parameters, history)
			{
				IsSbb = this is SbbLeistungenViewModel, IsSuf = this is SufLeistungenViewModel, MinQuotaPercent = SpecificParent.Order.Properties.AsaTnMinQuotaPercent, MaxQuotaPercent = SpecificParent.Order.Properties.AsaTnMaxQuotaPercent, EreignisInitial = rootKont.EreignisInitial, EreignisReaktion = rootKont.EreignisReaktion,
				Unit = Unit
			};
		}

		
		/// <summary>
		/// Moves every service whose start lies in the group's period into the group and out of the
		/// working list, so on load each service joins only the first matching group in call order.
		/// Services without a start date are never assigned.
		/// </summary>
		private static void AssignLeistungenToGroup(List<AsaFlexLeistungPersonViewModel> tempLeistungen, AsaFlexTnKontingentGroupViewModel kontingent)
		{
			var assigneables = tempLeistungen.Where(x => x.Zeitraum.Von.HasValue && kontingent.Zeitraum.Contains(x.Zeitraum.Von.Value)).ToArray();

			kontingent.SetLeistungen(assigneables);

			foreach (var item in assigneables)
			{
				tempLeistungen.Remove(item);
			}
		}

		/// <summary>
		/// Builds one group per root entry (no OriginalLeistungId) that has an initial or reaction
		/// event; its history is the root plus the entries pointing to it.
		/// </summary>
		private void UpdateEmawView(AsaFlexTnKontingentViewModel[] groups)
		{
			var list = new List<AsaFlexTnKontingentGroupViewModel>();

			foreach (var newEmawKont in groups.Where(x => x.OriginalLeistungId == null && (x.EreignisIdInitial != null || x.EreignisIdReaktion != null)).ToArray())
			{
				var emawGroup = CreateKontingentGroupViewModel(groups.ToArray(), newEmawKont);

				list.Add(emawGroup);
			}

			EmawKontingente = new ObservableCollection<AsaFlexTnKontingentGroupViewModel>(list.ToArray());
		}

		/// <summary>
		/// Each root entry (OriginalLeistungId null) becomes a group, with its successors as
		/// history. Services are assigned first-match, leftovers are appended ungrouped after all
		/// groups, and Items is replaced.
		/// </summary>
		private void UpdateView(List<AsaFlexTnKontingentViewModel> groups, List<LeistungBaseViewModel> items)
		{
			var rootKonts = groups.Where(x => x.OriginalLeistungId == null).ToArray();

			var tempLeistungen = this.TnLeistungen.ToList();

			foreach (var kont in rootKonts)
			{
				var kontingent = CreateKontingentGroupViewModel(groups.ToArray(), kont);

				AssignLeistungenToGroup(tempLeistungen, kontingent);

				items.Add(kontingent);
			}

			items.AddRange(tempLeistungen);

			this.Items = new ObservableCollection<LeistungBaseViewModel>(items);

			this.RaisePropertiesChanged("HasUngroupedLeistungen", "HasUngroupedLeistungenVisibility");
		}

		/// <summary>
		/// Collects the root and every entry whose OriginalLeistungId is the root's Id. The highest
		/// Id backs the group, and all of them, newest first, form the history. Root 10 with
		/// successors 14 and 12 gives current 14 and history 14, 12, 10. Only direct successors are
		/// followed.
		/// </summary>
		internal AsaFlexTnKontingentGroupViewModel CreateKontingentGroupViewModel(AsaFlexTnKontingentViewModel[] kontingente, AsaFlexTnKontingentViewModel rootGroup)
		{
			var obsoletes = kontingente.Where(x => x.OriginalLeistungId == rootGroup.Id).Append(rootGroup).ToArray();

			var chain = obsoletes.OrderByDescending(x => x.Id).First();

			var history = obsoletes.OrderByDescending(x => x.Id).Select(x => new AsaFlexTnKontingentDeltaViewModel(x.OriginalItem, x.Parameters) { IsSbb = x.IsSbb, IsSuf = x.IsSuf, EreignisInitial = x.EreignisInitial, EreignisReaktion = x.EreignisReaktion, Unit = Unit }).ToArray();
			var kontingent = this.CreateNewKontingentGroup(chain, history);

			return kontingent;
		}

		/// <summary>
		/// Recomputes membership after changes. Every group in Items and Kontingente gets each
		/// service from TnLeistungen whose start lies in its period, so unlike the load, a service
		/// may join several groups. Afterwards only services covered by no group remain directly in
		/// Items: covered ones are removed, and uncovered ones are added with their group parent
		/// cleared.
		/// </summary>
		private void UpdateGroupRelations()
		{
			var allGroups = this.Items.OfType<AsaFlexTnKontingentGroupViewModel>().Concat(Kontingente).ToArray();
			var tempLeistungen = this.TnLeistungen.ToList();

			foreach (var item in allGroups)
			{
				var assigneables = this.TnLeistungen.Where(x => x.Zeitraum.Von.HasValue && item.Zeitraum.Contains(x.Zeitraum.Von.Value)).ToArray();

				item.SetLeistungen(assigneables);

				foreach (var ass in assigneables)
				{
					if (tempLeistungen.Contains(ass))
						tempLeistungen.Remove(ass);
				}
			}

			var itemsOnly = this.Items.OfType<AsaFlexLeistungPersonViewModel>().ToArray();

			var toRemove = itemsOnly.Except(tempLeistungen.ToArray()).ToArray();

			foreach (var item in toRemove)
			{
				this.Items.Remove(item);
			}

			foreach (var item in tempLeistungen)
			{
				if (!this.Items.Contains(item))
				{
					this.Items.Add(item);
					item.SetGroupParent(null);
				}
			}

			this.RaisePropertiesChanged("HasUngroupedLeistungen", "HasUngroupedLeistungenVisibility");
		}

		/// <summary>
		/// Used for virtual months: the parameters carry only the order's UE minutes, with no staff
		/// or participant.
		/// </summary>
		internal AsaFlexTnKontingentViewModel CreateTnKontingentViewModel(Leistungen item)
		{
			var parameters = new LeistungParameters(this.OrderUeMinutes[this.SpecificParent.Order.ID]);

			return this.CreateTnKontingentViewModel(item, parameters);
		}

		/// <summary>
		/// OrderId must have a value and be a key of OrderUeMinutes, and the Tb flag is always
		/// false. With Persons null, as from CreateNewLeistungViewModel, no person is attached.
		/// SingleOrDefault throws if an id occurs twice.
		/// </summary>
		private LeistungParameters GetViewModelParameters(IEnumerable<PersonenBase> Persons, int? OrderId, int? LeistungserbringerId, int? TeilnehmerId)
		{
			var UeMinutes = OrderUeMinutes[OrderId.Value];

			var Tb = false;

			var Mitarbeiter = LeistungserbringerId == null ? null : Persons?.SingleOrDefault(x => x.ID == LeistungserbringerId.Value);
			var Teilnehmer = TeilnehmerId == null ? null : Persons?.SingleOrDefault(x => x.ID == TeilnehmerId.Value);

			return new LeistungParameters(Tb, UeMinutes, Mitarbeiter, Teilnehmer, null);
		}

		/// <summary>
		/// Non-EMAW contingents are validated by the manager against all groups in Items; every
		/// other item needs only a valid period and a duration.
		/// </summary>
		internal override async  Task<ValidationResult> ValidateUpdatePrerequisitesAsync(LeistungBaseViewModel item)
		{
			if (item is AsaFlexTnKontingentViewModel kont && !item.IsEmawKontingent)
			{
				return await LeistungenManager.Instance.ValidateTnKontingentAsync(kont, this.Items.OfType<AsaFlexTnKontingentGroupViewModel>().ToArray());
			}

			if (item.Zeitraum.IsValidTimespan == false)
				return new ValidationResult(false, "Der Zeitraum ist ungültig.");

			if (item.DauerWert == null)
				return new ValidationResult(false, "Die Stundenzahl fehlt.");

			return ValidationResult.ValidResult;
		}

		/// <summary>
		/// Asks only for group edits on a participation with active EMAW, and only when no delta
		/// has an initial event of type AsAMeldungBegleitungsstunden. The choice between Send,
		/// SendLater and Save is stored as InitialSaveAction. Cancel returns false and stops the
		/// update; every other path returns true.
		/// </summary>
		internal override async Task<bool> BeforeUpdate(LeistungEditBaseViewModel item, bool isAdding)
		{
			if (this.SpecificParent.Tnv.EmawAktiv)
			{
				if (item is AsaFlexLeistungGroupEditViewModel edit)
				{
					if (!edit.Leistung.Deltas.Any(x => x.EreignisInitial is { EreignisArt: "AsAMeldungBegleitungsstunden" }))
					{
						var result = Msg.Show("Leistungen", "Vorgehensweise festlegen", "Für dieses Kontingent liegt aktuell keine Meldung von der BA vor. Wählen Sie die Vorgehensweise:<br/><br/>" +
						                                                                 "<u>Änderung Stunden/Förderdauer („Senden“)</u><br/><br/>" +
						                                                                 "Sie initiieren damit die Änderung der Stundenzahl. Dies wird an die BA übermittelt.<br/>" +
						                                                                 "Dies ist nach dem fachlichen Infopaket (Stand 3/2022) nicht vorgesehen. Die Beratungsfachkraft bei der BA wird der Nachricht zustimmen oder diese ablehnen.<br/><br/>" +
						                                                                 "<u>Später entscheiden („Später“)</u><br/><br/>" +
						                                                                 "Ihre Änderung am Kontingent wird gespeichert, es wird keine Nachricht an die BA übermittelt. Das Kontingent wird mit einem Handlungsbedarf gekennzeichnet.<br/><br/>" +
						                                                                 "<u>Keine Nachricht senden („Speichern“)</u><br/><br/>" +
						                                                                 "Ihre Kontingentänderung wird gespeichert und akzeptiert. Damit wird das Kontingent gültig, die BA wird hierüber nicht informiert. Dieses Vorgehen dient insbesondere der Korrektur der Stundenzahl, wenn dies nicht auf elektronischem Wege möglich ist.<br/><br/>" +
						                                                                 "Wie möchten Sie fortfahren?", new MsgCustomButtons { Button1Content = "Senden", Button2Content = "Später", Button3Content = "Speichern", MsgButtons = MsgButtons.CustomWithCancelButton }, MsgIcons.Question);

						// Each button maps to one InitialSaveAction; the multi-edit save action in
						// ActionCommandExecuted checks it for Save.
						switch (result)
						{
							case MsgResult.Button1:
							{
								edit.Leistung.InitialSaveAction = InitialSaveAction.Send;
								break;
							}
							case MsgResult.Button2:
							{
								edit.Leistung.InitialSaveAction = InitialSaveAction.SendLater;
								break;
							}
							case MsgResult.Button3:
							{
								edit.Leistung.InitialSaveAction = InitialSaveAction.Save;
								break;
							}
						}

						return result != MsgResult.Cancel;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// After a successful save on a participation with active EMAW, a group edit starts sending
		/// the contingent, with isAdding marking a new one.
		/// </summary>
		internal override Task AfterSuccessfulUpdate(LeistungEditBaseViewModel item, bool isAdding)
		{
			if (this.SpecificParent.Tnv.EmawAktiv)
			{
				if (item is AsaFlexLeistungGroupEditViewModel edit)
				{
					edit.StartSendContingent(isAdding);
				}
			}

			return Task.CompletedTask;
		}

		/// <summary>
		/// Puts the saved item into the right collections and decides whether group relations must
		/// be rebuilt. A new service joins every group covering its start, or Items when none does,
		/// and is added to TnLeistungen. A new group goes to EmawKontingente or Items. For an edit,
		/// the service's groups are recalculated, and a change to period, duration or action state
		/// forces a rebuild. The Other view never rebuilds.
		/// </summary>
		internal override void SuccessfulUpdateCallback(LeistungBaseViewModel item, bool isAdding)
		{
			AsaFlexTnKontingentGroupViewModel[] updatedKonts = null;
			var needsUpdate = false;

			if (isAdding)
			{
				if (item is AsaFlexLeistungPersonViewModel asaFlexLstg)
				{
					var allGroups = this.Items.OfType<AsaFlexTnKontingentGroupViewModel>().Concat(Kontingente).ToArray();
					// A service without a start date gets null here and so lands ungrouped in
					// Items.
					updatedKonts = item.Zeitraum.Von.HasValue ? allGroups.Where(x => x.Zeitraum.Contains(item.Zeitraum.Von.Value)).ToArray() : null;

					if (updatedKonts != null && updatedKonts.Any())
					{
						foreach (var group in updatedKonts)
						{
							asaFlexLstg.SetGroupParent(group);
							group.Leistungen.Add(asaFlexLstg);
						}
					}
					else
					{
						this.Items.Add(item);
					}

					this.TnLeistungen.Add(asaFlexLstg);

					this.SelectedItem = item;
				}
				else
				{
					if (item is AsaFlexTnKontingentGroupViewModel grp)
					{
						if (grp.IsEmawKontingent)
						{
							this.EmawKontingente.Add(grp);
							this.SelectedEmawItem = grp;
						}
						else
						{
							// The group's first delta takes the saved entity and drops its pending
							// edits, so the history matches the stored state.
							var delta = grp.Deltas.First();

							delta.OriginalItem = item.OriginalItem;
							delta.RestoreOriginalValues();

							if (!this.Items.Contains(grp))
								this.Items.Add(grp);

							this.SelectedItem = item;
						}

						needsUpdate = true;

						this.UpdateViewState();
					}
				}
			}
			else
			{
				if (item is AsaFlexLeistungPersonViewModel lstg)
				{
					// The groups the service belongs to before the rebuild; they are recalculated
					// at the end.
					updatedKonts = lstg.KontingentGroups.ToArray();
					needsUpdate = true;
				}
				else
				{
					if (item is AsaFlexTnKontingentGroupViewModel kontGrp)
					{
						kontGrp.UpdateState();

						this.UpdateViewState();
					}
				}

				if (!needsUpdate)
					needsUpdate = item.AnyPropertyChanged("ZeitraumType.Von", "ZeitraumType.Bis", "DauerWert", "ActionState");
			}

			if ((item is AsaFlexLeistungPersonViewModel asaFlxLstg))
			{
				asaFlxLstg.ApplyProductType(this.SpecificParent.Order.Properties);
			}

			if (this is not OtherLeistungenViewModel && needsUpdate)
				UpdateGroupRelations();

			if (updatedKonts != null && updatedKonts.Any())
			{
				foreach (var kont in updatedKonts)
				{
					kont.CalculateSollIst();
				}
			}
		}

		/// <summary>
		/// The first item decides the contingent or service wording, so ItemsToDelete must not be
		/// empty. The busy state is set only while the confirmed deletion runs.
		/// </summary>
		internal override async void StartDelete(LeistungBaseViewModel[] ItemsToDelete)
		{
			var isKontingent = ItemsToDelete.First() is AsaFlexTnKontingentGroupViewModel;
			var single = ItemsToDelete.Length == 1;
			var bezeichnung = isKontingent ? single ? "Kontingent" : "Kontingente" : single ? "Leistung" : "Leistungen";

			if (!this.BeforeDeletionCallback(ItemsToDelete))
				return;

			if (Msg.Show("Leistungen", "Vorgehensweise bestätigen", "Wollen Sie " + (single ? "die gewählte " + bezeichnung : $"die {ItemsToDelete.Length} gewählten {bezeichnung}") + " wirklich löschen?", MsgButtons.OkCancel, MsgIcons.Question) == MsgResult.Ok)
			{
				SetBusy("Daten werden gelöscht...");

				await DeleteItemAsync(ItemsToDelete);

				ClearBusy();
			}
		}

		/// <summary>
		/// Deletes softly: TechDaten is marked and the item is saved. For a group, all its deltas
		/// and every stored Sbb or Suf contingent of the participation sharing its CoSachId are
		/// marked too. They are saved only after the group itself saved; a null CoSachId matches
		/// none. The deletion callback runs for all items even if some saves failed.
		/// </summary>
		internal override async Task DeleteItemAsync(IEnumerable<LeistungBaseViewModel> ItemsToDelete)
		{
			var temp = ItemsToDelete.ToArray();

			foreach (var item in temp)
			{
				AsaFlexTnKontingentDeltaViewModel[] deltas = null;
				AsaFlexTnKontingentViewModel[] sbbKonts = null;

				if (item is AsaFlexTnKontingentGroupViewModel kont)
				{
					deltas = kont.Deltas.ToArray();

					foreach (var delta in deltas)
						delta.TechDaten.DeletedNow();

					// The Sbb view fetches Sbb contingents, every other view the Suf ones.
					var relatedKonts = this.IsSbbView
						? await LeistungenManager.Instance.GetTnSbbKontingenteAsync(item.TeilnahmeverlaufId.Value)
						: await LeistungenManager.Instance.GetTnSufKontingenteAsync(item.TeilnahmeverlaufId.Value);

					sbbKonts = relatedKonts.Where(x => x.CoSachId != null && x.CoSachId == item.CoSachId).ToArray();

					foreach (var sbbKont in sbbKonts)
						sbbKont.TechDaten.DeletedNow();
				}

				item.TechDaten.DeletedNow();

				// SuccessfulUpdateCallback runs for the deleted item with isAdding false.
				if (await UpdateItemAsync(item, this.SuccessfulUpdateCallback))
				{
					Log.Info($"Leistung gelöscht: Id {item.Id}");

					if (deltas != null)
					{
						foreach (var delta in deltas)
						{
							if (await UpdateItemAsync(delta))
							{
								Log.Info($"Leistungsdelta gelöscht: Id {delta.Id}");
							}
						}
					}

					if (sbbKonts != null)
					{
						foreach (var sbbKon in sbbKonts)
						{
							if (await UpdateItemAsync(sbbKon))
							{
								Log.Info($"Leistung gelöscht: Id {sbbKon.Id}");
							}
						}
					}
				}
			}

			this.SuccessfulDeletionCallback(temp);
		}

		/// <summary>
		/// Refuses deletion when any selected group has an initial or reaction event id or any
		/// selected service is read-only. SelectCase picks the singular or plural wording from the
		/// count.
		/// </summary>
		internal override bool BeforeDeletionCallback(LeistungBaseViewModel[] itemsToDelete)
		{
			var kontItemsToRemove = itemsToDelete.OfType<AsaFlexTnKontingentGroupViewModel>().ToArray();
			var lstgItemsToRemove = itemsToDelete.OfType<AsaFlexLeistungPersonViewModel>().ToArray();

			if (kontItemsToRemove.Any(x => x.EreignisIdInitial.HasValue || x.EreignisIdReaktion.HasValue))
			{
				Msg.Show("Leistungen", "Vorgang nicht möglich", $"Sie können {kontItemsToRemove.Length.SelectCase("", "das gewählte Kontingent", "die gewählten Kontingente")} nicht löschen, da {kontItemsToRemove.Length.SelectCase("", "dieses", "diese")} per EMAW übermittelt {kontItemsToRemove.Length.SelectCase("", "wurde", "wurden")}." + "<br/><br/>" +
				                                                         "Eine Löschung ist nur über eine Mitteilung zur Löschung des Kontingents möglich.", MsgButtons.Ok);
				return false;
			}

			if (lstgItemsToRemove.Any(x => x.IsReadOnly))
			{
				Msg.Show("Leistungen", "Vorgang nicht möglich", $"Sie können {lstgItemsToRemove.Length.SelectCase("", "die gewählte Leistung", "die gewählten Leistungen")} nicht löschen, da {lstgItemsToRemove.Length.SelectCase("", "dieses", "diese")} schreibgeschützt {lstgItemsToRemove.Length.SelectCase("", "ist", "sind")}." + "<br/><br/>" +
				                                                         "Zur genaueren Prüfung des Schreibschutzes, öffnen Sie die entsprechende Leistung zur Bearbeitung.", MsgButtons.Ok);
				return false;
			}

			return base.BeforeDeletionCallback(itemsToDelete);
		}

		/// <summary>
		/// Services are detached from each former group and removed from Items and TnLeistungen,
		/// then those groups are recalculated. A deleted group leaves Kontingente and Items, and
		/// relations are rebuilt, so its services move to other covering groups or become
		/// ungrouped.
		/// </summary>
		internal override void SuccessfulDeletionCallback(LeistungBaseViewModel[] items)
		{
			foreach (var item in items)
			{
				if (item is AsaFlexLeistungPersonViewModel lstg)
				{
					var formerGroups = lstg.KontingentGroups.ToArray();

					foreach (var g in formerGroups)
					{
						lstg.RemoveGroupParent(g);
						g.Leistungen.Remove(lstg);
					}

					this.Items.Remove(lstg);
					this.TnLeistungen.Remove(lstg);

					foreach (var g in formerGroups)
					{
						g.CalculateSollIst();
					}
				}
				else
				{
					if (item is AsaFlexTnKontingentGroupViewModel kpsLstgGroup)
					{
						if (this.Kontingente.Contains(kpsLstgGroup))
							this.Kontingente.Remove(kpsLstgGroup);

						this.Items.Remove(kpsLstgGroup);

						UpdateGroupRelations();
					}
				}
			}
		}

		/// <summary>
		/// The manager creates the entity bound to this participation and ProductId; without a
		/// template, its unit is -1 in the Suf view and 1 elsewhere. The two service Arts return a
		/// service view model. The two contingent Arts return a new group with one delta in state
		/// NotYetSent. Any other Art throws NotSupportedException. The parameters use the current
		/// user as staff, with no persons list.
		/// </summary>
		public override LeistungBaseViewModel CreateNewLeistungViewModel(Leistungsart type, Leistungen template = null)
		{
			var newItem = LeistungenManager.Instance.CreateLeistung(type, template, action: x =>
			{
				x.TeilnahmeverlaufID = this.SpecificParent.Tnv.ID;
				x.ProduktId = this.ProductId;

				if (template is null)
					x.Dauer.Einheit = this is SufLeistungenViewModel ? -1 : 1;
			});

			var param = this.GetViewModelParameters(null, this.SpecificParent.Tnv.AuftragID, MainModule.ActUser.UserId, this.SpecificParent.Tnv.TeilnehmerID);

			switch (type)
			{
				case Leistungsart.PersonenbezogenTeilnehmerAusserhalbVonAngeboten:
				case Leistungsart.PersonenbezogenAusschussUebergreifendeMassnahmen:
				{
					return this.CreateTnLeistungViewModel(newItem, param);
				}
				case Leistungsart.PersonenbezogenMediatorenstundenAsaFlex:
				case Leistungsart.Kindbezogen101:
				{
					// The factory result is converted to a delta view model, which gets the
					// parameters, period and NotYetSent state before AcceptValues.
					var vm = this.CreateTnKontingentViewModel(newItem, param).As<AsaFlexTnKontingentDeltaViewModel, AsaFlexTnKontingentViewModel>();
					vm.Parameters = param;
					vm.Zeitraum = newItem.Zeitraum;
					vm.State = ContingentState.NotYetSent;
					vm.AcceptValues();

					return new AsaFlexTnKontingentGroupViewModel(newItem, param, [vm], Array.Empty<AsaFlexLeistungPersonViewModel>()) { IsSbb = this is SbbLeistungenViewModel, IsSuf = this is SufLeistungenViewModel, MinQuotaPercent = SpecificParent.Order.Properties.AsaTnMinQuotaPercent, MaxQuotaPercent = SpecificParent.Order.Properties.AsaTnMaxQuotaPercent, Unit = Unit };
				}
				default:
				{
					throw new NotSupportedException($"AsaFlexProductBaseViewModel::NewEntryViewModel - type {type} is not supported!");
				}
			}
		}

		/// <summary>
		/// Groups get the group editor, with the parameter as the multi-edit list (null for any
		/// other type); every other item gets the plain editor.
		/// </summary>
		public override LeistungEditBaseViewModel CreateNewEditViewModel(LeistungBaseViewModel item, object parameter)
		{
			if (item is AsaFlexTnKontingentGroupViewModel kont)
			{
				var multiEditItems = parameter as List<AsaFlexTnKontingentGroupViewModel>;

				return new AsaFlexLeistungGroupEditViewModel(this, kont, multiEditItems);
			}

			return new AsaFlexLeistungEditViewModel(this, item);
		}

		/// <summary>
		/// Matches each saved entry to a group in Items, either by equal Id or by the group's Id
		/// being the entry's OriginalLeistungId. Failing that, it takes a group whose period
		/// contains the entry's period; unmatched entries are skipped. SingleOrDefault throws if
		/// more than one group matches.
		/// </summary>
		public void UpdateVisibleContingents(AsaFlexTnKontingentViewModel[] kontingente)
		{
			var visibles = this.Items.OfType<AsaFlexTnKontingentGroupViewModel>().ToArray();

			foreach (var item in kontingente)
			{
				var visibleToReplace = visibles.SingleOrDefault(x => x.Id == item.Id || (x.Id == item.OriginalLeistungId));

				if (visibleToReplace == null)
				{
					visibleToReplace = visibles.SingleOrDefault(x => x.Zeitraum.Contains(item.Zeitraum, false));

					if (visibleToReplace == null)
						continue;
				}

				visibleToReplace.Update(item);
			}

			this.UpdateViewState();
		}
	}
#pragma warning restore RCS1154
}

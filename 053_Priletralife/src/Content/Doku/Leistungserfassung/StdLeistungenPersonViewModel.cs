/*
 * Loads, groups and shows Leistungen for one or more Teilnahmeverläufe, and provides the action
 * menu, print data and grid layout name for that view. LoadDataAsync works out the load parameters
 * and date range, queries the entries, and loads the products, persons, orders and frozen entries
 * that belong to them. DisplayLeistungen then wraps each entry, builds a synthetic group node per
 * Teilnahmeverlauf, and fills Groups and Items. AfterChangeItemsProcess finally rebuilds
 * Providers. The deletion and update callbacks keep each group's Children in step with the edited
 * entries, and IsMultipleTnMode changes the grouping, the filter visibilities and the grid
 * settings key.
 */
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Security.Cryptography;
using System.Windows;
using DevExpress.Utils;
using DevExpress.Xpf.Grid;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Priletra.life.Components.ViewModels;
using Priletra.life.Content.Doku.Dtos;
using Priletra.life.Content.Doku.ViewInfo;
using Priletra.life.Content.SdKontakt.Models.Printing;
using Priletra.life.Content.SdKontakt.Models.Printing.ValueTypes;
using Priletra.life.Content.Stammdaten.ViewModels.Create;
using Priletra.life.Content.Stammdaten.ViewModels.Details;
using Priletra.life.Content.Stammdaten.ViewModels.Edit;
using Priletra.life.Content.Stammdaten.ViewModels.Items;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.StoredProcedureClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.life.Managers;
using Priletra.life.Printing;
using Priletra.life.Printing.PrintModels;
using Priletra.life.Spa.FrameAnchorMessages;
using Priletra.life.Types.Enums;
using Raldero.Components.ActionMenu;
using Raldero.Components.Extensions;
using Raldero.Components.GridControl;
using Raldero.Components.ProgressIndicator;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;
using Priletra.Setup.Helper;
using Raldero.Reporting;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Content.Doku.Leistungserfassung
{
	public class StdLeistungenPersonViewModel : LeistungenBaseViewModel<StdLeistungPersonViewModel, StdLeistungPersonEditViewModel, StdLeistungGroupViewModel>, ISupportsActionMenu, ISupportPrinting, ISupportsGridLayoutSettings
	{
		/// <summary>
		/// Menu cache filled lazily by GetActionMenu on first access; every later call returns this
		/// same array, so the item set is fixed for the lifetime of the view model.
		/// </summary>
		private ActionItemBase[] ActionItems;
		
		public PrintDocument PrintDocument { get; set; } = PrintDocument.TnLeistungen;
		
		/// <summary>
		/// Maps Parent.PageMode to the print data type; OrgaVorgang prints like Auftrag, and any
		/// other mode throws, so a new page mode must be added here before the view can be created.
		/// </summary>
		public StdLeistungenPersonViewModel(LeistungenPageViewModel parent) : base(parent) 
		{
			PrintDataType = Parent.PageMode switch
			{
				LeistungenPageMode.Teilnahme => PrintDataTypes.Teilnahme,
				LeistungenPageMode.Auftrag => PrintDataTypes.Auftrag,
				LeistungenPageMode.Mandant => PrintDataTypes.Mandant,
				LeistungenPageMode.OrgaVorgang => PrintDataTypes.Auftrag,
				_ => throw new ArgumentOutOfRangeException(),
			};
		}

		public override string PageTitle { get { return "Leistungen"; } }

		/// <summary>
		/// For each deleted entry, finds the group whose Id equals its GruppeId and takes the entry
		/// out of that group's children; entries whose group is not in Groups are skipped, and
		/// SingleOrDefault throws if two groups share one Id.
		/// </summary>
		internal override void SuccessfulDeletionCallback(StdLeistungPersonViewModel[] items)
		{
			// Remove all related leistungen
			foreach(var item in items)
			{
				var parentChild = Groups.SingleOrDefault(x => x.Id == item.GruppeId);
				if(parentChild is not null)
				{
					if(parentChild.Children.Any(x => x.Id == item.Id))
					{
						// Children is replaced with a new array rather than changed in place, so
						// whatever is bound to the property sees a new value.
						parentChild.Children = [.. parentChild.Children.Except([item])];
					}

					// Recalculation runs for the matched group even when the entry was not among
					// its children.
					parentChild.RefreshCalculatedProperties();
				}
			}

			// The base callback runs only after the group trees are updated.
			base.SuccessfulDeletionCallback(items);
		}

		/// <summary>
		/// After a save, places the entry under the group named by its GruppeId and removes it from
		/// every other group, so an entry moved to another group shows up only once.
		/// </summary>
		internal override void SuccessfulUpdateCallback(StdLeistungPersonViewModel item, bool isAdding)
		{
			// Set child@parentGroup
			var parent = Groups.SingleOrDefault(x => x.Id == item.GruppeId);
			if (parent is not null)
			{
				// A group with no children list yet gets a one-element array; otherwise the entry
				// is appended only if no child has the same Id, which prevents duplicates when an
				// existing entry is saved again.
				if (parent.Children is  null)
				{
					parent.Children = [item];
				}
				else if (!parent.Children.Any(x => x.Id == item.Id))
				{
					parent.Children = [.. parent.Children.Append(item)];
				}

				// Remove all redundant item in other groups
				foreach (var group in Groups.Except([parent]))
				{
					// Groups whose Children is still null are skipped, because Any would throw on
					// them.
					if (group.Children is not null && group.Children.Any(x => x.Id == item.Id))
					{
						group.Children = [.. group.Children.Except([item])];
					}
				}

				// Only the target group's calculated values are refreshed here.
				parent.RefreshCalculatedProperties();
			}

			base.SuccessfulUpdateCallback(item, isAdding);
		}

		internal override bool ActionCommandCanExecute(string Parameter)
		{
			// "FILTERGROUP" is enabled only while a group node is selected; every other command is
			// left to the base class.
			if (Parameter == "FILTERGROUP")
			{
				if (SelectedItem is StdLeistungGroupViewModel) return true;
				return false;
			}

			return base.ActionCommandCanExecute(Parameter);
		}

		internal override void ActionCommandExecuted(string Parameter)
		{
			if(Parameter == "FILTERGROUP")
			{
				// Storing the selected group's Id makes the next DisplayLeistungen keep the
				// current Groups collection instead of rebuilding it.
				SelectedGroupId = SelectedItem.Id;

				return;
			}

			base.ActionCommandExecuted(Parameter);
		}

		public override StdLeistungPersonViewModel CreateNewLeistungViewModel(Teilnahmeverlauf Tn, Leistungsart type, LeistungParameters Parameter, Leistungen template = null)
		{
			// A null Tn falls back to the Teilnahmeverlauf from the load parameters; if that is
			// also null, the new entry has no TeilnahmeverlaufID.
			var CurrentTn = Tn ?? LoadParameters.Tn;
			
			var newItem = LeistungenManager.Instance.CreateLeistung(type, template, NewItem =>
			{
				NewItem.EnhancedProps.Status = LeistungserfassungStatus.Offen;
				NewItem.TeilnahmeverlaufID = CurrentTn?.ID;

				if(template is null)
				{
					// Set only when no template is given, so a duplicated entry keeps its
					// template's unit.
					NewItem.Dauer.Einheit = 1; // Minuten
				}
			});

			// The current user's UserId is passed as the provider for the new entry.
			LeistungParameters LeistungParameters = GetLeistungVmParameters(null, CurrentTn?.AuftragID, IdentityManager.User.UserId, CurrentTn?.TeilnehmerID);
			// Only EL and EgG can be created here; GL, which DisplayLeistungen does accept for
			// existing entries, throws.
			return type switch
			{
				Leistungsart.EL => new StdLeistungPersonViewModel(newItem, LeistungParameters) { Teilnahme = CurrentTn, Leistungsempfänger = CurrentTn?.Teilnehmer },
				Leistungsart.EgG => new StdLeistungGroupViewModel(newItem, LeistungParameters) { Teilnahme = CurrentTn, Leistungsempfänger = CurrentTn?.Teilnehmer },
				_ => throw new NotSupportedException($"LeistungenPersonViewModel::CreateNewLeistungViewModel - type {type} is not supported!"),
			};
		}

		public override StdLeistungPersonViewModel GetLeistungViewModel(Leistungen OriginalItem, LeistungParameters Parameter)
		{
			// Every wrapped entry is linked to the Teilnahmeverlauf from the load parameters,
			// whatever its own Teilnahmeverlauf is.
			return new StdLeistungPersonViewModel(OriginalItem, Parameter) { Teilnahme = LoadParameters.Tn, Leistungsempfänger = LoadParameters.Tn?.Teilnehmer };
		}

		public override StdLeistungPersonEditViewModel CreateNewEditViewModel(StdLeistungPersonViewModel item, object parameter)
		{
			// The recipient Id comes from the entry first and from the passed parameters only if
			// the entry has none; parameters of that type also replace item.Parameters.
			var empfId = item.Leistungsempfänger?.ID;
			if (parameter is LeistungParameters para)
			{
				item.Parameters = para;
				empfId ??= para.LeistungsempfängerPersonId;
			}

			// Offers groups of the same recipient that are either non-virtual or, in multi-TN
			// mode, have a negative Id (the synthetic nodes from DisplayLeistungen); && binds
			// tighter than ||, so the Id check applies only together with IsMultipleTnMode.
			var groups = Groups
				.Where(x => (x.Leistungsempfänger?.ID == empfId) && (!x.IsVirtualGruppe || IsMultipleTnMode && x.Id < 0))
				.ToArray();

			// Group entries get the group editor, which takes no IsMultipleTnMode flag.
			if (item is StdLeistungGroupViewModel group)
			{
				return new StdLeistungGroupEditViewModel(group, new ObservableCollection<StdLeistungGroupViewModel>(groups));
			}

			return new StdLeistungPersonEditViewModel(item, new ObservableCollection<StdLeistungGroupViewModel>(groups), IsMultipleTnMode);
		}

		public override async Task LoadDataAsync(LoadEventMessage Data)
		{
			// Parameters are replaced only when the message carries LeistungenLoadParameters;
			// otherwise the previous ones are reused, which is why they must have been set at
			// least once.
			LoadParameters = (Data as LoadEventMessage<LeistungenLoadParameters>)?.Parameters ?? LoadParameters;

			if (LoadParameters is null) 
				throw new ArgumentNullException("LoadParameters", "Die Parameter müssen mindestens einmal gesetzt werden.");

			// DateTime.MinValue and DateTime.MaxValue mean an open side. A set end moves to the
			// last second of its day, so an end at any time on day d becomes d 23:59:59.
			DateTime? StartDate = Period is not null && Period.Start != DateTime.MinValue ? Period.Start : null;
			DateTime? EndDate = Period is not null && Period.End != DateTime.MaxValue ? Period.End.Date.AddDays(1).AddSeconds(-1) : null;

			// An override period replaces the selected period completely; a missing Von or Bis
			// stays null, so that side is left open.
			if (LoadParameters.OverrideZeitraum is not null)
			{
				StartDate = LoadParameters.OverrideZeitraum.Von;
				EndDate = LoadParameters.OverrideZeitraum.Bis;
			}

			// One context serves every query in this load and is disposed when the method returns.
			await using var context = ConnectionManager.NewDataContext();

			// Lade erst alle Leistungen 
			var leistungen = await GetLeistungenQuery(context, LoadParameters.TnIds, StartDate, EndDate)
				.ToArrayAsync();

			await LoadProjectSettingsAsync(leistungen);

			var produkte = await LoadProductsAsync(context, leistungen);
			var personen = await LoadReferencePersonsAsync(context, leistungen);
			var aufträge = await LoadAufträgeAsync(context, leistungen);

			// Entries returned here are shown frozen, matched by entity equality in
			// DisplayLeistungen.
			var readOnlyLeistungen = await LeistungenManager.Instance.GetFrozenTnItemsAsync(leistungen);

			DisplayLeistungen(leistungen, personen, produkte, aufträge, readOnlyLeistungen);
		}
		
		private void DisplayLeistungen(data.EntityClasses.Leistungen[] leistungen, data.EntityClasses.PersonenBase[] persons, Produkte[] products, ILookup<int, Auftraege> aufträge, data.EntityClasses.Leistungen[] readOnlyLeistungen)
		{
			// Display data (ist da schneller als wenn man die Gridcontrol direkt binded)
			var tmp = new List<StdLeistungPersonViewModel>();
			// Each Teilnahmeverlauf gets its own synthetic group node.
			var gruppedLeistungenByTn = leistungen.GroupBy(x => x.TeilnahmeverlaufID);
			// Synthetic node Ids count down from -1: the first Teilnahmeverlauf gets -1, the
			// second -2, and so on. CreateNewEditViewModel and BuildGroups rely on this sign.
			var groupIdDummy = -1;
            foreach (var item in gruppedLeistungenByTn)
			{
				// GruppeId 0 marks the node as a root; in multi-TN mode BuildGroups selects roots
				// by this value.
				var groupNode = new StdLeistungGroupViewModel
				{
					Id = groupIdDummy--,
					GruppeId = 0,
					Teilnahme = item.First().Teilnahmeverlauf,
					Zeitraum = new ZeitraumType(item.First().Teilnahmeverlauf.Zeitraum)
				};

				// The node becomes a visible row only in multi-TN mode.
				if(IsMultipleTnMode)
				{
					tmp.Add(groupNode);
				}

				StdLeistungPersonViewModel firstItem = null;
				foreach (var Item in item)
				{
					var CurrentTn = Item.Teilnahmeverlauf;
					// A participant that is not loaded yet is taken from the preloaded persons;
					// Single throws if it is missing or appears twice.
					CurrentTn.Teilnehmer ??= persons.Single(x => x.ID == Item.Teilnahmeverlauf.TeilnehmerID);

					// A provider person Id is passed only for EgG entries.
					var LeistungParameters = GetLeistungVmParameters(persons, Item.Teilnahmeverlauf.AuftragID, Item.Art == (int)Leistungsart.EgG ? Item.PersonID : null, Item.Teilnahmeverlauf.TeilnehmerID);
					StdLeistungPersonViewModel newItem = (Leistungsart)Item.Art switch
					{
						Leistungsart.EL or Leistungsart.GL => new StdLeistungPersonViewModel(Item, LeistungParameters),
						Leistungsart.EgG => new StdLeistungGroupViewModel(Item, LeistungParameters),
						_ => throw new NotSupportedException($"LeistungenPersonViewModel::DisplayLeistungen - type {Item.Art} is not supported!"),
					};

					newItem.Teilnahme = groupNode.Teilnahme;
					newItem.Leistungserbringer = persons.FirstOrDefault(x => x.ID == newItem.PersonId);
					// Entries without a GruppeId are attached to their Teilnahmeverlauf's
					// synthetic node.
					newItem.GruppeId ??= groupNode.Id;

					// The product is applied only if it was loaded; an unknown ProduktId leaves
					// the entry without product data.
					if (newItem.ProduktId.HasValue && products.Any(x => x.ID == newItem.ProduktId.Value))
					{
						newItem.ApplyProduct(products.Single(x => x.ID == newItem.ProduktId.Value));
					}

					// Zugehörigen Teilnahmebezug der Leistungen holen
					if (newItem.Teilnahme.AuftragID is not null)
					{
						// Looking up a missing key in an ILookup gives an empty sequence, so
						// Auftrag becomes null instead of throwing.
						newItem.Auftrag = aufträge[newItem.Teilnahme.AuftragID.Value].FirstOrDefault();
					}

					newItem.IsFrozen = readOnlyLeistungen.Contains(Item);

					tmp.Add(newItem);

					firstItem ??= newItem;
				}

				// Bezeichnung, LsEmpfaenger, Person und Auftrag setzen
				groupNode.Bezeichnung = firstItem.Leistungsempfänger.ToName(NameType.NameFormat.NachnameVorname);
				groupNode.Leistungsempfänger = firstItem.Leistungsempfänger;
				groupNode.PersonId = firstItem.PersonId;
				groupNode.AuftragId = firstItem.AuftragId;

				if (groupNode.Teilnahme.AuftragID is not null)
				{
					groupNode.Auftrag = aufträge[groupNode.Teilnahme.AuftragID.Value].FirstOrDefault();
				}

				// tmp holds entries of all Teilnahmeverläufe processed so far, so children are
				// picked by Teilnahme and GruppeId; GruppeId 0 leaves out the root node itself.
				groupNode.SetChildren([.. tmp.Where(x => x.Teilnahme == groupNode.Teilnahme && x.GruppeId != 0)]);
			}

			// Groups is rebuilt only while no group filter is active; with a filter, the earlier
			// group list stays in place.
			if (!SelectedGroupId.HasValue)
			{
				var tmp2 = EnsureExpandAllNodes(tmp);
				Groups = new ObservableCollection<StdLeistungGroupViewModel>(tmp2);
			}

			// Groups are linked before the rows are sorted into Items.
			BuildGroups(tmp);
			Items = new ObservableCollection<StdLeistungPersonViewModel>(SortRootGroups(tmp));

			// The preloaded persons are passed on, so building Providers needs no extra query.
			AfterChangeItemsProcess(persons);
		}

		private void BuildGroups(List<StdLeistungPersonViewModel> items)
		{
			// Root nodes are the GruppeId 0 nodes in multi-TN mode and the negative-GruppeId
			// groups otherwise.
			var rootNodes = IsMultipleTnMode ? Groups.Where(x => x.GruppeId == 0).ToArray() : Groups.Where(x => x.GruppeId < 0).ToArray();
			foreach (var item in rootNodes)
			{
				// Exclude the groups in Root-Level
				item.SetChildren([.. items.Where(x => !x.IsVirtualGruppe)]);
			}

			foreach (var item in Groups.Except(rootNodes))
			{
				item.SetChildren([.. items.Where(x => !x.IsVirtualGruppe)]);
			}
		}

		/// <summary>
		/// Baut die Liste der Leistungserbringer (Providers) aus den aktuell geladenen Einträgen auf,
		/// einschließlich der zusätzlichen Leistungserbringer aus Kommunikationspartnern.
		/// </summary>
		/// <param name="Persons">
		/// Optionales Array zugehöriger Personen. Wenn null, werden die zugehörigen Personen
		/// anhand der aktuell geladenen Items aus der Datenbank geladen.
		/// </param>
		public override void AfterChangeItemsProcess(PersonenBase[] Persons)
		{
			// With no persons given, they are loaded again synchronously from the database for the
			// current Items.
			var entityPersons = Persons ?? GetRelatedPersons(Items);

            // Start with the providers
            var temp1 = Items.Where(x => x.Leistungserbringer is not null).Select(x => x.Leistungserbringer).Distinct().Select(x => new PersonenBaseViewModel(x, null)).ToArray();
            // Adds Kommunikationspartner with QuelleId above 0 from each entry's additional
            // providers; Single throws if such a person is not in entityPersons.
            var temp2 = Items.Where(x => x.AdditionalLeistungserbringer is not null).SelectMany(x => x.AdditionalLeistungserbringer).Where(x => x.Quelle == EintragGespächspartnerArt.KommunikationsPartner && x.QuelleId > 0).Select(x => x.QuelleId).Distinct().ToArray().Select(x => entityPersons.Single(p => p.ID == x)).Select(x => new PersonenBaseViewModel(x, null)).ToArray();
            // Main and additional providers are merged and sorted by name; a person in both lists
            // appears twice.
            Providers = new ObservableCollection<PersonenBaseViewModel>(temp1.Concat(temp2)
                                                                        .OrderBy(x => x.OriginalItem.Name));
		}

		private PersonenBase[] GetRelatedPersons(IEnumerable<StdLeistungPersonViewModel> items)
		{
			// Collects the Ids of the main providers and of Kommunikationspartner sources;
			// duplicates are harmless because they only feed a Contains filter.
			var temp1 = items.Where(x => x.OriginalItem.PersonID.HasValue).Select(x => x.OriginalItem.PersonID.Value).Distinct();
			var temp2 = items.Where(x => x.AdditionalLeistungserbringer is not null).SelectMany(x => x.AdditionalLeistungserbringer).Where(x => x.Quelle == EintragGespächspartnerArt.KommunikationsPartner).Select(x => x.QuelleId);

			var PersonIds = temp1.Concat(temp2);

			using var context = ConnectionManager.NewDataContext();
			// The query runs synchronously, and the context is disposed when the method returns.
			return [.. context.PersonenBase.Where(x => PersonIds.Contains(x.ID))];
		}
		
		public Visibility ZeitraumFilterVisibility => true.ToVisibility();
		public Visibility GruppenFilterVisibility => (!IsMultipleTnMode).ToVisibility();
		/// <summary>
		/// The group filter is shown only in single-TN mode, and the staff filter only in multi-TN
		/// mode.
		/// </summary>
		public Visibility MaFilterVisibility => IsMultipleTnMode.ToVisibility();

		public override bool FilterPredicate(StdLeistungPersonViewModel data)
		{
			return base.FilterPredicate(data);
		}

		#region Action-Menus
		private ActionItemBase[] GetActionMenu()
		{
			if (ActionItems is not null) return ActionItems;
			ActionItems =
			[
				new ActionItem("Leistung erfassen...", "symbol-add-small", ActionCommand, "ADD"),
				new ActionItem("Leistungsgruppe hinzufügen...", "symbol-add-small", ActionCommand, "ADDGROUP"),
				new ActionItem("Eintrag duplizieren...", "clipboard-copy-add-filled-small", ActionCommand, "DUPLICATE"),
				new ActionItem("Eintrag bearbeiten...", "tool-pencil-small", ActionCommand, "EDIT"),
				new ActionSeparatorItem(),
				new ActionItem("Auswahl löschen...", "trash-small", ActionCommand, "DEL"),
				new ActionSeparatorItem(),
				new ActionItem("Ansicht auf diese Gruppe beschränken", "filter-small", ActionCommand, "FILTERGROUP"),
				new ActionHeaderItem("Übernahme-Aktionen"), 
				new ActionItem("Auswahl in andere Dokumentation übergeben...", "clipboard-copy-add-filled-small", ActionCommand, "COPYTOTN"),
			];

			return ActionItems;
		}

		public ActionItemBase[] ActionMenuItems => GetActionMenu();
		public ActionItemBase[] ContextMenuItems => ActionMenuItems;

		/// <summary>
		/// The getter forwards to the parent page; assigning throws, so the parent owns the refresh
		/// callback.
		/// </summary>
		public Action<ISupportsActionMenu> UpdateActionMenuItems { get => Parent.UpdateActionMenuItems; set => throw new NotSupportedException(); }

		#endregion Action-Menus

		#region Printing

		public PrintDataTypes PrintDataType { get; set; }
		/// <summary>
		/// PrintDataType is fixed by the constructor, while the other print flags are set from
		/// outside.
		/// </summary>
		public int? PrintSubId { get; set; }
		public bool OneTimeDefinitionRequest { get; set; }
		public bool IsExport { get; set; }
		/// <summary>
		/// Builds the field tree under "Daten": Leistungsempfänger with its person, Auftrag and
		/// Leistungen, each Leistung with its provider; the third argument gives the path prefix of
		/// each nested field.
		/// </summary>
		public Raldero.Reporting.DataProviders.EntityDataProvider.EntityDataProvider.NavigationProperties GetPrintNavigationParameter()
		{
			var Nav = new Raldero.Reporting.DataProviders.EntityDataProvider.EntityDataProvider.NavigationProperties("Daten");
			
			var leistung = Nav.Add("Leistungsempfänger", "Leistungsempfänger", null, false);
			leistung.Add("Zeitraum");
			leistung.Add("Förderzeitraum");
			leistung.Add("Zusatzangaben", "", "Zusatzangaben.", false);
			
			var empfaenger = leistung.Add("Person", "", "Person.", false);
			empfaenger.Add("Referenznummer", "", "Person.Referenznummer.", false);
			empfaenger.Add("HA", "", "Person.HA.", false);
			empfaenger.Add("KA", "", "Person.KA.", false);
			
			var auftrag = leistung.Add("Auftrag", "", "Auftrag.", false);
			auftrag.Add("Typ", "", "Auftrag.Typ.", false);
			auftrag.Add("Zeitraum");
			auftrag.Add("Produkt", "", "Auftrag.Produkt.", false);
			
			var leistungen = leistung.Add("Leistungen", "", "Leistungen.", false);
			leistungen.Add("Zeitraum");
			leistungen.Add("Produkt", "", "Produkt.", false);
			
			var leistungserbringer = leistungen.Add("Leistungserbringer", "", "Leistungserbringer.", false);
			leistungserbringer.Add("Referenznummer", "", "Leistungserbringer.Referenznummer.", false);
			leistungserbringer.Add("HA", "", "Leistungserbringer.HA.", false);
			leistungserbringer.Add("KA", "", "Leistungserbringer.KA.", false);
			
			return Nav;
		}
		
		public Dictionary<string, object> GetPrintVariables()
		{
			var tnFilters = new Dictionary<string, object>
            {
				{ "Filter", new LeistungenFilterPrintModel(new ZeitraumTypePrintModel(Period.Start, Period.End), new LeistungPrintModel(SelectedGroup), new PersonPrintModel(SelectedProvider)) }
			};

		    return tnFilters;
		}

		public async Task<object> GetPrintDataAsync()
        {
			// Collect all tn ids which are needed
			var tnIds = Items.Where(x => x.Teilnahme is not null).Select(x => x.Teilnahme.ID).Distinct().ToList();

			await using var context = ConnectionManager.NewDataContext();

			// Load all relevant data related to tn including person and valid address
			var relevanteTn = await context.Teilnahmeverlauf.AsNoTracking().AsSplitQuery()
				.Include(x => x.Teilnehmer)
					.ThenInclude(x => x.Referenznummern.Where(r => r.TechDaten.Geloescht == false)).ThenInclude(x => x.Art)
				.Include(x => x.Teilnehmer)
					.ThenInclude(x => x.Adressen.Where(r => r.TechDaten.Geloescht == false))
				.Include(x => x.Auftrag)
				.Where(x => tnIds.Contains(x.ID)) 
				.ToArrayAsync();
				
			// Format it and filter only the tns which are needed
			var tempItems = relevanteTn.Select(x => new TnPrintModel(x)).ToArray();

			foreach (var item in tempItems)
			{
				// Get only leistungen which are for the given tn and a begleitzeit and if not 0min
				item.Leistungen = Items.Where(x => x.Teilnahme?.ID == item.Id && (x.Art is Leistungsart.EL or Leistungsart.GL) && x.GesamtDauerMinuten != 0).Select(x => new LeistungPrintModel(x)).ToArray();
			}

			// Order it finally and put it into collection
			var Dto = new LeistungenPrintModel([.. tempItems.Where(x => x.Leistungen.Any()).OrderBy(x => x.Person.NachnameVorname).ThenBy(x => x.Id).ThenBy(x => x.Zeitraum.Von)]);

            return Dto;
        }

        /// <summary>
        /// The designer, print and finish hooks are required by ISupportPrinting and do nothing for
        /// this view.
        /// </summary>
        public void BeforeDesignExecute(object sender, BeforeDesignEventArgs e)
        {

        }

        /// <summary>
        /// Returns a completed task, so printing continues at once.
        /// </summary>
        public Task BeforePrintExecute(object sender, BeforePrintEventArgs e)
        {
            return Task.CompletedTask;
        }

        public void AfterPrintExecute(object sender, AfterPrintEventArgs e)
        {

        }

        public void PrintFinished(object sender, EventArgs e)
        {

        }

        #endregion

        #region Grid Settings (ISupportsGridLayoutSettings)

        /// <summary>
        /// Name wird separat für jeden Gruppentyp als Identifikation genutzt.
        /// Bei einem Kontextwechsel würden die Standard-Einstellungen durch gespeicherte des vorherigen
        /// Kontext ersetzt und die gewünschten Funktionen nicht mehr nutzbar.
        /// </summary>
        public string GridSettingsName => $"leistungenPage[person, {(IsMultipleTnMode ? "MultiTn" : "SingleTn")}]";

        #endregion
	}
}

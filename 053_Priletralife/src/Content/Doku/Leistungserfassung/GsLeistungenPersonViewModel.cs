/*
 * Loads Leistungen entries for one or more participations (Teilnahmeverlauf) and shows them as a
 * grid of group nodes and child rows. LoadDataAsync works out the parameters and date range,
 * queries the entries with their products, persons, orders and frozen state, and passes them to
 * DisplayLeistungen. DisplayLeistungen builds one synthetic group node per participation, wraps
 * each entity in a person or group row, and fills Groups, the group children and Items. The update
 * and deletion callbacks keep each group's Children array in step with edits.
 * AfterChangeItemsProcess derives the provider and voucher lists, and the selected voucher narrows
 * FilterPredicate.
 */
using System.Collections.ObjectModel;
using System.Windows;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Content.SdKontakt.Models.Printing.ValueTypes;
using Priletra.life.Content.Stammdaten.ViewModels.Items;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers;
using Priletra.life.Printing.PrintModels;
using Raldero.Components.GridControl;
using Raldero.Components.MessageBox;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Components.Extensions;
using Priletra.life.Identity;
using Priletra.life.Printing;
using Raldero.Infrastructure.Messages;
using Raldero.Components.ActionMenu;
using Raldero.Components.UI;
using Raldero.Types.Enums;
using Raldero.Infrastructure.Extensions;
using static Priletra.life.data.EnhancedProperties.TnEnhancedProperties;

namespace Priletra.life.Content.Doku.Leistungserfassung;

public class GsLeistungenPersonViewModel : LeistungenBaseViewModel<GsLeistungPersonViewModel, GsLeistungPersonEditViewModel, GsLeistungGroupViewModel>, ISupportsActionMenu, ISupportPrinting,
    ISupportsGridLayoutSettings
{
	public PrintDocument PrintDocument { get; set; } = PrintDocument.LeistungenMaUnterpunkt;

	public GsLeistungenPersonViewModel(LeistungenPageViewModel parent) : base(parent)
	{
		// The page mode picks the print data type: Teilnahme maps to Teilnahme, Maßnahme to
		// Mandant, and both Auftrag and Teilnehmer map to Auftrag. Any other mode throws while the
		// view model is being constructed.
		PrintDataType = Parent.PageMode switch
		{
			LeistungenPageMode.Teilnahme => PrintDataTypes.Teilnahme,
			LeistungenPageMode.Auftrag => PrintDataTypes.Auftrag,
			LeistungenPageMode.Maßnahme => PrintDataTypes.Mandant,
			LeistungenPageMode.Teilnehmer => PrintDataTypes.Auftrag,
			_ => throw new ArgumentOutOfRangeException()
		};
	}

	public bool IsAvgs { get; set; }

	public bool IsBgs { get; set; }

	public override string PageTitle => "Leistungen";

	/// <summary>
	/// For each deleted row, finds the group whose Id equals the row's GruppeId, removes the row
	/// from its children and refreshes the group's totals. Rows whose group is not in Groups are
	/// left to the base callback alone.
	/// </summary>
	internal override void SuccessfulDeletionCallback(GsLeistungPersonViewModel[] items)
	{
		foreach (var item in items)
		{
			var group = Groups.SingleOrDefault(x => x.Id == item.GruppeId);

			if (group is not null)
			{
				if (group.Children.Any(x => x.Id == item.Id))
				{
					// Children is replaced with a new array rather than changed in place.
					group.Children = group.Children.Except([item]).ToArray();
				}

				group.RefreshCalculatedProperties();
			}
		}

		base.SuccessfulDeletionCallback(items);
	}

	/// <summary>
	/// Makes the saved row a child of exactly the group named by its GruppeId. It is appended if
	/// missing and removed from any other group that still holds it, for example after the group
	/// was changed in the editor. If no group matches GruppeId, no group is touched.
	/// </summary>
	internal override void SuccessfulUpdateCallback(GsLeistungPersonViewModel item, bool isAdding)
	{
		var group = Groups.SingleOrDefault(x => x.Id == item.GruppeId);

		if (group is not null)
		{
			if (group.Children is null)
			{
				group.Children = [item];
			}
			else if (!group.Children.Any(x => x.Id == item.Id))
			{
				group.Children = group.Children.Append(item).ToArray();
			}

			foreach (var g in Groups.Except([group]))
			{
				if (g.Children?.Any(x => x.Id == item.Id) == true)
				{
					g.Children = g.Children.Except([item]).ToArray();
				}
			}

			group.RefreshCalculatedProperties();
		}

		base.SuccessfulUpdateCallback(item, isAdding);
	}

	/// <summary>
	/// FILTERGROUP is only enabled when the selected row is a group node. All other commands keep
	/// the base rules.
	/// </summary>
	internal override bool ActionCommandCanExecute(string Parameter)
	{
		if (Parameter == "FILTERGROUP")
		{
			return SelectedItem is GsLeistungGroupViewModel;
		}

		return base.ActionCommandCanExecute(Parameter);
	}

	internal override void ActionCommandExecuted(string Parameter)
	{
		if (Parameter == "FILTERGROUP")
		{
			// Restricting the view stores the selected group's Id. DisplayLeistungen then keeps
			// the existing Groups instead of rebuilding them.
			SelectedGroupId = SelectedItem.Id;
		}
		else
		{
			base.ActionCommandExecuted(Parameter);
		}
	}

	/// <summary>
	/// Falls back to the loaded participation when none is passed. The new entity starts as
	/// InBearbeitung and is linked to that participation. Only Antrag and GsGruppe are supported;
	/// any other type throws.
	/// </summary>
	public override GsLeistungPersonViewModel CreateNewLeistungViewModel(Teilnahmeverlauf? Tn, Leistungsart type, LeistungParameters? Parameter, Leistungen? template = null)
	{
		//Eintragsparameter aus TN holen
		var CurrentTn = Tn ?? LoadParameters.Tn;
		//Erstelle neue Entity mit allen wichtigen Eigenschaften
		var item = LeistungenManager.Instance.CreateLeistung(type, template, x =>
		{
			x.EnhancedProps.Status = LeistungserfassungStatus.InBearbeitung;
			x.TeilnahmeverlaufID = CurrentTn?.ID;

			// Only a brand-new entry gets a duration of one unit; an entry copied from a template
			// keeps the template's Dauer.
			if (template is null)
			{
				x.Dauer.Einheit = 1;
			}
		});
		// The current user is passed as the provider, and no preloaded persons are passed.
		var pars = GetLeistungVmParameters(null, CurrentTn?.AuftragID, IdentityManager.User.UserId, CurrentTn?.TeilnehmerID);
		var tnEnhancedProps = CurrentTn?.EnhancedProps;

		return type switch
		{
			Leistungsart.Antrag => new GsLeistungPersonViewModel(item, pars, tnEnhancedProps) { Teilnahme = CurrentTn, Leistungsempfänger = CurrentTn?.Teilnehmer },
			Leistungsart.GsGruppe => new GsLeistungGroupViewModel(item, pars, tnEnhancedProps) { Teilnahme = CurrentTn, Leistungsempfänger = CurrentTn?.Teilnehmer },
			_ => throw new NotSupportedException($"LeistungenPersonViewModel::CreateNewLeistungViewModel - type {type} is not supported!")
		};
	}

	/// <summary>
	/// Always attaches the loaded participation and its recipient, whatever participation
	/// OriginalItem itself refers to.
	/// </summary>
	public override GsLeistungPersonViewModel GetLeistungViewModel(Leistungen OriginalItem, LeistungParameters Parameter)
	{
		return new GsLeistungPersonViewModel(OriginalItem, Parameter, LoadParameters.Tn?.EnhancedProps) { Teilnahme = LoadParameters.Tn, Leistungsempfänger = LoadParameters.Tn?.Teilnehmer };
	}

	/// <summary>
	/// The recipient id comes from the row or, failing that, from the passed parameters. The editor
	/// only offers groups of that same recipient.
	/// </summary>
	public override GsLeistungPersonEditViewModel CreateNewEditViewModel(GsLeistungPersonViewModel item, object parameter)
	{
		var empfId = item.Leistungsempfänger?.ID;

		if (parameter is LeistungParameters param)
		{
			item.Parameters = param;
			empfId ??= param.LeistungsempfängerPersonId;
		}

		// Virtual groups are excluded, except in multi-participation mode, where the synthetic
		// nodes with negative ids are also offered. If no recipient id is known, only groups
		// without a recipient match.
		var groups = Groups.Where(x => x.Leistungsempfänger?.ID == empfId && (!x.IsVirtualGruppe || (IsMultipleTnMode && x.Id < 0))).ToArray();

		return item is GsLeistungGroupViewModel g
			? new GsLeistungGroupEditViewModel(g, new ObservableCollection<GsLeistungGroupViewModel>(groups))
			: new GsLeistungPersonEditViewModel(item, new ObservableCollection<GsLeistungGroupViewModel>(groups), IsMultipleTnMode);
	}

	public override async Task LoadDataAsync(LoadEventMessage Data)
	{
		// Parameters from the message win; otherwise the previously stored ones are reused. The
		// call throws if neither has ever been set.
		var param = ((Data as LoadEventMessage<LeistungenLoadParameters>)?.Parameters ?? LoadParameters) ?? throw new ArgumentNullException(nameof(LoadParameters), "Die Parameter müssen mindestens einmal gesetzt werden.");
		LoadParameters = param;

		var CurrentTn = LoadParameters.Tn;
		DateTime? from;
		DateTime? to;
		// A start of DateTime.MinValue counts as open, so no lower bound is applied.
		if (Period is not null && Period.Start != DateTime.MinValue)
		{
			from = Period.Start;
		}
		else
		{
			from = null;
		}

		if (Period is not null && Period.End != DateTime.MaxValue)
		{
			// The end is widened to the last second of its day, so an end at 00:00 includes
			// everything up to 23:59:59 of that day.
			to = Period.End.Date.AddDays(1.0).AddSeconds(-1.0);
		}
		else
		{
			to = null;
		}

		// An override range replaces the period entirely. A missing Von becomes DateTime.MinValue
		// and a missing Bis becomes DateTime.MaxValue, so both bounds are always set on this path.
		if (LoadParameters.OverrideZeitraum is not null)
		{
			from = LoadParameters.OverrideZeitraum.Von.GetValueOrDefault();
			to = LoadParameters.OverrideZeitraum.Bis ?? DateTime.MaxValue;
		}

		await using var db = ConnectionManager.NewDataContext();

		var query = GetLeistungenQuery(db, LoadParameters.TnIds, from, to);
		var leistungen = await query.ToArrayAsync();
		await LoadProjectSettingsAsync(leistungen);

		var products = await LoadProductsAsync(db, leistungen);
		var persons = await LoadReferencePersonsAsync(db, leistungen);
		var aufträge = await LoadAufträgeAsync(db, leistungen);
		// These entities are later matched by Contains to mark rows as frozen.
		var readOnlyLeistungen = await LeistungenManager.Instance.GetFrozenTnItemsAsync(leistungen);

		// The id correction only runs when a single participation is loaded. Both branches then
		// display the same data.
		if (CurrentTn is not null)
		{
			// Rewrites the stored properties once when a voucher id in the enhanced properties
			// does not appear in the property string.
			if (CurrentTn.EnhancedProps.AvgsItems.Any(x => !CurrentTn.Eigenschaften!.Contains(x.Id.ToString())) || CurrentTn.EnhancedProps.BgsItems.Any(x => !CurrentTn.Eigenschaften!.Contains(x.Id.ToString())))
			{
				await CorrectIdsGs(CurrentTn);
			}

			DisplayLeistungen(leistungen, persons, products, aufträge, readOnlyLeistungen);
		}
		else
		{
			DisplayLeistungen(leistungen, persons, products, aufträge, readOnlyLeistungen);
		}
	}

	/// <summary>
	/// Serialises the enhanced properties back into the stored property string and saves them. It
	/// then copies the result onto the in-memory participation so later checks see the
	/// new string.
	/// </summary>
	private async Task CorrectIdsGs(Teilnahmeverlauf Tn)
	{
		await using var db = ConnectionManager.NewDataContext();

		// SingleAsync throws if the participation row is missing or is not unique.
		var dbItem = await db.Teilnahmeverlauf
			.SingleAsync(x => x.ID == Tn.ID);

		var eigenschaften = dbItem.EnhancedProps;
		PropertyManager.SetPropertyString(dbItem, eigenschaften);

		await db.SaveChangesAsync();

		Tn.Eigenschaften = dbItem.Eigenschaften;

		ViewModelBase.Log.Warn("Gutschein-Ids korrigiert.");
	}


	/// <summary>
	/// Entries are grouped by participation. Each group gets a synthetic node with GruppeId 0, and
	/// its id counts down from -1: the first participation gets -1, the second -2, and so on. The
	/// node is only added as a visible row in multi-participation mode.
	/// </summary>
	private void DisplayLeistungen(Leistungen[] leistungen, PersonenBase[] persons, Produkte[] products, ILookup<int, Auftraege> aufträge, Leistungen[] readOnlyLeistungen)
	{
		List<GsLeistungPersonViewModel> items = [];

		var tmpId = -1;
		foreach (var option in leistungen.GroupBy(x => x.TeilnahmeverlaufID))
		{
			var groupNode = new GsLeistungGroupViewModel
			{
				Id = tmpId--,
				GruppeId = 0,
				Teilnahme = option.First().Teilnahmeverlauf,
				Zeitraum = new ZeitraumType(option.First().Teilnahmeverlauf.Zeitraum)
			};

			if (IsMultipleTnMode)
			{
				items.Add(groupNode);
			}


			GsLeistungPersonViewModel? i = null;

			foreach (var Item in option)
			{
				var Tn = Item.Teilnahmeverlauf;

				// When the participant was not loaded with the entity, it is taken from the
				// preloaded persons. Single throws if it is absent there.
				if (Tn.Teilnehmer is null)
				{
					Tn.Teilnehmer = persons.Single(x => x.ID == Item.Teilnahmeverlauf.TeilnehmerID);
				}

				// A person id is only passed for GsGruppe entries.
				var parms = GetLeistungVmParameters(persons, Item.Teilnahmeverlauf.AuftragID, (Leistungsart)Item.Art is Leistungsart.GsGruppe ? Item.PersonID : null, Item.Teilnahmeverlauf.TeilnehmerID);

				// Normal and Antrag entries become person rows and GsGruppe entries become group
				// rows. Any other Art throws.
				var newItem = (Leistungsart)Item.Art switch
				{
					Leistungsart.Normal or Leistungsart.Antrag => new GsLeistungPersonViewModel(Item, parms, Item.Teilnahmeverlauf.EnhancedProps),
					Leistungsart.GsGruppe => new GsLeistungGroupViewModel(Item, parms, Item.Teilnahmeverlauf.EnhancedProps),
					_ => throw new NotSupportedException($"LeistungenPersonViewModel::DisplayLeistungen - type {Item.Art} is not supported!")
				};

				newItem.Teilnahme = groupNode.Teilnahme;
				newItem.Leistungserbringer = persons.FirstOrDefault(x => x.ID == newItem.PersonId);
				// Only entries without their own group are attached to the participation's
				// synthetic node.
				newItem.GruppeId ??= groupNode.Id;

				if (newItem.ProduktId.HasValue)
				{
					// The product is only applied when it was actually loaded. An unknown
					// ProduktId leaves the row without product data.
					if (products.Any(x => x.ID == newItem.ProduktId!.Value))
					{
						newItem.ApplyProduct(products.Single(x => x.ID == newItem.ProduktId!.Value));
					}
				}

				if (newItem.Teilnahme.AuftragID.HasValue)
				{
					// Looking up a missing key in an ILookup yields an empty sequence, so Auftrag
					// becomes null instead of throwing.
					newItem.Auftrag = aufträge[newItem.Teilnahme.AuftragID!.Value].FirstOrDefault();
				}

				newItem.IsFrozen = readOnlyLeistungen.Contains(Item);

				items.Add(newItem);

				// Keeps the first row of the participation. A GroupBy group is never empty, so i
				// is set by the time the node copies its recipient, provider, order and
				// properties.
				i ??= newItem;
			}

			groupNode.Bezeichnung = i!.Leistungsempfänger!.ToName();
			groupNode.Leistungsempfänger = i.Leistungsempfänger;
			groupNode.PersonId = i.PersonId;
			groupNode.AuftragId = i.AuftragId;
			groupNode.TnEnhancedProperties = i.TnEnhancedProperties;

			if (groupNode.Teilnahme.AuftragID.HasValue)
			{
				groupNode.Auftrag = aufträge[groupNode.Teilnahme.AuftragID!.Value].FirstOrDefault();
			}

			// The node's own GruppeId is 0, so the node is never counted among its own children.
			groupNode.SetChildren(items.Where(x => x.Teilnahme == groupNode.Teilnahme && x.GruppeId != 0).ToArray());
		}

		// While a group filter is active, the existing Groups are kept so the filtered group stays
		// resolvable.
		if (SelectedGroupId is null)
		{
			var groups = EnsureExpandAllNodes(items);
			Groups = [.. groups];
		}

		BuildGroups(items);

		Items = [.. SortRootGroups(items)];
		AfterChangeItemsProcess(persons);
	}

	/// <summary>
	/// In multi-participation mode the root nodes (GruppeId 0) are filled; otherwise the groups
	/// with a negative GruppeId are filled. Each of them receives every non-virtual row.
	/// </summary>
	private void BuildGroups(List<GsLeistungPersonViewModel> items)
	{
		foreach (var g in IsMultipleTnMode ? Groups.Where(x => x.GruppeId == 0) : Groups.Where(x => x.GruppeId < 0))
		{
			g.SetChildren(items.Where(x => !x.IsVirtualGruppe).ToArray());
		}
	}

	/// <summary>
	/// Persons are queried from the database when none are passed in. Providers combine each row's
	/// main provider with the additional providers that are persons with a positive id, and the
	/// result is sorted by name. Single throws if such an id is missing from persons.
	/// </summary>
	public override void AfterChangeItemsProcess(PersonenBase[]? Persons = null)
	{
		var persons = Persons ?? GetRelatedPersons(Items);
		var providers1 = Items.Where(x => x.Leistungserbringer is not null).Select(x => x.Leistungserbringer)
			.Distinct().Select(x => new PersonenBaseViewModel(x!, null)).ToArray();

		var providers2 = Items.Where(x => x.AdditionalLeistungserbringer is not null)
			.SelectMany(x => x.AdditionalLeistungserbringer!)
			.Where(x => x.Quelle == EintragGespächspartnerArt.Person && x.QuelleId > 0)
			.Select(x => x.QuelleId)
			.Distinct()
			.Select(x => persons.Single(p => p.ID == x))
			.Select(x => new PersonenBaseViewModel(x, null)).ToArray();

		Providers = [.. providers1.Concat(providers2).OrderBy(x => x.OriginalItem.Name)];

		// Collects the billing elements of all non-virtual rows, once per Id. AVGS and BGS items
		// get a display name of the form "Bezeichnung (Seriennummer; status)". In
		// multi-participation mode this is prefixed with "recipient name: ". Other element types
		// are added with their DisplayName unchanged.
		List<AbrechnungItemBase> gsList = [];
		foreach (var gs in Items.Where(x => !x.IsVirtualGruppe))
		{
			if (gs.TnEnhancedProperties?.Abrechnungselemente is not null)
			{
				foreach (var g in gs.TnEnhancedProperties.Abrechnungselemente.Where(e => !gsList.Any(g => g.Id == e.Id)).ToArray())
				{
					if (IsMultipleTnMode)
					{
						if (g is AvgsItem avgMa)
						{
							g.DisplayName = $"{gs.Leistungsempfänger!.ToName()}: {g.Bezeichnung} ({g.Seriennummer}; {avgMa.Status!.NeuerStatus})";
						}
						else if (g is BgsItem bgMa)
						{
							g.DisplayName = $"{gs.Leistungsempfänger!.ToName()}: {g.Bezeichnung} ({g.Seriennummer}; {bgMa.Status!.NeuerStatus})";
						}
					}
					else
					{
						if (g is AvgsItem avg)
						{
							g.DisplayName = $"{g.Bezeichnung} ({g.Seriennummer}; {avg.Status!.NeuerStatus})";
						}
						else if (g is BgsItem bg)
						{
							g.DisplayName = $"{g.Bezeichnung} ({g.Seriennummer}; {bg.Status!.NeuerStatus})";
						}
					}

					gsList.Add(g);
				}
			}
		}

		Gutscheine = gsList.ToArray();
	}


	/// <summary>
	/// Collects the person ids of the rows' entities and of their additional person providers, then
	/// loads those persons through a synchronous context.
	/// </summary>
	private PersonenBase[] GetRelatedPersons(IEnumerable<GsLeistungPersonViewModel> items)
	{
		var ids1 = items.Where(x => x.OriginalItem?.PersonID.HasValue == true).Select(x => x.OriginalItem!.PersonID!.Value).Distinct();
		var ids2 = items.Where(x => x.AdditionalLeistungserbringer is not null)
			.SelectMany(x => x.AdditionalLeistungserbringer!)
			.Where(x => x.Quelle == EintragGespächspartnerArt.Person)
			.Select(x => x.QuelleId);

		var PersonIds = ids1.Concat(ids2);

		using var db = ConnectionManager.NewDataContext();
		return [.. db.PersonenBase.Where(x => PersonIds.Contains(x.ID))];
	}

	public AbrechnungItemBase[] Gutscheine { get => GetValue<AbrechnungItemBase[]>()!; private set => SetValue(value); }

	public Guid? SelectedGutscheinId
	{
		get => GetValue<Guid?>();
		set => SetValue(value, OnSelectedGutscheinIdChanged);
	}

	/// <summary>
	/// Selecting a voucher hides the period and group filters and reapplies the filter.
	/// </summary>
	private void OnSelectedGutscheinIdChanged()
	{
		Changed(nameof(ZeitraumFilterVisibility));
		Changed(nameof(GruppenFilterVisibility));
		ApplyFilter();
	}

	public Visibility ZeitraumFilterVisibility => (!SelectedGutscheinId.HasValue).ToVisibility();

	/// <summary>
	/// The group filter is only offered in single-participation mode and the Ma filter only in
	/// multi-participation mode; both are hidden while a voucher is selected.
	/// </summary>
	public Visibility GruppenFilterVisibility => (!IsMultipleTnMode && !SelectedGutscheinId.HasValue).ToVisibility();

	public Visibility MaFilterVisibility => (IsMultipleTnMode && !SelectedGutscheinId.HasValue).ToVisibility();

	/// <summary>
	/// A row must pass the base filter. When a voucher is selected, its inherited voucher id must
	/// also equal that voucher.
	/// </summary>
	public override bool FilterPredicate(GsLeistungPersonViewModel data)
	{
		if (base.FilterPredicate(data))
		{
			if (SelectedGutscheinId.HasValue)
			{
				return data.GutscheinIdInherited == SelectedGutscheinId;
			}

			return true;
		}

		return false;
	}

#region Leistungsauswahl-Menü

	/// <summary>
	/// The menu is built on first access and then reused, so the same item instances are returned
	/// every time.
	/// </summary>
	private ActionItemBase[]? ActionItems;

	private ActionItemBase[] GetActionMenu()
	{
		if (ActionItems is not null)
		{
			return ActionItems;
		}

		ActionItems =
		[
			new ActionItem("Leistung erfassen...", "symbol-add-small", ActionCommand, "ADD"),
			new ActionItem("Leistungsgruppe hinzufügen...", "symbol-add-small",ActionCommand, "ADDGROUP"),
			new ActionItem("Eintrag duplizieren...", "clipboard-copy-add-filled-small",ActionCommand, "DUPLICATE"),
			new ActionItem("Eintrag bearbeiten...", "tool-pencil-small",ActionCommand, "EDIT"),
			new ActionSeparatorItem(),
			new ActionItem("Auswahl löschen...", "trash-small", ActionCommand, "DEL"),
			new ActionSeparatorItem(),
			new ActionItem("Ansicht auf diese Gruppe beschränken", "filter-small", ActionCommand, "FILTERGROUP"),
			new ActionHeaderItem("Übernahme-Aktionen"),
			new ActionItem("Auswahl in andere Dokumentation übergeben...", "clipboard-copy-add-filled-small",ActionCommand,"COPYTOTN")
		];

		return ActionItems;
	}

	public ActionItemBase[] ActionMenuItems => GetActionMenu();

	public ActionItemBase[] ContextMenuItems => ActionMenuItems;

	/// <summary>
	/// The getter forwards to the parent page. Assigning a value always throws.
	/// </summary>
	public Action<ISupportsActionMenu> UpdateActionMenuItems { get => Parent.UpdateActionMenuItems; set => throw new NotSupportedException(); }

#endregion

#region Printing

	public PrintDataTypes PrintDataType { get; set; }

	public int? PrintSubId { get; set; }

	public bool OneTimeDefinitionRequest { get; set; }

	public bool IsExport { get; set; }

	/// <summary>
	/// Builds the navigation tree for the report data provider: the data root holds the recipient,
	/// which holds Person, Auftrag and Leistungen. Auftrag is added under the recipient, not under
	/// Person, and each Leistung holds its product and provider.
	/// </summary>
	public EntityDataProvider.NavigationProperties GetPrintNavigationParameter()
	{
		var Leistungen = new EntityDataProvider.NavigationProperties("Daten");
		
		var Empfänger = Leistungen.Add("Leistungsempfänger", "Leistungsempfänger");
		Empfänger.Add("Zeitraum");
		Empfänger.Add("Förderzeitraum");
		Empfänger.Add("Zusatzangaben", "", "Zusatzangaben.");
		
			var Person = Empfänger.Add("Person", "", "Person.");
			Person.Add("Referenznummer", "", "Person.Referenznummer.");
			Person.Add("HA", "", "Person.HA.");
			Person.Add("KA", "", "Person.KA.");
				var Auftrag = Empfänger.Add("Auftrag", "", "Auftrag.");
				Auftrag.Add("Typ","", "Auftrag.Typ.");
			Auftrag.Add("Zeitraum");
			Auftrag.Add("Produkt", "", "Auftrag.Produkt.");

			var Leistung = Empfänger.Add("Leistungen", "", "Leistungen.");
			Leistung.Add("Zeitraum");
			Leistung.Add("Produkt", "", "Produkt.");
			var Leistungserbringer = Leistung.Add("Leistungserbringer", "", "Leistungserbringer.");
			Leistungserbringer.Add("Referenznummer", "", "Leistungserbringer.Referenznummer.");
			Leistungserbringer.Add("HA", "", "Leistungserbringer.HA.");
			Leistungserbringer.Add("KA", "", "Leistungserbringer.KA.");

			return Leistungen;
	}

	/// <summary>
	/// The filter variable takes the current period, the selected group and the selected provider.
	/// </summary>
	public Dictionary<string, object> GetPrintVariables() => new()
	{
		{ "Filter", new LeistungenFilterPrintModel(new ZeitraumTypePrintModel(Period.Start, Period.End), new LeistungPrintModel(SelectedGroup), new PersonPrintModel(SelectedProvider)) }
	};

	/// <summary>
	/// Reloads every participation referenced by the current Items, including the participant's
	/// non-deleted reference numbers and addresses and the order. It attaches each participation's
	/// Normal and Antrag rows with a non-zero total duration. Participations without such rows are
	/// dropped, and the rest are sorted by person name, id and start.
	/// </summary>
	public async Task<object?> GetPrintDataAsync()
	{
		var tnIds = Items.Where(x => x.Teilnahme is not null).Select(x => x.Teilnahme.ID).Distinct().ToList();

		await using var db = ConnectionManager.NewDataContext();

		// The split query loads the included collections in separate queries; nothing is tracked
		// because the data is only read for printing.
		var ts = await db.Teilnahmeverlauf
			.AsNoTracking()
			.AsSplitQuery()
			.Include(x => x.Teilnehmer)
			.ThenInclude(x => x!.Referenznummern!.Where(r => r.TechDaten.Geloescht == false)).ThenInclude(x => x.Art)
			.Include(x => x.Teilnehmer)
			.ThenInclude(x => x!.Adressen!.Where(r => r.TechDaten.Geloescht == false))
			.Include(x => x.Auftrag)
			.Where(x => tnIds.Contains(x.ID))
			.ToArrayAsync();

		var tnItems = ts.Select(x => new TnPrintModel(x)).ToArray();

		foreach (var item in tnItems)
		{
			item.Leistungen = Items.Where(x => x.Teilnahme?.ID == item.Id && x.Art is Leistungsart.Normal or Leistungsart.Antrag && x.GesamtDauerMinuten != 0).Select(x => new LeistungPrintModel(x)).ToArray();
		}

		var items = tnItems.Where(x => x.Leistungen.Any())
			.OrderBy(x => x.Person.NachnameVorname)
			.ThenBy(x => x.Id)
			.ThenBy(x => x.Zeitraum.Von)
			.ToArray();

		return new LeistungenPrintModel(items);
	}

	#endregion

	public void BeforeDesignExecute(object? sender, BeforeDesignEventArgs e)
	{
	}

	public Task BeforePrintExecute(object? sender, BeforePrintEventArgs e)
	{
		return Task.CompletedTask;
	}

	public void AfterPrintExecute(object? sender, AfterPrintEventArgs e)
	{
	}

	public void PrintFinished(object? sender, EventArgs e)
	{
	}

	/// <summary>
	/// The layout key differs between single- and multi-participation mode, so each mode keeps its
	/// own grid layout.
	/// </summary>
	public System.String GridSettingsName => $"leistungenPage[person,Gutschein,{(IsMultipleTnMode ? "MultiTn" : "SingleTn")}]";
}

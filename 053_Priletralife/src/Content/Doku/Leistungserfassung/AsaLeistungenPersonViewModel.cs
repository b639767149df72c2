/*
 * Loads a page's AsA service entries and shows them as a tree of synthetic group nodes, and
 * supplies the data and variables used to print them. LoadDataAsync reads two sets of entries, the
 * page's orders, their contingents, debitors, products, per-order unit minutes and persons, and
 * stores several of these in properties. DisplayLeistungen then builds the view models: quota
 * nodes first, then one or more nodes per participation, and links children to parents through
 * GruppeId before it fills Groups and Items. GetViewModelParameters reads Orders, Products,
 * OrderDebitors and OrderUeMinutes, so these must be set before any entry view model is built. The
 * print members and the provider list read the resulting Items.
 */
using System.Runtime.CompilerServices;
using Priletra.life.Content.Auftrag.Stammdaten;
using Priletra.life.Content.SdKontakt.Models.Printing.ValueTypes;
using Priletra.life.Content.Stammdaten.ViewModels.Items;
using Priletra.life.Content.Stammdaten.ViewModels.Sections;
using Priletra.life.data;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers;
using Priletra.life.Managers.Kontingente;
using Priletra.life.Printing;
using Priletra.life.Printing.PrintModels;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Infrastructure.Messages;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using static Raldero.Reporting.DataProviders.EntityDataProvider.EntityDataProvider;
using Raldero.Types.Enums;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Windows;
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Content.Doku.Leistungserfassung;

/// <summary>
/// Lists AsA entries for participations, orders or clients, depending on the parent page mode; grid
/// layouts are stored apart for single- and multi-participation mode.
/// </summary>
public class AsaLeistungenPersonViewModel : LeistungenBaseViewModel<AsaFlexLeistungPersonViewModel, AsaFlexLeistungEditViewModel, AsaFlexLeistungGroupViewModel>, ISupportPrinting, Raldero.Components.GridControl.ISupportsGridLayoutSettings
{
    #region 14 Printing

    /// <summary>
    /// Default document for this list; it stays settable so the printing side can swap it.
    /// </summary>
    public PrintDocument PrintDocument { get; set; } = PrintDocument.DdOpLeistungKonto;

    #endregion

    #region 10 Cons/Des

    /// <summary>
    /// Maps the parent page mode to the print data type: order-like modes (Auftrag, Produktprojekt,
    /// Project) print as Auftrag, the participation modes as Teilnahme. Any mode not in the switch
    /// throws ArgumentOutOfRangeException, so a new page mode must be added here.
    /// </summary>
    public AsaLeistungenPersonViewModel(LeistungenPageViewModel parent)
        : base(parent)
    {
        if (Parent is null)
        {
            // With no parent page there is no mode to go by, so participation printing is the
            // default.
            PrintDataType = PrintDataTypes.Teilnahme;
        }
        else
        {
            PrintDataType = Parent.PageMode switch
            {
                LeistungenPageMode.Teilnahme => PrintDataTypes.Teilnahme,
                LeistungenPageMode.Auftrag => PrintDataTypes.Auftrag,
                LeistungenPageMode.Mandant => PrintDataTypes.Mandant,
                LeistungenPageMode.Produktprojekt => PrintDataTypes.Auftrag,
                // the modes in which LeistungenPageViewModel creates this list
                LeistungenPageMode.SingleTn or LeistungenPageMode.FilteredTn => PrintDataTypes.Teilnahme,
                LeistungenPageMode.Project => PrintDataTypes.Auftrag,
                _ => throw new ArgumentOutOfRangeException()
            };
        }
    }

    #endregion

    #region 12 Base-overrides

    public override string PageTitle => "AsA-Leistungen";

    /// <summary>
    /// The same mode test decides whether quota nodes are built in DisplayAuftragKontingente and
    /// whether EnsureSelectedProduct presets a product.
    /// </summary>
    public bool UseProductProjectFilter => Parent.PageMode == LeistungenPageMode.Produktprojekt;

    public Visibility ProductFilterVisibility => UseProductProjectFilter.ToVisibility();

    /// <summary>
    /// Currently selected order in the additional filter process
    /// </summary>
    public int? SelectedProductId
    {
        get => GetValue<int?>();
        // Every change reloads the list, because both entry queries filter on this product.
        set => SetValue(value, OnSelectedProductIdChanged);
    }

    private void OnSelectedProductIdChanged()
    {
        // A fresh message is passed, so the reload uses the current period and order context.
        LoadData(new LoadEventMessage());
    }

    /// <summary>
    /// Gets or sets the NullText of the related Combobox.
    /// </summary>
    public string ProductSelectionNullText
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    /// <summary>
    /// Set by LoadDataAsync. DisplayAuftragKontingente uses Single on it, so each quota's order
    /// must occur here exactly once.
    /// </summary>
    public IEnumerable<Auftraege> Orders
    {
        get => GetValue<IEnumerable<Auftraege>>();
        set => SetValue(value);
    }

    public IEnumerable<Produkte> Products
    {
        get => GetValue<IEnumerable<Produkte>>();
        set => SetValue(value);
    }

    /// <summary>
    /// Order ID to debitor. The value can be null when an order has no debitor that is not deleted.
    /// </summary>
    public Dictionary<int, Kontakte> OrderDebitors
    {
        get => GetValue<Dictionary<int, Kontakte>>();
        set => SetValue(value);
    }

    /// <summary>
    /// Stops saving when the form shows the recipient field but no participation is set. It returns
    /// false at once, without running the base checks; otherwise the base decides.
    /// </summary>
    internal override Task<bool> BeforeUpdate(AsaFlexLeistungEditViewModel item, bool isAdding)
    {
        if (item.ShowLeistungsempfänger && item.Leistung.Teilnahme == null)
        {
            Msg.Show("Leistungen",
                "Vorgehensweise nicht möglich",
                "Es wurde kein Leistungsempfänger angegeben." +
                "<br/><br/>" +
                "Diese Angabe ist obligatorisch." +
                "<br/><br/>" +
                "Korrigieren Sie Ihre Angaben oder brechen Sie den Vorgang ab.");

            return Task.FromResult(false);
        }

        return base.BeforeUpdate(item, isAdding);
    }

    /// <summary>
    /// Provides a route to the corresponding ViewModel for the respective leistungsart/group type.
    /// </summary>
    /// <param name="Type"></param>
    /// <param name="Parameter"></param>
    /// <returns></returns>
    /// <exception cref="NotSupportedException"></exception>
    public override AsaFlexLeistungPersonViewModel CreateNewLeistungViewModel(Teilnahmeverlauf? Tn, Leistungsart Type, LeistungParameters Parameter, Leistungen? template = null)
    {
        // Falls back to the participation of the load parameters, which must then be set.
        var CurrentTn = Tn ?? LoadParameters!.Tn;

        // The initializer marks the new entry as Angelegt and links it to the participation. The
        // duration unit is set to minutes only for a blank entry, so a copy keeps its template's
        // unit.
        var leistung = LeistungenManager.Instance.CreateLeistung(Type, template, x =>
        {
            x.EnhancedProps.Status = LeistungserfassungStatus.Angelegt;
            x.TeilnahmeverlaufID = CurrentTn?.ID;

            if (template == null)
                x.Dauer.Einheit = (int?)ZeitraumEinheiten.Minuten;
        });

        // Planned group attendances and events become person rows priced for the active order and
        // selected product. Group hours become group rows with the caller's parameters. Every
        // other kind throws.
        switch (Type)
        {
            case Leistungsart.Plangruppenteilnahme:
            case Leistungsart.Veranstaltung:
            {
                // An empty person list is passed, so no provider or participant person is resolved
                // for a new row.
                var vm = new AsaFlexLeistungPersonViewModel(leistung, GetViewModelParameters([], AuftragContainer.AktivAuftragID,
                    SelectedProductId));
                vm.Teilnahme = CurrentTn;
                vm.Leistungsempfänger = CurrentTn?.Teilnehmer;
                return vm;
            }
            case Leistungsart.Gruppenstunde:
            {
                var vm = new AsaFlexLeistungGroupViewModel(leistung, Parameter);
                vm.Teilnahme = CurrentTn;
                vm.Leistungsempfänger = CurrentTn?.Teilnehmer;
                return vm;
            }
            default:
                throw new NotSupportedException(
                    $"LeistungenOrderOverviewViewModel::NewEntryViewModel - type {Type} is not supported!");
        }
    }

    /// <summary>
    /// Wraps a stored entry. Participation and recipient come from the load parameters, not from
    /// the entry itself.
    /// </summary>
    public override AsaFlexLeistungPersonViewModel GetLeistungViewModel(Leistungen OriginalItem, LeistungParameters Parameter)
    {
        var vm = new AsaFlexLeistungPersonViewModel(OriginalItem, Parameter);
        vm.Teilnahme = LoadParameters!.Tn;
        vm.Leistungsempfänger = LoadParameters.Tn?.Teilnehmer;

        return vm;
    }

    /// <summary>
    /// Provides a route to the corresponding ModifyEntry-ViewModel for the respective leistungsart/group type.
    /// </summary>
    /// <param name="item"></param>
    /// <param name="parameter"></param>
    /// <returns></returns>
    public override AsaFlexLeistungEditViewModel CreateNewEditViewModel(AsaFlexLeistungPersonViewModel item, object? parameter)
    {
        return new AsaFlexLeistungEditViewModel(item);
    }

    /// <summary>
    /// Checks for the prerequesites needed for this ViewModel to run in the current application context.
    /// </summary>
    /// <returns>
    /// True if all prerequestites are met, otherwise
    /// false.
    /// </returns>
    public override bool CheckLoadPrerequisites()
    {
        // Runs before the base check, so in Produktprojekt mode a product is preset before the
        // first load.
        EnsureSelectedProduct();

        return base.CheckLoadPrerequisites();
    }

    /// <summary>
    /// Implements the logic for loading the required data for the content in each top-level-pages
    /// children.
    /// </summary>
    /// <param name="Data"></param>
    public override async Task LoadDataAsync(LoadEventMessage Data)
    {
        // In the reactivation process (an AsR order is active), reactivation group attendances take
        // the place of planned group attendances in the two queries below.
        var isReactivationProcess = AuftragContainer.IsAuftragstyp(Auftragstyp.AsR) || AuftragContainer.IsAuftragstyp(Auftragstyp.AsRmitLbr);
        // Chooses which entry kind the first query takes and the second query leaves out.
        var pt = !isReactivationProcess ? Leistungsart.Plangruppenteilnahme : Leistungsart.Reaktivierungsgruppenteilnahme;
        // One context serves all the queries below and is disposed when the method ends.
        await using var QlContext = ConnectionManager.NewDataContext(nameof(LoadDataAsync));

        // Loads only entries of the planned or reactivation attendance kind; the second query
        // loads every other kind for the same period and order filter. The list has only the
        // default grouping here, in which an entry is not bounded by the period end.
        var tnLeistungen = await QlContext.Leistungen
            .Include(x => x.Teilnahmeverlauf)
            .Include(x => x.Produkt)
            .Include(x => x.Person)
                .ThenInclude(x => x.Referenznummern)
                    .ThenInclude(x => x.Art)
            .Include(x => x.Teilnahmeverlauf)
                .ThenInclude(x => x.Teilnehmer)
                    .ThenInclude(x => x.Referenznummern)
                        .ThenInclude(x => x.Art)
            .AsSplitQuery()
            .AsNoTracking()
            .Where(x =>
                x.Teilnahmeverlauf != null &&
                x.Zeitraum.Von != null &&
                x.Zeitraum.Von >= Period.Start &&
                (AuftragContainer.HasAuftrag && x.Teilnahmeverlauf.AuftragID == AuftragContainer.AktivAuftragID ||
                 !AuftragContainer.HasAuftrag && x.Teilnahmeverlauf.AuftragID != null) &&
                x.Art == (byte)pt &&
                x.TechDaten.Geloescht == false &&
                (SelectedProductId == null || x.ProduktId == SelectedProductId))
            .ToArrayAsync();

        // Same filters as the first query, but for every other kind. Entries need a participation
        // and a start on or after Period.Start. With an active order, only that order's
        // participations count; without one, any participation that has an order. Deleted entries
        // are excluded, and the selected product applies when set.
        var tnGroupedLeistungen = await QlContext.Leistungen
            .Include(x => x.Teilnahmeverlauf)
            .Include(x => x.Produkt)
            .Include(x => x.Person)
                .ThenInclude(x => x.Referenznummern)
                    .ThenInclude(x => x.Art)
            .Include(x => x.Teilnahmeverlauf)
                .ThenInclude(x => x.Teilnehmer)
                    .ThenInclude(x => x.Referenznummern)
                        .ThenInclude(x => x.Art)
            .AsSplitQuery()
            .AsNoTracking()
            .Where(x => x.Teilnahmeverlauf != null &&
                        x.Zeitraum.Von != null &&
                        x.Zeitraum.Von >= Period.Start &&
                        (AuftragContainer.HasAuftrag && x.Teilnahmeverlauf.AuftragID == AuftragContainer.AktivAuftragID ||
                         !AuftragContainer.HasAuftrag && x.Teilnahmeverlauf.AuftragID != null) &&
                        x.Art != (byte)pt &&
                        x.TechDaten.Geloescht == false &&
                        (SelectedProductId == null || x.ProduktId == SelectedProductId))
            .ToArrayAsync();

        // The page's orders: LeistungenPageViewModel picks them by their AsA billing mode.
        var auftragIds = LoadParameters!.AuftragIds ?? [];
        // Only orders listed in the load parameters are loaded; with an active order, only that
        // one. An empty list yields no orders.
        var orders = await QlContext.Auftraege
            .Include(x => x.Konfig)
            .Where(x => x.Zeitraum.Von != null &&
                (AuftragContainer.HasAuftrag && x.ID == AuftragContainer.AktivAuftragID ||
                 !AuftragContainer.HasAuftrag && x.ID != null) &&
                auftragIds.Contains(x.ID))
            .ToArrayAsync();

        // The AsA flex contingents of the orders (KontingentManager picks the flat-rate ones).
        var kontingente = (await KontingentManager.GetAsaContingentsByOrderIdsAsync(orders.Select(x => x.ID).ToArray()))
            .Select(x => x.OriginalItem)
            .Where(x => (AuftragContainer.HasAuftrag && x.ProduktID == AuftragContainer.AktivAuftrag.ProdukteID ||
                            !AuftragContainer.HasAuftrag && x.ProduktID != null) &&
                        x.Zeitraum.Von != null &&
                        (AuftragContainer.HasAuftrag && x.AuftragID == AuftragContainer.AktivAuftragID ||
                         !AuftragContainer.HasAuftrag && x.AuftragID != null))
            .ToArray();

        // Covers all orders with a start date, not only the page's. Sorting IstPrimaer descending
        // puts the primary debitor first, so it wins; otherwise any debitor that is not deleted is
        // taken, else null.
        var debitors = await QlContext.Auftraege.Where(x => x.Zeitraum.Von != null &&
                (AuftragContainer.HasAuftrag && x.ID == AuftragContainer.AktivAuftragID || !AuftragContainer.HasAuftrag && x.ID != null))
            .Select(x => new { AuftragID = x.ID, Debitor = x.Debitoren.Where(d => !d.TechDaten.Geloescht).OrderByDescending(d => d.IstPrimaer).Select(d => d.Debitor).FirstOrDefault()! })
            .ToArrayAsync();

        // Each order appears once in the result, so the keys are unique.
        OrderDebitors = debitors.ToDictionary(x => x.AuftragID, x => x.Debitor)!;

        // The grouping in DisplayLeistungen needs both kinds together: attendances are hung under
        // group hours found in the other set.
        var leistungen = tnLeistungen.Concat(tnGroupedLeistungen).ToArray();

        // Set before the products and parameters are built, because GetViewModelParameters looks
        // orders up here.
        Orders = orders;

        // The products of the loaded entries.
        var Products = await LoadProductsAsync(QlContext, leistungen);
        // The local variable hides the property, hence the explicit this.
        this.Products = Products;

        // Takes the loaded orders plus any order referenced only by a quota, without duplicates,
        // so every quota has an entry in the unit-minute map.
        var orderIds = orders.Select(x => x.ID)
            .Concat(kontingente
                .Where(x => x.AuftragID != null).Select(x => x.AuftragID!.Value))
            .Distinct().ToArray();

        // Maps each order to the minutes of one unit: its UE factor characteristic (the order's
        // entry, else the characteristic's default, else the client's unit minutes).
        OrderUeMinutes = await MerkmaleManager.GetUeFaktorAufträge(orderIds);

        // Reads all persons, unfiltered. The same array resolves providers and participants here
        // and in AfterChangeItemsProcess, which then needs no query of its own.
        var persons = await QlContext.PersonenBase.AsNoTracking().ToArrayAsync();

        // Runs after all the properties above are set; it needs them when it builds parameters.
        DisplayLeistungen(leistungen, persons, orders, kontingente);
    }

    /// <summary>
    /// Builds the flat list of rows and the parent links between them. Quota nodes are added first.
    /// SUF group hours are dropped and their attendances detached. Ungrouped attendances are hung
    /// under a matching group hour, else a quota, else the participation's root node. Finally each
    /// top-level node gets its children.
    /// </summary>
    private void DisplayLeistungen(Leistungen[] leistungen, PersonenBase[] persons, Auftraege[] aufträge, IEnumerable<Kontingente> Kontingente)
    {
        // Every synthetic node takes the current value and then decrements it; passing it by ref
        // shares one sequence. For example, two quotas get -1 and -2, and the first participation
        // root then gets -3.
        var virtualGroupId = -1;
        List<AsaFlexLeistungPersonViewModel> LeistungenVm = [];

        // Quota nodes must be in the list before the participation loop searches it for them.
        DisplayAuftragKontingente(Kontingente, LeistungenVm, ref virtualGroupId);

        // Only orders with stored properties are read for SUF products.
        var orderProperties = Orders
            .Where(x => x.Eigenschaften != null)
            .Select<Auftraege, AuftraegeEnhancedProperties>(AufträgeManager.GetEnhancedProperties)
            .ToArray();

        // Products named as SUF product in any order's properties.
        var sufProductIds = orderProperties
            .Where(x => x?.AsaProductSuf != null)
            .Select(x => x!.AsaProductSuf!.Value)
            .ToArray();

        var leistungenList = leistungen.ToList();

        // Sorted by start, so the lookup below picks the earliest matching group hour.
        var tripGruppenstunden = leistungenList.Where(x =>
            x.Art == (byte)Leistungsart.Gruppenstunde).OrderBy(x => x.Zeitraum.Von.GetValueOrDefault()).ToArray();
        // Planned group attendances and events; only these are re-parented below.
        var others = leistungenList.Where(x => x.Art is (byte)Leistungsart.Plangruppenteilnahme or (byte)Leistungsart.Veranstaltung).ToArray();
        // Group hours whose product is an SUF product are not shown as parents.
        var flexGruppenstunden = tripGruppenstunden.Where(x => x.ProduktId != null && sufProductIds.Contains(x.ProduktId.Value)).ToArray();

        if (flexGruppenstunden.Any())
        {
            // Removed from both the candidate parents and the displayed entries, so no row refers
            // to a hidden node.
            tripGruppenstunden = tripGruppenstunden.Except(flexGruppenstunden).ToArray();

            foreach (var o in flexGruppenstunden)
            {
                leistungenList.Remove(o);
            }
        }

        foreach (var item in others)
        {
            // Detaches attendances from a removed SUF group hour so they are matched again below.
            if (item.GruppeId != null && flexGruppenstunden.Any(x => x.ID == item.GruppeId!.Value))
            {
                item.GruppeId = null;
            }

            if (item.GruppeId == null)
            {
                // A parent must have the same participation, a product that is either empty or the
                // same, and a period that contains the attendance's start. For example, an
                // attendance starting at 10:00 joins a group hour from 09:00 to 12:00 of the same
                // participation.
                var relatedFamilyElement = tripGruppenstunden.FirstOrDefault(x => x.TeilnahmeverlaufID == item.TeilnahmeverlaufID &&
                    (x.ProduktId == null || x.ProduktId == item.ProduktId) && x.Zeitraum.Contains(item.Zeitraum.Von.GetValueOrDefault()));

                if (relatedFamilyElement != null)
                    item.GruppeId = relatedFamilyElement.ID;
            }
        }

        // The queries only return entries that have a participation, so the key is always set.
        var teilnahmenGrp = leistungenList.GroupBy(x => x.TeilnahmeverlaufID!.Value);
        // Per participation, its synthetic nodes; the first one created is the root with GruppeId
        // 0.
        Dictionary<int, List<AsaFlexLeistungGroupViewModel>> absGroups = [];

        foreach (var item in teilnahmenGrp)
        {
            var tnId = item.Key;
            var tn = item.First().Teilnahmeverlauf!;

            // Each participation starts with one root node.
            absGroups.Add(tnId, [CreateTnGroupNode(tn, ref virtualGroupId)]);

            // The first row of the participation; it supplies the labels of its nodes below.
            AsaFlexLeistungPersonViewModel? firstEntry = null;

            foreach (var Item in item)
            {
                // Only entries still without a parent are hung under a quota.
                if (Item.GruppeId == null)
                {
                    // Matches a quota of the same order. A quota without a product matches by
                    // period; one with a product matches by product. Quota nodes exist only in
                    // Produktprojekt mode, so elsewhere this is always null.
                    var KontingentGroup = LeistungenVm.OfType<AsaFlexLeistungAuftragKontingentViewModel>()
                        .FirstOrDefault(x => x.AuftragId != null && x.AuftragId == Item.Teilnahmeverlauf!.AuftragID
                                             && (x.ProduktId == null
                                                 ? x.Zeitraum.Contains(Item.Zeitraum.Von.GetValueOrDefault())
                                                 : x.ProduktId == Item.ProduktId));

                    if (KontingentGroup != null)
                    {
                        // A node already under this quota is reused first. Otherwise the root node
                        // with 0 is reused and then moved under the quota by setting its GruppeId.
                        var vGr = absGroups[tnId].FirstOrDefault(x => x.GruppeId == KontingentGroup.Id)
                                  ?? absGroups[tnId].SingleOrDefault(x => x.GruppeId == 0);

                        // This happens when the root already hangs under another quota. For
                        // example, entries of quotas -1 and -2: the first moves the root under -1,
                        // the second gets a new node under -2.
                        if (vGr == null)
                        {
                            vGr = CreateTnGroupNode(tn, ref virtualGroupId);
                            absGroups[tnId].Add(vGr);
                        }

                        // The stored entry now points at the participation node, so the check
                        // below leaves it where it is.
                        Item.GruppeId = vGr.Id;
                        vGr.GruppeId = KontingentGroup.Id;
                    }
                }

                // Both queries only return entries whose participation has an order, so the order
                // ID is set.
                var p = GetViewModelParameters(persons, Item.Teilnahmeverlauf!.AuftragID!.Value, Item.ProduktId, Item.PersonID,
                    Item.Teilnahmeverlauf.TeilnehmerID);

                // Group hours get a display group row; all other kinds get a person row.
                var leistung = Item.Art == (int)Leistungsart.Gruppenstunde
                    ? new AsaFlexLeistungTnDisplayGroupViewModel(Item, p)
                    : new AsaFlexLeistungPersonViewModel(Item, p);

                // Entries still without a parent go under the participation's root node, which is
                // created again if the root was moved under a quota.
                if (Item.GruppeId == null)
                {
                    var gr = absGroups[tnId].SingleOrDefault(x => x.GruppeId == 0);

                    if (gr == null)
                    {
                        gr = CreateTnGroupNode(tn, ref virtualGroupId);
                        absGroups[tnId].Add(gr);
                    }

                    leistung.GruppeId = gr.Id;
                }

                // Null when the entry's order is not among the loaded orders.
                leistung.Auftrag = aufträge.SingleOrDefault(x => x.ID == Item.Teilnahmeverlauf.AuftragID!.Value);
                LeistungenVm.Add(leistung);

                firstEntry ??= leistung;
            }

            // Every node of the participation is labelled from its first row. Each group has at
            // least one entry, so firstEntry is set.
            foreach (var g in absGroups[tnId])
            {
                g.Bezeichnung = firstEntry!.Leistungsempfänger.ToName(NameType.NameFormat.NachnameVorname);
                g.Leistungsempfänger = firstEntry.Leistungsempfänger;
                g.PersonId = firstEntry.PersonId;
                g.AuftragId = firstEntry.AuftragId;
                g.TnEnhancedProperties = firstEntry.TnEnhancedProperties;
                g.Auftrag = aufträge.SingleOrDefault(x => x.ID == firstEntry.Teilnahme!.AuftragID!.Value);

                // In single mode the nodes are not added, so they reach neither Items nor Groups,
                // and the rows stay flat.
                if (IsMultipleTnMode)
                    LeistungenVm.Add(g);
            }
        }

        var asaGroups = LeistungenVm.OfType<AsaFlexLeistungGroupViewModel>().ToArray();

        // Top level means GruppeId 0: participation roots and quota nodes.
        var topLevelLeistungsGroups = asaGroups.Where(x => x.GruppeId == 0).ToArray();

        // Parent ID to children; a node with no children gets an empty sequence from the lookup.
        var leistungenByGroups = LeistungenVm.Where(x => x.GruppeId != null)
            .ToLookup(x => x.GruppeId!.Value);

        foreach (var group in topLevelLeistungsGroups)
        {
            // Children are set from the top down, recursively.
            BuildGroup(leistungenByGroups, group);
        }

        Groups = new ObservableCollection<AsaFlexLeistungGroupViewModel>(asaGroups);
        Items = new ObservableCollection<AsaFlexLeistungPersonViewModel>(LeistungenVm);

        // Passes the persons already loaded, so no extra query is made.
        AfterChangeItemsProcess(persons);
    }

    /// <summary>
    /// Adds one top-level node per contingent, but only in Produktprojekt mode and never for delta
    /// contingents. A contingent with neither start nor end takes its order's period, so the period
    /// match in DisplayLeistungen has a range to test.
    /// </summary>
    private void DisplayAuftragKontingente(IEnumerable<Kontingente> Kontingente, List<AsaFlexLeistungPersonViewModel> LeistungenVm, ref int virtualGroupId)
    {
        var kontingentGroups = Parent.PageMode == LeistungenPageMode.Produktprojekt
            ? Kontingente.Select(x => new KontingentViewModel(x, OrderUeMinutes[x.AuftragID!.Value]))
                .Where(x => !x.Properties.IsDelta).ToArray()
            : [];

        for (var index = 0; index < kontingentGroups.Length; index++)
        {
            var Item = kontingentGroups[index];

            // A quota row has no provider or participant, so no person list is given.
            var p = GetViewModelParameters(null, Item.AuftragId!.Value, Item.ProduktId, null, null);

            var vm = new AsaFlexLeistungAuftragKontingentViewModel(Item, p);
            // Shares the decreasing ID sequence with the participation nodes.
            vm.Id = virtualGroupId--;
            vm.GruppeId = 0;

            if (vm.Zeitraum.Von == null && vm.Zeitraum.Bis == null)
            {
                var auftrag = Orders.Single(x => x.ID == Item.AuftragId!.Value);

                vm.Zeitraum.Von = auftrag.Zeitraum.Von;
                vm.Zeitraum.Bis = auftrag.Zeitraum.Bis;
            }

            LeistungenVm.Add(vm);
        }
    }

    /// <summary>
    /// Depth first: sets a node's children, then recurses into those children that are groups
    /// themselves.
    /// </summary>
    private void BuildGroup(ILookup<int, AsaFlexLeistungPersonViewModel> allItems, AsaFlexLeistungGroupViewModel group)
    {
        var children = allItems[group.Id].ToArray();
        group.SetChildren(children);

        foreach (var sub in children.OfType<AsaFlexLeistungGroupViewModel>())
            BuildGroup(allItems, sub);
    }

    /// <summary>
    /// A root-level participation node that takes the next virtual ID and copies the
    /// participation's period.
    /// </summary>
    private AsaFlexLeistungGroupViewModel CreateTnGroupNode(Teilnahmeverlauf tn, ref int virtualGroupId)
    {
        return new AsaFlexLeistungGroupViewModel
        {
            Id = virtualGroupId--,
            GruppeId = 0,
            Teilnahme = tn,
            Zeitraum = new ZeitraumType(tn.Zeitraum)
        };
    }

    /// <summary>
    /// Rebuilds Providers from each row's main provider and its additional person providers.
    /// Without a person list, the related persons are loaded first. Each additional person ID must
    /// be in the list, since Single throws otherwise.
    /// </summary>
    public override void AfterChangeItemsProcess(PersonenBase[]? Persons)
    {
        var persons = Persons ?? GetRelatedPersons(Items);

        // Distinct removes repeats of the same provider among the main providers.
        var providers1 = Items
            .Where(x => x.Leistungserbringer != null)
            .Select(x => x.Leistungserbringer!)
            .Distinct()
            .Select(x => new PersonenBaseViewModel(x, null))
            .ToArray();

        // Keeps only additional providers that are persons with a positive ID.
        var providers2 = Items
            .Where(x => x.AdditionalLeistungserbringer != null)
            .SelectMany(x => x.AdditionalLeistungserbringer!)
            .Where(x => x.Quelle == EintragGespächspartnerArt.Person && x.QuelleId > 0)
            .Select(x => x.QuelleId).Distinct()
            .Select(x => persons.Single(p => p.ID == x))
            .Select(x => new PersonenBaseViewModel(x, null))
            .ToArray();

        // Sorted by name for the provider selection.
        Providers = new ObservableCollection<PersonenBaseViewModel>(providers1.Concat(providers2).OrderBy(x => x.OriginalItem.Name));
    }

    /// <summary>
    /// Returns persons that are direct or indirect related to the shown LeistungenVM in current context
    /// </summary>
    /// <param name="items"></param>
    /// <returns></returns>
    private PersonenBase[] GetRelatedPersons(IEnumerable<AsaFlexLeistungPersonViewModel> items)
    {
        // Collects the entries' own person IDs and the additional person IDs, then loads those
        // persons in one synchronous query on a new context.
        var tnPersons = items.Where(x => x.OriginalItem?.PersonID != null).Select(x => x.OriginalItem!.PersonID!.Value).Distinct();
        var additionalPersons = items.Where(x => x.AdditionalLeistungserbringer != null).SelectMany(x => x.AdditionalLeistungserbringer!)
            .Where(x => x.Quelle == EintragGespächspartnerArt.Person).Select(x => x.QuelleId);

        var PersonIds = tnPersons.Concat(additionalPersons).Distinct();

        using var ctx = ConnectionManager.NewDataContext();

        return ctx.PersonenBase.AsNoTracking().Where(x => PersonIds.Contains(x.ID)).ToArray();
    }

    /// <summary>
    /// Returns parameters that are needed for creating a new LeistungslLineViewModel,
    /// especially a LeistungOrderOverviewParameters
    /// </summary>
    /// <param name="Persons"></param>
    /// <param name="OrderId"></param>
    /// <param name="ProduktId"></param>
    /// <param name="LeistungserbringerId"></param>
    /// <param name="TeilnehmerId"></param>
    /// <returns></returns>
    private LeistungOrderOverviewParameters GetViewModelParameters(IEnumerable<PersonenBase>? Persons, int OrderId, int? ProduktId,
        int? LeistungserbringerId = null, int? TeilnehmerId = null)
    {
        // Uses the client's unit minutes when the map is not loaded yet or lacks the order.
        var ue = OrderUeMinutes?.GetValueOrDefault(OrderId, App.ClientDbSettings.UEMinutes) ?? App.ClientDbSettings.UEMinutes;
        // Null for no product or for a product that was not loaded.
        var produkt = ProduktId == null ? null : Products.SingleOrDefault(x => x.ID == ProduktId.Value);
        var order = Orders.SingleOrDefault(x => x.ID == OrderId);

        var isLbrActive = order?.Konfig?.IsLbrActive ?? false;
        var priceDebitor = OrderDebitors.ContainsKey(OrderId) ? OrderDebitors[OrderId] : null;
        // If a provider or participant ID is given, Persons must not be null.
        var leistungserbringer = LeistungserbringerId == null ? null : Persons!.SingleOrDefault(x => x.ID == LeistungserbringerId.Value);
        var teilnehmer = TeilnehmerId == null ? null : Persons!.SingleOrDefault(x => x.ID == TeilnehmerId.Value);

        return new LeistungOrderOverviewParameters(isLbrActive, ue, produkt, order, priceDebitor, leistungserbringer, teilnehmer);
    }

    /// <summary>
    /// Presets the active order's product in Produktprojekt mode. SetValue is called without the
    /// change callback that the property setter passes.
    /// </summary>
    private void EnsureSelectedProduct()
    {
        if (UseProductProjectFilter)
        {
            if (!SelectedProductId.HasValue && AuftragContainer.AktivAuftrag?.ProdukteID != null)
            {
                var prod = AuftragContainer.AktivAuftrag.ProdukteID.Value;
                SetValue<int?>(prod, nameof(SelectedProductId));
            }
        }
    }

    #endregion

    #region 14 Implementation of ISupportPrinting

    public PrintDataTypes PrintDataType { get; set; }

    public int? PrintSubId { get; set; }

    public bool OneTimeDefinitionRequest { get; set; }

    public bool IsExport { get; set; }

    /// <summary>
    /// Describes the data tree the report designer offers, rooted at "Daten". The recipient level
    /// holds period data, person, order and the nested entries. The third argument of each node is
    /// its dotted path prefix.
    /// </summary>
    public NavigationProperties GetPrintNavigationParameter()
    {
        var result = new NavigationProperties("Daten");

        var leistungen = result.Add("Leistungsempfänger", "Leistungsempfänger");
        leistungen.Add("Zeitraum");
        leistungen.Add("Förderzeitraum");
        leistungen.Add("Zusatzangaben", "Zusatzangaben", "Zusatzangaben.");

        var person = leistungen.Add("Person", "Person", "Person.");
        person.Add("Referenznummer", "Referenznummer", "Person.Referenznummer.");
        person.Add("HA", "HA", "Person.HA.");
        person.Add("KA", "KA", "Person.KA.");

        var aufträge = leistungen.Add("Auftrag", "Auftrag", "Auftrag.");
        aufträge.Add("Typ", "Typ", "Auftrag.Typ.");
        aufträge.Add("Zeitraum");

        aufträge.Add("Produkt", "Produkt", "Auftrag.Produkt.");

        var leistungenChild = leistungen.Add("Leistungen", "Leistungen", "Leistungen.");
        leistungenChild.Add("Zeitraum");
        leistungenChild.Add("Produkt", "Produkt", "Produkt.");
        var leistungserbringer = leistungenChild.Add("Leistungserbringer", "Leistungserbringer", "Leistungserbringer.");
        leistungserbringer.Add("Referenznummer", "Referenznummer", "Leistungserbringer.Referenznummer.");
        leistungserbringer.Add("HA", "HA", "Leistungserbringer.HA.");
        leistungserbringer.Add("KA", "KA", "Leistungserbringer.KA.");

        return result;
    }

    /// <summary>
    /// The report's Filter variable holds the period, the selected group and the selected provider.
    /// </summary>
    public Dictionary<string, object> GetPrintVariables()
    {
        return new Dictionary<string, object>()
        {
            ["Filter"] = new LeistungenFilterPrintModel(new ZeitraumTypePrintModel(Period.Start, Period.End), new LeistungPrintModel(SelectedGroup), new PersonPrintModel(SelectedProvider))
        };
    }

    /// <summary>
    /// Loads the participations behind the shown rows, with their participant, non-deleted
    /// references and addresses, and their order. It attaches their planned attendances and events,
    /// drops participations that end up with none, and sorts by name, then ID, then start.
    /// </summary>
    public async Task<object?> GetPrintDataAsync()
    {
        var tnIds = Items.Where(x => x.Teilnahme != null).Select(x => x.Teilnahme!.ID).Distinct().ToList();

        await using var ctx = ConnectionManager.NewDataContext();

        var tns = (await ctx.Teilnahmeverlauf.AsNoTracking()
            .AsSplitQuery()
            .Include(x => x.Teilnehmer)
                .ThenInclude(x => x.Referenznummern.Where(r => r.TechDaten.Geloescht == false))
                    .ThenInclude(x => x.Art)
            .Include(x => x.Teilnehmer)
                .ThenInclude(x => x.Adressen.Where(r => r.TechDaten.Geloescht == false))
            .Include(x => x.Auftrag)
            .Where(x => tnIds.Contains(x.ID)).ToArrayAsync())
            .Select(x => new TnPrintModel(x))
            .ToArray();

        foreach (var item in tns)
        {
            // Rows with a total duration of zero are left out of the print.
            item.Leistungen = Items.Where(x => x.Teilnahme?.ID == item.Id && x.Art is Leistungsart.Plangruppenteilnahme or Leistungsart.Veranstaltung &&
                                                                                          x.GesamtDauerMinuten != 0)
                .Select(x => new LeistungPrintModel(x)).ToArray();
        }

        var PrintData = new LeistungenPrintModel(tns.Where(x => x.Leistungen.Any())
                .OrderBy(x => x.Person.NachnameVorname)
                .ThenBy(x => x.Id)
                .ThenBy(x => x.Zeitraum.Von)
                .ToArray());

        return PrintData;
    }

    /// <summary>
    /// This hook and the next three take no action at their print stage.
    /// </summary>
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

    #endregion

    #region Implementation of ISupportsGridLayoutSettings

    /// <summary>
    /// Single and multi mode keep separate layouts, for example
    /// "leistungenPage[person,AsA,MultiTn]".
    /// </summary>
    public string GridSettingsName => "leistungenPage[person,AsA," +(IsMultipleTnMode ? "MultiTn" : "SingleTn" ) +"]" ;

    #endregion
}

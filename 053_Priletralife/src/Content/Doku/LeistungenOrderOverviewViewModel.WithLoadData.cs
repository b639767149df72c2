/*
 * Loads the services of either one active order or all orders of a selected product, and turns
 * them into list view models together with contingents and groups. When SelectedProductId changes,
 * a reload runs. LoadDataAsync queries orders, a UE factor for each order, primary debitors,
 * contingents, services, valid products and persons. DisplayLeistungen then links services to
 * groups or contingents and publishes Items and Groups. GetViewModelParameters reads the shared
 * Orders, Products, OrderUeMinutes and OrderDebitors, so it only gives full results after a load
 * has filled them.
 */
using Priletra.life.Content.Auftrag.Stammdaten;
using Priletra.life.Content.Navigation;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers;
using Priletra.life.Personalbedarf;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using Microsoft.EntityFrameworkCore;

namespace Priletra.life.Content.Doku;

public class LeistungenOrderOverviewViewModel : LeistungenBaseViewModel
{
    public LeistungenOrderOverviewViewModel(LeistungenPageViewModel parent) : base(parent)
    {
    }

    public override string RightsTitle
    {
        get { return "Leistungsübersicht (Auftrag)"; }
    }

    public override string RightsDescription
    {
        get { return "Dieser Programmbereich gestattet das Dokumentieren und Auswerten von erbrachten Leistungen."; }
    }

    /// <summary>
    /// Without a selected product the page needs an active order, because the load then shows
    /// exactly that order; with a product selected it needs none.
    /// </summary>
    public override BasePage.NeededTnTeilnahmestatus NeededTnStatus
    {
        get
        {
            if (SelectedProductId == null)
            {
                return BasePage.NeededTnTeilnahmestatus.ActiveAuftragID;
            }

            return BasePage.NeededTnTeilnahmestatus.None;
        }
    }

    public int? SelectedProductId
    {
        get
        {
            return GetValue<int?>();
        }
        set
        {
            SetValue(value, OnSelectedProductIdChanged);
        }
    }

    /// <summary>
    /// NeededTnStatus depends on SelectedProductId, so its change is raised here. The reload passes
    /// a non-null message, so LoadDataAsync skips EnsureSelectedProduct.
    /// </summary>
    private void OnSelectedProductIdChanged()
    {
        RaisePropertyChanged("NeededTnStatus");
        LoadData(new LoadEventMessage());
    }

    /// <summary>
    /// LoadDataAsync sets this to the active order's display name when no product is selected, and
    /// to null otherwise.
    /// </summary>
    public string ProductSelectionNullText
    {
        get
        {
            return GetValue<string>();
        }
        set
        {
            SetValue(value);
        }
    }

    public IEnumerable<Auftraege> Orders
    {
        get
        {
            return GetValue<IEnumerable<Auftraege>>();
        }
        set
        {
            SetValue(value);
        }
    }

    public IEnumerable<Produkte> Products
    {
        get
        {
            return GetValue<IEnumerable<Produkte>>();
        }
        set
        {
            SetValue(value);
        }
    }

    /// <summary>
    /// Maps each loaded order ID to the value from MerkmaleManager.GetUeFaktorAuftrag and is
    /// rebuilt on every load. DisplayLeistungen indexes it directly, so each contingent's order
    /// must be among the loaded orders.
    /// </summary>
    public Dictionary<int, int> OrderUeMinutes
    {
        get
        {
            return GetValue<Dictionary<int, int>>();
        }
        set
        {
            SetValue(value);
        }
    }

    /// <summary>
    /// Maps order ID to the debitor of its primary, non-deleted debitor link. It is built with
    /// ToDictionary, which throws if one order returns two primary links.
    /// </summary>
    public Dictionary<int, Kontakte> OrderDebitors
    {
        get
        {
            return GetValue<Dictionary<int, Kontakte>>();
        }
        set
        {
            SetValue(value);
        }
    }

    /// <summary>
    /// When the recipient field is shown, an entry without a TeilnahmeverlaufId is rejected with a
    /// message and false; every other case goes to the base check.
    /// </summary>
    internal override Task<bool> BeforeUpdate(LeistungEditBaseViewModel item, bool isAdding)
    {
        if (item.ShowLeistungsempfänger)
        {
            if (item.Leistung.TeilnahmeverlaufId == null)
            {
                Msg.Show("Leistungen", "Vorgehensweise nicht möglich", "Es wurde kein Leistungsempfänger angegeben.<br/><br/>Diese Angabe ist obligatorisch.<br/><br/>Korrigieren Sie Ihre Angaben oder brechen Sie den Vorgang ab.");
                return Task.FromResult(false);
            }
        }

        return base.BeforeUpdate(item, isAdding);
    }

    /// <summary>
    /// Time entries get parameters for the active order and the selected product with an empty
    /// person list. Group entries get no parameters, and any other type throws.
    /// </summary>
    public override LeistungBaseViewModel CreateNewLeistungViewModel(Leistungsart Type, Leistungen OriginalItem = null)
    {
        var leistung = LeistungenManager.Instance.CreateLeistung(Type, OriginalItem);

        switch (Type)
        {
            case Leistungsart.Zeit_Wechselseitig:
            case Leistungsart.Zeit_Persönlich:
                return new LeistungOrderOverviewViewModel(leistung, GetViewModelParameters([], AuftragContainer.AktivAuftragID, SelectedProductId));

            case Leistungsart.Gruppe:
                return new LeistungGroupViewModel(leistung);

            default:
                throw new NotSupportedException($"LeistungenOrderOverviewViewModel::NewEntryViewModel - type {Type} is not supported!");
        }
    }

    public override LeistungEditBaseViewModel CreateNewEditViewModel(LeistungBaseViewModel item, object parameter)
    {
        return new LeistungEditViewModel(item, Groups);
    }

    /// <summary>
    /// A null message marks a load that did not come from a product change. Only then is the
    /// product taken over from the active order.
    /// </summary>
    internal override async Task LoadDataAsync(LoadEventMessage data)
    {
        if (data == null)
        {
            EnsureSelectedProduct();
        }

        var ActiveOrderId = AuftragContainer.AktivAuftragID;
        // DateTime.MinValue and MaxValue mean an open bound and become null, which turns the
        // period filter below off. Bis is moved to 23:59:59 of the end day, so entries from the
        // whole last day are included.
        var Von = Period != null && Period.Start != DateTime.MinValue ? Period.Start : (DateTime?)null;
        var Bis = Period != null && Period.End != DateTime.MaxValue ? Period.End.Date.AddDays(1).AddSeconds(-1) : (DateTime?)null;

        using (var dataContext = ConnectionManager.NewDataContext("LoadDataAsync"))
        {
            // Takes the orders of the selected product plus the active order, leaving out deleted
            // and archived ones; Typ and Konfig are included for the type check and
            // GetViewModelParameters.
            Orders = await dataContext.Auftraege
                .Include(nameof(Auftraege.Typ))
                .Include(nameof(Auftraege.Konfig))
                .AsNoTracking()
                .Where(x => (SelectedProductId != null && x.ProdukteID != null && x.ProdukteID == SelectedProductId.Value) || x.ID == ActiveOrderId)
                .Where(x => !x.TechDaten.Geloescht)
                .Where(x => !x.TechDaten.Archiviert)
                .ToArrayAsync();

            // With no product the query can only match the active order. Single throws if that
            // order is not returned, for example when it is archived.
            if (SelectedProductId == null)
            {
                ProductSelectionNullText = Orders.Single().Anzeigename;
            }
            else
            {
                ProductSelectionNullText = null;
            }

            var OrderIds = Orders.Select(x => x.ID).Distinct();

            OrderUeMinutes = new Dictionary<int, int>();

            // The UE factors are fetched one order at a time on the thread pool.
            foreach (var OrderId in OrderIds)
            {
                var ueFaktor = await Task.Run(() => MerkmaleManager.GetUeFaktorAuftrag(OrderId));
                OrderUeMinutes.Add(OrderId, ueFaktor);
            }

            var debitors = await dataContext.AuftraegeDebitoren.AsNoTracking()
                .Where(x => x.IstPrimaer && x.Debitor.TechDaten.Geloescht == false && OrderIds.Contains(x.AuftragID) && !x.TechDaten.Geloescht).Select(x => new { x.AuftragID, x.Debitor }).ToArrayAsync();

            // Contingents are loaded only for orders of the two provider types ASA and free of
            // charge.
            var AsaFlexOrderIds = Orders.Where(x => AufträgeManager.GetAuftragstyp(x.Typ) == Auftragstyp.Anbieter_ASA || AufträgeManager.GetAuftragstyp(x.Typ) == Auftragstyp.Anbieter_kostenlos).Select(x => x.ID);
            var Kontingente = await dataContext.Kontingente.AsNoTracking().Where(x => x.AuftragID != null && AsaFlexOrderIds.Contains(x.AuftragID.Value) && x.TechDaten.Geloescht == false).ToArrayAsync();

            var ProductIds = Kontingente.Where(x => x.ProduktID != null).Select(x => x.ProduktID.Value);

            // Keeps non-deleted time and group entries of the loaded orders whose participation
            // history and participant are not deleted, leaving out lump sums and entries with an
            // OriginalLeistungId. An entry passes the period filter if either bound is open, if
            // its start is missing, or if the start lies inside the bounds. Sorting is by start,
            // end and then ID.
            var Leistungen = await dataContext.Leistungen.AsNoTracking().Include("Teilnahmeverlauf")
                .Where(x => x.Art != (int)Leistungsart.Pauschale && x.TeilnahmeverlaufID != null && x.Teilnahmeverlauf.AuftragID != null && OrderIds.Contains(x.Teilnahmeverlauf.AuftragID.Value) && x.TechDaten.Geloescht == false && x.Teilnahmeverlauf.TechDaten.Geloescht == false && x.Teilnahmeverlauf.Teilnehmer.TechDaten.Geloescht == false && x.OriginalLeistungId == null)
                .Where(x => (x.Art == (int)Leistungsart.Gruppe || x.Art == (int)Leistungsart.Zeit_Persönlich || x.Art == (int)Leistungsart.Zeit_Wechselseitig) && (Von == null || Bis == null || x.Zeitraum.Von == null || (x.Zeitraum.Von.Value >= Von.Value && x.Zeitraum.Von.Value <= Bis.Value)))
                .OrderBy(x => x.Zeitraum.Von).ThenBy(x => x.Zeitraum.Bis).ThenBy(x => x.ID).ToArrayAsync();

            // The product IDs collect those of contingents and of services. Products then keeps
            // only the ones whose validity includes the current time.
            ProductIds = ProductIds.Concat(Leistungen.Where(x => x.ProduktId != null).Select(x => x.ProduktId.Value));
            ProductIds = ProductIds.Distinct();

            Products = await dataContext.Produkte.AsNoTracking().Where(x => ProductIds.Contains(x.ID) && x.TechDaten.Geloescht == false && (x.Gültigkeit.Von == null || x.Gültigkeit.Von <= DateTime.Now) && (x.Gültigkeit.Bis == null || x.Gültigkeit.Bis >= DateTime.Now)).ToArrayAsync();

            // Service providers come from PersonID and are loaded as Mitarbeiter; participants
            // come from the participation history and are loaded as Teilnehmer. Both are merged
            // into Persons for the lookups in GetViewModelParameters.
            var PersonIds = Leistungen.Where(x => x.PersonID != null).Select(x => x.PersonID.Value).Distinct();

            var TnPersonIds = Leistungen.Where(x => x.Teilnahmeverlauf.TeilnehmerID != null).Select(x => x.Teilnahmeverlauf.TeilnehmerID.Value).Distinct();
            PersonIds = PersonIds.Distinct();

            var LBs = await dataContext.PersonenBase.OfType<Mitarbeiter>().AsNoTracking().Where(x => PersonIds.Contains(x.ID) && x.TechDaten.Geloescht == false).ToArrayAsync();
            TnPersonIds = TnPersonIds.Distinct();

            var TNs = await dataContext.PersonenBase.OfType<Teilnehmer>().AsNoTracking().Where(x => TnPersonIds.Contains(x.ID) && x.TechDaten.Geloescht == false).ToArrayAsync();
            var Persons = LBs.OfType<PersonenBase>().Concat(TNs);

            OrderDebitors = debitors.ToDictionary(x => x.AuftragID, x => x.Debitor);

            DisplayLeistungen(Leistungen, Persons, Kontingente);
        }
    }

    /// <summary>
    /// Builds the item list, contingents first and then every remaining service. Group IDs on the
    /// loaded entities are changed in memory along the way; this affects display only, since the
    /// entities are loaded without tracking.
    /// </summary>
    private void DisplayLeistungen(IEnumerable<Leistungen> Leistungen, IEnumerable<PersonenBase> Persons, IEnumerable<Kontingente> Kontingente)
    {
        var items = new List<LeistungBaseViewModel>();           

        foreach (var Item in Kontingente.Select(x => new KontingentViewModel(x, OrderUeMinutes[x.AuftragID.Value])).ToArray())
        {
            var vmParameters = GetViewModelParameters(null, Item.AuftragId.Value, Item.ProduktId);
            var vmLeistung = new LeistungKontingentViewModel(Item, vmParameters);

            // A contingent with no period at all takes its order's period, so the period matching
            // below has a range to test against.
            if (vmLeistung.Zeitraum.Von == null && vmLeistung.Zeitraum.Bis == null)
            {
                var o = Orders.Single(x => x.ID == Item.AuftragId.Value);
                vmLeistung.Zeitraum.Von = o.Zeitraum.Von;
                vmLeistung.Zeitraum.Bis = o.Zeitraum.Bis;
            }

            items.Add(vmLeistung);
        }

        var allLeistungen = Leistungen.ToList();

        var group = allLeistungen.Where(x => x.Art == (int)Leistungsart.Gruppe).OrderBy(x => x.Zeitraum.Von.GetValueOrDefault()).ToArray();
        var leistungen = allLeistungen.Where(x => x.Art == (int)Leistungsart.Zeit_Wechselseitig || x.Art == (int)Leistungsart.Zeit_Persönlich).ToArray();

        // Group entries whose product is an order's AsaProductSuf are removed from the display.
        // Time entries pointing to them lose their group link and are matched again below.
        var orderProperties = Orders.Where(x => x.Eigenschaften != null).Select(x => AufträgeManager.GetEnhancedProperties(x)).ToArray();
        var sufProductIds = orderProperties.Where(x => x != null && x.AsaProductSuf != null).Select(x => x.AsaProductSuf.Value).ToArray();
        var sufGroups = group.Where(x => x.ProduktId != null && sufProductIds.Contains(x.ProduktId.Value)).ToArray();

        if (sufGroups.Any())
        {
            group = group.Except(sufGroups).ToArray();
            foreach (var gitem in sufGroups)
            {
                allLeistungen.Remove(gitem);
            }
        }

        foreach (var item in leistungen)
        {
            if (item.GruppeId != null)
            {
                if (sufGroups.Any(x => x.ID == item.GruppeId.Value))
                {
                    item.GruppeId = null;
                }
            }

            // An entry without a group joins the first group with the same participation history
            // whose product is empty or equal and whose period contains the entry's start. Because
            // groups are sorted by start, the earliest matching group wins.
            if (item.GruppeId == null)
            {
                var g = group.FirstOrDefault(x => x.TeilnahmeverlaufID == item.TeilnahmeverlaufID && (x.ProduktId == null || x.ProduktId == item.ProduktId) && x.Zeitraum.Contains(item.Zeitraum.Von.GetValueOrDefault(), false, false, false));
                               
                if (g != null)
                {
                    item.GruppeId = g.ID;
                }
            }
        }

        // Anything still without a group, group entries included, is attached to a contingent of
        // the same order. The match is by product when the contingent has one, and by the period
        // containing the start when it has none.
        foreach (var Item in allLeistungen)
        {
            if (Item.GruppeId == null)
            {
                var vmItem = items.OfType<LeistungKontingentViewModel>().FirstOrDefault(x => x.AuftragId != null && x.AuftragId.Value == Item.Teilnahmeverlauf.AuftragID.Value && (x.ProduktId == null ? x.Zeitraum.Contains(Item.Zeitraum.Von.GetValueOrDefault(), false, false, false) : x.ProduktId == Item.ProduktId));

                if (vmItem != null)
                {
                    Item.GruppeId = vmItem.Id;
                }
            }

            var vmParameters = GetViewModelParameters(Persons, Item.Teilnahmeverlauf.AuftragID.Value, Item.ProduktId, Item.PersonID, Item.Teilnahmeverlauf.TeilnehmerID);

            if (Item.Art == (int)Leistungsart.Gruppe)
            {
                items.Add(new LeistungGroupViewModel(Item, vmParameters));                
            }
            else
            {
                items.Add(new LeistungOrderOverviewViewModel(Item, vmParameters));                
            }
        }
        

        // Groups is rebuilt from the new items and handed to every edit view model made by
        // CreateNewEditViewModel.
        Groups = new ObservableCollection<LeistungGroupViewModel>(items.OfType<LeistungGroupViewModel>());
        this.Items = new ObservableCollection<LeistungBaseViewModel>(items);

    }

    /// <summary>
    /// Collects the lookups for one entry. A missing UE factor becomes 0, and an unknown order or
    /// debitor becomes null. Persons is read only when an ID is given, so contingent callers can
    /// pass null.
    /// </summary>
    private LeistungOrderOverviewParameters GetViewModelParameters(IEnumerable<PersonenBase> Persons, int OrderId, int? ProduktId, int? LeistungserbringerId = null, int? TeilnehmerId = null)
    {
        OrderUeMinutes.TryGetValue(OrderId, out var ueFaktor);
        var produkt = ProduktId != null ? Products.SingleOrDefault(x => x.ID == ProduktId.Value) : null;
        var auftrag = Orders.SingleOrDefault(x => x.ID == OrderId);
        var isLbr = auftrag?.Konfig.IsLbrActive ?? false;
        var debitor = OrderDebitors.ContainsKey(OrderId) ? OrderDebitors[OrderId] : null;
        var leistungserbringer = LeistungserbringerId != null ? Persons.SingleOrDefault(x => x.ID == LeistungserbringerId.Value) : null;
        var teilnehmer = TeilnehmerId != null ? Persons.SingleOrDefault(x => x.ID == TeilnehmerId.Value) : null;

        return new LeistungOrderOverviewParameters(isLbr, ueFaktor, produkt, auftrag, debitor, leistungserbringer, teilnehmer);
    }

    /// <summary>
    /// The value is stored through SetValue directly, not through the property setter that passes
    /// OnSelectedProductIdChanged, so no second load starts inside the running one. NeededTnStatus
    /// is therefore raised here by hand.
    /// </summary>
    private void EnsureSelectedProduct()
    {
        
        if (SelectedProductId == null)
        {             
            if (AuftragContainer.HasAuftrag && AuftragContainer.AktivAuftrag.ProdukteID.HasValue)
            {
                var selectedProductID =  AuftragContainer.AktivAuftrag.ProdukteID.Value;
                SetValue<int?>(selectedProductID, nameof(SelectedProductId));
                RaisePropertyChanged(nameof(NeededTnStatus));
            }
        }            
    }
}

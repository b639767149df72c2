/*
 * Wraps a ProjectModel for the contingent page: the constructor keeps the original and copies its
 * identifiers, period and hourly price into observable properties, and WriteValues returns only
 * the price. PeriodYears comes from the caller, not the model. Assigning Orders rebuilds Debitors
 * with one numbered entry per order.
 */
using Raldero.Components.BaseClasses;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent;


public class ProjectViewModel : SingleDataItemViewModel<ProjectModel>
{
    

    public ProjectViewModel(ProjectModel OriginalItem, int PeriodYears)
    {
        // Set before ReadValues, which does not touch it.
        this.PeriodYears = PeriodYears;

        this.OriginalItem = OriginalItem;
        ReadValues(OriginalItem);
    }

    #region VergabeNr property

    public String VergabeNr
    {
        get { return GetValue<String>(); }
        private set { SetValue(value); }
    }

    #endregion

    #region LosNr property

    public String LosNr
    {
        get { return GetValue<String>(); }
        private set { SetValue(value); }
    }

    #endregion

    #region LfdNr property

    public String LfdNr
    {
        get { return GetValue<String>(); }
        private set { SetValue(value); }
    }

    #endregion

    #region PricePerHour property

    public Decimal? PricePerHour
    {
        get { return GetValue<Decimal?>(); }
        set { SetValue(value); }
    }

    #endregion

    #region Period property

    public ZeitraumType Period
    {
        get { return GetValue<ZeitraumType>(); }
        private set { SetValue(value); }
    }

    #endregion

    #region PeriodYears property

    public int PeriodYears
    {
        get { return GetValue<int>(); }
        private set { SetValue(value); }
    }

    #endregion

    #region Orders property

    public OrderViewModel[] Orders
    {
        get { return GetValue<OrderViewModel[]>(); }
        // ApplyDebitors is passed to SetValue as callback, so Debitors follows this array.
        set { SetValue(value, ApplyDebitors); }
    }

    #endregion

    #region Debitors property

    public IEnumerable<DebitorDetailModel> Debitors
    {
        get { return GetValue<IEnumerable<DebitorDetailModel>>(); }
        private set { SetValue(value); }
    }

    #endregion

    public override void ReadValues(ProjectModel Item)
    {
        // A null item leaves all properties as they were.
        if (Item == null)
        {
            return;
        }

        VergabeNr = Item.VergabeNr;
        LosNr = Item.LosNr;
        LfdNr = Item.LfdNr;
        Period = Item.TimeSpan;
        PricePerHour = Item.PricePerHour;
    }

    // Only the hourly price is edited here; identifiers and period are read-only.
    public override void WriteValues(ProjectModel Item)
        => Item.PricePerHour = PricePerHour;

    private void ApplyDebitors()
    {
        // Order details are shown only when there is more than one order.
        Boolean DetailsVisible = Orders.Count() > 1;
        List<OrderViewModel> OrdersList = Orders.ToList();

        // Each number is the 1-based position from IndexOf, so three distinct orders get 1, 2 and
        // 3, while an order entry listed twice gets the number of its first occurrence both times.
        Debitors = OrdersList.Select(x => new DebitorDetailModel(OrdersList.IndexOf(x) + 1, x.Debitor, x.DisplayName, DetailsVisible)).ToArray();
    }
}

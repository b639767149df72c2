/*
 * Exposes one product type's participant list (Ub, SbB or SuF) from the parent page's selected
 * monthly contingent, together with a title and grid settings key; each is chosen by a switch that
 * throws for any other product type.
 */
using System;
using Raldero.Components.UI;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent;

public class UbTnViewModel : ViewModelBase
{
    public UbTnViewModel(UbProductType productType, AsaContingentPageViewModel parent)
    {
        Parent = parent;
        ProductType = productType;
    }

    public AsaContingentPageViewModel Parent { get; }

    public UbProductType ProductType { get; }

    public string ViewTitle => ProductType switch
    {
        UbProductType.Ub => "Unterstützungsbudget",
        UbProductType.SbB => "Unterstützungsbudget SbB",
        UbProductType.SuF => "Unterstützungsbudget SuF",
        _ => throw new ArgumentOutOfRangeException()
    };

    public string GridSettings => ProductType switch
    {
        UbProductType.Ub => "AsaFlexUbTnViewSettings",
        UbProductType.SbB => "AsaFlexSbbTnViewSettings",
        UbProductType.SuF => "AsaFlexSufTnViewSettings",
        _ => throw new ArgumentOutOfRangeException()
    };

    public TnViewModel[] Tn => GetTn();

    /// <summary>
    /// A direct cast of null yields null, so no selection returns null, while a selection of
    /// another type throws InvalidCastException.
    /// </summary>
    private TnViewModel[] GetTn()
    {
        var Current = (MonthlyContingentViewModelV2)Parent.SelectedContingent!;
        if(Current is null)
            return null;

        return ProductType switch
        {
            UbProductType.Ub => Current.Tn,
            UbProductType.SbB => Current.SbbTn,
            UbProductType.SuF => Current.SufTn,
            _ => throw new ArgumentOutOfRangeException()
        };
    }



    /// <summary>
    /// Tn is rebuilt on every read, so raising the change makes bindings fetch the list of the
    /// currently selected contingent again.
    /// </summary>
    internal void UpdateTnProperty()
    {
        RaisePropertyChanged(nameof(Tn));    
    }

    protected override bool ChangeTrackingEnabled => false;
}

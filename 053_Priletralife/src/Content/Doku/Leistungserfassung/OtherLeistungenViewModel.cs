/*
 * Product list for services without a known product (ProductId is null). It builds its Items from
 * loaded services and marks every created view model HasIncorrectProduct, with this list's Unit.
 * After a successful edit, a service no longer marked HasIncorrectProduct is taken out of the
 * list.
 */
using Raldero.Types.Enums;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using System.Collections.ObjectModel;

namespace Priletra.life.Content.Doku.Leistungserfassung;

public class OtherLeistungenViewModel : AsaFlexProductBaseViewModel
{
    public OtherLeistungenViewModel(LeistungenPageViewModel parent) : base(parent)
    {
    }

    public override int? ProductId => null;

    public override string KontingentDisplayName => "Leistungsgruppe";

    /// <summary>
    /// Each call rebuilds Items from scratch instead of merging. The persons are copied to an array
    /// for every service, and AuftragID must have a value or Value throws.
    /// </summary>
    internal override void UpdateLeistungenView(IEnumerable<Leistungen> loadedLeistungen, IEnumerable<PersonenBase> persons, Leistungen[] frozenLeistungen,
        Ereignisse[] ereignisse, DateTime? filterFrom, DateTime? filterTo)
    {
        var items = new List<AsaFlexLeistungPersonViewModel>();
        foreach (var Item in loadedLeistungen)
        {
            var Parameters = GetLeistungVmParameters(persons.ToArray(), Item.Teilnahmeverlauf.AuftragID.Value, Item.PersonID, Item.Teilnahmeverlauf.TeilnehmerID);
            // Contingents never become plain service items; they are added only when the parent is
            // not IsAsaFlex2024 and are otherwise skipped entirely.
            if (Item.Art == (int)Leistungsart.Kontingent)
            {
                if (!SpecificParent.IsAsaFlex2024)
                {
                    items.Add(CreateTnKontingentViewModel(Item, Parameters));
                }
                continue;
            }

            var vm = CreateTnLeistungViewModel(Item, Parameters);

            items.Add(vm);

            // Membership in frozenLeistungen decides the frozen flag, which is set only on
            // non-contingent items.
            vm.IsFrozen = frozenLeistungen.Contains(Item);
        }
        Items = new ObservableCollection<AsaFlexLeistungPersonViewModel>(items);

    }

    internal override AsaFlexLeistungPersonViewModel CreateTnLeistungViewModel(Leistungen Item, LeistungParameters Parameters)
        => new(Item, Parameters)
        {
            HasIncorrectProduct = true,
            Unit = Unit,
        };


    internal override AsaFlexTnKontingentViewModel CreateTnKontingentViewModel(Leistungen Item, LeistungParameters Parameters)
        => new(Item, Parameters)
        {
            HasIncorrectProduct = true,
            Unit = Unit,
        };

    internal override Task AfterSuccessfulUpdate(AsaFlexLeistungEditViewModel item, bool isAdding)
    {
        // Only items whose product is no longer marked incorrect are removed; the base update runs
        // in both cases.
        if (!item.Leistung.HasIncorrectProduct)
        {
            Items.Remove(item.Leistung);
        }

        return base.AfterSuccessfulUpdate(item, isAdding);
    }
}

/*
 * View model for choosing a group kind and then one group of that kind to add as an assignment.
 * The constructor copies the parent's four remaining-group collections and offers only the kinds
 * that still have groups left. Picking a kind swaps AvailableGruppen to that kind's collection and
 * clears the chosen group id.
 */
using Priletra.life.Content.Gruppenzuordnung.Models;
using Priletra.life.Identity;
using Raldero.Components.UI;
using System.Linq;
using System.Collections.Generic;
using Priletra.life.Content.Gruppenzuordnung.ViewModels.Items;

namespace Priletra.life.Content.Gruppenzuordnung;

public class AddGruppenzuweisungEditViewModel : ViewModelBase
{
    public AddGruppenzuweisungEditViewModel(GruppenzuordnungViewModel parentVm)
    {
        // The parent's properties are read only once here, so reassigning them on the parent later
        // does not update this view model.
        GlobalGruppenRest = parentVm.GlobalGroupsRest;
        AuftragGruppenRest = parentVm.AuftragGroupsRest;
        MandantGruppenRest = parentVm.MandantGroupsRest;
        StandortGruppenRest = parentVm.StandortGroupsRest;

        var available = new List<TnGruppenArtSelectItem>();

        // Global is offered only when global groups remain and the current user is a global admin;
        // the other kinds need only a non-empty collection.
        if (GlobalGruppenRest.Any() && IdentityManager.User.IsGlobalAdmin)
        {
            available.Add(new TnGruppenArtSelectItem(TnGruppenArt.Global));
        }

        if (MandantGruppenRest.Any())
        {
            available.Add(new TnGruppenArtSelectItem(TnGruppenArt.Mandant));
        }

        if (StandortGruppenRest.Any())
        {
            available.Add(new TnGruppenArtSelectItem(TnGruppenArt.Standort));
        }

        if (AuftragGruppenRest.Any())
        {
            available.Add(new TnGruppenArtSelectItem(TnGruppenArt.Auftrag));
        }

        // The list order is Global, Mandant, Standort, Auftrag, following the checks above rather
        // than the assignment order.
        AvailableGruppenArten = available;
    }
    public IEnumerable<TnGruppeViewModel> AvailableGruppen
    {
        get => GetValue<IEnumerable<TnGruppeViewModel>>();

        set => SetValue(value);
    }

    private IEnumerable<TnGruppeViewModel> GlobalGruppenRest
    {
        get => GetValue<IEnumerable<TnGruppeViewModel>>();

        set => SetValue(value);
    }

    private IEnumerable<TnGruppeViewModel> AuftragGruppenRest
    {
        get => GetValue<IEnumerable<TnGruppeViewModel>>();

        set => SetValue(value);
    }

    private IEnumerable<TnGruppeViewModel> MandantGruppenRest
    {
        get => GetValue<IEnumerable<TnGruppeViewModel>>();

        set => SetValue(value);
    }

    private IEnumerable<TnGruppeViewModel> StandortGruppenRest
    {
        get => GetValue<IEnumerable<TnGruppeViewModel>>();

        set => SetValue(value);
    }

    public int? SelectedGruppe
    {
        get => GetValue<int?>();

        set => SetValue(value);
    }

    public TnGruppenArt? SelectedGruppenArt
    {
        get => GetValue<TnGruppenArt?>();

        set => SetValue(value, OnSelectedGruppenArtChanged);
    }

    public List<TnGruppenArtSelectItem> AvailableGruppenArten
    {
        get => GetValue<List<TnGruppenArtSelectItem>>();

        private set => SetValue(value);
    }

    private void OnSelectedGruppenArtChanged(TnGruppenArt? oldValue)
    {
        // A null kind leaves AvailableGruppen and SelectedGruppe as they were.
        if (SelectedGruppenArt == null)
        {
            return;
        }

        switch (SelectedGruppenArt)
        {
            case TnGruppenArt.Global:
                AvailableGruppen = GlobalGruppenRest;
                break;
            case TnGruppenArt.Auftrag:
                AvailableGruppen = AuftragGruppenRest;
                break;
            case TnGruppenArt.Mandant:
                AvailableGruppen = MandantGruppenRest;
                break;
            case TnGruppenArt.Standort:
                AvailableGruppen = StandortGruppenRest;
                break;
        }

        // Cleared so that an id picked from the previous kind's list does not stay selected.
        SelectedGruppe = null;
    }

    /// <summary>
    /// Turns off the base class's change tracking for this view model.
    /// </summary>
    protected override bool ChangeTrackingEnabled => false;
}

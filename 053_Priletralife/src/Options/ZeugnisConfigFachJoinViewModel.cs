/*
 * Backs a dialog that picks other subjects to join with one chosen subject. FächerExcludeSelected
 * lists every subject except SelectedFach and is rebuilt whenever SelectedFach is set.
 * GetSelections returns the subjects ticked in that list.
 */
using System.Collections.ObjectModel;

using Raldero.Components.UI;

namespace Priletra.life.Options;

internal class ZeugnisConfigFachJoinViewModel : ViewModelBase
{
    public ObservableCollection<ZeugnisConfigFachViewModel> FächerExcludeSelected { get; }

    public ZeugnisConfigFachViewModel SelectedFach
    {
        get => GetValue<ZeugnisConfigFachViewModel>();
        set => SetValue(value, UpdateFächerExcludeSelected);
    }

    public ObservableCollection<ZeugnisConfigFachViewModel> SelectedFächer { get; }

    public List<ZeugnisConfigFachViewModel> Fächer { get; }

    public ZeugnisConfigFachJoinViewModel(ZeugnisConfigFachViewModel[] fächer, ZeugnisConfigFachViewModel selectedFach,
        ZeugnisConfigFachViewModel[] selectedFächer)
    {
        Fächer = [.. fächer];

        // Built before SelectedFach is assigned, because setting it runs
        // UpdateFächerExcludeSelected, which clears this collection. Example: subjects A, B and C
        // with A chosen give B and C.
        FächerExcludeSelected = new ObservableCollection<ZeugnisConfigFachViewModel>(fächer.Where(x => x != selectedFach));

        SelectedFach = selectedFach;

        SelectedFächer = new ObservableCollection<ZeugnisConfigFachViewModel>(selectedFächer.Where(x => x != selectedFach));
    }

    private void UpdateFächerExcludeSelected()
    {
        // Unticks the chosen subject so it can never appear in its own join selection.
        SelectedFach.IsSelected = false;
        FächerExcludeSelected.Clear();

        foreach (var fach in Fächer)
        {
            if (fach != SelectedFach)
            {
                FächerExcludeSelected.Add(fach);
            }
        }
    }

    public ZeugnisConfigFachViewModel[] GetSelections()
    {
        return [.. FächerExcludeSelected
            .Where(x => x.IsSelected)];
    }

    protected override bool ChangeTrackingEnabled => false;
}

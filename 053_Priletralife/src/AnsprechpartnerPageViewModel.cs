/*
 * Page-level view model holding a list of AnsprechpartnerViewModel items and the selected one;
 * assigning SelectedItem stores the value first and then calls Changed().
 */
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using Raldero.Components.UI;

namespace Priletra.life;

public class AnsprechpartnerPageViewModel : ViewModelBase
{
    public ObservableCollection<AnsprechpartnerViewModel> Ansprechpartner { get; set; } = new();

    private AnsprechpartnerViewModel _SelectedItem = null;

    public AnsprechpartnerViewModel SelectedItem
    {
        get => _SelectedItem;
        set
        {
            _SelectedItem = value;
            Changed();
        }
    }

    protected override bool ChangeTrackingEnabled => false;
}

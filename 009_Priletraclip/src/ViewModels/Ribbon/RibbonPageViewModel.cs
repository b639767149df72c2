/*
 * Ribbon page with a caption, a bindable IsSelected flag and a set of groups. Groups is internal,
 * so code elsewhere in the assembly can add or remove groups. GroupsSource exposes the same
 * collection read-only for binding.
 */
using System.Collections.ObjectModel;
using Priletra.clip.Common;

namespace Priletra.clip.ViewModels.Ribbon;

public class RibbonPageViewModel : ViewModelBase
{
    internal ConcurrentObservableCollectionHolder<RibbonPageGroupViewModel> Groups = new();

    public ReadOnlyObservableCollection<RibbonPageGroupViewModel> GroupsSource { get; }

    public string Caption { get; }

    public RibbonPageViewModel(string caption)
    {
        GroupsSource = Groups.Collection;
        Caption = caption;
    }

    public bool IsSelected
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }
}

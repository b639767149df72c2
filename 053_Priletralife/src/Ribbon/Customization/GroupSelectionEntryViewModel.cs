/*
 * View model for one selectable group entry, exposing a group type, a display name and a numeric
 * id. All three are set once by the constructor and stored through the ViewModelBase property
 * store, so later changes raise property-change notifications for bound views.
 */
using DevExpress.Mvvm;

namespace Priletra.life.Ribbon.Customization;

public class GroupSelectionEntryViewModel : ViewModelBase
{
    public GroupSelectionEntryViewModel(string GroupType, string DisplayName, int Id)
    {
        this.GroupType = GroupType;
        this.DisplayName = DisplayName;
        this.Id = Id;
    }

    public string DisplayName
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public string GroupType
    {
        get => GetValue<string>();

        set => SetValue(value);
    }

    public int Id
    {
        get => GetValue<int>();

        set => SetValue(value);
    }

}

using DevExpress.Mvvm;

namespace Raldero.Components.HamburgerMenu.Models;

/// <summary>
/// Hamburger item base class that adds support for selection.
/// This is a simple base class that can be used to create custom navigation items for the hamburger menu.
/// </summary>
public abstract class SelectableItemModelBase : ContentItemModelWithBase
{
    /// <summary>
    /// Indicates whether the item is selected.
    /// </summary>
    public bool IsSelected
    {
        get => GetProperty(() => IsSelected);
        set => SetProperty(() => IsSelected, value);
    }
    /// <summary>
    /// Select on click?
    /// </summary>
    public bool SelectOnClick
    {
        get => GetProperty(() => SelectOnClick);
        set => SetProperty(() => SelectOnClick, value);
    }

    /// <summary>
    /// Initializes a new instance of <see cref="SelectableItemModelBase"/>.
    /// </summary>
    public SelectableItemModelBase(object content) : base(content)
    {
        // SelectOnClick defaults to true, unlike the other flags, which start false.
        SelectOnClick = true;
    }

    /// <summary>
    /// Command that selects the item.
    /// </summary>
    public DelegateCommand SelectCommand => new(() => { IsSelected = true; });
}

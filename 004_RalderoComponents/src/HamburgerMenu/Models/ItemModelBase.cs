using DevExpress.Mvvm;
using System.Windows;

namespace Raldero.Components.HamburgerMenu.Models;

/// <summary>
/// Hamburger item base class that adds support for alternate placement item.
/// This is a simple base class that can be used to create custom hamburger items. 
/// It supports alternate placement, tooltips, descriptions and visibility.
/// </summary>
public abstract class ItemModelBase : BindableBase
{
    /// <summary>
    /// Indicates whether the item is an alternate placement item.
    /// </summary>
    public bool IsAlternatePlacementItem
    {
        // All bool flags here default to false until set.
        get => GetProperty(() => IsAlternatePlacementItem);
        set => SetProperty(() => IsAlternatePlacementItem, value);
    }
    /// <summary>
    /// Indicates whether the menu should close on click.
    /// </summary>
    public bool CloseMenuOnClick
    {
        // With the default of false, clicking the item leaves the menu open.
        get => GetProperty(() => CloseMenuOnClick);
        set => SetProperty(() => CloseMenuOnClick, value);
    }
    /// <summary>
    /// Tooltip text of the item.
    /// </summary>
    public string? ToolTipText
    {
        get => GetProperty(() => ToolTipText);
        set => SetProperty(() => ToolTipText, value);
    }

    /// <summary>
    /// Description of the item.
    /// </summary>
    public string? Description
    {
        get => GetProperty(() => Description);
        set => SetProperty(() => Description, value);
    }

    /// <summary>
    /// Visibility of the item.
    /// </summary>
    public Visibility Visibility
    {
        // Visibility defaults to Visible, the enum's zero value, so items show unless hidden
        // explicitly.
        get => GetProperty(() => Visibility);
        set => SetProperty(() => Visibility, value);
    }
}

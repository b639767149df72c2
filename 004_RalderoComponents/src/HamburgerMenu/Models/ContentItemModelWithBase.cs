using DevExpress.Mvvm;

namespace Raldero.Components.HamburgerMenu.Models;

/// <summary>
/// Derived Hamburger item based on gylphitemmodelbase with a Content property.
/// </summary>
public abstract class ContentItemModelWithBase : GlyphItemModelBase
{
    /// <summary>
    /// Indicates whether the item is enabled.
    /// </summary>
    public bool IsEnabled
    {
        // IsEnabled starts false. Creators must set it to true for the item to be enabled.
        get => GetProperty(() => IsEnabled);
        set => SetProperty(() => IsEnabled, value);
    }

    /// <summary>
    /// Content of the item. Will typically be a INavigationItem
    /// </summary>
    public object Content
    {
        get => GetProperty(() => Content);
        set => SetProperty(() => Content, value);
    }

    /// <summary>
    /// Initializes a new instance of <see cref="ContentItemModelWithBase"/>.
    /// </summary>
    public ContentItemModelWithBase(object content)
    {
        // Content is assigned through SetProperty, so it is set before any binding attaches.
        Content = content;
    }
}

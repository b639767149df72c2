using DevExpress.Xpf.WindowsUI.Internal;
using System;

namespace Raldero.Components.HamburgerMenu.Collections;

/// <summary>
/// TemplatedCollectionWithOwner
/// Wrapper for DevExpress.Xpf.WindowsUI.Internal.TemplatedCollectionWithOwner to allow internal access to base classes.
/// </summary>
/// <typeparam name="TItem"></typeparam>
/// <typeparam name="TOwner"></typeparam>
public class TemplatedCollectionWithOwner<TItem, TOwner> : DevExpress.Xpf.WindowsUI.Internal.TemplatedCollectionWithOwner<TItem, TOwner>
    where TItem : class where TOwner : class
{
    public TemplatedCollectionWithOwner(TOwner owner, Func<object, TItem> defaultItemContainerGenerator)
        : base(owner, defaultItemContainerGenerator)
    {
    }

    /// <summary>
    /// This exposes the base class's SetItemsSourceCore within this assembly. The expander submenu
    /// calls it whenever its ItemsSource changes.
    /// </summary>
    internal void SetItemsSource(object source)
    {
        SetItemsSourceCore(source);
    }
}

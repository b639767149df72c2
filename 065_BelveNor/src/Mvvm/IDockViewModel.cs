/*
 * Contract for a docked panel's view model: caption, content and header templates, a write-only
 * layout item, and a close check.
 */
using System.Windows;
using DevExpress.Mvvm;
using DevExpress.Xpf.Docking;
using BelveNor.Mvvm;
using BelveNor.Services;

namespace BelveNor.Mvvm;
public interface IDockViewModel : IMVVMDockingProperties
{
    string Caption { get; }
    DataTemplate ContentTemplate { get; }
    DataTemplate PanelHeaderTemplate { get; }
    BaseLayoutItem DockElement { set;}

    /// <summary>
    /// The default lets the panel close.
    /// </summary>
    public bool Closing() => true;
}

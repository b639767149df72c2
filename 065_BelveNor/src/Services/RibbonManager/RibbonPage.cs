/*
 * A ribbon page that holds RibbonGroups by name. It adds a caption, visibility, a badge, an
 * optional order and a DataContext binding.
 */
using DevExpress.Xpf.Bars;
using BelveNor.Mvvm;
using System.Windows.Data;
using DevExpress.Xpf.Core;

namespace BelveNor.Services.RibbonManager;
public class RibbonPage : RibbonContainerBase<RibbonGroup>
{
    public RibbonPage() : this(null)
    { }

    /// <summary>
    /// New pages start visible, and their caption defaults to their name.
    /// </summary>
    public RibbonPage(string Name) : base(Name)
    {
        IsVisible = true;
        Caption = Name;
    }

    public string Caption
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public bool IsVisible
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }

    public Badge Badge
    {
        get => GetValue<Badge>();
        set => SetValue(value);
    }

    /// <summary>
    /// Null means no order has been set.
    /// </summary>
    public int? Order
    {
        get => GetValue<int?>();
        set => SetValue(value);
    }

    public Binding DataContext
    {
        get => GetValue<Binding>();
        set => SetValue(value);
    }
}

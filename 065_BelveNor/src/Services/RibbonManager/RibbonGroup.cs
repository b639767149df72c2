/*
 * A ribbon group that holds IBarItem children by name. It adds a caption, visibility, a
 * caption-button command with its parameter and target, and a DataContext binding.
 */
using DevExpress.Xpf.Bars;
using System.Windows;
using System.Windows.Input;
using System.Windows.Data;
using BelveNor.Mvvm;
using System.Windows.Controls;

namespace BelveNor.Services.RibbonManager;

public class RibbonGroup : RibbonContainerBase<IBarItem>
{
    /// <summary>
    /// The parameterless constructor leaves Name and Caption null.
    /// </summary>
    public RibbonGroup() : this(null)
    { }

    public RibbonGroup(string Name) : base(Name)
    {
        // New groups start visible, and their caption defaults to their name.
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

    public ICommand CaptionButtonCommand
    {
        get => GetValue<ICommand>();
        set => SetValue(value);
    }

    public object CaptionButtonCommandParameter
    {
        get => GetValue<object>();
        set => SetValue(value);
    }

    public IInputElement CaptionButtonCommandTarget
    {
        get => GetValue<IInputElement>();
        set => SetValue(value);
    }

    public Binding DataContext
    {
        get => GetValue<Binding>();
        set => SetValue(value);
    }
}

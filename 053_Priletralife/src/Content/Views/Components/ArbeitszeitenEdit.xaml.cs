/*
 * Declares a user control with no logic beyond loading its XAML and one ContentMode dependency
 * property of type AzEditContentModes.
 */
using DevExpress.Xpf.Data;
using Priletra.life.Content.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Views.Components;

/// <summary>
/// Interaktionslogik für ArbeitszeitenEdit.xaml
/// </summary>
public partial class ArbeitszeitenEdit : UserControl
{
    //Konstrukt
    public ArbeitszeitenEdit()
    {
        InitializeComponent();
    }

    //Properties
    public AzEditContentModes ContentMode
    {
        get => (AzEditContentModes)GetValue(ContentModeProperty);
        set => SetValue(ContentModeProperty, value);
    }

    /// <summary>
    /// Empty metadata means no change callback runs, and the default is the enum member with value
    /// zero.
    /// </summary>
    public readonly static DependencyProperty ContentModeProperty =
        DependencyProperty.Register(
            "ContentMode",
            typeof(AzEditContentModes),
            typeof(ArbeitszeitenEdit),
            new UIPropertyMetadata());
}

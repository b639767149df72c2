/*
 * Sets a new ConfigureEmawEreignisseViewModel as DataContext before InitializeComponent, so the
 * XAML bindings resolve against it from the start.
 */
using System.Windows.Controls;
using Raldero.Components.Extensions;
using Priletra.life.Pages.Seltania.EMAW.Wizard.ViewModels;

namespace Priletra.life.Pages.Seltania.EMAW.Wizard.Views;

/// <summary>
/// Interaction logic for ConfigureEmawEreignisseView.xaml
/// </summary>
public partial class ConfigureEmawEreignisseView : UserControl
{
    public ConfigureEmawEreignisseView()
    {
        DataContext = new ConfigureEmawEreignisseViewModel();
        InitializeComponent();
    }
}

/*
 * Gives the process selection view its own new SelectProcessViewModel as DataContext before the
 * XAML is loaded.
 */
using Raldero.Components.Extensions;
using Priletra.life.Content.Seltania.EMAW.Wizard.ViewModels;
using System.Windows.Controls;

namespace Priletra.life.Pages.Seltania.EMAW.Wizard.Views;

/// <summary>
/// Interaction logic for SelectProcessView.xaml
/// </summary>
public partial class SelectProcessView : UserControl
{
    public SelectProcessView()
    {
        DataContext = new SelectProcessViewModel();

        InitializeComponent();
    }
}

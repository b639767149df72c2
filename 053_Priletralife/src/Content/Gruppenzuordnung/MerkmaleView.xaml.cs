/*
 * Uses a MerkmaleViewModel created with the control as DataContext, and sets it before
 * InitializeComponent so the XAML bindings resolve against it.
 */
using Priletra.Resources;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Gruppenzuordnung;

/// <summary>
/// Interaction logic for MerkmaleView.xaml
/// </summary>
public partial class MerkmaleView : UserControl
{
    private MerkmaleViewModel viewModel = new MerkmaleViewModel();
    public MerkmaleView()
    {
        DataContext = viewModel;
        InitializeComponent();
    }

}

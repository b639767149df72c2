/*
 * User control that creates its own AwSchlüsselClientListViewModel and sets it as data context
 * before its markup loads.
 */
using Priletra.life.Content.IxraLix.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.IxraLix.Views;

/// <summary>
/// Interaction logic for AwSchlüsselClientListView.xaml
/// </summary>
public partial class AwSchlüsselClientListView : UserControl
{
    private readonly AwSchlüsselClientListViewModel ViewModel;

    public AwSchlüsselClientListView()
    {
        ViewModel = new AwSchlüsselClientListViewModel();
        DataContext = ViewModel;

        InitializeComponent();
    }
}

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Priletra.clip.Controller;

namespace Priletra.clip.Views;

/// <summary>
///     Interaction logic for BackStageStartPageView.xaml
/// </summary>
public partial class BackStageStartPageView : UserControl
{
    /// <summary>
    /// View for the backstage start page.
    /// </summary>
    public BackStageStartPageView()
    {
        InitializeComponent();
    }

    /// <summary>
    /// The list is read from the settings each time the backstage shows the page, as every load changes it.
    /// </summary>
    private void Container_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        if (IsVisible)
        {
            LastDocuments.ItemsSource = App.Config.LastDocuments?.Cast<string>().ToArray();
        }
    }

    private void LastDocuments_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
        if (LastDocuments.SelectedItem is string path)
        {
            MainController.Instance.OpenPaths([path]);
        }
    }
}

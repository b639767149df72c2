/*
 * Creates its own FineTuneViewModel and sets it as DataContext before the XAML is loaded. When the
 * control raises Loaded, it asks the view model to load data.
 */
using System.Windows;
using System.Windows.Controls;

using Raldero.ai.Desktop.ViewModels.FineTuning;
using Raldero.Components.BaseClasses;
using Raldero.Infrastructure.Messages;


namespace Raldero.ai.Desktop.Views.FineTuning
{
    public partial class FineTuneView : UserControl
    {
        private FineTuneViewModel ViewModel;

        public FineTuneView()
        {
            ViewModel = new FineTuneViewModel();
            this.DataContext = ViewModel;
            InitializeComponent();

            this.Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            ViewModel.RequestLoadDataAsync(new LoadEventMessage());
        }
    }
}

/*
 * Code-behind that creates a PersonendatenViewModel as DataContext before loading the XAML, and
 * hands two kinds of permission-check request on to it.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Stammdaten
{
    /// <summary>
    /// Interaktionslogik für PersonendatenView.xaml
    /// </summary>
    public partial class PersonendatenView : UserControl
    {
        private readonly PersonendatenViewModel viewModel;
        public PersonendatenView()
        {
            viewModel = new PersonendatenViewModel();
            this.DataContext = viewModel;
            InitializeComponent();
        }

        /// <summary>
        /// Both handlers pass the continuation unchanged to the view model method of the same name;
        /// this class never calls it itself.
        /// </summary>
        private void OnCheckViewPermissionRequested(Action continueExecution)
        {
            viewModel.OnCheckViewPermissionRequested(continueExecution);
        }

        private void OnCheckRefNumPermissionRequested(Action continueExecution)
        {
            viewModel.OnCheckRefNumPermissionRequested(continueExecution);
        }
    }
}

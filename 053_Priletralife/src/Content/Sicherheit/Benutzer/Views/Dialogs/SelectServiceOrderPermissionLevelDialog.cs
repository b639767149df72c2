/*
 * Code-behind for a WPF dialog control whose constructor only loads the XAML-defined content and
 * sets no DataContext of its own.
 */
using System.Windows;
using System.Windows.Controls;
using Priletra.life.Content.Sicherheit.Benutzer.ViewModels.Dialogs;

namespace Priletra.life.Content.Sicherheit.Benutzer.Views.Dialogs
{
	/// <summary>
	/// Interaction logic for SelectServiceOrderPermissionLevelDialog.xaml
	/// </summary>
	public partial class SelectServiceOrderPermissionLevelDialog : UserControl
    {
        public SelectServiceOrderPermissionLevelDialog()
        {
            InitializeComponent();
        }
     
    }
}

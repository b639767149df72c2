/*
 * Code-behind for the dialog view that edits one standard text entry; it only loads its XAML.
 */
using DevExpress.Mvvm;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Finanzen.Rechnung.StandardTexte.Views.Editing
{
    public partial class StandardTextEditView : UserControl
    {
        public StandardTextEditView()
        {
            InitializeComponent();
        }
	}
}

/*
 * Shows NachfrageView with a new NachfrageViewModel as its data context, and also keeps that view
 * model in the ViewModel field.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Bewerberprofil
{
    public partial class NachfrageView : UserControl
    {
        NachfrageViewModel ViewModel;

        public NachfrageView()
        {
            ViewModel = new NachfrageViewModel();
            this.DataContext = ViewModel;
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for the settlement service item edit control. It only loads the XAML and leaves the
 * DataContext to be inherited or assigned from outside.
 */
using Priletra.life.Content.Personen.Teilnahme.ViewModels;

using System.Windows;
using System.Windows.Controls;

using DevExpress.Mvvm;

using Raldero.Components.UI;


namespace Priletra.life.Content.Personen.Teilnahme.Views
{
    /// <summary>
    /// Interaction logic for SettlementLeistungItemEditView.xaml
    /// </summary>
    public partial class SettlementLeistungItemEditView : UserControl
    {
        public SettlementLeistungItemEditView() : base()
        {
            InitializeComponent();
        }
    }

}

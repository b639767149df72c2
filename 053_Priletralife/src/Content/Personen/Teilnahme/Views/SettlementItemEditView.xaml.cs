/*
 * Code-behind for the settlement item edit control. The constructor only loads the XAML and sets
 * no DataContext, so bindings use whatever data context the control receives.
 */
using Priletra.life.Content.Personen.Teilnahme.ViewModels;

using System.Windows;
using System.Windows.Controls;

using DevExpress.Mvvm;
using DevExpress.Mvvm.Xpf;
using DevExpress.Xpf.Core;

using Raldero.Components.UI;


namespace Priletra.life.Content.Personen.Teilnahme.Views
{
    /// <summary>
    /// Interaction logic for SettlementItemEditView.xaml
    /// </summary>
    public partial class SettlementItemEditView : UserControl
    {
        public SettlementItemEditView() : base()
        {
            InitializeComponent();
        }

    }
}

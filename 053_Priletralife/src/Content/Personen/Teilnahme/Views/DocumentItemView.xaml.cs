/*
 * Code-behind for DokumentItemEditView that only loads its XAML. It assigns no DataContext in
 * code, unlike SettlementView.
 */
using DevExpress.Mvvm.Xpf;

using Priletra.life.Content.Personen.Teilnahme.ViewModels;

using System.Windows;
using System.Windows.Controls;

using DevExpress.Mvvm;

using Raldero.Components.UI;


namespace Priletra.life.Content.Personen.Teilnahme.Views
{
    /// <summary>
    /// Interaction logic for DokumentItemEditView.xaml
    /// </summary>
    public partial class DokumentItemEditView : UserControl
    {
        public DokumentItemEditView() : base()
        {
            InitializeComponent();
        }

    }



}

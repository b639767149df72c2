/*
 * Code-behind that gives each SettlementView its own new SettlementViewModel. The view model is
 * assigned before InitializeComponent, so the XAML bindings see it as soon as they load.
 */
using Priletra.life.Content.Personen.Teilnahme.ViewModels;

using System.Windows;
using System.Windows.Controls;

using DevExpress.Mvvm.Xpf;
using DevExpress.Xpf.Core;

using Raldero.Components.UI;

namespace Priletra.life.Content.Personen.Teilnahme.Views
{
    /// <summary>
    /// Interaction logic for SettlementView.xaml
    /// </summary>
    public partial class SettlementView : UserControl
    {

		public SettlementView() : base()
		{
			DataContext = new SettlementViewModel();
			InitializeComponent();
		}
	}

}

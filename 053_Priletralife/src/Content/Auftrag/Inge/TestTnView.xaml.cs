/*
 * Code-behind for a user control that creates its own TestTnViewModel and sets it as DataContext
 * before building the markup.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using Raldero.bamf.inge;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.DataAccess;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.Messages;
using Priletra.life.Content.Auftrag.InGe.Views.Dialogs;
using Priletra.life.Reporting;
using Priletra.life.Resources;
namespace Priletra.life.Content.Auftrag.InGe;

/// <summary>
/// Interaction logic for TestTnView.xaml
/// </summary>
public partial class TestTnView : UserControl
{
	private readonly TestTnViewModel ViewModel;
	public TestTnView() {
		ViewModel = new TestTnViewModel();
		// Assigned before InitializeComponent, so the bindings in the markup already see the view
		// model when they are created.
		DataContext = ViewModel;
		InitializeComponent();
	}
}

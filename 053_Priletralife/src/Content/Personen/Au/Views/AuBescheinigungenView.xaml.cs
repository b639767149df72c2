/*
 * User control that creates its own AuBescheinigungenViewModel instead of receiving one from
 * outside.
 */
using System.Windows.Controls;

using DevExpress.Mvvm.UI;

using Priletra.life.Content.Au.ViewModels;

namespace Priletra.life.Content.Personen.Au.Views;

public partial class AuBescheinigungenView : UserControl
{
	public AuBescheinigungenView()
	{
		var viewmodel = new AuBescheinigungenViewModel();

		// The DataContext is set before InitializeComponent, so XAML bindings find the view model
		// as they are created.
		this.DataContext = viewmodel;

		InitializeComponent();
	}
}

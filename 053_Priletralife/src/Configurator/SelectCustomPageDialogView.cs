using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Configurator
{
	/// <summary>
	/// Interaktionslogik für SelectCustomPageDialogView.xaml
	/// </summary>
	public partial class SelectCustomPageDialogView : UserControl
	{
		public SelectCustomPageDialogView()
		{
			InitializeComponent();
			// Every DataContext change reloads the dialog's data with the Navigate reason, so
			// replacing the view model triggers a fresh load.
			this.DataContextChanged += MeldungenView_DataContextChanged;
		}

    /// <summary>
    /// The new DataContext is cast directly, so a value that is not a
    /// SelectCustomPageDialogViewModel throws; clearing the DataContext passes null to the cast and
    /// the LoadData call is then skipped.
    /// </summary>
    private void MeldungenView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			((SelectCustomPageDialogViewModel)e.NewValue)?.LoadData(new(this, Raldero.Infrastructure.Messages.LoadReasons.Navigate));
		}
	}
}

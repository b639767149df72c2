using DevExpress.Xpf.Core;
using Raldero.Components.Wizard;
using System.Linq;
using System.Windows;

namespace Raldero.Components.Windows
{
	public abstract class WizardDialogWindow : ThemedWindow
	{
		protected abstract WizardViewModelBase CreateViewModel(object? parameter = null);
		protected WizardViewModelBase ViewModel { get; }

		protected WizardDialogWindow(object parameter = null)
		{
			// Owner is null when no window is active, and SingleOrDefault throws if more than one
			// is.
			Owner = Application.Current.Windows.OfType<Window>().SingleOrDefault(x => x.IsActive);

			ControlBoxButtonSet = ControlBoxButtons.Default;
			// Called from the base constructor, so the derived constructor body has not run yet.
			ViewModel = CreateViewModel(parameter);
			DataContext = ViewModel;
			InitializeComponentAction();
		}

		protected abstract void InitializeComponentAction();
	}
}

using DevExpress.Xpf.Core;
using Raldero.Components.Wizard;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Raldero.Components.Windows
{
	[ContentProperty(nameof(Pages))]
	public abstract class WizardDialogWindow : ThemedWindow
	{
		/// <summary>
		/// The page templates the XAML declares, in their order: the pages of the wizard that fills the window.
		/// </summary>
		public ItemCollection Pages => wizard.Items;
		private readonly Raldero.Components.Wizard.Wizard wizard = new Raldero.Components.Wizard.Wizard();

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
			Content = wizard;
			InitializeComponentAction();
		}

		protected abstract void InitializeComponentAction();
	}
}

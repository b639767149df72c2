using DevExpress.Xpf.Core;
using Raldero.Components.Wizard;
using System.Collections.ObjectModel;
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
		/// The page templates the XAML declares, in their order: the pages of the wizard that fills the
		/// window. A wizard declared there instead fills the window itself.
		/// </summary>
		public ObservableCollection<object> Pages { get; } = new ObservableCollection<object>();
		private Raldero.Components.Wizard.Wizard wizard = new Raldero.Components.Wizard.Wizard();
		public bool ShowTheme { get; set; } = true;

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
			Pages.CollectionChanged += (s, e) =>
			{
				foreach (var item in e.NewItems)
				{
					if (item is Raldero.Components.Wizard.Wizard w)
						Content = wizard = w;
					else
						wizard.Items.Add(item);
				}
			};
			InitializeComponentAction();
		}

		protected abstract void InitializeComponentAction();
	}
}

/*
 * Holds the view model currently shown in the main window, and creates the MainViewModel when
 * initialization starts.
 */
using DevExpress.Mvvm;
using System.Windows;

namespace Priletra.text.ViewModels
{
	public class MainWindowViewModel : ViewModelBase
	{
		public MainWindowViewModel()
		{
		}

		/// <summary>
		/// Assigning here starts category loading through the MainViewModel constructor.
		/// </summary>
		internal void StartInitialization()
		{
			CurrentViewModel = new MainViewModel();
		}

		public ViewModelBase CurrentViewModel
		{
			get { return GetValue<ViewModelBase>(); }
			set { SetValue(value); }
		}
	}
}

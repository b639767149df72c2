/*
 * The application's main window. It takes its view model from the "Main" resource, initializes
 * that view model once the window has loaded, and builds the title from the executable's file
 * name. Dragging the header border moves or maximizes the window, and number boxes accept only
 * digit input.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;

namespace Raldero.Update
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : CustomWindow
	{
		public MainWindow()
		{
			InitializeComponent();
			// The resource is declared in XAML; if it is missing, FindResource throws during
			// construction.
			viewModel = (MainViewModel)FindResource("Main");

			Loaded += OnLoaded;
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			viewModel.Initialize();
		}

		protected override void OnInitialized(EventArgs e)
		{
			base.OnInitialized(e);

			System.Reflection.AssemblyName asmName = System.Reflection.Assembly.GetEntryAssembly().GetName();
			string raw_name = System.IO.Path.GetFileNameWithoutExtension(System.Reflection.Assembly.GetEntryAssembly().Location);

			// If the file is renamed, for example "Foo.Setup.exe" while the assembly is "Foo", the
			// title becomes "Foo Setup". Otherwise the assembly name is shown with only its first
			// letter upper-case, so "updater" becomes "Updater".
			if (raw_name.ToLower().Contains(".setup"))
			{
				if (raw_name.ToLower() is string sName && sName != asmName.Name.ToLower())
				{
					raw_name = raw_name.Substring(0, raw_name.ToLower().IndexOf(".setup"));
					Title = raw_name + " Setup";
				}
				else
					Title = asmName.Name.ToUpper()[0] + asmName.Name.Substring(1).ToLower();
			}
			else
				Title = asmName.Name.ToUpper()[0] + asmName.Name.Substring(1).ToLower();
		}

		private void Border_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			if (Mouse.LeftButton == MouseButtonState.Pressed)
			{
				// A double-click switches between maximized and normal through RestoreCommand; a
				// single press starts dragging the window.
				if (e.ClickCount == 2)
				{
					RestoreCommand.Execute(null);
				}
				else
					DragMove();
			}
		}

		private MainViewModel viewModel;

		private void NumberBox_TextInput(object sender, TextCompositionEventArgs e)
		{
			ushort ushrt;
			// Each piece of typed text must parse as a ushort, so single keystrokes let only
			// digits through; the value of the whole box is not checked here.
			e.Handled = !ushort.TryParse(e.Text, out ushrt);
		}
	}
}

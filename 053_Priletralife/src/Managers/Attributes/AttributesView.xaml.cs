/*
 * Code-behind that creates its own AttributesViewModel and sets it as DataContext before the XAML
 * is initialised, so bindings resolve against it.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Ribbon;
using Raldero.Components.Commands;

namespace Priletra.life.Managers.Attributes
{
	/// <summary>
	/// Interaction logic for AttributesView.xaml
	/// </summary>
	public partial class AttributesView : UserControl
	{
		private readonly AttributesViewModel ViewModel;

		public AttributesView()
		{
			ViewModel = new AttributesViewModel();
			DataContext = ViewModel;
			InitializeComponent();
		}
	}
}

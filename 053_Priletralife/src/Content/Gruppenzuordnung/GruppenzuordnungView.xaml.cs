/*
 * Creates its own GruppenzuordnungViewModel and sets it as DataContext before InitializeComponent,
 * so the XAML bindings resolve against it.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Gruppenzuordnung;

/// <summary>
/// Interaction logic for GruppenzuordnungView.xaml
/// </summary>
public partial class GruppenzuordnungView : UserControl
{
	private readonly GruppenzuordnungViewModel viewModel;
	public GruppenzuordnungView()
	{
		viewModel = new GruppenzuordnungViewModel();
		DataContext = viewModel;
		InitializeComponent();
	}

}

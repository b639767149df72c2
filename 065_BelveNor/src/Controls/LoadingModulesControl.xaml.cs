using System.Windows;
using System.Windows.Controls;

namespace BelveNor.Controls;

/// <summary>
/// Interaction logic for LoadingModulesControl.xaml
/// </summary>
public partial class LoadingModulesControl : System.Windows.Controls.UserControl
{
	/// <summary>
	/// Builds the control from its XAML.
	/// </summary>
	public LoadingModulesControl()
	{
		InitializeComponent();
	}
}

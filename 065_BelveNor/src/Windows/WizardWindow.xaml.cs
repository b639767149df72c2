using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;

namespace BelveNor.Windows
{
	/// <summary>
	/// Interaction logic for WizardWindow.xaml
	/// </summary>
	public partial class WizardWindow : ThemedWindow
	{
		/// <summary>
		/// Back-reference to the owning wizard; it is cleared when the wizard is disposed.
		/// </summary>
		public Wizard Wizard;
		public WizardWindow()
		{
			InitializeComponent();
		}
	}
}

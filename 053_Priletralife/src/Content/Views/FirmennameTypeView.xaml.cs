/*
 * Code-behind that only loads the layout defined in FirmennameTypeView.xaml.
 */
#region Using Directives
using System.Windows.Controls;
#endregion
namespace Priletra.life.Content.Views
{
public partial class FirmennameTypeView : UserControl
{
public FirmennameTypeView()
{
InitializeComponent();
}
}
}

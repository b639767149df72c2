/*
 * Code-behind that only loads the confirmation view's XAML.
 */
using System.Windows.Controls;

namespace Priletra.life.Windows.Wizards.EmawWizard.Views;

public partial class AghBestätigungView : UserControl
{
    public AghBestätigungView()
    {
        InitializeComponent();
    }
}

namespace Priletra.life;

/// <summary>
/// Interaction logic for BasePageTestPage.xaml
/// </summary>
public partial class BasePageTestPage : BasePage
{
    public BasePageTestPage()
    {
        // This loads the XAML markup; the base page only exists after it has run.
        this.InitializeComponent();
    }
}

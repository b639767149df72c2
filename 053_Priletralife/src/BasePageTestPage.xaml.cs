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

    // The rights PageManager.OpenPage reads before the page is made; the rights pages leave this page out (SecurityPage.ExceptedPageTypes).
    public static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard) => Raldero.Types.Enums.PageRightZuständigkeitart.Keine;
}

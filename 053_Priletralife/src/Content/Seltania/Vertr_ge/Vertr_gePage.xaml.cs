/*
 * Contract list page that creates its view model and sets it as DataContext before the XAML loads.
 * It reports full rights from both rights queries, and at load start it asks the view model to
 * load data, naming itself as sender.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Seltania.Verträge;

public partial class VerträgePage : BasePage
{
    public VerträgePage()
    {
        ViewModel = new ViewModels.VerträgePageViewModel();
        // Assigned before InitializeComponent so that bindings created by the XAML already resolve
        // against the view model.
        DataContext=ViewModel;
        InitializeComponent();
    }

    public ViewModels.VerträgePageViewModel ViewModel { get; }

    public static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(String Pagename, Boolean RightsGuard) {
      return Raldero.Types.Enums.PageRightZuständigkeitart.voll;
    }
    public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(Boolean ChangeRights) => Raldero.Types.Enums.PageRightZuständigkeitart.voll;

    protected override Boolean LoadDataAsyncBegin(Object Argument)
    {
        ViewModel.LoadData(new Raldero.Infrastructure.Messages.LoadEventMessage(this,Raldero.Infrastructure.Messages.LoadReasons.DataLoaded));
        return true;
    }
}

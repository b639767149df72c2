/*
 * Hosts a selection page for disease catalogue entries whose view model comes from the page's
 * resources. The constructor and NavigatedTo set the preselected entry. LoadDataAsyncBegin and
 * TNOpened pass the current Tn's birth date and sex to ChangeTn. GetReturnValue hands back the
 * selected entry, and Clear disposes the view model.
 */
using System.Linq;

using Raldero.Types.Enums;

using static Priletra.life.Resources.ClaML.ICD_10_GM.Krankheiten;

namespace Priletra.life {

  public partial class KrankheitSchlüsselPage : BasePage {
    private readonly KrankheitSchlüsselPageViewModel ViewModel;

    public KrankheitSchlüsselPage(IKrankheit Selected) {
      InitializeComponent();
      // This lookup comes after InitializeComponent so that resources declared in the markup are
      // loaded, and the cast fails if the resource has another type.
      ViewModel                 = (KrankheitSchlüsselPageViewModel)FindResource("ViewModel");
      ViewModel.SelectedKrankheit = Selected;
    }

    /// <summary>
    /// The first IKrankheit among the parameters wins, and with none the selection becomes null.
    /// </summary>
    public override void NavigatedTo(object[] Params) => ViewModel.SelectedKrankheit= Params.OfType<IKrankheit>().FirstOrDefault();

    public static PageRightZuständigkeitart get_Zuständigkeitart(string PageName, bool RightsGuard) => PageRightZuständigkeitart.Allgemein;

    public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights) => PageRightZuständigkeitart.Allgemein;

    protected override void ActivateActionMenu() {}

    protected override bool LoadDataAsyncBegin(object Argument) {
      ViewModel.ChangeTn(TnData.Data.Geburtsdatum, TnData.Geschlecht);
      return false;
    }

    internal override void TNOpened(object sender, PersonOperations.OpenedEventArgs e) {
      base.TNOpened(sender, e);
      ViewModel.ChangeTn(e.Tn.Data.Geburtsdatum, e.Tn.Geschlecht);
    }

    public override object GetReturnValue() => ViewModel.SelectedKrankheit;

    protected override void Clear() {
      ViewModel.Dispose();
      base.Clear();
    }
  }
}

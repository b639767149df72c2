/*
 * Code-behind for the member role page. It builds its view model and sets it as DataContext before
 * InitializeComponent, so the XAML bindings find it. Loading hands off to the view model's
 * LoadData. Saving runs on Data only after SaveDataRequested agrees.
 */
using Raldero.Components.ViewInterface;
using Priletra.life.Content.Club.ViewModels;
using System.Windows;

namespace Priletra.life.Content.Club.Views {
  /// <summary>
  /// Interaction logic for MemberRolePage.xaml
  /// </summary>
  public partial class MemberRolePage : BasePage {
    public const string ClassicPageName = "MitgliederFunktionenPage";
    public const string ViewPermissionId = "E0092CDA-6987-4B21-A757-9F549DB01C18";

    private MemberRolePageViewModel viewModel;

    public MemberRolePage() {
      viewModel = new MemberRolePageViewModel();

      // set the data context for the page
      DataContext = viewModel;

      InitializeComponent();
    }

    protected override bool LoadDataAsyncBegin(object Argument) {
      viewModel.LoadData();

      // Returns true after starting the load.
      return true;
    }

    protected override bool SaveData(bool Cancel, bool Closing = false) {
      // Daten speichern
      var message = new Raldero.Infrastructure.Messages.SaveEventMessage(this, Raldero.Infrastructure.Messages.SaveReasons.UserInput);
      if (viewModel.Data.SaveDataRequested(message)) {
        viewModel.Data.SaveData(message);
      }

      // Returns true whether or not the save ran.
      return true;
    }
  }
}

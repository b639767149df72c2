/*
 * Base page for entry documentation pages. The constructor gets the view model from the subclass,
 * sets it as data context, runs the subclass's component setup and then initializes the view
 * model. A refresh sends a user-request load message, and an async load gives the view model the
 * active registration for TnData and GroupID.
 */
using System.Xml.Serialization;
using Raldero.Components.BaseClasses;
using Raldero.Infrastructure.Messages;
using Priletra.life.Controls;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.TypedViewClasses;
using Priletra.life.Infrastructure;

namespace Priletra.life.Content.Doku;

public abstract class EntryBasePage : BasePage
{
  protected EntryBasePage()
  {
    // CreateViewModel is abstract and is called from the base constructor, so the override runs
    // before the subclass's own constructor body.
    ViewModel = CreateViewModel();
    DataContext = ViewModel;
    InitializeComponentAction();
    ViewModel.Initialize();
  }

  protected abstract EntryBasePageViewModelBase CreateViewModel();

  protected EntryBasePageViewModelBase ViewModel { get; }

  protected abstract void InitializeComponentAction();

  public override void ExplicitRefreshData()
  {
    ViewModel.RefreshCurrentView(new LoadEventMessage(this, LoadReasons.UserRequest));
  }
  protected override bool LoadDataAsyncBegin(object Argument)
  {
    ViewModel.InitializeView(MainModule.TeilnehmerOperations.GetActiveRegistration(TnData, GroupID));
    return true;
  }
}

/*
 * Window that hosts the participant measure wizard. Its database context comes from the host page
 * when one is set, otherwise from its own field. EvaluateStartPage chooses the first page from the
 * start mode and the correction flag. Closing is blocked while the wizard disallows cancel.
 * Loading and closing toggle the shared splash screen and the mouse cursor.
 */
#nullable enable
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.RichEdit;
using DevExpress.Xpf.WindowsUI;
using Raldero.Components.Editors;
using Raldero.Components.GridControl;
using Raldero.Components.Wizard;
using Raldero.Components.Windows;
using Ql.EMail2.Core;
using Priletra.emaw.Core.emaw218;
using Priletra.life.data;
using Priletra.life.Managers;
using Priletra.life.Managers.Permissions;
using Priletra.life.Pages.Teilnehmer.TnVerlauf;
using Priletra.life.Plugins;
using Priletra.life.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Threading;

#nullable disable
namespace Priletra.life;

public partial class TnMassnahmeWizardWindow : ThemedWindow
{
  /// <summary>
  /// Read only while page is null; the db getter prefers the page's context.
  /// </summary>
  private QlDataContext _db;
  public BasePage page;
  private TnOrderWizardStartModes? StartMode;
  private TnEditModus modus;
  private bool MultiEmawOnlyAnwesenheiten;
  private EreignisTyp MultiEmawObject;
  private object[] MultiEmawParameter;

  public QlDataContext db
  {
    get
    {
      // The setter always writes _db, but while page is set the getter ignores that value.
      return (object) this.page != null ? this.page.db : this._db;
    }
    set => this._db = value;
  }

  public Visibility SeltaniaSupportVisibility
  {
    // This is shown only to users flagged as Seltania support and is collapsed for everyone else.
    get => !MainModule.ActUser.IsSeltaniaSupport ? Visibility.Collapsed : Visibility.Visible;
  }

  public TnEditModus Modus
  {
    get => this.modus;
    set
    {
      // The cast means the DataContext must already be a TnEditModel, or this setter throws.
      this.modus = value;
      ((TnEditModel) this.DataContext).Modus = value;
    }
  }

  /// <summary>
  /// A null start mode is stored and leaves the wizard where it is. CorrectionEnabled matters only
  /// for JoinOrder, AsaExitPhaseOne and ExitOrder. For example, ExitOrder with the flag set opens
  /// KorrekturAustrittPage, and without it opens BeendenPage.
  /// </summary>
  internal void EvaluateStartPage(TnOrderWizardStartModes? StartMode, bool CorrectionEnabled)
  {
    this.StartMode = StartMode;
    if (!StartMode.HasValue)
      return;
    switch (StartMode.GetValueOrDefault())
    {
      case TnOrderWizardStartModes.ContactFeedback:
        this.NavigateToStartPage(this.RückmeldungPage);
        break;
      case TnOrderWizardStartModes.JoinOrder:
        this.NavigateToStartPage(!CorrectionEnabled ? this.FortsetzenPage : this.KorrekturEintrittPage);
        break;
      case TnOrderWizardStartModes.AghPrematureExit:
        this.NavigateToStartPage(this.AGHAustrittPage);
        break;
      case TnOrderWizardStartModes.AghNoJoinOrder:
        this.NavigateToStartPage(this.AGHNichtantrittPage);
        break;
      case TnOrderWizardStartModes.AsaExtendPhaseOne:
        this.NavigateToStartPage(this.SendVerlaengerungPage);
        break;
      case TnOrderWizardStartModes.AsaExitPhaseOne:
        this.NavigateToStartPage(!CorrectionEnabled ? this.StufenWechselPage : this.KorrekturPhaseIEndePage);
        break;
      case TnOrderWizardStartModes.ExitOrder:
        this.NavigateToStartPage(!CorrectionEnabled ? this.BeendenPage : this.KorrekturAustrittPage);
        break;
      default:
        // Any enum value not listed above is rejected rather than silently ignored.
        throw new ArgumentOutOfRangeException(nameof (StartMode), (object) StartMode, (string) null);
    }
  }

  private void NavigateToStartPage(WizardPage Page)
  {
    // The direct jump is a forward move, so the page's step runs as on a click: the mode is set
    // (Fortsetzen, StufenWechsel) and KorrekturAustrittPage goes on to BeendenPage.
    this.wizard.NavigationController.GoToPage((WizardPageBase) Page, WizardPageSelectionFlags.ForwardProgress);
  }

  private bool HasEmawSendPermission
  {
    get
    {
      // The same page name is used both for the rights lookup and for the responsibility type,
      // together with the command "Emaw_NEW".
      return ((RightsGuard) MainWindow.PageManager.RightManager).AllowCommand(PostfachPageBase.GetPageName(null, null), "Emaw_NEW", PostfachPageBase.get_Zuständigkeitart(PostfachPageBase.GetPageName(null, null), false));
    }
  }

  private void WizardWindow_Closing(object sender, CancelEventArgs e)
  {
    // A close with no DialogResult is refused while the cancel button is disabled. Once a
    // DialogResult is set, the window always closes.
    e.Cancel = !this.DialogResult.HasValue && !this.wizard.CancelButtonEnabled;
  }

  private void TnMassnahmeWizardWindow_Closed(object sender, EventArgs e)
  {
    MainModule.ActivateSplashScreen("Teilnahme-Assistent wird abgeschlossen...", true, true, SplashScreenPosition.CenterMainWindow);
    Priletra.life.Log.Info("Maßnahme-Assistent geschlossen!", new int?(), new int?());
  }

  private void wizard_Loaded(object sender, RoutedEventArgs e)
  {
    // ContextIdle runs this after pending layout and input work, so the cursor and splash are
    // cleared only once the wizard is shown.
    this.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(() =>
    {
      Mouse.OverrideCursor = (Cursor) null;
      MainModule.DeactivateSplashScreen();
    }));
  }
}

/*
 * Page for Tn participation data, backed by a TnPageViewModel. Before it loads, it checks that the
 * selected Tn has an active registration; without one it shows a message and closes. Saving
 * forwards to the view model, and failures are retried or abandoned through an Abort/Retry/Ignore
 * dialog. The rights members return fixed values.
 */
using Raldero.Components.Dialogs;
using Priletra.life.Content.Teilnahme.ViewModels;
using Priletra.life.Resources;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;
using System;
using System.Windows;

namespace Priletra.life.Content.Teilnahme.Views;

/// <summary>
/// Interaktionslogik für TnPage.xaml
/// </summary>
public partial class TnPage
    : BasePage
{
    private readonly TnPageViewModel ViewModel;

    public TnPage()
    {
        ViewModel = new TnPageViewModel();

        // Set before InitializeComponent so that bindings see the view model from the start.
        DataContext = ViewModel;
        InitializeComponent();
    }
    protected override void ActivateActionMenu()
    {
        base.AddMenuItem(
            CloseAndSaveActionMenu,
            "Schließen",
            Icons.Close);
    }
    protected override bool LoadDataAsyncBegin(object Argument)
    {
        // Without an active registration the page shows an explanation, closes without saving and
        // returns false, so the view model never loads.
        if (!MainModule.TeilnehmerOperations.HasActiveRegistration)
        {
            Msg.Show("Teilnahme", "Keine Teilnahme vorhanden",
                "Der von Ihnen gewählte Tn hat keine Teilnahme. Der Programmbereich kann nicht geöffnet werden.<br/><br/>Buchen Sie den Tn vorher in einen Auftrag ein.<br/><br/>Der Vorgang wird nun abgebrochen.");
            ClosePage(false);
            return false;
        }

        ViewModel.LoadData(new LoadEventMessage(this, LoadReasons.Loading));
        return true;
    }

    protected override bool SaveData(bool Cancel, bool Closing = false)
    {
        // Repeats the save until it succeeds or the user chooses Ignore or Abort; Retry and any
        // unexpected dialog result try again.
        while (true)
        {
            try
            {
                // With Cancel set, the save is skipped and true is returned.
                if (!Cancel)
                {
                    ViewModel.SaveData(new SaveEventMessage(this, SaveReasons.SavePageData));
                }
                return true;
            }
            catch (Exception e)
            {
                switch (Msg.Show(
                    Strings.SaveErrorMessageDialogTilte,
                    Strings.SaveErrorMessageTitle,
                    Strings.SaveErrorMessageIgnoreCancelRetry,
                    MsgButtons.AbortRetryIgnore,
                    MsgIcons.Stop,
                    MsgResult.Abort,
                    e))
                {
                    case MsgResult.Retry:
                        continue;
                    // Returns true even though the data remains unsaved.
                    case MsgResult.Ignore:
                        return true;
                    // Abort, which is also the dialog's default, returns false.
                    case MsgResult.Abort:
                        return false;
                    default:
                        continue;
                }
            }
        }
    }

    /// <summary>
    /// The static overload hides the base member and ignores its arguments, like the instance
    /// overload.
    /// </summary>
    public new static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard) => PageRightZuständigkeitart.MitarbeiterUndVerwaltungundGruppen;
    public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights) => PageRightZuständigkeitart.MitarbeiterUndVerwaltungundGruppen;
    /// <summary>
    /// Empty setters: assignments have no effect and the fixed texts are always returned.
    /// </summary>
    public override string RightsTitle { get => "Teilnahme"; set { } }
    public override string RightsDescription { get => "Enthält den Teilnahmeverlauf, die Zuständigkeiten und Merkmale, Arbeitszeiten, den Urlaub sowie weitere teilnahmeabhängige Angaben."; set { } }
}

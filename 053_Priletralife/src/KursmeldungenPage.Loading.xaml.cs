/*
 * Loads, saves and handles keys for the course message page. During a background load, each
 * partial result is routed into the view model by its runtime type. When loading ends, the busy
 * state is cleared and then either an error dialog offers a retry or the view model is refreshed
 * and a pending follow-up action is queued. Saving repeats until it succeeds, or until the user
 * ignores or cancels a failure. The database context is only written while holding dbLock.
 */
#nullable enable
using DevExpress.Mvvm.Native;
using Raldero.Components.Dialogs;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers;
using Priletra.life.Resources;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Priletra.life.Identity;

namespace Priletra.life;

public partial class KursmeldungenPage : BasePage
{
    public static RoutedCommand GotoBamfConfigCommand = new RoutedCommand();

    public static readonly RoutedCommand BamfMessageCommand = new RoutedCommand("BamfMessageCommand|Kursmeldungen erstellen|Ermöglicht das Senden von Kursmeldungen an das BAMF.", typeof(KursmeldungenPage));

    protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
    {
        // Types are tested in this order and each match returns, so a partial result fills exactly
        // one view model member.
        if (PartialLoadedData is Auftraege data)
        {
            ViewModel.Auftrag = data;
            return;
        }

        if (PartialLoadedData is AuftraegeInGeDaten inGeData)
        {
            ViewModel.KursZulassungsstatus = (BamfZulassungsstatus?)inGeData.BamfZulassungsstatus;
            return;
        }

        if (PartialLoadedData is IEnumerable<Transaktionen> transaktionen)
        {
            // Items are appended to the existing collection rather than replacing it, so several
            // partial batches accumulate.
            transaktionen.ForEach(x => ViewModel.Transaktionen.Add(x));
            return;
        }

        if (PartialLoadedData is IEnumerable<BamfTransaktionenTnViewModel> teilnehmer)
        {
            teilnehmer.ForEach(x => ViewModel.TeilnehmerGesamt.Add(x));
            return;
        }

        // Unlike the collections above, the lookup and the bank details below replace the previous
        // value outright.
        if (PartialLoadedData is Dictionary<int, string> kursortkennungen)
        {
            ViewModel.Kursortkennungen = kursortkennungen;
            return;
        }

        if (PartialLoadedData is Bankverbindungen[] bankverbindungen)
        {
            ViewModel.Bankverbindungen = bankverbindungen;
        }
    }

    protected override bool LoadDataAsyncComplete(
        BackgroundWorker worker,
        object Argument,
        object LoadedData,
        Exception? Exception,
        bool Canceled
    )
    {
        ViewModel.ClearBusy(true);

        if (Exception != null)
        {
            MsgResult result = Msg.Show(
                Strings.TopError,
                Strings.TopFehlerLaden,
                Strings.TextFehlerLaden,
                MsgButtons.AbbrechenWiederholenIgnorieren,
                MsgIcons.TMSStopRedXC,
                MsgResult.Abbrechen,
                Exception
            );
            // In effect only Wiederholen returns false here; Abbrechen and Ignorieren both fall
            // through to the cleanup and return true.
            if (result != MsgResult.Abbrechen && result == MsgResult.Wiederholen)
            {
                return false;
            }
        }
        else
        {
            ViewModel.KursortkennungenChanged();
            ViewModel.UpdateMenuItems();

            if (AfterLoadCompletedAction != null)
            {
                // BeginInvoke queues the action on the UI dispatcher, so it runs after this method
                // has returned and the view model has been refreshed.
                Dispatcher.BeginInvoke(AfterLoadCompletedAction);
            }
        }

        // Reached on success and on non-retry errors, so the follow-up action runs at most once; a
        // retry leaves it in place.
        AfterLoadCompletedAction = null;
        return true;
    }

    protected override bool SaveData(bool Cancel, bool Closing = false)
    {
        // The loop only repeats when the dialog yields Wiederholen or an unlisted result.
        do
        {
            ViewModel.SetBusy(Strings.BusySaveData, false);

            try
            {
                // With Cancel set, no changes are written but the method still reports success.
                if (!Cancel)
                {
                    // Saving under dbLock keeps it from overlapping other code that locks the same
                    // object around db.
                    lock (dbLock)
                    {
                        db.SaveChanges();
                    }
                }

                ViewModel.ClearBusy(false);

                return true;
            }
            catch (Exception exc)
            {
                // The busy state is cleared before the dialog opens, so the indicator does not
                // stay visible while the user decides.
                ViewModel.ClearBusy(false);

                MsgResult result = Msg.Show(
                    Strings.SaveErrorMessageDialogTilte,
                    Strings.SaveErrorMessageTitle,
                    Strings.SaveErrorMessageIgnoreCancelRetry,
                    MsgButtons.IgnorierenAbbrechenWiederholen,
                    MsgIcons.TMSStopRedXC,
                    MsgResult.Abbrechen,
                    exc
                );

                switch (result)
                {
                    case MsgResult.Ignorieren:
                        return true;

                    case MsgResult.Abbrechen:
                        return false;

                    case MsgResult.Wiederholen:
                    default:
                        break;
                }
            }
        } while (true);
    }

    public override void Print(bool Preview, bool Design)
    {
    }

    private void KursmeldungenPreviewKeyDown(object sender, KeyEventArgs e)
    {
        // The toggle requires the special-key check with F12 and an admin or support user; anyone
        // else pressing the keys changes nothing.
        if (KeyboardManager.UserHoldsSpecialKeys(e.Key, Key.F12))
        {
            if (IdentityManager.User.IsClientAdmin || IdentityManager.User.IsSeltaniaSupport)
            {
                ViewModel.ShowSupportOptions = !ViewModel.ShowSupportOptions;

                Log.Info(
                    $"BAMF KursmeldungenPage - Korrekturfunktion {(ViewModel.ShowSupportOptions ? "aktiviert" : "deaktiviert")}"
                );
            }
        }
    }

    public void UpdateReadonlyReasons()
    {
        // Public hook that lets other code trigger the base page's read-only re-evaluation.
        IsReadOnlyHasChanged();
    }
}

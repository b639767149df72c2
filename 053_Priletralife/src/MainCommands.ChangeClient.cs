/*
 * Switches the running application to another client after start-up. It first counts the clients
 * the current user may open and aborts with a message if exactly one is found. It then checks
 * pages and files for unsaved changes, and the user can cancel or force the switch. Next it tears
 * down the old client's state and clears the active client. Finally it hands over to the identity
 * manager to start the change and refreshes command availability.
 */
using System;
using System.Data;
using System.Linq;
using System.Security;
using System.Windows;

using Microsoft.EntityFrameworkCore;

using Raldero.Components.Dialogs;

using Priletra.life.Components;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.DataSync;
using Priletra.life.Enumerations;
using Priletra.life.Identity;
using Priletra.life.Infrastructure;
using Priletra.life.Logic;
using Priletra.life.Resources;
using Priletra.life.Setting;
using Priletra.life.Types;
using Priletra.life.Workflow;
using Priletra.life.Workflow.LivePreview;
using Priletra.Navigator;
using Priletra.Resources;


namespace Priletra.life
{
    /// <summary>
    /// Ausführung der Kommandos
    /// </summary>
    public static partial class MainCommands
    {
        /// <summary>
        /// Wechselt zu einem anderen Mandanten
        /// </summary>
        /// <remarks>
        /// Zu benutzen, wenn die initialisierung schon gelaufen ist. Ansonsten in app.cs
        /// </remarks>
        internal static async void StartChangeClient(object TargetPath = null)
        {
            await using (var testContext = ConnectionManager.NewDataContext("MainCommands::StartChangeClient"))
            {
                // Support users and global admins see every non-deleted client, whatever their
                // access entries say.
                var hasAllAccess = IdentityManager.User.IsSeltaniaSupport || IdentityManager.User.IsGlobalAdmin;

                // A client counts if it is not deleted and either the user has all access or holds
                // a non-deleted access entry whose validity window contains now, with an empty
                // start or end left open. Only a count of exactly one aborts; zero or several
                // continue.
                if (await testContext.Mandanten.AsNoTracking().Where(m => !m.TechDaten.Geloescht && (hasAllAccess || m.MandantAccess.Any(ma => (ma.UserID == IdentityManager.User.UserId && !ma.TechDaten.Geloescht && (ma.Gültigkeit.Von == null || ma.Gültigkeit.Von.Value < DateTime.Now) && (ma.Gültigkeit.Bis == null || ma.Gültigkeit.Bis.Value > DateTime.Now))))).CountAsync() == 1)
                {
                    _ = Msg.Show("Mandant wechseln", "Mandant wechseln nicht möglich", "Sie haben nur Zugriff auf einen Mandanten, daher kann der Wechsel nicht gestartet werden.<br/><br/>Der Vorgang wird abgebrochen.");
                    return;
                }
            }

            // A blank name means every page can save; otherwise it names a page that cannot.
            var pageName = Priletra.Navigator.Navigator.PageManager.CanAllPagesSave();

            // Prüfe ob alle Seiten abgespeichert werden konnen
            if (!string.IsNullOrWhiteSpace(pageName) && Msg.Show("Mandant wechseln", "Mandant wechseln nicht möglich", $"Die Seite \"{pageName}\" gibt an, dass es noch ungespeicherte Änderungen gibt, die nicht automatisch gespeichert werden können oder Einträge bearbeitet werden.<br/><br/>Speichern die Änderungen vor dem Wechsel des Mandanten.", new MsgCustomButtons() { MsgButtons = MsgButtons.Ok_Cancel, Button1Content = "Ok", Button2Content = "Dennoch wechseln" }, MsgIcons.Warning) == MsgResult.Ok)
            {
                // Ok aborts; the second button lets the switch go ahead despite unsaved page
                // changes.
                return;
            }
            else if (MainWindow.GetHasUnsavedFiles("Mandanten wechseln"))
            {
                // Also reached after forcing past the page warning; unsaved files still stop the
                // switch.
                return;
            }

            // From here on the switch is committed and the old client's cache, pages, operations,
            // order and data log are discarded.
            Enumerations.Listings.ClearCache();
            MainModule.FireGlobalEvent(MainModule.PossibleGlobalEvents.Mandant_closed);

            _ = MainWindow.GetNavigator().CloseAllPages();
            MainModule.TeilnehmerOperations.CloseAll();
            AuftragContainer.CloseAuftrag();
            Log.ResetDataLog();

            // Refresh is paused and the active client cleared before the identity manager selects
            // the new one.
            MainWindowViewModel.Scheduler.SuspendAutomaticRefresh();
            MainModule.ActMandant = null;

            IdentityManager.StartChangeClient();
            CommandsCanExecuteChanged(CommandGroups.IsLoggedIn);
        }
    }
}

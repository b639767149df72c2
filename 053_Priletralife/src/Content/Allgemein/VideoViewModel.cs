/*
 * Video feed view model that reads its feed URL from settings through ServiceUrlManager. It opens
 * the selected feed item's link in the system's default browser.
 */
using System.Diagnostics;

using Raldero.Components.Dialogs;
using Raldero.connect.core;

using Priletra.life.Managers.Layout;

namespace Priletra.life.Content.Allgemein
{
    public class VideoViewModel : FeedViewModelBase
    {
        internal override string FeedUrl() => ServiceUrlManager.FixDynamicAnchorUrl(App.Settings.VideoFeedURL);
        internal override void OpenFeedCommandExecuted(object Arg)
        {
            string? link = SelectedItem.GetNavigationLink();
            
            if (link != null)
            {
                // When the link contains "vendor-portal.example", "?theme=ql12" is appended.
                // Because it is added after the full link, a link that already has a query string
                // gets a second '?'.
                Uri uri = new (link + (link.Contains("vendor-portal.example") ? "?theme=ql12" : ""));

                try
                {
                    // UseShellExecute makes the operating system open the URL with its registered
                    // default handler instead of treating it as an executable.
                    ProcessStartInfo psi = new (uri.AbsoluteUri)
                    {
                        UseShellExecute = true
                    };

                    _ = Process.Start(psi);
                }
                catch (Exception ex)
                {
                    // Any failure to start the browser is shown to the user with the exception
                    // message and object instead of being rethrown.
                    _ = Msg.Show(Resources.Strings.TopError, "Fehler beim Starten", "Es trat ein Fehler beim Starten des Standardbrowsers auf.<br/><br/><u>Fehler:</u><br/>" + ex.Message, MsgButtons.OK, MsgIcons.Stop, MsgResult.Abort, ex);
                }
            }
        }
    }
}

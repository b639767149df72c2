/*
 * Settings page with an action menu that offers save-and-close and cancel. Its only real work is
 * in SaveData, which stores App.DbSettings unless cancelled and then reloads them. Loading does
 * nothing: LoadDataAsync returns null and the completion step accepts it. The view model exposes
 * one visibility taken from the current user's support flag and turns change tracking off.
 */
using Raldero.Components.Dialogs;
using Priletra.life.Identity;
using Priletra.Navigator;
using Raldero.Components.Extensions;
using Raldero.Types.Enums;

using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life
{
    /// <summary>
    /// Interaction logic for DbOptionenPage.xaml
    /// </summary>
    public partial class DbOptionenPage : BasePage
    {
        protected override void ActivateActionMenu()
        {
            AddMenuItem(CloseAndSaveActionMenu, Priletra.life.Resources.Strings.SaveAndClose, BasePageCore.Icons.Check, Foreground: BasePageCore.IconColors.Success, Background: BasePageCore.IconColors.Default);

            AddMenuItem(CancelActionMenu, Priletra.life.Resources.Strings.Cancel, BasePageCore.Icons.Cancel, Foreground: BasePageCore.IconColors.Failure, Background: BasePageCore.IconColors.Default);
        }

        /// <summary>
        /// Both rights lookups return Deny whatever arguments they get.
        /// </summary>
        public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard) => PageRightZuständigkeitart.Deny;

        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights) => PageRightZuständigkeitart.Deny;

        public override object GetReturnValue()
        {
            return true;
        }

        /// <summary>
        /// Clears the inherited Cancel flag before loading, then reports that loading may go on.
        /// </summary>
        protected override bool LoadDataAsyncBegin(object Argument)
        {
            Cancel = false;

            return true;
        }

        public override void Print(bool Preview, bool Design)
        {
        }

        /// <summary>
        /// Settings are saved only when not cancelled, but they are reloaded in both cases, so a
        /// cancel discards unsaved edits in App.DbSettings.
        /// </summary>
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            try
            {
                if (!Cancel)
                    App.DbSettings.Save();

                App.LoadDbSettings();

                return true;
            }
            catch (Exception e)
            {
                // The message adds the inner exception's message when there is one. Choosing
                // Cancel returns true, so the page goes on as if saving had worked; OK returns
                // false.
                if (Msg.Show(Priletra.life.Resources.Strings.TopError, "Fehler beim Speichern", e.Message + (e.InnerException != null ? "<br /><br /><u>Inner Exception:</u><br />" + e.InnerException.Message : ""), MsgButtons.OKCancel, MsgIcons.Error, exception: e) == MsgResult.Cancel)
                    return true;

                return false;
            }
        }

        protected override object LoadDataAsync(System.ComponentModel.BackgroundWorker worker, object Argument, ref bool Close) => null;

        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled) => true;

        public DbOptionenPage()
        {
            InitializeComponent();
        }
    }

    public class DbOptionenPageViewModel : Raldero.Components.UI.ViewModelBase
    {
        public Visibility SeltaniaVisibility => IdentityManager.User.IsSeltaniaSupport.ToVisibility();

        protected override bool ChangeTrackingEnabled => false;
    }

}

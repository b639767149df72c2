/*
 * Hosts the applicant profile page. The constructor creates one BewerberprofilPageViewModel and
 * makes it the data context, and the load, save and menu hooks all delegate to that view model.
 * Loading happens on the calling thread in LoadDataAsyncBegin, which passes the active
 * registration ID and TnData to the view model. The background step returns nothing, and the
 * completion step only reacts to an exception with a retry or cancel prompt. Both the static and
 * the instance rights lookup return the same fixed mode.
 */
using DevExpress.Xpf.Bars;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Attributes;
using Raldero.Infrastructure.Navigation;
using Raldero.Types.Enums;
using Priletra.life.Content.Bewerberprofil.ViewModels;
using Priletra.life.Content.Bewerberprofil.ViewModels.Items;
using Priletra.life.Resources;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using static Priletra.Navigator.BasePageCore;
using Raldero.Infrastructure.MessageBus;
using Raldero.Infrastructure.Messages;
using DevExpress.Xpf.Core;
using Microsoft.Win32;
using Priletra.life.Content.Unternehmen;
using DevExpress.Internal;

namespace Priletra.life.Content.Bewerberprofil
{
    [Permission("TeilnehmerProfilPage")]
    public partial class BewerberprofilPage : BasePage
    {
        /// <summary>
        /// Routed commands told apart by their name strings, paired as add and delete for skills,
        /// job wishes, job locations and properties.
        /// </summary>
        public static RoutedCommand AddKenntnisCommand = new RoutedCommand("Skill_ADD", typeof(BewerberprofilPage));
        public static RoutedCommand DeleteKenntnisCommand = new RoutedCommand("Skill_DEL", typeof(BewerberprofilPage));

        public static RoutedCommand AddJobWishCommand = new RoutedCommand("JobWish_ADD", typeof(BewerberprofilPage));
        public static RoutedCommand DeleteJobWishCommand = new RoutedCommand("JobWish_DEL", typeof(BewerberprofilPage));

        public static RoutedCommand AddJobLocationCommand = new RoutedCommand("JobLocation_ADD", typeof(BewerberprofilPage));
        public static RoutedCommand DeleteJobLocationCommand = new RoutedCommand("JobLocation_DEL", typeof(BewerberprofilPage));

        public static RoutedCommand AddEigenschaftCommand = new RoutedCommand("Property_ADD", typeof(BewerberprofilPage));
        public static RoutedCommand DeleteEigenschaftCommand = new RoutedCommand("Property_DEL", typeof(BewerberprofilPage));

        public static RoutedCommand CopyConfirmationCommand = new RoutedCommand("Confirm_COPY|Berufserfahrung hinzufügen|Ermöglicht es eine Berufserfahrung hinzuzufügen.", typeof(BewerberprofilPage));

        BewerberprofilPageViewModel viewModel;

        public BewerberprofilPage()
        {
            // Set before InitializeComponent so that bindings in the markup resolve against this
            // view model as soon as they are created.
            this.viewModel = new BewerberprofilPageViewModel();
            this.DataContext = viewModel;
            InitializeComponent();
        }

        /// <summary>
        /// Ignores Params and always returns the same title.
        /// </summary>
        public static string getTitle(params object[] Params)
        {
            return "Bewerberprofil";
        }

        public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return PageRightZuständigkeitart.Enabled_Disabled_WriteOwn;
        }
        /// <summary>
        /// Ignores ChangeRights and gives the same answer as the static lookup above.
        /// </summary>
        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return PageRightZuständigkeitart.Enabled_Disabled_WriteOwn;
        }

        protected override void ActivateActionMenu()
        {
            AddMenuItem(CloseAndSaveActionMenu, "Schließen", Icons.Icon15_1);
            AddMenuItem(viewModel.CopyCommand, null, "Belehrung auf andere Tn übertragen", Icons.Icon15_24, true, IconColors.Grey_4, IconColors.Grey_7);
        }

        /// <summary>
        /// Loads through the view model on the calling thread, then returns true; the tuple pairs
        /// the active registration's ID with TnData under the load reason Activated.
        /// </summary>
        protected override bool LoadDataAsyncBegin(object Argument)
        {
            (CommonViewParameters, AutoLoadPerson) parameters = (new CommonViewParameters(ActiveRegistration.ID), TnData);
            viewModel.LoadData(new LoadEventMessage(this, LoadReasons.Activated, parameters));
            return true;
        }

        /// <summary>
        /// Returns null, so the LoadedData that reaches the completion step carries nothing,
        /// because the data was already loaded in LoadDataAsyncBegin.
        /// </summary>
        protected override object LoadDataAsync(System.ComponentModel.BackgroundWorker worker, object Argument, ref bool Close)
        {
            return null;
        }
        protected override void LoadDataAsyncPartial(System.ComponentModel.BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {

        }
        protected override bool LoadDataAsyncComplete(System.ComponentModel.BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            if (Exception != null)
            {
                // Retry clears the view model's busy state and falls through to return true,
                // Cancel returns false, and any other result also returns true.
                switch (Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.Retry_Cancel, MsgIcons.Warning, MsgResult.Retry, Exception))
                {
                    case MsgResult.Retry:
                        viewModel.ClearBusy();
                        break;
                    case MsgResult.Cancel:
                        return false;
                }
            }

            return true;
        }



        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            // Cancel and Closing are not consulted; the result is whatever the view model's Save
            // reports.
            return viewModel.Save();
        }

    }
}

/*
 * Page for editing a participant's Bausteine and their sections, backed by a
 * BausteinePageViewModel that it creates as its DataContext. Block commands (add, delete, copy) go
 * to the view model's dialog methods. Section commands go to the current BausteinViewModel's
 * ActionCommand with the argument "ADD", "EDIT" or "DELETE". Loading is started directly by the
 * view model in LoadDataAsyncBegin, so the background-worker step carries no data. Saving calls
 * ViewModel.Save and, on an exception, lets the user ignore, go back or retry, looping as long as
 * retry is chosen.
 */
using DevExpress.Xpf.WindowsUI.Navigation;
using Raldero.Components;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Filters;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;
using Priletra.life.Content.Doku.Bausteine.ViewModels;
using Priletra.life.Content.Doku.Bausteine.Views;
using Priletra.life.Content.TuenInfo;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Manager;
using Priletra.life.Resources;
using Priletra.Navigator;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using DateTime = System.DateTime;


namespace Priletra.life.Content.Doku.Bausteine
{
    /// <summary>
    /// Interaction logic for BausteinePage.xaml
    /// </summary>
    public partial class BausteinePage : BasePage
    {
        /// <summary>
        /// Created once in the constructor and shared by every command handler and by loading and
        /// saving.
        /// </summary>
        readonly BausteinePageViewModel ViewModel;
        public BausteinePage()
        {
            InitializeComponent();

            ViewModel = new BausteinePageViewModel();
            DataContext = ViewModel;
        }

        /// <summary>
        /// Both overloads return keine whatever arguments are passed.
        /// </summary>
        public static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return Raldero.Types.Enums.PageRightZuständigkeitart.keine;
        }
        public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return Raldero.Types.Enums.PageRightZuständigkeitart.keine;
        }

        protected override void ActivateActionMenu()
        {
            // Builds the action menu: save-and-close first, then the three block commands, then
            // the three section commands.
            AddMenuItem(CloseAndSaveActionMenu, Strings.CloseAndSave, BasePageCore.Icons.accept,false, BasePageCore.IconColors.green, BasePageCore.IconColors.white,false);

            AddMenuItem(AddBausteinCommand, Strings.AddBaustein, BasePage.Icons.add,true, BasePage.IconColors.green, BasePage.IconColors.white,false);
            AddMenuItem(DelBausteinCommand, Strings.DeleteBaustein, BasePage.Icons.delete, false, BasePage.IconColors.red, BasePage.IconColors.white, false);
            AddMenuItem(CopyBausteinCommand, Strings.CopyBaustein, BasePage.Icons.copy, true, BasePage.IconColors.aqua, BasePage.IconColors.white, false);
            

            AddMenuItem(AddCommand, Strings.AddBausteinAbschnitt, BasePage.Icons.add, true, BasePage.IconColors.green, BasePage.IconColors.white, false);
            AddMenuItem(EditCommand, Strings.EditBausteinAbschnitt, BasePage.Icons.edit, false, BasePage.IconColors.yellow, BasePage.IconColors.white, false);
            AddMenuItem(DelCommand, Strings.DeleteBausteinAbschnitt, BasePage.Icons.delete, false, BasePage.IconColors.red, BasePage.IconColors.white, false);
            
        }

        /// <summary>
        /// Fixed title; Params is not used.
        /// </summary>
        public static string getTitle(params object[] Params)
        {
            return "Bausteine und Abschnitte";
        }


        public static RoutedCommand AddBausteinCommand = new RoutedCommand("Baustein_ADD", typeof(BausteinePage));
        public static RoutedCommand DelBausteinCommand = new RoutedCommand("Baustein_DEL", typeof(BausteinePage));
        public static RoutedCommand CopyBausteinCommand = new RoutedCommand("Baustein_Copy|Baustein kopieren|Ermöglicht es einen Baustein in andere Dokumentationen zu kopieren.", typeof(BausteinePage));

        private void AddBausteinCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ViewModel.StartAddByDialog();
        }
        /// <summary>
        /// Adding a block is always allowed.
        /// </summary>
        private void AddBausteinCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        private void DelBausteinCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ViewModel.StartDeleteByDialog();
        }
        private void DelBausteinCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Delete and copy are enabled only while a BausteinViewModel is current.
            e.CanExecute =  ViewModel.GetCurrentViewModel<BausteinViewModel>() != null;
        }

        private void CopyBausteinCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel.GetCurrentViewModel<BausteinViewModel>() != null;
        }

        private void CopyBausteinCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The copy dialog receives the IDs of the active registrations as an array.
            ViewModel.StartCopyByDialog(TnData.GetActiveRegistrationIDs().ToArray()); 
        }


        public static RoutedCommand AddCommand = new RoutedCommand("Inhalt_ADD", typeof(BausteinePage));
        public static RoutedCommand EditCommand = new RoutedCommand("Inhalt_EDIT", typeof(BausteinePage));
        public static RoutedCommand DelCommand = new RoutedCommand("Inhalt_DEL", typeof(BausteinePage));
        public static RoutedCommand OkCommand = new RoutedCommand();
        public static RoutedCommand CancelCommand = new RoutedCommand();

        private void AddCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // No null checks here. These handlers rely on CanExecute having returned true, which
            // needs a current BausteinViewModel with an ActionCommand.
            ViewModel.GetCurrentViewModel<BausteinViewModel>().ActionCommand.Execute("ADD");
        }
        private void AddCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // With no current block or no ActionCommand, the null-conditional chain yields null
            // and the command is disabled.
            e.CanExecute =  ViewModel.GetCurrentViewModel<BausteinViewModel>()?.ActionCommand?.CanExecute("ADD") ?? false;
        }
        private void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ViewModel.GetCurrentViewModel<BausteinViewModel>().ActionCommand.Execute("EDIT");
        }

        private void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel.GetCurrentViewModel<BausteinViewModel>()?.ActionCommand?.CanExecute("EDIT") ?? false;
        }
        private void DelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ViewModel.GetCurrentViewModel<BausteinViewModel>().ActionCommand.Execute("DELETE");
        }

        private void DelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel.GetCurrentViewModel<BausteinViewModel>()?.ActionCommand?.CanExecute("DELETE") ?? false;
        }

        

        #region Daten


        /// <summary>
        /// The view model loads from this call. The message carries the active registration IDs as
        /// an array together with the single active registration's ID.
        /// </summary>
        protected override bool LoadDataAsyncBegin(object Argument)
        {
            ViewModel.LoadData(new LoadEventMessage(this, LoadReasons.Show, (ActiveRegistrationIDs:ActiveRegistrationIDs.ToArray(), ActiveRegistrationID:TnData.ActiveRegistration.ID)));
            
            return true;
        }

        /// <summary>
        /// Returns null, so no data passes through the background worker.
        /// </summary>
        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            return null;
        }

        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
            
        }

        /// <summary>
        /// Returns false only when the error dialog result is Retry. Otherwise, and when there is
        /// no exception, it returns true.
        /// </summary>
        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {            
            if (Exception != null)
            {
                var Res = Raldero.Components.Dialogs.Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, Raldero.Components.Dialogs.MsgButtons.YesNo, Raldero.Components.Dialogs.MsgIcons.Error, Raldero.Components.Dialogs.MsgResult.No, Exception);
                if(Res == Raldero.Components.Dialogs.MsgResult.Retry) return false;                
            }
            else
            {

            }
            return true;
        }

        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            // Repeats the save attempt until Save returns or the user picks a result that leaves
            // the loop.
            while (true)
            {
                try
                {
                    // With Cancel set, nothing is saved and true is returned. Otherwise Save's own
                    // result is passed back.
                    if (!Cancel) return ViewModel.Save();                    
                    else return true;
                }
                catch (Exception er)
                {
                    var Res = Raldero.Components.Dialogs.Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, Raldero.Components.Dialogs.MsgButtons.IgnoreCancelRetry, Raldero.Components.Dialogs.MsgIcons.Error, Raldero.Components.Dialogs.MsgResult.No, er);
                    // Ignore returns true, and No or Cancel returns false. Retry, or any other
                    // result, breaks out of the switch only, so the loop calls Save again.
                    switch (Res)
                    {
                        case Raldero.Components.Dialogs.MsgResult.Ignore: return true; //dann nix wie raus                            
                        case Raldero.Components.Dialogs.MsgResult.No: return false; //dann zurück                            
                        case Raldero.Components.Dialogs.MsgResult.Cancel: return false; //dann zurück
                        case Raldero.Components.Dialogs.MsgResult.Retry: break; //Machen wir einfach nochmal                                                        
                        default: break;//wird nicht vorkommen
                    }
                }
            }
        }


        #endregion
    }
}

/*
 * Page for the Fristen list, bound to a FristenPageViewModel created for the given mode, which
 * also sets the title. Loading is started from LoadDataAsyncBegin through ViewModel.LoadData,
 * while the background LoadDataAsync returns null. The completion handler clears the busy state.
 * SaveData calls db.SaveChanges in a retry loop driven by the user's answer. Before designing or
 * printing, the ListLabel code page is set to UTF-8.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using Priletra.life.data;
using Priletra.life.Execution;
using Priletra.life.Options;
using Priletra.life.Printing;
using Priletra.life.ReferenceLookup;
using Priletra.life.Resources;
using Priletra.Navigator;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Types.Enums;
using Raldero.Infrastructure.Messages;
using Strings = Priletra.life.Resources.Strings;

namespace Priletra.life.Fristen {
    /// <summary>
    /// Interaction logic for FristenPage.xaml
    /// </summary>
    public partial class FristenPage : BasePage
    {
        /// <summary>
        /// Assigned once in the constructor and used as the DataContext.
        /// </summary>
        readonly FristenPageViewModel ViewModel;        
        /// <summary>
        /// Windows code page identifier for UTF-8, passed to ListLabel.
        /// </summary>
        private const int CodePage_UTF8 = 65001;

        #region Konstruktor

        /// <summary>
        /// Without a mode the page shows the overall list.
        /// </summary>
        public FristenPage() : this(FristenPageModes.Overall) { }

        public FristenPage(FristenPageModes Mode)
        {
            InitializeComponent();

            ViewModel = new FristenPageViewModel(Mode);
            this.DataContext = ViewModel;
            NeededTnStatus = NeededTnTeilnahmestatus.None;
        }

        public override void NavigatedTo(object[] Params)
        {
            base.NavigatedTo(Params);
        }

        #endregion

        #region Properties

        public override string Title
        {
            get
            {
                // A null ViewModel gives "Fristen", and an enum value with no branch throws
                // ArgumentOutOfRangeException. The getter ignores whatever the setter stored in
                // base.Title.
                return ViewModel?.PageMode switch
                {
                    FristenPageModes.Overall => "Fristen-Übersicht",
                    FristenPageModes.User => "Fristen des Benutzers",
                    FristenPageModes.Project => "Fristen zum Auftrag",
                    FristenPageModes.Tn => "Fristen zur Tn",
                    null => "Fristen",
                    _ => throw new ArgumentOutOfRangeException()
                };
            }
            set => base.Title = value;
        }

        public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            // Returns Org whatever the arguments are; so does the instance overload below.
            return PageRightZuständigkeitart.Org;
        }
        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return PageRightZuständigkeitart.Org;
        }

        #endregion

        #region Navigator BasePage - Overrides

        protected override void ActivateActionMenu()
        {
            AddMenuItem(CloseAndSaveActionMenu, Strings.Close, Icons.LifeClose,
                Foreground: IconColors.ThemeOK);
            
            // The add, copy, edit and delete entries all share ViewModel.ActionCommand and differ
            // in the second argument passed to AddMenuItem.
            AddMenuItem(ViewModel.ActionCommand, Strings.AddNew, Strings.FristAddTitle, 
                Icons.LifePlus, 
                Foreground: IconColors.Default);
           
            AddMenuItem(ViewModel.ActionCommand, Strings.AddCopy, Strings.FristAddCopyTitle,
                Icons.LifeCopy,
                Foreground: IconColors.Default);
            
            AddMenuItem(ViewModel.ActionCommand, "Edit", Strings.FristEditTitle,
                Icons.LifeEdit,
                Foreground: IconColors.ThemeEdit);
           
            AddMenuItem(ViewModel.ActionCommand, "Del", Strings.FristDelTitle, 
                Icons.LifeTrash, 
                true, 
                Foreground: IconColors.ThemeDelete);
        }

        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            // Nothing is loaded on the worker; ViewModel.LoadData is called from
            // LoadDataAsyncBegin instead.
            return null;
        }

        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        { }

        /// <summary>
        /// Retry returns false so the load is repeated. Any other answer and a successful load clear
        /// the busy state and return true.
        /// </summary>
        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            // Beim Starten der Ladeoperation inaktiviert/gesperrt.
            // OK, Daten wurden geladen - wieder ENABLED setzen, (falls keine Exception)
            if (Exception != null)
            {
                // The default branch covers every answer except Retry, such as Abort and Ignore;
                // only Retry skips ClearBusy and returns false.
                switch (Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Cancel, Exception))
                {
                    default:
                        ViewModel.ClearBusy();
                        break;
                    case MsgResult.Retry:
                        return false;
                }
            }
            else
            {
                ViewModel.ClearBusy();
            }

            return true;
        }

        protected override bool LoadDataAsyncBegin(object Argument)
        {
          
            // Passes the current TnData with reason CaseMember.
            ViewModel.LoadData(new LoadEventMessage(this, LoadReasons.CaseMember, TnData));
          
            return true;
        }

        public override object GetReturnValue()
        {
            return ViewModel?.SelectedItem;
        }

        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            // Repeats until SaveChanges succeeds or the user picks Ignore (returns true) or Cancel
            // (returns false); any other answer retries. With Cancel set, it returns true without
            // saving.
            while (true)
            {
                try
                {
                    if (!Cancel)
                        db.SaveChanges();
                    return true;
                }
                catch (Exception ex)
                {
                    switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry,
                        MsgButtons.IgnoreCancelRetry, MsgIcons.Error, MsgResult.Cancel, ex))
                    {
                        case MsgResult.Ignore:
                            return true;
                        case MsgResult.Cancel:
                            return false;
                    }
                }
            }
        }

        public override void BeforeDesignExecute(object sender, BeforeDesignEventArgs e)
        {
            // Runs before the base call so the designer opens with the UTF-8 code page;
            // BeforePrintExecute does the same for printing.
            SetBarcodeOptions(e.ListLabel);
            base.BeforeDesignExecute(sender, e);
        }

        public override async Task BeforePrintExecute(object sender, BeforePrintEventArgs e)
        {
            SetBarcodeOptions(e.ListLabel);
            await base.BeforePrintExecute(sender, e);
        }

        private void SetBarcodeOptions(evrilix.Reporting.ListLabel ll)
        {
            ll.Core.LlSetOption(evrilix.Reporting.LlOption.Codepage, CodePage_UTF8);
        }

        #endregion

        #region Event Handlers

        internal override void TNBeginOpening(object sender, PersonOperations.BeginOpeningEventArgs e)
        {
            // Marks the view model busy before switching; TNOpenCanceled clears it if the switch
            // is cancelled.
            ViewModel.SetBusy("Tn wird gewechselt...");
            base.TNBeginOpening(sender, e);
        }

        internal override void TNOpenCanceled(object sender, PersonOperations.OpenCanceledEventArgs e)
        {
            ViewModel.ClearBusy();
        }

        #endregion

        #region Pagelock Functions
        #endregion
    }
}

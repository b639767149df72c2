/*
 * Lists plans of a chosen entity type and routes the page's menu commands to an
 * AblaufplänePageViewModel, which the constructor creates and makes the DataContext. The type to
 * load starts as Lehrpläne and can be replaced by the second constructor or by NavigatedTo.
 * LoadDataAsyncBegin then hands that type to the view model in a LoadEventMessage, while the
 * background-worker step returns null. Each command pairs an Executed handler with a CanExecute
 * handler that reads the view model's selection. When the page is shown modally, the menu offers
 * only Close, and Edit and Content return the selected item through ModalReturnValue instead of
 * acting on it.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Priletra.life.Content.Orga.UI.ViewModels;
using Priletra.life.data.EntityClasses;
using BasePage = Priletra.life.BasePage;
using Raldero.Infrastructure.Attributes;
using Raldero.Components;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Messages;
using DevExpress.Xpf.LayoutControl;
using Ql.Connect.Core.ViewModels;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using Raldero.Types.Enums;
using Priletra.connect.core.ViewModels;
using Priletra.life.Navigation;


namespace Priletra.life.Content.Ablaufpläne
{
    /// <summary>
    /// Interaction logic for AblaufplänePage.xaml
    /// </summary>
    [Permission("LehrplänePage")]
    public partial class AblaufplänePage : BasePage
    {
        /// <summary>
        /// Created once in the constructor and also set as the DataContext, so the XAML bindings
        /// and the handlers below share one instance.
        /// </summary>
        private readonly AblaufplänePageViewModel ViewModel;

        public static RoutedCommand AddCommand = new RoutedCommand("Plan_ADD|Ablaufplan hinzufügen|Ermöglicht es Ablaufpläne hinzuzufügen.", typeof(AblaufplänePage));
        public static RoutedCommand EditCommand = new RoutedCommand("Plan_Edit|Ablaufplan bearbeiten|Ermöglicht es Ablaufpläne zu bearbeiten.", typeof(AblaufplänePage));
        public static RoutedCommand DuplicateCommand = new RoutedCommand("Plan_DUPE|Ablaufplan duplizieren|Ermöglicht es Ablaufpläne zu duplizieren.", typeof(AblaufplänePage));
        public static RoutedCommand DelCommand = new RoutedCommand("Plan_DEL|Ablaufplan löschen|Ermöglicht es Ablaufpläne zu löschen.", typeof(AblaufplänePage));
        public static RoutedCommand ContentCommand = new RoutedCommand();
        public static RoutedCommand UploadCommand = new RoutedCommand();
        /// <summary>
        /// Entity type passed to the view model on load; it stays Lehrpläne unless a constructor
        /// argument or a navigation parameter replaces it.
        /// </summary>
        private Type DataLoadType = typeof (Lehrpläne);

        public AblaufplänePage() :
            base()
        {
            // Built and assigned before InitializeComponent, so bindings declared in the XAML find
            // their source as soon as the element tree is created.
            ViewModel = new AblaufplänePageViewModel();
            DataContext = ViewModel;
            InitializeComponent();
        }

        public AblaufplänePage(Type loadType)
             : this()
        {
            // this() has already run, so the view model exists and only the default load type is
            // overridden here.
            DataLoadType = loadType;
        }

        public override void NavigatedTo(object[] Params)
        {
            // Navigating without parameters resets the load type to Lehrpläne, so the type from an
            // earlier navigation does not carry over.
            if (Params == null || !Params.Any()) { 
                DataLoadType = typeof(Lehrpläne);
                return;
            }

            // Only the first parameter is read; because of the as-cast, a first parameter that is
            // not a Type leaves DataLoadType null.
            DataLoadType = Params[0] as Type;
		}

        /// <summary>
        /// Both arguments are ignored and the answer is always Einrichtung, the same as the
        /// instance override below.
        /// </summary>
        public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
		{
			return PageRightZuständigkeitart.Einrichtung;
		}

		public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
		{
			return PageRightZuständigkeitart.Einrichtung;
		}




		protected override void ActivateActionMenu()
        {
            AddMenuItem(CloseAndSaveActionMenu, "Schließen", Icons.Cross);
            // A modal page gets only the Close entry; the add, edit, duplicate, content and delete
            // entries appear only in normal use.
            if (!IsModal)
            {
                AddMenuItem(AddCommand, "Ablaufplan hinzufügen...", Icons.Add, BeginGroup: true); // AddCommand ist ein RoutedCommand!!!
                AddMenuItem(EditCommand, "Ablaufplan bearbeiten...", Icons.Edit, Foreground: IconColors.RedDark);
                AddMenuItem(DuplicateCommand, "Ablaufplan duplizieren...", Icons.Duplicate, Foreground: IconColors.RedDark);
                AddMenuItem(ContentCommand, "Inhalte bearbeiten...", Icons.Edit, BeginGroup: true);
                AddMenuItem(DelCommand, "Ablaufpläne löschen...", Icons.Delete, BeginGroup: true, Foreground: IconColors.Red);
            }
        }

        private void AddCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ViewModel.StartAdd();
        }

        private void AddCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// In modal mode Edit acts as a pick: the selected item becomes the modal result rather
        /// than opening the editor.
        /// </summary>
        private void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (IsModal)
            {
                ModalReturnValue = GetReturnValue();
            } else
            {
                ViewModel.StartEdit();
            }
		}

        private void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Edit, Duplicate, Content and Upload need a single current item, whereas Delete below
            // only needs a non-empty SelectedItems.
            e.CanExecute = ViewModel.SelectedItem != null;
        }

        private void DelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ViewModel.StartDelete();
        }

        private void DelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel.SelectedItems.Any();
        }

        private void DuplicateCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ViewModel.StartDuplicate();
        }

        private void DuplicateCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel.SelectedItem != null;
        }

        private void ContentCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (IsModal)
            {
                ModalReturnValue = GetReturnValue();
            } else {
				// Relies on ContentCommandCanExecute keeping this command disabled while
				// SelectedItem is null. The tab title quotes the plan's Bezeichnung, and the
				// target page receives the underlying entity plus the template-mode flag.
				Priletra.life.Navigation.NavigationProvider.NavigateToPage<LehrpläneInhaltePage>($"Ablaufplan '{ViewModel.SelectedItem.Bezeichnung}'", Priletra.Navigator.PageManager.NewTabOption.NewTabTab, ViewModel.SelectedItem.GetOriginalItem(), ViewModel.IsTemplateMode);
            }
        }

        private void ContentCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
             e.CanExecute = ViewModel.SelectedItem != null;
        }

        private void UploadCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
             ViewModel.StartUploadTemplate(ViewModel.SelectedItem);
        }

        private void UploadCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
             e.CanExecute = ViewModel.SelectedItem != null;
        }

		protected override bool LoadDataAsyncBegin(object Argument)
		{
            // The view model does the loading, with reason Open and the current DataLoadType; the
            // background-worker overrides below add nothing, and LoadDataAsync returns null.
            ViewModel.LoadData(new LoadEventMessage(this, LoadReasons.Open, DataLoadType));
            return true;
        }


        protected override object LoadDataAsync(System.ComponentModel.BackgroundWorker worker, object Argument, ref bool Close)
        {
            return null;
		}

        protected override void LoadDataAsyncPartial(System.ComponentModel.BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
        }

        /// <summary>
        /// Shows the error dialog only when the load failed; it returns false only if the user
        /// picks Retry, and true for Cancel or a successful load.
        /// </summary>
        protected override bool LoadDataAsyncComplete(System.ComponentModel.BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            if (Exception != null)
            {
                if (Raldero.Components.Dialogs.Msg.Show(Priletra.life.Resources.Strings.TopError, Priletra.life.Resources.Strings.TopFehlerLaden, Priletra.life.Resources.Strings.TextFehlerLaden,
                       Raldero.Components.Dialogs.MsgButtons.RetryCancel, Raldero.Components.Dialogs.MsgIcons.Error, Raldero.Components.Dialogs.MsgResult.Cancel, Exception) == Raldero.Components.Dialogs.MsgResult.Retry)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Each pass returns true from the try. If an exception were caught, the dialog would
        /// decide: Ignore returns true, Cancel returns false, and Retry loops back for another
        /// attempt.
        /// </summary>
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            while (true)
            {
                try
                {
                    return true;
                }
                catch (Exception ex)
                {
                    var r = Raldero.Components.Dialogs.Msg.Show(Priletra.life.Resources.Strings.SaveErrorMessageDialogTilte, Priletra.life.Resources.Strings.SaveErrorMessageTitle, Priletra.life.Resources.Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.IgnoreCancelRetry, MsgIcons.Error, MsgResult.Cancel, ex);
                    if (r == MsgResult.Ignore)
                        return true;
                    else if (r == MsgResult.Cancel)
                        return false;
                    else if (r == MsgResult.Retry)
                        continue;
                }
            }

        }

        /// <summary>
        /// Returns the current selection, which may be null; Edit and Content use it as the modal
        /// result.
        /// </summary>
        public override object GetReturnValue()
        {
            return ViewModel.SelectedItem;
        }
    }
}

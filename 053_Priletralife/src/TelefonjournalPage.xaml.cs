/*
 * Telephone journal page that loads Telefonjournal records into a grid through the base page's
 * background-load hooks. LoadDataAsyncBegin marks the shared view model busy and empties its
 * Connections, and LoadDataAsyncPartial appends delivered batches to Connections.
 * LoadDataAsyncComplete either shows the error or binds the grid to an instant-feedback source.
 * The view model, taken from the page's XAML resources, is the state these steps share, and
 * unloading disposes the source.
 */
using DevExpress.Xpf.Grid;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.Dialogs;
using Raldero.Components.GridControl;
using Raldero.Components.UI;
using Priletra.life.Resources;
using Priletra.Navigator;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Priletra.life.data.EntityClasses;
using Raldero.Types.Enums;

namespace Priletra.life
{
    public partial class TelefonjournalPage : BasePage
    {
        /// <summary>
        /// Same instance the XAML binds to, fetched from resources rather than created here.
        /// </summary>
        private readonly TelefonjournalPageViewModel ViewModel;

        public TelefonjournalPage()
        {
            InitializeComponent();
            this.Unloaded += this.TelefonjournalPage_Unloaded;
            // FindResource throws if no "ViewModel" resource exists, and the cast fails unless
            // that resource is a TelefonjournalPageViewModel.
            this.ViewModel = (TelefonjournalPageViewModel)this.FindResource("ViewModel");
        }

        /// <summary>
        /// Both overloads report Keine whatever the arguments.
        /// </summary>
        public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return PageRightZuständigkeitart.Keine;
        }

        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return PageRightZuständigkeitart.Keine;
        }

        protected override void ActivateActionMenu()
        {
            // Adds a single "Beenden" entry bound to CloseAndSaveActionMenu, with a close icon
            // given both a regular and a red color.
            this.AddMenuItem(CloseAndSaveActionMenu, "Beenden", BasePageCore.Icons.Close, false, BasePageCore.IconColors.Regular,
                BasePageCore.IconColors.Red, false);
        }

        protected override bool LoadDataAsyncBegin(object? Argument)
        {
            this.ViewModel.SetBusy("Telefoniedaten werden abgerufen...");
            // Clearing here keeps a reload from appending new batches to rows left from an earlier
            // load.
            this.ViewModel.Connections.Clear();
            return true;
        }

        protected override object? LoadDataAsync(System.ComponentModel.BackgroundWorker worker, object? Argument, ref bool Close)
        {
            // Returns null, so LoadDataAsyncComplete gets no LoadedData and the grid is bound from
            // the instant-feedback source instead.
            RenewContext(worker);
            return null;
        }

        protected override void LoadDataAsyncPartial(System.ComponentModel.BackgroundWorker worker, object? PartialLoadedData, int PercentageLoaded)
        {
            // Wrapping the loop in Begin/EndDataUpdate lets the grid refresh once per batch rather
            // than once per added record.
            this.DataGrid.BeginDataUpdate();
            foreach (Telefonjournal x in (System.Collections.Generic.IEnumerable<Telefonjournal>)PartialLoadedData)
            {
                this.ViewModel.Connections.Add(x);
            }
            this.DataGrid.EndDataUpdate();
        }

        protected override bool LoadDataAsyncComplete(System.ComponentModel.BackgroundWorker worker, object? Argument, object? LoadedData, System.Exception Exception, bool Canceled)
        {
            if (Exception != null)
            {
                switch (Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Cancel, Exception))
                {
                    case MsgResult.Cancel:
                        this.ViewModel.ClearBusy();
                        break;
                    case MsgResult.Retry:
                        // Only this path returns false; every other outcome returns true.
                        return false;
                }
            }
            else if (Canceled)
            {
                this.ViewModel.ClearBusy();
            }
            else
            {
                // String-based Include loads the Kontakt and Person navigation properties with
                // each journal row.
                this.EntityInstantFeedbackDataSource.QueryableSource = db.Telefonjournal.Include("Kontakt").Include("Person");
                this.DataGrid.ItemsSource = this.EntityInstantFeedbackDataSource.Data;
                this.ViewModel.ClearBusy();
            }
            return true;
        }

        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            // Retry or any unlisted dialog result loops back to the try block; Ignore reports
            // success and Cancel reports failure.
            while (true)
            {
                try
                {
                    return true;
                }
                catch (System.Exception ex)
                {
                    switch (Msg.Show(Priletra.life.Resources.Strings.SaveErrorMessageDialogTilte, Priletra.life.Resources.Strings.SaveErrorMessageTitle, Priletra.life.Resources.Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.IgnoreCancelRetry, MsgIcons.Error, MsgResult.Cancel, ex))
                    {
                        case MsgResult.Retry:
                            continue;
                        case MsgResult.Ignore:
                            return true;
                        case MsgResult.Cancel:
                            return false;
                        default:
                            continue;
                    }
                }
            }
        }

        public override void Print(bool Preview, bool Design)
        {
        }

        private void TelefonjournalPage_Unloaded(object sender, System.Windows.RoutedEventArgs e)
        {
            this.EntityInstantFeedbackDataSource.DisposeCommand.Execute(null);
            this.DataGrid.BeginDataUpdate();
        }
    }

    public class TelefonjournalPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Collection the page clears and fills; the private setter keeps the instance fixed so
        /// bindings stay attached.
        /// </summary>
        public ObservableCollection<Telefonjournal> Connections { get; private set; }
            = new ObservableCollection<Telefonjournal>();

        protected override bool ChangeTrackingEnabled
        {
            get
            {
                return false;
            }
        }
    }
}

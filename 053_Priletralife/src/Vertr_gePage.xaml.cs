/*
 * Shows contracts in a grid page and drives the commands for editing, creating, and sending
 * contract recipients to the CleverReach interface. Loading runs through the base page's
 * background-worker hooks. LoadDataAsyncBegin sets the busy state and empties the list.
 * LoadDataAsync queries the filter field columns and then the contracts under dbLock, and reports
 * them through ReportProgress. LoadDataAsyncPartial hands each report to the view model, and
 * LoadDataAsyncComplete clears busy or offers a retry. The mail flow spans two steps:
 * InfoMailCommandExecuted prepares and shows the settings window, and that window's OK handler
 * loads the receivers and opens the second window.
 */
using Interfaces = Priletra.life.data.Interfaces;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Priletra.life.Content.Seltania.Verträge;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers;
using Priletra.life.Managers.Attributes;
using Priletra.life.Resources;
using DevExpress.Xpf.Core.ConditionalFormatting;
using DevExpress.Xpf.Grid;
using seltania.controlsWPF;
using Priletra.life.Controls.CleverReach;
using Raldero.Types.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel;
using Raldero.Components.GridControl;
using System.Security;
using Interfaces2 = Priletra.connect.core.Interfaces;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für VerträgePage.xaml
    /// </summary>
    public partial class VerträgePage: BasePage
    {
        /// <summary>
        /// These are static, so every page instance shares the same command objects; the Executed
        /// and CanExecute handlers below supply what they do and when they are enabled.
        /// </summary>
        public static RoutedCommand EditCommand = new RoutedCommand();
        public static RoutedCommand AddCommand = new RoutedCommand();
        public static RoutedCommand DeleteCommand = new RoutedCommand();
        public static RoutedCommand InfoMailCommand = new RoutedCommand("CleverReachCommand|E-Mail-Adressen an CleverReach übertragen|Gestattet es, die E-Mai-Adressen mit CleverReach abzugleichen.", typeof(VerträgePage));

        /// <summary>
        /// F12 in VerträgePage_KeyDown flips this flag and then reloads through RefreshData.
        /// </summary>
        bool ShowOldVersion;

        bool _GetMultiReturnValue;
        /// <summary>
        /// The setter also raises a change for RowMode, because RowMode is derived from this value
        /// and bindings would otherwise keep the old selection mode.
        /// </summary>
        bool GetMultiReturnValue
        {
            get
            {
                return _GetMultiReturnValue;
            }

            set
            {
                _GetMultiReturnValue = value;
                PropChanged("RowMode");
            }
        }

        /// <summary>
        /// This is Row when the page should return several contracts and None otherwise; it changes
        /// whenever GetMultiReturnValue is set.
        /// </summary>
        public MultiSelectMode RowMode
        {
            get
            {
                return GetMultiReturnValue ? MultiSelectMode.Row : MultiSelectMode.None;
            }
        }

        /// <summary>
        /// This is taken from the page resources in the constructor, which is why
        /// InitializeComponent has to run first: before it, the markup resources do not exist yet.
        /// </summary>
        private readonly VerträgePageViewModel ViewModel;

        /// <summary>
        /// These contract numbers are passed to LoadVerträge on every load. The field is never
        /// null, because the constructor keeps the empty default when null is passed and
        /// NavigatedTo only assigns non-null lists.
        /// </summary>
        List<int> ExceptIDs = new List<int>();

        /// <summary>
        /// The value -1 means that nothing has been edited yet. Both fields are set by the edit and
        /// add handlers just before the edit page is opened.
        /// </summary>
        int LastEditedId = -1;
        int LastEditedVersion = -1;

        public VerträgePage(bool GetMultiReturnValue, List<int> ExceptIDs)
        {
            InitializeComponent();

            KeyDown += VerträgePage_KeyDown;

            ViewModel = (VerträgePageViewModel)FindResource("VerträgeView");
            this.GetMultiReturnValue = GetMultiReturnValue;
            if (ExceptIDs != null) this.ExceptIDs = ExceptIDs;
            // The OK click of the settings window continues the info-mail flow in
            // CleverReachSettingsWindowOk.
            PreCleverReachWindow.OkButtonClicked += CleverReachSettingsWindowOk;
        }

        /// <summary>
        /// The shorter constructors default to single selection and no excluded contracts.
        /// </summary>
        public VerträgePage() : this(false, null) { }
        public VerträgePage(bool getmultiureturnvalue) : this(getmultiureturnvalue, null) { }
        public VerträgePage(List<int> exceptids) : this(false, exceptids) { }

        /// <summary>
        /// Both arguments are ignored, and the result is always NichtZuständig.
        /// </summary>
        public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return PageRightZuständigkeitart.NichtZuständig;
        }


        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return PageRightZuständigkeitart.NichtZuständig;
        }



        /// <summary>
        /// Params[0] carries the multi-selection flag and Params[1] the list of excluded contract
        /// numbers. A reload happens only while the page is modal and a passed value differs from
        /// the current one. When both entries are given, the Params[1] comparison alone decides
        /// refresh.
        /// </summary>
        public override void NavigatedTo(object[] Params)
        {
            if (Params != null && Params.Length > 0)
            {
                bool refresh = false;
                if (Params[0] != null)
                {
                    // The cast throws InvalidCastException if Params[0] is not a bool.
                    refresh = GetMultiReturnValue != (bool)Params[0] && IsModal;
                    GetMultiReturnValue = (bool)Params[0];
                }

                // Reading Params[1] needs at least two entries, so the length is checked first.
                if (Params.Length > 1 && Params[1] != null)
                {
                    refresh = !ExceptIDs.SequenceEqual((List<int>)Params[1]) && IsModal;
                    ExceptIDs = (List<int>)Params[1];
                }

                if (refresh)
                    RefreshData(null, true);
            }
        }

        /// <summary>
        /// In a modal page the grid's return value is handed back through ModalReturnValue.
        /// Otherwise the contract passed as the command parameter is remembered and opened for
        /// editing.
        /// </summary>
        private void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (IsModal)
            {
                ModalReturnValue = GetReturnValue();
            }
            else
            {
                var v = e.Parameter as VertragViewModel;

                LastEditedId = v.VertragsNr;
                LastEditedVersion = v.VertragVersion;

                // The edit page receives the number, version and formatted number in this order.
                // For example, contract 7 in version 2 gets a title like "Vertrag AB-100-007-Ä1
                // bearbeiten".
                MainWindow.PageManager.OpenPage(typeof(VertragBearbeitenPage), new object[] { v.VertragsNr, v.VertragVersion, v.VertragsNrV }, $"Vertrag {v.VertragsNrV} bearbeiten");
            }
        }

        private void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = e.Parameter != null;
        }

        private void AddCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var ii = new NeuerVertragWizardWindow();

            // Both the dialog result and a created contract are required; a wizard closed without
            // a contract changes nothing.
            if (ii.ShowDialog(false) == true && ii.Vertrag != null)
            {
                // The list is reloaded before the new contract is opened, so the new row is
                // present once the user returns.
                RefreshData(null, false);

                LastEditedId = ii.Vertrag.VertragsNr;
                LastEditedVersion = ii.Vertrag.Version;

                // Direkt den Vertrag öffnen, damit der Benutzer weiter ergänzen kann
                MainWindow.PageManager.OpenPage(typeof(VertragBearbeitenPage),
                    new object[] { LastEditedId, LastEditedVersion, "Vertrag bearbeiten", VertragPageModes.EditMode },
                    "Vertrag bearbeiten");
            }
        }

        private void AddCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void DeleteCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var Vertrag = (Verträge)Grid.SelectedItem;
            
        }

        private void DeleteCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Delete is enabled only while a grid row is selected.
            e.CanExecute = Grid.SelectedItem != null;
        }

        /// <summary>
        /// This prepares the settings for the Seltania_Verträge_Infomail Zuständigkeit, then shows
        /// the settings window. The receivers are loaded only after its OK button is clicked.
        /// </summary>
        private async void InfoMailCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            await ViewModel.CleverReachVM.PrepareSettingsAsync(new Raldero.Types.Enums.Zuständigkeitsarten[]
            {
                Zuständigkeitsarten.Seltania_Verträge_Infomail
            });

            PreCleverReachWindow.Show(EditDialogWindow.EditModes.Edit);
        }

        private async void CleverReachSettingsWindowOk(object sender, EditDialogWindow e)
        {
            PreCleverReachWindow.Close();

            ViewModel.SetBusy("Empfänger werden geladen...");
            // Selected rows take precedence. For example, with three rows selected only those
            // three are loaded; with none, every contract currently in view is loaded.
            var MailUsers = ViewModel.SelectedItems.Any() ? ViewModel.SelectedItems.ToArray() : ViewModel.VerträgeInView.ToArray();
            // Busy is cleared after awaiting, also when loading fails.
            try
            {
                await ViewModel.CleverReachVM.LoadReceiverAsync(MailUsers);
            }
            finally
            {
                ViewModel.ClearBusy();
            }

            // This line is not reached when LoadReceiverAsync throws, so the second window opens
            // only after a successful load.
            CleverReachWindow.Show(EditDialogWindow.EditModes.Edit);
        }

        private void InfoMailCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel.SelectedItems.Any();
        }

        /// <summary>
        /// Close and "new contract" are always offered. Edit, delete and the mail interface appear
        /// only when the page is not modal.
        /// </summary>
        protected override void ActivateActionMenu()
        {
            AddMenuItem(this.CloseAndSaveActionMenu, "Schließen", Priletra.Navigator.BasePageCore.Icons.Close, false, Priletra.Navigator.BasePageCore.IconColors.GreyDark, Priletra.Navigator.BasePageCore.IconColors.White, false);

            AddMenuItem(AddCommand, "Neuen Vertrag anlegen", Priletra.Navigator.BasePageCore.Icons.Add, true, Priletra.Navigator.BasePageCore.IconColors.GreyDark, Priletra.Navigator.BasePageCore.IconColors.White);

            if (!IsModal)
            {
                AddMenuItem(EditCommand, "Vertrag bearbeiten", Priletra.Navigator.BasePageCore.Icons.Edit, false);
                // This entry runs DeleteCommand.
                AddMenuItem(DeleteCommand, "Vertrag löschen", Priletra.Navigator.BasePageCore.Icons.Delete, false, Priletra.Navigator.BasePageCore.IconColors.Red);
                AddMenuItem(InfoMailCommand, "CleverReach-Schnittstelle", Priletra.Navigator.BasePageCore.Icons.CleverReach, true, Priletra.Navigator.BasePageCore.IconColors.Green, Priletra.Navigator.BasePageCore.IconColors.White);
            }
        }
        /// <summary>
        /// This copies a filter field row into the base AttributeId and Value, and keeps the
        /// contract number and version the value belongs to.
        /// </summary>
        private class VertragAttributeValue : AttributeDisplayValueBase
            {
                public int VertragVertragsNr { get; set; }
                public int VertragVersion { get; set; }

                public VertragAttributeValue(FilterfelderVerträge data)
                {
                    AttributeId = data.FilterfeldID;
                    Value = data.Eintrag;
                    VertragVertragsNr = data.VertragVertragsNr;
                    VertragVersion = data.VertragVersion;
                }
            }

        protected override bool LoadDataAsyncBegin(object Argument)
        {
            // The current rows are removed before the worker starts, so the reported batches fill
            // an empty list.
            ViewModel.SetBusy("Verträge werden abgerufen...");
            ViewModel.ClearVerträge();

            return true;
        }

        /// <summary>
        /// Reports the filter field columns, then the contracts in batches of rows.
        /// </summary>
        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            RenewContext(worker);
            FilterFeldColumn[] Merkmale;
            Verträge[] Verträge;
            // The lock is held only for the query itself, not while the results are being
            // reported.
            using (dbLock.EnterScope())
                Merkmale = VerträgePageViewModel.LoadMerkmale(db, Identity.IdentityManager.ClientId);
            // The columns are reported one by one before any contracts, so Merkmale is filled
            // before the first rows arrive. Cancellation is checked before each report.
            foreach (var Merkmal in Merkmale)
            {
                if (worker.CancellationPending) return null;
                worker.ReportProgress(0, Merkmal);
            }

            using (dbLock.EnterScope())
                Verträge = VerträgePageViewModel.LoadVerträge(db, ExceptIDs);
            // Contracts are converted with NewVertrag and sent in groups of 100. For example, 250
            // contracts arrive as three reports of 100, 100 and 50.
            foreach (var Batch in Verträge.Chunk(100))
            {
                if (worker.CancellationPending) return null;
                worker.ReportProgress(0, Batch.Select(ViewModel.NewVertrag).ToArray());
            }
            return null;
        }

        /// <summary>
        /// The type decides where data goes: a single FilterFeldColumn becomes a column definition,
        /// and any other report is treated as a batch of VertragViewModel rows.
        /// </summary>
        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
            if (PartialLoadedData is FilterFeldColumn)
            {
                ViewModel.Merkmale.Add((FilterFeldColumn)PartialLoadedData);
            }
            else
            {
                ViewModel.AddVerträge((IEnumerable<VertragViewModel>)PartialLoadedData);
            }
        }

        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            // On a load error, Retry returns false without clearing busy. Cancel clears busy and
            // returns true, and any other answer returns true.
            if (Exception != null)
                switch (Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, buttons: MsgButtons.RetryCancel, exception: Exception))
                {
                    case MsgResult.Cancel:
                        ViewModel.ClearBusy();
                        return true;
                    case MsgResult.Retry:
                        return false;
                    default:
                        return true;
                }

            if (Canceled)
                ViewModel.ClearBusy();

            else
            {
                ViewModel.ClearBusy();
            }
            return true;
        }

        /// <summary>
        /// The loop repeats only when Retry is chosen after an exception. Ignore reports success
        /// and Cancel reports failure.
        /// </summary>
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            while (true)
            {
                ViewModel.SetBusy(Strings.BusySaveData);

                try
                {
                    ViewModel.ClearBusy();
                    return true;
                }
                catch (Exception ex)
                {
                    ViewModel.ClearBusy();

                    switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, buttons: MsgButtons.CancelRetryIgnore, exception: ex))
                    {
                        case MsgResult.Ignore:
                            return true;
                        case MsgResult.Cancel:
                            return false;
                        case MsgResult.Retry:
                        default:
                            break;
                    }
                }
            }
        }
        public override void Print(bool Preview, bool Design)
        {
            
        }

        /// <summary>
        /// The column field name has the form "Name_Id" and is turned into a call of get_Name(Id)
        /// on the row object. For example, "FilterFeld_12" calls get_FilterFeld(12) on the
        /// VertragViewModel. RowNumber is left to the grid.
        /// </summary>
        private void AdressenGrid_CustomUnboundColumnData(object sender, GridColumnDataEventArgs e)
        {
            if (e.Column.FieldName != "RowNumber")
            {
                var al = ((Raldero.Components.GridControl.GridControl)sender).GetRowByListIndex(e.ListSourceRowIndex);

                string[] Feld = e.Column.FieldName.Split('_');

                string methodname = "get_" + Feld[0];

                // GetMethod returns null when no such method exists, and int.Parse throws when the
                // part after the underscore is missing or not a number.
                e.Value = al.GetType().GetMethod(methodname).Invoke(al, new object[] { int.Parse(Feld[1]) });
            }
        }

        private void VerträgePage_KeyDown(object sender,KeyEventArgs e)
        {
            // F12 toggles the old-version flag and reloads. Return triggers the login only for a
            // TextEdit tagged "LoginOnEnter", and only while the login command can execute.
            switch (e.Key)
            {
                case Key.F12:
                    ShowOldVersion = !ShowOldVersion;
                    RefreshData(null, true);
                    break;
                case Key.Return:
                    {

                        if (sender is Raldero.Components.Editors.TextEdit te)
                        {
                            if (te.Tag?.ToString()=="LoginOnEnter" && ViewModel.CleverReachVM.LoginCommand.CanExecute(null))
                            {
                                ViewModel.CleverReachVM.LoginCommand.Execute(null);
                            }   
                        }
                    }
                    break;
                default:
                    break;
            }
        }



        private void VerträgePage_Loaded(object sender, RoutedEventArgs e)
        {

        }

    }
}

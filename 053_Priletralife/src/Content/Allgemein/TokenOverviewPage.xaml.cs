/*
 * Hosts the token overview in a docked layout and hands the data work to
 * TokenOverviewPageViewModel, which is also the data context. The docking layout is restored from
 * App.Settings.WorkspaceTokenOverview when the page is constructed. SaveData writes it back there
 * unless the save is cancelled. The begin step of the base page's loading hooks starts the view
 * model's own load, the background step does no work, and the completion step clears the busy
 * state or asks the user what to do about a load error. Action menu entries and printing pass
 * straight through to the view model's commands and items.
 */
using System.IO;
using System.Windows.Input;
using Raldero.Components.Controllers;
using Raldero.Components.Dialogs;
using Raldero.Tokens;
using Raldero.Types.Enums;
using Priletra.life.Resources;

namespace Priletra.life.Content.Allgemein
{
    public partial class TokenOverviewPage : BasePage
    {
        private readonly TokenOverviewPageViewModel ViewModel;

        public TokenOverviewPage()
        {
            InitializeComponent();
            DataContext = ViewModel = new TokenOverviewPageViewModel();

            DockingLoadSettings(DockRoot, true);
            EnsurePanelVisibility(DockRoot);

            // Copies include column headers, and both whole rows and single cells can be selected.
            GridControl.ClipboardCopyMode = DevExpress.Xpf.Grid.ClipboardCopyMode.IncludeHeader;
            GridControl.SelectionMode = DevExpress.Xpf.Grid.MultiSelectMode.RowAndCell;
        }

        #region Docking

        private void EnsurePanelVisibility(DevExpress.Xpf.Docking.DockLayoutManager DockLayoutManager)
        {
            DockLayoutManager.ClosedPanelsBarVisibility = DevExpress.Xpf.Docking.Base.ClosedPanelsBarVisibility.Auto;
        }

        /// <summary>
        /// Holding Left Shift while the page opens, or an empty setting, skips the restore and
        /// keeps the designed layout. On the first load the current layout is captured as "Default"
        /// before "LastSavedState" is loaded and applied. Any exception is swallowed without
        /// notice.
        /// </summary>
        private void DockingLoadSettings(DevExpress.Xpf.Docking.DockLayoutManager DockLayoutManager, bool IsInitialLoading)
        {
            if (!string.IsNullOrEmpty(App.Settings.WorkspaceTokenOverview) && !Keyboard.IsKeyDown(Key.LeftShift))
            {
                try
                {
                    // The saved text is written into a memory stream and rewound to position 0, so
                    // the workspace manager reads it from the start.
                    StringReader stream = new StringReader(App.Settings.WorkspaceTokenOverview);
                    string parameters = stream.ReadToEnd();
                    using (var ms = new MemoryStream())
                    {
                        StreamWriter writer = new StreamWriter(ms);
                        writer.Write(parameters);
                        writer.Flush();
                        ms.Position = 0;

                        var WorkspaceManager = DevExpress.Xpf.Core.WorkspaceManager.GetWorkspaceManager(DockLayoutManager);

                        if (IsInitialLoading)
                        {
                            WorkspaceManager.CaptureWorkspace("Default");
                        }

                        WorkspaceManager.LoadWorkspace("LastSavedState", ms);

                        WorkspaceManager.ApplyWorkspace("LastSavedState");
                        ms.Close();
                    }
                    stream.Close();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Captures the current layout as "LastSavedState", serializes it into memory and stores
        /// the text in the setting that DockingLoadSettings reads. The assignment is the last step,
        /// so on any exception the previous setting stays.
        /// </summary>
        private void DockingSaveSettings(DevExpress.Xpf.Docking.DockLayoutManager DockLayoutManager)
        {
            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    var WorkspaceManager = DevExpress.Xpf.Core.WorkspaceManager.GetWorkspaceManager(DockLayoutManager);
                    WorkspaceManager.CaptureWorkspace("LastSavedState");
                    WorkspaceManager.SaveWorkspace("LastSavedState", ms);

                    // After SaveWorkspace writes, the stream position sits at the end. Rewinding
                    // lets ReadToEnd return the serialized layout.
                    ms.Position = 0;

                    StreamReader reader = new StreamReader(ms);

                    App.Settings.WorkspaceTokenOverview = reader.ReadToEnd();
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion Docking

        #region Navigation

        /// <summary>
        /// Both overloads return KeineRechte, whatever the arguments.
        /// </summary>
        public static new PageRightZuständigkeitart get_Zuständigkeitart(string? Pagename, bool RightsGuard)
        {
            return PageRightZuständigkeitart.KeineRechte;
        }

        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return PageRightZuständigkeitart.KeineRechte;
        }

        public static string? GetTitle()
        {
            return "Platzhalter-Verzeichnis";
        }

        #endregion Navigation

        #region ActionMenu

        /// <summary>
        /// Adds the close entry, then two toggle entries bound to the view model's filter commands.
        /// Each toggle is enabled only while its flag is off.
        /// </summary>
        protected override void ActivateActionMenu()
        {
            AddMenuItem(CloseAndSaveActionMenu, Strings.TopClose, Icons.SwitchOff);

            AddMenuItem(ViewModel.ShowObsoleteTokensCommand, "Veraltete Platzhalter ein-/ausblenden", "line-history-hash");
            AddMenuItem(ViewModel.ShowAllTokensCommand, "Alle verfügbaren Platzhalter ein-/ausblenden", "line-filter-hash");
        }

        #endregion ActionMenu

        #region Data

        /// <summary>
        /// The view model's LoadData sets its own busy state and clears it once the token list is
        /// built.
        /// </summary>
        protected override bool LoadDataAsyncBegin(object? Argument)
        {
            ViewModel.SetBusy("Platzhalter werden abgerufen...");

            ViewModel.LoadData();

            return true;
        }

        /// <summary>
        /// Returns no data, because the token list is filled by the view model.
        /// </summary>
        protected override object? LoadDataAsync(System.ComponentModel.BackgroundWorker worker, object? Argument, ref bool Close)
        {
            return null;
        }

        protected override void LoadDataAsyncPartial(System.ComponentModel.BackgroundWorker worker, object? PartialLoadedData, int PercentageLoaded)
        {

        }

        protected override bool LoadDataAsyncComplete(System.ComponentModel.BackgroundWorker worker, object? Argument, object? LoadedData, Exception? Exception, bool Canceled)
        {
            if (Exception is not null)
            {
                // Only Abort returns false. Cancel and Ignore clear busy; any other answer leaves
                // busy on.
                switch (Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.IgnoreCancelRetry,
                                 MsgIcons.Warning, MsgResult.Cancel, Exception))
                {
                    case MsgResult.Ignore:
                    case MsgResult.Cancel:

                        ViewModel.ClearBusy();
                        break;


                        return false;
                }
            }
            else if (Canceled)
            {
                ViewModel.ClearBusy();
            }
            else
            {
                ViewModel.ClearBusy();
            }

            return true;
        }

        /// <summary>
        /// Saves only the docking layout. When Cancel is true nothing is written and the result is
        /// true. On failure, Ignore returns true, Cancel returns false, and any other answer loops
        /// back to try the save again.
        /// </summary>
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            while (true)
            {
                try
                {
                    if (!Cancel)
                    {
                        DockingSaveSettings(DockRoot);
                    }
                    break;
                }
                catch (Exception exception)
                {
                    MsgResult Result = Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle,
                        Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.IgnoreRetry,
                        MsgIcons.Warning, MsgResult.Cancel, exception);
                    switch (Result)
                    {
                        case MsgResult.Ignore:

                            return true;

                        case MsgResult.Cancel:

                            return false;
                    }
                }
            }
            return true;
        }

        #endregion Data

        /// <summary>
        /// Prints the view model's Items as the TokenOverview document with an empty parameter set.
        /// </summary>
        public override void Print(bool Preview, bool Design)
        {
            Print(PrintDocument.TokenOverview, ViewModel.Items, new Dictionary<string, object?>(), Preview, Design);
        }
    }
}

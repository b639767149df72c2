/*
 * Hosts a spreadsheet editor page and hands its control to a view model declared in the page
 * resources. One constructor opens a workbook by database id through an online document library
 * and passes along a data-update callback; the other opens a local file with no callback. The base
 * page's load cycle then runs in order: LoadDataAsyncBegin shows the busy state, LoadDataAsync
 * builds a directory entry with the background worker, and LoadDataAsyncComplete opens it or
 * reports the error. SaveData writes pending changes back through the view model, repeating while
 * the user picks Retry.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Raldero.Components.Dialogs;
using System.ComponentModel;
using DevExpress.Mvvm;
using Raldero.Types.Enums;
using Priletra.life.Controls;
using Priletra.Navigator;
using System.IO;
using DevExpress.Spreadsheet;
using Priletra.life.Infrastructure;
using Raldero.Types;

namespace Priletra.life.Spreadsheet
{
    public partial class SpreadsheetPage : BasePage
    {
        #region Öffentliche Schnittstelle

        public SpreadsheetPageViewModel ViewModel { get; private set; }

        public SpreadsheetPage()
        {
            InitializeComponent();

            // The view model exists only as a XAML resource, so it can be fetched only after
            // InitializeComponent; handing it the control lets it save, recalculate and switch
            // sheets.
            ViewModel = (SpreadsheetPageViewModel)FindResource("ViewModel");
            ViewModel.SpreadSheetControl = SpreadSheet;
        }

        public SpreadsheetPage(int DocumentId, Action<IDataUpdateParameter, Action<bool>> DataUpdateFunction, IDataUpdateParameter DataUpdateParameter)
            : this()
        {
            // Start-Parameter für die Dokumentbibliothek OnlineDokumentenBibliothek
            ViewModel.InitialDocumentId = DocumentId;
            // Both values must be set for the ribbon's DataUpdate command to become executable.
            ViewModel.DataUpdateFunction = DataUpdateFunction;
            ViewModel.DataUpdateParameter = DataUpdateParameter;
        }

        public SpreadsheetPage(FileInfo File)
            : this()
        {
            // Start-Parameter für das anzuzeigende Dokument aus dem Dateisystem
            ViewModel.InitialDocument = File;
            // Without a callback the DataUpdate ribbon command stays disabled for local files.
            ViewModel.DataUpdateFunction = default;
            ViewModel.DataUpdateParameter = default;
        }

        #endregion

        #region Überschriebene Methoden

        protected override void ActivateActionMenu()
        {
            AddMenuItem(CloseAndSaveActionMenu, Priletra.life.Resources.Strings.CloseAndSave, BasePageCore.Icons.SaveFeather, false, BasePageCore.IconColors.Default, BasePageCore.IconColors.LinearGradient, false);
            AddMenuItem(CancelActionMenu, Priletra.life.Resources.Strings.Cancel, BasePageCore.Icons.Undo, false, BasePageCore.IconColors.Default, BasePageCore.IconColors.LinearGradient, false);
        }
        /// <summary>
        /// Both overloads report Anlage regardless of page name, rights guard or change rights.
        /// </summary>
        static new public PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return PageRightZuständigkeitart.Anlage;
        }

        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return PageRightZuständigkeitart.Anlage;
        }

        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            RenewContext(worker);

            // The database id wins when both start parameters are set; with neither, null is
            // returned and LoadDataAsyncComplete opens nothing.
            if (ViewModel.InitialDocumentId != null)
            {
                var entityPool = new OnlineDokumentenBibliothek("SpreadSheet", MainModule.DbConnectionString);
                // The as cast yields null if the library returns another entry type, and the
                // completion handler then skips opening.
                var relinkEntry = entityPool.GetFileByID(ViewModel.InitialDocumentId.Value, false) as DirectoryEntryFile;

                return relinkEntry;
            }
            else if (ViewModel.InitialDocument != null)
            {
                return new LocalDirectoryEntryFile(ViewModel.InitialDocument.FullName, ViewModel.InitialDocument.Name, null, null);
            }

            return null;
        }

        protected override bool LoadDataAsyncBegin(object Argument)
        {
            ViewModel.SetBusy("Arbeitsmappe wird geladen...");
            return true;
        }

        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            if (Exception != null)
            {
                MsgResult res = Msg.Show(Priletra.life.Resources.Strings.TopError,
                    Priletra.life.Resources.Strings.TopFehlerLaden,
                    Priletra.life.Resources.Strings.TextFehlerLaden,
                    MsgButtons.IgnoreCancelRetry,
                    MsgIcons.Stop,
                    MsgResult.Cancel,
                    Exception);
                // Retry returns false without clearing the busy state; every other answer clears
                // it and the method returns true.
                switch (res)
                {
                    case MsgResult.Ignore:
                    case MsgResult.Cancel:
                        ViewModel.ClearBusy();
                        break;
                    case MsgResult.Retry:
                        return false;
                    default:
                        ViewModel.ClearBusy();
                        break;
                }
            }
            else if (Canceled)
            {
                ViewModel.ClearBusy();
            }
            else
            {
                // Busy state is cleared even when no entry was loaded.
                if (LoadedData is DirectoryEntryFile)
                {
                    OpenFile((DirectoryEntryFile)LoadedData);
                }
                ViewModel.ClearBusy();
            }
            return true;
        }

        internal void OpenFile(DirectoryEntryFile FileEntry)
        {
            ViewModel.OpenFile(FileEntry);
            // Scrolls the newly opened active sheet back to row 0, column 0, the top-left cell.
            SpreadSheet.ActiveWorksheet.ScrollTo(0, 0);
        }

        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            // Cancel or an unmodified document skips saving and reports success.
            if (!Cancel && ViewModel.HasChanges)
            {
                // Loops until the save succeeds or the user picks Ignore (returns true) or Cancel
                // (returns false); Retry and any other answer go round again.
                do
                {
                    ViewModel.SetBusy("Dokument wird gespeichert...");
                    Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                    try
                    {
                        ViewModel.Save();
                        return true;
                    }
                    catch (Exception ex)
                    {
                        var MsgRes = Msg.Show(Priletra.life.Resources.Strings.SaveErrorMessageDialogTilte, Priletra.life.Resources.Strings.SaveErrorMessageTitle,
                            Priletra.life.Resources.Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.RetryIgnoreCancel, MsgIcons.Stop, MsgResult.Cancel, ex);

                        switch (MsgRes)
                        {
                            case MsgResult.Ignore:
                                return true;
                            case MsgResult.Cancel:
                                return false;
                            default:
                                break;
                        }
                    }
                    finally
                    {
                        // Runs on every exit path, including the returns inside try and catch, so
                        // the wait cursor and busy state are reset after each attempt.
                        Mouse.OverrideCursor = null;
                        ViewModel.ClearBusy();
                    }
                }
                while (true);
            }

            return true;
        }

        #endregion
    }
}

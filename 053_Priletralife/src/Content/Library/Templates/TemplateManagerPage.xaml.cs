/*
 * Hosts the template manager, with its view model as DataContext, and forwards events from the
 * content grid, spreadsheet, rich text editor and PDF viewer to that view model. Loading has two
 * steps: LoadDataAsync only calls RenewContext with the background worker, and
 * LoadDataAsyncComplete then gives the view model this page as View and calls LoadData. Saving
 * stores the selected item and, on failure, keeps asking the user until they pick Cancel or
 * Ignore. New grid rows get an Order that places them right after the selected content item.
 */
using Raldero.Types.Enums;
using System.Windows;
using System.ComponentModel;
using System;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.PdfViewer;
using DevExpress.Xpf.RichEdit;
using DevExpress.Xpf.Spreadsheet;
using Priletra.life.Resources;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Threading;
namespace Priletra.life.Content.Library.Templates;

/// <summary>
/// Interaktionslogik für TemplateManagerPage.xaml
/// </summary>
public partial class TemplateManagerPage : BasePage
{
    #region Constructors

    public TemplateManagerPage()
    {
        // DataContext is set before InitializeComponent so the XAML bindings find the view model
        // from the start; ViewModel casts DataContext, so any other DataContext type makes that
        // property throw.
        DataContext = new TemplateManagerPageViewModel();
        InitializeComponent();
    }

    #endregion Constructors
    #region Properties

    internal TemplateManagerPageViewModel ViewModel => (TemplateManagerPageViewModel)DataContext;

    #endregion Properties
    #region Methods

    /// <summary>
    /// Both arguments are ignored, so every page name gets Allgemein.
    /// </summary>
    public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
    {
        var result = PageRightZuständigkeitart.Allgemein;

        return result;
    }

    public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
    {
        return PageRightZuständigkeitart.Allgemein;
    }

    protected override void ActivateActionMenu()
    {
        _ = AddMenuItem(CloseAndSaveActionMenu, Strings.TextSchließen, Icons.Beenden, false, Foreground: IconColors.None);
        return;
    }

    protected override bool LoadDataAsyncBegin(object Argument) => true;

    /// <summary>
    /// Returns null because LoadDataAsyncComplete ignores LoadedData and the view model loads its
    /// own data.
    /// </summary>
    protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
    {
        RenewContext(worker);
        return null;
    }

    protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
    {
    }

    /// <summary>
    /// On an error, Abort in the dialog returns false and any other answer returns true; a
    /// cancelled load without an error skips binding but still returns true.
    /// </summary>
    protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
    {
        if (Exception is not null)
        {
            if (Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, Exception) == MsgResult.Abort)
                return false;
        }
        else if (!Canceled)
        {
            // View is assigned before LoadData so the view model has the page when loading.
            ViewModel.View = this;
            ViewModel.LoadData(null);
        }

        return true;
    }

    /// <summary>
    /// When Cancel is true, nothing is saved and the result is true; a null SelectedItem also saves
    /// nothing.
    /// </summary>
    protected override bool SaveData(bool Cancel, bool Closing = false)
    {
        var result = true;

        while (true)
        {
            try
            {
                if (!Cancel)
                {
                    ViewModel.SelectedItem?.Save();
                }

                break;
            }
            catch (Exception ex)
            {
                var dialog = Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry,
                    MsgButtons.IgnoreCancelRetry, MsgIcons.Error, ex);

                switch (dialog)
                {
                    case MsgResult.Cancel:
                        result = false;
                        break;

                    case MsgResult.Ignore:
                        result = true;
                        break;

                    default:
                        // Retry, or any answer besides Cancel and Ignore, jumps back and calls
                        // Save again; only Cancel and Ignore reach the break after the switch.
                        continue;
                }

                break;
            }
        }

        return result;
    }

    /// <inheritdoc />
    public override void Print(bool Preview, bool Design)
    {
    }

    /// <summary>
    /// In duplicate mode, every property of the selected content item except Selection is copied,
    /// and Order plus one puts the copy right after its source. Every other item at or above that
    /// order moves up one, so a source at 3 gives a new row 4 and the old 4 and 5 become 5 and 6.
    /// In the other mode, the row goes after the selected item in the same way, and with no
    /// selection it keeps the Order it was created with.
    /// </summary>
    private void TableView_InitNewRow(object sender, InitNewRowEventArgs e)
    {
        var view = (TableView)e.Source;
        var Item = (TemplateContentViewModel)view.DataControl.GetRow(e.RowHandle);

        if (ViewModel.AddModeDuplicate)
        {
            var SourceItem = ViewModel.SelectedItem.SelectedContentItem;
            SourceItem.CopyProperties(Item, f => f.Name != nameof(TemplateContentViewModel.Selection));
            Item.Order++;
            foreach (var Sibling in ViewModel.SelectedItem.ContentItems.Where(x => x.Order >= Item.Order && x != Item))
            {
                Sibling.Order++;
            }
        }
        else
        {
            if (ViewModel.SelectedItem.SelectedContentItem is not null)
            {
                Item.Order = ViewModel.SelectedItem.SelectedContentItem.Order + 1;
                foreach (var Sibling in ViewModel.SelectedItem.ContentItems.Where(x => x.Order >= Item.Order && x != Item))
                {
                    Sibling.Order++;
                }
            }
        }

        // These are set after the copy, so a duplicate takes the page's current selection and
        // parent, not the source's.
        Item.Selection = ViewModel.Selection;
        Item.ParentViewModel = ViewModel.SelectedItem;
    }

    private void TableView_RowEditFinished(object sender, RowEditFinishedEventArgs e)
    {
    }

    private void TableView_EditFormShowing(object sender, EditFormShowingEventArgs e)
    {
    }

    private void SpreadSheet_DocumentLoaded(object sender, EventArgs e)
    {
        ViewModel.SetUiControl((SpreadsheetControl)sender);
    }

    private void SpreadSheet_ActiveSheetChanged(object sender, ActiveSheetChangedEventArgs e)
    {
        var spread = (SpreadsheetControl)sender;

        ViewModel.SelectSheetOrPage(e.NewActiveSheetName);
        // Changing sheets selects the matching sheet or page and then clears the existing
        // selections.
        ViewModel.ResetSelections();
    }

    private void SpreadSheet_OnSelectionChanged(object Sender, EventArgs E)
    {
    }

    private void RichEditControl_Loaded(object sender, RoutedEventArgs e)
    {
        ViewModel.SetUiControl((RichEditControl)sender);
    }
    private void RichEditControl_DocumentLoaded(object sender, EventArgs e)
    {
        var editor = (RichEditControl)sender;

        // Skin colour adjustment is off and the background is white, so the document looks the
        // same under any theme.
        editor.Views.PrintLayoutView.AdjustColorsToSkins = false;
        editor.Views.PrintLayoutView.BackColor = System.Drawing.Color.White;
    }

    private void RichEditControl_SelectionChanged(object sender, EventArgs e)
    {
        // The flag is passed negated. It is set back to true on the UI dispatcher 500 ms later, so
        // a false value set elsewhere is undone about half a second after a selection change.
        ViewModel.TrySelectContentElement((RichEditControl)sender, !ViewModel.IsUserInitiatedTextSelection);
        TaskManager.AddScheduled(() => App.Dispatcher.Invoke(() => ViewModel.IsUserInitiatedTextSelection = true), null, DateTime.Now.AddMilliseconds(500));
    }

    private void PdfViewerControl_Loaded(object sender, RoutedEventArgs e)
    {
        ViewModel.SetUiControl((PdfViewerControl)sender);
    }

    private void PdfViewerControl_DocumentLoaded(object sender, RoutedEventArgs e)
    {
    }

    private void PdfViewerControl_SelectionEnded(System.Windows.DependencyObject d, SelectionEventArgs e)
    {
    }

    private void PdfViewerControl_ShowingEditor(System.Windows.DependencyObject d, PdfShowingEditorEventArgs e)
    {
        // Opening a form field's editor selects the content element with that field name.
        ViewModel.SelectContentElementFieldByName(e.FieldName);
    }

    private void PdfViewerControl_HiddenEditor(System.Windows.DependencyObject d, PdfEditorEventArgs e)
    {
    }

    private void PdfViewerControl_DocumentClosing(System.Windows.DependencyObject d, DocumentClosingEventArgs e)
    {
        // Answering No and marking the event handled means closing the PDF never saves and never
        // asks the user.
        e.SaveDialogResult = MessageBoxResult.No;
        e.Handled = true;
    }

    private void PdfViewerControl_ExceptionMessage(object sender, ExceptionMessageEventArgs e)
    {
        // Viewer errors are rethrown to the caller instead of being handled by the viewer.
        throw e.Exception;
    }

    #endregion Methods
    private void ContentItemsGridView_CellValueChanging(object sender, CellValueChangedEventArgs e)
    {
    }

    private void ContentItemsGridView_CellValueChanged(object sender, CellValueChangedEventArgs e)
    {
        // Content types are fixed after every committed cell change.
        ViewModel.FixContentTypes();
    }

    private void ContentItemsGridView_RowEditStarted(object sender, RowEditStartedEventArgs e)
    {
    }
}

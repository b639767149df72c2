/*
 * Manages the forms attached to one order: it shows the entries and their selection, runs the
 * select, edit and add dialogs, and builds the report PDF for the selected entry. The dialogs are
 * found by key in the service container, so RegisterDialogService must run before any of them is
 * shown. Building a report fetches a remote custom page for the selected entry's report type. It
 * converts that page's Word and PDF attachments to PDF/A and files them in Library. It then fills
 * the report template from the page data and stores the result as the entry's form record through
 * Parent's database. SelectedItem, its AnforderungAGH, AuftragID and Parent must all be set before
 * any report method runs.
 */
using ViewModelBase = Raldero.Components.UI.ViewModelBase;
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Core;
using Microsoft.Extensions.DependencyInjection;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Extensions;
using Raldero.Reporting.Pdf;
using Raldero.Types;
using Priletra.ai;
using Priletra.emaw.Core;
using Priletra.emaw.Core.emaw218;
using Priletra.life;
using Priletra.life.Configurator;
using Priletra.life.Configurator.Data;
using Priletra.life.Configurator.Tools;
using Priletra.life.Content.Library.Templates;
using Priletra.life.Content.Library.Vorlagenverwaltung.TemplateDocs;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers.RemoteTemplates;
using Priletra.life.Managers.RemoteTemplates.ViewModels;
using Priletra.life.Navigation;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;

namespace Priletra.life;

public class AuftragFormulareViewModel : ViewModelBase
{
    /// <summary>
    /// Backing store exposed unchanged through Formulare, so bindings always see the same
    /// collection instance.
    /// </summary>
    readonly ObservableCollection<AuftragFormularEntryViewModel> _Formulare = new ObservableCollection<AuftragFormularEntryViewModel>();
    /// <summary>
    /// Returns MessageResult.Yes from the selection dialog, which callers of
    /// StartDocumentSelectionDialog read as a request to create a new document.
    /// </summary>
    GlyphUiCommand NewDocumentDialogCommand;

    internal UICommand OkDialogCommand;
    internal UICommand CancelDialogCommand;

    /// <summary>
    /// Throws unless SelectedItem and its AnforderungAGH are set. It is the reference used to pick
    /// the custom page's data version and to open or preset the custom page.
    /// </summary>
    internal int CustomPageReferenceId => SelectedItem.AnforderungAGH.ID;
    internal int AuftragID { get; set; }
    /// <summary>
    /// Supplies the database context that UpdateAghFormularAsync adds to and saves.
    /// </summary>
    public AuftragFormularePage Parent;
    /// <summary>
    /// Receives both the converted attachment files and the generated report PDFs.
    /// </summary>
    internal OnlineDokumentenBibliothek Library { get; set; }

    internal static OnlineDokumentenBibliothek CreateNewFormLibrary()
    {
        // Each call returns a new library instance on the internal forms library using the main
        // connection string.
        return new OnlineDokumentenBibliothek("Formularelib", MainModule.DbConnectionString, "[intern] Formulare_(Formulare)", Raldero.Types.Enums.InterneBibliotheksarten.Formulare);
    }

    public AuftragFormularEntryViewModel SelectedItem { get => GetValue<AuftragFormularEntryViewModel>(); set => SetValue(value); }
    public List<AuftragFormularEntryViewModel> SelectedItems { get => GetValue<List<AuftragFormularEntryViewModel>>(); set => SetValue(value); }

    public ObservableCollection<AuftragFormularEntryViewModel> Formulare => _Formulare;

    /// <summary>
    /// Rebuilt on each report run by CreateSendableFiles and replaced as a whole. It stays empty
    /// until a run stores at least one file.
    /// </summary>
    public (string FileName, int ItemId)[] AdditionalAghBerichtFiles = [];

    public bool IsEmaw { get => GetValue<bool>(); set => SetValue(value); }
    public bool IsAgh { get => GetValue<bool>(); set => SetValue(value); }

    public AuftragFormulareViewModel()
    {
        // The three commands are built once and shared by every dialog, so a result's Id
        // identifies which button closed the dialog.
        NewDocumentDialogCommand = new GlyphUiCommand("QlGreenDark", "symbol-add")
        {
            Id = MessageResult.Yes,
            Caption = "Neues Dokument erstellen",
            IsCancel = false,
            IsDefault = false,
        };
        OkDialogCommand = new UICommand()
        {
            Id = MessageResult.OK,
            Caption = "Auswahl bestätigen",
            IsCancel = false,
            IsDefault = true,
        };
        CancelDialogCommand = new UICommand()
        {
            Id = MessageResult.Cancel,
            Caption = "Abbre_chen",
            IsCancel = true,
            IsDefault = false,
        };

        Library = CreateNewFormLibrary();

        // Starts as an empty list rather than null.
        SelectedItems = [];
    }

    /// <summary>
    /// Lists only the entries whose template id equals VorlageId. A missing FormularvorlageID
    /// counts as 0, so VorlageId 0 also lists entries without a template. Returns OK, Cancel or Yes
    /// (new document), and Entry is whatever the dialog has selected.
    /// </summary>
    internal MessageResult StartDocumentSelectionDialog(int VorlageId, out AuftragFormularEntryViewModel Entry)
    {
        var sed = GetService<IDialogService>("SelectDocumentViewDialog");
        var vm = new life.Formulare.SelectDocumentViewModel([.. Formulare.Where(x => x.OriginalItem.FormularvorlageID.GetValueOrDefault() == VorlageId)]);
        var msgResult = sed.ShowDialog(new UICommand[] { OkDialogCommand, CancelDialogCommand, NewDocumentDialogCommand }, "Vorhandenes Dokument fortsetzen", vm);
        // A dialog closed without a button gives null, which is treated as OK. Entry is still
        // taken from the dialog's selection.
        msgResult ??= OkDialogCommand;

        Entry = vm.SelectedItem;

        return (MessageResult)msgResult.Id;
    }

    /// <summary>
    /// The service is keyed by its Name, which is how GetService finds "SelectDocumentViewDialog"
    /// and "FormularEditDialog" later.
    /// </summary>
    internal void RegisterDialogService(DevExpress.Xpf.Core.DialogService DialogService)
    {
        ServiceContainer.RegisterService(DialogService.Name, DialogService);
    }

    /// <summary>
    /// IsUpload is cleared so the dialog edits a form rather than an upload. On OK the edited
    /// values are written back into OriginalItem and true is returned. On Cancel the entry's
    /// original values are restored. A null result or any other id returns false and leaves the
    /// values untouched.
    /// </summary>
    internal bool EditFormularByDialog(AuftragFormularEntryViewModel Entry, IDialogService Dialog = null)
    {
        Mouse.OverrideCursor = Cursors.Wait;

        Dialog ??= GetService<IDialogService>("FormularEditDialog");
        Entry.IsUpload = false;
        var msgResult = Dialog.ShowDialog(new UICommand[] { OkDialogCommand, CancelDialogCommand }, "Formular bearbeiten", Entry);
        if (msgResult != null)
        {
            switch ((MessageResult)msgResult.Id)
            {
                case MessageResult.OK:
                    Entry.WriteValues(Entry.OriginalItem);

                    return true;
                case MessageResult.Cancel:
                    Entry.RestoreOriginalValues();
                    break;
            }
        }

        return false;
    }

    /// <summary>
    /// The title depends on IsUpload. Only OK returns true, and nothing is written back here, so
    /// the caller decides what to do with NewEntry.
    /// </summary>
    internal bool AddFormularByDialog(AuftragFormularEntryViewModel NewEntry)
    {
        Mouse.OverrideCursor = Cursors.Wait;

        var Dialog = GetService<IDialogService>("FormularEditDialog");
        var msgResult = Dialog.ShowDialog(new UICommand[] { OkDialogCommand, CancelDialogCommand }, NewEntry.IsUpload ? "Dokument ablegen" : "Formular erstellen", NewEntry);
        if (msgResult != null)
        {
            if ((MessageResult)msgResult.Id == MessageResult.OK)
            {
                return true;
            }

            return false;
        }

        return false;
    }

    protected override bool ChangeTrackingEnabled => false;
    /// <summary>
    /// Shows a busy message around the whole report run and always clears it. A cancellation shows
    /// its own message. Any other failure shows the innermost exception's message, which covers the
    /// InvalidOperationExceptions thrown when a page or template is missing.
    /// </summary>
    async public Task StartCreateAghBerichtAsync()
    {
        SetBusy("Bericht wird erstellt...");
        try
        {
            await CreateAghBerichtAsync();
        }
        catch (OperationCanceledException ex)
        {
            Msg.Show("Vorlage erstellen", "Vorgang abgebrochen", ex.Message, MsgButtons.OK, MsgIcons.Warning, exception: ex);
        }
        catch (Exception ex)
        {
            Msg.Show("Vorlage erstellen", "Fehler beim Erstellen der Vorlage",
                (ex.GetLastInnerException()?.Message + "<br /><br />Etwaige weitere Angaben finden Sie in den Fehlerdetails."), MsgButtons.OK, MsgIcons.Warning, exception: ex);
        }
        finally
        {
            ClearBusy();
        }
    }

    async Task CreateAghBerichtAsync()
    {
        var rtm = App.Host.Services.GetService<RemoteTemplateManager>();
        // The report type picks both the remote custom page and, later, the matching document
        // template.
        var berichtTyp = (AGHBerichtTyp)SelectedItem.AnforderungAGH.Berichttyp;
        var remoteTemplateCustomPage = await rtm.GetEigeneSeiteAghBerichtVorlageAsync(berichtTyp);
        if (remoteTemplateCustomPage != null)
        {
            // Order matters: the attachments are converted and stored before the template is
            // filled, so AdditionalAghBerichtFiles is current once the report exists.
            var customPageModel = await GetRemoteCustomPageModel(rtm, remoteTemplateCustomPage);
            EnsureAdditionalSendFiles(customPageModel);
            await CreateVorlagenManagerVorlageAsync(rtm, customPageModel, berichtTyp);
        }
        else
        {
            throw new InvalidOperationException("Formular für die Erstellung des AGH-Berichts wurde nicht gefunden.");
        }
    }

    /// <summary>
    /// Binds the page to the order and loads its user data. If data exists, it applies the data
    /// version whose Reference equals CustomPageReferenceId; when none matches, FirstOrDefault
    /// passes null.
    /// </summary>
    void EnsureAdditionalSendFiles(CustomPageModel customPageModel)
    {
        customPageModel.SetReferences(null, null, null, AuftragID, null);
        // The as-cast gives null when the loaded data is not a DataTable, and the version step is
        // then skipped.
        customPageModel.Data = customPageModel.LoadUserData() as DataTable;
        if (customPageModel.Data != null)
        {
            // Object.Equals compares the possibly boxed Reference with the id by value.
            customPageModel.ApplyDataVersion(customPageModel.ValueVersions.FirstOrDefault(x => Equals(x.Reference, CustomPageReferenceId)));
        }

        // Flattens the files of every FilesTool on the page. For example, tools holding two files
        // and one file give three (Name, ID) pairs.
        var files = customPageModel.AllTools.OfType<FilesTool>().ToArray().SelectMany(x => x.FileList).Select(x => (x.Name, x.ID)).ToArray();
        CreateSendableFiles(files);
    }

    /// <summary>
    /// Ids with no stored file are skipped. Only .doc, .docx, .docm and .pdf files, matched
    /// case-insensitively, are kept. Word files are converted to PDF and renamed, and any PDF that
    /// fails the PDF/A check is converted to PDF/A-1a. For example, "Plan.DOCX" becomes a PDF
    /// stored as "Plan.pdf".
    /// </summary>
    void CreateSendableFiles((string FileName, int ItemId)[] files)
    {
        var additionalFiles = new List<(string FileName, int ItemId)>();
        foreach (var file in files)
        {
            var fileItem = OnlineDokumentenBibliothek.GetStandaloneFileByID(file.ItemId);
            if (fileItem != null)
            {
                var fileName = fileItem.Bezeichnung;

                // A name without an extension gives an empty string, which matches neither type,
                // so the file is dropped.
                var extension = Path.GetExtension(fileName)?.ToLowerInvariant();
                var isWord = extension is ".doc" or ".docx" or ".docm";
                var isPdf = extension is ".pdf";

                if (isWord || isPdf)
                {
                    using (var originalStream = fileItem.GetStream())
                    using (var pdfStream = new MemoryStream())
                    using (var encryptedStream = new MemoryStream())
                    {
                        Stream resultStream = originalStream;
                        if (isWord)
                        {
                            var doc = new Aspose.Words.Document(originalStream);
                            doc.Save(pdfStream, Aspose.Words.SaveFormat.Pdf);
                            // The conversion leaves the stream at its end, so it is rewound before
                            // the PDF/A check reads it.
                            pdfStream.Position = 0;

                            fileName = Path.ChangeExtension(fileName, ".pdf");
                            resultStream = pdfStream;
                        }
                        if (!PdfUtilities.CheckPdfA(resultStream))
                        {
                            // The check may have moved the position, so the stream is rewound
                            // before conversion.
                            resultStream.Position = 0;

                            var asposePdfVersion = typeof(Aspose.Pdf.Document).Assembly.GetName().Version;
                            PdfUtilities.ConvertToPdfA(resultStream, encryptedStream, App.ClientDbSettings.DefaultPdfFormat,
                                SupportedPdfFormat.PdfA1a, "Priletra.life - Seltania GmbH",
                                $"Priletra.life Version {App.Info.Version}; Aspose {asposePdfVersion}");
                            // Rewound so CreateFile reads the converted output from its start.
                            encryptedStream.Position = 0;

                            resultStream = encryptedStream;
                        }
                        else
                        {
                            resultStream.Position = 0;
                        }

                        var fileEntry = Library.DirectoryRootTreeNode.CreateFile(resultStream, fileName);
                        // Only new file entries that have an ID are recorded; anything else is
                        // stored but not listed.
                        if (fileEntry is OnlineDirectoryEntryFile newFileEntry)
                        {
                            var itemId = newFileEntry.ID;
                            if (itemId.HasValue)
                            {
                                additionalFiles.Add((FileName: fileName, ItemId: itemId.Value));

                            }
                        }
                    }
                }
            }
        }
        AdditionalAghBerichtFiles = [.. additionalFiles];
    }

    /// <summary>
    /// Fetches the document template, which is separate from the custom page. If it is missing, the
    /// exception is thrown and reaches StartCreateAghBerichtAsync's handler.
    /// </summary>
    async Task CreateVorlagenManagerVorlageAsync(RemoteTemplateManager rtm, CustomPageModel customPage, AGHBerichtTyp berichtTyp)
    {
        var remoteTemplate = await rtm.GetAghBerichtVorlageAsync(berichtTyp);
        if (remoteTemplate == null)
        {
            throw new InvalidOperationException("Vorlage für die Erstellung des AGH-Berichts wurde nicht gefunden.");
        }

        await ProcessRemoteTemplateAsync(rtm, customPage, remoteTemplate, false);
    }

    async Task ProcessRemoteTemplateAsync(RemoteTemplateManager rtm, CustomPageModel customPage, RemoteTemplateViewModel remoteTemplate, bool preview)
    {
        SetBusy("Vorlage wird erstellt...");
        await using var vorlageStream = await rtm.GetTemplateFileStreamAsync(remoteTemplate.DownloadUrl);
        var vorlage = TemplateViewModel.FromXml(remoteTemplate.Data);
        var tm = new TemplateManagerPageViewModel(true, TemplateUsageType.Gesperrt);
        tm.InitializeTemplateDocument(vorlage, vorlageStream);
        // The reference date is taken from the reference tool's date, else from the tokenizer
        // tool's date, else from now. Whichever is used is moved to the end of its day.
        if (customPage.HasReferenceTool && customPage.ReferenceTool.Value is DateTime date1)
        {
            tm.ReferenceDate = DateTimeHelper.EndOfDay(date1);
        }
        else if (customPage.HasTokenizerReferenceDateTool && customPage.TokenizerReferenceDateRangeTool.Value is DateTime date2)
        {
            tm.ReferenceDate = DateTimeHelper.EndOfDay(date2);
        }
        else
        {
            tm.ReferenceDate = DateTimeHelper.EndOfDay(DateTime.Now);
        }

        // A period is set only when one of the tools holds a date range; otherwise tm keeps its
        // own values.
        if (customPage.HasReferenceTool && customPage.ReferenceTool.Value is IDateRangeEditValue dateValue)
        {
            tm.ReferencePeriodBegin = dateValue.Start;
            tm.ReferencePeriodEnd = dateValue.End;
        }
        else if (customPage.HasTokenizerReferenceDateRangeTool && customPage.TokenizerReferenceDateRangeTool.Value is IDateRangeEditValue dateValue2)
        {
            tm.ReferencePeriodBegin = dateValue2.Start;
            tm.ReferencePeriodEnd = dateValue2.End;
        }

        // The data preview runs on the thread pool with a tokenizer built from the page's table
        // and the page reference, so the document is filled with this page's data.
        await Task.Run(async () =>
        {
            await tm.UpdateDataPreview(new TemplateDataSettings
            {
                PredefinedTokenizer = tm.CreateReferenceTokenizer(customPage.TableID, Raldero.Tokens.ReferenceType.Seite, customPage)
            });
        });

        await using var stream = new MemoryStream();
        tm.SaveDocument(stream, null);

        // Rewound so the PDF/A conversion reads the saved document from its start.
        stream.Seek(0, SeekOrigin.Begin);

        await using var pdfA1aStream = new MemoryStream();
        var asposePdfVersion = typeof(Aspose.Pdf.Document).Assembly.GetName().Version;
        // The generated document is always converted, unlike the attachments, which are converted
        // only when the PDF/A check fails.
        PdfUtilities.ConvertToPdfA(stream, pdfA1aStream, App.ClientDbSettings.DefaultPdfFormat,
            SupportedPdfFormat.PdfA1a, "Priletra.life - Seltania GmbH",
            $"Priletra.life Version {App.Info.Version}; Aspose {asposePdfVersion}");

        // CreateVorlagenManagerVorlageAsync always passes false, so the result is stored rather
        // than previewed.
        if (!preview)
        {
            await UpdateAghFormularAsync(pdfA1aStream, new ZeitraumType(tm.ReferencePeriodBegin, tm.ReferencePeriodEnd), remoteTemplate.Name);
        }
        else
        {
            ShowPreview(pdfA1aStream, remoteTemplate.Name);
        }
    }

    void ShowPreview(MemoryStream stream, string templateName)
    {
        // The random GUID in the name keeps one preview file from clashing with another.
        Dialog.ShowPdfPreview(stream, $"{templateName} {Guid.NewGuid():N}.pdf");
    }

    /// <summary>
    /// Stores the PDF as the template name, a space and the current date as yyyyMMdd. If the
    /// requirement has no form record, one is created for AuftragID and linked to it. The record is
    /// then pointed at the new document, marked Erstellt and given the period and name before being
    /// saved.
    /// </summary>
    async Task UpdateAghFormularAsync(MemoryStream stream, ZeitraumType referenzZeitraum, string templateName)
    {
        // The selection is captured before the await, so a selection change during saving does not
        // redirect the updates.
        var relevantItem = SelectedItem;
        var fileName = $"{templateName} {DateTime.Now:yyyyMMdd}.pdf";
        var fileEntry = Library.DirectoryRootTreeNode.CreateFile(stream, fileName);

        var formular = relevantItem.AnforderungAGH.Formular;
        if (formular == null)
        {
            // Formular für AGH-Bericht erstellen
            formular = new data.EntityClasses.Formulare()
            {
                AuftragID = AuftragID
            };
            Parent.db.Formulare.Add(formular);

            relevantItem.AnforderungAGH.Formular = formular;
        }

        // Throws if CreateFile returned another entry type or one without an ID.
        formular.DokumentID = ((OnlineDirectoryEntryFile)fileEntry).ID.Value;
        formular.Status = (int)Raldero.Types.Enums.FormularStatus.Erstellt;
        formular.Referenzzeitraum = referenzZeitraum;
        formular.Bezeichnung = templateName;

        // A single save persists the new record, if any, together with all the field updates.
        await Parent.db.SaveChangesAsync();

        // The entry is updated only after the save has succeeded, so it reflects persisted values.
        relevantItem.OriginalItem = formular;
        relevantItem.DokumentId = formular.DokumentID;
        relevantItem.Refresh();
    }

    void OpenCustomPage(PageConfiguration pageConfig)
    {
        // If the report was already sent, the page opens locked and shows this reason.
        var isLocked = SelectedItem.IsAghBerichtGesendet;
        var lockMsg = "aufgrund des bereits gesendeten Berichts";

        NavigationProvider.NavigateToPage<CustomPage>(pageConfig.PageTitle, Priletra.Navigator.PageManager.NewTabOption.InActiveTab, pageConfig, CustomPageReferenceId,
            isLocked, lockMsg);
    }

    /// <summary>
    /// Follows the same lookup as CreateAghBerichtAsync but opens the custom page for editing
    /// instead of building a report. Exceptions are not caught here; only the busy message is
    /// cleared before they reach the caller.
    /// </summary>
    async public Task StartEditBerichtDataAsync()
    {
        SetBusy("Formular wird geöffnet...");
        try
        {

        var rtm = App.Host.Services.GetService<RemoteTemplateManager>();
        var berichtTyp = (AGHBerichtTyp)SelectedItem.AnforderungAGH.Berichttyp;
        var remoteTemplateCustomPage = await rtm.GetEigeneSeiteAghBerichtVorlageAsync(berichtTyp);
        if (remoteTemplateCustomPage != null)
        {
            var customPageModel = await GetRemoteCustomPageModel(rtm, remoteTemplateCustomPage);
            OpenCustomPage(customPageModel.DbEntry);
        }
        else
        {
            throw new InvalidOperationException("Formular für die Erstellung des AGH-Berichts wurde nicht gefunden.");
        }

        }
        finally
        {
            ClearBusy();
        }
    }

    async Task<CustomPageModel> GetRemoteCustomPageModel(RemoteTemplateManager rtm, RemoteTemplateViewModel remoteTemplateCustomPage)
    {
        var customPage = await rtm.PrepareLocalCustomPage(remoteTemplateCustomPage);
        // Presetting the reference makes the prepared page work on the selected requirement's
        // data.
        customPage.PresetReferenceId = CustomPageReferenceId;
        return customPage;
    }
}

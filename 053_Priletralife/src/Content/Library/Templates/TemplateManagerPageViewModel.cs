/*
 * Lists the stored templates of an internal document library and lets the user open, add,
 * duplicate, delete, import, export and edit them in an Excel, Word or PDF editor. Selecting a
 * template through SelectedItem is the central path: ThisPropertyChanged moves the change handler
 * to the new item, unloads the old document and calls OpenFile, which loads the file entry and
 * builds a matching template document in Doc through InitializeTemplateDocument. String-argument
 * relay commands map toolbar actions onto the operations, and their CanExecute methods mostly
 * depend on SelectedItem and Doc. For data previews, a Tokenizer is filled with the reference
 * date, period and context IDs of the active person, registration, order and user. Editor controls
 * of the content grid register themselves through UI-element properties so that selected cell
 * ranges can be written back into the edit form.
 */
using DevExpress.Mvvm;
using DevExpress.Spreadsheet;
using DevExpress.Xpf.Spreadsheet;
using Microsoft.WindowsAPICodePack.Dialogs;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.Messages;
using Raldero.Tokens;
using Raldero.Types.Enums;
using Priletra.life.Documents;
using Priletra.life.Managers.FileSystem;
using Priletra.life.Managers.RemoteTemplates.ViewModels;
using Priletra.life.Content.Allgemein.TokenizerControls;
using Priletra.life.Content.Books2.DataProviders;
using Priletra.life.Content.Library.Templates.Services;
using Priletra.life.Content.Library.Vorlagenverwaltung;
using Priletra.life.Content.Library.Vorlagenverwaltung.TemplateDocs;
using TemplateDocs = Priletra.life.Content.Library.Vorlagenverwaltung.TemplateDocs;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Editors;
using Raldero.Components.Extensions;
using Raldero.Infrastructure;
using Priletra.life.Identity;
using Priletra.life.Managers.Descriptions;

namespace Priletra.life.Content.Library.Templates
{
    /// <summary>
    /// Holds one current template document in Doc at a time, and many members dereference Doc or
    /// SelectedItem directly, so most operations assume a template has been opened first.
    /// </summary>
    public class TemplateManagerPageViewModel : ListDataItemsViewModel<TemplateViewModel>, ISupportsTokenizerReference
    {
        #region Attributes

        /// <summary>
        /// Tokenizer built by the last PREVIEW run; REFRESH reuses it so the preview keeps the same
        /// context, and it is cleared when a refresh finds the preview switched off.
        /// </summary>
        private Tokenizer cachedTokenizer;

        /// <summary>
        /// Dialog buttons shared by the open-template and upload dialogs; OpenTemplateByDialog
        /// compares the returned command's Id against MessageResult.OK.
        /// </summary>
        internal UICommand OkDialogCommand;
        internal UICommand CancelDialogCommand;
        /// <summary>
        /// Save button used only by the sign mapping dialog.
        /// </summary>
        internal UICommand SingMappingOkDialogCommand;

        /// <summary>
        /// Set by the content command before a new grid row is added: true for ADD-COPY, false for
        /// ADD; it is internal so code outside this class can read which add mode started the edit
        /// form.
        /// </summary>
        internal bool AddModeDuplicate;

        /// <summary>
        /// Current Excel, Word or PDF template document; replaced on every OpenFile and read
        /// through the xDoc, wDoc and pDoc casts.
        /// </summary>
        private ITemplateDocument Doc;
        /// <summary>
        /// Backing field for the lazily created Library property; do not use it directly, since it
        /// stays null until Library is first read.
        /// </summary>
        private OnlineDokumentenBibliothek library;

        /// <summary>
        /// Item whose PropertyChanged event is currently subscribed; kept so the handler can be
        /// removed from exactly that instance when the selection moves on.
        /// </summary>
        private TemplateViewModel LastSelectedItem;

        /// <summary>
        /// Password used both to encrypt export archives in CreateExportableArchive and to decrypt
        /// them in StartImportTemplate, so both sides must use the same value.
        /// </summary>
        private const string ZipSecKey = "<zip-package-key>";

        #endregion Attributes

        #region Commands

        #region TemplateCommand

        /// <summary>
        /// Single command for the template toolbar; the string argument chooses the action in
        /// TemplateCommandCanExecute and TemplateCommandExecuted.
        /// </summary>
        public RelayCommand<string> TemplateCommand { get; set; }

        /// <summary>
        /// Actions that work on the current template need SelectedItem; OPEN, ADD and IMPORT are
        /// always enabled, and unknown arguments are disabled.
        /// </summary>
        private bool TemplateCommandCanExecute(string Arguments)
        {
            switch (Arguments)
            {
                case "OPEN":
                    return true;
                case "CHANGE":
                    return SelectedItem != null;
                case "ADD":
                    return true;
                case "DUPLICATE":
                    return SelectedItem != null;
                case "DEL":
                    return SelectedItem != null;
                case "IMPORT":
                    return true;
                case "EXPORT":
                    return SelectedItem != null;
                case "UPLOAD":
                    // Publishing is offered only when the current user's database is one of the
                    // two kinds checked on IdentityManager.User.
                    return SelectedItem != null && (IdentityManager.User.IsSeltaniaCrmDb || IdentityManager.User.IsSeltaniaDevDb);
                case "SignMapping":
                    // Usage is a flag set, so each test masks one flag; for example Usage =
                    // AwListe | X passes because masking with AwListe gives AwListe again, and a
                    // null Usage counts as no flags.
                    return SelectedItem != null && ((SelectedItem.Usage.GetValueOrDefault() & TemplateUsageType.AwListe) == TemplateUsageType.AwListe ||
                           (SelectedItem.Usage.GetValueOrDefault() & TemplateUsageType.AwListeGefiltert) == TemplateUsageType.AwListeGefiltert);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Before any action that changes or replaces the selection, the selected template is saved
        /// first so pending edits are not lost when OpenFile later reloads the document.
        /// </summary>
        private void TemplateCommandExecuted(string Arguments)
        {
            switch (Arguments)
            {
                case "OPEN":
                    SaveSelectedTemplate();
                    OpenTemplate();
                    break;
                case "CHANGE":
                    SaveSelectedTemplate();
                    ChangeTemplateDocument();
                    break;
                case "ADD":
                    SaveSelectedTemplate();
                    AddTemplate();
                    break;
                case "DUPLICATE":
                    // Neue Vorlage mit gewählter Vorlagenquelle inklusive Formular-Einstellungen erstellen und laden
                    SaveSelectedTemplate();
                    // The copy gets the source's name plus " (Kopie)"; CreateNewItem then selects
                    // it, which opens the copy in the editor.
                    SaveAsSelectedTemplate(SelectedItem, $"{SelectedItem.Bezeichnung} (Kopie)");
                    break;
                case "DEL":
                    DelTemplate();
                    break;
                case "SignMapping":
                    StartSignMapping();
                    break;
                case "IMPORT":
                    SaveSelectedTemplate();
                    StartImportTemplate();
                    break;
                case "EXPORT":
                    SaveSelectedTemplate();
                    StartExportTemplate();
                    break;
                case "UPLOAD":
                    StartUploadTemplateDialog();
                    break;
            }
        }

        /// <summary>
        /// Passes both the source template file and its description file, so CreateNewItem treats
        /// this as a duplicate: it writes a new description copy but keeps the same template
        /// document file.
        /// </summary>
        private void SaveAsSelectedTemplate(TemplateViewModel sourceItem, String neueBezeichnung)
        {
            CreateNewItem(sourceItem.TemplateEntryFile, sourceItem.DescriptionEntryFile, neueBezeichnung, sourceItem.Usage);

            Msg.Show("Vorlagenmanager", "Kopie gespeichert", $"Eine Kopie mit der Bezeichnung \"{neueBezeichnung}\" wurde erstellt und geladen.<br/>Ändern Sie zuerst die Bezeichnung ab und nehmen Sie dann die gewünschten Anpassungen vor.");
        }

        #endregion TemplateCommand

        #region SheetCommand

        public RelayCommand<string> SheetCommand { get; set; }

        /// <summary>
        /// Every sheet action needs a loaded document with a UI; REFRESH also needs the data
        /// preview to be active.
        /// </summary>
        private bool SheetCommandCanExecute(String Arguments)
        {
            bool isPresent;
            switch (Arguments)
            {
                case "PREVIEW":
                    isPresent = Doc?.HasDocumentUi ?? false;
                    break;
                case "REFRESH":
                    isPresent = DataPreviewActive && (Doc?.HasDocumentUi ?? false);
                    break;
                case "Zoom":
                    isPresent = Doc?.HasDocumentUi ?? false;
                    break;
                case "ZoomReset":
                    isPresent = Doc?.HasDocumentUi ?? false;
                    break;
                case "ZoomSelection":
                    isPresent = Doc?.HasDocumentUi ?? false;
                    break;
                case "DisplayEditBar":
                    isPresent = Doc?.HasDocumentUi ?? false;
                    break;
                case "SaveTemplate":
                    isPresent = Doc?.HasDocumentUi ?? false;
                    break;
                default:
                    isPresent = false;
                    break;
            }

            return isPresent;
        }

        /// <summary>
        /// async void, because it is a command handler; exceptions from the awaited preview update
        /// are not returned to the caller.
        /// </summary>
        private async void SheetCommandExecuted(String Arguments)
        {
            switch (Arguments)
            {
                case "PREVIEW":
                    // DataPreviewActive is read here as the new toggle state: when on, a fresh
                    // tokenizer is built and cached; when off, reloading the template shows the
                    // plain document again.
                    if (DataPreviewActive)
                    {
                        await Doc.UpdateDataPreview(new TemplateDataSettings
                        {
                            AutoDetectActiveSheet = true,
                            PredefinedTokenizer = cachedTokenizer = CreateReferenceTokenizer()
                        });
                    }
                    else
                    {
                        ReloadTemplate();
                    }

                    break;
                // OpenFile resets DataPreviewActive through ResetCommonSettings, so the flag is
                // saved before the reload and restored after it.
                case "REFRESH":
                    Boolean pr = DataPreviewActive;
                    ReloadTemplate();
                    DataPreviewActive = pr;
                    if (DataPreviewActive)
                    {
                        // Reuses the cached tokenizer when there is one; a tokenizer built here as
                        // a fallback is not stored in cachedTokenizer.
                        await Doc.UpdateDataPreview(new TemplateDataSettings
                        {
                            AutoDetectActiveSheet = true,
                            PredefinedTokenizer = cachedTokenizer ?? CreateReferenceTokenizer()
                        });
                    }
                    else
                    {
                        cachedTokenizer = null;
                    }

                    break;
                case "Zoom":
                    ZoomByDialog();
                    break;
                case "ZoomReset":
                    ZoomReset();
                    break;
                case "ZoomSelection":
                    ZoomToSelection();
                    break;

                case "SaveTemplate":
                    StartSaveTemplate();
                    break;
            }
        }

        /// <summary>
        /// Builds a tokenizer for a given reference object and type. A preloaded custom page is put
        /// into the tokenizer's page cache only for ReferenceType.Seite with a string Id, which is
        /// used as the cache key.
        /// </summary>
        internal Tokenizer CreateReferenceTokenizer(Object Id, ReferenceType Type, Priletra.life.Configurator.CustomPageModel PreloadedCustomPage = null)
        {
            var rv = new Tokenizer(Id, Type);

            if (PreloadedCustomPage != null)
            {
                if (Type == ReferenceType.Seite)
                {
                    if (Id is string pageName)
                    {
                        rv.CustomPageCache.Add(pageName, PreloadedCustomPage);
                    }
                }
            }

            // Context values from this view model and the active records are added after
            // construction, so they are present for any reference type.
            ApplyReferences(rv, this);

            return rv;
        }

        /// <summary>
        /// Tokenizer used for previews: no explicit reference object, only the values applied from
        /// this view model.
        /// </summary>
        internal Tokenizer CreateReferenceTokenizer()
        {
            var rv = new Tokenizer();
            ApplyReferences(rv, this);
            return rv;
        }

        /// <summary>
        /// Context values read from the main module for the preview; each is null when nothing of
        /// that kind is active.
        /// </summary>
        public int? ActivePersonId => MainModule.TeilnehmerOperations?.Active?.ID;

        public DateTime? ActivePersonBirthday => MainModule.TeilnehmerOperations?.Active?.Data.Geburtsdatum;

        public int? ActiveTeilnahmeId => MainModule.TeilnehmerOperations?.GetActiveRegistration()?.ID;

        public int? ActiveAuftragId => AuftragContainer.AktivAuftrag?.ID;

        public int? ActiveUserId => MainModule.ActUser.UserId;

        /// <summary>
        /// Copies date, birthday and period from the reference, then stores its ID under its type.
        /// Each active record ID (person, registration, order, user) is added unless the reference
        /// type already names that kind, so an explicit reference always wins over the active one.
        /// Example: ReferenceType Person with ReferenceId 42 gives ContextIds[Person] = 42 and the
        /// active person is skipped; the other active IDs are added.
        /// </summary>
        private void ApplyReferences(Tokenizer tokenizer, ISupportsTokenizerReference reference)
        {
            tokenizer.SetReferenceDate(reference.ReferenceDate);
            tokenizer.SetReferenceBirthday(reference.ReferenceBirthday);
            tokenizer.SetReferencePeriod(reference.ReferencePeriodBegin, reference.ReferencePeriodEnd);

            // The pattern is true for any non-null, non-zero ID that is not a blank string; for
            // example ReferenceId "  " goes to the else branch.
            if (reference.ReferenceId is not (null or 0) && !(reference.ReferenceId is string ReferenceIdAsString && string.IsNullOrWhiteSpace(ReferenceIdAsString)))
            {
                // A set ReferenceId is stored under the current ReferenceType; 0 and blank strings count as no ID.
                tokenizer.ContextIds.AddOrUpdate(reference.ReferenceType, reference.ReferenceId);
            }
            else
            {
                // Writes back to the reference itself, which for this class is this view model;
                // with the type set to None, every following block may add its active ID. Example:
                // ReferenceId 0 with type Person becomes None, so the active person ID is added.
                reference.ReferenceType = ReferenceType.None;
            }

            if (reference.ReferenceType != ReferenceType.Person)
            {
                if (ActivePersonId != null)
                {
                    tokenizer.ContextIds.AddOrUpdate(ReferenceType.Person, ActivePersonId.Value);
                }
            }

            // The active person's birthday replaces the reference birthday set above whenever one
            // is known.
            if (ActivePersonBirthday != null)
            {
                tokenizer.SetReferenceBirthday(ActivePersonBirthday.Value);
            }

            if (reference.ReferenceType != ReferenceType.Teilnahme)
            {
                if (ActiveTeilnahmeId != null)
                {
                    tokenizer.ContextIds.AddOrUpdate(ReferenceType.Teilnahme, ActiveTeilnahmeId.Value);
                }
            }

            if (reference.ReferenceType != ReferenceType.Auftrag)
            {
                if (ActiveAuftragId != null)
                {
                    tokenizer.ContextIds.AddOrUpdate(ReferenceType.Auftrag, ActiveAuftragId.Value);
                }
            }

            if (reference.ReferenceType != ReferenceType.Benutzer)
            {
                if (ActiveUserId != null)
                {
                    tokenizer.ContextIds.AddOrUpdate(ReferenceType.Benutzer, ActiveUserId.Value);
                }
            }
        }

        #endregion SheetCommand

        #region SelectionCommand

        public RelayCommand<string> SelectionCommand { get; set; }

        /// <summary>
        /// Every selection-mode action needs a selected template; the argument is not used.
        /// </summary>
        private bool SelectionCommandCanExecute(String Arguments)
        {
            return SelectedItem != null;
        }

        /// <summary>
        /// Toggles selection mode; while it is on, SelectionChanged writes the spreadsheet
        /// selection into the cell range editor instead of selecting content items.
        /// </summary>
        private void SelectionCommandExecuted(String Arguments)
        {
            if (IsInSelectionMode)
            {
                StopSelectionMode();
            }
            else
            {
                StartSelectionMode();
            }
        }

        #endregion SelectionCommand

        #region ContentCommand

        public RelayCommand<string> ContentCommand { get; set; }


        /// <summary>
        /// Reaches into the view, so View must be a TemplateManagerPage with its content grid
        /// created before any content command is used.
        /// </summary>
        private DevExpress.Xpf.Grid.TableViewCommands TableViewCommands => ((TemplateManagerPage)View).ContentItemsGridView.TableViewCommands;

        /// <summary>
        /// Each action is enabled only when the grid's own command is also executable; ADD needs a
        /// selected template, the others a selected content row.
        /// </summary>
        private bool ContentCommandCanExecute(String Arguments)
        {
            switch (Arguments)
            {
                case "ADD":
                    return SelectedItem != null ? TableViewCommands.AddNewRow.CanExecute(null) : false;
                case "ADD-COPY":
                    return SelectedItem?.SelectedContentItem != null ? TableViewCommands.AddNewRow.CanExecute(null) : false;
                case "DEL":
                    return SelectedItem?.SelectedContentItem != null ? TableViewCommands.DeleteSelectedRows.CanExecute(null) : false;
                case "EDIT":
                    return SelectedItem?.SelectedContentItem != null && TableViewCommands.ShowEditForm.CanExecute(null);
                default:
                    return false;
            }
        }

        private void ContentCommandExecuted(String Arguments)
        {
            switch (Arguments)
            {
                // Both add variants create a row and open the edit form at once; they differ only
                // in AddModeDuplicate, which must be set before the row is added.
                case "ADD":
                    AddModeDuplicate = false;
                    TableViewCommands.AddNewRow.Execute(null);
                    TableViewCommands.ShowEditForm.Execute(null);
                    break;

                case "ADD-COPY":
                    AddModeDuplicate = true;
                    TableViewCommands.AddNewRow.Execute(null);
                    TableViewCommands.ShowEditForm.Execute(null);
                    break;

                case "DEL":
                    TableViewCommands.DeleteSelectedRows.Execute(null);
                    break;

                case "EDIT":
                    TableViewCommands.ShowEditForm.Execute(null);
                    break;
            }
        }

        #endregion ContentCommand

        #endregion Commands

        public bool IsUserInitiatedTextSelection { get; set; } = true;

        /// <summary>
        /// Wires the four relay commands and the dialog buttons; the underscore in each caption
        /// marks the access key.
        /// </summary>
        public TemplateManagerPageViewModel() : base()
        {
            TemplateCommand = new RelayCommand<string>(TemplateCommandExecuted, TemplateCommandCanExecute);
            SheetCommand = new RelayCommand<string>(SheetCommandExecuted, SheetCommandCanExecute);
            SelectionCommand = new RelayCommand<string>(SelectionCommandExecuted, SelectionCommandCanExecute);
            ContentCommand = new RelayCommand<string>(ContentCommandExecuted, ContentCommandCanExecute);

            OkDialogCommand = new UICommand { Id = MessageResult.OK, Caption = "Über_nehmen", IsCancel = false, IsDefault = true };
            CancelDialogCommand = new UICommand { Id = MessageResult.Cancel, Caption = "Abbre_chen", IsCancel = true, IsDefault = false };

            SingMappingOkDialogCommand = new UICommand { Id = MessageResult.OK, Caption = "Spei_chern", IsCancel = false, IsDefault = true };

            // Subscribing to its own PropertyChanged is how a SelectedItem change reaches
            // ThisPropertyChanged and loads the document.
            PropertyChanged += ThisPropertyChanged;
        }

        /// <summary>
        /// ServerMode is set to true here regardless of the passed flag; AllowTemplateUsage
        /// restricts which templates the lists and dialogs show.
        /// </summary>
        public TemplateManagerPageViewModel(Boolean Servermode, TemplateUsageType UsageType) : this()
        {
            ServerMode = true;
            AllowTemplateUsage = UsageType;
        }

        /// <summary>
        /// Opens one template by library ID without the list page. Throws when the ID is unknown,
        /// and throws after loading when the template's usage tags do not include every flag of
        /// UsageType.
        /// </summary>
        public TemplateManagerPageViewModel(Int32 templateId, TemplateUsageType UsageType) : this()
        {
            ServerMode = true;
            AllowTemplateUsage = UsageType;

            var templateEntry = OnlineDokumentenBibliothek.GetStandaloneFileByID(templateId);
            if (templateEntry == null)
            {
                throw new InvalidOperationException($"Die Vorlagen-Id {templateId} existiert nicht mehr in diesem Datenbestand.");
            }

            // Combines the usage tags into one flag set: tags that map to no usage or to zero are
            // dropped, and the rest are OR-ed starting from Ungenutzt. Example: tags for AwListe
            // and AwListeGefiltert give AwListe | AwListeGefiltert.
            var templateUsages = templateEntry.Tags.Where(t => t != null)
                                                   .Select(TemplateViewModel.TagToUsageType)
                                                   .OfType<TemplateUsageType>()
                                                   .Where(x => x > 0)
                                                   .Aggregate(TemplateUsageType.Ungenutzt, (TemplateUsageType Current, TemplateUsageType Item) => Current | Item);

            // Load properties by id not by binding.
            var item = new TemplateViewModel(templateEntry)
            {
                TemplateID = templateId
            };

            // Settings are loaded before the item is selected, because selecting it triggers
            // OpenFile, which reads the item's type and content.
            item.LoadSettings();

            SelectedItem = item;

            // HasFlag needs all bits of AllowTemplateUsage; if AllowTemplateUsage is Ungenutzt,
            // the check always passes.
            if (!templateUsages.HasFlag(AllowTemplateUsage))
            {
                throw new ArgumentException("Die Vorlage ist nicht für das Einsatzszenario \"" + EnumHelper<TemplateUsageType>.GetDisplayName(UsageType) + "\" geeignet");
            }
        }

        /// <summary>
        /// async void message handler: the list is cleared at once, and the wait cursor is shown
        /// only until LoadDataAsync finishes.
        /// </summary>
        public override async void LoadData(LoadEventMessage data)
        {
            Items.Clear();
            Mouse.OverrideCursor = System.Windows.Input.Cursors.AppStarting;

            // Daten vom Server laden
            await LoadDataAsync();

            Mouse.OverrideCursor = null;
        }

        #region Reactive properties

        #region Documents

        /// <summary>
        /// Typed views of Doc; each is null when Doc is another document type, and the Excel-only
        /// code uses xDoc.
        /// </summary>
        private TemplateDocs.ExcelTemplateDocument xDoc => Doc as TemplateDocs.ExcelTemplateDocument;
        private TemplateDocs.WordTemplateDocument wDoc => Doc as TemplateDocs.WordTemplateDocument;
        private TemplateDocs.PdfTemplateDocument pDoc => Doc as TemplateDocs.PdfTemplateDocument;

        /// <summary>
        /// Gets the document source to establish a reference between the DoucmentsSource-property of the SpreadsheetControl and the DocumentsSource-property of the current DocumentManager.
        /// </summary>
        public object DocumentSource => Doc switch
        {
            TemplateDocs.ExcelTemplateDocument exceltd => exceltd.DocumentSource,
            TemplateDocs.WordTemplateDocument wordtd => wordtd.DocumentSource,
            TemplateDocs.PdfTemplateDocument pdftd => pdftd.DocumentSource,
            _ => null
        };

        /// <summary>
        /// Gets the document source to establish a reference between the DoucmentsSource-property of the SpreadsheetControl from an Excel template and the DocumentsSource-property of the current DocumentManager.
        /// </summary>
        public object DocumentSourceExcel => (Doc as TemplateDocs.ExcelTemplateDocument)?.DocumentSource;
        /// <summary>
        /// Gets the document source to establish a reference between the DoucmentsSource-property of the RichEditControl from a Word template and the DocumentsSource-property of the current DocumentManager.
        /// </summary>
        public object DocumentSourceWord => (Doc as TemplateDocs.WordTemplateDocument)?.DocumentSource;
        /// <summary>
        /// Gets the document source to establish a reference between the DoucmentsSource-property of the PdfViewerControl from a Word template and the DocumentsSource-property of the current DocumentManager.
        /// </summary>
        public object DocumentSourcePdf => (Doc as TemplateDocs.PdfTemplateDocument)?.DocumentSource;

        /// <summary>
        /// Initialized the TemplateDocument with the content of the given template and its specific template document.
        /// </summary>
        /// <param name="templateItem">The TemplateViewModel where the <see cref="TemplateViewModel.Usage"/>-Property of the following TemplateDocument determines the specific template document to use.</param>
        /// <param name="DataStream">The content of the template to load.</param>
        /// <param name="isReload">Flag that determines whether the document is a reload and no design change happened.</param>
        internal void InitializeTemplateDocument(TemplateViewModel templateItem, Stream DataStream, bool isReload = false)
        {
            // The document class follows the template type; any other type throws before Doc is
            // touched, so the previous document stays in place.
            TemplateDocumentBase doc = templateItem.Type switch
            {
                TemplateType.Excel => new TemplateDocs.ExcelTemplateDocument(ServerMode, templateItem, this),
                TemplateType.Pdf => new TemplateDocs.PdfTemplateDocument(ServerMode, templateItem, this),
                TemplateType.Word => new TemplateDocs.WordTemplateDocument(ServerMode, templateItem, this),
                _ => throw new ArgumentOutOfRangeException(),
            };

            // Uses the same UI for better document experience - visible changes have been made on template change
            // This is only a visual adaption. The real internal loaded in the new template document is not the control.
            if (Doc != null && !isReload && Doc.GetType() == doc.GetType())
            {
                // The previous control is reused only when both documents have the same class and
                // this is not a second load after unsupported controls were found.
                doc.SetUiControl(((TemplateDocs.TemplateDocumentBase)Doc).UiControl);
            }

            // Doc must be replaced before LoadDocument and the change notifications, because the
            // DocumentSource properties read Doc.
            Doc = doc;
            Doc.LoadDocument(DataStream);
            // Update View
            Changed("DocumentSource");
            // Besides the general DocumentSource, only the property of the current type is raised;
            // the others keep their old binding values.
            switch (templateItem.Type)
            {
                case TemplateType.Excel:
                    Changed("DocumentSourceExcel");
                    break;
                case TemplateType.Word:
                    Changed("DocumentSourceWord");
                    break;
                case TemplateType.Pdf:
                    Changed("DocumentSourcePdf");
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }


        /// <summary>
        /// Builds the list for the open dialog: items from the "Importierte Vorlagen" directory are
        /// left out, and a group entry is inserted before the first item of each parent directory.
        /// Example: A (parent 5), B (parent 7), C (parent 5) gives Group 5, A, Group 7, B, C.
        /// </summary>
        internal List<TemplateViewModel> PrepareSelectableTemplates()
        {
            var items = new List<TemplateViewModel>();

            // ToArray takes a snapshot, so the loop does not enumerate the live Items collection.
            foreach (var Item in Items.Where(x => x.OriginalItem.ParentTreeNode.Title != "Importierte Vorlagen").ToArray())
            {
                // Only group entries are compared, so a group is added once per parent ID.
                if (items.OfType<TemplateGroupViewModel>().All(x => x.ID != Item.ParentID))
                {
                    items.Add(new TemplateGroupViewModel { ID = Item.ParentID, ParentID = Item.OriginalItem.ParentTreeNode.Parent.ID, Bezeichnung = Item.OriginalItem.ParentTreeNode.Title });
                }

                items.Add(Item);
            }

            return items.ToList();
        }

        #endregion Documents

        /// <summary>
        /// Created on first use with a fixed library name and kind; GetTemplates, OpenFile,
        /// CreateNewItem and the directory helpers all share this instance.
        /// </summary>
        private OnlineDokumentenBibliothek Library => library ?? (library = new OnlineDokumentenBibliothek("TemplateManager", MainModule.DbConnectionString, "[intern] TemplateProfiles_(Vorlagen-Manager)", InterneBibliotheksarten.TemplateProfiles));

        /// <summary>
        /// Adds one TemplateViewModel per file that passes the usage filter; the busy indicator
        /// stays until all items are added.
        /// </summary>
        public async Task LoadDataAsync()
        {
            SetBusy("Vorlagen werden abgerufen...");

            var templates = await GetTemplates(AllowTemplateUsage);

            foreach (var Item in templates)
            {
                Items.Add(new TemplateViewModel(Item));
            }

            ClearBusy();
        }

        /// <summary>
        /// Collects files from every child directory of the library root, then filters them by
        /// template type and usage tags.
        /// </summary>
        private async Task<IEnumerable<OnlineDirectoryEntryFile>> GetTemplates(TemplateUsageType TemplateUsage, TemplateType? RestrictTemplateType = null)
        {
            // Awaiting a completed task does not yield, so the whole method runs synchronously on
            // the caller's thread.
            await Task.CompletedTask;

            var dirs = Library.DirectoryRootTreeNode.GetChildDirectorys().Select(x => x.TreeNode).ToArray();
            var list = Library.GetFileList(dirs, false).OfType<OnlineDirectoryEntryFile>();

            // Regular users never see locked or obsolete templates; client admins and support get
            // Ungenutzt, which excludes nothing.
            var notAllowedFlag = TemplateUsageType.Gesperrt | TemplateUsageType.Obsolet;
            if (IdentityManager.User.IsClientAdmin || IdentityManager.User.IsSeltaniaSupport)
            {
                notAllowedFlag = TemplateUsageType.Ungenutzt;
            }

            if (RestrictTemplateType != null)
            {
                // With an Excel restriction, files without any type tag also count as Excel;
                // otherwise a file needs a tag of the requested type.
                list = list.Where(f => RestrictTemplateType == TemplateType.Excel && !f.Tags.Select(TemplateViewModel.TagToTemplateType).Any(x => x != null) ||
                        f.Tags.Select(TemplateViewModel.TagToTemplateType).Any(t => t == RestrictTemplateType)
                   ).ToArray();
            }

            // Ungenutzt means no usage restriction, so every file passes; for other values a file
            // needs at least one usage tag within the requested flags.
            if (TemplateUsage == TemplateUsageType.Ungenutzt)
            {
                return list.ToArray();
            }
            else
            {
                // A file is kept if any of its usage tags lies within the requested flags and
                // none of them is Gesperrt or Obsolet (each usage tag holds one flag). Admins and
                // support set notAllowedFlag to Ungenutzt, which disables the exclusion.
                return list.Where(f => f.Tags.Where(t => t != null).Select(TemplateViewModel.TagToUsageType).OfType<TemplateUsageType>().ToArray() is var usages
                    && usages.Any(t => TemplateUsage.HasFlag(t)) && !usages.Any(t => (t & notAllowedFlag) != TemplateUsageType.Ungenutzt)).ToArray();
            }
        }

        /// <summary>
        /// Reacts only to SelectedItem changes: the handler moves from the old item to the new one,
        /// the document is reloaded, and the dependent properties are raised. A null selection only
        /// detaches the handler and raises notifications, leaving the document as it is.
        /// </summary>
        private void ThisPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(SelectedItem))
            {
                if (LastSelectedItem != null)
                {
                    LastSelectedItem.PropertyChanged -= SelectedItemPropertyChanged;
                }

                LastSelectedItem = SelectedItem;

                if (LastSelectedItem != null)
                {
                    LastSelectedItem.PropertyChanged += SelectedItemPropertyChanged;
                    // The old document is unloaded before the new one opens; CloseFile works on
                    // Doc and does not use its parameter.
                    CloseFile(SelectedItem);
                    OpenFile(SelectedItem);
                }

                SelectedItemChanged();
            }
        }

        /// <summary>
        /// UnloadDocument runs before ResetDocumentSource; with no document, both calls are
        /// skipped.
        /// </summary>
        private void CloseFile(TemplateViewModel TemplateItem)
        {
            Doc?.UnloadDocument();
            Doc?.ResetDocumentSource();
        }

        [SuppressMessage("Style", "IDE0060:Nicht verwendete Parameter entfernen", Justification = "<Ausstehend>")]
        private void SelectedItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Moves the spreadsheet to the content item picked in the grid. An item without a cell
            // selection gets one from its FirstCellRange: a reference with "!" is parsed against
            // the whole workbook, one without it against the active sheet.
            if (e.PropertyName == nameof(TemplateViewModel.SelectedContentItem))
            {
                var item = SelectedItem.SelectedContentItem;
                if (item == null)
                {
                    return;
                }

                item.ContentTypeChanged();

                var firstCell = item.FirstCellRange;

                if (item.Selection == null && !string.IsNullOrEmpty(firstCell))
                {
                    // Excel only
                    if (firstCell.Contains("!"))
                    {
                        // Parse errors are ignored, so an unreadable sheet reference just leaves
                        // the item without a selection.
                        try
                        {
                            if (xDoc.SpreadSheet != null)
                            {
                                item.Selection = xDoc.SpreadSheet.Document.Range.Parse(firstCell);
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    else
                    {
                        var worksheet = xDoc.SpreadSheet?.ActiveSheet as Worksheet;
                        if (worksheet != null)
                        {
                            item.Selection = worksheet[firstCell];
                        }
                    }
                }


                // The sheet is activated only when the selection's worksheet belongs to the loaded
                // workbook, for example not when it came from a document loaded earlier.
                if (item.Selection != null)
                {
                    if (xDoc.SpreadSheet?.Document.Worksheets.Contains((Worksheet)item.Selection.Worksheet) == true)
                    {
                        xDoc.SpreadSheet.Document.Worksheets.ActiveWorksheet = item.Selection.Worksheet;
                        try
                        {
                            // Setting Selection runs SelectionChanged, which may select a
                            // dependent content item or update the cell range editor.
                            Selection = item.Selection;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads the template file entry when needed, then builds the template document from its
        /// stream. Any load error ends with a message and skips building the document, but the busy
        /// indicator is still cleared.
        /// </summary>
        private void OpenFile(TemplateViewModel TemplateItem)
        {
            SetBusy("Die Vorlage wird geladen...");

            // Preview state and the cell selections of all content items are cleared, since they
            // refer to the previous document.
            Doc?.ResetDocumentSource();
            ResetCommonSettings();
            ResetSelections();

            var templateReadError = false;

            // Wenn noch nicht geladen, lade jetzt die Vorlagendatei
            if (!TemplateItem.IsTemplateFileLoaded)
            {
                // An incompatible page definition and any other load error get different messages;
                // both set templateReadError so no document is built.
                try
                {
                    TemplateItem.LoadTemplateFileEntry(Library);
                }
                catch (Configurator.PageNotCompatibleException ex)
                {
                    templateReadError = true;
                    ClearBusy();
                    Msg.Show("Vorlagenmanager", "Dokument nicht geladen", $"Die Vorlagendefinition (Id: {TemplateItem.ID}) konnte nicht geladen werden.<br/>Evtl. wurde sie mit einer neueren Version von Priletra.life erstellt oder bearbeitet.<br/><br/>Fehlermeldung:<br/>{ex.Message}<br/><br/>Aufschluss über die Ursache kann auch die Fehleranalyse geben.", ex);
                    Doc?.ResetDocumentSource();
                }
                catch (Exception ex)
                {
                    templateReadError = true;
                    ClearBusy();
                    Msg.Show("Vorlagenmanager", "Dokument nicht geladen", $"Das Dokument (Id: {TemplateItem.TemplateID}) zur Vorlage konnte nicht geladen werden.<br/>Evtl. wurde es aus der Bibliothek gelöscht.<br/>Aufschluss kann die Fehleranalyse geben.", ex);
                    Doc?.ResetDocumentSource();
                }
            }

            // Create ViewModel from file
            if (!templateReadError)
            {
                // At most two passes: the first builds the document normally; if it reports
                // unsupported controls, a second pass reloads it with isReload true, so no earlier
                // UI control is reused.
                var tries = 0;
                Boolean containsInvalidControl = false;
                while (tries == 0 || (tries == 1 && containsInvalidControl))
                {
                    var stream = TemplateItem.GetStream();
                    stream.Position = 0;
                    // GetStream is called on each pass and rewound, because the first pass may
                    // have read the stream to its end.
                    InitializeTemplateDocument(TemplateItem, stream, (tries > 0));
                    containsInvalidControl = Doc?.CheckForUnsupportedControls() ?? false;
                    Doc?.FixContentTypes();

                    tries++;
                };
            }

            // Raised so the list of unsupported elements is read again from the newly loaded item.
            Changed("References");
            ClearBusy();
        }

        private void ResetCommonSettings()
        {
            DataPreviewActive = false;
        }

        /// <summary>
        /// Clears the cell selection of each content item of the current template; does nothing
        /// when there is no template or no content list.
        /// </summary>
        internal void ResetSelections()
        {
            if (SelectedItem?.ContentItems != null)
            {
                foreach (var item in SelectedItem.ContentItems)
                {
                    item.Selection = null;
                }
            }
        }

        #region Default Interface Implementation for Messaging

        /// <summary>
        /// Message handlers that accept every load and save request; saving happens through the
        /// commands, not through these messages.
        /// </summary>
        public override bool LoadDataRequested(LoadEventMessage data)
        {
            return true;
        }

        public override bool SaveDataRequested(SaveEventMessage data)
        {
            return true;
        }

        public override bool SaveData(SaveEventMessage data)
        {
            return true;
        }


        #endregion

        #endregion

        #region Operations

        /// <summary>
        /// Reads an encrypted .qlx archive, stores its template and description as new library
        /// files, and creates and selects a new template item from them. Extraction errors are
        /// thrown again with a user-facing message, except ArgumentException, which passes through
        /// unchanged.
        /// </summary>
        private void StartImportTemplate()
        {
            using var dialog = new CommonOpenFileDialog
            {
                Title = "Vorlage wählen",
                Multiselect = false,
                EnsureFileExists = true,
                EnsurePathExists = true,
                InitialDirectory = FileSystemManager.EnsurePath(App.Settings.LastOpenFolderPath, Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments))
            };

            dialog.Filters.Add(new CommonFileDialogFilter("Priletra.life-Vorlagen", "*.qlx"));
            dialog.Filters.Add(new CommonFileDialogFilter("Alle Dateien", "*.*"));

            if (dialog.ShowDialog() != CommonFileDialogResult.Ok)
            {
                return;
            }

            // The splash screen is shown before the archive is opened and only hidden on the
            // success path or for a wrong entry name.
            MainModule.ActivateSplashScreen("Datei wird gelesen...", true, true, SplashScreenPosition.CenterPage);

            Log.Info($"TemplateManager: Begin Import from {dialog.FileName}");
            Stream descriptionStream = new MemoryStream();
            Stream templateStream = null;
            string templateFileName = null;
            string descriptionFileName;
            try
            {
                var open = dialog.FileName;

                // Import and export share ZipSecKey; an archive written with another password
                // cannot be decrypted here.
                var loadOptions = new Aspose.Zip.ArchiveLoadOptions { DecryptionPassword = ZipSecKey };
                using (var archive = new Aspose.Zip.Archive(open, loadOptions))
                {
                    // Decomress description first
                    var descriptionEntry = archive.Entries.SingleOrDefault(e => e.Name.EndsWith(".Description"));
                    // SingleOrDefault also throws when more than one entry ends with
                    // ".Description"; that exception lands in the general catch below.
                    if (descriptionEntry == null)
                    {
                        throw new ArgumentException("Die Importdatei enthält keine Beschreibung. Dies kann vorkommen, wenn die Datei manipuliert oder mit einer Priletra.life-Version erstellt wurde, die nicht (mehr) kompatibel mit dieser Version ist. Wenden Sie sich ggfs. an Ihren Administrator oder den Support.");
                    }

                    descriptionEntry.Open().CopyTo(descriptionStream);
                    descriptionStream.Seek(0, SeekOrigin.Begin);

                    // The library file name is the entry name without ".Description"; for example
                    // "Bericht.Description" becomes "Bericht".
                    descriptionFileName = descriptionEntry.Name.Replace(".Description", "");

                    // Now find the template
                    foreach (var templateEntry in archive.Entries)
                    {
                        if (templateEntry != descriptionEntry)
                        {
                            // Template entries must end with "." plus a TemplateType name, as
                            // CreateExportableArchive writes them, for example "Bericht.Excel".
                            // The first non-description entry decides: a match is read, anything
                            // else aborts the import.
                            if (Enum.GetNames(typeof(TemplateType)).Any(t => templateEntry.Name.EndsWith("." + t)))
                            {
                                templateStream = new MemoryStream();
                                templateEntry.Open().CopyTo(templateStream);
                                templateStream.Position = 0;
                                templateFileName = templateEntry.Name;
                                break;
                            }
                            else
                            {
                                Log.Info("TemplateManager: Error Import - Wrong FileName in Header: '" + templateEntry.Name + "'");
                                MainModule.DeactivateSplashScreen();
                                throw new ArgumentException("Die Vorlage kann nicht eingelesen werden. Dies kann vorkommen, wenn die Datei manipuliert oder mit einer Priletra.life-Version erstellt wurde, die nicht (mehr) kompatibel mit dieser Version ist. Wenden Sie sich ggfs. an Ihren Administrator oder den Support.");
                            }
                        }
                    }
                }
            }
            catch (ArgumentException)
            {
                // Rethrown unchanged so the messages above reach the user without being wrapped as
                // a decompression error.
                throw;
            }
            catch (System.Security.SecurityException ex)
            {
                throw new Exception("Priletra.life hat keinen Zugriff auf die gewählte Datei.", ex);
            }
            catch (UnauthorizedAccessException ex)
            {
                throw new Exception("Priletra.life hat keinen Zugriff auf die gewählte Datei.", ex);
            }
            catch (PathTooLongException ex)
            {
                throw new Exception("Der Dateipfad, inklusive Laufwerks-, Netzwerk- und Verzeichnisnamen ist zu lang. Verschieben Sie die Datei an einen anderen Speicherort und versuchen Sie den Import erneut.", ex);
            }
            catch (NotSupportedException ex)
            {
                throw new Exception("Der Dateiname oder der Pfad enthalten nicht unterstützte Zeichen, wie z.B. einen Doppelpunkt innerhalb des Namens.", ex);
            }
            catch (Exception ex)
            {
                throw new Exception("Beim Dekomprimierungsvorgang ist ein Fehler aufgetreten.", ex);
            }

            Log.Info("TemplateManager: Import extraction successful.");
            MainModule.ActivateSplashScreen("Vorlage wird erstellt...", true, true, SplashScreenPosition.CenterPage);

            // Imported templates go into "Importierte Vorlagen", which PrepareSelectableTemplates
            // leaves out of the open dialog; descriptions go into "Allgemein".
            var tmplSubDir = GetTemplateDir();
            var commonSubDir = GetCommonDir();

            var template = tmplSubDir.CreateFile(templateStream, templateFileName);
            var description = commonSubDir.CreateFile(descriptionStream, descriptionFileName);

            // Both files are passed, so CreateNewItem loads the settings from the imported
            // description rather than creating new defaults.
            CreateNewItem(template, description);
            Log.Info("TemplateManager: Import template creation successful.");

            if (templateStream != null)
            {
                templateStream.Close();
            }
            descriptionStream.Close();
            MainModule.DeactivateSplashScreen();
            Msg.Show("Vorlagenmanager", "Import erfolgreich", "Die Vorlage wurde importiert.<br/>Sie können Sie nun bearbeiten oder veröffentlichen.<br/><br/>Wenn Sie diese Funktion genutzt haben, um eine Vorlage zu duplizieren ist es empfehlenswert jetzt die Bezeichnung anzupassen.");
        }

        /// <summary>
        /// Writes the selected template and its description into an encrypted archive at a
        /// user-chosen path, remembers that directory for the next dialog, and can show the file in
        /// Explorer.
        /// </summary>
        private void StartExportTemplate()
        {
            var save = new Microsoft.Win32.SaveFileDialog
            {
                Title = "Speicherort wählen",
                Filter = $"Priletra.life-Vorlagen|*.qlx|Alle Dateien|*.*",
                FileName = SelectedItem.Bezeichnung.AsFilenameName(),
                DefaultExt = ".qlx",
                OverwritePrompt = true,
                CheckPathExists = true,
                InitialDirectory = FileSystemManager.EnsurePath(App.Settings.LastOpenFolderPath, Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments))
            };

            if (save.ShowDialog() == true)
            {
                MainModule.ActivateSplashScreen("Daten werden verarbeitet...", true, true, SplashScreenPosition.CenterPage);
                Log.Info($"TemplateManager: Begin Export as {save.FileName}");

                System.IO.FileInfo fileinfo = new FileInfo(save.FileName);
                String dirname = fileinfo.DirectoryName;
                App.Settings.LastOpenFolderPath = dirname;

                // The base name of both archive entries comes from the template's name, the same
                // as the suggested file name.
                using (var archive = CreateExportableArchive(SelectedItem.Bezeichnung.AsFilenameName()))
                {
                    archive.Save(save.FileName, new Aspose.Zip.Saving.ArchiveSaveOptions { ArchiveComment = $"Erstellt mit dem Priletra.life-Vorlagenmanager Version {App.Settings.SoftwareVersion}. Urheberrechtlich geschützt. (c) Seltania GmbH." });

                    Log.Info("TemplateManager: Export successful.");

                    MainModule.DeactivateSplashScreen();
                    // The first button of the OK/Cancel pair is relabelled to open the directory,
                    // so only that button returns Ok and starts Explorer.
                    if (Msg.Show("Vorlagenmanager", "Export erfolgreich", $"Die Vorlage wurde exportiert. Sie finden Sie unter<br/><br/>{save.FileName}<br/><br/>Sie können die Export-Datei nun nutzen, um die Vorlage in einen anderen Priletra.life-Datenbestand zu importieren. Sie können auch den Import im selben Datenbestand vornehmen, um eine Kopie der Vorlage zu erstellen.", new MsgCustomButtons(MsgButtons.OkCancel, "Verzeichnis öffnen", "Ok"), MsgIcons.Information, MsgResult.Cancel) == MsgResult.Ok)
                    {
                        var process = new Process();
                        process.StartInfo.FileName = "explorer.exe";
                        // The /select switch opens the folder with the exported file highlighted;
                        // the path is quoted so spaces do not split the argument.
                        process.StartInfo.Arguments = "/select, \"" + save.FileName + "\"";
                        try
                        {
                            process.Start();
                        }
                        catch (Exception ex)
                        {
                            Msg.Show("Programm starten", "Fehler beim Startvorgang", $"Der Ordner konnte mit dem Explorer nicht geöffnet werden.<br/><br/>{ex.Message}", exception: ex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the in-memory archive with the two entries that StartImportTemplate expects: name
        /// + ".Description" and name + "." + template type. Example: "Bericht" for an Excel
        /// template gives "Bericht.Description" and "Bericht.Excel".
        /// </summary>
        private Aspose.Zip.Archive CreateExportableArchive(string Filename)
        {
            Aspose.Zip.Archive rv = null;
            try
            {
                var stmDescription = SelectedItem.DescriptionEntryFile.ToStream(true, false, true);
                var stmTemplate = SelectedItem.TemplateEntryFile.ToStream(true, false, true);

                var compression = new Aspose.Zip.Saving.DeflateCompressionSettings { };
                var encryption = new Aspose.Zip.Saving.TraditionalEncryptionSettings { Password = ZipSecKey };
                // Every entry uses deflate compression and traditional ZIP encryption with
                // ZipSecKey.
                rv = new Aspose.Zip.Archive(new Aspose.Zip.Saving.ArchiveEntrySettings(compression, encryption));
                rv.CreateEntry(Filename + ".Description", new MemoryStream(stmDescription.ToArray()));
                rv.CreateEntry(Filename + "." + SelectedItem.Type.ToString(), new MemoryStream(stmTemplate.ToArray()));
                return rv;
            }
            catch
            {
                // On failure the half-built archive is disposed before the exception moves on; on
                // success the caller owns and disposes it.
                rv?.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Created on first upload and reused, so its state survives between uploads; SetTemplate
        /// points it at the current item each time.
        /// </summary>
        public UploadTemplateViewModel UploadVm { get; set; }

        private void StartUploadTemplateDialog()
        {
            if (UploadVm == null)
                UploadVm = new UploadTemplateViewModel();

            UploadVm.SetTemplate(SelectedItem);

            var dlg = GetDialogService("UploadTemplateDialog");
            dlg.ShowDialog(new[] { CancelDialogCommand }, "Vorlage veröffentlichen", UploadVm);
        }

        /// <summary>
        /// The dialog works directly on SelectedItem, so its changes apply to the template
        /// whichever button closes it.
        /// </summary>
        private void StartSignMapping()
        {
            // Display
            var dlg = GetDialogService("SignMappingDialog");
            var Result = dlg.ShowDialog(new[] { SingMappingOkDialogCommand }, "Anwesenheitsschlüssel zuweisen", SelectedItem);
            switch (Result.Id)
            {
                case MessageResult.OK:
                    break;
            }
        }

        /// <summary>
        /// Asks first, because the save overwrites the template file in the library with the
        /// current document, including view state such as sheet, zoom and scroll position.
        /// </summary>
        private void StartSaveTemplate()
        {
            if (Msg.Show("Vorlagenmanager", "Änderungen speichern?", "Diese Funktion speichert die Änderungen an der Original-Vorlagendatei in der Dokumentenbibliothek.<br/><br/>Damit werden Einstellungen gespeichert, wie z.B. ausgewähltes Tabellenblatt, Zoom und Scrollposition. Diese stehen Benutzern beim Verwenden der Vorlage zur Verfügung.<br/><br/>Fortfahren?", MsgButtons.YesNo, MsgIcons.Question) == MsgResult.Yes)
            {
                SaveTemplateDocument();
            }
        }

        /// <summary>
        /// Saves the in-memory template document with the current settings.
        /// </summary>
        ///
        private void SaveTemplateDocument()
        {
            // Datei speicherm
            using var stream = new MemoryStream();
            // A null save format leaves the choice of format to the document.
            Doc.SaveDocument(stream, null);

            // Only the template file entry is replaced; the item's description settings are not
            // saved here.
            SelectedItem.TemplateEntryFile.FillWithStream(stream);
        }

        #region ExcelTemplate

        /// <summary>
        /// Zoom actions work only on Excel templates and use xDoc, which is null for Word or PDF
        /// documents.
        /// </summary>
        private void ZoomByDialog()
        {
            xDoc.SpreadSheet.ZoomByDialog();
        }

        private void ZoomReset()
        {
            xDoc.SpreadSheet.ZoomReset();
        }

        private void ZoomToSelection()
        {
            xDoc.SpreadSheet.ZoomToSelection();
        }

        #endregion ExcelTemplate

        /// <summary>
        /// Reopens the selected template from its loaded stream, which also resets preview state
        /// and selections.
        /// </summary>
        private void ReloadTemplate()
        {
            OpenFile(SelectedItem);
        }

        private void StartSelectionMode()
        {
            IsInSelectionMode = true;
        }

        private void StopSelectionMode()
        {
            IsInSelectionMode = false;
        }

        /// <summary>
        /// Does nothing when no template is selected.
        /// </summary>
        private void SaveSelectedTemplate()
        {
            SelectedItem?.Save();
        }

        /// <summary>
        /// Only after confirmation and a successful Delete is the item removed from the list and
        /// deselected; clearing SelectedItem does not reload anything, so the document source is
        /// reset explicitly.
        /// </summary>
        private void DelTemplate()
        {
            if (Msg.Show("Vorlagenmanager", "Vorlage löschen", $"Möchten Sie die aktuell geöffnete Vorlage \"{SelectedItem.Bezeichnung}\" tatsächlich löschen?<br /><br />Sie steht danach keinem Benutzer mehr zur Verfügung.", MsgButtons.YesNo, MsgIcons.Warning) == MsgResult.Yes)
            {
                if (SelectedItem.Delete())
                {
                    Items.Remove(SelectedItem);
                    SelectedItem = null;
                    Doc.ResetDocumentSource();

                    Msg.Show("Vorlagenmanager", "Vorlage löschen", "Die Vorlage wurde gelöscht.<br/><br/>Öffnen Sie eine Vorlage, erstellen Sie eine neue oder verlassen Sie nun diesen Programmbereich.");
                }
            }
        }

        /// <summary>
        /// Lets the user pick another library file as this template's document after a warning that
        /// existing content and formulas may no longer match.
        /// </summary>
        private void ChangeTemplateDocument()
        {
            if (Msg.Show("Vorlagenmanager", "Vorlagendokument ändern", "Diese Funktion ermöglicht es, das dieser Vorlage zugrundeliegende Dokument zu ändern.<br/>Dies sollte nur genutzt werden, wenn es z.B. eine neue Version des Dokumentes gibt und Sie die Versionierungsfunktion des Vorlagenmanagers nicht einsetzen möchten.<br/>Wenn Sie ein nicht kompatibles Dokument auswählen, werden Ihre Inhalte und Formeln ggfs. ungültig.<br/><br/>Fortsetzen?", MsgButtons.YesNo, MsgIcons.Warning) == MsgResult.Yes)
            {
                var db = Dialog.ShowFileDialog();
                if (db != null)
                {
                    // The dialog result is cast to DirectoryEntryFile here and to
                    // OnlineDirectoryEntryFile in ChangeTemplateInItem.
                    ChangeTemplateInItem((DirectoryEntryFile)db);
                }
            }
        }

        private void AddTemplate()
        {
            var db = Dialog.ShowFileDialog();
            if (db != null)
            {
                CreateNewItem((DirectoryEntryFile)db);
            }
        }

        /// <summary>
        /// Creates, saves and selects a new template item. Without a description file it is a new
        /// template with defaults taken from the document; with one, the description settings are
        /// loaded; with a new name as well, it is a duplicate that gets its own copy of the
        /// description.
        /// </summary>
        private void CreateNewItem(DirectoryEntryFile TemplateFileEntry, DirectoryEntryFile TemplateDescriptionFile = null, string newBezeichnung = null, TemplateUsageType? newUsage = null)
        {
            if (TemplateFileEntry is null)
                throw new ArgumentNullException(nameof(TemplateFileEntry));

            // A non-null new name is what marks a duplicate; SaveAsSelectedTemplate always passes
            // one, import and add never do.
            var isDuplicate = newBezeichnung != null;

            var file = (OnlineDirectoryEntryFile)TemplateFileEntry;

            // Stops silently when the file cannot be opened, since CheckAndLoadFileEntry has
            // already shown the reason.
            var templateDocument = CheckAndLoadFileEntry(file);
            if (templateDocument == null)
            {
                return;
            }

            var fileNameParts = file.Bezeichnung.Split('.');
            // With an extension, TrimEnd removes trailing characters found in the last
            // dot-separated part or a dot; for example "Report.xlsx" gives "Report". Without a dot
            // the new name, if any, or the file name is used.
            var docBaseTitle = fileNameParts.Length > 1 ? file.Bezeichnung.TrimEnd(fileNameParts.Last().ToCharArray().Concat(new[] { '.' }).ToArray()) : newBezeichnung ?? file.Bezeichnung;

            // Remembers whether a description was given, because the block below replaces a null
            // TemplateDescriptionFile with a new one.
            var createDescription = TemplateDescriptionFile != null;
            if (TemplateDescriptionFile == null)
            {
                if (isDuplicate)
                    throw new Exception("Duplication without source is not allowed.");

                // A new template gets a one-byte description file named after the document in the
                // "Allgemein" directory.
                TemplateDescriptionFile = Library.CreateFile(new byte[1], GetCommonDir(), $"{docBaseTitle}");
            }

            // The duplicate's description is a new library file with the source description's
            // content, so later edits do not change the source template.
            if (isDuplicate)
            {
                // Duplicate: Create new entry in DB.
                TemplateDescriptionFile = Library.CreateFile(TemplateDescriptionFile.ToStream(false, true, true), GetCommonDir(), $"{docBaseTitle}");
            }

            // Create ViewModel for new entry
            var i = new TemplateViewModel((OnlineDirectoryEntryFile)TemplateDescriptionFile, file);

            // Loaded settings come from the description; a duplicate then takes the new name,
            // keeps the source usage plus Gesperrt, and has its ID cleared.
            if (createDescription)
            {
                i.LoadSettings();

                if (isDuplicate)
                {
                    i.Bezeichnung = newBezeichnung;
                    // Example: a source with AwListe becomes AwListe | Gesperrt; a source without
                    // usage stays null.
                    i.Usage = newUsage != null ? newUsage | TemplateUsageType.Gesperrt : null;
                    i.ID = null;
                }
            }
            else
            {

                // Format and type come from the class of the document that CheckAndLoadFileEntry
                // returned.
                switch (templateDocument)
                {
                    case ExcelDocument excelDocument:
                        i.ExcelFormat = excelDocument.ExcelSaveFormat;
                        i.Type = TemplateType.Excel;
                        break;

                    case WordDocument wordDocument:
                        i.WordFormat = wordDocument.WordSaveFormat;
                        i.Type = TemplateType.Word;
                        break;

                    case PdfDocument pdfDocument:
                        i.PdfFormat = pdfDocument.PdfSaveFormat;
                        i.Type = TemplateType.Pdf;
                        break;
                }

                // New templates start as Gesperrt, which hides them from regular users in
                // GetTemplates.
                i.Usage = TemplateUsageType.Gesperrt;
                i.Bezeichnung = docBaseTitle;
                i.Bemerkungen = file.Beschreibung;
                i.FormFieldProcessType = FormFieldProcessType.Default;
            }

            // A file without an ID gives TemplateID 0.
            i.TemplateID = file.ID.GetValueOrDefault();

            // Saving before ReadValues lets the item read back the values of its stored entry.
            i.Save();
            i.ReadValues(i.OriginalItem);

            Items.Add(i);
            // Selecting the item opens its document through ThisPropertyChanged, so View is set
            // only after the load.
            SelectedItem = i;
            SelectedItem.View = (TemplateManagerPage)View;
        }

        /// <summary>
        /// Uses the open dialog service registered under "OpenTemplateDialog".
        /// </summary>
        private void OpenTemplate()
        {
            OpenTemplate(GetDialogService("OpenTemplateDialog"));
        }

        /// <summary>
        /// Opens a dialog to select a template.
        /// After ok, the selected template becomes <see cref="SelectedItem"/>
        /// </summary>
        /// <param name="Dlg"></param>
        public void OpenTemplate(IDialogService Dlg)
        {
            // Nothing changes when the dialog is cancelled or no template was chosen.
            var selectedItem = OpenTemplateByDialog(Dlg);
            if (selectedItem != null)
            {
                // Clearing first means the next assignment differs from the current value even
                // when the same template is picked again.
                SelectedItem = null;

                // A NullReferenceException raised while the new selection loads is written to the
                // console; the check below then decides whether View is set.
                try
                {
                    SelectedItem = selectedItem;
                }
                catch (NullReferenceException ex)
                {
                    Console.WriteLine(ex);
                }

                if (SelectedItem != null)
                {
                    SelectedItem.View = (TemplateManagerPage)View;
                }
            }
        }

        /// <summary>
        /// Shows the open dialog with a fresh view model restricted to AllowTemplateUsage and
        /// returns the chosen template, or null for cancel, no selection or a group entry.
        /// </summary>
        public TemplateViewModel OpenTemplateByDialog(IDialogService Dlg)
        {
            OpenTemplateViewModel vm;

            while (true)
            {
                vm = new OpenTemplateViewModel
                {
                    AllowTemplateUsage = AllowTemplateUsage
                };

                // A dialog that returns no command counts as OK.
                var result = Dlg.ShowDialog(new[] { OkDialogCommand, CancelDialogCommand }, "Vorlage auswählen", vm) ?? OkDialogCommand;

                // Group entries are returned as null here, so only a real template reaches the OK
                // branch.
                if (vm.SelectedItem is null || vm.SelectedItem is TemplateGroupViewModel)
                    return null;

                switch (result.Id)
                {
                    case MessageResult.OK when !(vm.SelectedItem is TemplateGroupViewModel):
                        return vm.SelectedItem;

                    case MessageResult.OK:
                        break;

                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Throws when no document is loaded; otherwise delegates the preview with the caller's
        /// settings to Doc.
        /// </summary>
        public async Task UpdateDataPreview(ITemplateDataSettings settings)
        {
            if (Doc == null)
            {
                throw new ArgumentNullException("Template manager is not fully initialized. The Doc is null.");
            }

            await Doc.UpdateDataPreview(settings);
        }

        /// <summary>
        /// Thin pass-throughs to Doc; they assume a document is loaded.
        /// </summary>
        public void SaveDocument(Stream stream, string SaveFormat = null)
        {
            Doc.SaveDocument(stream, SaveFormat);
        }

        public void SaveDocument(string fileName)
        {
            Doc.SaveDocument(fileName);
        }

        public void LoadDocument(string fileName)
        {
            Doc.LoadDocument(fileName);
        }

        /// <summary>
        /// Saves the current document into a new file in the given library's root directory and
        /// returns that entry.
        /// </summary>
        public OnlineDirectoryEntryFile SaveDocument(OnlineDokumentenBibliothek library, string fileName, string SaveFormat)
        {
            using var stream = new MemoryStream();
            SaveDocument(stream, SaveFormat);

            // Rewinds the stream after writing so CreateFile reads the document from its start.
            stream.Seek(0, SeekOrigin.Begin);
            return library.CreateFile(stream, library.DirectoryRootTreeNode, fileName);
        }

        /// <summary>
        /// Both directories are created under the library root on first use.
        /// </summary>
        private TreeNode GetCommonDir()
        {
            return Library.DirectoryRootTreeNode.GetOrCreateChildDirectory("Allgemein");
        }

        private TreeNode GetTemplateDir()
        {
            return Library.DirectoryRootTreeNode.GetOrCreateChildDirectory("Importierte Vorlagen");
        }


        /// <summary>
        /// Opens and validate template file entry and returns an external document for the entry.
        /// </summary>
        /// <param name="FileEntry">The file entry to open.</param>
        /// <returns>The external document related with the file entry or null if it's an unsupported format.</returns>
        private ExternalDocumentBase CheckAndLoadFileEntry(OnlineDirectoryEntryFile FileEntry)
        {
            // A null entry is reported as a local file that cannot be used as a template.
            if (FileEntry == null)
            {
                Msg.Show("Vorlagenmanager", "Datei nicht verwendbar", "Es werden ausschließlich in einer Online-Bibliothek gespeicherte Dateien als Vorlage unterstützt.<br />Die von Ihnen gewählte Datei wurde lokal gespeichert.<br/><br/>Legen Sie die Vorlage in einer Online-Bibliothek ab und starten Sie den Vorgang erneut.");

                return null;
            }

            try
            {
                // The extension is the text after the last dot; names ending in a template type
                // name from the archive format, such as "Bericht.Excel", are mapped to a file
                // extension first.
                string fileExt = FileEntry.Bezeichnung.Split('.').DefaultIfEmpty("xlsx").LastOrDefault();

                switch (fileExt)
                {
                    case "Excel":
                        fileExt = "xlsx";
                        break;
                    case "Word":
                        fileExt = "docx";
                        break;
                    case "Pdf":
                        fileExt = "pdf";
                        break;
                }

                // The comparison is lower-case, but the format lookups receive fileExt as it is;
                // Excel, Word and PDF templates go to their document classes.
                switch (fileExt.ToLower())
                {
                    // Format for Excel can't be automatically detected because of macro-enabled file formats.
                    case "xlsx":
                    case "xlst":
                    case "xls":
                    case "xlt":
                        return ExcelDocument.CreateFromTemplate(Aspose.Cells.FileFormatUtil.ExtensionToSaveFormat(fileExt), FileEntry.ToStream(true, false, true));
                    case "docx":
                    case "dotx":
                    case "dot":
                    case "doc":
                        return WordDocument.CreateFromTemplate(Aspose.Words.FileFormatUtil.ExtensionToSaveFormat(fileExt), FileEntry.ToStream(true, false, true));
                    case "pdf":
                        return PdfDocument.CreateFromTemplate(Aspose.Pdf.SaveFormat.Pdf, FileEntry.ToStream(true, false, true));
                    // Any other extension is tried as an Excel file.
                    default:
                        return ExcelDocument.CreateFromTemplate(Aspose.Cells.FileFormatUtil.ExtensionToSaveFormat(fileExt), FileEntry.ToStream(true, false, true));
                }
            }
            catch (Exception ex)
            {
                // Load errors become a message and a null result, which makes callers stop without
                // changing anything.
                Msg.Show("Vorlagenmanager", "Ungültiges Dateiformat", $"Momentan werden ausschließlich Excel-, Word- und PDF-Dateien als Vorlage unterstützt.<br />Die von Ihnen gewählte Datei konnte nicht geladen werden:<br />{ex.Message}<br/><br/>Wählen Sie eine andere Datei als Vorlage aus.", ex);
                return null;
            }
        }

        /// <summary>
        /// Points the selected item at another document file: its type and format are taken from
        /// the loaded document, the item is saved, and the document is reopened.
        /// </summary>
        private void ChangeTemplateInItem(DirectoryEntryFile TemplateFileEntry, DirectoryEntryFile TemplateDescriptionFile = null)
        {
            var file = (OnlineDirectoryEntryFile)TemplateFileEntry;

            // A null result means the file was rejected and a message was shown, so the item stays
            // unchanged.
            var DocDetails = CheckAndLoadFileEntry(file);
            if (DocDetails == null)
            {
                return;
            }

            switch (DocDetails)
            {
                case ExcelDocument excelDocument:
                    SelectedItem.ExcelFormat = excelDocument.ExcelSaveFormat;
                    SelectedItem.Type = TemplateType.Excel;
                    break;

                case WordDocument wordDocument:
                    SelectedItem.WordFormat = wordDocument.WordSaveFormat;
                    SelectedItem.Type = TemplateType.Word;
                    break;

                case PdfDocument pdfDocument:
                    SelectedItem.PdfFormat = pdfDocument.PdfSaveFormat;
                    SelectedItem.Type = TemplateType.Pdf;
                    break;
            }

            SelectedItem.TemplateID = file.ID.GetValueOrDefault();
            SelectedItem.Save();
            // ResetTemplateFile runs before OpenFile, which only calls LoadTemplateFileEntry while
            // IsTemplateFileLoaded is false.
            SelectedItem.ResetTemplateFile();

            OpenFile(SelectedItem);

            Msg.Show("Vorlagenmanager", "Änderung erfolgreich", "Das Vorlagendokument wurde geändert.<br/><br/>Prüfen Sie die Inhalte und Formeln auf Funktionalität und passen Sie diese ggfs. an die Änderungen in der Vorlage an.");
        }

        /// <summary>
        /// Writes the current spreadsheet selection as text into the cell range editor of the edit
        /// form, with or without the sheet name according to the "only active sheet" check box.
        /// </summary>
        private void UpdateCellReferenceInEditor()
        {
            // Only for Excel templates while the edit form is open, since both editors exist only
            // then.
            if (SelectedItem.Type == TemplateType.Excel && IsEditing)
            {
                ((DevExpress.Xpf.Editors.ButtonEdit)CellRangeUiElement).EditValue = TemplateContentViewModel.GetRangeStringFromSelection(Selection, ((CheckEdit)OnlyActiveSheetUiElement).IsChecked.GetValueOrDefault(false));
            }
        }

        public void SelectContentElementFieldByName(String fieldName)
        {
            SelectedItem.SelectContentElementFieldByName(fieldName);
        }

        /// <summary>
        /// Ignores calls without a document or without an element.
        /// </summary>
        public void SetUiControl(UIElement element)
        {
            if (Doc == null || element == null)
            {
                return;
            }

            Doc.SetUiControl(element);
        }

        public void ScrollIntoView(TemplateContentViewModel reference)
        {
            Doc.ScrollFieldIntoView(reference);
        }

        public void SelectSheetOrPage(string reference)
        {
            Doc.SelectSheetOrPage(reference);
        }

        public string GetFileFormatExtension()
        {
            return Doc.GetFileFormatExtension();
        }

        public void TrySelectContentElement(UIElement element, bool isDelegated)
        {
            Doc.TrySelectContentElement(element, isDelegated);
        }

        /// <summary>
        /// (Re-)generates the current template document's formfield entries in <see cref="TemplateContentViewModel"/>.
        /// Updates the content type of each formfield in the ui and the control itself depending on its ui settings and
        /// embedded values within the3 document.
        /// </summary>
        public void FixContentTypes()
        {
            Doc.FixContentTypes();
        }

        #endregion Operations

        #region Non-reactive properties

        /// <summary>
        /// Passed to each new template document in InitializeTemplateDocument; set only by the two
        /// parameterized constructors.
        /// </summary>
        private bool ServerMode { get; set; }
        private TemplateUsageType _AllowTemplateUsage;
        /// <summary>
        /// Usage flags that limit which templates are listed and offered in the open dialog;
        /// Ungenutzt means no limit.
        /// </summary>
        public TemplateUsageType AllowTemplateUsage
        {
            get { return _AllowTemplateUsage; }
            set
            {
                _AllowTemplateUsage = value;
                RaisePropertyChanged(nameof(AllowTemplateUsage));
            }
        }
        /// <summary>
        /// Returns null when the service cannot be resolved instead of throwing.
        /// </summary>
        private ICurrentWindowService CurrentWindowService
        {
            get
            {
                try
                {
                    return GetService<ICurrentWindowService>();
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        #endregion Non-reactive properties

        #region Reactive properties

        #region View

        /// <summary>
        /// Computed from SelectedItem; SelectedItemChanged raises them together with the other
        /// selection-dependent properties.
        /// </summary>
        public bool HasSelectedItem => SelectedItem != null;
        public bool HasNoSelectedItem => !HasSelectedItem;

        #endregion View

        #region Excel

        /// <summary>
        /// Gets or sets the selection. Attention: This is the selection of the active sheet, not the sheet of the selection. This is not yet the right behaviour.
        /// </summary>
        public CellRange Selection
        {
            get => GetValue<CellRange>();
            set => SetValue(value, SelectionChanged);
        }

        /// <summary>
        /// In selection mode the selection goes into the cell range editor; otherwise, outside
        /// editing, the content item depending on the selected cells is selected in an Excel
        /// document.
        /// </summary>
        private void SelectionChanged()
        {
            if (IsInSelectionMode)
            {
                UpdateCellReferenceInEditor();
            }
            else
            {
                if (!IsEditing && SelectedItem != null)
                {
                    (Doc as ExcelTemplateDocument)?.SelectDependedContentItem(Selection);
                }
            }
        }

        /// <summary>
        /// These properties are computed from SelectedItem and have no backing store, so bindings
        /// update only through this notification.
        /// </summary>
        private void SelectedItemChanged()
        {
            RaisePropertiesChanged(
                nameof(HasSelectedItem),
                nameof(HasNoSelectedItem),
                nameof(IsExcelTemplate),
                nameof(IsNotExcelTemplate),
                nameof(IsWordTemplate),
                nameof(IsPdfTemplate),
                nameof(ReferencePropertyName),
                nameof(ReferenceHeaderCaption),
                nameof(PreviewHeaderText),
                nameof(CellSelectionVisibility),
                nameof(ReferenceIsVisible),
                nameof(FieldReferenceIsVisible),
                nameof(TitleIsVisible),
                nameof(TitleHeaderCaption),
                nameof(TitlePropertyName),
                nameof(SettingsName)
            );
        }

        #endregion Excel

        /// <summary>
        /// Each template type flag is false when nothing is selected.
        /// </summary>
        public bool IsExcelTemplate => SelectedItem?.Type == TemplateType.Excel;
        public bool IsNotExcelTemplate => !IsExcelTemplate;
        public bool IsWordTemplate => SelectedItem?.Type == TemplateType.Word;
        public bool IsPdfTemplate => SelectedItem?.Type == TemplateType.Pdf;

        /// <summary>
        /// Header text for the preview area depending on the document type; without a template only
        /// the general label is shown.
        /// </summary>
        public string PreviewHeaderText
        {
            get
            {
                return SelectedItem?.Type switch
                {
                    TemplateType.Excel => "DATENVORSCHAU - Excel/ODS",
                    TemplateType.Word => "DATENVORSCHAU - Word/ODT",
                    TemplateType.Pdf => "DATENVORSCHAU - PDF",
                    _ => "DATENVORSCHAU",
                };
            }
        }

        /// <summary>
        /// Gets a value from the PropertyName-Collection. This can be a different propery depending on the current selected tab page.
        /// The stored value is directly bound within the RichEdit-, SpreadsheetControl or for Pdfs the TextBox.
        /// </summary>
        public string SettingsName
        {
            get
            {
                return SelectedItem?.Type switch
                {
                    TemplateType.Excel => "TemplateManagerSpreadsheetSettings",
                    TemplateType.Word => "TemplateManagerRichEditSettings",
                    TemplateType.Pdf => "TemplateManagerPdfSettings",
                    null => null,
                    _ => throw new ArgumentOutOfRangeException(),
                };
            }
        }

        /// <summary>
        /// Gets a value from the PropertyName-Collection. This can be a different propery depending on the current selected tab page.
        /// The stored value is directly bound within the RichEdit-, SpreadsheetControl or the defined name for PDFs.
        /// </summary>
        public string ReferencePropertyName
        {
            get
            {
                return SelectedItem?.Type switch
                {
                    TemplateType.Excel => nameof(TemplateContentViewModel.CellRange),
                    TemplateType.Word => nameof(TemplateContentViewModel.WordReference),
                    TemplateType.Pdf => nameof(TemplateContentViewModel.PdfReference),
                    null => "",
                    _ => throw new ArgumentOutOfRangeException(),
                };
            }
        }

        /// <summary>
        /// Gets a value from the PropertyName-Collection. This can be a different propery depending on the current selected tab page.
        /// The stored value is directly bound within the RichEdit-, SpreadsheetControl or for Pdfs the name of the field within the form.
        /// </summary>
        public string TitlePropertyName
        {
            get
            {
                return SelectedItem?.Type switch
                {
                    TemplateType.Excel => nameof(TemplateContentViewModel.CellRange),
                    TemplateType.Word => nameof(TemplateContentViewModel.WordName),
                    TemplateType.Pdf => nameof(TemplateContentViewModel.PdfName),
                    null => "",
                    _ => throw new ArgumentOutOfRangeException(),
                };
            }
        }

        /// <summary>
        /// Gets the text after the "Informaton" inside the text with the content name of the content.
        /// </summary>
        public string ReferenceHeaderCaption
        {
            get
            {
                return SelectedItem?.Type switch
                {
                    TemplateType.Excel => "Zellbezug",
                    TemplateType.Word => "Formularfeld",
                    TemplateType.Pdf => "Formularfeld",
                    null => "Referenz",
                    _ => throw new ArgumentOutOfRangeException(),
                };
            }
        }

        /// <summary>
        /// Gets the text after the "Informaton" inside the text with the content title of the content.
        /// </summary>
        public string TitleHeaderCaption
        {
            get
            {
                return SelectedItem?.Type switch
                {
                    TemplateType.Excel => "Zellbezug",
                    TemplateType.Word => "Formularfeld-Titel",
                    TemplateType.Pdf => "Formularfeld-Name",
                    null => "Titel",
                    _ => throw new ArgumentOutOfRangeException(),
                };
            }
        }

        /// <summary>
        /// Elements of the selected template that the editor does not support; OpenFile raises
        /// "References" after each load.
        /// </summary>
        public IList<UnsupportedElement> References => SelectedItem?.UnsupportElements;

        /// <summary>
        /// Gets a visibility in relation to the selection of Excel. Normally this is only visible for Excel templates.
        /// </summary>
        public Visibility CellSelectionVisibility => SelectedItem?.Type == TemplateType.Excel ? Visibility.Visible : Visibility.Collapsed;
        /// <summary>
        /// Gets a visibility in relation to the selection of Excel.
        /// </summary>
        public bool ReferenceIsVisible => SelectedItem?.Type == TemplateType.Excel;
        /// <summary>
        /// Gets a visibility in relation to the selection of Word or Pdf.
        /// </summary>
        public bool FieldReferenceIsVisible => SelectedItem?.Type == TemplateType.Word || SelectedItem?.Type == TemplateType.Pdf;
        /// <summary>
        /// Gets a visibility in relation to the selection of Word.
        /// </summary>
        public bool TitleIsVisible => SelectedItem?.Type == TemplateType.Word;

        /// <summary>
        /// Stored values for the worksheet list and the selected worksheet; no logic in this class
        /// runs when they change.
        /// </summary>
        public DevExpress.Spreadsheet.WorksheetCollection SheetItems
        {
            get => GetValue<DevExpress.Spreadsheet.WorksheetCollection>();
            set => SetValue(value);
        }

        public DevExpress.Spreadsheet.Worksheet SelectedSheetItem
        {
            get => GetValue<DevExpress.Spreadsheet.Worksheet>();
            set => SetValue(value);
        }

        /// <summary>
        /// Turned on and off by the selection command and turned off when the cell range editor
        /// unloads.
        /// </summary>
        public Boolean IsInSelectionMode
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        /// <summary>
        /// True while the cell range editor of the edit form is loaded; SelectionChanged does not
        /// select content items while it is set.
        /// </summary>
        public bool IsEditing
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        /// <summary>
        /// The edit form hands its cell range editor to this property; registering it starts
        /// editing.
        /// </summary>
        public FrameworkElement CellRangeUiElement
        {
            get => GetValue<FrameworkElement>();
            set => SetValue(value, CellRangeUiElementChanged);
        }

        /// <summary>
        /// A non-null element gets an Unloaded handler, which ends editing again.
        /// </summary>
        private void CellRangeUiElementChanged()
        {
            if (CellRangeUiElement != null)
            {
                CellRangeUiElement.Unloaded += CellRangeUiElementUnloaded;
                IsEditing = true;
            }
        }

        /// <summary>
        /// When the editor unloads, selection mode and editing end, the content item refreshes its
        /// selection, and the content editor is rebuilt when the content type and content editors
        /// belong to the same grid row.
        /// </summary>
        private void CellRangeUiElementUnloaded(object sender, RoutedEventArgs e)
        {
            ((FrameworkElement)sender).Unloaded -= CellRangeUiElementUnloaded;

            IsInSelectionMode = false;
            IsEditing = false;
            SelectedItem.SelectedContentItem?.UpdateSelection();

            if (SelectedItem.SelectedContentItem != null)
            {
                // Both editors must point to the same row data, so an editor left over from
                // another row is not rebuilt.
                if (((DevExpress.Xpf.Grid.EditForm.EditFormCellData)ContentTypeUiElement?.DataContext)?.RowData == ((DevExpress.Xpf.Grid.EditForm.EditFormCellData)ContentUiElement?.DataContext)?.RowData)
                {
                    TemplateContentViewModel.GenerateContent((ContentTypes)((DevExpress.Xpf.Editors.BaseEdit)ContentTypeUiElement).EditValue, (DevExpress.Xpf.Editors.BaseEdit)ContentUiElement);
                }
            }
        }

        /// <summary>
        /// The "only active sheet" check box; its changes rewrite the cell range text through
        /// UpdateCellReferenceInEditor.
        /// </summary>
        public FrameworkElement OnlyActiveSheetUiElement
        {
            get => GetValue<FrameworkElement>();
            set => SetValue(value, OnlyActiveSheetUiElementChanged);
        }

        /// <summary>
        /// Both handlers are attached when the element is set and removed when the current element
        /// unloads.
        /// </summary>
        private void OnlyActiveSheetUiElementChanged()
        {
            if (OnlyActiveSheetUiElement != null)
            {
                var onlyActive = (DevExpress.Xpf.Editors.BaseEdit)OnlyActiveSheetUiElement;

                onlyActive.Unloaded += OnlyActiveSheetUiElementUnloaded;
                onlyActive.EditValueChanged += OnlyActiveSheetEditValueChanged;
            }
        }

        private void OnlyActiveSheetEditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            UpdateCellReferenceInEditor();
        }

        /// <summary>
        /// Removes the handlers from the element currently held in the property.
        /// </summary>
        private void OnlyActiveSheetUiElementUnloaded(object sender, RoutedEventArgs e)
        {
            if (OnlyActiveSheetUiElement != null)
            {
                var onlyActive = (DevExpress.Xpf.Editors.BaseEdit)OnlyActiveSheetUiElement;

                onlyActive.Unloaded -= OnlyActiveSheetUiElementUnloaded;
                onlyActive.EditValueChanged -= OnlyActiveSheetEditValueChanged;
            }
        }

        public FrameworkElement HorizontalAlignmentUiElement
        {
            get => GetValue<FrameworkElement>();
            set => SetValue(value, HorizontalAlignmentUiElementChanged);
        }

        private void HorizontalAlignmentUiElementChanged()
        {
            if (HorizontalAlignmentUiElement != null)
            {
                var hAlign = (DevExpress.Xpf.Editors.ComboBoxEdit)HorizontalAlignmentUiElement;

                hAlign.Unloaded += HorizontalAlignmentUiElementUnloaded;
                hAlign.EditValueChanged += HorizontalAlignmentEditValueChanged;
            }
        }

        private void HorizontalAlignmentEditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {

        }

        private void HorizontalAlignmentUiElementUnloaded(object sender, RoutedEventArgs e)
        {
            if (HorizontalAlignmentUiElement != null)
            {
                var hAlign = (DevExpress.Xpf.Editors.ComboBoxEdit)HorizontalAlignmentUiElement;

                hAlign.Unloaded -= HorizontalAlignmentUiElementUnloaded;
                hAlign.EditValueChanged -= HorizontalAlignmentEditValueChanged;
            }
        }

        public FrameworkElement VerticalAlignmentUiElement
        {
            get => GetValue<FrameworkElement>();
            set => SetValue(value, VerticalAlignmentUiElementChanged);
        }

        private void VerticalAlignmentUiElementChanged()
        {
            if (VerticalAlignmentUiElement != null)
            {
                var vAlign = (DevExpress.Xpf.Editors.ComboBoxEdit)VerticalAlignmentUiElement;

                vAlign.Unloaded += VerticalAlignmentUiElementUnloaded;
                vAlign.EditValueChanged += VerticalAlignmentEditValueChanged;
            }
        }

        private void VerticalAlignmentEditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {

        }

        private void VerticalAlignmentUiElementUnloaded(object sender, RoutedEventArgs e)
        {
            if (VerticalAlignmentUiElement != null)
            {
                var vAlign = (DevExpress.Xpf.Editors.ComboBoxEdit)VerticalAlignmentUiElement;

                vAlign.Unloaded -= VerticalAlignmentUiElementUnloaded;
                vAlign.EditValueChanged -= VerticalAlignmentEditValueChanged;
            }
        }

        /// <summary>
        /// Content type editor of the edit form; a new value rebuilds the content editor for the
        /// same row.
        /// </summary>
        public FrameworkElement ContentTypeUiElement
        {
            get => GetValue<FrameworkElement>();
            set => SetValue(value, ContentTypeUiElementChanged);
        }

        /// <summary>
        /// The handlers are removed in ContentTypeUiElementUnloaded from the sender that raised
        /// Unloaded.
        /// </summary>
        private void ContentTypeUiElementChanged()
        {
            if (ContentTypeUiElement != null)
            {
                var contentType = (DevExpress.Xpf.Editors.ComboBoxEdit)ContentTypeUiElement;

                contentType.Unloaded += ContentTypeUiElementUnloaded;
                contentType.EditValueChanged += ContentTypeEditValueChanged;
            }
        }

        private void ContentTypeUiElementUnloaded(object sender, RoutedEventArgs e)
        {
            var contentType = (DevExpress.Xpf.Editors.ComboBoxEdit)sender;

            contentType.Unloaded -= ContentTypeUiElementUnloaded;
            contentType.EditValueChanged -= ContentTypeEditValueChanged;
        }

        private void ContentTypeEditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            // Rebuilds the content editor only when both editors show the same grid row, using the
            // newly chosen content type.
            if (((DevExpress.Xpf.Grid.EditForm.EditFormCellData)((FrameworkElement)sender).DataContext)?.RowData == ((DevExpress.Xpf.Grid.EditForm.EditFormCellData)ContentUiElement?.DataContext)?.RowData)
            {
                TemplateContentViewModel.GenerateContent((ContentTypes)e.NewValue, (DevExpress.Xpf.Editors.BaseEdit)ContentUiElement);
            }
        }

        /// <summary>
        /// Content value editor that GenerateContent rebuilds when the content type changes.
        /// </summary>
        public FrameworkElement ContentUiElement
        {
            get => GetValue<FrameworkElement>();
            set => SetValue(value);
        }

        /// <summary>
        /// Read by the sheet commands to choose between updating the preview and reloading;
        /// OpenFile sets it back to false.
        /// </summary>
        public bool DataPreviewActive
        {
            get { return GetValue<Boolean>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Returns today when no reference date has been stored.
        /// </summary>
        public DateTime ReferenceDate
        {
            get { return GetValue<DateTime?>() ?? DateTime.Today; }
            set { SetValue(value); }
        }

        public DateTime? ReferenceBirthday
        {
            get { return GetValue<DateTime?>(); }
            set { SetValue(value); }
        }

        public DateTime? ReferencePeriodBegin
        {
            get { return GetValue<DateTime?>(); }
            set { SetValue(value); }
        }

        public DateTime? ReferencePeriodEnd
        {
            get { return GetValue<DateTime?>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// ApplyReferences may set this to None when ReferenceId is null, 0 or blank.
        /// </summary>
        public ReferenceType ReferenceType
        {
            get { return GetValue<ReferenceType>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Object-typed so numeric and string IDs both fit; 0 and blank strings count as no ID in
        /// ApplyReferences.
        /// </summary>
        public Object ReferenceId
        {
            get { return GetValue<Object>(); }
            set { SetValue(value); }
        }

        public Boolean DisplayEditBar
        {
            get => GetValue<Boolean>();
            set => SetValue(value, DisplayEditBarChanged);
        }

        /// <summary>
        /// Reference date of the last preview as reported by the document; null without a document.
        /// </summary>
        public DateTime? LastReferenceDate => Doc?.LastReferenceDate;

        /// <summary>
        /// Shows or hides the formula bar of the spreadsheet; Word and PDF documents ignore this
        /// setting.
        /// </summary>
        private void DisplayEditBarChanged()
        {
            if (Doc is not ExcelTemplateDocument xDoc)
                return;

            xDoc.SpreadSheet.ShowFormulaBar = DisplayEditBar;
        }

        #endregion Reactive properties
    }
}

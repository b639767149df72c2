/*
 * View model for one open PDF document: it owns an IDocumentProcessor, loads it on a pool thread
 * and sends edits through DoManipulationAsync, mostly by way of
 * DocumentManipulationCommandExecute, which commits the change, rebuilds the preview PDF and
 * republishes attachments and flags. The ribbon items are static and shared by all instances, so
 * whenever a page becomes active OnViewChanged calls SetRibbonCommands to rebind them to that
 * page's commands and viewer service; that is why the CanExecute refreshes return early on
 * inactive pages. The viewer and thumbnail services arrive through ISupportServices and report
 * page, selection and visibility back through callbacks that are ignored until Loaded is set for
 * the current preview. Selection is held as zero-based indexes while thumbnails use one-based page
 * numbers. Invoice XML embedded in the preview feeds a header view model and validation, and
 * drag-and-drop handlers accept pages, files and attachments.
 */
using Aspose.Pdf;
using Aspose.Pdf.Optimization;
using DevExpress.Data.Filtering;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Pdf;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.DocumentViewer;
using DevExpress.Xpf.PdfViewer;
using DevExpress.Xpf.Printing;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Extensions;
using Raldero.Types.EInvoice.Extensions;
using Priletra.clip.Common;
using Priletra.clip.Common.BaseClasses;
using Priletra.clip.Common.DialogHelpers;
using Priletra.clip.Common.XamlHelpers;
using Priletra.clip.Controller;
using Priletra.clip.Controller.DocumentManipulations;
using Priletra.clip.Controller.Documents;
using Priletra.clip.Interfaces;
using Priletra.clip.Models;
using Priletra.clip.Models.DocumentManipulations;
using Priletra.clip.Properties;
using Priletra.clip.Properties.Localizations;
using Priletra.clip.ViewModels.DialogViewModels;
using Priletra.clip.ViewModels.Ribbon;
using Priletra.clip.Views;
using s2industries.ZUGFeRD;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using System.Xml.Linq;

using IBarItem = Priletra.clip.Interfaces.IBarItem;

namespace Priletra.clip.ViewModels.Pages
{
    /// <summary>
    /// Implements IBarGlyphItem so the page itself can appear as an entry in another page's append
    /// submenu, and ISupportServices so its view can hand in the viewer and thumbnail services.
    /// </summary>
    public class FilePageViewModel : PageViewModelBase, ISupportServices, IBarGlyphItem, IPasswordEntry, IValidationPanelVM
    {

        #region Fields (static)
        
        private static bool IsInitalOpen = true;
        /// <summary>
        /// Shared by every page and built once by the static constructor; the compress wizard edits
        /// this same instance as its DataContext, so settings chosen for one document carry over to
        /// later compressions in any page.
        /// </summary>
        private static OptimizationOptions CompressOptions;

        /// <summary>
        /// Set by CloseRequestedCommandExecute; while true, CanClose lets the page close even
        /// though the document still has unsaved changes.
        /// </summary>
        private bool ForceClose;

        #region RibbonFields

        /// <summary>
        /// gets the main-tab
        /// </summary>
        private static readonly RibbonPageViewModel RibbonPagePageMain = new("RibbonTabDocumentCaption");
        /// <summary>
        /// gets the file-group
        /// </summary>
        private static readonly RibbonPageGroupViewModel RibbonPageGroupPageMain = new("MainRibbonPageGroupPageCaption");
        /// <summary>
        /// gets the administration-group
        /// </summary>
        private static readonly RibbonPageGroupViewModel RibbonPageGroupPageAdministration = new("AdministrationRibbonGroupCaption");
        /// <summary>
        /// gets the overview-group
        /// </summary>
        private static readonly RibbonPageGroupViewModel RibbonPageGroupPageOverview = new("PdfViewerThumbnailsCaption");
        /// <summary>
        /// gets the clipboard-group
        /// </summary>
        private static readonly RibbonPageGroupViewModel RibbonPageGroupClipboard = new("RibbonPageGroupClipboardCaption");

        /// <summary>
        /// gets the validation-group
        /// </summary>
        private static readonly RibbonPageGroupViewModel RibbonPageGroupValidation = new("RibbonPageGroupValidationCaption");

        #region Viewer

        /// <summary>
        /// gets the viewer group
        /// </summary>
        private static readonly RibbonPageViewModel RibbonViewerMain = new("RibbonTabViewerCaption");
        /// <summary>
        /// gets the search group
        /// </summary>
        private static readonly RibbonPageGroupViewModel RibbonViewerGroupSearch = new("RibbonViewerGroupSearchCaption");
        /// <summary>
        /// gets the navigation group
        /// </summary>
        private static readonly RibbonPageGroupViewModel RibbonViewerGroupNav = new("RibbonViewerGroupNavCaption");
        /// <summary>
        /// gets the view group
        /// </summary>
        private static readonly RibbonPageGroupViewModel RibbonViewerGroupView = new("RibbonViewerGroupViewCaption");
        #endregion

        /// <summary>
        /// Like every ribbon item here this is static, so all file pages share one set of buttons
        /// and their Command properties are assigned in SetRibbonCommands for whichever page is
        /// active. This one starts e-invoice validation and is enabled only while the document has
        /// an embedded invoice.
        /// </summary>
        private static readonly BarButtonItemViewModel ValidateInvoice = new (null)
        {
            LargeGlyphResourceKey = "attachments-2-large",
            MediumGlyphResourceKey = "attachments-2-small",
            SmallGlyphResourceKey = "attachments-2-small",
            RibbonStyle = RibbonItemStyles.All,
            ContentStringID = "ValidationButton"
        };

        /// <summary>
        /// gets the append-document subitem
        /// </summary>
        private static readonly BarSplitButtonItemViewModel AppendFiles = new(null)
        {
            LargeGlyphResourceKey = "file-combine-large",
            MediumGlyphResourceKey = "file-combine-small",
            SmallGlyphResourceKey = "file-combine-small",
            RibbonStyle = RibbonItemStyles.All,
            ContentStringID = "AppendFiles"
        };
        /// <summary>
        /// gets the remove-selected-pages subitem
        /// </summary>
        private static readonly BarButtonItemViewModel RemoveSelectedPages = new(null)
        {
            LargeGlyphResourceKey = "pages-stack-cancel-2-large",
            MediumGlyphResourceKey = "pages-stack-cancel-2-small",
            SmallGlyphResourceKey = "pages-stack-cancel-2-small",
            RibbonStyle = RibbonItemStyles.All,
            ContentStringID = "RemoveSelectedPages",
            KeyGesture = KeyGestureLocalized.Create(Key.Delete)
        };
        private static readonly BarButtonItemViewModel CopyPages = new(null)
        {
            LargeGlyphResourceKey = "clipboard-copy-large",
            MediumGlyphResourceKey = "clipboard-copy-small",
            SmallGlyphResourceKey = "clipboard-copy-small",
            RibbonStyle = RibbonItemStyles.All,
            ContentStringID = "CopyPages",
            KeyGesture = KeyGestureLocalized.Create(Key.C, ModifierKeys.Control)
        };
        private static readonly BarButtonItemViewModel PastePages = new(null)
        {
            LargeGlyphResourceKey = "clipboard-paste-large",
            MediumGlyphResourceKey = "clipboard-paste-small",
            SmallGlyphResourceKey = "clipboard-paste-small",
            RibbonStyle = RibbonItemStyles.All,
            ContentStringID = "PastePages",
            KeyGesture = KeyGestureLocalized.Create(Key.V, ModifierKeys.Control)
        };
        private static readonly BarButtonItemViewModel CutPages = new(null)
        {
            LargeGlyphResourceKey = "clipboard-cut-large",
            MediumGlyphResourceKey = "clipboard-cut-small",
            SmallGlyphResourceKey = "clipboard-cut-small",
            RibbonStyle = RibbonItemStyles.All,
            ContentStringID = "CutPages",
            KeyGesture = KeyGestureLocalized.Create(Key.X, ModifierKeys.Control)
        };
        /// <summary>
        /// Both save buttons bind to SaveDocumentCommand; the CommandParameter false here and true
        /// on SaveDocumentAs chooses between a plain save and a save-as.
        /// </summary>
        private static readonly BarButtonItemViewModel SaveDocument = new(null)
        {
            LargeGlyphResourceKey = "save-filled-large",
            MediumGlyphResourceKey = "save-filled-small",
            SmallGlyphResourceKey = "save-filled-small",
            RibbonStyle = RibbonItemStyles.All,
            ContentStringID = "SaveDocument",
            CommandParameter = false,
            KeyGesture = KeyGestureLocalized.Create(Key.S, ModifierKeys.Control)
        };
        private static readonly BarButtonItemViewModel SaveDocumentAs = new(null)
        {
            LargeGlyphResourceKey = "save-as-filled-large",
            MediumGlyphResourceKey = "save-as-filled-small",
            SmallGlyphResourceKey = "save-as-filled-small",
            RibbonStyle = RibbonItemStyles.All,
            ContentStringID = "SaveDocumentAs",
            CommandParameter = true,
            KeyGesture = KeyGestureLocalized.Create(Key.S, ModifierKeys.Alt | ModifierKeys.Control)
        };
       
        /// <summary>
        /// Undo and redo are bound to RevertCommand and UndoRevertCommand respectively in
        /// SetRibbonCommands.
        /// </summary>
        private static readonly BarButtonItemViewModel UndoManipulation = new(null)
        {
            LargeGlyphResourceKey = "command-undo-2-large",
            MediumGlyphResourceKey = "command-undo-2-small",
            SmallGlyphResourceKey = "command-undo-2-small",
            RibbonStyle = RibbonItemStyles.All,
            ContentStringID = "UndoManipulation",
            KeyGesture = KeyGestureLocalized.Create(Key.Z, ModifierKeys.Control)
        };
        private static readonly BarButtonItemViewModel RedoManipulation = new(null)
        {
            LargeGlyphResourceKey = "command-redo-2-large",
            MediumGlyphResourceKey = "command-redo-2-small",
            SmallGlyphResourceKey = "command-redo-2-small",
            RibbonStyle = RibbonItemStyles.All,
            ContentStringID = "RedoManipulation",
            KeyGesture = KeyGestureLocalized.Create(Key.Y, ModifierKeys.Control)
        };
        private static readonly BarButtonItemViewModel CompressManipulation = new(null)
        {
            LargeGlyphResourceKey = "document-zip-filled-large",
            MediumGlyphResourceKey = "document-zip-filled-small",
            SmallGlyphResourceKey = "document-zip-filled-small",
            RibbonStyle = RibbonItemStyles.All,
            ContentStringID = "CompressManipulation",
        };
        private static readonly BarButtonItemViewModel SplitWizard = new(null)
        {
            LargeGlyphResourceKey = "file-split-large",
            MediumGlyphResourceKey = "file-split-small",
            SmallGlyphResourceKey = "file-split-small",
            RibbonStyle = RibbonItemStyles.All,
            ContentStringID = "SplitWizard",
        };
        /// <summary>
        /// Its caption is switched between singular and plural keys in RotateCommandCanExecute,
        /// depending on how many pages are selected.
        /// </summary>
        private static readonly BarButtonItemViewModel RotatePages = new(null)
        {
            LargeGlyphResourceKey = "modify-rotate-large",
            MediumGlyphResourceKey = "modify-rotate-small",
            SmallGlyphResourceKey = "modify-rotate-small",
            RibbonStyle = RibbonItemStyles.All,
            ContentStringID = "RotateManipulation",
        };
        /// <summary>
        /// Moves the selected pages into a new document page; NewDocPagesCommandCanExecute switches
        /// its caption to the plural key when more than one page is selected.
        /// </summary>
        private static readonly BarButtonItemViewModel NewDocPages = new(null)
        {
            LargeGlyphResourceKey = "file-move-1-large",
            MediumGlyphResourceKey = "file-move-1-small",
            SmallGlyphResourceKey = "file-move-1-small",
            RibbonStyle = RibbonItemStyles.All,
            ContentStringID = "NewDocPages",
        };

        /// <summary>
        /// Offers the members of PdfFormat; FormatSelectCommand receives the chosen member's name
        /// as a string, and Value is kept in step with the active document's current format.
        /// </summary>
        private static readonly BarEnumSubButtonItemViewModel FormatSelect = new (typeof(PdfFormat), null)
        {
            LargeGlyphResourceKey = "file-move-1-large",
            MediumGlyphResourceKey = "file-move-1-small",
            SmallGlyphResourceKey = "file-move-1-small",
            RibbonStyle = RibbonItemStyles.All,
            ContentStringID = "FormatSelect",
        };


        #region Printing

        /// <summary>
        /// Bound to the viewer service's print command, so it has no command until that service is
        /// available.
        /// </summary>
        private static readonly BarButtonItemViewModel PrintDialog = new (null)
        {
            LargeGlyphResourceKey = "printer",
            MediumGlyphResourceKey = "printer",
            SmallGlyphResourceKey = "printer",
            RibbonStyle = RibbonItemStyles.All,
            KeyGesture = KeyGestureLocalized.Create(Key.P, ModifierKeys.Control),
            ContentStringID = "PrintDialog"
        };

        #endregion

        #region Viewer

        private static readonly BarButtonItemViewModel FindText = new (null)
        {
            LargeGlyphResourceKey = "find-in-page-large",
            MediumGlyphResourceKey = "find-in-page-small",
            SmallGlyphResourceKey = "find-in-page-small",
            RibbonStyle = RibbonItemStyles.All,
            KeyGesture = KeyGestureLocalized.Create(Key.F, ModifierKeys.Control),
            ContentStringID = "RibbonViewerGroupSearchCaption"
        };


        private static readonly BarButtonItemViewModel PrevPage = new (null)
        {
            LargeGlyphResourceKey = "page-left-large",
            MediumGlyphResourceKey = "page-left-small",
            SmallGlyphResourceKey = "page-left-small",
            RibbonStyle = RibbonItemStyles.All,
            KeyGesture = KeyGestureLocalized.Create(Key.Left, ModifierKeys.Control),
            ContentStringID = "Prev"
        };

        private static readonly BarButtonItemViewModel NextPage = new (null)
        {
            LargeGlyphResourceKey = "page-right-large",
            MediumGlyphResourceKey = "page-right-small",
            SmallGlyphResourceKey = "page-right-small",
            RibbonStyle = RibbonItemStyles.All,
            KeyGesture = KeyGestureLocalized.Create(Key.Right, ModifierKeys.Control),
            ContentStringID = "Next"
        };

        private static readonly BarButtonItemViewModel ZoomIn = new (null)
        {
            LargeGlyphResourceKey = "zoom-in-large",
            MediumGlyphResourceKey = "zoom-in-small",
            SmallGlyphResourceKey = "zoom-in-small",
            RibbonStyle = RibbonItemStyles.All,
            KeyGesture = KeyGestureLocalized.Create(Key.OemPlus, ModifierKeys.Control),
            ContentStringID = "ZoomIn"
        };
        private static readonly BarButtonItemViewModel ZoomOut = new (null)
        {
            LargeGlyphResourceKey = "zoom-out-large",
            MediumGlyphResourceKey = "zoom-out-small",
            SmallGlyphResourceKey = "zoom-out-small",
            RibbonStyle = RibbonItemStyles.All,
            KeyGesture = KeyGestureLocalized.Create(Key.OemMinus, ModifierKeys.Control),
            ContentStringID = "ZoomOut"
        };

        private static readonly BarSubButtonItemViewModel ZoomSub = new (null)
        {
            LargeGlyphResourceKey = "zoom-large",
            MediumGlyphResourceKey = "zoom-small",
            SmallGlyphResourceKey = "zoom-small",
            RibbonStyle = RibbonItemStyles.All,
            ContentStringID = "ZoomMode"
        };
        /// <summary>
        /// Zoom mode items pass their ZoomMode value as parameter to the viewer service's
        /// SetZoomModeCommand.
        /// </summary>
        private static readonly BarButtonItemViewModel ZoomMode_Custom = new (null)
        {
            CommandParameter = ZoomMode.Custom,
            ContentStringID = "ZoomMode_Custom",
        };
        private static readonly BarButtonItemViewModel ZoomMode_ActualSize = new (null)
        {
            CommandParameter = ZoomMode.ActualSize,
            ContentStringID = "ZoomMode_ActualSize",
        };
        private static readonly BarButtonItemViewModel ZoomMode_FitToWidth = new (null)
        {
            CommandParameter = ZoomMode.FitToWidth,
            ContentStringID = "ZoomMode_FitToWidth",
        };
        private static readonly BarButtonItemViewModel ZoomMode_FitToVisible = new (null)
        {
            CommandParameter = ZoomMode.FitToVisible,
            ContentStringID = "ZoomMode_FitToVisible",
        };
        private static readonly BarButtonItemViewModel ZoomMode_PageLevel = new (null)
        {
            CommandParameter = ZoomMode.PageLevel,
            ContentStringID = "ZoomMode_PageLevel",
        };


        /// <summary>
        /// Zoom level items pass a ZoomLevelEnum to this page's SetZoomFactorCommand, which turns
        /// the percentage into a factor before calling the viewer.
        /// </summary>
        private static readonly BarButtonItemViewModel ZoomLevelEnum_Zoom25 = new (null)
        {
            CommandParameter = ZoomLevelEnum.Zoom25,
            ContentStringID = "ZoomLevelEnum_Zoom25",
        };
        private static readonly BarButtonItemViewModel ZoomLevelEnum_Zoom50 = new (null)
        {
            CommandParameter = ZoomLevelEnum.Zoom50,
            ContentStringID = "ZoomLevelEnum_Zoom50",
        };
        private static readonly BarButtonItemViewModel ZoomLevelEnum_Zoom75 = new (null)
        {
            CommandParameter = ZoomLevelEnum.Zoom75,
            ContentStringID = "ZoomLevelEnum_Zoom75",
        };
        private static readonly BarButtonItemViewModel ZoomLevelEnum_Zoom100 = new (null)
        {
            CommandParameter = ZoomLevelEnum.Zoom100,
            ContentStringID = "ZoomLevelEnum_Zoom100",
        };
        private static readonly BarButtonItemViewModel ZoomLevelEnum_Zoom125 = new(null)
        {
            CommandParameter = ZoomLevelEnum.Zoom125,
            ContentStringID = "ZoomLevelEnum_Zoom125",
        };
        private static readonly BarButtonItemViewModel ZoomLevelEnum_Zoom150 = new (null)
        {
            CommandParameter = ZoomLevelEnum.Zoom150,
            ContentStringID = "ZoomLevelEnum_Zoom150",
        };
        private static readonly BarButtonItemViewModel ZoomLevelEnum_Zoom200 = new (null)
        {
            CommandParameter = ZoomLevelEnum.Zoom200,
            ContentStringID = "ZoomLevelEnum_Zoom200",
        };
        private static readonly BarButtonItemViewModel ZoomLevelEnum_Zoom400 = new (null)
        {
            CommandParameter = ZoomLevelEnum.Zoom400,
            ContentStringID = "ZoomLevelEnum_Zoom400",
        };
        private static readonly BarButtonItemViewModel ZoomLevelEnum_Zoom500 = new (null)
        {
            CommandParameter = ZoomLevelEnum.Zoom500,
            ContentStringID = "ZoomLevelEnum_Zoom500",
        };


        /// <summary>
        /// Layout items pass a PdfPageLayout to the viewer's SetPageLayoutCommand; LayoutThreePage
        /// and CommandShowCoverPage carry no parameter and are bound to ThreeColumnsCommand and
        /// ShowCoverPageCommand instead.
        /// </summary>
        private static readonly BarButtonItemViewModel LayoutSingle = new (null)
        {
            CommandParameter = PdfPageLayout.SinglePage,
            RibbonStyle = RibbonItemStyles.All,
            ContentStringID = "LayoutSingle",
        };
        private static readonly BarButtonItemViewModel LayoutTwo = new (null)
        {
            CommandParameter = PdfPageLayout.TwoColumnLeft,
            RibbonStyle = RibbonItemStyles.All,
            ContentStringID = "LayoutTwo",
        };
        private static readonly BarButtonItemViewModel LayoutTwoPage = new (null)
        {
            CommandParameter = PdfPageLayout.TwoPageLeft,
            RibbonStyle = RibbonItemStyles.All,
            ContentStringID = "LayoutTwoPage",
        };
        private static readonly BarButtonItemViewModel LayoutThreePage = new (null)
        {
            RibbonStyle = RibbonItemStyles.All,
            ContentStringID = "LayoutThreePage",
        };
        private static readonly BarButtonItemViewModel CommandShowCoverPage = new (null)
        {
            RibbonStyle = RibbonItemStyles.All,
            ContentStringID = "CommandShowCoverPage",
        };
        private static readonly BarButtonItemViewModel LayoutContScroll = new (null)
        {
            RibbonStyle = RibbonItemStyles.All,
            CommandParameter = PdfPageLayout.OneColumn,
            ContentStringID = "LayoutContScroll",
        };

        private static readonly BarSubButtonItemViewModel CommandPageLayoutCaption = new (null)
        {
            LargeGlyphResourceKey = "page-break-large",
            MediumGlyphResourceKey = "page-break-small",
            SmallGlyphResourceKey = "page-break-small",
            RibbonStyle = RibbonItemStyles.All,
            ContentStringID = "CommandPageLayoutCaption",
        };

        #endregion

        /// <summary>
        /// Each member's value is the zoom percentage; SetZoomFactorCommandExecute divides it by
        /// 100, so Zoom125 becomes a factor of 1.25.
        /// </summary>
        public enum ZoomLevelEnum
        {
            Zoom25 = 25,
            Zoom50 = 50,
            Zoom75 = 75,
            Zoom100 = 100,
            Zoom125 = 125,
            Zoom150 = 150,
            Zoom200 = 200,
            Zoom400 = 400,
            Zoom500 = 500
        }


        #endregion

        #endregion

        #region Properties and fields

        /// <summary>
        /// One-based page number last reported by the viewer through CurrentPageChanged; it is
        /// restored when a viewer service is attached and when a preview finishes loading.
        /// </summary>
        private int? LastSelectedPageNumber;
        /// <summary>
        /// Gates the viewer callbacks: cleared whenever PreviewPdfFilePath changes and set again by
        /// DocumentLoadedCommandExecute, so selection, page and visibility events raised while a
        /// new preview loads do not overwrite this page's state.
        /// </summary>
        private bool Loaded;

        public override string Header { get => GetValue<string>(); protected set => SetValue(value); }

        public IDocumentProcessor Document { get; private set; }
        public string PreviewPdfFilePath
        {
            get => GetValue<string>();
            set
            {
                // A null value or a different path counts as a change and clears Loaded; assigning
                // the same path again leaves it set.
                if (value?.Equals(PreviewPdfFilePath) != true)
                {
                    Loaded = false;
                }
                SetValue(value);
            }
        }
        /// <summary>
        /// Zero-based indexes of the selected pages; the thumbnail service works with one-based
        /// page numbers, so values are shifted by one wherever the two meet.
        /// </summary>
        public IEnumerable<int> SelectedPageIndexes
        {
            get => GetValue<IEnumerable<int>>();
            set
            {
                // SetValue reports whether the value really changed, so the selection-dependent
                // commands are re-queried only on an actual change.
                if (SetValue(value))
                {
                    OnSelectedIndexesChanged();
                }
            }
        }
        /// <summary>
        /// The thumbnail under the pointer during a page drag; HoverdItemDragDock on the next line
        /// tells which side of it the drop would land on.
        /// </summary>
        public PdfThumbnailPageControlItem HoverdItem { get => GetValue<PdfThumbnailPageControlItem>(); set => SetValue(value); }
        public Dock HoverdItemDragDock { get => GetValue<Dock>(); set => SetValue(value); }

        public bool IsViewerVisible
        {
            get => GetValue<bool>(); set
            {
                SetValue(value);
                // Runs on every assignment, even when the value is unchanged, so the viewer groups
                // are re-evaluated each time the viewer reports its visibility.
                OnViewerVisibleChanged();
            }
        }
        /// <summary>
        /// Null while the list is being rebuilt; UpdateAttachmentList regenerates it only when it
        /// is null, so code that changes attachments clears it to force a reload.
        /// </summary>
        public IEnumerable<AttachmentViewModel> Attachments { get => GetValue<IEnumerable<AttachmentViewModel>>(); set => SetValue(value); }
        #endregion

        #region Constructors
        /// <summary>
        /// Starts loading on a pool thread and returns at once; Header takes the file name
        /// immediately so the tab has a title before InitAsync finishes. Both event subscriptions
        /// made here are removed again in Close.
        /// </summary>
        public FilePageViewModel(IDocumentProcessor document)
        {
            NavigationController.Instance.ActivePageChanged += Instance_ActivePageChanged;
            Header = document.Filename;
            Document = document;
            
            ThreadPool.QueueUserWorkItem(_ => InitAsync());
            InitClipBoard();
        }

        /// <summary>
        /// Every open page receives this event, so each one decides in OnViewChanged whether to
        /// take over or drop the shared ribbon tabs.
        /// </summary>
        private void Instance_ActivePageChanged(object? sender, IPage e)
        {
            OnViewChanged();
        }

        /// <summary>
        /// Loads the document, then branches on LoadError: a restore failure removes and closes the
        /// page, other errors only notify the bindings, and a successful load publishes preview
        /// path, flags and header and starts attachment listing and, for an embedded invoice,
        /// validation on further pool threads.
        /// </summary>
        private async Task InitAsync()
        {
            IsBusy = true;
            await Document.InitAsync(true);
            BusyAttachments = true;
            switch (Document?.LoadError)
            {
                case LoadErrorEnum.RestoreError:
                    HasChanges = false;
                    NavigationController.Instance.Remove(this);
                    Close();
                    break;
                case LoadErrorEnum.WrongFormat:
                case LoadErrorEnum.LoginError:
                case LoadErrorEnum.IncorrectPassword:
                case LoadErrorEnum.Unknown:
                    // The Document reference itself is unchanged; raising the notification makes
                    // bindings re-read it and its LoadError after a failed load.
                    RaisePropertyChanged(nameof(Document));
                    break;
                default:
                    ThreadPool.QueueUserWorkItem(_ => UpdateAttachmentList(), null);
                    if (Document?.HasEmbeddedInvoice == true)
                    {
                        ThreadPool.QueueUserWorkItem(_ => ValidateInvoiceCommandExecute(), null);
                    }
                    PreviewPdfFilePath = Document?.PreviewPdf;
                    HasEmbeddedInvoice = Document?.HasEmbeddedInvoice == true;
                    HasChanges = Document?.HasChanges == true;
                    Header = Document?.Filename;
                    // FormatSelect is shared by all pages, so only the active page may write its
                    // value.
                    if (NavigationController.Instance.ActivePage == this)
                    {
                        FormatSelect.Value = Document?.Format;
                    }
                    IsBusy = false;

                    // Brings the document tab of the ribbon to the front after a successful load.
                    RibbonPagePageMain.IsSelected = true;
                    break;
            }
        }

        /// <summary>
        /// Fills the shared optimization options: JPEG recompression with resizing and a
        /// MaxResolution of 600, linking of duplicate streams, reuse of page content and removal of
        /// unused objects and streams, while private info is kept.
        /// </summary>
        private static void SetCompressOptions()
        {
            CompressOptions = new()
            {
                LinkDuplicateStreams = true,
                AllowReusePageContent = true,
                RemoveUnusedObjects = true,
                RemovePrivateInfo = false,
                RemoveUnusedStreams = true,
                ImageEncoding = ImageEncoding.Jpeg,
            };
            CompressOptions.ImageCompressionOptions.CompressImages = true;
            CompressOptions.ImageCompressionOptions.Encoding = ImageEncoding.Jpeg;
            CompressOptions.ImageCompressionOptions.MaxResolution = 600;
            CompressOptions.ImageCompressionOptions.ResizeImages = true;
        }

        #endregion

        #region Methods
        /// <summary>
        /// Returns false while the document has unsaved changes and records that in CloseRequested;
        /// the close is then finished through CloseRequestedCommand, which sets ForceClose so the
        /// next call returns true.
        /// </summary>
        public override bool CanClose()
        {
            if (ForceClose)
            {
                return true;
            }
            // CloseRequested is assigned the result of the change test, and that same value
            // decides the return.
            if (CloseRequested = Document?.HasChanges == true)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Unsubscribes from controller and window events and disposes the document; Document is
        /// null afterwards, which the CanExecute checks and the many null-conditional reads in this
        /// class take into account.
        /// </summary>
        public override void Close()
        {
            base.Close();
            // The unsubscriptions are marshalled to the UI thread because Close can also be
            // reached from InitAsync on a pool thread.
            App.Current.Dispatcher.Invoke(() =>
            {
                IsBusy = true;
                NavigationController.Instance.ActivePageChanged -= Instance_ActivePageChanged;
                MainController.Instance.ClipBoardChanged -= ClipBoardChanged;
                App.Current.MainWindow.MouseMove -= MainWindow_MouseMove;
            });
            Document?.Dispose();
            Document = null;
            PreviewPdfFilePath = null;

        }

        #region Ribbon

        /// <summary>
        /// Assembles the static ribbon layout once, from the static constructor: a document tab
        /// with administration, main, clipboard, page and validation groups, and a viewer tab with
        /// search, navigation and view groups. No commands are set here; SetRibbonCommands fills
        /// them in for the active page.
        /// </summary>
        private static void SetRibbon()
        {
            RibbonPageGroupPageAdministration.Add(SaveDocument);
            RibbonPageGroupPageAdministration.Add(SaveDocumentAs);
            RibbonPageGroupPageAdministration.Add(PrintDialog);

            RibbonPageGroupPageMain.Add(FormatSelect);
            RibbonPageGroupPageMain.Add(AppendFiles);
            RibbonPageGroupPageMain.Add(CompressManipulation);
            RibbonPageGroupPageMain.Add(SplitWizard);


            RibbonPageGroupPageOverview.Add(UndoManipulation);
            RibbonPageGroupPageOverview.Add(RedoManipulation);
            RibbonPageGroupPageOverview.Add(RotatePages);
            RibbonPageGroupPageOverview.Add(NewDocPages);
            RibbonPageGroupPageOverview.Add(RemoveSelectedPages);

            RibbonPageGroupClipboard.Add(CutPages);
            RibbonPageGroupClipboard.Add(CopyPages);
            RibbonPageGroupClipboard.Add(PastePages);

            RibbonPageGroupValidation.Add(ValidateInvoice);

            RibbonPagePageMain.Groups.Add(RibbonPageGroupPageAdministration);
            RibbonPagePageMain.Groups.Add(RibbonPageGroupPageMain);
            RibbonPagePageMain.Groups.Add(RibbonPageGroupClipboard);
            RibbonPagePageMain.Groups.Add(RibbonPageGroupPageOverview);
            RibbonPagePageMain.Groups.Add(RibbonPageGroupValidation);


            #region Viewer

            RibbonViewerGroupSearch.Add(FindText);

            RibbonViewerGroupNav.Add(PrevPage);
            RibbonViewerGroupNav.Add(NextPage);

            // The zoom submenu lists the fixed percentages first, then a separator, then the zoom
            // modes.
            ZoomSub.SubItemsHolder.Add(ZoomLevelEnum_Zoom25);
            ZoomSub.SubItemsHolder.Add(ZoomLevelEnum_Zoom50);
            ZoomSub.SubItemsHolder.Add(ZoomLevelEnum_Zoom75);
            ZoomSub.SubItemsHolder.Add(ZoomLevelEnum_Zoom100);
            ZoomSub.SubItemsHolder.Add(ZoomLevelEnum_Zoom125);
            ZoomSub.SubItemsHolder.Add(ZoomLevelEnum_Zoom150);
            ZoomSub.SubItemsHolder.Add(ZoomLevelEnum_Zoom200);
            ZoomSub.SubItemsHolder.Add(ZoomLevelEnum_Zoom400);
            ZoomSub.SubItemsHolder.Add(ZoomLevelEnum_Zoom500);
            ZoomSub.SubItemsHolder.Add(new BarItemSeparatorViewModel());
            ZoomSub.SubItemsHolder.Add(ZoomMode_Custom);
            ZoomSub.SubItemsHolder.Add(ZoomMode_ActualSize);
            ZoomSub.SubItemsHolder.Add(ZoomMode_FitToVisible);
            ZoomSub.SubItemsHolder.Add(ZoomMode_FitToWidth);
            ZoomSub.SubItemsHolder.Add(ZoomMode_PageLevel);

            RibbonViewerGroupView.Add(ZoomIn);
            RibbonViewerGroupView.Add(ZoomOut);
            RibbonViewerGroupView.Add(ZoomSub);

            RibbonViewerGroupView.Add(new BarItemSeparatorViewModel());
            RibbonViewerGroupView.Add(CommandPageLayoutCaption);
            CommandPageLayoutCaption.SubItemsHolder.Add(LayoutSingle);
            CommandPageLayoutCaption.SubItemsHolder.Add(LayoutTwo);
            CommandPageLayoutCaption.SubItemsHolder.Add(LayoutTwoPage);
            CommandPageLayoutCaption.SubItemsHolder.Add(LayoutThreePage);
            CommandPageLayoutCaption.SubItemsHolder.Add(LayoutContScroll);
            CommandPageLayoutCaption.SubItemsHolder.Add(new BarItemSeparatorViewModel());
            CommandPageLayoutCaption.SubItemsHolder.Add(CommandShowCoverPage);


            RibbonViewerMain.Groups.Add(RibbonViewerGroupSearch);
            RibbonViewerMain.Groups.Add(RibbonViewerGroupNav);
            RibbonViewerMain.Groups.Add(RibbonViewerGroupView);

            #endregion


        }
        /// <summary>
        /// Runs once for the type, before the first instance exists, so the shared compress options
        /// and ribbon structure are in place before any SetRibbonCommands call.
        /// </summary>
        static FilePageViewModel()
        {
            SetCompressOptions();
            SetRibbon();
        }

        /// <summary>
        /// Uses an as-cast, so this is null when the application's main window is not a MainWindow.
        /// </summary>
        public static MainWindow MainWindow
        {
            get => App.Current.MainWindow as MainWindow;
        }
        /// <summary>
        /// Points every shared ribbon item at this page: editing items at this instance's commands,
        /// viewer items at the current PdfViewerService's commands, which stay null while no
        /// service is attached. Called when the page becomes active and again from
        /// ServiceContainerChanged once a viewer service appears, so the viewer buttons start
        /// working after the view has loaded.
        /// </summary>
        private void SetRibbonCommands()
        {
            SaveDocument.Command = SaveDocumentCommand;
            SaveDocumentAs.Command = SaveDocumentCommand;
            AppendFiles.Command = AppendFilesCommand;
            UndoManipulation.Command = RevertCommand;
            RedoManipulation.Command = UndoRevertCommand;
            RemoveSelectedPages.Command = RemoveSelectedPagesCommand;
            CopyPages.Command = CopyPagesCommand;
            PastePages.Command = PastePagesCommand;
            CutPages.Command = CutPagesCommand;
            NewDocPages.Command = NewDocPagesCommand;
            CompressManipulation.Command = CompressCommand;
            SplitWizard.Command = SplitWizardCommand;
            RotatePages.Command = RotateCommand;
            RotatePages.ContentStringID ??= "RotateManipulation";

            FormatSelect.Command = FormatSelectCommand;
            FormatSelect.Value = Document?.Format;
            ValidateInvoice.Command = ValidateInvoiceCommand;

            #region Viewer

            var ps = PdfViewerService;
            PrintDialog.Command = ps?.ShowPrintCommand;
            FindText.Command = ps?.SearchCommand;
            NextPage.Command = ps?.NextPageCommand;
            PrevPage.Command = ps?.PreviousPageCommand;
            ZoomIn.Command = ps?.ZoomInCommand;
            ZoomOut.Command = ps?.ZoomOutCommand;
            ZoomMode_ActualSize.Command = ps?.SetZoomModeCommand;
            ZoomMode_Custom.Command = ps?.SetZoomModeCommand;
            ZoomMode_FitToVisible.Command = ps?.SetZoomModeCommand;
            ZoomMode_FitToWidth.Command = ps?.SetZoomModeCommand;
            ZoomMode_PageLevel.Command = ps?.SetZoomModeCommand;

            // Zoom percentages go through this page's SetZoomFactorCommand rather than straight to
            // the viewer, because the enum value must first be turned into a factor.
            ZoomLevelEnum_Zoom25.Command = SetZoomFactorCommand;
            ZoomLevelEnum_Zoom50.Command = SetZoomFactorCommand;
            ZoomLevelEnum_Zoom75.Command = SetZoomFactorCommand;
            ZoomLevelEnum_Zoom100.Command = SetZoomFactorCommand;
            ZoomLevelEnum_Zoom125.Command = SetZoomFactorCommand;
            ZoomLevelEnum_Zoom150.Command = SetZoomFactorCommand;
            ZoomLevelEnum_Zoom200.Command = SetZoomFactorCommand;
            ZoomLevelEnum_Zoom400.Command = SetZoomFactorCommand;
            ZoomLevelEnum_Zoom500.Command = SetZoomFactorCommand;

            LayoutSingle.Command = ps?.SetPageLayoutCommand;
            LayoutTwo.Command = ps?.SetPageLayoutCommand;
            LayoutTwoPage.Command = ps?.SetPageLayoutCommand;
            // The three-column layout has no PdfPageLayout value here and is set through
            // ThreeColumnsCommand, which calls SetPageDisplay directly.
            LayoutThreePage.Command = ThreeColumnsCommand;
            CommandShowCoverPage.Command = ps?.ShowCoverPageCommand;
            LayoutContScroll.Command = ps?.SetPageLayoutCommand;

            ps?.SetViewerToPdfCommandProvider();

            #endregion

            // The append submenu is rebuilt on each activation and lists every other open page
            // that is an IBarItem; because such pages expose AppendFiles.Command with themselves
            // as CommandParameter, choosing an entry runs the active page's AppendFilesCommand
            // with that page's view model.
            AppendFiles.SubItemsHolder.Clear();
            var others = NavigationController.Instance.Pages?.OfType<IBarItem>()?.Except(new IBarItem[] { this })?.ToArray();
            if (others != null && others.Any())
            {
                AppendFiles.SubItemsHolder.Add(others);
            }

        }

        #endregion

        #region Overrides


        /// <summary>
        /// When this page becomes active it refreshes its change flag, rebinds the shared items and
        /// adds both ribbon tabs; when a page that is not a file page becomes active, the tabs are
        /// removed. Switching between two file pages removes nothing, because the newly active page
        /// handles the event and rebinds the items itself.
        /// </summary>
        private void OnViewChanged()
        {
            if (NavigationController.Instance.ActivePage == this)
            {
                HasChanges = Document?.HasChanges == true;
                SetRibbonCommands();
                OnViewerVisibleChanged();
                RibbonController.Instance.DefaultCategory.Add(RibbonPagePageMain);
                RibbonController.Instance.DefaultCategory.Add(RibbonViewerMain);
            }
            else if (NavigationController.Instance.ActivePage is not FilePageViewModel)
            {
                RibbonController.Instance.DefaultCategory.Remove(RibbonPagePageMain);
                RibbonController.Instance.DefaultCategory.Remove(RibbonViewerMain);
            }
        }

        /// <summary>
        /// Focusing the page's view makes it the navigation controller's active page.
        /// </summary>
        public override void OnIsFocusedChanged()
        {
            base.OnIsFocusedChanged();
            if (IsFocused)
            {
                NavigationController.Instance.ActivatePage(this);
            }
        }

        /// <summary>
        /// Busy changes on inactive pages are ignored entirely, base handler included, because the
        /// shared ribbon buttons are bound to the active page's commands. For the active page it
        /// re-syncs the format selector and re-queries every command whose CanExecute checks
        /// IsNotBusy.
        /// </summary>
        protected override void OnIsBusyChanged(bool newValue, bool oldValue)
        {
            if (NavigationController.Instance.ActivePage != this)
            {
                return;
            }
            FormatSelect.Value = Document?.Format;
            base.OnIsBusyChanged(newValue, oldValue);
            _FormatSelectCommand?.InvokeCanExecuteChanged(this);
            _SplitWizardCommand?.InvokeCanExecuteChanged(this);
            _AppendFilesCommand?.InvokeCanExecuteChanged(this);
            _PastePagesCommand?.InvokeCanExecuteChanged(this);
            _CompressCommand?.InvokeCanExecuteChanged(this);
            _SplitDocumentCommand?.InvokeCanExecuteChanged(this);
            _SaveDocumentCommand?.InvokeCanExecuteChanged(this);
            _UndoRevertCommand?.InvokeCanExecuteChanged(this);
            _RevertCommand?.InvokeCanExecuteChanged(this);
            OnSelectedIndexesChanged();
        }

        /// <summary>
        /// Re-queries the commands whose availability depends on the selection; also reached from
        /// OnIsBusyChanged, since the same commands check IsNotBusy as well.
        /// </summary>
        protected void OnSelectedIndexesChanged()
        {
            _RemoveSelectedPagesCommand?.InvokeCanExecuteChanged(this);
            _NewDocPagesCommand?.InvokeCanExecuteChanged(this);
            _CopyPagesCommand?.InvokeCanExecuteChanged(this);
            _CutPagesCommand?.InvokeCanExecuteChanged(this);
            _RotateCommand?.InvokeCanExecuteChanged(this);
        }
        /// <summary>
        /// The view and search groups of the viewer tab are enabled only while the viewer panel is
        /// visible, and only the active page may toggle them.
        /// </summary>
        protected void OnViewerVisibleChanged()
        {
            if (NavigationController.Instance.ActivePage != this)
            {
                return;
            }
            RibbonViewerGroupView.IsEnabled = IsViewerVisible;
            RibbonViewerGroupSearch.IsEnabled = IsViewerVisible;
        }

        #endregion

        #region SetZoomFactorCommand

        private RelayCommand<ZoomLevelEnum> _SetZoomFactorCommand;
        public RelayCommand<ZoomLevelEnum> SetZoomFactorCommand
        {
            get
            {
                return _SetZoomFactorCommand ??
                       (_SetZoomFactorCommand = new RelayCommand<ZoomLevelEnum>(
                                                    SetZoomFactorCommandExecute));
            }
        }

        /// <summary>
        /// Example: Zoom75 has the value 75, so the viewer receives a zoom factor of 0.75f.
        /// </summary>
        private void SetZoomFactorCommandExecute(ZoomLevelEnum e)
        {
            var z = (int)e;
            PdfViewerService?.SetZoomFactorCommand.Execute(z / 100f);
        }
        #endregion

        #region CloseRequestedCommand

        private RelayCommand<bool> _CloseRequestedCommand;
        public override RelayCommand<bool> CloseRequestedCommand
        {
            get
            {
                return _CloseRequestedCommand ??
                       (_CloseRequestedCommand = new RelayCommand<bool>(
                                                     CloseRequestedCommandExecute));
            }
        }

        /// <summary>
        /// Called with true to discard changes and close through the navigation controller, or with
        /// false to cancel; in both cases the pending close request is cleared.
        /// </summary>
        private void CloseRequestedCommandExecute(bool forceClose)
        {
            ForceClose = forceClose;
            if (forceClose)
            {
                NavigationController.Instance.ClosePage(this);
            }
            CloseRequested = false;
        }
        #endregion


        #region PasswordEnterCommand

        private RelayCommand<string> _PasswordEnterCommand;
        public RelayCommand<string> PasswordEnterCommand
        {
            get
            {
                return _PasswordEnterCommand ??
                       (_PasswordEnterCommand = new RelayCommand<string>(
                                                    PasswordEnterCommandExecute));
            }
        }

        /// <summary>
        /// Blank input is ignored. Otherwise the password is stored on the document, the load error
        /// is reset and loading starts again on a pool thread, where InitAsync decides from
        /// LoadError whether the password was accepted.
        /// </summary>
        private void PasswordEnterCommandExecute(string password)
        {
            if (string.IsNullOrWhiteSpace(password))
            {
                return;
            }
            Document.Password = password;
            Document.ResetError();
            RaisePropertyChanged(nameof(Document));//Damit DocProceccor neu geladen wird, bzw. Ansicht neu eingerichtet wird
            Task.Run(() => InitAsync());
        }
        #endregion

        #region RetryLoadingCommand

        private RelayCommand _RetryLoadingCommand;
        public RelayCommand RetryLoadingCommand
        {
            get
            {
                return _RetryLoadingCommand ??
                       (_RetryLoadingCommand = new RelayCommand(
                                                   RetryLoadingCommandExecute));
            }
        }

        /// <summary>
        /// Same reload path as a password entry, but keeps whatever password the document already
        /// holds.
        /// </summary>
        private void RetryLoadingCommandExecute()
        {
            Document.ResetError();
            RaisePropertyChanged(nameof(Document));//Damit DocProceccor neu geladen wird, bzw. Ansicht neu eingerichtet wird
            Task.Run(() => InitAsync());
        }
        #endregion

        #region SaveDocumentCommand
        private RelayCommand<bool> _SaveDocumentCommand;
        public RelayCommand<bool> SaveDocumentCommand
        {
            get
            {
                return _SaveDocumentCommand ??
                       (_SaveDocumentCommand = new RelayCommand<bool>(
                                                   SaveDocumentCommandExecute,
                                                   SaveDocumentCommandCanExecute));
            }
        }

        /// <summary>
        /// Header and change flag are refreshed only when Save reports success, so a save-as can
        /// give the tab the new file name; a cancelled or failed save leaves both as they were.
        /// </summary>
        private void SaveDocumentCommandExecute(bool isSaveAs)
        {
            IsBusy = true;
            if (Document.Save(isSaveAs))
            {
                Header = Document.Filename;
				HasChanges = Document.HasChanges;
			}
            IsBusy = false;
        }

        private bool SaveDocumentCommandCanExecute(bool isSaveAs)
        {
            return IsNotBusy && Document != null;
        }
        #endregion

        #region AppendFilesCommand

        private RelayCommand<FilePageViewModel> _AppendFilesCommand;
        public RelayCommand<FilePageViewModel> AppendFilesCommand
        {
            get
            {
                return _AppendFilesCommand ??
                       (_AppendFilesCommand = new RelayCommand<FilePageViewModel>(
                                                  AppendFilesCommandExecute,
                                                  AppendFilesCommandCanExecute));
            }
        }

        /// <summary>
        /// With a page view model as parameter, which comes from the append submenu, that page's
        /// document is appended directly. Without one the user picks files in an open dialog and
        /// each chosen document becomes an AddDocument inside one ManipulationContainer; cancelling
        /// or choosing nothing usable does nothing.
        /// </summary>
        private void AppendFilesCommandExecute(FilePageViewModel vm)
        {
            if (vm?.Document is { } d)
            {
                // Both append paths pass -1 as the AddDocument index, whereas the page-drop
                // handler passes a computed zero-based position.
                DocumentManipulationCommandExecute(new AddDocument(-1, d));
                return;
            }
            var docs = MainController.Instance.ShowOpenFileDialog(MainController.FileManagerFilterEnum.DocumentsExtInDesc)?.OfType<IDocumentProcessor>().ToArray();
            if (docs == null || !docs.Any())
            {
                return;
            }
            var manis = docs.Select(x => new AddDocument(-1, x, true)).ToArray();
            var man = new ManipulationContainer(manis);
            DocumentManipulationCommandExecute(man);
        }

        private bool AppendFilesCommandCanExecute(FilePageViewModel vm)
        {
            return IsNotBusy && Document != null;
        }
        #endregion

        #region GetPaswordCommand

        private RelayCommand<GetDocumentPasswordEventArgs> _GetPaswordCommand;
        public RelayCommand<GetDocumentPasswordEventArgs> GetPaswordCommand
        {
            get
            {
                return _GetPaswordCommand ??
                       (_GetPaswordCommand = new RelayCommand<GetDocumentPasswordEventArgs>(
                                                GetPaswordCommandExecute));
            }
        }

        /// <summary>
        /// Answers the viewer's request for the document password by copying the stored password
        /// character by character into a new SecureString, then marks the request handled.
        /// </summary>
        private void GetPaswordCommandExecute(GetDocumentPasswordEventArgs e)
        {
            e.Password = new SecureString();

            var pass = Document.Password;
            for (int i = 0; i < pass.Length; i++)
            {
                var c = pass[i];
                e.Password.AppendChar(c);
            }
            e.Handled = true;
        }
        #endregion

        #region OpenAttachmentCommand

        private RelayCommand<AttachmentViewModel> _OpenAttachmentCommand;
        public RelayCommand<AttachmentViewModel> OpenAttachmentCommand
        {
            get
            {
                return _OpenAttachmentCommand ??
                       (_OpenAttachmentCommand = new RelayCommand<AttachmentViewModel>(
                                                     OpenAttachmentCommandExecute,
                                                     OpenAttachmentCommandCanExecute));
            }
        }

        /// <summary>
        /// Looks the attachment up by object id in the viewer's attachment map, skips it when it
        /// has no data or its extension is on the configured blacklist, writes the bytes to a temp
        /// file and hands that file to explorer to open.
        /// </summary>
        private async void OpenAttachmentCommandExecute(AttachmentViewModel e)
        {
            PdfViewerService.GetAttachments().TryGetValue(e.ObjID, out PdfFileSpecification fileSpec);
            if (fileSpec == null || fileSpec.FileData == null || App.Config.AttachmentBlacklist.Contains(Path.GetExtension(e.FileName)))
            {
                return;
            }

            // The random prefix keeps two attachments with the same name from writing to the same
            // temp path, while the original name and extension stay at the end so the shell picks
            // the matching handler.
            var tempFilePath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + "_" + Path.GetFileName(e.FileName));
            await using FileStream fs = new(tempFilePath, FileMode.Create, FileAccess.Write);
            await fs.WriteAsync(fileSpec.FileData, 0, fileSpec.FileData.Length);
            // The stream is closed before explorer is started, so the file is completely written
            // and no longer held open by this process.
            fs.Close();
            Process.Start("explorer", $"\"{tempFilePath}\"");
        }
        private bool OpenAttachmentCommandCanExecute(AttachmentViewModel e)
        {
            return e != null && PdfViewerService != null;
        }
        #endregion

        #region ShowPageCommand

        private RelayCommand<MouseButtonEventArgs> _ShowPageCommand;
        public RelayCommand<MouseButtonEventArgs> ShowPageCommand
        {
            get
            {
                return _ShowPageCommand ??
                       (_ShowPageCommand = new RelayCommand<MouseButtonEventArgs>(
                                               ShowPageCommandExecute));
            }
        }

        /// <summary>
        /// Only a left click acts; the viewer panel is made visible first, then the viewer is moved
        /// to the page it last reported as current.
        /// </summary>
        private void ShowPageCommandExecute(MouseButtonEventArgs e)
        {
            if (e.ChangedButton != MouseButton.Left)
            {
                return;
            }

            //Damit der ExternSelectCommand ausgeführt werden kann
            PdfViewerService.SetActive(DevExpress.Xpf.Docking.Base.AutoHideExpandState.Visible);

            var selectedpage = LastSelectedPageNumber;
            if (PdfViewerService is { } s)
            {
                // Applied through the dispatcher at Background priority, so it runs after pending
                // layout and render work of the panel that was just made visible.
                if (selectedpage != null)
                {
                    // bug workaround
                    App.Current.Dispatcher.Invoke(() => s.CurrentPageNumber = selectedpage.Value, DispatcherPriority.Background);

                }
            }

        }

        #endregion

        #region SplitWizardCommand

        private RelayCommand _SplitWizardCommand;
        public RelayCommand SplitWizardCommand
        {
            get
            {
                return _SplitWizardCommand ??
                       (_SplitWizardCommand = new RelayCommand(
                                                  SplitWizardCommandExecute,
                                                  SplitWizardCommandCanExecute));
            }
        }

        /// <summary>
        /// Opens the split wizard modally with the page count and the original file's folder as
        /// default target; the dialog result is not used, only the view model's Canceled flag
        /// decides whether Process runs on a pool thread while the page shows busy.
        /// </summary>
        private async void SplitWizardCommandExecute()
        {
            var vm = new SplitWizardViewModel(Document.PageCount)
            {
                SaveToPath = Path.GetDirectoryName(Document.OrgPdfFilePath)
            };
            SplitWizard d = new () { DataContext = vm, Owner = App.Current.MainWindow };
            var res = d.ShowDialog();
            if (!vm.Canceled)
            {
                IsBusy = true;
                await Task.Run(() => vm.Process(Document));
                IsBusy = false;
            }
        }

        private bool SplitWizardCommandCanExecute()
        {
            return IsNotBusy && Document != null;
        }
        #endregion

        #region ThumbnailsCommand

        private RelayCommand _DocumentLoadedCommand;
        public RelayCommand DocumentLoadedCommand
        {
            get
            {
                return _DocumentLoadedCommand ??
                       (_DocumentLoadedCommand = new RelayCommand(DocumentLoadedCommandExecute));
            }
        }

        /// <summary>
        /// Called when the viewer has loaded the current preview. It copies the zero-based
        /// selection into the thumbnails as one-based numbers, so indexes 0 and 2 highlight pages 1
        /// and 3, restores the last page, and only then sets Loaded so viewer callbacks are
        /// accepted again.
        /// </summary>
        private void DocumentLoadedCommandExecute()
        {

            var hp = ThumbnailsService?.HighlightedPageNumbers;
            if (hp != null)
            {
                var o = SelectedPageIndexes?.ToArray();
                hp.Clear();
                if (o != null)
                {
                    foreach (int p in o)
                    {
                        hp.Add(p + 1);
                    }
                }
            }
            var p8 = PdfViewerService;
            if (p8 != null && LastSelectedPageNumber != null)
            {
                p8.CurrentPageNumber = LastSelectedPageNumber.Value;
            }
            Loaded = true;
        }

        private RelayCommand _ThreeColumnsCommand;
        public RelayCommand ThreeColumnsCommand
        {
            get
            {
                return _ThreeColumnsCommand ??
                       (_ThreeColumnsCommand = new RelayCommand(
                                                   ThreeColumnsCommandExecute));
            }
        }

        /// <summary>
        /// Shows the pages in column mode with three columns side by side.
        /// </summary>
        private void ThreeColumnsCommandExecute()
        {
            PdfViewerService?.SetPageDisplay(PageDisplayMode.Columns, 3, false, false);
        }
        #endregion


        #region ClipBoard

        private void InitClipBoard()
        {
            MainController.Instance.ClipBoardChanged += ClipBoardChanged;
        }

        /// <summary>
        /// A copy on any page replaces the shared clipboard, so every open page re-queries whether
        /// paste is possible.
        /// </summary>
        private void ClipBoardChanged(object sender, IDocumentManipulation e)
        {
            _PastePagesCommand?.InvokeCanExecuteChanged(this);
        }

        #region RemoveSelectedPagesCommand

        private RelayCommand _RemoveSelectedPagesCommand;
        public RelayCommand RemoveSelectedPagesCommand
        {
            get
            {
                return _RemoveSelectedPagesCommand ??
                       (_RemoveSelectedPagesCommand = new RelayCommand(
                                                          RemoveSelectedPagesCommandExecute,
                                                          RemoveSelectedPagesCommandCanExecute));
            }
        }

        /// <summary>
        /// The indexes are captured before the selection is cleared; after the commit the selection
        /// may be set again from the manipulation's ManipulatedIndexes.
        /// </summary>
        private void RemoveSelectedPagesCommandExecute()
        {
            var d = new RemovePage(SelectedPageIndexes.ToArray());
            SelectedPageIndexes = null;
            DocumentManipulationCommandExecute(d);
        }

        private bool RemoveSelectedPagesCommandCanExecute()
        {
            return IsNotBusy && Document != null && SelectedPageIndexes is { } indexes && indexes.Count() > 0;
        }
        #endregion

        #region CopyPagesCommand

        private RelayCommand _CopyPagesCommand;
        public RelayCommand CopyPagesCommand
        {
            get
            {
                return _CopyPagesCommand ??
                       (_CopyPagesCommand = new RelayCommand(
                                                CopyPagesCommandExecute,
                                                CopyPagesCommandCanExecute));
            }
        }

        /// <summary>
        /// Builds an AddDocument holding the selected pages of this document and initialises it
        /// before storing it in the shared clipboard, where any open page can paste it.
        /// </summary>
        private async void CopyPagesCommandExecute()
        {
            var d = new AddDocument(-1, Document, false, SelectedPageIndexes.ToArray());
            await d.InitAsync();
            MainController.Instance.ClipBoard = d;
        }

        private bool CopyPagesCommandCanExecute()
        {
            return IsNotBusy && Document != null && SelectedPageIndexes is { } indexes && indexes.Count() > 0;
        }
        #endregion

        #region PastePagesCommand

        private RelayCommand _PastePagesCommand;
        public RelayCommand PastePagesCommand
        {
            get
            {
                return _PastePagesCommand ??
                       (_PastePagesCommand = new RelayCommand(
                                                 PastePagesCommandExecute,
                                                 PastePagesCommandCanExecute));
            }
        }

        /// <summary>
        /// The clipboard entry is never committed itself: a copy made with a record with-expression
        /// is, so each paste commits its own copy. With exactly one page selected the copy's Index
        /// points behind it, e.g. selected index 2 gives Index 3, behind the third page; otherwise
        /// the stored index is kept.
        /// </summary>
        private void PastePagesCommandExecute()
        {
            var d = MainController.Instance.ClipBoard;
            if (SelectedPageIndexes?.Count() == 1)
            {
                d = d with { Index = SelectedPageIndexes.First() + 1 };
            }
            else
            {
                d = d with { };
            }
            DocumentManipulationCommandExecute(d);
        }

        private bool PastePagesCommandCanExecute()
        {
            return IsNotBusy && Document != null && MainController.Instance.ClipBoard != null;
        }
        #endregion

        #region CutPagesCommand

        private RelayCommand _CutPagesCommand;
        public RelayCommand CutPagesCommand
        {
            get
            {
                return _CutPagesCommand ??
                       (_CutPagesCommand = new RelayCommand(
                                               CutPagesCommandExecute,
                                               CutPagesCommandCanExecute));
            }
        }

        /// <summary>
        /// Cut is a copy followed by removal of the same selection; the removal reads
        /// SelectedPageIndexes before clearing it.
        /// </summary>
        private void CutPagesCommandExecute()
        {
            CopyPagesCommandExecute();
            RemoveSelectedPagesCommandExecute();
        }

        private bool CutPagesCommandCanExecute()
        {
            return IsNotBusy && Document != null && SelectedPageIndexes is { } indexes && indexes.Count() > 0;
        }
        #endregion
        #endregion

        #region NewDocPagesCommand

        private RelayCommand _NewDocPagesCommand;
        public RelayCommand NewDocPagesCommand
        {
            get
            {
                return _NewDocPagesCommand ??
                       (_NewDocPagesCommand = new RelayCommand(
                                                  NewDocPagesCommandExecute,
                                                  NewDocPagesCommandCanExecute));
            }
        }

        /// <summary>
        /// Marks the page busy on the calling thread, then creates the new document and removes the
        /// pages on a pool thread.
        /// </summary>
        private void NewDocPagesCommandExecute()
        {
            IsBusy = true;
            Task.Run(() => NewDocPagesAsync());
        }

        /// <summary>
        /// Also switches the shared button's caption to the plural key when more than one page is
        /// selected. Enabled only when at least one page is selected and at least one would remain:
        /// selecting 3 of 4 pages is allowed, selecting all 4 is not.
        /// </summary>
        private bool NewDocPagesCommandCanExecute()
        {
            if(SelectedPageIndexes is { } indexes && indexes.Count() > 1)
            {
                NewDocPages.ContentStringID = "NewDocPagesPlural";
            }
            else
            {
                NewDocPages.ContentStringID = "NewDocPages";
            }

            return IsNotBusy && Document != null && SelectedPageIndexes is { } c && c.Count() > 0 && Document.PageCount > SelectedPageIndexes?.Count();
        }

        private async Task NewDocPagesAsync()
        {
            // The new document is named after the file plus the one-based page numbers; selected
            // indexes 0 and 2 give the suffix 1;3.
            var pagesNr = string.Join(";", SelectedPageIndexes.Select(x => x + 1));
            var doc = new SplitDocument($"{Document.Filename} {pagesNr}", Document, SelectedPageIndexes.ToArray());
            await doc.InitAsync();
            // The pages are removed from this document only after the new document has been
            // initialised from them, and the new page is then opened or activated.
            RemoveSelectedPagesCommandExecute();
            NavigationController.Instance.AddOrActivatePage(new FilePageViewModel(doc));
        }
        #endregion

        #region SplitDocument
        private RelayCommand<int> _SplitDocumentCommand;
        public RelayCommand<int> SplitDocumentCommand
        {
            get
            {
                return _SplitDocumentCommand ??
                       (_SplitDocumentCommand = new RelayCommand<int>(
                                                    SplitDocumentCommandExecute,
                                                    SplitDocumentCommandCanExecute));
            }
        }

        private void SplitDocumentCommandExecute(int fromPage)
        {
            IsBusy = true;
            Task.Run(() => SplitDocumentAsync(fromPage));
        }

        /// <summary>
        /// Page 1 cannot be a split point, so at least one page always stays in this document.
        /// </summary>
        private bool SplitDocumentCommandCanExecute(int fromPage)
        {
            return IsNotBusy && Document != null && fromPage > 1;
        }

        private async Task SplitDocumentAsync(int fromPage)
        {
            // Takes every page from fromPage to the end as zero-based indexes: with fromPage 3 and
            // 5 pages, Range(2, 3) yields 2, 3 and 4, and the new document gets the suffix 3-5.
            var indexes = Enumerable.Range(fromPage - 1, Document.PageCount - fromPage + 1).ToArray();
            var doc = new SplitDocument($"{Document.Filename} {indexes.First() + 1}-{indexes.Last() + 1}", Document, indexes);
            await doc.InitAsync();
            var cmd = new RemovePage(indexes);
            SelectedPageIndexes = null;
            DocumentManipulationCommandExecute(cmd);
            NavigationController.Instance.AddOrActivatePage(new FilePageViewModel(doc));
        }
        #endregion

        #region CompressCommand

        private RelayCommand _CompressCommand;
        public RelayCommand CompressCommand
        {
            get
            {
                return _CompressCommand ??
                       (_CompressCommand = new RelayCommand(
                                               CompressCommandExecute,
                                               CompressCommandCanExecute));
            }
        }

        /// <summary>
        /// The modal wizard edits the shared CompressOptions directly; only a true dialog result
        /// commits a CompressDocument with those options.
        /// </summary>
        private void CompressCommandExecute()
        {
            var wizard = new CompressWizard() { DataContext = CompressOptions, Owner = App.Current.MainWindow };
            var res = wizard.ShowDialog();
            if (res.GetValueOrDefault())
            {
                var cmd = new CompressDocument(CompressOptions);
                DocumentManipulationCommandExecute(cmd);
            }
        }

        private bool CompressCommandCanExecute()
        {
            return IsNotBusy && Document != null;
        }
        #endregion
        #region RotateCommand

        private RelayCommand _RotateCommand;
        public RelayCommand RotateCommand
        {
            get
            {
                return _RotateCommand ??
                       (_RotateCommand = new RelayCommand(
                                            RotateCommandExecute,
                                            RotateCommandCanExecute));
            }
        }

        /// <summary>
        /// Rotates each selected page by the Rotation.on90 step in one manipulation.
        /// </summary>
        private void RotateCommandExecute()
        {
            var cmd = new RotatePage(Rotation.on90, SelectedPageIndexes.OfType<int>().ToArray());
            DocumentManipulationCommandExecute(cmd);
        }

        /// <summary>
        /// Besides answering availability, it switches the shared rotate button's caption between
        /// the singular and plural keys.
        /// </summary>
        private bool RotateCommandCanExecute()
        {
            RotatePages.ContentStringID = SelectedPageIndexes?.Count() > 1 ? "RotateManipulationPlural" : "RotateManipulation";
            return IsNotBusy && Document != null && SelectedPageIndexes?.Count() > 0;
        }
        #endregion

        #region RemoveAttachment

        /// <summary>
        /// Falls back to the singular caption key as long as no other value has been set.
        /// </summary>
        public string RemoveAttachmentStringID { get => GetValue<string>() ?? "RemoveAttachmentManipulation"; set => SetValue(value); }
        private RelayCommand<AttachmentViewModel> _RemoveAttachmentCommand;
        public RelayCommand<AttachmentViewModel> RemoveAttachmentCommand
        {
            get
            {
                return _RemoveAttachmentCommand ??
                       (_RemoveAttachmentCommand = new RelayCommand<AttachmentViewModel>(
                                                       RemoveAttachmentCommandExecute,
                                                       RemoveAttachmentCommandCanExecute));
            }
        }

        /// <summary>
        /// Only attachments for which the viewer holds file data can be removed; the list is
        /// cleared and marked busy before the commit so UpdateAttachmentList rebuilds it
        /// afterwards.
        /// </summary>
        private void RemoveAttachmentCommandExecute(AttachmentViewModel e)
        {
            PdfViewerService.GetAttachments().TryGetValue(e.ObjID, out PdfFileSpecification fileSpec);
            if (fileSpec?.FileData == null) { return; }
            BusyAttachments = true;
            Attachments = null;
            DocumentManipulationCommandExecute(new RemoveAttachment(e.ObjID));
        }

        private bool RemoveAttachmentCommandCanExecute(AttachmentViewModel e)
        {
            return IsNotBusy && Document != null && e != null;
        }

        #endregion

        #region FormatSelectCommand

        private RelayCommand<string> _FormatSelectCommand;
        public RelayCommand<string> FormatSelectCommand
        {
            get
            {
                return _FormatSelectCommand ??
                       (_FormatSelectCommand = new RelayCommand<string>(
                                                   FormatSelectCommandExecute,
                                                   FormatSelectCommandCanExecute));
            }
        }

        /// <summary>
        /// Parses the chosen enum name and ignores a choice equal to the current format. The
        /// selector is updated before the conversion starts, the preview path is dropped so the
        /// viewer unloads, and a running attachment enumeration is cancelled before FormatDocument
        /// is committed on a pool thread.
        /// </summary>
        private async void FormatSelectCommandExecute(string name)
        {
            var parsed = Enum.Parse(FormatSelect.EnumType, name);
            if (parsed is not PdfFormat value || FormatSelect.Value is PdfFormat pf && pf == value)
            {
                return;
            }
            FormatSelect.Value = value;
            IsBusy = true;
            PreviewPdfFilePath = null;
            HasChanges = true;
            CancelSourceAttachment?.Cancel();
            await Task.Run(() => DoManipulationAsync(() => Document.CommitAsync(new FormatDocument(value))));
        }

        private bool FormatSelectCommandCanExecute(string name)
        {
            return IsNotBusy && Document != null && !string.IsNullOrWhiteSpace(name);
        }
        #endregion

        #region DocumentManipulationCommand

        private RelayCommand<IDocumentManipulation> _DocumentManipulationCommand;

        public RelayCommand<IDocumentManipulation> DocumentManipulationCommand
        {
            get
            {
                return _DocumentManipulationCommand ??
                       (_DocumentManipulationCommand = new RelayCommand<IDocumentManipulation>(
                                                           DocumentManipulationCommandExecute));
            }
        }

        /// <summary>
        /// Common path for edits: drops the preview so Loaded resets, marks the page busy and
        /// changed, cancels a running attachment enumeration, commits on a pool thread and finally
        /// selects the indexes the manipulation reports as affected. Being async void, it returns
        /// to its caller as soon as the commit starts.
        /// </summary>
        private async void DocumentManipulationCommandExecute(IDocumentManipulation e)
        {
            PreviewPdfFilePath = null;
            IsBusy = true;
            HasChanges = true;
            CancelSourceAttachment?.Cancel();

            await Task.Run(() => DoManipulationAsync(() => Document.CommitAsync(e)));
            if (e.ManipulatedIndexes is { } i)
            {
                SelectedPageIndexes = i;
            }
        }
        #endregion

        #region RevertCommand

        private RelayCommand _RevertCommand;
        public RelayCommand RevertCommand
        {
            get
            {
                return _RevertCommand ??
                       (_RevertCommand = new RelayCommand(
                                             RevertCommandExecute,
                                             RevertCommandCanExecute));
            }
        }

        private async void RevertCommandExecute()
        {
            // RevertManipulation is read now, before the revert runs, so DoUndoRevertAsync learns
            // which manipulation is being undone.
            await DoUndoRevertAsync(Document.RevertLastAsync, Document.RevertManipulation);
        }

        private bool RevertCommandCanExecute()
        {
            return IsNotBusy && Document?.CanRevert() == true;
        }
        #endregion

        #region UndoRevertCommand

        private RelayCommand _UndoRevertCommand;
        public RelayCommand UndoRevertCommand
        {
            get
            {
                return _UndoRevertCommand ??
                       (_UndoRevertCommand = new RelayCommand(
                                                 UndoRevertCommandExecute,
                                                 UndoRevertCommandCanExecute));
            }
        }

        private async void UndoRevertCommandExecute()
        {
            // UndoRevertManipulation is read before the redo runs and tells DoUndoRevertAsync
            // which manipulation is about to be reapplied.
            await DoUndoRevertAsync(Document.UndoRevertLastAsync, Document.UndoRevertManipulation);
        }

        private bool UndoRevertCommandCanExecute()
        {
            return IsNotBusy && Document?.CanUndoRevert() == true;
        }
        #endregion

        /// <summary>
        /// Shared by undo and redo. The attachment list is dropped only when the manipulation, or
        /// any member of a ManipulationContainer, adds or removes an attachment, and
        /// BusyAttachments then follows whether the list is null. Afterwards the selection moves to
        /// the manipulation's affected indexes, if it reports any.
        /// </summary>
        private async Task DoUndoRevertAsync(Func<Task> func, IDocumentManipulation manipulation)
        {
            IsBusy = true;
            PreviewPdfFilePath = null;
            if (CancelSourceAttachment != null)
            {
                await CancelSourceAttachment.CancelAsync();
            }
            if (manipulation is AddAttachment or RemoveAttachment
                || manipulation is ManipulationContainer c && c.list.Any(x => x is AddAttachment or RemoveAttachment))
            {
                Attachments = null;
            }
            BusyAttachments = Attachments == null;
            await Task.Run(() => DoManipulationAsync(func));
            if (manipulation.ManipulatedIndexes is { } i)
            {
                SelectedPageIndexes = i;
            }
        }

        /// <summary>
        /// Runs a document change and then refreshes: the preview is rebuilt, attachments are
        /// re-listed on another pool thread, and preview path, invoice and change flags are
        /// republished; IsBusy is cleared in every case. An ObjectDisposedException skips the
        /// refresh. A NotSupportedException with an inner exception is shown as a warning whose
        /// title is its message looked up as a localization key; without an inner exception it is
        /// swallowed.
        /// </summary>
        private async Task DoManipulationAsync(Func<Task> func)
        {
            bool disposed = false;
            try
            {
                await func();

            }
            catch (ObjectDisposedException)
            {
                disposed = true;
            }
            catch (NotSupportedException exc)
            {
                if (exc.InnerException != null)
                {
                    var h = LocalizationController.Instance.GetString(exc.Message);
                    // Shown through the dispatcher because this code runs on a pool thread.
                    App.Current.Dispatcher.Invoke(() => Msg.Show(h, h, exc.InnerException.Message, MsgButtons.Ok, MsgIcons.Warning, MsgResult.Ok, exc));
                }
            }
            finally
            {
                if (!disposed)
                {
                    await Document.CreatePreviewAsnyc();
                    ThreadPool.QueueUserWorkItem(_ => UpdateAttachmentList(), null);
                    PreviewPdfFilePath = Document.PreviewPdf;
                    HasEmbeddedInvoice = Document.HasEmbeddedInvoice;
                    HasChanges = Document.HasChanges;
                }
                IsBusy = false;
            }
        }

        #region ISupportServices
        /// <summary>
        /// Created lazily on the first query from the view; until then ThumbnailsService and
        /// PdfViewerService return null.
        /// </summary>
        private IServiceContainer _serviceContainer;
        private IServiceContainer ServiceContainer { get => _serviceContainer ??= new ServiceContainer(this); }
        IServiceContainer ISupportServices.ServiceContainer
        {
            // Each query from the view queues ServiceContainerChanged at Background priority, so
            // the wiring runs after the view has registered its services.
            get
            {
                // bug workaround
                App.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, ServiceContainerChanged);
                return ServiceContainer;
            }
        }
        public IPdfViewerThumbnailsService ThumbnailsService => _serviceContainer?.GetService<IPdfViewerThumbnailsService>(ServiceSearchMode.LocalOnly);
        public IPdfViewerService PdfViewerService => _serviceContainer?.GetService<IPdfViewerService>(ServiceSearchMode.LocalOnly);

        /// <summary>
        /// Wires the services to this page: restores the last page, installs the callbacks, applies
        /// the viewer's visibility, rebinds the ribbon when needed, copies the selection into the
        /// thumbnail highlights and retries pending attachment sizes. It can run many times; the
        /// callbacks are assigned rather than added, so repeated runs do not stack them.
        /// </summary>
        private void ServiceContainerChanged()
        {
            var pvs = PdfViewerService;
            if (pvs != null)
            {
                if (LastSelectedPageNumber != null)
                {
                    pvs.CurrentPageNumber = (int)LastSelectedPageNumber;
                }
                pvs.CurrentPageChanged = CurrentPageChanged;
                if (pvs.IsViewerVisible is bool b)
                {
                    // Passes this page as context, but like every callback it is still ignored
                    // while Loaded is false.
                    IsViewerVisibleChanged(b, this);
                }
                pvs.IsViewerVisibleChanged = IsViewerVisibleChanged;
                // A ZoomIn command that differs from the service's means the shared items are
                // still bound to an older or absent viewer service.
                if (NavigationController.Instance.ActivePage == this && ZoomIn.Command != pvs.ZoomInCommand)
                {
                    SetRibbonCommands();
                }
            }
            var tns = ThumbnailsService;
            if (tns != null)
            {
                var o = tns.HighlightedPageNumbers;
                if (o != null)
                {
                    var p = SelectedPageIndexes?.ToArray();
                    o.Clear();
                    if (p != null)
                    {
                        foreach (int i in p)
                        {
                            o.Add(i + 1);
                        }
                    }

                }
                tns.HighlightedPageNumbersChanged = HighlightedPageNumbersChanged;
            }
            if (NeedsAttachmentSizeUpdate)
            {
                UpdateAttachmentSizes();
            }
        }

        /// <summary>
        /// Ignored unless the preview is loaded and the event comes from this page's own viewer;
        /// converts one-based numbers to zero-based indexes, so pages 1 and 3 become 0 and 2.
        /// </summary>
        private void HighlightedPageNumbersChanged(int[] idx, object context)
        {
            if (Loaded && this == context)
            {
                SelectedPageIndexes = idx.Select(x => x - 1).ToArray();
            }
        }

        /// <summary>
        /// Same gate as the highlight callback; the stored number stays one-based.
        /// </summary>
        private void CurrentPageChanged(int i, object context)
        {
            if (Loaded && this == context)
            {
                LastSelectedPageNumber = i;
            }
        }

        private void IsViewerVisibleChanged(bool i, object context)
        {
            if (Loaded && this == context)
            {
                IsViewerVisible = i;
            }
        }

        #endregion

        #region HasEmbeddedInvoice

        /// <summary>
        /// Der Wert gibt an, ob das Dokument eine eingebettete ZugFerd-PDF enthält. Dadurch wird auch abgefragt ob die VAlidierungs-Schaltflächen aktiv sind <br />
        /// <see langword="default"/> is <see langword="false"/>
        /// </summary>
        public bool HasEmbeddedInvoice
        {
            get => GetValue<bool>();
            set => SetValue(value, changedAction: OnHasEmbeddedInvoiceChanged);
        }
        /// <summary>
        /// Interne Abfrage, wenn Wert <see cref="HasEmbeddedInvoice"/> geändert wurde. Zudem wird auch eine Anpassung des Icons vorgenommen.
        /// </summary>
        /// <param name="newValue"></param>
        /// <param name="oldValue"></param>
        protected void OnHasEmbeddedInvoiceChanged(bool newValue, bool oldValue)
        {
            _ValidateInvoiceCommand?.InvokeCanExecuteChanged(this);
            SetInvoiceDescriptor();
        }
        #endregion


        #region ZUGFeRD

        /// <summary>
        /// Source of the running SetInvoiceDescriptor call; each new call cancels it so only the
        /// latest descriptor is published.
        /// </summary>
        private CancellationTokenSource CancelSourceDescriptor;

        /// <summary>
        /// Gibt den FilePath zu einer Html Datei an, der für die Ansicht verwendet wird.
        /// </summary>
        public string ValidationHtmlPath { get => GetValue<string>(); set => SetValue(value); }
        /// <summary>
        /// Gibt den Html-Inhalt an, der für die Ansicht verwendet wird.
        /// </summary>
        public string ValidationHtmlText { get => GetValue<string>(); set => SetValue(value); }
        /// <summary>
        /// Gibt an, ob die Validierung warnungen beinhaltet.
        /// </summary>
        public bool? HasValidationWarning { get => GetValue<bool?>(); set => SetValue(value); }
        /// <summary>
        /// Gibt an, ob die Validierung aktiv ist.
        /// </summary>
        public new bool IsBusyValidation { get => GetValue<bool>(); set => SetValue(value, changedAction: IsBusyValidationChanged); }
        private void IsBusyValidationChanged(bool newValue, bool oldValue)
        {
            _ValidateInvoiceCommand?.InvokeCanExecuteChanged(this);
        }
        /// <summary>
        /// Gibt das InvoiceDescriptorViewModel an, die für die Ansicht verwendet wird. (Header)
        /// </summary>
        public InvoiceDescriptorViewModel InvoiceDescriptorViewModel { get => GetValue<InvoiceDescriptorViewModel>(); set => SetValue(value); }
        /// <summary>
        /// Gibt den LocalizationController.FormattedText des letzten Validierungsvorganges an.
        /// </summary>
        public LocalizationController.FormattedText LastValidationError { get => GetValue<LocalizationController.FormattedText>(); set => SetValue(value); }
        /// <summary>
        /// Extrahiert die XML-Datei aus einem PDF.
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        private static MemoryStream ExtractXmlFromPdf(Stream file)
        {
            // The PDF is read from the given stream and disposed when the method returns, which is
            // why the XML is copied into a separate memory stream first.
            using var pdfDocument = new Aspose.Pdf.Document(file);
            // Takes the first embedded file whose name is in the allowed list, compared
            // case-insensitively, and whose MIME type is the start of one of the allowed MIME
            // types.
            foreach (var embFile in pdfDocument.EmbeddedFiles.Where(x => Raldero.Types.EInvoice.Constants.AllowedEmbeddedFileNames.Contains(x.Name, StringComparer.CurrentCultureIgnoreCase) && Raldero.Types.EInvoice.Constants.AllowedEmbeddedMimeTypes.Any(mimeType => mimeType.StartsWith(x.MIMEType, StringComparison.InvariantCultureIgnoreCase))))
            {
                // Sized to the embedded stream's length and rewound after the copy so readers
                // start at the beginning.
                MemoryStream m = new((int)embFile.StreamContents.Length);
                embFile.StreamContents.CopyTo(m);
                m.Seek(0, SeekOrigin.Begin);
                return m;
            }
            // No match is signalled with ArgumentNullException, which both callers catch to treat
            // the document as carrying no invoice XML.
            throw new ArgumentNullException("Dieses PDF-Dokument beinhaltet keine XML-Datei.");
        }

        /// <summary>
        /// Rebuilds the invoice header view model from the XML in the preview PDF after
        /// HasEmbeddedInvoice changes. A previous run is cancelled first, and the result is dropped
        /// if cancellation has been requested after opening the file or after extracting the XML. A
        /// PDF without invoice XML ends quietly; other exceptions are rethrown.
        /// </summary>
        private async void SetInvoiceDescriptor()
        {
            try
            {
                if (CancelSourceDescriptor != null)
                {
                    await CancelSourceDescriptor.CancelAsync();
                }
                if (!HasEmbeddedInvoice)
                {
                    InvoiceDescriptorViewModel = null;
                    return;
                }
                var cts = CancelSourceDescriptor = new();                
                // The share flags let other handles write or delete the preview file while it is
                // read here.
                await using var FileStream = new FileStream(Document.PreviewPdf, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Write | FileShare.Delete);
                if (cts.IsCancellationRequested)
                {
                    return;
                }
                await using var m = ExtractXmlFromPdf(FileStream);
                if (cts.IsCancellationRequested)
                {
                    return;
                }
                // The descriptor and its version are both read from the same extracted memory
                // stream.
                InvoiceDescriptorViewModel = new(InvoiceDescriptor.Load(m))
                {
                    ZUGFeRDVersion = InvoiceDescriptor.GetVersion(m)
                };
                // When a validation result already exists, its outcome is applied to the new
                // descriptor as reject or accept.
                if (HasValidationWarning != null)
                {
                    InvoiceDescriptorViewModel.Assessment = (bool)HasValidationWarning ? "eInvoice_reject" : "eInvoice_accept";
                }
            }
            catch (ArgumentNullException)
            {
                //es existiert keine Xml Datei im PDF
            }
            catch (Exception)
            {
                throw;
            }
        }

        #region ValidateInvoiceCommand

        private RelayCommand _ValidateInvoiceCommand;
        /// <summary>
        /// Wird aufgerufen, wenn die Schaltflächen zur Validierung ausgeführt werden sollen.
        /// </summary>
        public RelayCommand ValidateInvoiceCommand
        {
            get
            {
                return _ValidateInvoiceCommand ??=
                    new RelayCommand(ValidateInvoiceCommandExecute, ValidateInvoiceCommandCanExecute);
            }
        }
        /// <summary>
        /// Reads the invoice XML from the preview PDF as UTF-8 text, brings the validation panel
        /// into view and starts validation without awaiting it; ValidateInvoiceAsync handles the
        /// result. A PDF without invoice XML ends the command silently. InitAsync also calls this
        /// on a pool thread after loading a document with an embedded invoice.
        /// </summary>
        private async void ValidateInvoiceCommandExecute()
        {
            if (Document == null)
            {
                return;
            }
            try
            {
                if (InvoiceDescriptorViewModel != null)
                {
                    InvoiceDescriptorViewModel.Assessment = null;
                }
                await using var FileStream = new FileStream(Document.PreviewPdf, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Write | FileShare.Delete);
                await using var m = ExtractXmlFromPdf(FileStream);
                var xml = Encoding.UTF8.GetString(m.ToArray());

                _serviceContainer?.GetService<ILayoutPanelService>(ServiceSearchMode.LocalOnly)?.SetActive(DevExpress.Xpf.Docking.Base.AutoHideExpandState.Visible);
                ValidateInvoiceAsync(Document.InvoiceValidationAsync(xml));
            }
            catch (ArgumentNullException)
            {
            }

        }
        private bool ValidateInvoiceCommandCanExecute()
        {
            return IsNotBusy && !IsBusyValidation && Document != null && HasEmbeddedInvoice;
        }
        /// <summary>
        /// Marks validation busy, which disables the command, clears the previous assessment and
        /// warning, then awaits the result. On success the report path and the reject or accept
        /// assessment are set; the last error and warning flag are copied from the document in
        /// either case, and busy is reset even when the task throws.
        /// </summary>
        private async void ValidateInvoiceAsync(Task<bool> task)
        {
            if (Document == null) { return; }
            try
            {
                IsBusyValidation = true;
                if (InvoiceDescriptorViewModel != null)
                {
                    InvoiceDescriptorViewModel.Assessment = null;
                }
                HasValidationWarning = null;
                var suc = await task;
                if(suc)
                {
                    ValidationHtmlPath = Document.ValidationHtmlFilePath;
                    if (InvoiceDescriptorViewModel is { } i)
                    {
                        i.Assessment = Document.HasValidationWarning ? "eInvoice_reject" : "eInvoice_accept";
                    }
                }
                LastValidationError = Document?.LastValidationError;
                HasValidationWarning = Document?.HasValidationWarning;
            }
            finally
            {
                IsBusyValidation = false;
            }

        }
        #endregion

        #endregion

        #region page-drag

        /// <summary>
        /// Set by ExternDragEnterCommandExecute when the dragged data holds something that can be
        /// inserted as pages; drag over and drop refuse everything while it is false, and the drop
        /// resets it.
        /// </summary>
        private bool AllowedDragEnter;

        #region ExternSelectCommand

        private RelayCommand<MouseButtonEventArgs> _ExternSelectCommand;
        public RelayCommand<MouseButtonEventArgs> ExternSelectCommand
        {
            get
            {
                return _ExternSelectCommand ??
                       (_ExternSelectCommand = new RelayCommand<MouseButtonEventArgs>(
                                                   ExternSelectCommandExecute));
            }
        }

        /// <summary>
        /// Handles clicks on thumbnails: Ctrl toggles the clicked page, a plain click makes it the
        /// only highlighted page, and Shift highlights a range. The anchor SelectedPageNumber
        /// changes only on clicks without Shift, so repeated Shift clicks keep extending from the
        /// same page. Marking the event handled keeps other handlers from processing the click.
        /// </summary>
        private void ExternSelectCommandExecute(MouseButtonEventArgs e)
        {
            if ((e.OriginalSource as FrameworkElement)?.TemplatedParent is not PdfThumbnailPageControlItem current)
            {
                return;
            }
            var list = ThumbnailsService.HighlightedPageNumbers;
            // Shift selects every page between the last selected page and the clicked one,
            // inclusive. With no previous selection the range starts at the first page.
            if (Keyboard.Modifiers.HasFlag(ModifierKeys.Shift))
            {
                // Example: with anchor page 2, a click on page 5 highlights 2, 3, 4 and 5; with
                // anchor 4, a click on page 1 highlights 1 to 4.
                var min = Math.Min(ThumbnailsService.SelectedPageNumber ?? 1, current.PageNumber);
                var max = Math.Max(ThumbnailsService.SelectedPageNumber ?? 1, current.PageNumber);
                list.Clear();
                for (var i = min; i <= max; i++)
                {
                    list.Add(i);
                }
                e.Handled = true;
                return;
            }
            if (!list.Contains(current.PageNumber))
            {
                if (!Keyboard.Modifiers.HasFlag(ModifierKeys.Control))
                {
                    list.Clear();
                }
                list.Add(current.PageNumber);
            }
            else if (!Keyboard.Modifiers.HasFlag(ModifierKeys.Control))
            {
                list.Clear();
                list.Add(current.PageNumber);
            }
            else
            {
                list.Remove(current.PageNumber);
            }
            ThumbnailsService.SelectedPageNumber = current.PageNumber;
            e.Handled = true;
        }
        #endregion

        #region ExternDragStartCommand

        private RelayCommand<DragDeltaEventArgs> _ExternDragStartCommand;
        public RelayCommand<DragDeltaEventArgs> ExternDragStartCommand
        {
            get
            {
                return _ExternDragStartCommand ??
                       (_ExternDragStartCommand = new RelayCommand<DragDeltaEventArgs>(
                                                      ExternDragStartCommandExecute));
            }
        }

        /// <summary>
        /// Starts a page drag once the pointer has moved more than 10 units in either direction.
        /// Dragging a highlighted thumbnail takes all highlighted pages; dragging any other
        /// thumbnail makes it the only highlight and drags just that page. DragedPageNumbers keeps
        /// the one-based numbers for the drop target.
        /// </summary>
        private void ExternDragStartCommandExecute(DragDeltaEventArgs e)
        {
            var calcu = e.VerticalChange > 10 || e.HorizontalChange > 10
                 || e.VerticalChange < -10 || e.HorizontalChange < -10;
            if (!calcu || (e.OriginalSource as FrameworkElement)?.TemplatedParent is not PdfThumbnailPageControlItem current)
            {
                return;
            }
            var items = current.IsHighlighted
                ? ThumbnailsService.HighlightedPageNumbers.ToArray()
                : new[] { current.PageNumber };
            if (!current.IsHighlighted)
            {
                ThumbnailsService.HighlightedPageNumbers.Clear();
                ThumbnailsService.HighlightedPageNumbers.Add(current.PageNumber);
            }
            Func<DependencyObject, object, DragDropEffects, DragDropEffects> dymmy = DragDrop.DoDragDrop;
            DragedPageNumbers = items;
            // DoDragDrop is posted through the dispatcher so it starts after this drag-delta
            // handler has returned; the view model itself is the drag data, which WPF stores under
            // its type's full name, the format the drop handlers query.
            Common.ViewModelBase.Dispatcher.BeginInvoke(dymmy, current, this, DragDropEffects.Move);
        }
        #endregion

        #region ExternDragOverCommand

        private RelayCommand<DragEventArgs> _ExternDragOverCommand;
        public RelayCommand<DragEventArgs> ExternDragOverCommand
        {
            get
            {
                return _ExternDragOverCommand ??
                       (_ExternDragOverCommand = new RelayCommand<DragEventArgs>(
                                                     ExternDragOverCommandExecute));
            }
        }

        internal int[] DragedPageNumbers;
        /// <summary>
        /// Clears the hover marker and refuses the drag if entry was not allowed or no thumbnail
        /// service exists; otherwise the thumbnail service reports the item and side under the
        /// pointer. Hovering one of this document's own dragged pages shows no drop marker, while
        /// every other position records item and dock for the insertion indicator.
        /// </summary>
        private void ExternDragOverCommandExecute(DragEventArgs e)
        {
            HoverdItem = null;
            if (AllowedDragEnter == false || ThumbnailsService == null)
            {
                e.Effects = DragDropEffects.None;
                return;
            }
            ThumbnailsService.DragOverHelper(e, out PdfThumbnailPageControlItem current, out Dock dock);
            if (current != null && e.Data.GetDataPresent(typeof(FilePageViewModel).FullName) && e.Data.GetData(typeof(FilePageViewModel).FullName) is FilePageViewModel draggedFilePageViewModel)
            {
                var dragged = draggedFilePageViewModel.DragedPageNumbers;
                if (draggedFilePageViewModel == this && dragged.Contains(current.PageNumber))
                {
                    HoverdItem = null;
                    e.Handled = true;
                    e.Effects = DragDropEffects.Copy;
                    return;
                }
            }
            HoverdItem = current;
            HoverdItemDragDock = dock;
            e.Handled = true;
        }
        #endregion

        #region ExternDropCommand

        private RelayCommand<DragEventArgs> _ExternDropCommand;
        public RelayCommand<DragEventArgs> ExternDropCommand
        {
            get
            {
                return _ExternDropCommand ??
                       (_ExternDropCommand = new RelayCommand<DragEventArgs>(
                                                 ExternDropCommandExecute));
            }
        }

        /// <summary>
        /// Turns a drop into one ManipulationContainer. The insert position is zero-based: left of
        /// page 4 gives 3, right of page 4 gives 4, top or bottom leaves 0, and empty space with 6
        /// pages gives 6, the end. Pages from another page are added from its document, pages from
        /// this document become MovePage steps, and dropped files are opened as documents; an empty
        /// result commits nothing.
        /// </summary>
        private async void ExternDropCommandExecute(DragEventArgs e)
        {
            HoverdItem = null;
            if (e.Handled || AllowedDragEnter == false || ThumbnailsService == null)
            {
                return;
            }
            // Marked handled before the first await, because the routed event continues as soon as
            // this async method yields.
            e.Handled = true;
            ThumbnailsService.DragOverHelper(e, out PdfThumbnailPageControlItem current, out Dock dock);
            // Reset so a later drag must pass the enter check again.
            AllowedDragEnter = false;
            var pages = PdfViewerService?.Pages;
            int Index = 0;

            if (current != null)
            {
                Index = dock switch
                {
                    Dock.Left => current.PageNumber - 1,
                    Dock.Right => current.PageNumber,
                    _ => Index // case Dock.Top oder Dock.Bottom
                };
            }

            else if (pages?.Count() is { } i && i > 0)
            {
                Index = i;
            }

            List<IDocumentManipulation> manipulations = null;
            if (e.Data.GetDataPresent(typeof(FilePageViewModel).FullName) == true
                   && e.Data.GetData(typeof(FilePageViewModel).FullName) is FilePageViewModel t)
            {
                manipulations = [];
                if (t != this)
                {
                    // DragedPageNumbers are one-based, while AddDocument takes zero-based page
                    // indexes.
                    var add = t.DragedPageNumbers.Select(x => x - 1).ToArray();
                    manipulations.Add(new AddDocument(Index, t.Document, false, add));
                }
                else
                {
                    // Reorders a working list of zero-based indexes and records one MovePage per
                    // moved page. With 5 pages and page 2 dropped right of page 4, Index is 4;
                    // page 2 sits at 1, before the target, so Index becomes 3; the list goes from
                    // 0 1 2 3 4 to 0 2 3 1 4, MovePage(1, 3) is recorded, and Index becomes 4 so a
                    // further dragged page follows it.
                    var dragged = t.DragedPageNumbers.ToList();
                    var all = pages?.Select(x => x.PageNumber - 1).ToObservableCollection();
                    if (all != null)
                    {
                        while (dragged.Any())
                        {
                            var add = dragged.First();
                            var oldIndex = add - 1;
                            dragged.RemoveAt(0);
                            var i = all.IndexOf(oldIndex);
                            // Taking the page out from in front of the target shifts the target
                            // one place to the left.
                            if (i < Index)
                            {
                                Index--;
                            }
                            // A page that already sits at its target position produces no move.
                            if (i != Index)
                            {
                                all.RemoveAt(i);
                                all.Insert(Index, oldIndex);
                                manipulations.Add(new MovePage(i, Index));
                                Index = all.IndexOf(oldIndex) + 1;
                            }
                        }
                    }
                }
            }
            if (manipulations == null && e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                try
                {
                    manipulations = [];
                    var fileListe = e.Data.GetData(DataFormats.FileDrop) as string[];
                    if (fileListe != null && fileListe.Length >= 1)
                    {
                        // Each dropped path gets a document processor where one exists, and each
                        // AddDocument is initialised before it is collected.
                        foreach (var doc in fileListe.Select(MainController.Instance.GenerateProcessor).OfTypeDispose<IDocumentProcessor>())
                        {
                            var mani = new AddDocument(Index, doc, true);
                            await mani.InitAsync();
                            manipulations.Add(mani);
                        }
                    }
                }
                catch (COMException)
                {
                    // Leaving manipulations null lets the virtual-file format below be tried
                    // instead.
                    manipulations = null;
                }
            }
            if (manipulations == null && (e.Data.GetDataPresent("FileGroupDescriptorW") || e.Data.GetDataPresent("FileGroupDescriptor")))
            {
                //zB wenn man Datei aus Zip-Ordner zieht.
                try
                {
                    // Virtual file contents are read here; a document that fails to initialise is
                    // skipped on its own, while a failure reading the file group discards the
                    // whole drop.
                    var files = VirtualFileDataObject.GetFiles(e.Data, true);
                    manipulations = [];
                    var docs = files?.Select(MainController.Instance.GenerateProcessor).OfTypeDispose<IDocumentProcessor>()?.ToArray();
                    if (docs != null && docs.Length >= 1)
                    {
                        foreach (var doc in docs)
                        {
                            var mani = new AddDocument(Index, doc, true);
                            try
                            {
                                await mani.InitAsync();
                                manipulations.Add(mani);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    manipulations = null;
                }
            }
            if (manipulations == null || manipulations.Any() == false)
            {
                return;
            }
            // All collected steps are committed through a single
            // DocumentManipulationCommandExecute call.
            var m = new ManipulationContainer([.. manipulations]);
            DocumentManipulationCommandExecute(m);
        }
        #endregion

        #region ExternDragEnterCommand

        private RelayCommand<DragEventArgs> _ExternDragEnterCommand;

        public RelayCommand<DragEventArgs> ExternDragEnterCommand
        {
            get
            {
                return _ExternDragEnterCommand ??
                       (_ExternDragEnterCommand = new RelayCommand<DragEventArgs>(
                                                      ExternDragEnterCommandExecute));
            }
        }

        /// <summary>
        /// Decides at entry whether this page accepts the drag, trying formats in order: shell
        /// files (accepted if any has a document processor), pages dragged from a page view model
        /// (accepted if any page numbers), then virtual files that are not folders and have a
        /// processor. A COM or read failure leaves the decision open for the next format. The
        /// result in AllowedDragEnter is used by the over and drop handlers.
        /// </summary>
        private void ExternDragEnterCommandExecute(DragEventArgs e)
        {
            if (HoverdItem != null)
            {
                HoverdItemDragDock = Dock.Top;
            }
            bool? allowed = default;
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                //bei externer Datei
                //z.B. vom Explorer

                try
                {
                    var fileListe = e.Data.GetData(DataFormats.FileDrop, false) as string[];
                    allowed = fileListe?.Any(x => MainController.Instance.HasProcessor(x, typeof(IDocumentProcessor))) ?? false;
                }
                catch (COMException)
                {
                    allowed = null;
                }
            }
            if (allowed is null && e.Data.GetDataPresent(typeof(FilePageViewModel).FullName) == true && e.Data.GetData(typeof(FilePageViewModel).FullName) is FilePageViewModel t)
            {
                //bei Interner Dokumenten
                var add = t.DragedPageNumbers;
                allowed = add.Any();
            }
            if (allowed is null && (e.Data.GetDataPresent("FileGroupDescriptorW") || e.Data.GetDataPresent("FileGroupDescriptor")))
            {
                //zB wenn man Datei aus Zip-Ordner zieht.
                try
                {
                    var files = VirtualFileDataObject.GetFiles(e.Data, false);
                    allowed = files?.Any(x => !x.IsDirectory && MainController.Instance.HasProcessor(x.Name, typeof(IDocumentProcessor)));
                }
                catch (Exception)
                {
                    allowed = null;
                }
            }
            AllowedDragEnter = allowed == true;
            e.Handled = AllowedDragEnter;
            if (!AllowedDragEnter)
            {
                e.Effects = DragDropEffects.None;
                return;
            }
            e.Effects = DragDropEffects.Copy;
        }
        #endregion

        #region ExternDragLeaveCommand

        private RelayCommand<DragEventArgs> _ExternDragLeaveCommand;
        public RelayCommand<DragEventArgs> ExternDragLeaveCommand
        {
            get
            {
                return _ExternDragLeaveCommand ??
                       (_ExternDragLeaveCommand = new RelayCommand<DragEventArgs>(
                                                      ExternDragLeaveCommandExecute));
            }
        }

        private void ExternDragLeaveCommandExecute(DragEventArgs e)
        {
            HoverdItem = null;
        }
        #endregion
        #endregion


        #region attachment-drag

        private AttachmentViewModel DraggedItem;
        private bool AttachmentAllowedDragEnter;
        private System.Windows.Point DragStartPoint;

        #region AttachmentsLeftButtonDownCommand

        private RelayCommand<MouseButtonEventArgs> _AttachmentsLeftButtonDownCommand;
        public RelayCommand<MouseButtonEventArgs> AttachmentsLeftButtonDownCommand
        {
            get
            {
                return _AttachmentsLeftButtonDownCommand ??
                       (_AttachmentsLeftButtonDownCommand = new RelayCommand<MouseButtonEventArgs>(
                                                                AttachmentsLeftButtonDownCommandExecute));
            }
        }

        /// <summary>
        /// Records the attachment row under the press and the start point, then listens to the main
        /// window's mouse moves to detect a drag; presses on anything other than an attachment row
        /// are ignored.
        /// </summary>
        private void AttachmentsLeftButtonDownCommandExecute(MouseButtonEventArgs e)
        {
            if ((e.Source as FrameworkElement)?.DataContext is not DevExpress.Xpf.Grid.RowData rd || rd.Row is not AttachmentViewModel attachment || App.Current.MainWindow is not { } m)
            {
                return;
            }
            DraggedItem = attachment;
            DragStartPoint = e.GetPosition(null);
            m.MouseMove += MainWindow_MouseMove;
        }

        /// <summary>
        /// Waits until the pointer has moved more than 10 units on either axis with the left button
        /// held, then stops listening and starts a virtual-file drag of the recorded attachment. A
        /// released button or an unset start point also stops listening.
        /// </summary>
        private void MainWindow_MouseMove(object sender, MouseEventArgs e)
        {
            if (App.Current.MainWindow is not { } m)
            {
                return;
            }
            if (DragStartPoint == default || e.LeftButton == MouseButtonState.Released)
            {
                DragStartPoint = default;
                m.MouseMove -= MainWindow_MouseMove;
                return;
            }
            var currentPoint = e.GetPosition(null);
            Vector diff = DragStartPoint - currentPoint;
            bool moveTreshHold = Math.Abs(diff.X) > 10 || Math.Abs(diff.Y) > 10;

            if (!moveTreshHold)
            {
                return;
            }

            m.MouseMove -= MainWindow_MouseMove;
            DragStartPoint = default;

            VirtualFileDataObject.FileDescriptor fileDesc = null;
            // The descriptor is built only if the attachment's object id is still found among the
            // document's embedded files; times are converted to UTC and the contents are supplied
            // through a delegate instead of being read here.
            if (DraggedItem != null && Document?.InternalDocument?.EmbeddedFiles is { } ec && AttachmentHelper.GetObjIdValues(ec)?.TryGetValue(DraggedItem.ObjID, out var fileSpec) == true && fileSpec != null)
            {
                fileDesc = new VirtualFileDataObject.FileDescriptor()
                {
                    Name = DraggedItem.FileName,
                    Length = DraggedItem.Size,
                    CreateTimeUtc = fileSpec.Params?.CreationDate.ToUniversalTime(),
                    ChangeTimeUtc = fileSpec.Params?.ModDate.ToUniversalTime(),
                    StreamContents = () => fileSpec.Contents
                };
            }

            if (fileDesc == null)
            {
                return;
            }

            VirtualFileDataObject vf = new (null, EndAttachmentDraggingAction);
            vf.SetData(fileDesc);
            VirtualFileDataObject.DoDragDrop(this, vf, DragDropEffects.Move);

            e.Handled = true;
        }

        private Action<VirtualFileDataObject> EndAttachmentDraggingAction
        {
            get
            {
                return new Action<VirtualFileDataObject>(EndAttachmentDragging);
            }
        }

        /// <summary>
        /// Clears DraggedItem; while it is set, AttachmentDragEnterCommandExecute refuses drops, so
        /// a page does not take back its own dragged attachment.
        /// </summary>
        private void EndAttachmentDragging(VirtualFileDataObject obj)
        {
            DraggedItem = null;
        }

        #endregion
        #region AttachmentDragOverCommand

        private RelayCommand<DragEventArgs> _AttachmentDragOverCommand;
        public RelayCommand<DragEventArgs> AttachmentDragOverCommand
        {
            get
            {
                return _AttachmentDragOverCommand ??
                       (_AttachmentDragOverCommand = new RelayCommand<DragEventArgs>(
                                                         AttachmentDragOverCommandExecute));
            }
        }

        /// <summary>
        /// Only reflects the decision made in AttachmentDragEnterCommandExecute; the data is not
        /// inspected again here.
        /// </summary>
        private void AttachmentDragOverCommandExecute(DragEventArgs e)
        {
            if (AttachmentAllowedDragEnter)
            {
                e.Effects = DragDropEffects.Copy;
                e.Handled = true;
                return;
            }
            e.Effects = DragDropEffects.None;
        }
        #endregion

        #region AttachmentDropCommand

        /// <summary>
        /// Ein Anhang wird einer Datei zugefügt.
        /// </summary>
        private RelayCommand<DragEventArgs> _AttachmentDropCommand;
        public RelayCommand<DragEventArgs> AttachmentDropCommand
        {
            get
            {
                return _AttachmentDropCommand ??
                       (_AttachmentDropCommand = new RelayCommand<DragEventArgs>(
                                                     AttachmentDropCommandExecute));
            }
        }
        /// <summary>
        /// Builds one AddAttachment per acceptable file: virtual files carry their data in memory,
        /// shell files are referenced by path and must exist. Folders and blacklisted extensions
        /// are skipped, and nothing is committed when no file remains. The list is cleared and
        /// marked busy so it is rebuilt after the commit.
        /// </summary>
        private void AttachmentDropCommandExecute(DragEventArgs e)
        {
            if (e.Handled || !AttachmentAllowedDragEnter)
            {
                return;
            }
            e.Handled = true;

            List<IDocumentManipulation> manis = [];
            if (e.Data.GetDataPresent("FileGroupDescriptorW") || e.Data.GetDataPresent("FileGroupDescriptor"))
            {
                //zB wenn man Datei aus Zip-Ordner zieht.
                IEnumerable<VirtualFileDataObject.FileData> files;
                try
                {
                    files = VirtualFileDataObject.GetFiles(e.Data, true);
                }
                catch (Exception)
                {
                    files = null;
                }
                foreach (var file in files ?? Array.Empty<VirtualFileDataObject.FileData>())
                {
                    if (!file.IsDirectory && !App.Config.AttachmentBlacklist.Contains(Path.GetExtension(file.Name)))
                    {
                        manis.Add(new AddAttachment(file.Name, "", "", file.Created, file.Changed) { Contents = file.Data });
                    }
                }
            }
            else if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                if (e.Data.GetData(DataFormats.FileDrop) is string[] file1)
                {
                    foreach (var path in file1)
                    {
                        if (!App.Config.AttachmentBlacklist.Contains(Path.GetExtension(path)))
                        {
                            FileInfo f = new(path);
                            if (f.Exists)
                            {
                                manis.Add(new AddAttachment(f.Name, "", "", f.CreationTime, f.LastWriteTime)
                                {
                                    ContentsFilePath = path
                                });
                            }
                        }
                    }
                }
            }
            if (!manis.Any())
            {
                return;
            }
            var manipu = new ManipulationContainer([.. manis]);
            BusyAttachments = true;
            Attachments = null;
            DocumentManipulationCommandExecute(manipu);
        }

        #endregion



        #region AttachmentDragEnterCommand

        private RelayCommand<DragEventArgs> _AttachmentDragEnterCommand;
        public RelayCommand<DragEventArgs> AttachmentDragEnterCommand
        {
            get
            {
                return _AttachmentDragEnterCommand ??
                       (_AttachmentDragEnterCommand = new RelayCommand<DragEventArgs>(
                                                          AttachmentDragEnterCommandExecute));
            }
        }

        /// <summary>
        /// Decides per drag whether attachments may be dropped: never while this page is dragging
        /// one of its own attachments; otherwise when at least one shell file or non-folder virtual
        /// file has a non-blacklisted extension, or an int array with entries is offered. The
        /// effect shown is copy or none accordingly.
        /// </summary>
        private void AttachmentDragEnterCommandExecute(DragEventArgs e)
        {
            AttachmentAllowedDragEnter = false;
            if (HoverdItem != null)
            {
                HoverdItemDragDock = Dock.Top;
            }
            // Marked handled without allowing the drop, so dragging this page's own attachment
            // stops here and shows no drop effect.
            if (DraggedItem != null)
            {
                e.Handled = true;
            }
            else if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                var file1 = e.Data.GetData(DataFormats.FileDrop) as string[];
#pragma warning disable CA1862
                AttachmentAllowedDragEnter = file1?.Any(x => !App.Config.AttachmentBlacklist.Contains(Path.GetExtension(x))) ?? false;
#pragma warning restore CA1862
                e.Handled = AttachmentAllowedDragEnter;
            }
            else if (e.Data.GetDataPresent(typeof(int[]).FullName))
            {
                var i = (int[])e.Data.GetData(typeof(int[]).FullName);
                AttachmentAllowedDragEnter = i.Any();
                e.Handled = AttachmentAllowedDragEnter;
            }
            else if (e.Data.GetDataPresent("FileGroupDescriptorW") || e.Data.GetDataPresent("FileGroupDescriptor"))
            {
                IEnumerable<VirtualFileDataObject.FileData> files;
                try
                {
                    files = VirtualFileDataObject.GetFiles(e.Data, false);
                    AttachmentAllowedDragEnter = files?.Where(x => !x.IsDirectory).Any(x => !App.Config.AttachmentBlacklist.Contains(Path.GetExtension(x.Name))) == true;
                }
                catch (Exception)
                {
                    files = null;
                }
                e.Handled = AttachmentAllowedDragEnter;
            }
            e.Effects = AttachmentAllowedDragEnter ? DragDropEffects.Copy : DragDropEffects.None;
        }
        #endregion

        #region AttachmentDragLeaveCommand

        private RelayCommand<DragEventArgs> _AttachmentDragLeaveCommand;
        public RelayCommand<DragEventArgs> AttachmentDragLeaveCommand
        {
            get
            {
                return _AttachmentDragLeaveCommand ??
                       (_AttachmentDragLeaveCommand = new RelayCommand<DragEventArgs>(
                                                          AttachmentDragLeaveCommandExecute));
            }
        }

        private void AttachmentDragLeaveCommandExecute(DragEventArgs e)
        {
            AttachmentAllowedDragEnter = false;
        }
        #endregion
        #endregion

        #region Attachment

        /// <summary>
        /// Created when an attachment enumeration starts and set to null when it completes; edits
        /// cancel it, and a source left cancelled makes UpdateAttachmentList discard the list.
        /// </summary>
        private CancellationTokenSource CancelSourceAttachment;
        /// <summary>
        /// Set once attachments are listed; UpdateAttachmentSizes clears it only when the viewer
        /// already had attachments to read sizes from, otherwise ServiceContainerChanged retries
        /// later.
        /// </summary>
        private bool NeedsAttachmentSizeUpdate;

        public bool BusyAttachments
        {
            get => GetValue<bool>(); set => SetValue(value);
        }
        /// <summary>
        /// Runs on a pool thread. The list is generated only when Attachments is null, so edits
        /// that do not touch attachments keep the current list. ToArray runs the whole enumeration;
        /// if it was cancelled meanwhile, CancelSourceAttachment is still set and cancelled, and
        /// the partial list is thrown away.
        /// </summary>
        private void UpdateAttachmentList()
        {
            if (Attachments == null)
            {
                Attachments = GenerateAttachmentList().ToArray();
            }
            if (CancelSourceAttachment?.IsCancellationRequested == true)
            {
                Attachments = null;
                return;
            }
            BusyAttachments = false;
            if (NeedsAttachmentSizeUpdate)
            {
                UpdateAttachmentSizes();
            }
        }

        /// <summary>
        /// Lazily turns the document's embedded files into view models. Each object id is found by
        /// matching the file spec in the id map; a file with no id, which falls back to 0, is
        /// skipped. Sizes are filled in later by UpdateAttachmentSizes.
        /// </summary>
        private IEnumerable<AttachmentViewModel> GenerateAttachmentList()
        {
            if (Document?.InternalDocument?.EmbeddedFiles is not { } ef)
            {
                yield break;
            }
            CancelSourceAttachment = new();
            foreach (var fileSpec in ef)
            {
                if (CancelSourceAttachment.IsCancellationRequested)
                {
                    yield break;
                }
                var id = AttachmentHelper.GetObjIdValues(Document.InternalDocument.EmbeddedFiles)?
                    .Where(x => x.Value == fileSpec).Select(x => x.Key).FirstOrDefault() ?? 0;
                AttachmentViewModel avm = new(id, fileSpec.Name, fileSpec.Description, null, FileIconService.Instance);
                if (avm.ObjID != default)
                {
                    yield return avm;
                    NeedsAttachmentSizeUpdate = true;
                }
            }
            CancelSourceAttachment = null;
        }

        /// <summary>
        /// Copies each attachment's size from the data length the viewer holds under the same
        /// object id; attachments the viewer does not know keep their current size.
        /// </summary>
        private void UpdateAttachmentSizes()
        {
            if (PdfViewerService?.GetAttachments() is not { } attachments || Attachments == null)
            {
                return;
            }
            NeedsAttachmentSizeUpdate = !attachments.Any();
            foreach (var item in Attachments)
            {
                if (attachments.TryGetValue(item.ObjID, out PdfFileSpecification fileSpec))
                {
                    item.Size = fileSpec.FileData.Length;
                }
            }
        }

        #endregion

        #region IBarGlyphItem
        /// <summary>
        /// The IBarGlyphItem members make this page an entry in another page's append submenu,
        /// labelled with its header and shown without glyphs.
        /// </summary>
        public string BarItemName
        {
            get => null;
        }
        public string ContentStringID
        {
            get => Header;
        }
        /// <summary>
        /// Returns the shared AppendFiles command, which at click time belongs to the active page;
        /// with this page as CommandParameter, choosing the entry appends this page's document to
        /// the active one.
        /// </summary>
        public ICommand Command
        {
            get => AppendFiles.Command;
        }

        public object CommandParameter
        {
            get => this;
        }
        public BarItemAlignment Alignment
        {
            get => BarItemAlignment.Default;
        }
        public RibbonItemStyles RibbonStyle
        {
            get => RibbonItemStyles.All;
        }
        public Dock GlyphAlignment
        {
            get => Dock.Left;

        }
        public string SmallGlyphResourceKey
        {
            get => null;
        }
        public string LargeGlyphResourceKey
        {
            get => null;
        }
        public string MediumGlyphResourceKey
        {
            get => null;
        }
        public KeyGesture KeyGesture
        {
            get => null;
        }
        #endregion
        #endregion
    }
}

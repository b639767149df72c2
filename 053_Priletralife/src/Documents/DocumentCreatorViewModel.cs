/*
 * Drives a document-creation wizard. It decides what the new documents refer to (the client, an
 * order, a contact, a contract, one person or the filtered persons), turns template files into
 * document objects, fills their placeholder tokens, gathers extra choices and recipients, and
 * writes the results into a library folder. Initialize captures the active person, participation
 * and order and picks the default reference kind; InitializeLibrary builds the template and target
 * pages; PrepareBezug loads References from the database; SetSelectedVorlage builds
 * TemplateDocuments; GetTokensForPreview leads into the missing-argument grid;
 * CreatePreviewDocumentAsync, CheckFileDestination, CreateFilesAsync, AnalyzeMultiDocErrors and
 * FinalizeFileCreation produce and save the output, and Clear tears it all down. Most steps read
 * CurrentReference, the first entry of References, so PrepareBezug must have filled References
 * before them, and setting Bezugsart always recomputes BezugID.
 */
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Content.Allgemein.TokenizerControls;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.life.Managers;
using Priletra.life.Managers.Permissions;
using Priletra.Navigator;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Components.Threading;
using Raldero.Components.UI;
using Raldero.Components.Wizard;
using Priletra.life.Windows.Wizards.Schriftguterstellung.ViewModels;
using Raldero.Infrastructure.Extensions;
using Raldero.Tokens;
using Raldero.Tokens.TokenModel;
using Raldero.Types.Enums;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;

namespace Priletra.life.Documents;

public partial class DocumentCreatorViewModel : Raldero.Components.UI.ViewModelBase, ISupportsTokenizerReference
{
    /// <summary>
    /// The library entries the user picked in the template selector, set by SetSelectedVorlage.
    /// InitializeTemplateDocuments reads them again whenever the template objects must be rebuilt,
    /// as ResetDocumentPreview does on navigating back.
    /// </summary>
    private DirectoryEntryFile[] TemplateFiles;

    /// <summary>
    /// The database context every query of this class runs against: PrepareBezug, the
    /// missing-argument check, resource loading, the target library and the default recipients. It
    /// must be set before any of them runs.
    /// </summary>
    internal QlDataContext db;

    /// <summary>
    /// The hosting wizard, used for forward navigation and for looking up the grid column styles
    /// and the rename dialog template. Clear sets it to null, so none of those steps may run after
    /// Clear.
    /// </summary>
    internal Wizard wizard;

    private AutoLoadPerson _StartPerson;
    private Teilnahmeverlauf _StartTeilnahmeverlauf;
    /// <summary>
    /// The reference kind matching the type of the person active at start; it stays null when no
    /// person is active or the person's data is of another type.
    /// </summary>
    private DocumentCreatorBezugsarten? InitalPersonenBezugsart;
    private int? _StartAuftragID;
    /// <summary>
    /// The parameter passed to Initialize; StartMode, InitalBezugsart and the preselected paths and
    /// practical activity are read from it, and each getter tolerates it being null.
    /// </summary>
    internal DocumentCreatorParameter StartParameter;

    /// <summary>
    /// Both pages are created in InitializeLibrary: the first lists templates, the second is the
    /// target library in which the created documents are stored.
    /// </summary>
    private BibliothekPage _VorlagenPage, _DocumentPage;

    /// <summary>
    /// Fallback target folder used when the start parameter preselects none; being static, it is
    /// shared by every instance in the process.
    /// </summary>
    public static DocCreatorPreselectPathInfo LastUsedTargetDirectory;

    public static DocCreatorPreselectPathInfo LastUsedTemplateDirectory;

    private DocumentCreatorBezugsarten _Bezugsart;

    private DocumentCreatorBezugsarten _FilteredPersonMode;

    /// <summary>
    /// The ID of the single entity the documents refer to, derived in the Bezugsart setter or set
    /// by SelectedReferenceDialog; PrepareBezug reads it for every mode except filtered persons.
    /// </summary>
    private int? _BezugID;

    /// <summary>
    /// Which of the four individual-document modes the command was last invoked with; an unknown
    /// command parameter leaves it unchanged.
    /// </summary>
    private IndividualDocumentModes IndividualDocumentMode;

    /// <summary>
    /// The distinct reference types of the tokens used across all templates, recomputed on every
    /// missing-argument check and consulted to decide which choices each reference needs.
    /// </summary>
    private IEnumerable<ReferenceType> MissingRefTypes;

    private static DocumentCreatorBezugsarten[] TnBezugsarten;
    private static DocumentCreatorBezugsarten[] Adressbezugsarten;
    private static DocumentCreatorBezugsarten[] FirmenadressenBezugsarten;
    private static DocumentCreatorBezugsarten[] RessourcenBezugsarten;
    private static DocumentCreatorBezugsarten[] RessourcenZuweisungBezugsarten;

    /// <summary>
    /// Tag prefixes for linked documents; FinalizeFileCreation appends a child's ID to the child
    /// prefix, so child 42 yields the tag "[intern]ChildDocID=42" on the parent.
    /// </summary>
    public const string ParentMultiDocTagTemplate = "[intern]ParentDocID=";
    public const string ChildDocTagTemplate = "[intern]ChildDocID=";

    /// <summary>
    /// IDs of the individual files belonging to a merged form letter; cleared at the start of
    /// CreateFilesAsync and turned into child tags on the parent in FinalizeFileCreation.
    /// </summary>
    private readonly List<int> ChildFileIDs = [];

    /// <summary>
    /// The individual document streams of the last form letter, delivered through the progress
    /// callback with code -3. FinalizeFileCreation merges all but the first, and Clear closes them.
    /// </summary>
    private IEnumerable<Stream> IndividualDocumentStreams;

    /// <summary>
    /// The entities the documents are created for, filled by PrepareBezug and thinned by
    /// ApplySelectedReferences; the first entry is CurrentReference.
    /// </summary>
    public ObservableCollection<TokenReferenceModel> References { get; private set; } = [];

    public ObservableCollection<GridColumn> MissingArgumentColumns { get; private set; } = [];

    /// <summary>
    /// Preview rows for every token found in the templates, rebuilt on each token preview run.
    /// </summary>
    public ObservableCollection<TokenPreviewViewModel> TokenCache { get; private set; } = [];

    /// <summary>
    /// One entry per reference that still needs choices; FlatMissingArguments mirrors it as grid
    /// rows keyed by field name.
    /// </summary>
    public ObservableCollection<TokenArgumentReferenceViewModel> MissingArguments { get; private set; } = [];

    public ObservableCollection<FlatTokenArgumentViewModel> FlatMissingArguments { get; private set; } = [];

    public DocumentCreatorViewModel()
    {
        // Every reference starts out selected; References is empty at this point, so the
        // select-all handler has nothing to update yet.
        SetValue(true, nameof(SelectAll));

        TemplateDocuments = [];

        NewDocuments = [];

        // Date part only, so tokens based on the reference date carry no time of day.
        ReferenceDate = DateTime.Now.Date;

        // Parameters ending in TNV demand that each document be stored with a participation, so
        // every reference must then have one.
        CreateIndividualDocumentsCommand = new RelayCommand<string>(delegate (string Parameter)
        {
            bool flag = false;
            // Only the TNV variants reach the check; for "ONLINE" and "LOCAL" the flag stays false
            // and the wizard always moves on.
            if (Parameter.Contains("TNV"))
            {
                // Example: three references, one of them a person without a TnvID, with "LOCALTNV"
                // sets the flag, shows the message and neither sets the flag for individual
                // documents nor navigates.
                flag = References.Where((TokenReferenceModel x) => !x.TnvID.HasValue).Any();
            }

            switch (Parameter)
            {
                case "ONLINE":
                    IndividualDocumentMode = IndividualDocumentModes.Online;
                    break;
                case "ONLINETNV":
                    IndividualDocumentMode = IndividualDocumentModes.OnlineTnv;
                    break;
                case "LOCAL":
                    IndividualDocumentMode = IndividualDocumentModes.Local;
                    break;
                case "LOCALTNV":
                    IndividualDocumentMode = IndividualDocumentModes.LocalTnv;
                    break;
            }

            // The mode is recorded before this check, so a rejected selection still leaves
            // IndividualDocumentMode changed.
            if (!flag)
            {
                CreateIndividualDocuments = true;
                wizard.NavigationController.NavigateForward();
            }
            else
            {
                Msg.Show("Schriftgutassistent", "Ungültige Personenauswahl", "Es gibt Personen in Ihrer Auswahl, die keine Teilnahme haben.<br/>In diesem Fall können die Dokumente nicht in der Teilnahmeakte abgelegt werden. Korrigieren Sie Ihre Auswahl oder brechen Sie den Vorgang ab.");
            }
        });
    }

    protected override bool ChangeTrackingEnabled => false;

    public DocumentCreatorStartMode StartMode => StartParameter?.StartMode ?? DocumentCreatorStartMode.None;

    public DocumentCreatorBezugsarten? InitalBezugsart => StartParameter?.InitalBezugsart;

    /// <summary>
    /// Captures the active person, participation and order and picks the starting Bezugsart; must
    /// run before InitializeDocData, which reads the state gathered here.
    /// </summary>
    internal void Initialize(DocumentCreatorParameter StartParameter)
    {
        Log.Info("DocumentCreatorViewModel - Initialize - START");

        this.StartParameter = StartParameter;

        AutoLoadPerson actPerson = MainModule.TeilnehmerOperations.GetActive();
        Auftraege actOrder = AuftragContainer.AktivAuftrag;

        if (actPerson != null)
        {
            _StartPerson = actPerson;
            // Any other person data type keeps the earlier value, which on a first call is null,
            // so such a person cannot become the default reference.
            InitalPersonenBezugsart = (actPerson.Data switch
            {
                Teilnehmer => DocumentCreatorBezugsarten.Teilnehmer,
                Mitarbeiter => DocumentCreatorBezugsarten.Mitarbeiter,
                Mitglieder => DocumentCreatorBezugsarten.Mitglied,
                Fälle => DocumentCreatorBezugsarten.Fall,
                _ => InitalPersonenBezugsart
            });

            // The active participation is kept separately; later steps use it to preselect the
            // participation argument and to open the participation folder in the target library.
            if (actPerson.ActiveRegistration != null)
            {
                _StartTeilnahmeverlauf = actPerson.ActiveRegistration;
            }
        }
        if (actOrder != null)
        {
            _StartAuftragID = AuftragContainer.AktivAuftragID;
        }

        // Priority: an explicit start kind wins; otherwise the active person (it needs an ID and a
        // recognised type), then the active order, then the client. Example: no start kind, an
        // active Mitarbeiter with ID 8 gives Bezugsart Mitarbeiter, and the setter derives BezugID
        // 8 unless DocData is FilteredPersons.
        if (!InitalBezugsart.HasValue)
        {
            if (_StartPerson?.ID != null && InitalPersonenBezugsart.HasValue)
            {
                Bezugsart = InitalPersonenBezugsart.Value;
            }
            else if (_StartAuftragID.HasValue)
            {
                Bezugsart = DocumentCreatorBezugsarten.Auftrag;
            }
            else
            {
                Bezugsart = DocumentCreatorBezugsarten.Mandant;
            }
        }
        else
        {
            Bezugsart = InitalBezugsart.Value;
        }

        // Snapshot of the person filter; PrepareBezug uses the person IDs as the references when
        // DocData is FilteredPersons.
        FilteredPersonIDs = TeilnehmerFilter.GetFilteredTnIDs();
        FilteredTnvIDs = TeilnehmerFilter.GetFilteredTvIDs();

        ActualClientString = MainModule.ActMandant.Anzeigename;
        ActualOrderString = actOrder?.Anzeigename;
        // Shows the person's name or a placeholder text, followed by ", Teilnahme: " and the order
        // name when the start participation has an order.
        ActualPersonString = ((_StartPerson?.Data != null) ? _StartPerson.Data.ToName(NameType.NameFormat.NachnameVornameTitel) : "Keine Person geladen") + ((_StartTeilnahmeverlauf?.Auftrag != null) ? (", Teilnahme: " + _StartTeilnahmeverlauf?.Auftrag?.Anzeigename) : "");

        Log.Info("DocumentCreatorViewModel - Initialized with Client: " + ActualClientString + ", ActualOrder: " + ActualOrderString + ", ActualPerson: " + ActualPersonString + $", Bezugsart: {Bezugsart} - END");
    }

    public BibliothekPage VorlagenPage => _VorlagenPage;

    public BibliothekPage DocumentPage => _DocumentPage;

    /// <summary>
    /// Prepares the captions and visibilities of the choice buttons from the start state; it always
    /// returns true.
    /// </summary>
    internal bool InitializeDocData()
    {
        if (InitalPersonenBezugsart.HasValue)
        {
            ActualPersonButtonVisibility = true.ToVisibility();

            // Each person kind reads its own typed data from the start person; an unmatched kind
            // hides the button rather than showing a caption.
            switch (InitalPersonenBezugsart.Value)
            {
                case DocumentCreatorBezugsarten.Fall:
                    ActualPersonButtonCaption = "Aktueller Fall \"" + _StartPerson.FallData.ToName(NameType.NameFormat.VornameNachname) + "\"";
                    break;
                case DocumentCreatorBezugsarten.Mitarbeiter:
                    ActualPersonButtonCaption = "Aktueller Mitarbeiter \"" + _StartPerson.MitarbeiterData.ToName(NameType.NameFormat.VornameNachname) + "\"";
                    break;
                case DocumentCreatorBezugsarten.Mitglied:
                    ActualPersonButtonCaption = "Aktuelles Mitglied \"" + _StartPerson.MitgliedData.ToName(NameType.NameFormat.VornameNachname) + "\"";
                    break;
                case DocumentCreatorBezugsarten.Teilnehmer:
                    ActualPersonButtonCaption = "Aktueller Teilnehmer \"" + _StartPerson.TeilnehmerData.ToName(NameType.NameFormat.VornameNachname) + "\"";
                    break;
                default:
                    ActualPersonButtonVisibility = false.ToVisibility();
                    break;
            }
        }
        else
        {
            ActualPersonButtonVisibility = false.ToVisibility();
        }

        // The caption is completed with the kind the filter shows; when none of the four checks
        // matches, it ends after "angezeigten " and FilteredPersonMode keeps its previous value.
        FilteredPersonsButtonCaption = "Die im Personenfilter angezeigten ";
        if (TeilnehmerFilter.IsTeilnehmer())
        {
            FilteredPersonsButtonCaption += "Teilnehmer.";
            FilteredPersonMode = DocumentCreatorBezugsarten.Teilnehmer;
        }
        else if (TeilnehmerFilter.IsFälle())
        {
            FilteredPersonsButtonCaption += "Fälle.";
            FilteredPersonMode = DocumentCreatorBezugsarten.Fall;
        }
        else if (TeilnehmerFilter.IsMitarbeiter())
        {
            FilteredPersonsButtonCaption += "Mitarbeiter.";
            FilteredPersonMode = DocumentCreatorBezugsarten.Mitarbeiter;
        }
        else if (TeilnehmerFilter.IsMitglieder())
        {
            FilteredPersonsButtonCaption += "Mitglieder.";
            FilteredPersonMode = DocumentCreatorBezugsarten.Mitglied;
        }

        // The order button is only visible while an order is active, and only then gets a caption.
        ActualOrderButtonVisibility = AuftragContainer.HasAuftrag.ToVisibility();
        if (AuftragContainer.HasAuftrag)
        {
            ActualOrderButtonCaption = "Aktueller Auftrag \"" + AuftragContainer.AktivAuftragName + "\"";
        }

        return true;
    }

    internal bool SelectDefaultTargetDirectory()
    {
        // A folder preselected by the start parameter wins over the one used last.
        var PathInfo = StartParameter?.PreselectedTargetPathInfo == null ? LastUsedTargetDirectory : StartParameter?.PreselectedTargetPathInfo;

        // Passing true lets a missing path fall back to the folders of the current reference's
        // participation or person.
        return SetCurrentTreeNode(DocumentPage, PathInfo, true);
    }

    internal void SelectDefaultTemplateDirectory()
    {
        DocCreatorPreselectPathInfo? PathInfo = StartParameter?.PreselectedTemplatePathInfo == null ? LastUsedTemplateDirectory : StartParameter?.PreselectedTemplatePathInfo;

        // The template tree may not contain the node yet; the same selection is then registered as
        // the page's AfterLoadAction to be retried.
        if (!SetCurrentTreeNode(VorlagenPage, PathInfo, false))
        {
            VorlagenPage.AfterLoadAction = delegate
            {
                SetCurrentTreeNode(VorlagenPage, PathInfo, false);
            };
        }
    }

    /// <summary>
    /// Selects a tree node on the given page and reports whether that worked. With a path it
    /// selects by path, online flag and node ID; without one only the target page falls back to the
    /// reference's participation node, then to its person node; the template page returns false.
    /// </summary>
    private bool SetCurrentTreeNode(BibliothekPage Page, DocCreatorPreselectPathInfo PathInfo, bool IsTargetDirectory)
    {
        if (PathInfo == null)
        {
            if (IsTargetDirectory)
            {
                // The participation folder needs both a participation ID and the related name; if
                // it cannot be selected, the person folder is tried next.
                if (CurrentReference.TnvID.HasValue && CurrentReference.RelatedName != null)
                {
                    if (Page.ViewModel.SelectDocumentationTreeNode(CurrentReference.TnvID.Value, CurrentReference.RelatedName))
                    {
                        return true;
                    }
                }
                if (CurrentReference.PersonID.HasValue)
                {
                    return Page.ViewModel.SelectPersonTreeNode(CurrentReference.PersonID.Value, CurrentReference.RelatedName);
                }
                return false;
            }
            return false;
        }
        return Page.ViewModel.SelectTreeNodeByPath(PathInfo.Path, PathInfo.IsOnline, PathInfo.TreeNodeID);
    }

    /// <summary>
    /// Makes every loaded reference a recipient, used when documents go to the filtered persons.
    /// Each recipient is added to every form-letter template and to UseableRecipients.
    /// </summary>
    internal void PrepareFilteredPersons()
    {
        ResetUseableRecipients();

        foreach (TokenReferenceModel tokenReference in References)
        {
            RecipientsViewModel item = new()
            {
                RecipientAddressID = tokenReference.AddressID,
                RecipientID = tokenReference.TnvID ?? tokenReference.ID,
                RecipientReferenceType = (tokenReference.TnvID.HasValue ? ReferenceType.Teilnahme : tokenReference.TokenReferenceType),
                TätigkeitID = tokenReference.TätigkeitID,
                RessourcenzuweisungID = tokenReference.RessourcenzuweisungID,
                TnvAuftragId = tokenReference.TnvAuftragId
            };

            foreach (ISupportsFormLetter item2 in TemplateDocuments.OfType<ISupportsFormLetter>())
            {
                item2.Recipients.Add(item);
            }

            UseableRecipients.Add(item);
        }
    }

    /// <summary>
    /// Replaces the usable recipients with the ones the user selected. It does not add them to the
    /// templates; CheckRecipients does that later.
    /// </summary>
    internal void ApplyRecipients()
    {
        ResetUseableRecipients();

        foreach (RecipientSourceViewModel recipient in SelectedRecipients)
        {
            UseableRecipients.Add(new RecipientsViewModel
            {
                RecipientAddressID = recipient.Address.ID,
                RecipientID = recipient.PrimaryId,
                RecipientReferenceType = recipient.RecipientReferenceType,
                RecipientAddressHolderId = (recipient.Address as FirmenAdressen)?.FirmaId ?? (recipient.Address as PersonenAdressen).PersonID
            });
        }
    }

    /// <summary>
    /// Empties the usable list and every form-letter template's recipient list, so recipients from
    /// an earlier pass are not added twice.
    /// </summary>
    private void ResetUseableRecipients()
    {
        UseableRecipients.Clear();
        foreach (ISupportsFormLetter item in TemplateDocuments.OfType<ISupportsFormLetter>())
        {
            item.Recipients.Clear();
        }
    }

    internal void CreateEmptyExcelDocument()
    {
        // The tenant's standard spreadsheet format, by its name; one the stand-in does not write gives Xlsx.
        NewDocuments.Add(ExcelDocument.CreateDocument(Enum.TryParse<Aspose.Cells.SaveFormat>(App.ClientDbSettings.StandardExcelFormat.ToString(), out var Format) ? Format : Aspose.Cells.SaveFormat.Xlsx));
    }

    internal void CreateEmptyWordDocument()
    {
        // The tenant settings hold no word-processing format: new letters are .docx.
        NewDocuments.Add(WordDocument.CreateDocument(Aspose.Words.SaveFormat.Docx));
    }

    internal void CreateEmptyPdfDocument()
    {
        // Adds a blank PDF to the created documents, alongside the Word and Excel variants above.
        NewDocuments.Add(PdfDocument.CreateDocument(Aspose.Pdf.SaveFormat.Pdf));
    }

    /// <summary>
    /// Created with the template page in InitializeLibrary and set to null in CloseLibrary.
    /// </summary>
    public DocumentSelectionViewModel TemplateSelector
    {
        get => GetValue<DocumentSelectionViewModel>();
        set => SetValue(value);
    }

    public DocumentCreatorBezugsarten Bezugsart
    {
        get => _Bezugsart;
        // Besides notifying the CanAdd flags, the setter always derives BezugID, so any explicit
        // BezugID must be assigned after Bezugsart, as SelectedReferenceDialog does.
        set
        {
            _Bezugsart = value;
            Changed(nameof(Bezugsart));

            Changed(nameof(CanAddFälle));
            Changed(nameof(CanAddKontakte));
            Changed(nameof(CanAddMitarbeiter));
            Changed(nameof(CanAddMitglieder));
            Changed(nameof(CanAddAnsprechpartner));
            Changed(nameof(CanAddTn));

            // Mandant refers to the logged-in client; the start person is used only when the new
            // kind matches its kind and filtered persons are not in use; the start order only for
            // Auftrag. Everything else, such as Kontakt, clears BezugID. Example: Auftrag with
            // start order 17 gives BezugID 17.
            if (_Bezugsart == DocumentCreatorBezugsarten.Mandant)
            {
                BezugID = IdentityManager.ClientId;
            }
            else if (DocData != DocData.FilteredPersons && InitalPersonenBezugsart.HasValue &&
                (_Bezugsart == DocumentCreatorBezugsarten.Teilnehmer && InitalPersonenBezugsart.Value == DocumentCreatorBezugsarten.Teilnehmer ||
                _Bezugsart == DocumentCreatorBezugsarten.Fall && InitalPersonenBezugsart.Value == DocumentCreatorBezugsarten.Fall ||
                _Bezugsart == DocumentCreatorBezugsarten.Mitarbeiter && InitalPersonenBezugsart.Value == DocumentCreatorBezugsarten.Mitarbeiter ||
                _Bezugsart == DocumentCreatorBezugsarten.Mitglied && InitalPersonenBezugsart.Value == DocumentCreatorBezugsarten.Mitglied))
            {
                BezugID = _StartPerson.ID;
            }
            else if (_StartAuftragID != null && _Bezugsart == DocumentCreatorBezugsarten.Auftrag)
            {
                BezugID = _StartAuftragID;
            }
            else
            {
                BezugID = null;
            }
        }
    }

    /// <summary>
    /// Set from the person filter's kind in InitializeDocData; PrepareBezug copies it into
    /// Bezugsart when documents go to the filtered persons.
    /// </summary>
    public DocumentCreatorBezugsarten FilteredPersonMode
    {
        get => _FilteredPersonMode;
        set
        {
            _FilteredPersonMode = value;
            Changed(nameof(FilteredPersonMode));
            // Also notifies a TnvTargetCommandVisibility binding, whose value depends on this
            // mode.
            Changed("TnvTargetCommandVisibility");
        }
    }

    public IEnumerable<int> FilteredPersonIDs { get; set; }

    public IEnumerable<int> FilteredTnvIDs { get; set; }

    /// <summary>
    /// Builds one preview row per match of each token, so a token with three matches yields three
    /// rows and one without matches yields none.
    /// </summary>
    internal void DeterminePreviewData(IEnumerable<TokenBase> TokensForPreview)
    {
        List<TokenPreviewViewModel> container = [];

        foreach (var token in TokensForPreview)
        {
            foreach (TokenMatch match in token.TokenMatches)
            {
                container.Add(new TokenPreviewViewModel(token, CurrentReference.Name, match));
            }
        }
        PreviewTokens = container;
    }

    /// <summary>
    /// Uses the address of the first selected recipient, or null when nothing is selected.
    /// </summary>
    internal void SetDefaultAddress()
    {
        CurrentReference.AddressID = SelectedRecipients.FirstOrDefault()?.Address?.ID;
    }

    /// <summary>
    /// A kind cannot be added to itself: each flag is false while that kind is the current
    /// Bezugsart; contacts can always be added.
    /// </summary>
    public bool CanAddTn => Bezugsart != DocumentCreatorBezugsarten.Teilnehmer;
    public bool CanAddFälle => Bezugsart != DocumentCreatorBezugsarten.Fall;

    public bool CanAddKontakte => true;

    public bool CanAddAnsprechpartner => Bezugsart != DocumentCreatorBezugsarten.Ansprechpartner;
    public bool CanAddMitarbeiter => Bezugsart != DocumentCreatorBezugsarten.Mitarbeiter;

    public bool CanAddMitglieder => Bezugsart != DocumentCreatorBezugsarten.Mitglied;

    public int? BezugID
    {
        get => _BezugID;
        set
        {
            _BezugID = value;
            Changed(nameof(BezugID));
        }
    }

    private string _ActualClientString;
    public string ActualClientString
    {
        get => _ActualClientString;
        set
        {
            _ActualClientString = value;
            Changed(nameof(ActualClientString));
        }
    }

    private string _ActualPersonString;
    public string ActualPersonString
    {
        get => _ActualPersonString;
        set
        {
            _ActualPersonString = value;
            Changed(nameof(ActualPersonString));
        }
    }

    private string _ActualOrderString;
    public string ActualOrderString
    {
        get => _ActualOrderString;
        set
        {
            _ActualOrderString = value;
            Changed(nameof(ActualOrderString));
        }
    }

    private Visibility _ActualPersonButtonVisibility = Visibility.Collapsed;
    public Visibility ActualPersonButtonVisibility
    {
        get => _ActualPersonButtonVisibility;
        set
        {
            _ActualPersonButtonVisibility = value;
            Changed(nameof(ActualPersonButtonVisibility));
        }
    }

    private string _ActualPersonButtonCaption;
    public string ActualPersonButtonCaption
    {
        get => _ActualPersonButtonCaption;
        set
        {
            _ActualPersonButtonCaption = value;
            Changed(nameof(ActualPersonButtonCaption));
        }
    }

    private Visibility _ActualOrderButtonVisibility = Visibility.Collapsed;
    public Visibility ActualOrderButtonVisibility
    {
        get => _ActualOrderButtonVisibility;
        set
        {
            _ActualOrderButtonVisibility = value;
            Changed(nameof(ActualOrderButtonVisibility));
        }
    }

    private string _ActualOrderButtonCaption;
    public string ActualOrderButtonCaption
    {
        get => _ActualOrderButtonCaption;
        set
        {
            _ActualOrderButtonCaption = value;
            Changed(nameof(ActualOrderButtonCaption));
        }
    }

    private string _FilteredPersonsButtonCaption = "Alle im Personenfilter angezeigten...";
    public string FilteredPersonsButtonCaption
    {
        get => _FilteredPersonsButtonCaption;
        set
        {
            _FilteredPersonsButtonCaption = value;
            Changed(nameof(FilteredPersonsButtonCaption));
        }
    }

    /// <summary>
    /// Visible only with exactly one template that supports form letters;
    /// InitializeTemplateDocuments raises the change as templates are added.
    /// </summary>
    public Visibility FilteredPersonsButtonVisibility => (TemplateDocuments.Count == 1 && TemplateDocuments.All(x => x.SupportsFormLetter)).ToVisibility();

    /// <summary>
    /// Hidden for filtered persons, whose documents are not placed by choosing a single target
    /// folder through this step.
    /// </summary>
    public bool TargetFileNextButtonVisible
    {
        get => DocData != DocData.FilteredPersons;
    }

    public bool SelectAll
    {
        get => GetValue<bool>();
        set => SetValue(value, OnSelectAllChanged);
    }

    /// <summary>
    /// Pushes the new state to every loaded reference.
    /// </summary>
    void OnSelectAllChanged()
    {
        foreach (var item in References)
        {
            item.IsSelected = SelectAll;
        }
    }

    internal void ApplySelectedReferences()
    {
        // Iterates over an array copy, since removing from the collection while enumerating it
        // directly would throw.
        foreach (var item in References.Where(x => !x.IsSelected).ToArray())
        {
            References.Remove(item);
        }

        Changed("IsSingleReference");
    }

    /// <summary>
    /// Throws when References is empty, so every caller depends on PrepareBezug having added at
    /// least one reference.
    /// </summary>
    public TokenReferenceModel CurrentReference => References.First();

    public bool IsSingleReference => References.Count == 1;

    public List<TokenPreviewViewModel> PreviewTokens
    {
        get => _PreviewTokens;
        set
        {
            _PreviewTokens = value;
            Changed(nameof(PreviewTokens));
        }
    }

    private List<TokenPreviewViewModel> _PreviewTokens;

    /// <summary>
    /// The setter also notifies UseableRecipients, since form-letter templates hold recipients of
    /// their own.
    /// </summary>
    public List<ExternalDocumentBase> TemplateDocuments
    {
        get => _TemplateDocuments;
        set
        {
            _TemplateDocuments = value;
            Changed("TemplateDocuments", "UseableRecipients");
        }
    }

    public bool HasMultipleTemplates => TemplateDocuments.Count > 1;

    public ObservableCollection<ExternalDocumentBase> NewDocuments
    {
        get => _NewDocuments;
        set
        {
            _NewDocuments = value;
            Changed(nameof(NewDocuments));
        }
    }

    public ExternalDocumentBase NewFirstDocument => NewDocuments.FirstOrDefault();

    private List<ExternalDocumentBase> _TemplateDocuments;
    private ObservableCollection<ExternalDocumentBase> _NewDocuments;

    /// <summary>
    /// Creates the two library pages; the template page is opened for the start order when there is
    /// one. Only the target page's return value is forwarded through LibraryDocumentChoosed.
    /// </summary>
    public void InitializeLibrary()
    {
        Log.Info("DocumentCreatorViewModel - InitializeLibrary - START");

        _VorlagenPage = _StartAuftragID == null ? new BibliothekPage(true, null, null) : new BibliothekPage(true, null, null, _StartAuftragID.Value);
        _DocumentPage = new BibliothekPage(true, null, null);

        _DocumentPage.ModalReturnValueSetted += OnLibraryDocumentChoosed;

        TemplateSelector = new DocumentSelectionViewModel(_VorlagenPage);

        // Bindings to both pages refresh only through this notification, since the backing fields
        // are written directly.
        Changed("VorlagenPage", "DocumentPage");

        Log.Info("DocumentCreatorViewModel - InitializeLibrary - END");
    }

    public event LibraryDocumentChoosedEventHandler LibraryDocumentChoosed;

    private void OnLibraryDocumentChoosed(object sender, object ModalReturnValue)
    {
        LibraryDocumentChoosed?.Invoke(sender, ModalReturnValue);
    }

    /// <summary>
    /// Disposes both pages and unhooks the forwarding handler; a page that was never created is
    /// skipped.
    /// </summary>
    public void CloseLibrary()
    {
        if (_VorlagenPage != null)
        {
            _VorlagenPage.ModalReturnValueSetted -= OnLibraryDocumentChoosed;
            _VorlagenPage.Dispose();

            TemplateSelector = null;
        }
        if (_DocumentPage != null)
        {
            _DocumentPage.ModalReturnValueSetted -= OnLibraryDocumentChoosed;
            _DocumentPage.Dispose();
        }
    }

    /// <summary>
    /// Loads the entities the documents refer to into References. Outside filtered persons, DocData
    /// first fixes Bezugsart, which recomputes BezugID, and that single ID is used; BezugID must
    /// then have a value. For filtered persons the filter's kind and IDs are used.
    /// </summary>
    internal async Task<bool> PrepareBezug()
    {
        References.Clear();

        IEnumerable<int> ReferenceIDs;

        if (DocData != DocData.FilteredPersons)
        {
            switch (DocData)
            {
                // Without a known start person kind the current Bezugsart is kept; modes not
                // listed, such as a picked contact, keep what the dialog set.
                case DocData.ActualPerson:
                    if (InitalPersonenBezugsart.HasValue)
                    {
                        Bezugsart = InitalPersonenBezugsart.Value;
                    }
                    break;
                case DocData.ActualOrder:
                    Bezugsart = DocumentCreatorBezugsarten.Auftrag;
                    break;
                case DocData.Client:
                    Bezugsart = DocumentCreatorBezugsarten.Mandant;
                    break;
            }

            ReferenceIDs = [BezugID.Value];
        }
        else
        {
            Bezugsart = FilteredPersonMode;

            ReferenceIDs = FilteredPersonIDs;
        }

        switch (Bezugsart)
        {
            // SingleAsync throws unless exactly one row matches, so a single-entity kind needs
            // exactly one existing ID.
            case DocumentCreatorBezugsarten.Kontakt:

                var ko = await db.Kontakte.SingleAsync(d => ReferenceIDs.Contains(d.ID));

                References.Add(new TokenReferenceModel
                {
                    Typ = "Kontakt",
                    TokenReferenceType = ReferenceType.Mandant,
                    Name = ko.Anzeigename,
                    RelatedName = ko.Name,
                    DbEntry = ko,
                    ID = ko.ID
                });

                break;
            case DocumentCreatorBezugsarten.Ansprechpartner:

                // Person kinds load every matching row; IDs without a row are simply left out, so
                // References can hold fewer entries than there were IDs.
                foreach (var person in await db.KontakteAnsprechpartner.Where(d => ReferenceIDs.Contains(d.ID)).ToArrayAsync())
                {
                    References.Add(new TokenReferenceModel
                    {
                        Typ = "Ansprechpartner",
                        TokenReferenceType = ReferenceType.Person,
                        Name = person.Name.ToString(NameType.NameFormat.NachnameVorname),
                        RelatedName = person.Name,
                        DbEntry = person,
                        ID = person.ID
                    });
                }
                break;
            case DocumentCreatorBezugsarten.Mitarbeiter:

                foreach (var person in await db.Mitarbeiter.Where(d => ReferenceIDs.Contains(d.ID)).ToArrayAsync())
                {
                    References.Add(new TokenReferenceModel
                    {
                        Typ = "Mitarbeiter",
                        TokenReferenceType = ReferenceType.Person,
                        Name = person.Name.ToString(NameType.NameFormat.NachnameVorname),
                        RelatedName = person.Name,
                        DbEntry = person,
                        ID = person.ID
                    });
                }
                break;
            case DocumentCreatorBezugsarten.Fall:

                foreach (var person in await db.Fälle.Where(d => ReferenceIDs.Contains(d.ID)).ToArrayAsync())
                {
                    References.Add(new TokenReferenceModel
                    {
                        Typ = "Fall",
                        TokenReferenceType = ReferenceType.Person,
                        Name = person.Fallbezeichnung,
                        RelatedName = person.Name,
                        DbEntry = person,
                        ID = person.ID
                    });
                }

                break;
            case DocumentCreatorBezugsarten.Teilnehmer:

                foreach (var person in await db.Teilnehmer.Where(d => ReferenceIDs.Contains(d.ID)).ToArrayAsync())
                {
                    References.Add(new TokenReferenceModel
                    {
                        Typ = "Teilnehmer",
                        TokenReferenceType = ReferenceType.Person,
                        Name = person.Name.ToString(NameType.NameFormat.NachnameVorname),
                        RelatedName = person.Name,
                        DbEntry = person,
                        ID = person.ID
                    });
                }
                break;
            case DocumentCreatorBezugsarten.Mitglied:

                // The IDs are person IDs matched against the membership's person, and each
                // membership becomes a reference: a person with two memberships yields two
                // references with the same ID but different MitgliedschaftID.
                foreach (var person in await db.Mitgliedschaften.Include("MitgliedPerson").Where(d => d.MitgliedPersonID.HasValue && ReferenceIDs.Contains(d.MitgliedPersonID.Value)).ToArrayAsync())
                {
                    References.Add(new TokenReferenceModel
                    {
                        Typ = "Mitglied",
                        TokenReferenceType = ReferenceType.Person,
                        Name = person.MitgliedPerson.Name.ToString(NameType.NameFormat.NachnameVorname),
                        RelatedName = person.MitgliedPerson.Name,
                        DbEntry = person.MitgliedPerson,
                        ID = person.MitgliedPersonID.Value,
                        MitgliedschaftID = person.ID,
                    });
                }
                break;
            case DocumentCreatorBezugsarten.Auftrag:

                var ao = await db.Auftraege.SingleAsync(d => ReferenceIDs.Contains(d.ID));

                References.Add(new TokenReferenceModel
                {
                    Typ = "Auftrag",
                    TokenReferenceType = ReferenceType.Auftrag,
                    Name = ao.Anzeigename,
                    DbEntry = ao,
                    ID = ao.ID
                });
                break;
            case DocumentCreatorBezugsarten.Vertrag:

                // IDs are contract numbers; the newest non-deleted version is taken, and
                // FirstAsync throws when none exists.
                var va = await db.Verträge.Where(d => ReferenceIDs.Contains(d.VertragsNr) && d.TechDaten.Geloescht == false).OrderByDescending(d => d.Version).FirstAsync();

                References.Add(new TokenReferenceModel
                {
                    Typ = "Vertrag",
                    TokenReferenceType = ReferenceType.Mandant,
                    Name = "Vertrag Nr.: " + va.VertragsNr,
                    DbEntry = va,
                    ID = va.VertragsNr
                });

                break;
            case DocumentCreatorBezugsarten.Mandant:

                var ma = await db.Mandanten.SingleAsync(d => ReferenceIDs.Contains(d.ID));

                References.Add(new TokenReferenceModel
                {
                    Typ = "Mandant",
                    TokenReferenceType = ReferenceType.Mandant,
                    Name = ma.Anzeigename,
                    RelatedName = ma.Name,
                    DbEntry = ma,
                    ID = ma.ID
                });

                break;
        }

        // The single-reference flag depends on how many entities were loaded.
        Changed("IsSingleReference");

        return true;
    }

    /// <summary>
    /// Attaches the preselected practical activity and the start participation to the current
    /// reference; needs a start participation and a loaded reference.
    /// </summary>
    internal void PreparePreselectedPracticalActivity()
    {
        CurrentReference.TätigkeitID = StartParameter.PreselectedPracticalActivityID;
        CurrentReference.TnvID = _StartTeilnahmeverlauf.ID;
        CurrentReference.TnvAuftragId = _StartTeilnahmeverlauf.AuftragID;
    }

    /// <summary>
    /// Reads the chosen templates and builds their document objects; ErrorText carries either a
    /// no-selection message or the joined per-template errors, and the result is true only when it
    /// ends up empty.
    /// </summary>
    internal bool SetSelectedVorlage(ref string ErrorText)
    {
        TemplateFiles = TemplateSelector.GetSelectedTemplates();

        if (TemplateFiles.Any())
        {
            ErrorText = InitializeTemplateDocuments();

            return string.IsNullOrEmpty(ErrorText);
        }

        ErrorText = "Es wurde keine Vorlage ausgewählt. Um fortzufahren wählen Sie eine Vorlage aus oder brechen Sie den Vorgang ab.";
        return false;
    }

    /// <summary>
    /// Rebuilds TemplateDocuments from TemplateFiles, choosing the document type by the lowercased
    /// extension. Each file is handled on its own: an unsupported type or an exception adds a
    /// message and the next file is still processed. The return value is the messages joined by
    /// line breaks, or empty.
    /// </summary>
    internal string InitializeTemplateDocuments()
    {
        TemplateDocuments = [];
        List<string> errors = [];

        foreach (DirectoryEntryFile entry in TemplateFiles)
        {
            string extension = Path.GetExtension(entry.Bezeichnung)?.ToLowerInvariant();

            try
            {
                MemoryStream TemplateData = entry.ToStream(true);

                // Example: "Brief.DOTX" becomes ".dotx" and opens as a Docx Word document; every
                // spreadsheet extension, ".ods" included, opens as Xlsx; anything else yields
                // null.
                ExternalDocumentBase template = extension switch
                {
                    ".docx" or ".dotx" => WordDocument.CreateFromTemplate(Aspose.Words.SaveFormat.Docx, TemplateData),
                    ".docm" or ".dotm" => WordDocument.CreateFromTemplate(Aspose.Words.SaveFormat.Docm, TemplateData),
                    ".doc" or ".dot" => WordDocument.CreateFromTemplate(Aspose.Words.SaveFormat.Doc, TemplateData),
                    ".odt" or ".ott" => WordDocument.CreateFromTemplate(Aspose.Words.SaveFormat.Odt, TemplateData),

                    ".xltm" or ".xltx" or ".xlsx" or ".xlsb" or ".xlsm" or ".xlam" or ".xlt" or ".xls" or ".ods" or ".ots" or ".xla" or ".xlw" => ExcelDocument.CreateFromTemplate(Aspose.Cells.SaveFormat.Xlsx, TemplateData),

                    ".pdf" => PdfDocument.CreateFromTemplate(Aspose.Pdf.SaveFormat.Pdf, TemplateData),

                    _ => null
                };

                if (template == null)
                {
                    errors.Add($"'{entry.Bezeichnung}': {extension}-Datei kann nicht als Vorlage verwendet werden (Voraussetzungen nicht erfüllt).");
                    continue;
                }

                // Filename keeps the extension and Bezeichnung drops it: "Einladung.docx" gives
                // the name "Einladung".
                template.Filename = entry.Bezeichnung;
                // Only library entries stored online carry an ID that can be recorded as the
                // template's origin.
                if (entry is OnlineDirectoryEntryFile onlineEntry)
                {
                    template.TemplateDocId = onlineEntry.ID;
                }

                template.Bezeichnung = Path.GetFileNameWithoutExtension(entry.Bezeichnung);
                TemplateDocuments.Add(template);

                Changed("HasMultipleTemplates", "FilteredPersonsButtonVisibility");
            }
            catch (Exception ex)
            {
                errors.Add($"'{entry.Bezeichnung}': Fehler beim Initialisieren der Vorlage: {ex.Message}");
            }
        }

        return errors.Count > 0 ? string.Join(Environment.NewLine, errors) : string.Empty;
    }

    /// <summary>
    /// Shows a modal picker matching DocData and sets Bezugsart and BezugID from the choice. It
    /// returns true only when an entity was picked; other DocData values show nothing and return
    /// false.
    /// </summary>
    internal bool SelectedReferenceDialog()
    {
        var Commands = new[]
        {
            new UICommand(MessageResult.Cancel, "Auswahl abbrechen", null, false, true),
            new UICommand(MessageResult.OK, "Auswahl übernehmen", null, true, false)
        };

        // The dialog shares this view model as its data context; its content is replaced per mode
        // below.
        DXDialogWindow DialogWnd = new("Dialog", Commands)
        {
            Width = 1000,
            Height = 600,
            Padding = new Thickness(0),
            Owner = MainModule.GetMainWindow(),
            WindowStartupLocation = WindowStartupLocation.CenterOwner,

            DataContext = this
        };

        switch (DocData)
        {
            case DocData.Contact:

                BasePage page = (BasePage)Activator.CreateInstance(typeof(KontaktePage), KontaktePage.ModalModus.KontaktOderAdresse, false);
                page.IsModal = true;

                var ausgewählt = false;

                // Choosing inside the page closes the dialog too; the local flag keeps that choice
                // valid even though the OK button was not used.
                page.ModalReturnValueSetted += new BasePage.ModalReturnValueSettedEventHandler(delegate (object sender, object value)
                {
                    ausgewählt = true;
                    DialogWnd.DialogResult = true;
                });

                DialogWnd.Title = "Kontakt oder Adresse auswählen";

                DialogWnd.Content = page;

                var result = DialogWnd.ShowDialogWindow();

                if ((result != null && result.Id.Equals(MessageResult.OK)) || ausgewählt)
                {
                    // A picked address refers to its contact and remembers the address, which the
                    // missing-argument check preselects later. Bezugsart is set first because its
                    // setter clears BezugID.
                    if (page.GetReturnValue() is AdresseDataModel)
                    {
                        AdresseDataModel ResultAdresse = (AdresseDataModel)page.GetReturnValue();

                        if (ResultAdresse != null)
                        {
                            Bezugsart = DocumentCreatorBezugsarten.Kontakt;
                            BezugID = ResultAdresse.KontaktID;
                            PreselectedAddressID = ResultAdresse.ID;
                            return true;
                        }
                    }
                    else if (page.GetReturnValue() is KontaktDataModel)
                    {
                        // A picked contact has no preferred address, so any earlier preselection
                        // is dropped.
                        KontaktDataModel ResultKontakt = (KontaktDataModel)page.GetReturnValue();
                        if (ResultKontakt != null)
                        {
                            Bezugsart = DocumentCreatorBezugsarten.Kontakt;
                            BezugID = ResultKontakt.ID;
                            PreselectedAddressID = null;
                            return true;
                        }
                    }
                }
                break;
            case DocData.ContactAp:

                var page2 = (BasePage)Activator.CreateInstance(typeof(KontaktePage), KontaktePage.ModalModus.Ansprechpartner, false);
                page2.IsModal = true;

                var ausgewählt2 = false;

                page2.ModalReturnValueSetted += new BasePage.ModalReturnValueSettedEventHandler(delegate (object sender, object value)
                {
                    ausgewählt2 = true;
                    DialogWnd.DialogResult = true;
                });

                DialogWnd.Title = "Ansprechpartner auswählen";

                DialogWnd.Content = page2;

                var result2 = DialogWnd.ShowDialogWindow();

                if ((result2 != null && result2.Id.Equals(MessageResult.OK)) || ausgewählt2)
                {
                    if (page2.GetReturnValue() is AnsprechpartnerDataModel)
                    {
                        AnsprechpartnerDataModel ResultAnsprechpartner = (AnsprechpartnerDataModel)page2.GetReturnValue();
                        if (ResultAnsprechpartner != null)
                        {
                            Bezugsart = DocumentCreatorBezugsarten.Ansprechpartner;
                            BezugID = ResultAnsprechpartner.ID;
                            PreselectedAddressID = null;
                            return true;
                        }
                    }
                }
                break;
            case DocData.OtherOrder:

                var page3 = (BasePage)Activator.CreateInstance(typeof(AuftraegePage), SelectionModes.SingleSelection);
                page3.IsModal = true;

                var ausgewählt3 = false;

                page3.ModalReturnValueSetted += new BasePage.ModalReturnValueSettedEventHandler(delegate (object sender, object value)
                {
                    ausgewählt3 = true;
                    DialogWnd.DialogResult = true;
                });

                DialogWnd.Title = "Auftrag oder Maßnahme auswählen";

                DialogWnd.Content = page3;

                var result3 = DialogWnd.ShowDialogWindow();

                if ((result3 != null && result3.Id.Equals(MessageResult.OK)) || ausgewählt3)
                {
                    // The order page is opened in single selection, so its return value is a
                    // single order.
                    Auftraege ResultAuftrag = (Auftraege)page3.GetReturnValue();

                    if (ResultAuftrag != null)
                    {
                        Bezugsart = DocumentCreatorBezugsarten.Auftrag;
                        BezugID = ResultAuftrag.ID;
                        return true;
                    }
                }
                break;

            default:
                break;
        }

        return false;
    }

    public RelayCommand<string> CreateIndividualDocumentsCommand { get; set; }

    /// <summary>
    /// Individual documents are only offered when documents go to the filtered persons.
    /// </summary>
    public Visibility IndividualDocumentsVisibility => (DocData == DocData.FilteredPersons).ToVisibility();

    internal bool HasMissingArguments => MissingArguments.Any();

    /// <summary>
    /// The arguments of the first reference needing choices, or null when no reference needs any.
    /// </summary>
    public List<TokenArgumentViewModel> FirstMissingArguments
    {
        get
        {
            if (!MissingArguments.Any())
            {
                return null;
            }

            return MissingArguments.First().Arguments.ToList();
        }
    }

    /// <summary>
    /// Loads non-deleted resource assignments matching the given condition, without change
    /// tracking, as choice entries carrying resource name, source and period.
    /// </summary>
    private List<TokenArgumentResourceEntryViewModel> LoadRessourcenzuweisungen(System.Linq.Expressions.Expression<Func<RessourcenZuweisung, bool>> WhereClause)
    {
        return db.RessourcenZuweisung.AsNoTracking().Where(d => d.TechDaten.Geloescht == false).Where(WhereClause).Select(d => new TokenArgumentResourceEntryViewModel()
        {
            Bezeichnung = d.Ressource.Bezeichnung,
            ID = (long)d.ID,
            QuelleID = d.QuelleID,
            QuelleArt = (ResourceAssignmentSourceType)d.QuelleArt,
            Zeitraum = d.ZeitraumReal
        }).ToList();
    }

    /// <summary>
    /// Every reference gets the choices its templates need and it lacks: the participation of a
    /// person (tokens of participations or placements), the placement of the participation, the
    /// address of its person or contact (address tokens), the resource assignment (resource
    /// tokens), and one free input per input field.
    /// </summary>
    private void CheckMissingArgumentsAsync(List<EingabeToken> MissingArgument, Action EndAction)
    {
        // Collected over all templates, so a reference is asked for an address when any single
        // template uses an address token.
        MissingRefTypes = TemplateDocuments.SelectMany(x => x.UsedTokenTypes).Distinct().ToArray();
        ContainsAddressToken = MissingRefTypes.Contains(ReferenceType.Adresse);

        List<TokenArgumentReferenceViewModel> Result = [];
        foreach (var Reference in References)
        {
            List<TokenArgumentViewModel> Arguments = [];
            // With a participation the person is read from that participation row; otherwise the
            // reference's own person ID is used.
            var PersonId = Reference.TnvID.HasValue ? db.Teilnahmeverlauf.Where(d => d.ID == Reference.TnvID).Select(d => d.TeilnehmerID).SingleOrDefault() : Reference.PersonID;

            TokenArgumentViewModel TnvArgument = null;
            // A participation must be chosen only when the reference has none, a person is known
            // and some template uses participation or placement tokens.
            if (!Reference.TnvID.HasValue && PersonId.HasValue && MissingRefTypes.Any(t => t is ReferenceType.Teilnahme or ReferenceType.Praktikum))
            {
                var Entries = db.Teilnahmeverlauf.AsNoTracking().Where(d => d.TeilnehmerID == PersonId && d.TechDaten.Geloescht == false)
                    .Select(d => new TokenArgumentTnvEntryViewModel { ID = d.ID, Bezeichnung = d.Auftrag.Anzeigename, Zeitraum = d.Zeitraum, Status = (Teilnahmestatus)d.Status, PersonID = PersonId.Value, AuftragId = d.AuftragID, Birthday = d.Teilnehmer.Geburtsdatum }).ToList();
                if (Entries.Any())
                {
                    // The participation the creator was started with, else the latest one.
                    TnvArgument = new TokenArgumentViewModel { Label = "Teilnahme", FieldName = "Teilnahme", ReferenceType = ReferenceType.DataContext_Tnv, ArgumentEntries = Entries };
                    TnvArgument.SelectedItem = Entries.FirstOrDefault(e => e.ID == _StartTeilnahmeverlauf?.ID) ?? Entries.OrderByDescending(e => e.Zeitraum?.Von).First();
                    Arguments.Add(TnvArgument);
                }
            }

            // Placements hang off a participation, so one must be known on the reference or
            // choosable through the argument just built.
            if (!Reference.TätigkeitID.HasValue && MissingRefTypes.Contains(ReferenceType.Praktikum) && (Reference.TnvID.HasValue || TnvArgument != null))
            {
                // The placements of the chosen participation, loaded again when another one is chosen.
                var PraktikumArgument = new TokenArgumentViewModel { Label = "Praktische Tätigkeit", FieldName = "Praktikum", ReferenceType = ReferenceType.DataContext_TnvUndPraktika };
                var Loader = new TokenArgumentLoadController { LoadQuery = db.Praktika.AsNoTracking().Where(d => d.TechDaten.Geloescht == false), TargetReference = PraktikumArgument };
                if (TnvArgument != null)
                    TnvArgument.AddLoadController(Loader, true);
                else
                    Loader.StartLoad(Reference.TnvID.Value);
                Arguments.Add(PraktikumArgument);
            }

            if (!Reference.AddressID.HasValue && ContainsAddressToken && (PersonId.HasValue || Reference.KontaktID.HasValue))
            {
                // Person addresses come first; only without a person are the contact's company
                // addresses used.
                var Adressen = PersonId.HasValue
                    ? db.PersonenAdressen.AsNoTracking().Where(d => d.PersonID == PersonId && d.TechDaten.Geloescht == false).ToList<AdressenBase>()
                    : db.FirmenAdressen.AsNoTracking().Where(d => d.FirmaId == Reference.KontaktID && d.TechDaten.Geloescht == false).ToList<AdressenBase>();
                // PersonID holds the contact ID when there is no person, so it always names the
                // address holder.
                var Entries = Adressen.Select(d => new TokenArgumentAdressEntryViewModel { ID = d.ID, Bezeichnung = d.Anzeigename, Address = d, PersonID = PersonId ?? Reference.KontaktID.Value }).ToList();
                if (Entries.Any())
                {
                    // The address chosen with the reference, else the correspondence, else the main address.
                    var AddressArgument = new TokenArgumentViewModel { Label = "Adresse", FieldName = "Adresse", ReferenceType = ReferenceType.Person_AdresseRelation, ArgumentEntries = Entries };
                    // Example: addresses A (main only) and B (correspondence only) with no
                    // preselection pick B, since true sorts first and the correspondence flag is
                    // compared before the main flag.
                    AddressArgument.SelectedItem = Entries.FirstOrDefault(e => e.ID == PreselectedAddressID)
                        ?? Entries.OrderByDescending(e => e.Address.IstKorrespondenzanschrift).ThenByDescending(e => e.Address.IstHauptanschrift).First();
                    Arguments.Add(AddressArgument);
                }
            }

            if (!Reference.RessourcenzuweisungID.HasValue && MissingRefTypes.Contains(ReferenceType.Ressource))
            {
                // An assignment qualifies when its source is the person, the participation, the
                // contact, the order (directly or through the participation) or the membership of
                // this reference.
                int? TnvId = Reference.TnvID, KontaktId = Reference.KontaktID, AuftragId = Reference.AuftragID ?? Reference.TnvAuftragId, MitgliedschaftId = Reference.MitgliedschaftID;
                var Entries = LoadRessourcenzuweisungen(d =>
                    (d.QuelleArt == (int)ResourceAssignmentSourceType.Person && d.QuelleID == PersonId) ||
                    (d.QuelleArt == (int)ResourceAssignmentSourceType.Teilnahmeverlauf && d.QuelleID == TnvId) ||
                    (d.QuelleArt == (int)ResourceAssignmentSourceType.Contact && d.QuelleID == KontaktId) ||
                    (d.QuelleArt == (int)ResourceAssignmentSourceType.Contract && d.QuelleID == AuftragId) ||
                    (d.QuelleArt == (int)ResourceAssignmentSourceType.Membership && d.QuelleID == MitgliedschaftId));
                if (Entries.Any())
                {
                    Arguments.Add(new TokenArgumentViewModel { Label = "Ressource", FieldName = "Ressource", ReferenceType = ReferenceType.DataContext_Ressourcenzuweisung, ArgumentEntries = Entries, SelectedItem = Entries.First() });
                }
            }

            // One free input per field name; the inputs are queued by Apply.
            Arguments.AddRange(MissingArgument.GroupBy(t => t.FeldName).Select(g => new TokenArgumentViewModel { Label = g.Key, FieldName = g.Key, InputToken = g.ToArray(), ReferenceType = ReferenceType.DataContext_NoReferenceIndexNr }));

            // References needing nothing are left out, so MissingArguments can hold fewer entries
            // than References.
            if (Arguments.Any())
            {
                Result.Add(new TokenArgumentReferenceViewModel(Reference, Arguments));
            }
        }
        // Packs the result in the object-array shape the end handler unpacks.
        CheckMissingArgumentsEnded(new object[] { Result, EndAction });
    }

    /// <summary>
    /// Receives either an exception, rethrown here, or the array of result list and end action.
    /// Results are appended to MissingArguments and FlatMissingArguments without clearing them
    /// first.
    /// </summary>
    private void CheckMissingArgumentsEnded(object Results)
    {
        if (Results is Exception)
        {
            throw ((Exception)Results);
        }

        object[] r = (object[])Results;
        var MissingArg = r[0];
        Action EndAction = (Action)r[1];

        if (MissingArg is List<TokenArgumentReferenceViewModel>)
        {
            foreach (var item in (List<TokenArgumentReferenceViewModel>)MissingArg)
            {
                MissingArguments.Add(item);

                FlatTokenArgumentViewModel newFlatEntry = new()
                {
                    Name = item.Reference.Name
                };

                // Each grid row exposes its arguments by field name, which the column bindings
                // below index into.
                foreach (var item2 in item.Arguments.Where(x => x.FieldName != null).ToArray())
                {
                    newFlatEntry.RunTimeProperties.Add(item2.FieldName, item2);
                }

                FlatMissingArguments.Add(newFlatEntry);
            }

            // Columns follow the arguments of the first reference: a row number, the name, then
            // one per argument. Example: FieldName "Adresse" binds to "[Adresse]" with the combo
            // style; free inputs get the input style.
            if (MissingArguments.Any())
            {
                MissingArgumentColumns.Clear();
                MissingArgumentColumns.Add(new() { Style = wizard.FindResource("RowNumberColumnStyle") as Style });
                MissingArgumentColumns.Add(new() { FieldName = "Name", Header = "Name", Width = 200 });

                var comboboxStyle = wizard.FindResource("ComboColumnStyle") as Style;
                var inputStyle = wizard.FindResource("InputColumnStyle") as Style;

                foreach (var item in MissingArguments.First().Arguments)
                {
                    var binding = new System.Windows.Data.Binding("[" + item.FieldName + "]")
                    {
                        Mode = System.Windows.Data.BindingMode.OneWay
                    };

                    MissingArgumentColumns.Add(new GridColumn
                    {
                        Header = item._Label,
                        Binding = binding,
                        UnboundType = DevExpress.Data.UnboundColumnType.String,
                        Style = item.ReferenceType == ReferenceType.DataContext_NoReferenceIndexNr ? inputStyle : comboboxStyle
                    });
                }


            }
            Changed("FirstMissingArguments");
        }

        // The busy state ends before the end action runs, so the action may start a new busy
        // phase.
        ClearBusy();
        EndAction?.Invoke();
    }

    /// <summary>
    /// Applies every reference's choices on a worker thread, then records whether any reference has
    /// an address argument. Being async void it cannot be awaited; EndAction signals completion.
    /// </summary>
    internal async void ApplyArgumentsAsync(Action EndAction)
    {
        await Task.Run(() => { ApplyArguments(); });

        ContainsAddressArgument = MissingArguments.Where(d => d.Arguments.Any(y => y.ReferenceType == ReferenceType.Person_AdresseRelation)).Any();
        EndAction?.Invoke();
    }

    public void ApplyArguments()
    {
        foreach (var item in MissingArguments)
        {
            item.Apply();
        }
    }

    /// <summary>
    /// Runs the token scan off the UI thread and hands its result to GetTokensForPreviewEnded
    /// through ThreadHelper; the flag and end action travel in the same array.
    /// </summary>
    internal void GetTokensForPreviewAsync(bool LoadTokenData, Action EndAction = null)
    {
        TokenCache.Clear();

        ThreadHelper.BeginAsyncThenDispatcher(GetTokensForPreviewBegin, GetTokensForPreviewEnded, new object[] { LoadTokenData, EndAction });
    }

    internal void GetTokensForPreview(Action EndAction = null)
    {
        TokenCache.Clear();

        // Synchronous variant: the end action is wrapped with a cleared load flag in the array
        // shape that Begin expects.
        GetTokensForPreviewEnded(GetTokensForPreviewBegin(new object[] { false, EndAction }));
    }

    /// <summary>
    /// Collects every template's tokens for the current reference, one preview row per token, and
    /// the free-input tokens that still need values.
    /// </summary>
    private object GetTokensForPreviewBegin(object Params)
    {
        var LoadTokenData = (bool)((object[])Params)[0];
        Action EndAction = (Action)((object[])Params)[1];

        List<TokenPreviewViewModel> PreviewInfo = [];
        List<EingabeToken> MissingArgument = [];

        // A participation takes precedence: a reference with TnvID 5 and ID 12 is scanned as
        // participation 5.
        var PrimaryId = CurrentReference.TnvID ?? CurrentReference.ID;
        var PrimaryIdType = CurrentReference.TnvID.HasValue ? ReferenceType.Teilnahme : CurrentReference.TokenReferenceType;

        // The order of a participation is dropped when the reference itself is an order.
        var TokensForPreview = TemplateDocuments.SelectMany(x => x.GetTokens(PrimaryId, PrimaryIdType, TätigkeitID: CurrentReference.TätigkeitID, AdressId: CurrentReference.AddressID, AdressInhaberId: PrimaryId, IgnoreFormLetterTokens: false, ResourcenzuweisungID: CurrentReference.RessourcenzuweisungID, TnvAuftragId: PrimaryIdType == ReferenceType.Auftrag ? null : CurrentReference.TnvAuftragId, MitgliedschaftId: CurrentReference.MitgliedschaftID, tokenizerReference: this)).ToArray();

        if (TokensForPreview.Any())
        {
            MissingArgument.AddRange(TokensForPreview.OfType<EingabeToken>());

            foreach (var item in TokensForPreview)
            {
                PreviewInfo.Add(new TokenPreviewViewModel(item, CurrentReference.Name));
            }
        }

        // Element order matches the reads in GetTokensForPreviewEnded.
        return new object[] { PreviewInfo, EndAction, LoadTokenData, MissingArgument };
    }

    /// <summary>
    /// Fills TokenCache and updates the form-letter flags. Without LoadTokenData it continues into
    /// the missing-argument check, which itself calls EndAction; otherwise EndAction runs at once.
    /// </summary>
    private void GetTokensForPreviewEnded(object Argument)
    {
        if (Argument is Exception)
        {
            throw ((Exception)Argument);
        }

        object[] r = (object[])Argument;
        var PreviewInfo = (List<TokenPreviewViewModel>)r[0];
        Action EndAction = (Action)r[1];
        var LoadTokenData = (bool)r[2];
        var MissingArgument = (List<EingabeToken>)r[3];

        foreach (var item in PreviewInfo)
        {
            TokenCache.Add(item);
        }

        CheckFormletterToken();

        if (!LoadTokenData)
        {
            CheckMissingArgumentsAsync(MissingArgument, EndAction);
        }
        else
        {
            EndAction?.Invoke();
        }
    }

    /// <summary>
    /// A template that supports form letters is treated as one exactly while address tokens are in
    /// use.
    /// </summary>
    private void CheckFormletterToken()
    {
        foreach (var item in TemplateDocuments)
        {
            if (item.SupportsFormLetter)
            {
                ((ISupportsFormLetter)item).IsFormLetter = ContainsAddressToken;
            }
        }
    }

    /// <summary>
    /// Fills the tokens of every template for the current reference and adds the filled template
    /// objects to NewDocuments, updating fields when the setting asks for it. The target library is
    /// prepared first.
    /// </summary>
    internal async Task CreateMultiTemplatesAsync()
    {
        SetBusy("Dokumente werden erstellt...");

        PrepareTargetLibrary();

        foreach (var item in TemplateDocuments)
        {
            var DocumentReference = await ReplaceTokensAsync(item);

            if (App.Settings.OfficeUpdateFields)
            {
                DocumentReference.Item2.UpdateFields();
            }

            NewDocuments.Add(DocumentReference.Item2);
        }
        ClearBusy();
    }

    /// <summary>
    /// The form-letter template saved before any token was replaced; null until a form-letter
    /// preview ran, and reset by ResetDocumentPreview.
    /// </summary>
    private Stream OriginalPreviewTemplateStream;
    /// <summary>
    /// Builds the preview from the first template only and shows it. The null check skips
    /// rebuilding only after a form-letter preview, because only that branch sets the stream.
    /// </summary>
    public async Task CreatePreviewDocumentAsync()
    {
        if (OriginalPreviewTemplateStream == null)
        {
            SetBusy("Dokument wird erstellt...");

            var DocumentReference = await ReplaceTokensAsync(TemplateDocuments.First());

            ClearBusy();

            DeterminePreviewData((DocumentReference).Item1);

            if (App.Settings.OfficeUpdateFields)
            {
                DocumentReference.Item2.UpdateFields();
            }

            NewDocuments.Add(DocumentReference.Item2);
            Changed("NewFirstDocument");

            BringDocumentIntoView();
        }
    }

    private async Task<(IEnumerable<TokenBase>, ExternalDocumentBase)> ReplaceTokensAsync(ExternalDocumentBase Doc)
    {
        // Documents are form letters when every template is one or when they go to the filtered
        // persons.
        var AsFormLetter = TemplateDocuments.All(x => x.IsFormLetter) || DocData == DocData.FilteredPersons;

        var PrimaryId = CurrentReference.TnvID ?? CurrentReference.ID;
        var PrimaryIdType = CurrentReference.TnvID.HasValue ? ReferenceType.Teilnahme : CurrentReference.TokenReferenceType;
        var TnvAuftragId = PrimaryIdType == ReferenceType.Auftrag ? null : CurrentReference.TnvAuftragId;

        // Exposed through the tokenizer reference this class implements, for birthday-based
        // tokens.
        ReferenceBirthday = CurrentReference.TnBirthday;

        IEnumerable<TokenBase> TokensForPreview;

        if (AsFormLetter)
        {
            // Form letters need at least one recipient, since the template is filled once from the
            // first of them.
            RecipientsViewModel FirstRecipient = ((ISupportsFormLetter)Doc).Recipients.First();

            // The untouched template is saved before any replacement, so each letter can later be
            // rebuilt from it.
            OriginalPreviewTemplateStream = new MemoryStream();
            Doc.Save(ref OriginalPreviewTemplateStream);

            // The first pass skips form-letter tokens and fills the reference's own; its token
            // list is returned for the preview.
            TokensForPreview = await Doc.ReplaceTokens(ID: PrimaryId, ReferenceType: PrimaryIdType, TätigkeitID: CurrentReference.TätigkeitID, AdressId: CurrentReference.AddressID, AdressInhaberId: null, IgnoreFormLetterTokens: true,
                ResourcenzuweisungID: CurrentReference.RessourcenzuweisungID, TnvAuftragId: TnvAuftragId, MitgliedschaftId: CurrentReference.MitgliedschaftID, tokenizerReference: this);

            // The second pass fills recipient-specific tokens from the first recipient; AdressInhaberId
            // carries the holder of that recipient's address.
            await Doc.ReplaceTokens(ID: FirstRecipient.RecipientID, ReferenceType: FirstRecipient.RecipientReferenceType, TätigkeitID: FirstRecipient.TätigkeitID, AdressId: FirstRecipient.RecipientAddressID, AdressInhaberId: FirstRecipient.RecipientAddressHolderId, IgnoreFormLetterTokens: false,
                ResourcenzuweisungID: FirstRecipient.RessourcenzuweisungID, TnvAuftragId: TnvAuftragId, MitgliedschaftId: null, tokenizerReference: this);
        }
        else
        {
            TokensForPreview = await Doc.ReplaceTokens(ID: PrimaryId, ReferenceType: PrimaryIdType, TätigkeitID: CurrentReference.TätigkeitID, AdressId: CurrentReference.AddressID, AdressInhaberId: null, IgnoreFormLetterTokens: true,
                ResourcenzuweisungID: CurrentReference.RessourcenzuweisungID, TnvAuftragId: TnvAuftragId, MitgliedschaftId: CurrentReference.MitgliedschaftID, tokenizerReference: this);

            // Without recipients the second pass fills the form-letter tokens from the reference
            // itself, which also counts as the address holder.
            await Doc.ReplaceTokens(ID: PrimaryId, ReferenceType: PrimaryIdType, TätigkeitID: CurrentReference.TätigkeitID, AdressId: CurrentReference.AddressID, AdressInhaberId: PrimaryId, IgnoreFormLetterTokens: false,
                ResourcenzuweisungID: CurrentReference.RessourcenzuweisungID, TnvAuftragId: TnvAuftragId, MitgliedschaftId: null, tokenizerReference: this);
        }

        return (TokensForPreview, Doc);
    }

    /// <summary>
    /// The first new document must support paginated display for the preview.
    /// </summary>
    private void BringDocumentIntoView()
    {
        PreviewDocument = ((ISupportsDocumentPaginatorSource)NewFirstDocument).AsFixedDocumentSequence();
    }

    /// <summary>
    /// Disposes every created document and its preview pages and forgets the saved template. The
    /// created documents are the filled template objects themselves, so on navigating back
    /// TemplateDocuments is rebuilt from TemplateFiles.
    /// </summary>
    internal void ResetDocumentPreview(bool NavigateBack)
    {
        foreach (var item in NewDocuments)
        {
            if (item is ISupportsDocumentPaginatorSource)
            {
                ((ISupportsDocumentPaginatorSource)item).DisposeFixedDocumentSequence();
            }
            item?.Dispose();
        }

        PreviewDocument = null;

        NewDocuments = [];
        OriginalPreviewTemplateStream = null;

        if (NavigateBack)
        {
            InitializeTemplateDocuments();
        }
    }

    internal void PrepareTargetLibrary()
    {
        // A library command is allowed only when the page grants it and the right for this class's
        // identifier with the category ID grants it too; for category 7 the identifier is the type
        // name followed by "[#7]".
        bool LibAllowCommand(int ID, RoutedCommand Command, bool PageRight)
        {
            return PageRight ? MainModule.RightManager().AllowCommand($"{GetType().Name}[#{ID}]", Command.Name) : false;
        }

        // Clears a suppression left by an earlier run, so the page may reload its libraries
        // normally.
        if (DocumentPage.SuppressRemoveBibliotheken)
        {
            DocumentPage.SuppressRemoveBibliotheken = false;
        }

        // The target folder is selected once the page has loaded, since its tree is not ready
        // before.
        DocumentPage.AfterLoadAction = delegate
        {
            SelectDefaultTargetDirectory();
        };

        switch (CurrentReference?.TokenReferenceType)
        {
            case ReferenceType.Person:
            case ReferenceType.Teilnahme:
                // A single person or participation opens that person's folders, together with the
                // reference's participation or else the start participation, loaded with its
                // order.
                if (DocData != DocData.FilteredPersons)
                {
                    int? TnvID = null;

                    if (CurrentReference.TnvID.HasValue)
                    {
                        TnvID = CurrentReference.TnvID.Value;
                    }
                    else if (_StartTeilnahmeverlauf != null)
                    {
                        TnvID = _StartTeilnahmeverlauf.ID;
                    }

                    if (TnvID.HasValue)
                    {
                        var tnv = db.Teilnahmeverlauf.Include("Auftrag").Where(d => d.ID == TnvID.Value).Single();

                        DocumentPage.NavigatedTo(true, CurrentReference.DbEntry, tnv);
                    }
                    else
                    {
                        DocumentPage.NavigatedTo(true, CurrentReference.DbEntry, null);
                    }
                }
                else
                {
                    // For filtered persons with an active order, only the order's master library
                    // is offered as target.
                    if (_StartAuftragID != null)
                    {
                        DocumentPage.NavigatedTo(true, null, null, _StartAuftragID.Value);
                        DocumentPage.Bibliotheken.Clear();
                        DocumentPage.SuppressRemoveBibliotheken = true;

                        bool Add = MainModule.RightManager().AllowCommand(DocumentPage, BibliothekPage.AddFilesCommand);
                        bool Rename = MainModule.RightManager().AllowCommand(DocumentPage, BibliothekPage.RenameFileCommand);
                        bool Delete = MainModule.RightManager().AllowCommand(DocumentPage, BibliothekPage.DeleteFilesCommand);
                        bool Open = MainModule.RightManager().AllowCommand(DocumentPage, BibliothekPage.FileOpenCommand);
                        bool Edit = MainModule.RightManager().AllowCommand(DocumentPage, BibliothekPage.FileEditCommand);
                        bool MetaOpen = MainModule.RightManager().AllowCommand(DocumentPage, BibliothekPage.MetaFileOpenCommand);
                        bool MetaReplay = MainModule.RightManager().AllowCommand(DocumentPage, BibliothekPage.MetaFileReplayCommand);

                        var KatInterne = BibliothekPage.GetOrCreateInterneKategorie(InterneBibliotheksarten.AuftragStammakte);

                        OnlineDokumentenBibliothek Lib = new("Bibliothek: #" + KatInterne.ID, MainModule.DbConnectionString, KatInterne.ID, KatInterne.Bezeichnung, InterneBibliotheksarten.AuftragStammakte, IdentityManager.ClientId)
                        {
                            AllowAddFilesCommand = LibAllowCommand(KatInterne.ID, BibliothekPage.AddFilesCommand, Add),
                            AllowDeleteFilesCommand = LibAllowCommand(KatInterne.ID, BibliothekPage.DeleteFilesCommand, Delete),
                            AllowFileEditCommand = LibAllowCommand(KatInterne.ID, BibliothekPage.FileEditCommand, Edit),
                            AllowFileOpenCommand = LibAllowCommand(KatInterne.ID, BibliothekPage.FileOpenCommand, Open),
                            AllowMetaFileOpenCommand = LibAllowCommand(KatInterne.ID, BibliothekPage.MetaFileOpenCommand, MetaOpen),
                            AllowMetaFileReplayCommand = LibAllowCommand(KatInterne.ID, BibliothekPage.MetaFileReplayCommand, MetaReplay),
                            AllowRenameFileCommand = LibAllowCommand(KatInterne.ID, BibliothekPage.RenameFileCommand, Rename)
                        };

                        Lib.SetRootDirectory((int)_StartAuftragID, "Auftragsstammakte [" + ActualOrderString + "]");

                        string PageIdentifier = $"{GetType().Name}[#{KatInterne.ID}]";

                        bool CanSave = MainModule.RightManager().AllowSavePage(PageIdentifier, PageRightZuständigkeitart.Standard);
                        // Without save and view rights the library is not added, leaving the
                        // cleared list empty.
                        if (!CanSave && !MainModule.RightManager().AllowViewPage(PageIdentifier, PageRightZuständigkeitart.Standard))
                        {
                            break;
                        }

                        // Viewing without saving shows the library read-only.
                        Lib.IsReadOnly = !CanSave;

                        DocumentPage.Bibliotheken.AddLast(Lib);
                        DocumentPage.RefreshData();
                    }
                }
                break;

            // An order reference opens that order's master library in the same way, placed first
            // in the list.
            case ReferenceType.Auftrag:
                DocumentPage.NavigatedTo(true, null, null, CurrentReference.ID);
                DocumentPage.Bibliotheken.Clear();
                DocumentPage.SuppressRemoveBibliotheken = true;

                bool Add_ = MainModule.RightManager().AllowCommand(DocumentPage, BibliothekPage.AddFilesCommand);
                bool Rename_ = MainModule.RightManager().AllowCommand(DocumentPage, BibliothekPage.RenameFileCommand);
                bool Delete_ = MainModule.RightManager().AllowCommand(DocumentPage, BibliothekPage.DeleteFilesCommand);
                bool Open_ = MainModule.RightManager().AllowCommand(DocumentPage, BibliothekPage.FileOpenCommand);
                bool Edit_ = MainModule.RightManager().AllowCommand(DocumentPage, BibliothekPage.FileEditCommand);
                bool MetaOpen_ = MainModule.RightManager().AllowCommand(DocumentPage, BibliothekPage.MetaFileOpenCommand);
                bool MetaReplay_ = MainModule.RightManager().AllowCommand(DocumentPage, BibliothekPage.MetaFileReplayCommand);

                var KatInterne_ = BibliothekPage.GetOrCreateInterneKategorie(InterneBibliotheksarten.AuftragStammakte);

                OnlineDokumentenBibliothek Lib_ = new("Bibliothek: #" + KatInterne_.ID, MainModule.DbConnectionString, KatInterne_.ID, KatInterne_.Bezeichnung, InterneBibliotheksarten.AuftragStammakte, IdentityManager.ClientId)
                {
                    AllowAddFilesCommand = LibAllowCommand(KatInterne_.ID, BibliothekPage.AddFilesCommand, Add_),
                    AllowDeleteFilesCommand = LibAllowCommand(KatInterne_.ID, BibliothekPage.DeleteFilesCommand, Delete_),
                    AllowFileEditCommand = LibAllowCommand(KatInterne_.ID, BibliothekPage.FileEditCommand, Edit_),
                    AllowFileOpenCommand = LibAllowCommand(KatInterne_.ID, BibliothekPage.FileOpenCommand, Open_),
                    AllowMetaFileOpenCommand = LibAllowCommand(KatInterne_.ID, BibliothekPage.MetaFileOpenCommand, MetaOpen_),
                    AllowMetaFileReplayCommand = LibAllowCommand(KatInterne_.ID, BibliothekPage.MetaFileReplayCommand, MetaReplay_),
                    AllowRenameFileCommand = LibAllowCommand(KatInterne_.ID, BibliothekPage.RenameFileCommand, Rename_)
                };

                Lib_.SetRootDirectory((int)CurrentReference.AuftragID, "Auftragsstammakte [" + ((Auftraege)CurrentReference.DbEntry).Anzeigename + "]");

                string PageIdentifier_ = $"{GetType().Name}[#{KatInterne_.ID}]";

                bool CanSave_ = MainModule.RightManager().AllowSavePage(PageIdentifier_, PageRightZuständigkeitart.Standard);
                if (!CanSave_ && !MainModule.RightManager().AllowViewPage(PageIdentifier_, PageRightZuständigkeitart.Standard))
                {
                    break;
                }

                Lib_.IsReadOnly = !CanSave_;

                DocumentPage.Bibliotheken.AddFirst(Lib_);
                DocumentPage.RefreshData();

                break;
            default:
                DocumentPage.NavigatedTo(true, null, null);
                break;
        }
    }

    /// <summary>
    /// The folder chosen as target, set by CheckFileDestination and written to by the create steps.
    /// </summary>
    internal TreeNode DestinationDirectory;

    internal bool ContainsAddressArgument, ContainsAddressToken;

    /// <summary>
    /// The address picked together with a contact; the missing-argument check preselects it.
    /// </summary>
    internal int? PreselectedAddressID;

    /// <summary>
    /// Checks, in order: a folder inside a library is chosen; each new document has a name, a clash
    /// with an existing file is allowed and confirmed, and its extension is allowed; finally,
    /// adding to the folder is permitted. The first failure fills ErrorText and returns false.
    /// </summary>
    internal bool CheckFileDestination(out string ErrorText)
    {
        DestinationDirectory = DocumentPage?.ViewModel?.CurrentTreeNode;

        if (DestinationDirectory == null || DestinationDirectory.Bibliothek == null)
        {
            ErrorText = "Es wurde kein gültiges Zielverzeichnis ausgewählt.<br/><br/>Wählen Sie den Ordner aus, in dem Sie speichern möchten. Starten Sie anschließend den Vorgang erneut.";
            return false;
        }

        foreach (var newDocument in NewDocuments)
        {
            if (string.IsNullOrWhiteSpace(newDocument?.Bezeichnung))
            {
                ErrorText = "Es wurde keine Bezeichnung angegeben. Geben Sie in das Feld Dokumentenbezeichnung einen Namen ein. Starten Sie anschließend den Vorgang erneut.";
                return false;
            }

            if (DocumentPage.HasFile(newDocument.Filename))
            {
                if (DestinationDirectory.Bibliothek.IsReadOnly || !DestinationDirectory.Bibliothek.AllowFileEditCommand)
                {
                    ErrorText = "Ein Dokument mit dem angegebenen Namen existiert bereits im aktuell gewählten Verzeichnis.<br/><br/>Sie haben nicht die Berechtigung dieses Dokument zu überschreiben.<br/><br/>Ändern Sie die Dokumentenbezeichnung und starten Sie den Vorgang erneut.";
                    return false;
                }

                // Confirming the overwrite sets the flag once, and it then holds for every
                // document written afterwards.
                if (Msg.Show("Schriftguterstellung", "Dokumentenbezeichnung bereits vorhanden", "Ein Dokument mit der angegebenen Bezeichnung existiert bereits im aktuell gewählten Verzeichnis.<br><br>Wollen Sie das vorhandene Dokument überschreiben?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.Yes) == MsgResult.Yes)
                {
                    OverrideExistingFile = true;
                }
                else
                {
                    ErrorText = "Ein Dokument mit dem angegebenen Namen existiert bereits im aktuell gewählten Verzeichnis.<br/><br/>Ändern Sie die Dokumentenbezeichnung und starten Sie den Vorgang erneut.";
                    return false;
                }
            }

            // Example: " .DOCX " becomes ".docx" and is looked up among the page's allowed
            // extensions; a missing extension always fails.
            var Extension = newDocument?.FileExtension?.Trim().ToLowerInvariant();

            if (!string.IsNullOrWhiteSpace(Extension))
            {
                if (DocumentPage.AllowedExtensions?.ContainsKey(Extension) ?? false)
                {
                    continue;
                }
            }

            ErrorText = "Dieser Dateityp wurde für die Bibliothek nicht freigegeben.<br/><br/>Wählen Sie einen anderes Dokumentenformat oder kontaktieren Sie Ihren Administrator.";
            return false;
        }

        if (DestinationDirectory.Bibliothek.IsReadOnly || !DestinationDirectory.Bibliothek.AllowAddFilesCommand)
        {
            ErrorText = "Sie haben nicht die Berechtigung im gewählten Verzeichnis ein Dokument hinzuzufügen.<br/><br/>Ändern Sie das Verzeichnis oder brechen Sie den Vorgang ab.";
            return false;
        }

        ErrorText = null;
        return true;
    }

    /// <summary>
    /// Tears the wizard down: it drops the previews without rebuilding templates, disposes the
    /// pages, clears input tokens, closes the individual streams and empties errors and references.
    /// </summary>
    internal void Clear()
    {
        ResetDocumentPreview(false);

        CloseLibrary();
        TokenManager.ClearInputTokens();

        if (IndividualDocumentStreams?.Any() ?? false)
        {
            foreach (var item in IndividualDocumentStreams)
            {
                item.Close();
            }
        }

        MultiDocErrors.Clear();
        References.Clear();

        wizard = null;
    }

    public DevExpress.Xpf.Spreadsheet.SpreadsheetDocumentSource ExcelPreviewDocument
    {
        get => _ExcelPreviewDocument;
        set
        {
            _ExcelPreviewDocument = value;
            Changed(nameof(ExcelPreviewDocument));
        }
    }

    public IDocumentPaginatorSource PreviewDocument
    {
        get => _WordPreviewDocument;
        set
        {
            _WordPreviewDocument = value;
            Changed(nameof(PreviewDocument));
        }
    }

    private DevExpress.Xpf.Spreadsheet.SpreadsheetDocumentSource _ExcelPreviewDocument;
    private IDocumentPaginatorSource _WordPreviewDocument;

    private DocData _DocData;
    /// <summary>
    /// Changing the mode refreshes only the visibilities; Bezugsart follows the mode when
    /// PrepareBezug runs.
    /// </summary>
    public DocData DocData
    {
        get => _DocData;
        set
        {
            _DocData = value;

            Changed(nameof(IndividualDocumentsVisibility));
            Changed(nameof(TargetFileNextButtonVisible));
        }
    }

    private bool _CreateIndividualDocuments;
    /// <summary>
    /// Set by the individual-documents command and passed on when form letters are built.
    /// </summary>
    internal bool CreateIndividualDocuments
    {
        get => _CreateIndividualDocuments;
        set => _CreateIndividualDocuments = value;
    }

    /// <summary>
    /// The recipients the letters are created for, filled by PrepareFilteredPersons or
    /// ApplyRecipients.
    /// </summary>
    private readonly ObservableCollection<RecipientsViewModel> _UsableRecipients = [];
    public ObservableCollection<RecipientsViewModel> UseableRecipients => _UsableRecipients;

    private readonly ObservableCollection<RecipientSourceViewModel> _SelectedRecipients = [];
    public ObservableCollection<RecipientSourceViewModel> SelectedRecipients => _SelectedRecipients;

    private readonly ObservableCollection<RecipientSourceViewModel> _Recipients = [];
    public ObservableCollection<RecipientSourceViewModel> Recipients => _Recipients;

    /// <summary>
    /// Adds the default recipients of the current reference to the candidates, then preselects the
    /// one whose address matches the first reference's chosen address argument.
    /// </summary>
    public async Task StartPrepareDefaultRecipientsAsync()
    {
        SetBusy("Adressen werden abgerufen...");

        foreach (var item in await PrepareDefaultRecipientsAsync(CurrentReference, MissingArguments.ToArray()))
        {
            Recipients.Add(item);
        }

        var TnvController = MissingArguments.FirstOrDefault();

        if (TnvController != null)
        {
            var AddressArgument = TnvController.Arguments.Where(d => d.ReferenceType == ReferenceType.Person_AdresseRelation).SingleOrDefault();

            if (AddressArgument?.SelectedItem != null)
            {
                var NewAddressEntry = Recipients.Where(x => x.Address.ID == AddressArgument.SelectedItem.ID).SingleOrDefault();
                if (NewAddressEntry != null)
                {
                    SelectedRecipients.Add(NewAddressEntry);
                }
            }
        }

        ClearBusy();
    }

    private async Task<List<RecipientSourceViewModel>> PrepareDefaultRecipientsAsync(TokenReferenceModel Reference, TokenArgumentReferenceViewModel[] Arguments)
    {
        // The participation, person, contact, order and placement of the reference, as the
        // arguments' Apply has set them.
        return await new DefaultRecipients(db).LoadAsync(Reference.TnvID, Reference.PersonID, Reference.KontaktID, Reference.AuftragID ?? Reference.TnvAuftragId, Reference.TätigkeitID, IdentityManager.ClientId);
    }

    /// <summary>
    /// Fails on no recipients or on an Excel template with more than one recipient. Otherwise every usable recipient is
    /// appended to each form-letter template.
    /// </summary>
    internal bool CheckRecipients(ref string errorText)
    {
        if (!UseableRecipients.Any())
        {
            errorText = "Es wurde kein Empfänger ausgewählt. Um fortzufahren, muss mindestens ein Empfänger ausgewählt sein.";
            return false;
        }
        else if (TemplateDocuments.Any(x => x.IsExcelFormat) && UseableRecipients.Count > 1)
        {
            errorText = "Bei Excel-Tabellen darf nur <u>ein Empfänger</u> ausgewählt werden. Die Serienbrieffunktion kann mit Word-Vorlagen genutzt werden.<br /><br />Wenn Sie eine Tn-Liste für Excel benötigen, verwenden Sie den Programmbereich \"DATEN & LISTEN → Tn-Listen\".<br /><br />Ändern Sie Ihre Auswahl oder brechen Sie den Vorgang ab.";
            return false;
        }

        // The templates' recipient lists are not cleared here; ResetUseableRecipients empties them
        // before a new set is built.
        foreach (var item in UseableRecipients)
        {
            foreach (var template in TemplateDocuments.OfType<ISupportsFormLetter>())
            {
                template.Recipients.Add(item);
            }
        }

        return true;
    }

    /// <summary>
    /// A replacement name proposed in the conflict dialog; it is dropped again when the user
    /// chooses to overwrite instead.
    /// </summary>
    public string OverrideFilename
    {
        get => _OverrideFilename;
        set
        {
            _OverrideFilename = value;
            Changed(nameof(OverrideFilename));
        }
    }

    public bool OverrideExistingFile
    {
        get => _OverrideExistingFile;
        set
        {
            _OverrideExistingFile = value;
            Changed(nameof(OverrideExistingFile));
        }
    }

    /// <summary>
    /// Writes the created documents into the target folder and returns true when at least one
    /// file was written. Form letters are first rebuilt from the clean template for every
    /// recipient; when individual documents came back with them, the saved form letter becomes the
    /// parent file that FinalizeFileCreation completes.
    /// </summary>
    internal async Task<bool> CreateFilesAsync()
    {
        MultiDocErrors.Clear();
        ChildFileIDs.Clear();
        bool AsFormLetter = TemplateDocuments.All(x => x.IsFormLetter) || DocData == DocData.FilteredPersons;
        if (AsFormLetter)
        {
            // An index loop, since each element is replaced by a rebuilt letter while iterating.
            for (int i = 0; i < NewDocuments.Count; i++)
            {
                NewDocuments[i] = await CreateFormLetterFileAsync(NewDocuments[i]);
            }
        }
        bool Success = CreateNormalFiles();
        // With individual documents the saved first document is looked up by name as the parent
        // that FinalizeFileCreation completes.
        if (Success && AsFormLetter && (IndividualDocumentStreams?.Any() ?? false))
        {
            ParentFile = DestinationDirectory.GetFile(NewDocuments.First().Filename, false) as OnlineDirectoryEntryFile;
        }
        return Success;
    }

    /// <summary>
    /// Writes each new document into the target folder and returns true when at least one file was
    /// written. An existing file is overwritten only with OverrideExistingFile set, otherwise that
    /// document is skipped; written files are opened or edited as the settings ask.
    /// </summary>
    private bool CreateNormalFiles()
    {
        bool Success = false;

        foreach (var newDocument in NewDocuments)
        {
            var OverridenFile = DestinationDirectory.GetFile(newDocument.Filename, false);

            DirectoryEntryFile CreatedFile = null;

            if (OverridenFile != null)
            {
                if (OverrideExistingFile)
                {
                    OverridenFile.FillWithStream((MemoryStream)newDocument.GetStream(true));
                    CreatedFile = OverridenFile;
                }
            }
            else
            {
                CreatedFile = DestinationDirectory.CreateFile(newDocument.GetStream(true), newDocument.Filename);
            }

            if (CreatedFile != null)
            {
                Success = true;

                if (App.Settings.SgaStartRegistredApp)
                {
                    if (App.Settings.SgaEditDoc)
                    {
                        CreatedFile.Edit();
                    }
                    else
                    {
                        CreatedFile.Open();
                    }
                }
            }
        }

        return Success;
    }

    /// <summary>
    /// Rebuilds a letter from the saved template so that the previewed recipient's tokens are not
    /// left in it, then creates the letter for all usable recipients. Name and save format carry
    /// over; only Word and PDF are supported, so a preview must have set the saved template first.
    /// </summary>
    private async Task<ExternalDocumentBase> CreateFormLetterFileAsync(ExternalDocumentBase NewDocument)

    {
        ParentFile = null;

        // The name is trimmed and made usable as a file name before the document is replaced.
        string filename = NewDocument.Bezeichnung.Trim().AsFilenameName();
        var SelectedFormat = NewDocument.SelectedSaveFormat;

        if (NewDocument.IsWordFormat)
        {
            NewDocument = WordDocument.CreateFromTemplate(((WordDocument)NewDocument).WordSaveFormat, OriginalPreviewTemplateStream);
        }
        else if (NewDocument.IsPdfFormat)
        {
            NewDocument = PdfDocument.CreateFromTemplate(((PdfDocument)NewDocument).PdfSaveFormat, OriginalPreviewTemplateStream);
        }
        else
        {
            throw new NotSupportedException($"CreateFileAsync cannot called with type {NewDocument.GetType()}.");
        }

        foreach (var item in UseableRecipients)
        {
            ((ISupportsFormLetter)NewDocument).Recipients.Add(item);
        }

        NewDocument.Bezeichnung = filename;

        NewDocument = await CreateLetterAsync(NewDocument, CreateIndividualDocuments);

        NewDocument.SelectedSaveFormat = SelectedFormat;

        return NewDocument;
    }

    internal List<MultiDocumentErrorModel> MultiDocErrors { get; set; } = [];

    /// <summary>
    /// Reports errors of a multi-document run and returns true to finish or false to stay, with
    /// RestartCreating set when creation should run again. Example: 10 references and 3 errors, two
    /// of them name clashes, show "7 von 10" with a warning and the three-button set.
    /// </summary>
    internal bool AnalyzeMultiDocErrors()
    {
        if (MultiDocErrors.Any())
        {
            // The run counts as failed only when every reference produced an error.
            bool Failure = References.Count == MultiDocErrors.Count;

            var NoErrorCount = (References.Count - MultiDocErrors.Count);
            var FileExistCount = MultiDocErrors.Where(x => x.Type == MultiDocumentErrorTypes.FileExists).Count();
            var FilePermissionDenied = MultiDocErrors.Where(x => x.Type == MultiDocumentErrorTypes.FileOverrideDenied).Count();
            var CreationDenied = MultiDocErrors.Where(x => x.Type == MultiDocumentErrorTypes.CreationDenied).Count();
            var CreationFailed = MultiDocErrors.Where(x => x.Type == MultiDocumentErrorTypes.CreationFailed).Count();
            var TreeNodeError = MultiDocErrors.Where(x => x.Type == MultiDocumentErrorTypes.MissingTreeNode).Count();

            var ErrorFormatText = FileExistCount > 0 ? $"{FileExistCount} Dokumente mit gleichem Namen existieren bereits<br><br>" : string.Empty;
            ErrorFormatText += FilePermissionDenied > 0 ? $"{FilePermissionDenied} Dokumente mit gleichem Namen existieren bereits und konnten aufgrund von fehlenden Berechtigungen nicht erstellt werden<br><br>" : string.Empty;
            ErrorFormatText += CreationFailed > 0 ? $"{CreationFailed} Dokumente konnten nicht erstellt werden<br><br>" : string.Empty;
            ErrorFormatText += CreationDenied > 0 ? $"{CreationDenied} Dokumente konnten aufgrund fehlender Berechtigungen nicht erstellt werden<br><br>" : string.Empty;
            ErrorFormatText += TreeNodeError > 0 ? $"{TreeNodeError} Dokumente konnten den Personen nicht zugeordnet werden" : string.Empty;

            MsgCustomButtons Buttons;

            if (FileExistCount > 0 || FilePermissionDenied > 0)
            {
                Buttons = new(MsgButtons.AbortRetryIgnore, "Wiederholen", "Konflikt lösen", "Ignorieren");
            }
            else
            {
                Buttons = new(MsgButtons.RetryCancel, "Wiederholen", "Ignorieren");
            }

            string Caption;
            MsgIcons Icon;

            if (Failure)
            {
                Caption = "Erstellung fehlgeschlagen";
                Icon = MsgIcons.Error;
            }
            else
            {
                Caption = "Erstellung teilweise erfolgreich";
                Icon = MsgIcons.Warning;
            }

            var Result = Msg.Show("Dokument erstellen", Caption, $"Es wurden {NoErrorCount} von {References.Count} Dokumente erfolgreich erstellt.<br><br>Folgende Fehler sind aufgetreten:<br>{ErrorFormatText}", Buttons, Icon, MsgResult.Ignore);

            if (Result == MsgResult.Cancel)
            {
                return true;
            }
            else if (Result == MsgResult.Ignore)
            {
                // Proposes a new name by inserting " - Neu" before the extension: "Einladung"
                // becomes "Einladung - Neu".
                var Filename = NewDocuments.First().Bezeichnung.Trim().AsFilenameName();

                OverrideFilename = Path.GetFileNameWithoutExtension(Filename) + " - Neu" + Path.GetExtension(Filename);

                var Commands = new[]
                {
                    new UICommand(MessageResult.OK, "Dialog bestätigen", null, true, false)
                };

                DXDialogWindow DialogWnd = new("Konflikt lösen", Commands)
                {
                    Width = 500,
                    Height = 250,
                    Owner = MainModule.GetMainWindow(),
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,

                    DataContext = this,
                    Content = this,
                    ContentTemplate = (DataTemplate)wizard.FindResource("RenameTemplate")
                };

                var result = DialogWnd.ShowDialogWindow();

                // Restart is requested only when the dialog is confirmed, and the method returns
                // false in either case; choosing to overwrite drops the proposed name.
                if (result != null && result.Id.Equals(MessageResult.OK))
                {
                    if (OverrideExistingFile)
                        OverrideFilename = null;

                    RestartCreating = true;
                }

                return false;
            }
            else if (Result == MsgResult.Abort || Result == MsgResult.Retry)
            {
                RestartCreating = true;
                return false;
            }

            return true;
        }
        return true;
    }

    internal bool RestartCreating;

    private string _OverrideFilename;
    private bool _OverrideExistingFile;

    /// <summary>
    /// Completes a merged form letter: the individual documents after the first are merged into the
    /// first new document, the parent file is overwritten with the result and tagged with its
    /// children. ParentFile is cleared afterwards, so a second call does nothing.
    /// </summary>
    internal void FinalizeFileCreation()
    {
        if (ParentFile != null)
        {
            // Except compares the stream instances, so only the very first stream is left out.
            var Others = IndividualDocumentStreams.Except([IndividualDocumentStreams.First()]);

            ((ISupportsFormLetter)NewDocuments.First()).MergeDocuments(Others, false);

            MemoryStream DocumentData = (MemoryStream)NewDocuments.First().GetStream(true);
            // Rewinds the stream so the parent is overwritten from its start.
            DocumentData.Position = 0;

            ParentFile.OverrideWithStream(DocumentData);

            foreach (var id in ChildFileIDs)
            {
                ParentFile.Tags.Add($"{ChildDocTagTemplate}{id}");
            }

            if (App.Settings.SgaStartRegistredApp)
            {
                if (App.Settings.SgaEditDoc)
                {
                    ParentFile.Edit();
                }
                else
                {
                    ParentFile.Open();
                }
            }

            ParentFile = null;

            return;
        }
    }

    private OnlineDirectoryEntryFile ParentFile;

    /// <summary>
    /// Builds the form letter for the current reference, reporting progress back, and returns the
    /// same document.
    /// </summary>
    private async Task<ExternalDocumentBase> CreateLetterAsync(ExternalDocumentBase Doc, bool CreateIndividualDocuments)

    {
        await ((ISupportsFormLetter)Doc).CreateFormLetter(CurrentReference, CreateIndividualDocuments, DocData == DocData.FilteredPersons, ReportCreateFormLetterProgress, this);

        return Doc;
    }

    /// <summary>
    /// Progress arrives as an array of value and code: 0 preparing, -1 saving, -2 merging, -3
    /// delivering the individual streams, any other code being the number of the document in
    /// progress. Example: value 10 with code 3 shows "Einzeldokument wird erstellt (3/10)...".
    /// </summary>
    private void ReportCreateFormLetterProgress(object Progress)
    {
        var ProgObj = (object[])Progress;

        var Current = Convert.ToInt32(ProgObj[1]);

        System.Windows.Threading.Dispatcher.CurrentDispatcher.Invoke(() =>
        {
            if (Current == 0)
            {
                var Total = Convert.ToInt32(ProgObj[0]);

                BusyContent = string.Format($"Wird vorbereitet...", Current, Total);
            }
            else if (Current == -1)
            {
                var Total = Convert.ToInt32(ProgObj[0]);

                BusyContent = string.Format($"Dokument wird gespeichert...", Current, Total);
            }
            else if (Current == -2)
            {
                var Total = Convert.ToInt32(ProgObj[0]);

                BusyContent = string.Format($"Einzeldokumente werden zusammengeführt...", Current, Total);
            }
            else if (Current == -3)
            {
                IndividualDocumentStreams = (IEnumerable<Stream>)ProgObj[0];
            }
            else
            {
                var Total = Convert.ToInt32(ProgObj[0]);

                BusyContent = string.Format($"Einzeldokument wird erstellt ({{0}}/{{1}})...", Current, Total);
            }
        });
    }

    /// <summary>
    /// The reference date and the following values are exposed through the tokenizer reference this
    /// class implements, for date- and reference-based tokens.
    /// </summary>
    public DateTime ReferenceDate
    {
        get => GetValue<DateTime>();
        set { SetValue(value); }
    }

    public DateTime? ReferenceBirthday
    {
        get => GetValue<DateTime>();
        set { SetValue(value); }
    }

    public DateTime? ReferencePeriodBegin
    {
        get => GetValue<DateTime?>();
        set { SetValue(value); }
    }

    public DateTime? ReferencePeriodEnd
    {
        get => GetValue<DateTime?>();
        set { SetValue(value); }
    }

    public ReferenceType ReferenceType
    {
        get => GetValue<ReferenceType>();
        set { SetValue(value); }
    }

    public object ReferenceId
    {
        get => GetValue<object>();
        set { SetValue(value); }
    }

    public delegate void LibraryDocumentChoosedEventHandler(object sender, object ModalReturnValue);
}

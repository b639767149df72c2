/*
 * Sets up the document library page in its several entry modes. Each category-based constructor
 * configures the view model and puts one OnlineDokumentenBibliothek at the front of Bibliotheken,
 * and some of them set per-command permission flags from the right manager. NavigatedTo reads the
 * navigation parameter array by its length and by the runtime types of its elements. It updates
 * mode fields such as lokal, KategorieArt, PraktischeTätigkeitID, AuftragID and the participant
 * fields, and it sets Init when the shown data must be reloaded. getTitle follows the same
 * parameter shapes to build a caption, and the remaining members build the action menu and create
 * new Word, Excel or template documents.
 */
using Ql;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Raldero.Components;
using Raldero.Components.ActionMenu;
using Raldero.Components.MessageBox;
using Raldero.Components.GridControl;
using System.Security.Principal;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Priletra.life.Documents;
using Priletra.life.Identity;
using Priletra.Navigator;
using System.Windows.Interop;
using Raldero.Types;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für BibliothekPage.xaml
    /// </summary>
    public partial class BibliothekPage : BasePage
    {
        /// <summary>
        /// Opens one library category under an explicit root path, after the parameterless
        /// constructor has run. The library uses InterneBibliotheksarten.None because it is not one
        /// of the internal categories. Each Allow flag is evaluated once, when the library is
        /// built, against this page and the matching routed command.
        /// </summary>
        public BibliothekPage(int KategorieID, string KategorieBezeichnung, string rootPath)
            : this()
        {
            // Search mode is turned off before UpdateTreeWidth is called, here and in the other
            // constructors, so the width is computed for the browsing layout; NavigatedTo repeats
            // the call at its end after changing the mode.
            ViewModel.IsSearch = false;
            ViewModel.UpdateTreeWidth();
            // AddFirst makes this the first library, which is the one NavigatedTo later compares
            // by KategorieID or KategorieArt to decide whether the list must be rebuilt.
            Bibliotheken.AddFirst(new OnlineDokumentenBibliothek(RightsTitle, MainModule.DbConnectionString, KategorieID, KategorieBezeichnung, InterneBibliotheksarten.None, IdentityManager.ClientId, rootPath)
            {
                AllowAddFilesCommand = MainModule.RightManager().AllowCommand(this, BibliothekPage.AddFilesCommand),
                AllowRenameFileCommand = MainModule.RightManager().AllowCommand(this, BibliothekPage.RenameFileCommand),
                AllowDeleteFilesCommand = MainModule.RightManager().AllowCommand(this, BibliothekPage.DeleteFilesCommand),
                AllowFileOpenCommand = MainModule.RightManager().AllowCommand(this, BibliothekPage.FileOpenCommand),
                AllowFileEditCommand = MainModule.RightManager().AllowCommand(this, BibliothekPage.FileEditCommand),
                AllowMetaFileOpenCommand = MainModule.RightManager().AllowCommand(this, BibliothekPage.MetaFileOpenCommand),
                AllowMetaFileReplayCommand = MainModule.RightManager().AllowCommand(this, BibliothekPage.MetaFileReplayCommand),
            });
        }

        /// <summary>
        /// Company-contact entry: chains to the internal-category constructor with
        /// FirmenSchulungsräume and not embedded, then stores the contact. This KategorieArt is
        /// also what makes NavigatedTo accept a single FirmenBase parameter as a contact switch.
        /// </summary>
        public BibliothekPage(FirmenBase contact)
            : this(InterneBibliotheksarten.FirmenSchulungsräume, false)
        {
            CurrentContact = contact;
        }

        /// <summary>
        /// Internal-category entry. GetOrCreateInterneKategorie supplies the ID and Bezeichnung of
        /// the category for the given kind, so the library always points at an existing category
        /// row.
        /// </summary>
        public BibliothekPage(InterneBibliotheksarten art, bool IsEmbeddedInPage)
            : this()
        {
            ViewModel.IsSearch = false;
            ViewModel.UpdateTreeWidth();
            ViewModel.IsEmbeddedInPage = IsEmbeddedInPage;
            // KategorieArt is stored before the library is built because NavigatedTo and
            // CreateDocExecuted both branch on it later.
            KategorieArt = art;
            var kat = GetOrCreateInterneKategorie(art);

            var bib = new OnlineDokumentenBibliothek(RightsTitle,
                                                     MainModule.DbConnectionString,
                                                     kat.ID,
                                                     kat.Bezeichnung,
                                                     art,
                                                     IdentityManager.ClientId)
            {
                AllowAddFilesCommand = MainModule.RightManager().AllowCommand(this, BibliothekPage.AddFilesCommand),
                AllowRenameFileCommand = MainModule.RightManager().AllowCommand(this, BibliothekPage.RenameFileCommand),
                AllowDeleteFilesCommand = MainModule.RightManager().AllowCommand(this, BibliothekPage.DeleteFilesCommand),
                AllowFileOpenCommand = MainModule.RightManager().AllowCommand(this, BibliothekPage.FileOpenCommand),
                AllowFileEditCommand = MainModule.RightManager().AllowCommand(this, BibliothekPage.FileEditCommand),
                AllowMetaFileOpenCommand = MainModule.RightManager().AllowCommand(this, BibliothekPage.MetaFileOpenCommand),
                AllowMetaFileReplayCommand = MainModule.RightManager().AllowCommand(this, BibliothekPage.MetaFileReplayCommand),
            };

            // Person documents need a participant context, so the page is marked as working on an
            // actual participant and requires TnOrFullRegistration; order documents instead
            // require an active order ID. Any other kind keeps the NeededTnStatus that the
            // parameterless constructor left.
            if (art == InterneBibliotheksarten.PersonenDokumente)
            {
                IsActualTeilnehmer = true;
                NeededTnStatus = NeededTnTeilnahmestatus.TnOrFullRegistration;
            }
            else if (art == InterneBibliotheksarten.AuftragsDokumente)
            {
                NeededTnStatus = NeededTnTeilnahmestatus.ActiveAuftragID;
            }

            // The library is added only after the participant requirements are set, so the list
            // never holds a library whose page mode is still unset.
            Bibliotheken.AddFirst(bib);
        }

        /// <summary>
        /// Activity-scoped variant: builds the same non-embedded internal-category library, then
        /// stores the activity ID that the library view is limited to.
        /// </summary>
        public BibliothekPage(long TätigkeitsID, InterneBibliotheksarten art)
            : this(art, false)
        {
            PraktischeTätigkeitID = TätigkeitsID;
        }

        /// <summary>
        /// Participant entry: no library is added here; the passed participant and the local flag
        /// are stored, and the library content is derived from them later.
        /// </summary>
        public BibliothekPage(PersonenBase teilnehmer, bool lokal, bool IsEmbeddedInPage)
            : this()
        {
            ViewModel.IsSearch = false;
            ViewModel.UpdateTreeWidth();
            ViewModel.IsEmbeddedInPage = IsEmbeddedInPage;
            this.lokal = lokal;
            ÜbergebenerTn = teilnehmer;
        }

        /// <summary>
        /// Builds the page caption from the same parameter shapes NavigatedTo accepts, chosen by
        /// argument count and then by element type. With one argument, a Kontakte gives "Stammakte
        /// von " plus its display name, a long gives "Dokumente (Stammakte)", true gives "Lokale
        /// Dokumente (Stammakte)" and false gives "Lokale Dokumente". A single argument of any
        /// other type makes the bool cast throw.
        /// </summary>
        public static string getTitle(params object[] parameter)
        {
            if (parameter.Length == 1)
            {
                Log.Debug("BibliothekPage::getTitle - parameter.Length = 1");
                Kontakte? kontakt = parameter[0] as Kontakte;
                if (kontakt != null) return "Stammakte von " + kontakt.Anzeigename;

                // The long test must come before the bool cast, because a boxed long cannot be
                // unboxed as bool.
                if (parameter[0] is long) return "Dokumente (Stammakte)";

                if (((bool)parameter[0])) return "Lokale Dokumente (Stammakte)";

                return "Lokale Dokumente";
            }
            else if (parameter.Length == 2)
            {
                Log.Debug("BibliothekPage::getTitle - parameter.Length = 2");
                // With two arguments the enum may stand first, as (art), or second, as
                // (activityId, art). Otherwise the pair is (categoryId, name), and for example
                // (12, "Akten") gives "Dokumente - Akten".
                if (parameter[0] is InterneBibliotheksarten)
                {
                    if ((InterneBibliotheksarten)parameter[0] == InterneBibliotheksarten.PersonenDokumente) return "Dokumente (Stammakte)";

                    return "Dokumente - [" + ((InterneBibliotheksarten)parameter[0]).ToString() + "]";
                }
                else if (parameter[1] is InterneBibliotheksarten)
                {
                    if ((InterneBibliotheksarten)parameter[1] == InterneBibliotheksarten.PersonenDokumente) return "Dokumente (Stammakte)";

                    return "Dokumente - [" + ((InterneBibliotheksarten)parameter[1]).ToString() + "]";
                }
                else return "Dokumente - " + parameter[1]?.ToString();
            }
            else if (parameter.Length == 3)
            {
                Log.Debug("BibliothekPage::getTitle - parameter.Length = 3");
                // With three arguments, a leading PersonenBase means (participant, lokal, flag). A
                // PersonenBase in second place means (bool, participant, course), where true gives
                // the selection caption. Otherwise the arguments are (categoryId, name, rootPath),
                // and the caption uses the name.
                if (parameter[0] is PersonenBase)
                {
                    if ((bool)parameter[2]) return "Dokumente - Teilnehmerstammdaten";

                    if ((bool)parameter[1]) return "Lokale Dokumente " + ((PersonenBase?)parameter[0])?.Name?.ToString();

                    return "Dokumente " + ((PersonenBase?)parameter[0])?.Name?.ToString();
                }
                else if (parameter[1] is PersonenBase)
                {
                    Log.Debug("BibliothekPage::getTitle - TypeOf parameter(1) Is PersonenBase");
                    if ((bool)parameter[0]) return "Dokumente - Auswahl";

                    return "Dokumente - Teilnehmerstammdaten";
                }
                else
                {
                    Log.Debug("BibliothekPage::getTitle - ELSE");
                    return "Dokumente - " + parameter[1]?.ToString();
                }
            }
            // Any other argument count, including an empty array, gives an empty caption.
            return "";
        }

        /// <summary>
        /// Applies navigation parameters to the page state. It only sets Init where the displayed
        /// data has to change, so navigating again with the same values does not reload. The
        /// branches mirror getTitle and expect the same element types in the same positions; the
        /// unboxing casts throw when a value has a different type.
        /// </summary>
        public override void NavigatedTo(object[] parameter)
        {
            // No parameters means the free search mode: every context field is reset, but
            // Bibliotheken and Init are left as they are.
            if (parameter == null || !parameter.Any())
            {
                lokal = false;
                PraktischeTätigkeitID = null;
                KategorieArt = null;
                IsActualTeilnehmer = false;
                AuftragID = null;
                CurrentContact = null;
                ViewModel.IsSearch = true;
            }
            else
            {
                ViewModel.IsSearch = false;
                if (parameter.Length == 1)
                {
                    // On a company-room library a single parameter may only switch the contact,
                    // and only when it is a FirmenBase different from the current one; any other
                    // single value is ignored here, and Init is not set.
                    if (KategorieArt == InterneBibliotheksarten.FirmenSchulungsräume)
                    {
                        if (parameter[0] is FirmenBase)
                        {
                            FirmenBase contact = (FirmenBase)parameter[0];
                            if (CurrentContact != contact)
                            {
                                CurrentContact = contact;
                            }
                        }
                    }
                    else
                    {
                        // Otherwise a single parameter means local mode: a long selects an
                        // activity, and anything else must be a bool telling whether an actual
                        // participant is needed. Example: with IsActualTeilnehmer true and
                        // activity 5, navigating with 5L changes nothing, while 6L switches the
                        // activity and sets Init.
                        lokal = true;
                        if (parameter[0] is long)
                        {
                            long tätigkeitId = (long)parameter[0];
                            if (IsActualTeilnehmer == false || PraktischeTätigkeitID != tätigkeitId)
                            {
                                NeededTnStatus = BasePage.NeededTnTeilnahmestatus.TnOrFullRegistration;
                                IsActualTeilnehmer = true;
                                PraktischeTätigkeitID = tätigkeitId;
                                Init = true;
                            }
                        }
                        else
                        {
                            // Leaving the activity mode or changing the participant flag clears
                            // the activity ID; the needed participant status follows the flag.
                            var isActualTeilnehmer = (bool)parameter[0];
                            if (PraktischeTätigkeitID != null || IsActualTeilnehmer != isActualTeilnehmer)
                            {
                                PraktischeTätigkeitID = null;
                                IsActualTeilnehmer = isActualTeilnehmer;
                                if (IsActualTeilnehmer)
                                {
                                    NeededTnStatus = BasePage.NeededTnTeilnahmestatus.TnOrFullRegistration;
                                }
                                else
                                {
                                    NeededTnStatus = BasePage.NeededTnTeilnahmestatus.None_WithFullActiveRegistrationsEvent;
                                }
                                Init = true;
                            }
                        }
                        // A single parameter never carries an order, so any order context left
                        // from an earlier navigation is dropped and forces a reload.
                        if (AuftragID != null)
                        {
                            AuftragID = null;
                            Init = true;
                        }
                    }
                }
                else if (parameter.Length == 2)
                {
                    // Two parameters in the form (art) or (activityId, art). PersonenDokumente
                    // always reloads for the participant, while other kinds rebuild the list only
                    // when the first library has a different KategorieArt. Example: a first
                    // library of AuftragsDokumente is kept for AuftragsDokumente but replaced for
                    // VersandDokumenteTeilnehmer.
                    if (parameter[0] is InterneBibliotheksarten)
                    {
                        lokal = false;
                        PraktischeTätigkeitID = null;
                        InterneBibliotheksarten bibArt = (InterneBibliotheksarten)parameter[0];
                        KategorieArt = bibArt;
                        IsActualTeilnehmer = bibArt == InterneBibliotheksarten.PersonenDokumente;
                        if (IsActualTeilnehmer)
                        {
                            NeededTnStatus = BasePage.NeededTnTeilnahmestatus.TnOrFullRegistration;
                            Init = true;
                        }
                        else
                        {
                            NeededTnStatus = BasePage.NeededTnTeilnahmestatus.None;
                            if (!Bibliotheken.Any() || Bibliotheken.ElementAtOrDefault(0)?.KategorieArt != KategorieArt)
                            {
                                Bibliotheken.Clear();
                                var kat = GetOrCreateInterneKategorie(bibArt);
                                // The rebuilt library uses "Bibliothek: #" plus the category ID as
                                // its title argument.
                                var bib = new OnlineDokumentenBibliothek("Bibliothek: #" + kat.ID, MainModule.DbConnectionString, kat.ID, kat.Bezeichnung, bibArt, IdentityManager.ClientId);
                                Bibliotheken.AddFirst(bib);
                                Init = true;
                            }
                        }
                    }
                    else
                    if (parameter[1] is InterneBibliotheksarten)
                    {
                        lokal = false;
                        // In this form the first element must be a boxed long activity ID.
                        PraktischeTätigkeitID = (long)parameter[0];
                        var bibArt = (InterneBibliotheksarten)parameter[1];
                        KategorieArt = bibArt;
                        IsActualTeilnehmer = bibArt == InterneBibliotheksarten.PersonenDokumente;
                        if (IsActualTeilnehmer)
                        {
                            NeededTnStatus = BasePage.NeededTnTeilnahmestatus.TnOrFullRegistration;
                            Init = true;
                        }
                        else
                        {
                            NeededTnStatus = BasePage.NeededTnTeilnahmestatus.None;
                            if (!Bibliotheken.Any() || Bibliotheken.ElementAtOrDefault(0)?.KategorieArt != KategorieArt)
                            {
                                Bibliotheken.Clear();
                                var kat = GetOrCreateInterneKategorie(bibArt);
                                var bib = new OnlineDokumentenBibliothek("Bibliothek: #" + kat.ID, MainModule.DbConnectionString, kat.ID, kat.Bezeichnung, bibArt, IdentityManager.ClientId);
                                Bibliotheken.AddFirst(bib);
                                Init = true;
                            }
                        }
                    }
                    else
                    {
                        // Plain category navigation (categoryId, name): the list is rebuilt only
                        // if the first library is not an online library or has another
                        // KategorieID. Example: a first library with ID 12 is kept for (12, "X")
                        // even if the name differs.
                        KategorieArt = null;
                        NeededTnStatus = BasePage.NeededTnTeilnahmestatus.None;
                        if (!Bibliotheken.Any() || Bibliotheken.ElementAtOrDefault(0) is not OnlineDokumentenBibliothek || ((OnlineDokumentenBibliothek)Bibliotheken.ElementAtOrDefault(0)).KategorieID != (int)parameter[0])
                        {
                            Bibliotheken.Clear();
                            Bibliotheken.AddFirst(new OnlineDokumentenBibliothek("Bibliothek: #" + parameter[0]?.ToString(), MainModule.DbConnectionString, (int)parameter[0], parameter[1]?.ToString(), InterneBibliotheksarten.None, IdentityManager.ClientId));
                            Init = true;
                        }
                    }
                    // Two-parameter navigation never carries an order, so an existing order
                    // context is cleared with a reload.
                    if (AuftragID != null)
                    {
                        AuftragID = null;
                        Init = true;
                    }
                }
                else if (parameter.Length == 3)
                {
                    // None of the three-parameter forms asks for a participant status.
                    NeededTnStatus = BasePage.NeededTnTeilnahmestatus.None;
                    // Participant form (participant, lokal, flag): leaves the participant-timeline
                    // mode and always sets Init. A change of the local flag also resets
                    // lastTeilnehmerID to -1.
                    if (parameter[0] is PersonenBase)
                    {
                        TnTvMode = false;
                        Verlauf = null;
                        Teilnehmer = null;
                        ÜbergebenerTn = parameter[0] as PersonenBase;

                        if (lokal != (bool)parameter[1])
                        {
                            lokal = (bool)parameter[1];
                            lastTeilnehmerID = -1;
                        }

                        Init = true;
                    }
                    else if (parameter[0] is bool && !(parameter[1] is string))
                    {
                        TnTvMode = true;
                        ÜbergebenerTn = null;
                        Teilnehmer = (PersonenBase)parameter[1];
                        Verlauf = (Teilnahmeverlauf)parameter[2];

                        if (Teilnehmer != null || Verlauf != null || AuftragID != null)
                        {
                            Init = true;
                        }
                    }
                    else if (parameter.Length == 3)
                    {
                        if (Bibliotheken.Any() == false || Bibliotheken.ElementAtOrDefault(0) is not OnlineDokumentenBibliothek || ((OnlineDokumentenBibliothek)Bibliotheken.ElementAtOrDefault(0)).KategorieID != (int)parameter[0])
                        {
                            Bibliotheken.Clear();
                            if (parameter[2] is string)
                            {
                                Bibliotheken.AddFirst(new OnlineDokumentenBibliothek("Bibliothek: #" + parameter[0], MainModule.DbConnectionString, (int)parameter[0], parameter[1]?.ToString(), InterneBibliotheksarten.None, IdentityManager.ClientId, (string)parameter[2]));
                            }
                            else
                            {
                                Bibliotheken.AddFirst(new OnlineDokumentenBibliothek("Bibliothek: #" + parameter[0], MainModule.DbConnectionString, (int)parameter[0], parameter[1]?.ToString(), InterneBibliotheksarten.None, IdentityManager.ClientId, parameter[2]?.ToString()));
                            }
                        }
                        else
                        {
                            if (parameter[2] is string)
                            {
                                Bibliotheken.ElementAtOrDefault(0).SetRootDirectory(parameter[2].ToString());
                            }
                            else
                            {
                                Bibliotheken.ElementAtOrDefault(0).SetRootDirectory(parameter[2]?.ToString());
                            }
                        }
                        Init = true;
                    }
                    // Every three-parameter form ends without an order context.
                    AuftragID = null;
                }
                else if (parameter.Length == 4)
                {
                    // An int in fourth place means (bool, participant, course, orderId). Only a
                    // change of the order sets Init. Example: AuftragID 17 navigated again with 17
                    // does not reload, even if participant or course differ.
                    if (parameter[3] is int)
                    {
                        TnTvMode = true;
                        ÜbergebenerTn = null;
                        Teilnehmer = (PersonenBase)parameter[1];
                        Verlauf = (Teilnahmeverlauf)parameter[2];

                        if (AuftragID != (int)parameter[3])
                        {
                            Init = true;
                        }

                        AuftragID = (int)parameter[3];
                    }
                    else if (parameter[3] is bool)
                    {
                        // A bool in fourth place means (modal, participant, course, saveFileMode).
                        // A modal page is not treated as embedded, and this form does not set
                        // Init.
                        bool SaveFileMode = (bool)parameter[3];
                        bool ModalMode = (bool)parameter[0];

                        ViewModel.IsInSaveFileMode = SaveFileMode;
                        ViewModel.IsSearch = false;
                        ViewModel.UpdateTreeWidth();

                        ViewModel.IsEmbeddedInPage = !ModalMode;
                        TnTvMode = true;
                        IsModal = ModalMode;
                        Teilnehmer = parameter[1] as PersonenBase;
                        Verlauf = parameter[2] as Teilnahmeverlauf;
                    }
                    else
                    {
                        // Otherwise the form is (categoryId, name, path, filename), used to jump
                        // to one file. The name must not be null here, since it is converted
                        // without a null check. GotoPath and GotoFilename are stored and Init is
                        // always set.
                        KategorieArt = null;
                        NeededTnStatus = BasePage.NeededTnTeilnahmestatus.None;
                        if (Bibliotheken.Any() == false || Bibliotheken.ElementAtOrDefault(0) is not OnlineDokumentenBibliothek || ((OnlineDokumentenBibliothek)Bibliotheken.ElementAtOrDefault(0)).KategorieID != (int)parameter[0])
                        {
                            Bibliotheken.Clear();
                            Bibliotheken.AddFirst(new OnlineDokumentenBibliothek("Bibliothek: #" + parameter[0]?.ToString(), MainModule.DbConnectionString, (int)parameter[0], parameter[1].ToString(), InterneBibliotheksarten.None, IdentityManager.ClientId));
                        }
                        AuftragID = null;
                        GotoPath = parameter[2]?.ToString();
                        GotoFilename = parameter[3]?.ToString();
                        Init = true;
                    }
                }
            }
            // Recomputes the tree width after all mode flags of this navigation are settled.
            ViewModel.UpdateTreeWidth();
        }

        /// <summary>
        /// While searching, keyboard focus that sits inside the page but not in the file list, the
        /// search box or the properties panel is moved into the search box. Focus that lies outside
        /// the page entirely is left alone.
        /// </summary>
        private void EverFocusGrid()
        {
            if (ViewModel != null && ViewModel.IsSearch && this.IsKeyboardFocusWithin && !FileList.IsKeyboardFocusWithin && !Suche.IsKeyboardFocusWithin && !Properties.IsKeyboardFocusWithin)
            {
                Keyboard.Focus(Suche);
            }
        }

        /// <summary>
        /// Builds the action menu in display order under three headers. The "WORD", "EXCEL" and
        /// "TEMPLATE" strings are the command parameters that CreateDocExecuted switches on.
        /// </summary>
        protected override void ActivateActionMenu()
        {
            base.AddMenuItem(CloseAndSaveActionMenu, "Schließen", BasePageCore.Icons.Quit);

            ActionMenu.Add(new ActionHeaderItem("Erstellen"));
            base.AddMenuItem(CreateDocCommand, "WORD", "Neues Word-Dokument...", "document-text-gear-small", true);
            base.AddMenuItem(CreateDocCommand, "EXCEL", "Neues Excel-Dokument...", "document-text-gear-small");
            base.AddMenuItem(CreateDocCommand, "TEMPLATE", "Neues Dokument aus Vorlage...", "document-text-star-small");

            ActionMenu.Add(new ActionHeaderItem("Verzeichnisse"));
            base.AddMenuItem(CreateDirectoryCommand, "Neues Verzeichnis", BasePageCore.Icons.DirectoryNew, true);
            base.AddMenuItem(RenameDirectoryCommand, "Verzeichnis umbenennen", BasePageCore.Icons.Rename, false);
            base.AddMenuItem(DeleteDirectoryCommand, "Verzeichnis löschen", BasePageCore.Icons.DeleteObject, false, BasePageCore.IconColors.Red);

            ActionMenu.Add(new ActionHeaderItem("Dateien"));
            base.AddMenuItem(AddFilesCommand, "Datei(en) hinzufügen", BasePageCore.Icons.AddFileToCategory, true);
            base.AddMenuItem(FileOpenCommand, "Datei(en) öffnen", BasePageCore.Icons.Open);
            base.AddMenuItem(FileEditCommand, "Datei(en) bearbeiten", BasePageCore.Icons.Edit, false, BasePageCore.IconColors.DarkBlue);
            base.AddMenuItem(FilePrintCommand, "Datei(en) drucken", BasePageCore.Icons.Printer, false, BasePageCore.IconColors.Turquise);
            base.AddMenuItem(RenameFileCommand, "Datei umbenennen", BasePageCore.Icons.CommunicationText);
            base.AddMenuItem(DeleteFilesCommand, "Datei(en) löschen", BasePageCore.Icons.Delete, true);

            base.AddMenuItem(CopyFileCommand, "Kopieren", BasePageCore.Icons.Copy, true);
            base.AddMenuItem(CutFileCommand, "Ausschneiden", BasePageCore.Icons.Cut);
            base.AddMenuItem(PasteCommand, "Einfügen", BasePageCore.Icons.Paste);
        }

        /// <summary>
        /// Opens the document creation wizard preset to the current tree node. The path is always
        /// passed, while the node ID is passed only for online nodes and is null otherwise. The
        /// command parameter picks the start mode, and "STANDARD" is accepted like "TEMPLATE"
        /// although the menu does not add it.
        /// </summary>
        private void CreateDocExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            DocumentCreatorParameter dcp;
            DocCreatorPreselectPathInfo preSelectInfo = new(ViewModel.CurrentTreeNode?.Path, ViewModel.CurrentTreeNode?.IsOnlineTreeNode ?? false, ViewModel.CurrentTreeNode?.IsOnlineTreeNode == true ? ViewModel.CurrentTreeNode.ID : null);
            switch (e.Parameter.ToString())
            {
                case "EXCEL":
                    dcp = new(DocumentCreatorStartMode.DirectCreateExcelDocument, preSelectInfo);
                    break;

                case "WORD":
                    dcp = new(DocumentCreatorStartMode.DirectCreateWordDocument, preSelectInfo);
                    break;

                case "TEMPLATE":
                case "STANDARD":
                    dcp = new(DocumentCreatorStartMode.None, preSelectInfo);
                    // Template creation on person or participant-mailing libraries starts with the
                    // mailing reference type. Contains compares the boxed enum values by value, so
                    // the object array matches correctly.
                    if (KategorieArt != null && new object[] { InterneBibliotheksarten.PersonenDokumente, InterneBibliotheksarten.VersandDokumenteTeilnehmer }.Contains(KategorieArt.Value))
                    {
                        dcp.InitalBezugsart = DocumentCreatorBezugsarten.Versand;
                    }
                    break;

                default:
                    // Any other parameter is a programming error and stops the command with an
                    // exception.
                    throw new Exception("This command needs parameter STANDARD or TEMPLATE");
            }

            // The page data is refreshed only when the wizard reports success; a cancelled wizard
            // leaves the view untouched.
            if (new DocumentCreatorWizardWindow(dcp).ShowDialog(false) == true)
            {
                RefreshData(null, true);
            }
        }

        /// <summary>
        /// Creating documents is treated as adding files. It requires a writable page and the
        /// add-files right for this page, plus a current node whose library allows adding files and
        /// that is itself not read-only. A missing node or library disables the command.
        /// </summary>
        private void CreateDocCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (IsReadOnly == false && PageFrame.Manager.RightManager.AllowCommand(this, AddFilesCommand))
            {
                e.CanExecute = ViewModel?.CurrentTreeNode?.Bibliothek != null && ViewModel.CurrentTreeNode.Bibliothek.AllowAddFilesCommand && ViewModel.CurrentTreeNode.IsReadOnly == false;
            }
            else
            {
                e.CanExecute = false;
            }
        }
    }
}

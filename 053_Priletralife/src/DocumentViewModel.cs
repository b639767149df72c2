/*
 * Backs DocumentView: lists the files in the root directory of an OnlineDokumentenBibliothek and
 * offers commands to open, add, create, edit, mail, delete, rename and show details. Initialize
 * must run first. It builds the library for the category that BibliothekPage returns for the mode
 * and sets the root directory, then RefreshData fills Files through partial-load callbacks. Files
 * added through the dialog, a drop, a stream or a copy are appended to Files directly, with no
 * reload. Most command predicates require IsInitialized and a SelectedItem.
 */
using Microsoft.WindowsAPICodePack.Dialogs;
using Priletra.life.data.EntityClasses;
using Priletra.life.Resources;
using DevExpress.Xpf.Scheduling;
using DevExpress.Internal;
using Priletra.life.Documents;
using Priletra.life.Identity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Raldero.Types.Enums;
using seltania.controlsWPF;
using Raldero.Infrastructure.Extensions;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;

namespace Priletra.life
{
    public class DocumentViewModel : ViewModelBase
    {
        /// <summary>
        /// Stays null until Initialize runs; every path that uses it relies on the IsInitialized
        /// check or on the command predicates.
        /// </summary>
        private OnlineDokumentenBibliothek Library;
        /// <summary>
        /// Reinitialize writes this field directly and so bypasses the IsInitialized setter, which
        /// means the reset raises no change notification.
        /// </summary>
        private bool _IsInitialized = false;
        private OnlineDirectoryEntryFile _SelectedItem;

        /// <summary>
        /// Readonly, so bindings keep one instance; RefreshData clears it in place rather than
        /// replacing it.
        /// </summary>
        private readonly ObservableCollection<OnlineDirectoryEntryFile> _Files = new();
        private ObservableCollection<OnlineDirectoryEntryFile> _SelectedItems = new();

        public DocumentViewModel()
        {
            // Each command pairs an action with an enabling predicate. OpenCommand needs only a
            // selection, while CreateDocCommand uses the overload that receives the parameter.
            OpenCommand = new RelayCommand<string>(OpenFile, () => SelectedItem != null);
            AddCommand = new RelayCommand<string>(AddFile, () => IsInitialized);
            CreateDocCommand = new RelayCommand<string>(CreateDocument, (o) => IsInitialized);
            EditCommand = new RelayCommand<string>(EditFile, () => SelectedItem != null && IsInitialized);
            MailCommand = new RelayCommand<string>(MailFile, () => SelectedItem != null && IsInitialized);
            DeleteCommand = new RelayCommand<string>(DeleteFile, () => SelectedItem != null && IsInitialized);
            RenameCommand = new RelayCommand<string>(RenameFile, () => SelectedItem != null && IsInitialized); 
            ShowDetailsCommand = new RelayCommand<string>(ShowFileDetails, () => SelectedItem != null && IsInitialized);
        }
        /// <summary>
        /// Only the first call does anything. Later calls return at once until Reinitialize clears
        /// the flag.
        /// </summary>
        internal void Initialize(InterneBibliotheksarten Mode, int LinkID, string DirectoryName)
        {
            if (IsInitialized) return;
            string KategorieName = Mode.ToString();

            Dokumentkategorien category = BibliothekPage.GetOrCreateInterneKategorie(Mode);

            // The library name is the mode name plus "lib", e.g. Bankkonto gives "Bankkontolib".
            Library = new OnlineDokumentenBibliothek(KategorieName + "lib",
                            MainModule.DbConnectionString,
                            category.ID,
                            category.Bezeichnung,
                            Mode,
                            IdentityManager.ClientId
                            );
            // A null or empty DirectoryName falls back to the mode name plus the ID, e.g.
            // Bankkonto and 42 give "Bankkonto42".
            Library.SetRootDirectory(LinkID, string.IsNullOrEmpty(DirectoryName) ? KategorieName + LinkID.ToString() : DirectoryName);
            // Must be set before RefreshData, which returns early while uninitialized.
            IsInitialized = true;
            RefreshData();
        }
        public void Reinitialize(InterneBibliotheksarten Mode, int LinkID, string DirectoryName)
        {
            _IsInitialized = false;
            Initialize(Mode, LinkID, DirectoryName);
        }
        public void RefreshData()
        {
            if (!IsInitialized) return;
            // Emptied first; the library then calls FilesParitialLoaded once per entry as it
            // arrives.
            _Files.Clear();
            Library.GetFilesAsync(Library.DirectoryRootTreeNode, FilesParitialLoaded, FilesLoaded, true);
        }

        
        private void FilesLoaded(bool Canceled, object Parameter)
        {

        }
        private void FilesParitialLoaded(DirectoryEntry File, object Parameter)
        {
            // The cast throws if the library yields an entry that is not an
            // OnlineDirectoryEntryFile.
            var oFile = (OnlineDirectoryEntryFile)File;
            Files.Add(oFile);

        }
        public ObservableCollection<OnlineDirectoryEntryFile> SelectedItems
        {
            get {  return _SelectedItems; }
            set { 
                _SelectedItems = value;
                Changed(nameof(SelectedItems));
            }
        }
        public OnlineDirectoryEntryFile SelectedItem
        {
            get => _SelectedItem;
            set
            {
                _SelectedItem = value;
                Changed(nameof(SelectedItem));
            }
        }


        /// <summary>
        /// Creates the file from the stream in the root directory; before initialization the call
        /// is silently ignored.
        /// </summary>
        internal void AddFile(string FileName, MemoryStream FileStream)
        {
            if (!IsInitialized) return;
            Files.Add((OnlineDirectoryEntryFile)Library.DirectoryRootTreeNode.CreateFile(FileStream, FileName));
        }

        public ObservableCollection<OnlineDirectoryEntryFile> Files => _Files;

        public RelayCommand<string> OpenCommand { get; private set; }
        public RelayCommand<string> AddCommand { get; private set; }
        public RelayCommand<string> CreateDocCommand { get; private set; }
        public RelayCommand<string> EditCommand { get; private set; }
        public RelayCommand<string> MailCommand { get; private set; }
        public RelayCommand<string> DeleteCommand { get; private set; }
        public RelayCommand<string> RenameCommand { get; private set; }
        public RelayCommand<string> ShowDetailsCommand { get; private set; }



        /// <summary>
        /// Loops only to allow a retry. A successful add or a cancelled dialog leaves the loop;
        /// after an exception, Retry reopens the dialog and Cancel stops.
        /// </summary>
        private async void ChooseAndAddFiles()
        {
            while (true)
            {
                try
                {
                    using (var dlg = new CommonOpenFileDialog()
                    {
                        EnsureFileExists = true,
                        EnsurePathExists = true,
                        Multiselect = true,
                        Title = "Wählen Sie die Datei(en) aus:",
                    })
                    {
                        dlg.Filters.Add(new CommonFileDialogFilter("Alle Dateien", "*.*"));

                        if (dlg.ShowDialog() == CommonFileDialogResult.Ok)
                        {
                            SetBusy("Datei(en) werden hinzugefügt...");

                            // The files are added on a worker thread, and the await resumes on the
                            // UI context, so Files is changed on the UI thread.
                            var newFiles = (await AddFilesAsync(dlg.FileNames)).ToArray();
                            foreach (var file in newFiles)
                                Files.Add((OnlineDirectoryEntryFile)file);
                            ClearBusy();
                        }
                        break;
                    }
                }
                catch (Exception ex)
                {
                    ClearBusy();
                    MsgResult result = Msg.Show(Strings.TopError, "Fehler beim Hinzufügen der Datei", "Es ist ein Fehler beim Hinzufügen der Datei(en) aufgetreten. Der folgende Fehlertext gibt evtl. Aufschluss über die Fehlerursache:", MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Cancel, ex);
                    if (result == MsgResult.Cancel)
                        break;
                }
            }
        }
        /// <summary>
        /// The paths are added one by one on a thread-pool thread. An exception on any path ends
        /// the loop and propagates through the await, and the entries already added for earlier
        /// paths are not returned.
        /// </summary>
        private async Task<List<DirectoryEntryFile>> AddFilesAsync(IEnumerable<string> FilePathNames)
        {
            return await Task.Run(() =>
            {
                var Files = new List<DirectoryEntryFile>();
                foreach (string PathName in FilePathNames)
                {
                    Files.Add(Library.DirectoryRootTreeNode.AddFile(PathName));
                }
                return Files;
            });
        }
        
        internal async void DropFilesAsync(IEnumerable<string> FileNames, TreeNode OverrideTreeNode = null)
        {
            // The busy state is set once, before the loop, so a Retry runs again on the same names
            // without setting it again.
            SetBusy("Datei(en) werden hinzugefügt...");
            while (true)
            {
                try
                {
                    var newFiles = (await AddFilesAsync(FileNames)).ToArray();
                    foreach (var file in newFiles)
                        Files.Add((OnlineDirectoryEntryFile)file);
                    ClearBusy();
                    break;
                }
                catch (Exception ex)
                {
                    ClearBusy();
                    MsgResult result = Msg.Show(Strings.TopError, "Fehler beim Hinzufügen der Datei(en)", "Es ist ein Fehler beim Hinzufügen der Datei(en) aufgetreten. Der folgende Fehlertext gibt evtl. Aufschluss über die Fehlerursache:", MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Cancel, ex);
                    if (result == MsgResult.Cancel)
                        break;
                }
            }
        }
        /// <summary>
        /// Copies the dragged entries into the root directory. Files get a free name by appending "
        /// - n" before the extension; other entries keep their name.
        /// </summary>
        internal void DropInternalFiles(IEnumerable<DirectoryEntry> DragDropList)
        {
            // ToList takes a snapshot first. Each element is cast to OnlineDirectoryEntryFile, so
            // other entry types throw.
            foreach (OnlineDirectoryEntryFile SourceEntry in DragDropList.ToList())
            {
                string filename = SourceEntry.Bezeichnung;

                if (SourceEntry.IsFile)
                {
                    // A name without a dot is numbered as a whole and keeps no extension.
                    int dot = filename.LastIndexOf('.');
                    string fname = dot < 0 ? filename : filename.Substring(0, dot);
                    string fext = dot < 0 ? "" : filename.Substring(dot);

                    int i = 0;
                    // Counts up until no file with the candidate name exists. If "Report.pdf" and
                    // "Report - 1.pdf" exist, i stops at 2.
                    while (Library.DirectoryRootTreeNode.GetFile((i > 0) ? $"{fname} - {i}{fext}" : filename, false) != null)
                        i++;
                    // With i = 0 this rebuilds the original name; with i = 2 it gives "Report -
                    // 2.pdf".
                    filename = fname + ((i > 0) ? $" - {i}" : "") + fext;
                }

                DirectoryEntry oNewNode = SourceEntry.Copy(Library.DirectoryRootTreeNode, null, filename);
                Files.Add((OnlineDirectoryEntryFile)oNewNode);

            }
        }


        protected override bool ChangeTrackingEnabled => false;

        /// <summary>
        /// Relies on the command predicate for a non-null SelectedItem, as do the other selection
        /// commands.
        /// </summary>
        private void OpenFile(string Parameter)
        {
            SelectedItem.Open();
        }

        private void AddFile(string Parameter)
        {
            ChooseAndAddFiles();
        }

        private void CreateDocument(string Parameter)
        {
            DocumentCreatorParameter p;
            // The preselected path is the root directory, and an ID is passed only when the root
            // is an online tree node; otherwise it is null.
            DocCreatorPreselectPathInfo preselectPath = new DocCreatorPreselectPathInfo(Library.DirectoryRootTreeNode?.Path, Library.DirectoryRootTreeNode?.IsOnlineTreeNode ?? false, Library.DirectoryRootTreeNode?.IsOnlineTreeNode == true ? Library.DirectoryRootTreeNode.ID : null);
            // A null parameter throws on ToString, and any value other than the three tags throws
            // in the default branch.
            switch (Parameter.ToString()) // Tags
            {
                case "EXCEL":
                    p= new DocumentCreatorParameter(DocumentCreatorStartMode.DirectCreateExcelDocument, preselectPath);
                    break;
                case "WORD":
                    p = new DocumentCreatorParameter(DocumentCreatorStartMode.DirectCreateWordDocument, preselectPath);
                    break;
                case "TEMPLATE":
                    p = new DocumentCreatorParameter(DocumentCreatorStartMode.None, preselectPath);
                    // Only the Bankkonto and Kostentraeger kinds set an initial reference type;
                    // every other kind leaves the wizard's default.
                    switch (Library.KategorieArt)
                    {
                        case InterneBibliotheksarten.Bankkonto:
                            p.InitalBezugsart = DocumentCreatorBezugsarten.Bankkonto;
                            break;
                        case InterneBibliotheksarten.Kostentraeger:
                            p.InitalBezugsart = DocumentCreatorBezugsarten.Kostentraeger;
                            break;
                    }
                    break;
                default:
                    throw new Exception("This command needs parameter EXCEL, WORD, TEMPLATE"); 
            }
            DocumentCreatorWizardWindow DocumentCreatorWizard = new DocumentCreatorWizardWindow(p);
            // The list is reloaded only when the wizard returns true; false and null both count as
            // cancelled.
            if (DocumentCreatorWizard.ShowDialog(false).GetValueOrDefault())
            {
                RefreshData();
            }
        }

        private void EditFile(string Parameter)
        {
            SelectedItem.Edit();
        }
        private void MailFile(string Parameter)
        {
            SelectedItem.Mail();
        }

        private void DeleteFile(string Parameter)
        {
            var oFile = SelectedItem;
            // The entry leaves the list only when Delete reports success.
            if (oFile.Delete())
                Files.Remove(oFile);
        }

        private void RenameFile(string Parameter)
        {
            string sNewName = SelectedItem.Bezeichnung;
            // The loop ends when the input dialog is cancelled. The entered text survives through
            // ref, so a retry shows the rejected name again.
            while (Input.Show("Datei umbennenen", "Geben Sie die neue Bezeichnung ein:", ref sNewName))
            {
                // The normalized name is accepted if it differs from the current name only in
                // case, or if no file of that name exists in the same parent directory. Otherwise
                // a warning offers Retry or Cancel.
                if (string.Equals(sNewName.AsFilenameName(), SelectedItem.Bezeichnung, StringComparison.OrdinalIgnoreCase)
                    || SelectedItem.ParentTreeNode.GetFile(sNewName.AsFilenameName(), false) == null)
                {
                    SelectedItem.Bezeichnung = sNewName.AsFilenameName();
                    break;
                }
                if (Msg.Show("Umbenennen", "Dateiname existiert bereits", "Die Dateinamen in einem Verzeichnis müssen eindeutig sein. Korrigieren Sie die Bezeichnung und versuchen Sie es erneut.", MsgButtons.RetryCancel, MsgIcons.Warning, MsgResult.Cancel) == MsgResult.Cancel)
                    break;
            }
        }

        public bool IsInitialized
        {
            get => _IsInitialized;
            set
            {
                _IsInitialized = value;
                Changed(nameof(IsInitialized));
            }
        }

        /// <summary>
        /// Shows a fixed-size edit dialog with no padding, whose content is this view model drawn
        /// with FilePropertiesTemplate.
        /// </summary>
        private void ShowFileDetails(string Parameter)
        {
            var oSettings = Dialog.Settings;
            oSettings.ResizeMode = ResizeMode.NoResize;
            oSettings.Padding = new Thickness(0);
            Dialog.ShowEditDialog("Eigenschaften",
                new ContentControl() { ContentTemplate = FilePropertiesTemplate, Content = this},
                null, null, false);
        }
        public DataTemplate FilePropertiesTemplate { get; set; }
    }
}

/*
 * Creates file entries for a files field when a new item is added in an editor, with the
 * attribute's Type choosing the source. For FileSourceLibrary the user picks an existing library
 * file; for FileSourceLocalFileSystem the user picks a local file, which is uploaded into a folder
 * for the current page and field. The document library and the two folders are created lazily and
 * cached in the attribute instance, so later uploads reuse them. Library files are turned into
 * FileToolEntry values that carry their ID, name and description.
 */
using evrilix.Reporting;
using seltania.controlsWPF;
using Raldero.Infrastructure.Extensions;
using Raldero.Types.Enums;
using Priletra.life.Classes.Collections;
using Priletra.life.Controls;
using Priletra.life.Design;
using Priletra.life.Enumerations;
using Priletra.life.Managers.FileSystem;
using Priletra.life.Providers.Repository;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Interop;
using System.Xml.Serialization;
using static Priletra.common.MainClass;

namespace Priletra.life.Configurator.Tools {
    [Serializable]
    public class FileEntryCollection : ObservableCollection<FileToolEntry> {
        public override string ToString() {
            // The three strings cover no documents, one document and several documents, chosen by
            // Count.
            return this.Count.SelectCase("keine Dokumente", "ein Dokument", "{} Dokumente");
        }
    }
    public class FileEntryInstanceInitializerAttribute : DevExpress.Mvvm.DataAnnotations.NewItemInstanceInitializerAttribute {
        OnlineDokumentenBibliothek? Library;
        TreeNode PageFolder;
        TreeNode FieldFolder;
        public FileEntryInstanceInitializerAttribute(Type Type, string Name) : base(Type, Name) { }
        /// <summary>
        /// Returns null when Type matches neither source or when the local file dialog is
        /// cancelled.
        /// </summary>
        public override object CreateInstance() {
            FileToolEntry? Entry = null;
            if (Type == typeof(FileSourceLibrary)) {
                Entry = new FileToolEntry();
                // The entry exists before the dialog opens, so if no library file comes back an
                // unfilled entry is still returned.
                if (Dialog.ShowFileDialog() is OnlineDirectoryEntryFile intfile)
                    CreateFileEntry(Entry, intfile);
            } else if (Type == typeof(FileSourceLocalFileSystem)) {
                InitializeLibrary();
                var dlg = new Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog() {
                    Title = "Dokument hinzufügen",
                    Multiselect = false,
                    EnsureFileExists = true,
                    EnsurePathExists = true,
                    InitialDirectory = FileSystemManager.EnsurePath(App.Settings.LastOpenFilePath, Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments))
                };
                using (dlg) {
                    // The library supplies the allowed file types as one pipe-separated filter
                    // string.
                    AddCommonDialogFilters(dlg, Library.GetDialogFilter("Alle erlaubten Dateitypen", "Alle Dateien"));
                    if (dlg.ShowDialog() == Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogResult.Ok) {
                        App.Settings.LastOpenFolderPath = new System.IO.FileInfo(dlg.FileName).DirectoryName;
                        Entry = CreateFile(dlg.FileName);
                    }
                }
            }
            return Entry;
        }
        static void AddCommonDialogFilters(Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog dlg, string filter) {
            if (string.IsNullOrWhiteSpace(filter)) return;
            var entries = filter.Split('|');
            // Entries are read as name and pattern pairs, and a trailing unpaired entry is
            // dropped: "Docs|*.pdf|Extra" adds only the Docs filter.
            for (int i = 0; i + 1 < entries.Length; i += 2)
                dlg.Filters.Add(new Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogFilter(entries[i], entries[i + 1]));
        }
        FileToolEntry CreateFileEntry(OnlineDirectoryEntryFile? internalFile, int FileID = 0) => CreateFileEntry(null, internalFile, FileID);
        /// <summary>
        /// A null file produces a placeholder that keeps the requested FileID and describes the
        /// reference as broken, so a missing library file still shows up as an entry.
        /// </summary>
        FileToolEntry CreateFileEntry(FileToolEntry? Entry, OnlineDirectoryEntryFile? internalFile, int FileID = 0) {
            if (Entry == null) Entry = new FileToolEntry();
            if (internalFile == null) {
                Entry.ID = FileID;
                Entry.Name = "Defekter Dateibezug";
                Entry.Description = $"Die Datei mit der ID {FileID} wurde in der Bibliothek nicht gefunden.";
            } else {
                Entry.ID = internalFile.ID!.Value;
                Entry.Name = internalFile.Bezeichnung;
                Entry.Description = internalFile.Beschreibung;
            }
            return Entry;
        }
        FileToolEntry CreateFile(string Filename) {
            // Folders must be resolved before the upload, because the file is added to
            // FieldFolder.
            InitializeFolders();
            Log.Info("PageConfig: File add in design mode started. Filename: " + Filename);
            var info = new System.IO.FileInfo(Filename);
            // The document type is found from the file extension, and its First value is used for
            // the upload.
            var DokTypeIDs = Library.GetDokumententypId(info.Extension);
            DirectoryEntryFile internalFile = FieldFolder!.AddFile(Filename, DokTypeIDs.First);
            return CreateFileEntry(internalFile as OnlineDirectoryEntryFile);
        }
        /// <summary>
        /// The library is created only once per attribute instance and is then reused.
        /// </summary>
        void InitializeLibrary() {
            if (Library == null)
                Library = new("CustomPage", MainModule.DbConnectionString, "[intern] PageConfig_(Eigene Seiten)", InterneBibliotheksarten.CustomPage);
        }
        /// <summary>
        /// The folders are only set when the configurator's current tool is a FilesTool; otherwise
        /// earlier values stay. The page's TableID names the page folder and the field's internal
        /// name names the subfolder below it.
        /// </summary>
        void InitializeFolders() {
            InitializeLibrary();
            var CurrentFilesTool = MainModule.GetNavigator().GetPage<ConfiguratorPage>().CurrentTool as FilesTool;
            if (CurrentFilesTool != null) {
                PageFolder = Library!.DirectoryRootTreeNode.GetOrCreateChildDirectory(CurrentFilesTool.AssociatedPage.TableID);
                FieldFolder = PageFolder.GetOrCreateChildDirectory(CurrentFilesTool.InternalFieldName);
            }
        }
    }
    /// <summary>
    /// Empty subclass used only as a Type value to choose the library source in CreateInstance.
    /// </summary>
    public class FileSourceLibrary : FileToolEntry {
        public FileSourceLibrary() : base() { }
    }
    /// <summary>
    /// Empty subclass used only as a Type value to choose the local file upload in CreateInstance.
    /// </summary>
    public class FileSourceLocalFileSystem : FileToolEntry {
        public FileSourceLocalFileSystem() : base() { }
    }
}

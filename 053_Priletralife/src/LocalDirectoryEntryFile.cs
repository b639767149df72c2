/*
 * Represents a file on the local disk as a directory entry. It caches the file's name, extension,
 * size and timestamps, and asks the library for a document type id, an icon resource key and a
 * type label based on the extension. Open, Edit, Print, Mail and OpenAs each start a named STA
 * thread and return true at once, so the shell launch and any message box run off the caller's
 * thread. ToStream reads the file into a cached MemoryStream, and Save writes that cache back to
 * disk. Every write first clears the read-only attribute, writes the file and then sets the
 * attribute again.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Media.Effects;
using NLog;
using seltania.controlsWPF;
using Raldero.Components;
using Raldero.Components.Dialogs;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;

namespace Priletra.life
{
    /// <summary>
    /// Local variant of DirectoryEntryFile: the user, link and online-only members return fixed
    /// values or throw NotSupportedException instead of consulting a server.
    /// </summary>
    internal class LocalDirectoryEntryFile : DirectoryEntryFile
    {
        private TreeNode Parent;
        private string _FullPath;
        private string FilenameExt;
        private string Filename;
        private DateTime _Created;
        private DateTime _Changed;
        private DateTime _Checked;
        private DokumentenBibliothek _Bibliothek;
        /// <summary>
        /// Guarded by opened_sync. Null means no program was launched from here, -1 means a launch
        /// is being started, and any other value is the id of the process still showing the file;
        /// it returns to null when that process exits or the launch fails.
        /// </summary>
        private int? opened;
        private readonly object opened_sync = new object();
        private long _size;
        /// <summary>
        /// Filled by ToStream unless OnlyRead is set. Save writes it out and sets it back to null,
        /// so a second Save without another ToStream returns false.
        /// </summary>
        private MemoryStream? Data;
        private string _Typ;
        private int _TypId;
        private string? _TypIconText;
        private DataTemplate? _TypIcon;
        /// <summary>
        /// Returned by TypIcon as the last fallback when no template has been resolved for this
        /// entry.
        /// </summary>
        private static readonly DataTemplate _Unbekannt;

        public override string FullPath
        {
            get => _FullPath;
            // Splits the path into name and extension, e.g. "C:\docs\report.pdf" gives Filename
            // "report" and FilenameExt ".pdf".
            set
            {
                _FullPath = value;
                Filename = Path.GetFileNameWithoutExtension(_FullPath);
                FilenameExt = Path.GetExtension(_FullPath);
            }
        }
        public override string Beschreibung { get => "Lokale Datei"; set { } }
        [Obsolete("Nur wegen WPF-Binding-Errors")]
        public Dokumente File { get; set; }
        [Obsolete("Nur wegen WPF-Binding-Errors")]
        public IEnumerable<string> Tags { get; private set; }
        [Obsolete("Nur wegen WPF-Binding-Errors")]
        public DokumenteMeta LastMeta { get; set; }

        /// <summary>
        /// The Filename argument overwrites the name and extension that the FullPath setter
        /// derived, so the displayed name can differ from the file on disk. Without a library,
        /// TypId stays 0 and _TypIconText stays null, which leaves TypIcon on its fallback path.
        /// </summary>
        public LocalDirectoryEntryFile(string FullPath,  string Filename, TreeNode Parent, DokumentenBibliothek Bibliothek)
        {
            this.Parent = Parent;
            _Bibliothek = Bibliothek;
            this.FullPath = FullPath;
            this.Filename = Path.GetFileNameWithoutExtension(Filename);
            FilenameExt = Path.GetExtension(Filename);
            if (Bibliothek != null)
            {
                // X carries the type id in First, an optional DokumentIcons value in Second and
                // the type label in Third; a null Second maps to the FileTyp_Unbekannt key.
                var X = Bibliothek?.GetDokumententypId(FilenameExt);
                this.TypId = X.First;
                _TypIconText = X.Second is null ? DokumentenBibliothek.DokumentIcons.FileTyp_Unbekannt.ToString() : ((DokumentenBibliothek.DokumentIcons)X.Second).ToString();
                this.Typ = X.Third;
            }
            // Signals TypIcon after the type data is set so bindings ask for the icon again.
            PropChanged(nameof(TypIcon));
            // FileInfo.Length throws FileNotFoundException when the path does not exist, so
            // construction needs an existing file.
            FileInfo FI = new FileInfo(FullPath);
            _size = FI.Length;
            _Created = FI.CreationTime;
            _Changed = FI.LastWriteTime;
            _Checked = FI.LastAccessTime;
        }
        public override DokumentenBibliothek? Bibliothek { get => _Bibliothek; }

        /// <summary>
        /// Copies the file to the path given as argument and opens that copy in the shell. An
        /// existing destination with equal length and CRC32 is reused without copying. A differing
        /// one is deleted and copied again. If the delete fails, the user is asked whether to open
        /// the existing file anyway, and No ends the method.
        /// </summary>
        private void OpenFileAs(object? PathObj)
        {
            var destPath = PathObj?.ToString() ?? String.Empty;
            var destFolder = Path.GetDirectoryName(destPath);
            if (!Directory.Exists(destFolder)) Directory.CreateDirectory(destFolder);
            
            if (System.IO.File.Exists(destPath))
            {
                // Lengths are compared first, so CRC32 of both files is computed only when the
                // sizes match, thanks to short-circuit evaluation.
                if ( 
                    new FileInfo(destPath).Length != new FileInfo(FullPath).Length
                    || MainModule.CRC32.Instance.GetCrc32(destPath) != MainModule.CRC32.Instance.GetCrc32(FullPath)
                )
                {
                    try
                    {
                        System.IO.File.Delete(destPath);
                    }
                    catch (Exception ex)
                    {
                        if (Msg.ShowThreadWait("Datei öffnen", "Fehler beim Öffnen", $@"Es gab einen Fehler beim Öffnen der Datei '{destPath}'. Eine Datei mit diesem Namen und anderem Inhalt existiert schon und kann nicht überschrieben werden.<br />Soll diese Datei (möglicherweise ältere Version oder ganz andere Datei) stattdessen geöffnet werden?", MsgButtons.YesNo, MsgIcons.Warning, MsgResult.No, ex) == MsgResult.No) return;
                    }
                }
            }
            // Copies only when the destination is missing or was just deleted. After a failed
            // delete answered with Yes, the old file is opened unchanged.
            if (!System.IO.File.Exists(destPath)) System.IO.File.Copy(FullPath, destPath);
            Log.Info($"LocalLib: Öffne Datei: {destPath}");
            try
            {
                // With UseShellExecute the program registered for the extension is started; when
                // there is none the exception leads to the message below.
                Process.Start(new ProcessStartInfo(destPath) { UseShellExecute = true });
            }
            catch (Exception)
            {
                Msg.ShowThread("Datei öffnen", "Standardprogramm fehlt", $"Es wurde kein Standardprogramm zum Öffnen der Datei \"{Bezeichnung}\" gefunden.");
            }
        }

        /// <summary>
        /// Under the lock, the first call sets the marker -1 and continues, and a call during a
        /// pending launch returns. When a process id is recorded, that window is activated and the
        /// file is then started again.
        /// </summary>
        private void OpenFile()
        {
            Process? proc;
            lock (opened_sync)
            {
                if (!opened.HasValue) opened = -1;
                else if (opened == -1) return;
                else Raldero.Components.SystemUtils.Windows.AppActivate(opened.Value);
            }
            Log.Info($"LocalLib: Öffne Datei: {FullPath}");
            try
            {
                proc = Process.Start(new ProcessStartInfo(FullPath) { UseShellExecute = true });
            }
            catch (Exception)
            {
                opened = null;
                Msg.ShowThread("Datei öffnen", "Standardprogramm fehlt", $"Es wurde kein Standardprogramm zum Öffnen der Datei \"{Bezeichnung}\" gefunden.");
                return;
            }
            // Process.Start can return null when the shell hands the file to a program that is
            // already running; opened is then reset at once instead of holding an id.
            if (proc is not null)
            {
                opened = proc.Id;
                // Blocks this background thread until the viewer exits, so opened keeps the
                // process id for the whole viewing time.
                proc.WaitForExit();
            }
            opened = null;
        }
        /// <summary>
        /// Clears the read-only attribute that Save and FillWithStream leave on the file, so the
        /// started program can save. When a process id is recorded, it only clears the attribute
        /// and activates that window without starting another program.
        /// </summary>
        private void EditFile()
        {
            Process? proc;
            lock (opened_sync)
            {
                if (!opened.HasValue || opened == -1)
                {
                    System.IO.File.SetAttributes(FullPath, FileAttributes.Normal);
                    opened = -1;
                }
                else if (opened == -1) return;
                else
                {
                    System.IO.File.SetAttributes(FullPath, FileAttributes.Normal);
                    Raldero.Components.SystemUtils.Windows.AppActivate(opened.Value);
                    return;
                }
            }
            Log.Info($"LocalLib: Bearbeite Datei: {FullPath}");
            try
            {
                proc = Process.Start(new ProcessStartInfo(FullPath) { UseShellExecute = true });
            }
            catch (Exception)
            {
                opened = null;
                Msg.ShowThread("Datei bearbeiten", "Standardprogramm fehlt", $"Es wurde kein Standardprogramm zum Bearbeiten der Datei \"{Bezeichnung}\" gefunden.");
                return;
            }
            if (proc is not null)
            {
                opened = proc.Id;
                proc.WaitForExit();
            }
            opened = null;
        }

        public override bool Edit()
        {
            Thread thread = new Thread(EditFile);
            thread.SetApartmentState(ApartmentState.STA);
            thread.Name = "Priletra.life.LocalDirectoryEntryFile.EditFile";
            thread.Start();
            // Read right after the thread starts, so it holds the length at that moment, not the
            // length after the editor saved.
            _size = new FileInfo(FullPath).Length;
            return true;
        }

        /// <summary>
        /// Built from the name passed to the constructor or MovedTo, which may differ from the file
        /// name on disk.
        /// </summary>
        protected override string getBezeichnung => Filename + FilenameExt;

        public override string internBezeichnung => Filename + FilenameExt;

        public override bool Open()
        {
            Thread thread = new Thread(OpenFile);
            thread.SetApartmentState(ApartmentState.STA);
            thread.Name = "Priletra.life.LocalDirectoryEntryFile.Open";
            thread.Start();
            return true;
        }
        /// <summary>
        /// The combined destination path travels as the thread start argument, which is why
        /// OpenFileAs takes an object.
        /// </summary>
        public override bool OpenAs(string Folder, string filename)
        {
            Thread thread = new Thread(OpenFileAs);
            thread.SetApartmentState(ApartmentState.STA);
            thread.Name = "Priletra.life.LocalDirectoryEntryFile.OpenAs";
            thread.Start(Path.Combine(Folder, filename));
            return true;
        }

        /// <summary>
        /// Starts the shell "print" verb for the file and does not wait for the process.
        /// </summary>
        private void PrintFile()
        {
            Process process = new Process();
            process.StartInfo.CreateNoWindow = false;
            process.StartInfo.Verb = "print";
            process.StartInfo.FileName = FullPath;
            process.StartInfo.UseShellExecute = true;
            try
            {
                Log.Info($"LocalLib: Drucke Datei: {FullPath}");
                process.Start();
            }
            catch (Exception)
            {
                Msg.ShowThread("Datei drucken", "Standardprogramm fehlt", $"Es wurde kein Standardprogramm zum Drucken der Datei \"{Bezeichnung}\" gefunden.");
            }
        }

        public override bool Print()
        {
            Thread thread = new Thread(PrintFile);
            thread.SetApartmentState(ApartmentState.STA);
            thread.Name = "Priletra.life.LocalDirectoryEntryFile.Print";
            thread.Start();
            return true;
        }

        /// <summary>
        /// Attaches the file by full path, uses the display name as subject and opens the mail
        /// dialog; any exception shows the missing mail program message.
        /// </summary>
        private void MailFile()
        {
            try
            {
                Priletra.life.DirectoryEntryFile.MAPI mapimail = new Priletra.life.DirectoryEntryFile.MAPI();
                mapimail.AddAttachment(this.FullPath);
                mapimail.SendMailPopup(this.Bezeichnung, "siehe Anhang");
            }
            catch (Exception)
            {
                Msg.ShowThread("Datei drucken", "Standard Mailprogramm fehlt", "Es wurde keine Standard-Software für E-Mails gefunden.");
            }
        }
        public override bool Mail()
        {
            Thread thread = new Thread(MailFile);
            thread.SetApartmentState(ApartmentState.STA);
            thread.Name = "Priletra.life.LocalDirectoryEntryFile.Mail";
            thread.Start();
            return true;
        }

        public override TreeNode ParentTreeNode => Parent;

        /// <summary>
        /// Returns false when ToStream has not cached data since the last Save. The cache is
        /// detached before writing, so it is gone even if the write throws.
        /// </summary>
        public override bool Save(bool OverrideVersion = false)
        {
            if (Data != null)
            {
                try
                {
                    System.IO.File.SetAttributes(FullPath, FileAttributes.Normal);
                }
                catch (Exception) { }
                var tmpData = this.Data;
                this.Data = null;
                // FileMode.Create truncates an existing file, so no bytes of the old content
                // remain after a shorter write.
                FileStream FS = new FileStream(FullPath, FileMode.Create);
                // The cached stream is rewound first, so the whole content is written even when a
                // caller moved the position.
                tmpData.Position = 0;
                tmpData.CopyTo(FS);
                FS.Close();
                try
                {
                    System.IO.File.SetAttributes(FullPath, FileAttributes.ReadOnly);
                }
                catch (Exception) { }
                // Size comes from the written cache, not from a fresh FileInfo.
                _size = tmpData.Length;
                return true;
            }
            return false;
        }

        public override long? Size => _size;

        /// <summary>
        /// Reads from disk when nothing is cached, when UpdateFirst is true (the default) or when
        /// OnlyRead is set. With OnlyRead a new stream is returned and Data stays as it was.
        /// Otherwise the new stream replaces the cache, so default calls always reflect the disk.
        /// </summary>
        public override MemoryStream ToStream(bool UpdateFirst = true, bool OnlyRead = false, bool CacheInRAM = true)
        {
            
            if (Data is null || UpdateFirst || OnlyRead)
            {
                var ms = new MemoryStream();
                try
                {
                    System.IO.File.SetAttributes(FullPath, FileAttributes.Normal);
                }
                catch (Exception) { }
                // FileShare.ReadWrite lets the read succeed while an editor started by EditFile
                // keeps the file open for writing.
                var FS = new FileStream(FullPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                FS.CopyTo(ms);
                ms.Position = 0;
                FS.Close();
                try
                {
                    System.IO.File.SetAttributes(FullPath, FileAttributes.ReadOnly);
                }
                catch (Exception) { }
                if (OnlyRead) return ms;
                Data = ms;
            }
            // Callers share this same cached instance, so it is rewound on every return.
            Data.Position = 0;
            return Data;
        }

        public override string TypBezeichnung => _Typ;
        public string Typ
        {
            set
            {
                // Applies only to labels containing "[intern]" that end in a parenthesised group.
                // E.g. "[intern] Vertrag (PDF)": the second pattern finds "PDF)", and dropping the
                // last character leaves "PDF". Other labels are kept whole.
                if (System.Text.RegularExpressions.Regex.IsMatch(value, @"\[intern\].*\([^\(]*(\([^\(]*\)[^\(]*)*\)$"))
                {
                    var Match = System.Text.RegularExpressions.Regex.Match(value, @"[^\(]*(\([^\(]*\)[^\(]*)*\)$");
                    _Typ = Match.Value.Substring(0, Match.Value.Length - 1);
                }
                else
                {
                    _Typ = value;
                }
                PropChanged(nameof(TypBezeichnung));
            }
        }
        public override int TypId { get => _TypId; set => _TypId = value; }
        public override DataTemplate TypIcon
        {
            get
            {
                // Resolves the icon lazily from the main window's resources and keeps it after the
                // first success. In WPF, FindResource throws when the key is missing.
                if (_TypIcon is null && System.Windows.Application.Current.MainWindow is not null && _TypIconText is not null)
                {
                    object? tmp = ((FrameworkElement)System.Windows.Application.Current.MainWindow).FindResource(_TypIconText);
                    if (tmp is not null && tmp is System.Windows.DataTemplate)
                    {
                        _TypIcon = (System.Windows.DataTemplate)tmp;
                    }
                }
                if (_TypIcon is null)
                {

                    // On this path the unknown-type template is stored in _TypIcon, so later calls
                    // take the cached value.
                    if (_Unbekannt is null)
                    {
                        var tmp = System.Windows.Application.Current?.MainWindow?.FindResource(DokumentenBibliothek.DokumentIcons.FileTyp_Unbekannt.ToString());
                        if (tmp is System.Windows.DataTemplate tmpIcon) _TypIcon = tmpIcon;
                    }

                    return _TypIcon ?? _Unbekannt;
                }
                return _TypIcon;
            }
        }

        public override DateTime? Changed => _Changed;

        public override DateTime? Created => _Created;

        public override DateTime? Checked => _Checked;

        public override BibliothekFileStatus? Status => BibliothekFileStatus.Local;

        /// <summary>
        /// Copies from the stream's current position, while _size takes the full Stream.Length. The
        /// Data cache is left untouched, so a later ToStream without UpdateFirst can return older
        /// content.
        /// </summary>
        public override bool FillWithStream(Stream Stream, int? crc = null, int? version = null)
        {
            try
            {
                System.IO.File.SetAttributes(FullPath, FileAttributes.Normal);
            }
            catch (Exception) { }
            _size = Stream.Length;
            FileStream FS = new FileStream(FullPath, FileMode.Create);
            Stream.CopyTo(FS);
            FS.Close();
            try
            {
                System.IO.File.SetAttributes(FullPath, FileAttributes.ReadOnly);
            }
            catch (Exception) { }
            return true;
        }
        public override bool OverrideWithStream(MemoryStream Stream)
        {
            return this.FillWithStream(Stream);
        }

        /// <summary>
        /// Rebinds the entry after a move and reloads type data and file times just as the
        /// constructor does. Unlike the constructor, it calls Bibliothek without a null check, so
        /// it needs a library.
        /// </summary>
        public void MovedTo(string FullPath, string Filename, TreeNode Parent, DokumentenBibliothek Bibliothek)
        {
            this.Parent = Parent;
            _Bibliothek = Bibliothek;
            this.FullPath = FullPath;
            this.Filename = Path.GetFileNameWithoutExtension(Filename);
            FilenameExt = Path.GetExtension(Filename);
            var X = Bibliothek.GetDokumententypId(FilenameExt);
            this.TypId = X.First;
            _TypIconText = X.Second == null ? DokumentenBibliothek.DokumentIcons.FileTyp_Unbekannt.ToString() : ((DokumentenBibliothek.DokumentIcons)X.Second).ToString();
            this.Typ = X.Third;
            PropChanged(nameof(TypIcon));
            FileInfo FI = new FileInfo(FullPath);
            _size = FI.Length;
            _Created = FI.CreationTime;
            _Changed = FI.LastWriteTime;
            _Checked = FI.LastAccessTime;
        }

        /// <summary>
        /// Creator, editor and check-out user exist only in online mode, so fixed text is shown
        /// instead.
        /// </summary>
        public override string CreatedUser => "Nur im OnlineModus möglich";
        public override string ChangedUser => "Nur im OnlineModus möglich";
        public override string CheckedUser => "Nur im OnlineModus möglich";
        protected override long? GetLinkId => null;
        /// <summary>
        /// Local files have no document link. The getters report none, and both setters throw
        /// NotSupportedException.
        /// </summary>
        protected override void SetLinkId(long? id) { throw new NotSupportedException(); }
        protected override DocumentLinkType GetLinkType => DocumentLinkType.None;
        protected override void SetLinkType(DocumentLinkType type) { throw new NotSupportedException(); }
        public override bool IsMultiReferenceDocVisible => false;
    }
}

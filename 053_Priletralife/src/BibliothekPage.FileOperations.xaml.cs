/*
 * Implements the file grid of the library page: keyboard type-ahead search, opening, editing,
 * printing and mailing the selected files, and adding and deleting entries on background workers.
 * Type-ahead builds up ViewModel.SearchFile and moves the current item to the next row matching
 * it, while the ClearSearchFile timer empties the text after a pause. InitializeAllowedExtensions
 * fills AllowedExtensions and FileFilter, and AddFilesDo uses both for the file dialog and for
 * checking the chosen files. AddFiles and DeleteFiles run as DoWork handlers. Their completion
 * handlers clear the busy state and refresh the grid through FilesGridUpdate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.RichEdit;
using Microsoft.WindowsAPICodePack.Dialogs;
using Priletra.life.Identity;
using Priletra.life.Services;
using Raldero.Components;
using Raldero.Components.Dialogs;
using Raldero.Components.GridControl;
using Priletra.life;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Files;
using Priletra.life.Library;
using Priletra.life.Reporting;
using Priletra.life.TGui;
using Priletra.life.Types;
using Raldero.Components.Threading;
using SWD = System.Windows.Documents;
using Priletra.life.Navigation;
using R = Priletra.life.Resources;
using Q = Priletra.life.data;
using Page = Priletra.life.TGui;
using Priletra.life.Connect;
using seltania_Syslib;
using Priletra.life.Layout;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für BibliothekPage.xaml
    /// </summary>
    public partial class BibliothekPage : BasePage
    {
        #region FilesGrid Event Handler

        /// <summary>
        /// Acts only while keyboard focus is on a row of FileList. Any key that is not a search key
        /// returns early and is left to the grid.
        /// </summary>
        private void FileList_KeyDown(object sender, KeyEventArgs e)
        {
            if (FileList == null || !FileList.IsKeyboardFocusWithin || !(Keyboard.FocusedElement is RowControl)) return;
            var key = e.Key.ToString();
            // Maps list index to row handle to visible index, so SearchPos follows the grid's
            // current sorting and filtering rather than the order of ViewModel.Directory.
            var SearchPos = FileList.GetRowVisibleIndexByHandle(FileList.GetRowHandleByListIndex(ViewModel.Directory.IndexOf(ViewModel.CurrentItem)));
            // Key names of length one are the letter keys. They are lowercased because every
            // comparison below runs against the lowercased Bezeichnung.
            if (key.Length == 1)
            {
                ViewModel.SearchFile += key.ToLower();
            }
            else if (key.StartsWith("NumPad") || (key.Length == 2 && key.StartsWith("D")))
            {
                // Digit keys are named "D0".."D9" or "NumPad0".."NumPad9", so the last character
                // is the digit. With Shift, the top-row keys map to the symbols of a German
                // layout, for example Shift+3 gives "§". D2, D7 and the numpad keys fall back to
                // the digit.
                if (Keyboard.IsKeyDown(Key.RightShift) || Keyboard.IsKeyDown(Key.LeftShift))
                {
                    switch (e.Key)
                    {
                        case Key.D1: ViewModel.SearchFile += "!"; break;
                        case Key.D3: ViewModel.SearchFile += "§"; break;
                        case Key.D4: ViewModel.SearchFile += "$"; break;
                        case Key.D5: ViewModel.SearchFile += "%"; break;
                        case Key.D6: ViewModel.SearchFile += "&"; break;
                        case Key.D8: ViewModel.SearchFile += "("; break;
                        case Key.D9: ViewModel.SearchFile += ")"; break;
                        case Key.D0: ViewModel.SearchFile += "="; break;
                        default: ViewModel.SearchFile += key.Last(); break;
                    }
                }
                else
                {
                    ViewModel.SearchFile += key.Last();
                }
            }
            else if (e.Key == Key.Back)
            {
                // Backspace on an empty search is swallowed without touching the timer.
                if (String.IsNullOrWhiteSpace(ViewModel.SearchFile)) { e.Handled = true; return; }
                ViewModel.SearchFile = ViewModel.SearchFile.Substring(0, ViewModel.SearchFile.Length - 1);
            }
            else if (e.Key == Key.Space)
            {
                // Space, minus, plus, comma, period and Tab only extend a search already in
                // progress. With no search text, they are marked handled and dropped, so a search
                // never starts with one of them.
                if (String.IsNullOrWhiteSpace(ViewModel.SearchFile)) { e.Handled = true; return; }
                ViewModel.SearchFile += " ";
            }
            else if (e.Key == Key.OemMinus || e.Key == Key.Subtract)
            {
                if (String.IsNullOrWhiteSpace(ViewModel.SearchFile)) { e.Handled = true; return; }
                ViewModel.SearchFile += (Keyboard.IsKeyDown(Key.RightShift) || Keyboard.IsKeyDown(Key.LeftShift)) ? "_" : "-";
            }
            else if (e.Key == Key.OemPlus || e.Key == Key.Add)
            {
                if (String.IsNullOrWhiteSpace(ViewModel.SearchFile)) { e.Handled = true; return; }
                ViewModel.SearchFile += "+";
            }
            else if (e.Key == Key.Decimal || e.Key == Key.OemComma)
            {
                if (String.IsNullOrWhiteSpace(ViewModel.SearchFile)) { e.Handled = true; return; }
                ViewModel.SearchFile += (Keyboard.IsKeyDown(Key.RightShift) || Keyboard.IsKeyDown(Key.LeftShift)) ? ";" : ",";
            }
            else if (e.Key == Key.OemPeriod)
            {
                if (String.IsNullOrWhiteSpace(ViewModel.SearchFile)) { e.Handled = true; return; }
                ViewModel.SearchFile += ".";
            }
            else if (e.Key == Key.Tab)
            {
                // Tab appends nothing. With active search text, it only reruns the lookup and
                // restarts the clear timer below.
                if (String.IsNullOrWhiteSpace(ViewModel.SearchFile)) { e.Handled = true; return; }
            }
            else return; // Wenn keine Suchtaste, alles sofort verlassen

            // Verzögertes Löschen der Autosuchstring
            ClearSearchFile.Cancel();

            // Rotates the visible rows so the search starts at the row after the current one and
            // wraps around. For example, with 5 rows and SearchPos 2, the order becomes rows 3, 4,
            // 0, 1, 2, with the current row last.
            var currDirectory = Enumerable.Range(0, FileList.VisibleRowCount).Select(x => new { Index = (x - (SearchPos + 1) + FileList.VisibleRowCount) % FileList.VisibleRowCount, RowData = (DirectoryEntry)FileList.GetRow(FileList.GetRowHandleByVisibleIndex(x)) }).OrderBy(x => x.Index).Select(x => x.RowData).ToArray(); // immer von "Aktuell+1" aus vorwärts zu suchen
            // A new target is sought when the current item no longer starts with the search text,
            // or when the last two typed characters are equal and no row matches. While the
            // current item still matches, the selection stays and only the timer restarts.
            if (!ViewModel.CurrentItem.Bezeichnung.ToLower().StartsWith(ViewModel.SearchFile) ||
                (ViewModel.SearchFile.Length >= 2 && ViewModel.SearchFile[ViewModel.SearchFile.Length - 2] == ViewModel.SearchFile[ViewModel.SearchFile.Length - 1] &&
                 !currDirectory.Any(x => x.Bezeichnung.ToLower().StartsWith(ViewModel.SearchFile))))
            {
                // The first hit in rotated order is the next match after the current row.
                var item = currDirectory.Where(r => r.Bezeichnung.ToLower().StartsWith(ViewModel.SearchFile)).FirstOrDefault();
                // Repeating a letter cycles through matches. For example, with rows "Bau" and
                // "Berg", the current row "Bau" and the text "b", pressing B again gives "bb".
                // That finds nothing, so the text drops back to "b" and the search from the next
                // row selects "Berg".
                if (item == null && ViewModel.SearchFile.Length >= 2 && ViewModel.SearchFile[ViewModel.SearchFile.Length - 2] == ViewModel.SearchFile[ViewModel.SearchFile.Length - 1])
                {
                    ViewModel.SearchFile = ViewModel.SearchFile.Substring(0, ViewModel.SearchFile.Length - 1);
                    item = currDirectory.Where(r => r.Bezeichnung.ToLower().StartsWith(ViewModel.SearchFile)).FirstOrDefault();
                }
                // As a last attempt, the search starts over with only the last typed character.
                // SearchFile is replaced only when that attempt finds a row.
                if (item == null)
                {
                    var NewSearchFile = ViewModel.SearchFile.Substring(ViewModel.SearchFile.Length - 1, 1);
                    item = currDirectory.Where(r => r.Bezeichnung.ToLower().StartsWith(NewSearchFile)).FirstOrDefault();
                    if (item != null)
                    {
                        ViewModel.SearchFile = NewSearchFile;
                    }
                }
                // Restarts the delayed clearing that was cancelled before the lookup, so the text
                // expires after a pause in typing.
                ClearSearchFile.Start();
                // The found row replaces the whole selection and is scrolled into view.
                if (item != null)
                {
                    ViewModel.SelectedItems.Clear();
                    ViewModel.SetCurrentItem(item);
                    FileList.View.ScrollIntoView(ViewModel.CurrentItem);
                }
            }
            else ClearSearchFile.Start();
            // Every search key that reaches this point is consumed, so the grid does not also act
            // on it.
            e.Handled = true;
        }

        /// <summary>
        /// When the active row moves to one that does not start with the search text, for example
        /// by mouse or arrow keys, ClearSearchFile is started with 0.
        /// </summary>
        private void FileList_ActiveRowChanged(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.NewItem != null && !String.IsNullOrWhiteSpace(ViewModel.SearchFile) && !((DirectoryEntry)e.NewItem).Bezeichnung.ToLower().StartsWith(ViewModel.SearchFile))
            {
                ClearSearchFile.Start(0);
            }
        }

        #endregion

        /// <summary>
        /// Gibt, beim letzten Aufruf von LeaveDo, die in der DirectoryEntryView selektierte DirectoryEntry Instanz zurück.
        /// </summary>
        /// <returns>Wenn nichts ausgewählt ist, wird (default)Null zurückgegeben, ansonsten die DirectoryEntry Instanz.</returns>
        public override object GetReturnValue()
        {
            // An item in the file list takes precedence over the selected tree node.
            var obj = ViewModel.CurrentItem ?? (object)ViewModel.CurrentTreeNode;
            switch (obj)
            {
                case DirectoryEntryFile f:
                    // For an online file, the version chosen in Properties is stored as LastMeta
                    // on the returned file.
                    if (Properties.SelectedMeta != null) (f as OnlineDirectoryEntryFile)?.LastMeta = Properties.SelectedMeta;
                    return f;
                case DirectoryEntryDirectory d:
                    return d;
                // A tree node is returned only when it has a Bibliothek. Every other case yields
                // null.
                case TreeNode t when t.Bibliothek is not null:
                    return t;
                case null:
                    return null;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Prüft die modalen Auswahlen durch den Benutzer und öffnet anschließend ggfs. den/die selektierte(n) Datei(en).
        /// </summary>
        /// <param name="meta">Falls die Datenzeile der Version komplett bekannt ist, kann ein entsprechende DokumentenMeta Instanz, aus der die Datei soll geöffnet werden übertragen werden.</param>
        private void FileOpenDo(DokumenteMeta meta = null)
        {
            // The branches are checked in order. A modal pick of a file only sets
            // ModalReturnValue. A directory is entered even in modal mode. An explicit meta opens
            // that version of the current item, which is cast to OnlineDirectoryEntryFile.
            // Otherwise, all selected files are opened when the page is not modal.
            if (IsModal && ViewModel.CurrentItem is DirectoryEntryFile)
            {
                ModalReturnValue = ViewModel.CurrentItem;
            }
            else if (ViewModel.CurrentItem is DirectoryEntryDirectory entryDirectory)
            {
                // Navigating into the directory clears the selection and the current item, then
                // focuses the list so type-ahead works in the new folder.
                ViewModel.CurrentTreeNode = entryDirectory.TreeNode;
                ViewModel.SelectedItems.Clear();
                ViewModel.SetCurrentItem(null);
                FileList.Focus();
            }
            else if (meta != null) ((OnlineDirectoryEntryFile)ViewModel.CurrentItem).Open(meta);
            else if (!IsModal)
            {
                // Works on the grid's full selection. Directories in the selection are dropped by
                // OfType.
                DirectoryEntryFile[] data = FileList.SelectedItems.OfType<DirectoryEntryFile>().ToArray();
                if (data.Any())
                {
                    ViewModel.SetBusy(data.Length == 1 ? "Datei wird geöffnet..." : "Dateien werden geöffnet...");
                    foreach (DirectoryEntryFile item in data)
                    {
                        item.Open();
                    }
                    ViewModel.ClearBusy();
                }
            }
        }

        private void FileEditDo()
        {
            DirectoryEntryFile[] data = FileList.SelectedItems.OfType<DirectoryEntryFile>().ToArray();
            if (data.Any())
            {
                ViewModel.SetBusy(data.Length == 1 ? "Datei wird geöffnet..." : "Dateien werden geöffnet...");
                foreach (DirectoryEntryFile item in data)
                {
                    // Read-only files are skipped, but they still count toward the singular or
                    // plural busy text.
                    if (!item.IsReadOnly) item.Edit();
                }
                ViewModel.ClearBusy();
            }
        }

        private void FilePrintDo(DokumenteMeta meta = null)
        {
            // With a meta, only that version of the current item is printed. Otherwise, every
            // selected file is printed in turn.
            if (meta != null) ((OnlineDirectoryEntryFile)ViewModel.CurrentItem).Print(meta);
            else
            {
                DirectoryEntryFile[] data = FileList.SelectedItems.OfType<DirectoryEntryFile>().ToArray();
                if (data.Any())
                {
                    ViewModel.SetBusy(data.Length == 1 ? "Datei wird gedruckt..." : "Dateien werden gedruckt...");
                    foreach (DirectoryEntryFile item in data)
                    {
                        item.Print();
                    }
                    ViewModel.ClearBusy();
                }
            }
        }

        private void FileMailDo(bool ConvertToPDF, DokumenteMeta meta = null)
        {
            if (meta != null) ((OnlineDirectoryEntryFile)ViewModel.CurrentItem).Mail(meta);
            else
            {
                // Only selected files whose Bibliothek allows the open command are mailed.
                DirectoryEntryFile[] data = FileList.SelectedItems.OfType<DirectoryEntryFile>().Where(x => x.Bibliothek.AllowFileOpenCommand).ToArray();
                if (data.Any())
                {
                    // The cursor and busy state set here are reset in MailAfter once MailSetup has
                    // returned.
                    Mouse.OverrideCursor = Cursors.AppStarting;
                    ViewModel.SetBusy(data.Length == 1 ? "Datei wird vorbereitet..." : "Dateien werden vorbereitet...");
                    ThreadHelper.BeginAsyncThenDispatcher(MailSetup, MailAfter, new object[] { data });
                }
            }

            object MailSetup(object param)
            {
                // The parameter is the object[] passed to BeginAsyncThenDispatcher, and its first
                // element is the file array.
                foreach (DirectoryEntryFile item in (DirectoryEntryFile[])((object[])param)[0])
                {
                    item.Mail();
                }
                return null;
            }

            void MailAfter(object result)
            {
                Mouse.OverrideCursor = null;
                ViewModel.ClearBusy();
            }
        }

        /// <summary>
        /// The argument is the object[] built in AddFilesDo: the target tree node, the extension
        /// map and the file paths, in that order. Each file is handled in its own retry loop.
        /// </summary>
        private void AddFiles(object sender, DoWorkEventArgs e)
        {
            TreeNode treeNode = (TreeNode)((object[])e.Argument)[0];
            Dictionary<string, LinkedList<Q.EntityClasses.Dokumententypen>> AllowedExtensions = (Dictionary<string, LinkedList<Q.EntityClasses.Dokumententypen>>)((object[])e.Argument)[1];
            foreach (string item in (string[])((object[])e.Argument)[2])
            {
                FileInfo fi = new FileInfo(item);
                string ext = fi.Extension.ToLower();
                while (true)
                {
                    try
                    {
                        // The lookup key is the lowercased extension with its leading dot, as
                        // FileInfo.Extension returns it, so the keys built in
                        // InitializeAllowedExtensions must have the same form.
                        if (!AllowedExtensions.ContainsKey(ext))
                        {
                            // A rejected type skips the file. Only a Cancel result from the
                            // message stops the remaining files.
                            if (Msg.Show("Nicht möglich", "Dateityp nicht erlaubt", String.Format("Die Datei \"{0}\" kann nicht hochgeladen werden.<br/>Der Dateityp \"{1}\" wurde nicht in die Liste der erlaubten Dateitypen aufgenommen. Konsultieren Sie ggfs. Ihren Administrator.", fi.Name, fi.Extension), MsgButtons.OK, MsgIcons.Error) == MsgResult.Cancel)
                            {
                                return;
                            }
                        }
                        else
                        {
                            // Uses the first document type in the list for the extension. Because
                            // of AddFirst, this is the type that came last in name order.
                            treeNode.AddFile(item, AllowedExtensions[ext].ElementAtOrDefault(0).Id);
                        }
                        break;
                    }
                    catch (Exception exc)
                    {
                        // Cancel ends the whole run. Retry and any other result, including Abort,
                        // repeat the same file.
                        var dlgResult = Msg.Show(R.Strings.TopError, "Fehler beim Datei hinzufügen", "Es ist ein Fehler beim Hinzufügen der Datei \"" + fi.Name + "\" aufgetreten. Dies kann u.a. vorkommen, wenn Ihre Netzwerkverbindung instabil ist oder der lokale Arbeitsbereich nicht richtig konfiguriert ist. Der folgende Fehlertext gibt evtl. Aufschluss über die Fehlerursache:", MsgButtons.RetryCancelAbort, MsgIcons.OSError, MsgResult.Cancel, exc);
                        switch (dlgResult)
                        {
                            case MsgResult.Cancel:
                                return;
                            case MsgResult.Retry:
                            default:
                                continue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs after AddFiles and clears the busy state that AddFilesDo set before starting the
        /// worker.
        /// </summary>
        private void AddFilesEnd(object sender, RunWorkerCompletedEventArgs e)
        {
            ViewModel.ClearBusy();
            FilesGridUpdate();
        }

        /// <summary>
        /// The loop lets the user retry when building the dialog or starting the worker throws.
        /// </summary>
        private void AddFilesDo()
        {
            while (true)
            {
                try
                {
                    using var dlg = new CommonOpenFileDialog
                    {
                        EnsureFileExists = true,
                        EnsurePathExists = true,
                        Multiselect = true,
                        Title = "Wählen Sie die hinzuzufügende(n) Datei(en) aus:"
                    };
                    // FileFilter comes from InitializeAllowedExtensions as alternating label and
                    // pattern parts.
                    AddCommonDialogFilters(dlg, FileFilter);
                    if (dlg.ShowDialog() == CommonFileDialogResult.Ok)
                    {
                        ViewModel.SetBusy("Datei(en) hinzufügen wird ausgeführt...");
                        // The worker is created once and reused, so its handlers are attached only
                        // once.
                        if (AddFilesBackgroundWorker == null)
                        {
                            AddFilesBackgroundWorker = new BackgroundWorker();
                            AddFilesBackgroundWorker.DoWork += AddFiles;
                            AddFilesBackgroundWorker.RunWorkerCompleted += AddFilesEnd;
                        }
                        // When a run is still in progress, the new choice is not started.
                        if (!AddFilesBackgroundWorker.IsBusy)
                        {
                            // The element order must match the unpacking in AddFiles.
                            AddFilesBackgroundWorker.RunWorkerAsync(new object[] { ViewModel.CurrentTreeNode, AllowedExtensions, dlg.FileNames.ToArray() });
                        }
                    }
                    else
                    {
                        ViewModel.ClearBusy();
                    }
                    break;
                }
                catch (Exception exc)
                {
                    ViewModel.ClearBusy();
                    var dlgResult = Msg.Show(R.Strings.TopError, "Fehler beim Hinzufügen der Datei", "Es ist ein Fehler beim Hinzufügen der Datei(en) aufgetreten. Der folgende Fehlertext gibt evtl. Aufschluss über die Fehlerursache:", MsgButtons.RetryCancel, MsgIcons.OSError, MsgResult.Cancel, exc);
                    switch (dlgResult)
                    {
                        case MsgResult.Cancel:
                            return;
                        case MsgResult.Retry:
                        default:
                            continue;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the filter as label|pattern pairs. A trailing unpaired part is ignored, so
        /// "A|*.a|B" yields one filter.
        /// </summary>
        private static void AddCommonDialogFilters(CommonOpenFileDialog dlg, string filter)
        {
            if (string.IsNullOrWhiteSpace(filter)) return;
            var parts = filter.Split('|');
            for (var i = 0; i + 1 < parts.Length; i += 2)
                dlg.Filters.Add(new CommonFileDialogFilter(parts[i], parts[i + 1]));
        }

        private void InitializeAllowedExtensions()
        {
            Q.EntityClasses.Dokumententypen[] allowedDocTypes;
            using (var ctx = ConnectionManager.NewDataContext("InitializeAllowedExtensions"))
            {
                // Loads the current client's document types that are not marked deleted, sorted by
                // Bezeichnung. This order decides which type AddFirst puts at the head of each
                // list.
                allowedDocTypes = (from x in ctx.Dokumententypen where x.MandantenId == IdentityManager.ClientId && x.TechDaten.Geloescht == false orderby x.Bezeichnung select x).ToArray();
            }
            var sb = new System.Text.StringBuilder();
            foreach (var entry in allowedDocTypes)
            {
                // Skips types whose Bezeichnung contains "[intern]" followed by text ending in a
                // parenthesised group, which may hold nested pairs, for example "x [intern] y (a
                // (b))". Such types appear neither in the filter nor in AllowedExtensions.
                if (Regex.IsMatch(entry.Bezeichnung, @"\[intern\].*\([^\(]*(\([^\(]*\)[^\(]*)*\)$")) continue;

                // Each type adds a segment "|label|patterns". The label falls back to the raw
                // extension list when Bezeichnung is empty.
                if (String.IsNullOrEmpty(entry.Bezeichnung)) sb.Append("|" + entry.Dateierweiterungen + "|");
                else sb.Append("|" + entry.Bezeichnung + "|");
                // Extensions are split at semicolons and spaces, then each part is trimmed and
                // lowercased.
                var extensions = entry.Dateierweiterungen.Split("; ".ToCharArray());
                foreach (string ext in extensions)
                {
                    var _ext = ext.Trim().ToLower();
                    if (!AllowedExtensions.ContainsKey(_ext))
                    {
                        AllowedExtensions.Add(_ext, new LinkedList<Dokumententypen>());
                    }
                    AllowedExtensions[_ext].AddFirst(entry);
                    sb.Append("*" + _ext + "; ");
                }
                // Removes the trailing "; " after the last pattern. A type "PDF" with ".pdf" gives
                // "|PDF|*.pdf".
                if (extensions.Length != 0) sb.Remove(sb.Length - 2, 2);
            }
            FileFilter = sb.ToString();
            if (FileFilter.Length > 0)
            {
                // Puts a combined entry over all keys in front. For example,
                // "|PDF|*.pdf|Word|*.doc" becomes "Alle erlaubten Dateitypen|*.pdf;
                // *.doc|PDF|*.pdf|Word|*.doc". The leading "|" of FileFilter completes the
                // pairing.
                var sbTotal = new System.Text.StringBuilder();
                sbTotal.Append("Alle erlaubten Dateitypen|");
                foreach (string ext in AllowedExtensions.Keys)
                {
                    sbTotal.Append("*" + ext + "; ");
                }
                sbTotal.Remove(sbTotal.Length - 2, 2);
                sbTotal.Append(FileFilter);
                FileFilter = sbTotal.ToString();
            }
            else
            {
                // Without any usable type, the dialog offers all files.
                FileFilter = "Alle Dateien|*.*";
            }
        }

        /// <summary>
        /// The argument pairs the entries with a flag, and items that are not DirectoryEntry are
        /// skipped. Files, and every entry when the flag is false, are removed through Delete.
        /// Directories with the flag set go through Bibliothek.Delete with their tree node.
        /// </summary>
        private void DeleteFiles(object sender, DoWorkEventArgs e)
        {
            var data = (Tuple<IEnumerable, bool>)e.Argument;
            foreach (var item in data.Item1.OfType<DirectoryEntry>())
            {
                while (true)
                {
                    try
                    {
                        bool deleted;
                        if (item.IsFile || !data.Item2) deleted = item.Delete();
                        else deleted = item.Bibliothek.Delete(((DirectoryEntryDirectory)item).TreeNode, false);
                        if (deleted)
                            if (item is DirectoryEntryDirectory directory) Dispatcher.Invoke(() => ViewModel.OnDirectoryDeleted(directory.TreeNode));
                        break;
                    }
                    catch (Exception exc)
                    {
                        // Retry repeats the same entry. Abort only leaves its retry loop, so
                        // deletion continues with the next entry.
                        var dlgResult = Msg.ShowThreadWait(R.Strings.TopError, "Fehler beim löschen", "Es ist ein Fehler beim Löschen von \"" + item.Bezeichnung + "\" aufgetreten. Dies kann u.a. vorkommen, wenn Ihre Netzwerkverbindung instabil ist oder der lokale Arbeitsbereich nicht richtig konfiguriert ist. Der folgende Fehlertext gibt evtl. Aufschluss über die Fehlerursache:", MsgButtons.RetryAbort, MsgIcons.OSError, MsgResult.Abort, exc);
                        if (dlgResult == MsgResult.Abort) break;
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors AddFilesEnd: clears the busy state and refreshes the grid after the deletion
        /// run.
        /// </summary>
        private void DeleteFilesEnd(object sender, RunWorkerCompletedEventArgs e)
        {
            ViewModel.ClearBusy();
            FilesGridUpdate();
        }
    }
}

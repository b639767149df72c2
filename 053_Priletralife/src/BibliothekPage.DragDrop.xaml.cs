/*
 * Deletes, drags out, drops in and imports files for the library page. A mouse-down on the file
 * list or tree stores the entries to drag, the start point and the outermost element under the
 * pointer. A mouse move that leaves that element and travels far enough flattens directories into
 * one list and tags each entry with its starting tree node. It publishes the list in the static
 * DragDropList and runs a blocking DoDragDrop. Drop handlers either fill FilesToCut or FilesToCopy
 * and run PasteCommand, or pass outside files to StartImport, whose BackgroundWorker calls
 * ImportFiles.
 */
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using Priletra.life.data.EntityClasses;
using Priletra.life.Logfile;
using Priletra.life.Resources;
using Priletra.life.Types;
using Priletra.Navigator;
using static Priletra.Navigator.PageFrame;
using Raldero.Components.Dialogs;
using Raldero.Components.GridControl;
using Raldero.Components.Layout;
using Raldero.Components.Overlays;
using Raldero.Components.Py.Paths;
using Raldero.Components.Py.System;
using Raldero.Components.Shell;
using Raldero.Components.Tasks;
using Raldero.Components.Py.Streams;
using Raldero.Components.CustomControls.ImportFilesFromScanner;
using Raldero.Components.Py.Z;
using Raldero.Components.WebExtractor;
using DevExpress.Mvvm.UI.Interactivity;
using Raldero.Components.Py;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Runtime.Versioning;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Raldero.Components.Py.Dynamic;
using Raldero.Components;

namespace Priletra.life {
	public partial class BibliothekPage : BasePage {

		/// <summary>
		/// Only Cancel in the error dialog leaves this method. Any other answer there, Retry
		/// included, runs the loop again and reads the current selection afresh. Every successful
		/// path ends at the break after the dialogs.
		/// </summary>
		private void DeleteFilesDo() {
			while (true) {
				try {
					DirectoryEntry[] Elements = FileList.SelectedItems.OfType<DirectoryEntry>().OfType<DirectoryEntry>().Where(x => !x.IsReadOnly && !x.IsParentNavigationPath).ToArray();
					if (Elements == null || Elements.Length == 0) {
						break;
					}
					MsgResult Result;
					// If any selected directory still has files, a three-way dialog is shown. Its
					// Yes/No/Cancel buttons are relabelled "all directories", "only empty
					// directories" and "cancel". Otherwise a plain OK/Cancel confirmation is
					// shown.
					if (Elements.OfType<DirectoryEntryDirectory>().Where(x => x.HasFiles()).Any()) {
						Result = Msg.Show("Bibliothek", "Verzeichnis(se) löschen?", $"Mindestens ein ausgewähltes Verzeichnis enthält Dateien.<br/><br/>Möchten Sie die {Elements.Length} Element(e) wirklich löschen?<br/><br/>Die Dateien und Verzeichnisse werden unwiderruflich gelöscht und können daher nicht wiederhergestellt werden.", new MsgCustomButtons() {
							MsgButtons = MsgButtons.YesNoCancel,
							Button1Content = "Alle Verzeichnisse",
							Button2Content = "Nur leere Verzeichnisse",
							Button3Content = "Abbrechen"
						}, MsgIcons.Question, MsgResult.Cancel);
					} else {
						Result = Msg.Show("Bibliothek", "Datei(en) löschen?", $"Möchten Sie die {Elements.Length} Datei(en) wirklich löschen?<br/><br/>Die Dateien können nicht wiederhergestellt werden.", MsgButtons.OKCancel, MsgIcons.Question, MsgResult.Cancel);
					}
					// The busy text is set before the answer is checked. The Cancel branch below
					// clears it again.
					ViewModel.SetBusy(Elements.Length == 1 ? "Element wird gelöscht..." : "Elemente werden gelöscht...");
					// The bool in the tuple carries the user's choice to the DoWork handler. It is
					// true only for the "all directories" answer. It is false for "only empty
					// directories" and for OK in the file-only dialog.
					if (Result == MsgResult.Yes) {
						// The worker is created lazily on first use and reused afterwards. A
						// request made while it is still busy starts nothing.
						if (DeleteFilesBackgroundWorker == null) {
							DeleteFilesBackgroundWorker = new BackgroundWorker() {
								WorkerReportsProgress = true
							};
							DeleteFilesBackgroundWorker.DoWork += DeleteFiles;
							DeleteFilesBackgroundWorker.RunWorkerCompleted += DeleteFilesEnd;
						}
						if (!DeleteFilesBackgroundWorker.IsBusy) {
							DeleteFilesBackgroundWorker.RunWorkerAsync(new Tuple<System.Collections.IEnumerable, bool>(Elements, true));
						}
					} else if (Result == MsgResult.No || Result == MsgResult.OK) {
						if (DeleteFilesBackgroundWorker == null) {
							DeleteFilesBackgroundWorker = new BackgroundWorker() {
								WorkerReportsProgress = true
							};
							DeleteFilesBackgroundWorker.DoWork += DeleteFiles;
							DeleteFilesBackgroundWorker.RunWorkerCompleted += DeleteFilesEnd;
						}
						if (!DeleteFilesBackgroundWorker.IsBusy) {
							DeleteFilesBackgroundWorker.RunWorkerAsync(new Tuple<System.Collections.IEnumerable, bool>(Elements, false));
						}
					} else {
						ViewModel.ClearBusy();
					}
					break;
				} catch (Exception ex) {
					ViewModel.ClearBusy();
					switch (Msg.Show(Strings.TopError, "Fehler beim Löschen", "Es ist ein Fehler beim Löschen der Dateien oder Verzeichnisse aufgetreten. Die Fehleranalyse gibt evtl. Aufschluss über die Fehlerursache.", MsgButtons.OKButtonRetry, MsgIcons.Error, MsgResult.Cancel, ex)) {
					case MsgResult.Cancel:
						return;
					case MsgResult.Retry:
						break;
					}
				}
			}
		}

		private void Tree_ContextMenuOpening(object sender, ContextMenuEventArgs e) {
			// With no library roots, the menu is suppressed entirely. Otherwise the first root
			// child becomes the current node when none is set, so menu commands have a target.
			if (ViewModel.RootTree == null || !ViewModel.RootTree.Children.Any()) {
				e.Handled = true;
				return;
			}
			if (ViewModel.CurrentTreeNode == null) {
				ViewModel.CurrentTreeNode = ViewModel.RootTree.Children[0];
			}
		}

		public TreeNode ActualDirectory {
			get { return ViewModel.CurrentTreeNode; }
		}
		
		/// <summary>
		/// Looks the name up in the current tree node only. A missing directory or a blank name
		/// gives false rather than an error.
		/// </summary>
		public bool HasFile(string Filename) {
			if (ActualDirectory == null || string.IsNullOrWhiteSpace(Filename)) {
				return false;
			}
			var Node = ActualDirectory.GetFile(Filename, false);
			if (Node == null) {
				return false;
			}
			return true;
		}

		private void FileList_MouseDown(object sender, MouseButtonEventArgs e) {
			if (e.LeftButton == MouseButtonState.Pressed) {
				// The selection is snapshotted here. The drag itself starts in FileList_MouseMove
				// once the pointer has moved far enough.
				DragDropFiles = ViewModel.SelectedItems.ToArray();
				DragDropStart = e.GetPosition(FileList.View);
				DragDropSource = e.OriginalSource as FrameworkElement;
				// Climbs TemplatedParent, or Parent when there is none, up to the topmost
				// FrameworkElement. MouseMove waits until the pointer is no longer over that
				// element.
				while ((DragDropSource?.TemplatedParent ?? DragDropSource?.Parent) != null) {
					DragDropSource = (DragDropSource?.TemplatedParent ?? DragDropSource?.Parent) as FrameworkElement;
				}
			} else
				DragDropFiles = null;
		}

		private void Tree_MouseDown(object sender, MouseButtonEventArgs e) {
			if (e.LeftButton == MouseButtonState.Pressed) {
				// Only nodes whose parent is neither null nor RootTree can be dragged. Nodes
				// directly under the root stay put.
				if (ViewModel?.CurrentTreeNode != null && ViewModel.CurrentTreeNode.Parent != null && ViewModel.CurrentTreeNode.Parent != ViewModel.RootTree) {
					DragDropFiles = new DirectoryEntry[] { ViewModel.CurrentTreeNode.ToDirectoryEntry() };
					// The position is taken relative to FileList.View, as in MouseMove, so the
					// distance measured there compares like with like.
					DragDropStart = e.GetPosition(FileList.View);
					DragDropSource = e.OriginalSource as FrameworkElement;
					while ((DragDropSource?.TemplatedParent ?? DragDropSource?.Parent) != null) {
						DragDropSource = (DragDropSource?.TemplatedParent ?? DragDropSource?.Parent) as FrameworkElement;
					}
				}
			} else
				DragDropFiles = null;
		}

		/// <summary>
		/// Loops over a copy of the list, so removing parent-navigation entries and appending
		/// directory contents does not disturb the loop. Each directory's contents are flattened
		/// recursively and appended after it. Every entry, nested ones included, gets DragDropStart
		/// set to the same Parent. Because of this, the drop handlers' filter on ParentTreeNode ==
		/// DragDropStart keeps only entries whose own parent is that start node.
		/// </summary>
		private List<DirectoryEntry> FlattenTree(List<DirectoryEntry> List, TreeNode Parent) {
			foreach (DirectoryEntry Entry in List.ToArray()) {
				if (Entry is DirectoryEntryDirectory) {
					if (Entry.IsParentNavigationPath) {
						List.Remove(Entry);
					} else {
						List.AddRange(FlattenTree((Entry as DirectoryEntryDirectory).GetFileList(), Parent));
					}
				}
				Entry.DragDropStart = Parent;
			}
			return List;
		}

		private void FileList_MouseMove(object sender, MouseEventArgs e) {
			// A right-button drag is accepted as well. Releasing both buttons discards the pending
			// drag.
			if (e.LeftButton == MouseButtonState.Pressed || e.RightButton == MouseButtonState.Pressed) {
				if (DragDropFiles != null && DragDropFiles.Any()) {
					// True when no source element was recorded or the pointer has left it.
					if (!DragDropSource?.IsMouseOver ?? true) {
						Vector dist = Point.Subtract(e.GetPosition(FileList.View), DragDropStart);
						// The threshold is 14 pixels, compared squared (196) to avoid a square
						// root. For example, a move of 10 across and 10 down gives 200 and starts
						// the drag. A move of 10 and 9 gives 181 and does not.
						if (dist.LengthSquared >= 14 * 14) {
							List<DirectoryEntry> TemporaryFileList;
							lock (DragDropFiles) {
								TemporaryFileList = DragDropFiles.ToList();
								if (TemporaryFileList == null || !TemporaryFileList.Any()) {
									return;
								}
								// Clearing DragDropFiles inside the lock lets one mouse-down start
								// at most one drag.
								DragDropFiles = null;
							}
							// A tree drag uses the dragged node's parent as the start node. A
							// file-list drag uses the directory currently shown.
							DirectoryEntry[] FileList = FlattenTree(TemporaryFileList, (sender == Tree) ? TemporaryFileList.First().ParentTreeNode : ViewModel.CurrentTreeNode).ToArray();
							var Data = new VirtualFileDataObject();
							Data.SetData(FileList);
							// The static list lets the drop handlers tell a drag from this page
							// apart from outside files. It is reset, and the start tags are
							// cleared, after the blocking DoDragDrop returns.
							BibliothekPage.DragDropList = FileList;
							DragDropEffects dde = DragDrop.DoDragDrop((DependencyObject)sender, Data, DragDropEffects.Move | DragDropEffects.Copy);
							BibliothekPage.DragDropList = null;
							foreach (var Entry in FileList) {
								Entry.DragDropStart = null;
							}
							if (dde != DragDropEffects.None) {
								// In search mode the search is rerun only after a Move, since a
								// Copy leaves the results in place. Otherwise the current
								// directory is reloaded.
								if (ViewModel.IsSearch) {
									if (dde == DragDropEffects.Move) {
										ViewModel.DoSearch.StartWith(ViewModel.Search);
									}
								} else {
									ViewModel.CurrentTreeNode.update();
								}
							}
						}
					}
				}
			} else
				DragDropFiles = null;
		}

		private void FileList_DragOver(object sender, DragEventArgs e) {
			if (IsModal) {
				e.Effects = DragDropEffects.None;
				e.Handled = true;
				return;
			}
			if (ViewModel?.CurrentTreeNode != null) {

				if (BibliothekPage.DragDropList != null) {
					// For a drag from this page, holding Ctrl means Copy and anything else means
					// Move. Outside files can only be copied in.
					e.Effects = ((int)e.KeyStates & (int)DragDropKeyStates.ControlKey) == (int)DragDropKeyStates.ControlKey ? DragDropEffects.Copy : DragDropEffects.Move;
				} else if (e.Data.IsFileDrop() || e.Data.IsFile()) {
					e.Effects = DragDropEffects.Copy;
				} else {
					e.Effects = DragDropEffects.None;
				}
			} else
				e.Effects = DragDropEffects.None;
		}

		/// <summary>
		/// Walks up from the hit element until a DataContext is an EditGridCellData. It uses the
		/// logical parent where there is no visual parent, for example on content elements. The
		/// result is that cell's row as a TreeNode, or null if none is found or the walk throws.
		/// </summary>
		internal static TreeNode GetTreeNodeFromOriginalSource(object OriginalSource) {
			EditGridCellData value = null;
			DependencyObject el = OriginalSource as DependencyObject;
			try {
				while (value == null && el != null) {
					if (el is FrameworkElement) {
						if (el is IBaseEdit) {
							value = (el as IBaseEdit).DataContext as EditGridCellData;
						} else {
							value = (el as FrameworkElement).DataContext as EditGridCellData;
						}
					} else if (el is FrameworkContentElement) {
						value = (el as FrameworkContentElement).DataContext as EditGridCellData;
					}
					var visualParent = VisualTreeHelper.GetParent(el);
					if (visualParent == null) {
						el = LogicalTreeHelper.GetParent(el);
					} else {
						el = visualParent;
					}
				}
			} catch (Exception) { }
			return (value?.RowData?.Row as TreeNode);
		}

		private void Tree_DragOver(object sender, DragEventArgs e) {
			if (IsModal) {
				e.Effects = DragDropEffects.None;
				e.Handled = true;
				return;
			}

            TreeNode Row = BibliothekPage.GetTreeNodeFromOriginalSource(e.OriginalSource);
			if (Row != null) {
				if (BibliothekPage.DragDropList != null) {
					// Refuses the drop when a dragged directory has the same RootPath as the
					// target node. This stops a folder being dropped onto itself.
					if (BibliothekPage.DragDropList.Any(x => x.IsDirectory && (x as DirectoryEntryDirectory).TreeNode.RootPath == Row.RootPath)) {
						e.Effects = DragDropEffects.None;
					} else {
						e.Effects = ((int)e.KeyStates & (int)DragDropKeyStates.ControlKey) == (int)DragDropKeyStates.ControlKey ? DragDropEffects.Copy : DragDropEffects.Move;
					}
				} else if (e.Data.IsFileDrop() || e.Data.IsFile()) {
					e.Effects = DragDropEffects.Copy;
				} else {
					e.Effects = DragDropEffects.None;
				}
			} else
				e.Effects = DragDropEffects.None;
			// Marked handled in every branch, so the effect chosen here is not overridden further
			// up the tree.
			e.Handled = true;
		}


		private void Tree_Drop(object sender, DragEventArgs e) {
			if (IsModal) {
				e.Effects = DragDropEffects.None;
				e.Handled = true;
				return;
			}

            TreeNode Row = BibliothekPage.GetTreeNodeFromOriginalSource(e.OriginalSource);
			if (Row != null) {
				if (BibliothekPage.DragDropList != null) {
					if (BibliothekPage.DragDropList.Any()) {
						// Move needs the Move bit in e.Effects and Ctrl released. Otherwise the
						// Copy bit selects a copy. With neither, nothing happens.
						if (((int)e.Effects & (int)DragDropEffects.Move) == (int)DragDropEffects.Move && ((int)e.KeyStates & (int)DragDropKeyStates.ControlKey) != (int)DragDropKeyStates.ControlKey) {
							// Both lists and both directory slots are cleared, so leftovers from
							// an earlier cut or copy are not pasted along. Only entries whose
							// parent still equals the tagged start node are queued.
							FilesToCut.Clear();
							FilesToCopy.Clear();
							DirectoryToCopy = null;
							DirectoryToCut = null;
							foreach (DirectoryEntry Entry in BibliothekPage.DragDropList) {
								if (Entry.ParentTreeNode == Entry.DragDropStart) {
									FilesToCut.AddLast(Entry);
								}
							}
							// PasteCommand is given the target row as its parameter, so the paste
							// lands in the node under the pointer, not in the current one.
							PasteCommand.Execute(Row, this);
						} else if (((int)e.Effects & (int)DragDropEffects.Copy) == (int)DragDropEffects.Copy) {
							FilesToCopy.Clear();
							FilesToCut.Clear();
							DirectoryToCopy = null;
							DirectoryToCut = null;
							foreach (DirectoryEntry Entry in BibliothekPage.DragDropList) {
								if (Entry.ParentTreeNode == Entry.DragDropStart) {
									FilesToCopy.AddLast(Entry);
								}
							}
							PasteCommand.Execute(Row, this);
						}
					}
				} else if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
					// Explorer-style drops give plain paths. Otherwise virtual file contents are
					// read, and a failure to read them counts as nothing to import.
					var FileList = (string[])e.Data.GetData(DataFormats.FileDrop);
					StartImport(FileList, Row);
				} else {
                    IEnumerable<VirtualFileDataObject.FileData> FileList = null;
					try {
						if (e.Data.IsFile()) {
							FileList = VirtualFileDataObject.GetFiles(e.Data);
						}
					} catch (Exception) {
						FileList = null;
					}

                    if (FileList != null && FileList.Any()) {
						StartImport(FileList, Row);
					}
				}
			}
		}

		private void FileList_Drop(object sender, DragEventArgs e) {
			if (IsModal) {
				e.Effects = DragDropEffects.None;
				e.Handled = true;
				return;
			}
			if (ViewModel.CurrentTreeNode != null) {
				// Dropping on a directory row in the file list targets that directory. Dropping
				// anywhere else targets the directory currently shown.
				TreeNode row = ((VisualHelper.FindVisualParent<RowControl>((DependencyObject)e.OriginalSource, 1)?.DataContext as RowData)?.Row as DirectoryEntryDirectory)?.TreeNode ?? ViewModel.CurrentTreeNode;
                if (BibliothekPage.DragDropList != null) {
					if (BibliothekPage.DragDropList.Any()) {
						if (((int)e.Effects & (int)DragDropEffects.Move) == (int)DragDropEffects.Move && ((int)e.KeyStates & (int)DragDropKeyStates.ControlKey) != (int)DragDropKeyStates.ControlKey) {
							FilesToCut.Clear();
							FilesToCopy.Clear();
							DirectoryToCopy = null;
							DirectoryToCut = null;
							foreach (DirectoryEntry Entry in BibliothekPage.DragDropList) {
								if (Entry.ParentTreeNode == Entry.DragDropStart) {
									FilesToCut.AddLast(Entry);
								}
							}
							PasteCommand.Execute(row, this);
						} else if (((int)e.Effects & (int)DragDropEffects.Copy) == (int)DragDropEffects.Copy) {
							FilesToCopy.Clear();
							FilesToCut.Clear();
							DirectoryToCopy = null;
							DirectoryToCut = null;
							foreach (DirectoryEntry Entry in BibliothekPage.DragDropList) {
								if (Entry.ParentTreeNode == Entry.DragDropStart) {
									FilesToCopy.AddLast(Entry);
								}
							}
							PasteCommand.Execute(row, this);
						}
					}
				} else if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
					var FileList = (string[])e.Data.GetData(DataFormats.FileDrop);
					StartImport(FileList, row);
				} else {
                    IEnumerable<VirtualFileDataObject.FileData> FileList = null;
					try {
						if (e.Data.IsFile()) {
							FileList = VirtualFileDataObject.GetFiles(e.Data);
						}
					} catch (Exception) {
						FileList = null;
					}

                    if (FileList != null && FileList.Any()) {
						StartImport(FileList, row);
					}
				}
			}
		}

		public void ClearSelection() { }

		/// <summary>
		/// One worker serves both StartImport overloads. It is created on first use.
		/// </summary>
		private void InitFileOperationsBw() {
			FileOperationsBw = new BackgroundWorker();
			FileOperationsBw.WorkerSupportsCancellation = true;
			FileOperationsBw.WorkerReportsProgress = true;
			FileOperationsBw.DoWork += FileOperationsBw_DoWork;
			FileOperationsBw.RunWorkerCompleted += FileOperationsBw_RunWorkerCompleted;
		}

		/// <summary>
		/// The args array holds the files at index 0 and the target node at index 1.
		/// FileOperationsBw_DoWork unpacks it in that layout. A call made while the worker is busy
		/// starts nothing and leaves the busy text unchanged.
		/// </summary>
		private void StartImport(string[] files, TreeNode ParentNode) {
			if (files.Any()) {
				if (FileOperationsBw == null) {
					InitFileOperationsBw();
				}
				if (!FileOperationsBw.IsBusy) {
					object[] args = new object[] { files, ParentNode };
					ViewModel.SetBusy(files.Length == 1 ? "Datei wird importiert..." : "Dateien werden importiert...");
					FileOperationsBw.RunWorkerAsync(args);
				}
			}
		}

		private void StartImport(IEnumerable<VirtualFileDataObject.FileData> files, TreeNode ParentNode) {
			if (files.Any()) {
				if (FileOperationsBw == null) {
					InitFileOperationsBw();
				}
				if (!FileOperationsBw.IsBusy) {
					object[] args = new object[] { files, ParentNode };
					// Count() enumerates the sequence once more, only to pick singular or plural
					// wording.
					ViewModel.SetBusy(files.Count() == 1 ? "Datei wird importiert..." : "Dateien werden importiert...");
					FileOperationsBw.RunWorkerAsync(args);
				}
			}
		}

		private void FileOperationsBw_DoWork(object sender, DoWorkEventArgs e) {
			// Rights are checked again on the worker thread, and each branch also requires the
			// target node to be writable with AddFiles allowed. Exceptions thrown here reach
			// RunWorkerCompleted as e.Error.
			if (!IsReadOnly && PageFrame.Manager.RightManager.AllowCommand(this, AddFilesCommand)) {
				if (((object[])e.Argument)[0].GetType() == typeof(IEnumerable<VirtualFileDataObject.FileData>)) {
					IEnumerable<VirtualFileDataObject.FileData> FileList = (IEnumerable<VirtualFileDataObject.FileData>)((object[])e.Argument)[0];
					TreeNode Directory = (TreeNode)((object[])e.Argument)[1];
					if (!Directory.IsReadOnly && (Directory.Bibliothek?.AllowAddFilesCommand ?? false)) {
						ImportFiles(FileList, Directory);
					}
				} else if (((object[])e.Argument)[0].GetType() == typeof(string[])) {
					string[] FileList = (string[])((object[])e.Argument)[0];
					TreeNode Directory = (TreeNode)((object[])e.Argument)[1];
					if (!Directory.IsReadOnly && (Directory.Bibliothek?.AllowAddFilesCommand ?? false)) {
						// String arrays of paths go to the path-based ImportFiles overload.
						ImportFiles(FileList, Directory, true);
					}
				} else if (((object[])e.Argument)[0] is IEnumerable) {
					// Any other enumerable is narrowed to its FileData items. It is imported only
					// if at least one item remains.
					IEnumerable<VirtualFileDataObject.FileData> FileList = ((IEnumerable)((object[])e.Argument)[0]).OfType<VirtualFileDataObject.FileData>();
					TreeNode Directory = (TreeNode)((object[])e.Argument)[1];
					if (!Directory.IsReadOnly && (Directory.Bibliothek?.AllowAddFilesCommand ?? false) && FileList.Any()) {
						ImportFiles(FileList, Directory);
					}
				}
			}
		}

		/// <summary>
		/// Clears the busy text set in StartImport and reports any error. The grid is refreshed
		/// whether or not the import failed.
		/// </summary>
		private void FileOperationsBw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
			ViewModel.ClearBusy();
			if (e.Error != null) {
				Msg.Show(Strings.TopError, "Fehler beim Importieren", "Es ist ein Fehler beim Importieren der Dateien aufgetreten. Die Fehleranalyse gibt evtl. Aufschluss über die Fehlerursache.", MsgButtons.OKCancel, MsgIcons.Error, MsgResult.Cancel, e.Error);
			}
			FilesGridUpdate();
		}

		private void ImportFiles(IEnumerable<VirtualFileDataObject.FileData> FileList, TreeNode Directory) {
			bool ThrowError = true;

			// Files are grouped by their relative Path, so each folder chain is created once per
			// group. For example, a Path of "a\b" with either separator creates or reuses a, then
			// b under Directory. A null or empty Path puts the files straight into Directory.
			foreach (IGrouping<string, VirtualFileDataObject.FileData> FileGroup in from f in FileList group f by f.Path into Items select Items) {
				TreeNode Parent = Directory;
				foreach (string SubPath in (FileGroup.Key ?? "").Split(new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries).Where(x => !string.IsNullOrWhiteSpace(x))) {
					Parent = Parent.GetOrCreateChildDirectory(SubPath);
				}
				foreach (VirtualFileDataObject.FileData File in FileGroup) {
					var RawFilename = Path.GetFileNameWithoutExtension(File.Name);
					var fn = 0;
					// Directory items only create an empty child named after the last part of
					// File.Name. Their contents arrive as separate items with a Path.
					if (File.IsDirectory) {
						Parent.GetOrCreateChildDirectory(Path.GetFileName(File.Name));
					} else {
						// Extensions are trimmed and lowercased before the lookup. For example,
						// ".PDF " is looked up as ".pdf".
						if (AllowedExtensions.ContainsKey((Path.GetExtension(File.Name).Trim().ToLower()))) {
							DirectoryEntryFile Node;
							// The loop ends when the stream has been written, as a new file or an
							// overwrite, or when the user cancels. RawFilename is taken before the
							// loop, so numbering does not stack. For example, "Bericht.pdf"
							// answered No becomes "Bericht (1).pdf", and a second No gives
							// "Bericht (2).pdf".
							while (true) {
								Node = Parent.GetFile(File.Name, false);
								if (Node == null) {
									Parent.CreateFile(File.Data, File.Name);
									File.Data.Close();
									break;
								}
								// ShowThreadWait is used because this runs on the BackgroundWorker
								// thread.
								var Result = Msg.ShowThreadWait("Dokumente", "Datei existiert bereits", "Es existiert schon eine Datei mit dem Dateinamen \"" + File.Name + "\".Soll die Datei überschrieben werden?", MsgButtons.YesNoCancel, MsgIcons.Warning, MsgResult.None);
								if (Result == MsgResult.Yes) {
									Node.FillWithStream(File.Data);
									File.Data.Close();
									break;
								}
								// Cancel ends the import. Any other answer than Yes, No or Cancel
								// asks again for the same name. Only No moves on to a new name.
								switch (Result) {
									case MsgResult.Cancel:
										// Returning here also skips every remaining file and group
										// of the import.
										return;
									case MsgResult.No:
										break;
									default:
										continue;
								}
								fn++;
								File.Name = RawFilename + " (" + fn + ")" + Path.GetExtension(File.Name);
							}
						} else if (ThrowError) {
							// For the last file of the whole list, only an error is shown. For
							// earlier files, the user may answer No to stop further messages about
							// disallowed types.
							if (File == FileList.Last()) {
								Msg.Show("Dokumente", "Datei(en) hochladen", "Fehler beim Hochladen der Datei:<br/>" + File.Name + "<br/><br/> Es handelt sich um einen nicht freigegebenen Dateitypen.", MsgButtons.OKCancel, MsgIcons.Error);
							} else {
								var Result = Msg.Show("Dokumente", "Datei(en) hochladen", "Fehler beim Hochladen der Datei:<br/>" + File.Name + "<br/><br/> Es handelt sich um einen nicht freigegebenen Dateitypen.<br/><br/>Möchten Sie diese Meldung weiterhin erhalten?", MsgButtons.YesNoCancel, MsgIcons.Information);
								if (Result == MsgResult.No) {
									ThrowError = false;
								}
							}
						}
					}
				}
			}
		}
	}
}

/*
 * Lets the user save the printed PDF as documents in one or more library folders. Each
 * DocumentSavePath pairs a target TreeNode with a file name chosen in a save dialog. Selecting the
 * option opens that dialog and is rejected if no path comes back; the add and delete commands edit
 * the list afterwards, and deselecting empties it. Validation checks each target library for write
 * access, and ProcessAsync writes the same stream to every listed path.
 */
using Raldero.Components.Commands;
using Priletra.life.data;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Raldero.Components.Dialogs;

namespace Priletra.life.Printing
{
    public class DocumentSaveOption : SaveOptionBase
    {
        public DocumentSaveOption(string predefinedFileName) : base(predefinedFileName)
        {
            AddCommand = new("AddCommand", AddCommandExecuted, AddCommandCanExecute);
            DeleteCommand = new("DeleteCommand", DeleteCommandExecuted, DeleteCommandCanExecute);

            Paths = [];
        }

        public ObservableCollection<DocumentSavePath> Paths { get; }

        public RelayCommand AddCommand { get; }

        private bool AddCommandCanExecute() => true;

        private void AddCommandExecuted() => AddPath();

        /// <summary>
        /// Returns true only when the dialog yields a TreeNode; the file name the user entered is
        /// then read from Dialog.SaveFilename, and node and name together become a new path.
        /// </summary>
        private bool AddPath()
        {
            if (Dialog.ShowSaveFileDialog(PredefinedFileName + ".pdf") is TreeNode d)
            {
                Paths.Add(new(d, Dialog.SaveFilename));
                return true;
            }

            return false;
        }

        public RelayCommand<DocumentSavePath> DeleteCommand { get; }

        private bool DeleteCommandCanExecute(DocumentSavePath relatedPath)
            => relatedPath != null;

        private void DeleteCommandExecuted(DocumentSavePath relatedPath) => Paths.Remove(relatedPath);

        /// <summary>
        /// Vetoes a set to the current value. Deselecting always passes, but selecting passes only
        /// if the user adds a first path, so the option becomes selected only with at least one
        /// path in the list.
        /// </summary>
        protected override bool OnIsSelectedValueChanging(bool oldValue, bool newValue)
        {
            if (oldValue == newValue)
                return false;

            return !newValue || AddPath();
        }

        protected override void OnIsSelectedChanged()
        {
            if (!IsSelected && Paths.Any())
            {
                // Copies the paths first because removing from the collection while enumerating it
                // would throw.
                foreach (var p in Paths.ToArray())
                    Paths.Remove(p);
            }
        }

        protected override bool HasAddPermission() => true;

        internal override IEnumerable<System.Windows.Controls.ValidationResult> Validate()
        {
            if (IsSelected)
            {
                // Yields one result per path: an error when its library is read-only or disallows
                // adding files, otherwise a valid result. A selected option with no paths is
                // itself an error.
                if (Paths.Any())
                {
                    foreach (var path in Paths)
                    {
                        var lib = path.TargetTreeNode.Bibliothek;

                        if (!(!lib.IsReadOnly && lib.AllowAddFilesCommand))
                            yield return new System.Windows.Controls.ValidationResult(false, $"Sie besitzen nicht die erforderliche Berechtigung zum Hinzufügen eines Dokuments in der Bibliothek \"{((OnlineDokumentenBibliothek)lib).KategorieBezeichnung}\".");
                        else
                            yield return System.Windows.Controls.ValidationResult.ValidResult;
                    }
                }
                else
                    yield return new System.Windows.Controls.ValidationResult(false, "Es wurden keine Speicherorte angegeben. Fügen Sie Speicherorte hinzu oder wählen Sie die Dokumentoption ab.");
            }
            else
                yield return System.Windows.Controls.ValidationResult.ValidResult;
        }

        public override Task<bool> ProcessAsync(MemoryStream pdfStream)
        {
            // Runs CreateFile synchronously for each path and then returns an already completed
            // task, so the result is true whenever no call throws.
            foreach (var p in Paths)
                p.TargetTreeNode.CreateFile(pdfStream, p.Filename, null, null, null, null);

            return Task.FromResult(true);
        }
    }

    public class DocumentSavePath : Raldero.Components.UI.ViewModelBase
    {
        public DocumentSavePath(TreeNode targetTreeNode, string filename)
        {
            TargetTreeNode = targetTreeNode;
            Filename = filename;
        }

        public TreeNode TargetTreeNode { get => GetValue<TreeNode>(); set => SetValue(value); }
        public string Filename { get => GetValue<string>(); set => SetValue(value); }

        /// <summary>
        /// Keeps only the text after the last "//" in the node's root path. For example, root path
        /// "x//Docs/Kurse" and file "a.pdf" give "Docs/Kurse/a.pdf".
        /// </summary>
        public string FullName => NormalizeRootPath(TargetTreeNode) + "/" + Filename;
        private string NormalizeRootPath(TreeNode targetTreeNode) => targetTreeNode.RootPath.Split(new[] { "//" }, StringSplitOptions.None).Last();
        protected override bool ChangeTrackingEnabled => false;
    }
}

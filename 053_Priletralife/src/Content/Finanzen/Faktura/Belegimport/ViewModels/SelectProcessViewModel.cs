/*
 * Collects invoice files for an import wizard and hands each path or stream to the owning wizard
 * through AddImportInvoiceDescription. Files dropped onto the page gather in DroppedFiles, which
 * controls the Next button, and are handed over only when the user leaves the page. The file and
 * library commands hand their choices over at once and then go straight to the
 * "ProcessImportFilesViewPage" page. Library entries are resolved recursively, so choosing a
 * directory imports every file beneath it.
 */
using NavigatingEventArgs = Raldero.Components.Wizard.NavigatingEventArgs;
using SystemLib.MVVM;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using Microsoft.EntityFrameworkCore;
using Microsoft.WindowsAPICodePack.Dialogs;
using Raldero.Components.Commands;
using Raldero.Components.Wizard;
using Raldero.Infrastructure.Extensions;
using Priletra.life.Managers.FileSystem;

namespace Priletra.life.Content.Finanzen.Faktura.Belegimport.ViewModels
{
	public class SelectProcessViewModel : WizardPageViewModelBase<BelegimportWizardViewModel>
	{
		public SelectProcessViewModel()
		{
			ProcessCommand = new RelayCommand<string>(ProcessCommandExecuted);

			DroppedFiles = [];
			// Subscribed once here, so any add, remove or reset recomputes AllowNext, and Next
			// stays disabled until at least one file is dropped.
			DroppedFiles.CollectionChanged += DroppedFilesChanged;
			AllowNext = false;
		}

		public bool AllowNext { get => GetValue<bool>(); set => SetValue(value); }

		public ObservableCollection<FileInfo> DroppedFiles { get; }

		private void DroppedFilesChanged(object? sender, NotifyCollectionChangedEventArgs e)
		{
			AllowNext = DroppedFiles.Any();
		}

		public override void NavigatingFrom(NavigatingEventArgs e)
		{
			// Dropped files are registered only here, on leaving the page, so files removed before
			// that never reach the wizard.
			foreach (var file in DroppedFiles)
			{
				WizardViewModel.AddImportInvoiceDescription(file.FullName);
			}

			base.NavigatingFrom(e);
		}

		public RelayCommand<string> ProcessCommand { get; }

		private void ProcessCommandExecuted(string? actionName)
		{
			// Only "File" and "Library" are accepted; any other name, including null, throws
			// ArgumentException.
			switch (actionName)
			{
				case "File":
					AddByFileDialog();
					return;
				case "Library":
					AddByLibraryDialog();
					return;

				default:
					throw new ArgumentException();
			}
		}

		private void AddByLibraryDialog()
		{
			var entry = Dialog.ShowFileDialog();

			// A null result counts as a cancelled dialog, so nothing is imported and no navigation
			// happens.
			if (entry is null)
			{
				return;
			}

			ImportLibEntry(entry);

			WizardViewModel.NavigationController.NavigateToPage("ProcessImportFilesViewPage", null);
		}

		private void ImportLibEntry(object entry)
		{
			switch (entry)
			{
				case OnlineDirectoryEntryFile onlineFile:
					{
						var fileName = onlineFile.Bezeichnung!.AsFilenameName();
						var invoiceDescriptor = new s2industries.ZUGFeRD.InvoiceDescriptor();
						var stream = onlineFile.ToStream(true, false, true)!;
						// The type comes from the text after the last dot, lower-cased:
						// "Beleg.Kopie.PDF" gives "pdf" and so "application/pdf". Any other
						// extension, or a name without a dot, throws, and inside a directory that
						// also stops the files still to come.
						var mimeType = onlineFile.Bezeichnung.Split(".").Last().ToLower() switch
						{
							"pdf" => "application/pdf",
							"xml" => "text/xml",
							_ => throw new ArgumentOutOfRangeException("Es können nur PDF- und XML-Dateien importiert werden."),
						};
						WizardViewModel.AddImportInvoiceDescription(fileName, invoiceDescriptor, stream, mimeType);
						break;
					}
				case LocalDirectoryEntryFile localFile:
					WizardViewModel.AddImportInvoiceDescription(localFile.FullPath);
					break;
				// Each file in the directory goes back through this method, so nested directories
				// are walked recursively.
				case DirectoryEntryDirectory dir:
					{
						var fileList = dir.GetFileList();

						foreach (var entryFile in fileList)
						{
							ImportLibEntry(entryFile);
						}

						break;
					}
				default:
					throw new NotImplementedException();
			}
		}

		private void AddByFileDialog()
		{
			using var dlg = new CommonOpenFileDialog
			{
				Title = "Importdatei(en) auswählen",
				Multiselect = true,
				EnsureFileExists = true,
				EnsurePathExists = true
			};

			AddCommonDialogFilters(dlg, "Unterstützte Dateitypen|*.pdf;*.xml|E-Rechnungen (XML)|*.xml|PDF-Dateien|*.pdf|Alle Dateien|*.*");

			// Any failure while resolving the last used folder is swallowed, and the dialog then
			// opens without a preset directory.
			try
			{
				dlg.InitialDirectory = Managers.FileSystem.FileSystemManager.GetDirectoryIfExists(App.Settings.LastOpenFilePath, Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
			}
			catch
			{
				// ¯\_(ツ)_/¯
			}

			if (dlg.ShowDialog() == CommonFileDialogResult.Ok)
			{
				foreach (var filename in dlg.FileNames)
				{
					WizardViewModel.AddImportInvoiceDescription(filename);
					// Set once per selected file, so the folder of the last one is what the next
					// dialog starts in.
					App.Settings.LastOpenFilePath = new FileInfo(filename).Directory?.FullName;
				}
			}
			// Navigation happens whether the dialog was confirmed or cancelled.
			WizardViewModel.NavigationController.NavigateToPage("ProcessImportFilesViewPage", null);
		}

		private static void AddCommonDialogFilters(CommonOpenFileDialog dlg, string? filter)
		{
			if (string.IsNullOrWhiteSpace(filter))
			{
				return;
			}

			// Erwartetes Format (wie OpenFileDialog.Filter): "Text|*.a;*.b|Alle|*.*"
			var parts = filter.Split('|');

			// Parts are read as label and pattern pairs: the eight parts of the filter above give
			// four filters, and a trailing unpaired part is ignored.
			for (var i = 0; i + 1 < parts.Length; i += 2)
			{
				dlg.Filters.Add(new CommonFileDialogFilter(parts[i], parts[i + 1]));
			}
		}
	}
}

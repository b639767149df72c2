/*
 * Runs a wizard window that imports tabular data, either from an ExcelObject or a CsvObject
 * source. The constructor takes the LoadObject and ImportObject instances from the window's XAML
 * resources and links them, so both work on one shared ImportObject. Leaving the source page
 * forwards starts the LoadObject worker, and entering the data page rebuilds the grid through the
 * ImportObject worker. Finishing calls SaveDataAsync. The Open and Save commands read and write
 * import profiles as JSON files tagged "ImportProfil:Excel" or "ImportProfil:Csv".
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.IO;
using System.Text;
using Microsoft.Win32;
using Priletra.life.Configurator.Tools;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using DevExpress.Xpf.Grid;
using System.Windows.Controls;
using DevExpress.Xpf.Bars;
using Raldero.Components.Dialogs;
using Raldero.Components.Wizard;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.life.Import.Excel;
using Priletra.life.Import.Csv;
using Priletra.life.Import.Infos;
using Priletra.life.Import.Properties;
using Priletra.life.Import.Updater;
using Priletra.emaw.Core;
using System.Windows.Threading;
using Priletra.life.Import.MappingTools;
using System.Text.Json;
using System.Threading;
using System.Text.Encodings.Web;

namespace Priletra.life.Import;

/// <summary>
/// Interaktionslogik für ImportTableWizardWindow.xaml
/// </summary>
public partial class ImportTableWizardWindow : Raldero.Components.Windows.ThemedWindow {
	

	/// <summary>
	/// Both fields share offset 0, so writing one reinterprets the same bits as the other; for
	/// example, IntValue = -1 reads back as UIntValue = 4294967295.
	/// </summary>
	[StructLayout(LayoutKind.Explicit)]
	public struct UnionInt32 {
		[FieldOffset(0)]
		public int IntValue;
		[FieldOffset(0)]
		public uint UIntValue;
	}

	readonly LoadObjectClass LoadObject;
	public ImportObjectBase ImportObject;
	/// <summary>
	/// Suggested file name for the save dialog; loading a profile replaces it with that profile's
	/// Bezeichnung.
	/// </summary>
	private string _loadedProfil = "Neues Importprofil.qip";

	public ImportTableWizardWindow(ImportArten ImportArt) {
		InitializeComponent();

		this.Owner = MainModule.GetMainWindow();
		ShowData.Selecting += SelectingShowDataPage;
		Closing += WizardWindow_Closing;
		Closed += WizardWindow_Closed;

		wizard.FinishAsync += wizard_Finish;
		wizard.SelectedPageChanging += wizard_SelectedPageChanging;
		DataGrid.CustomUnboundColumnData += DataGrid_CustomUnboundColumnData;
		// Casting the existing resource instances, rather than creating new objects, keeps the
		// window's bindings pointing at the same objects this code changes.
		LoadObject = (LoadObjectClass)((ObjectDataProvider)FindResource("LoadObject")).ObjectInstance;
		ImportObject = (ImportObjectBase)((ObjectDataProvider)FindResource("ImportObject")).ObjectInstance;
		ImportObject.ImportArt = ImportArt;
		LoadObject.ImportObject = ImportObject;
		LoadObject.ImportArt = ImportArt;
		Log.Info("Excel-Importassistent wird aufgerufen");
	}

	/// <summary>
	/// Setzt die Daten im DataGrid auf NULL, wodurch sie erneut eingelesen werden.
	/// </summary>
	/// <param name="sender">Sender (unbenutzt)</param>
	/// <param name="e">Parameter des Seitenwechsels</param>
	public void SelectingShowDataPage(object sender, WizardSelectedPageChangeEventArgs e) {
		// Only forward navigation rebuilds the grid; going back leaves the loaded rows as they
		// are.
		if (e.SelectionFlags.HasFlag(WizardPageSelectionFlags.Forwards)) {
			var importObject = ImportObject;
			// The grid is attached once; columns and view model are reset before WorkerBegin so
			// the rebuild starts from an empty grid.
			importObject.Datagrid ??= DataGrid;
			DataGrid.Columns.Clear();
			ImportObject.FullTableViewModel = null;
			ImportObject.WorkerBegin();
		}
	}

	private void WizardWindow_Closing(object? sender, System.ComponentModel.CancelEventArgs e) {
		// Closing is cancelled only while no DialogResult is set and the cancel button is
		// disabled; once a DialogResult exists, the window can always close.
		e.Cancel = DialogResult == null && !wizard.CancelButtonEnabled;
	}

	private void WizardWindow_Closed(object? sender, EventArgs e) {
		Log.Info("Excel-Importassistent geschlossen!");
	}

	private async Task wizard_Finish(object sender, System.ComponentModel.CancelEventArgs e) {
		Log.Info("Excel-Import-Assistent wird fertiggestellt");
		Mouse.OverrideCursor = Cursors.Wait;

		// The result is matched by pattern: true shows success, an Exception offers to go back,
		// and any other value matches no case and goes straight to clearing the cache.
		switch (await ImportObject.SaveDataAsync()) {
			case true:
				Log.Info("Excel-Import-Assistent fertiggestellt - erfolgreich");
				Mouse.OverrideCursor = null;
				Msg.Show("Import", "Import fertiggestellt", "Der Import ist nun abgeschlossen.");
				break;
			case Exception x:
				Log.Info("Excel-Import-Assistent abgebrochen - Fehler: " + x.Message);
				Mouse.OverrideCursor = null;
				if (Msg.Show("Import", "Fehler beim Import aus Datei", "Es ist ein unerwarteter Fehler beim Importieren aufgetreten. Genauere Angaben finden sie in der Fehleranalyse.",
						MsgButtons.YesNo, MsgIcons.Question, MsgResult.No, x) == MsgResult.Yes) {
					// Answering Yes returns to the field page and cancels the finish so the wizard
					// stays open; the early return also skips the cache clear.
					wizard.NavigationController.GoToPage(FieldPage, WizardPageSelectionFlags.Forwards);
					e.Cancel = true;
					return;
				}

				break;
		}
		FeldObject.ClearCustomPagesCache();
	}

	private void wizard_SelectedPageChanging(object sender, WizardSelectedPageChangeEventArgs e) {
		bool forward = e.SelectionFlags.HasFlag(WizardPageSelectionFlags.Forwards);
		// Re-entering the source page drops cached custom pages, and leaving it forwards applies
		// the chosen settings.
		if (e.NewSelectedPage == SourcePage) {
			FeldObject.ClearCustomPagesCache();
		}
		if (forward && e.OldSelectedPage == SourcePage) {
			StartApplySettings();
		}
	}

	private void StartApplySettings() {
		// The worker starts when there are no StdIDs to pick from, or when one is already chosen;
		// a non-empty list with no selection starts nothing.
		if (!LoadObject.StdIDs.Any() || LoadObject.StdID.HasValue) {
			LoadObject.WorkerBegin(LoadObjectClass.TodoEnum.Eigenschaften);
		}
	}

	private async void StartLoadSettings() {
		var file = Dialog.ShowFileDialog() as OnlineDirectoryEntryFile;
		if (file == null) {
			return;
		}
		var msg = string.Empty;
		_loadedProfil = file.Bezeichnung;
		// The stream is disposed in the finally block, which also covers every early return below.
		var settings = file.ToStream(true, true);
		try {
			var tag = file.InternalTags.FirstOrDefault(x => x?.StartsWith("ImportProfil:") == true);
			if (tag == null) {
				msg =
					"Die ausgewählte Datei ist kein Import-Profil. Wählen sie ein gültiges Profil aus oder erstellen Sie zuerst eines.";
			}
			else {
				// The text after the last ':' in the tag selects the format, so
				// "ImportProfil:Excel" picks the Excel path and any value other than Excel or Csv
				// is refused.
				bool excel = tag.Split(':').Last() == "Excel";
				bool csv = tag.Split(':').Last() == "Csv";
				if (!excel && !csv) {
					msg = "Das ausgewählte Profil kann nicht in diese Version von Priletra.life importiert werden. Evtl. wurde es mit einer neueren Version gespeichert.";
				}
				else
					try {
						if (excel) {
							ImportObject.Settings = await JsonSerializer.DeserializeAsync<ExcelImportSettings?>(settings);
							var xSettings = (ExcelImportSettings)ImportObject.Settings;
							// A new ExcelObject is built only when the current import data is not
							// one already; otherwise the loaded workbook is reused and only the
							// sheet settings below are applied.
							if (LoadObject.ImportData is not ExcelObject excelObject) {
								LoadObject.ImportData = new ExcelObject();
								if (xSettings.LastUsedOnlineFileId.HasValue) {
									// An online template is accepted only from the same database
									// number as the current user, otherwise an ArgumentException
									// carries the message to the catch below.
									if (xSettings.DefaultOrderClientDatabase != IdentityManager.User.DbNo) {
										throw new ArgumentException(
											"Die zuletzt verwendete Vorlage stammt dem Datenbestand " +
											IdentityManager.User.DbNo +
											". Sie steht hier nicht zur Verfügung. Sie müssen ggfs. das Importprofil dahingehend anpassen.");
									}

									LoadObject.File =
										OnlineDokumentenBibliothek.GetStandaloneFileByID(xSettings
											.LastUsedOnlineFileId.Value);
								} else {
									var dokument =
										new FileInfo(
											Path.Combine(xSettings.LastUsedDirectory, xSettings.LastUsedFile));
									// An already loaded File is kept; the stored path only matters
									// when nothing is loaded, and a missing file then raises
									// FileNotFoundException.
									if (LoadObject.File == null && (!dokument.Exists)) {
										throw new FileNotFoundException();
									}
									if (LoadObject.File == null) LoadObject.File = dokument;
								}

								// Polls IsWorking once per second on a pool thread until it turns
								// false, and only then reads ImportData back as the ExcelObject.
								await Task.Run(() => {
									while (LoadObject.IsWorking) {
										Thread.Sleep(1000);
									}
								});
								excelObject = (ExcelObject)LoadObject.ImportData;
							}

							// The stored StdID is applied only for the same client and database,
							// and never overrides a StdID that is already chosen.
							if (IdentityManager.ClientId == xSettings.DefaultOrderClientId &&
								IdentityManager.User.DbNo == xSettings.DefaultOrderClientDatabase) {
								LoadObject.StdID ??= xSettings.DefaultOrderId;
							}

							// Sheets are matched to stored tables by worksheet name; a sheet with
							// no matching name is switched off.
							if (excelObject.Worksheets != null)
								foreach (var sheet in excelObject.Worksheets) {
									var tbl = xSettings.Tables.FirstOrDefault(x => x.WorksheetName == sheet.Worksheet.Name);

									if (tbl != null) {
										sheet.UseSheet = true;
										sheet.UsePrevTableAsHeader = tbl.UsePreviousTableAsHeader;
										sheet.HeaderCellArea = tbl.HeaderCellArea;
									} else {
										sheet.UseSheet = false;
									}
								}
						} else {
							ImportObject.Settings =
								await JsonSerializer.DeserializeAsync<CsvImportSettings>(settings);
						}

						// Raises change notifications so bound controls refresh after Settings has
						// been replaced.
						ImportObject.Changed("Zuordnung");
						ImportObject.Changed("minlikeQuota");
						ImportObject.Changed("QuotaVisibility");
						LoadObject.Changed("AlwaysCreateBooking");
						return;
					} catch (FileNotFoundException) {
						Msg.Show("Bestandsmanager", "Import-Datei nicht verfügbar",
							"Sie haben bisher keine Import-Datei geladen und die mit dem Profil gespeicherte Datei ist nicht mehr vorhanden.<br/><br/>Laden Sie zuerst die Importdatei und danach das Einstellungsprofil.",
							MsgButtons.OK, MsgIcons.Error);
						return;
					} catch (ArgumentException argex) {
						Msg.Show("Bestandsmanager", "Import-Datei nicht verfügbar", argex.Message,
							MsgButtons.OK, MsgIcons.Error);
						return;
					} catch (Exception ex) {
						msg =
							"Beim Laden des Import-Profils trat ein Fehler auf. Dies kann insbesondere vorkommen, wenn das Profil mit einer neueren Version von Priletra.life gespeichert wurde.";
						if (Msg.Show("Bestandsmanager", "Import-Profil inkompatibel", msg,
							MsgButtons.YesNo, MsgIcons.Error, MsgResult.No, ex) == MsgResult.Yes) {
							// Yes restarts the whole load, reopening the file dialog.
							StartLoadSettings();
						}
						return;
					}

			}

			// Reached only when msg was set (not a profile, or an unknown format), since every
			// other path returns earlier.
			if (Msg.Show("Bestandsmanager", "Import-Profil inkompatibel", msg,
					MsgButtons.YesNo, MsgIcons.Error, MsgResult.No) == MsgResult.Yes) {
				StartLoadSettings();
			}
		}
		finally {
			settings?.Dispose();
		}


	}

	private void StartSaveSettings() {
		var isexcel = ((LoadObject.ImportData is ExcelObject));
		var xlsx = LoadObject.ImportData;
		var result = Dialog.ShowSaveFileDialog(_loadedProfil);
		if (result == null) {
			return;
		}
		// A directory entry is resolved to its TreeNode; any other result is cast to TreeNode
		// directly.
		var tn = result is DirectoryEntryDirectory ded ? ded.TreeNode : (TreeNode)result;

		var settings = ImportObject.Settings;
		// The client, database and StdID are stored so that loading restores StdID only in the
		// same environment.
		settings.DefaultOrderClientDatabase = IdentityManager.User.DbNo;
		settings.DefaultOrderClientId = IdentityManager.ClientId;
		settings.DefaultOrderId = LoadObject.StdID;

		// Depending on the type of File, either the name and directory or the online ID are
		// filled, and the others become null.
		settings.LastUsedFile = (LoadObject.File as FileInfo)?.Name;
		settings.LastUsedDirectory = (LoadObject.File as FileInfo)?.DirectoryName;
		settings.LastUsedOnlineFileId = (LoadObject.File as OnlineDirectoryEntryFile)?.ID;
		// Fields is cleared first so repeated saves do not duplicate entries, and ignored fields
		// are left out.
		settings.Fields.Clear();
		foreach (var feld in ImportObject.Felder.Where(x => !x.IsIgnored)) {
			var tt = new FieldSettings() {
				Name = feld.Bezeichnung, Reference = feld.Reference,
				TargetType = feld.Zielart, TargetTypeId = feld.ZielArtInt, TargetListNo = feld.ZielNr,
				KeyMappingType = feld.Art
			};
			// A custom page target stores its page and tool ID, an additional property target
			// stores its filter field ID, and any other target stores ZielInt as TargetId.
			if (feld is ISupportsCustomPageImport cpfeld && cpfeld.TargetIsCustomPage) {
				tt.IsCustomPage = true;
				tt.CustomPageId = cpfeld.CustomPageId;
				tt.CustomTool = ((ToolBase)cpfeld.CustomTools.SingleOrDefault(x => x.Key == cpfeld.CustomTool)
					.Key).ID;
			} else if (feld is ISupportsMerkmalImport merkmalfeld && merkmalfeld.TargetIsMerkmal) {
				tt.IsAdditionalProperty = true;
				tt.AdditionalPropertyId = merkmalfeld.FilterFeldID;
			} else {
				tt.TargetId = (int?)feld.ZielInt;
			}
			settings.Fields.Add(tt);
		}

		// The writer's inner using disposes it before the stream is rewound; relaxed escaping
		// writes characters such as umlauts unescaped.
		using var stream = new MemoryStream();
		using (var serializer = new Utf8JsonWriter(stream, new JsonWriterOptions() {
				   Indented = false,
				   Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
			   })) {

			if (xlsx is ExcelObject excelObject) {
				var xSettings = (ExcelImportSettings)ImportObject.Settings;
				xSettings.Tables.Clear();
				// Tables is rebuilt from the sheets marked UseSheet, with each sheet's current
				// column count.
				foreach (var sheet in excelObject.Worksheets) {
					if (sheet.UseSheet)
						xSettings.Tables.Add(new TableSettings() {
							HeaderCellArea = sheet.HeaderCellArea, Name = sheet.Name,
							UsePreviousTableAsHeader = sheet.UsePrevTableAsHeader,
							WorksheetName = sheet.Worksheet.Name,
							ColumnsCount = sheet.Columns.Count()
						});
				}
				JsonSerializer.Serialize(serializer, xSettings,
					new JsonSerializerOptions() {
						WriteIndented = false,
						Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
					});
			} else if (xlsx is CsvObject csv) {
				var xSettings = (CsvImportSettings)ImportObject.Settings;
				xSettings.FieldSeparator = csv.ColumnSep.Sep;
				xSettings.Encoding = System.Text.Encoding.UTF8.EncodingName;
				xSettings.UseQuotedText = true;
				xSettings.HeaderLineNo = 1;
				xSettings.FirstDataLineNo = 2;
				xSettings.LineSeparator = Environment.NewLine;
				JsonSerializer.Serialize(serializer, xSettings,
					new JsonSerializerOptions() {
						WriteIndented = false,
						Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
					});
			}
		}
		// Rewinding is needed so that storage reads the JSON from its first byte.
		stream.Seek(0, SeekOrigin.Begin);
		// An existing file is overwritten in place; a new one gets the ImportProfil tag that
		// loading requires.
		var f = tn.GetFile(Dialog.SaveFilename);
		if (f == null) {
			var of = (OnlineDirectoryEntryFile)tn.CreateFile(stream, Dialog.SaveFilename);
			of.InternalTags = ["ImportProfil:" + (isexcel ? "Excel" : "Csv")];
		} else {
			f.FillWithStream(stream);
		}
	}

	private void DataGrid_CustomUnboundColumnData(object sender, GridColumnDataEventArgs e) {
		if (e.IsGetData) {
			// Unbound column values are read from the ImportRow by the column's FieldName; set
			// requests are ignored.
			var row = (ImportRow)e.Source.GetRowByListIndex(e.ListSourceRowIndex);
			e.Value = row[e.Column.FieldName];
		}
	}

	#region Command Bindings

	private void SaveCanExecute(object sender, CanExecuteRoutedEventArgs e) {
		e.CanExecute = true;
	}

	private void SaveExecuted(object sender, ExecutedRoutedEventArgs e) {
		StartSaveSettings();
	}

	private void OpenCanExecute(object sender, CanExecuteRoutedEventArgs e) {
		e.CanExecute = true;
	}

	private void OpenExecuted(object sender, ExecutedRoutedEventArgs e) {
		StartLoadSettings();
	}

	#endregion
}

public class LoadEntry {
	public int ID { get; set; }
	public string Teilnehmer {
		get {
			if (_Name == null) {
				// The formatted name is built once and cached in _Name; a Quota is appended with
				// one decimal, so 87.34 gives the name followed by " (87.3)".
				_Name = Name.ToString(NameType.NameFormat.VornameNachname);
			}
			return _Name + (Quota == null ? "" : $" ({Quota:0.0})");
		}
	}
	public int[] TnvIds { get; set; }
	public int AuftragId { get; set; }
	public decimal? Quota;
	public NameType Name;
	public string _Name;
}

public class LikeObject : LoadEntry {
	public int Art;
	public string Value;
}

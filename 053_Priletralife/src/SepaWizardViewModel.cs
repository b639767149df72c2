/*
 * Drives the SEPA wizard's mode choice, file loading and file saving. SelectModeCommand stores
 * Modus and moves the wizard forward. Load and save read that Modus for their dialog filters, line
 * handling, default file name and payment kind. LoadCommand fills SepaStreams with in-memory
 * copies of the chosen files, and SaveCommand, enabled only while SepaStreams has entries, writes
 * each entry to disk and can then book payments for the selected rows in Rechnungen. Load and save
 * report errors in a message box instead of throwing, and they move the wizard on only when they
 * succeed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using Microsoft.WindowsAPICodePack.Dialogs;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Priletra.life.Content.Auftrag.Agh;
using Priletra.life.Managers.FileSystem;
using Priletra.life.Resources;

namespace Priletra.life;

public partial class SepaWizardViewModel : ViewModelBase
{
    private SepaWizardOptionen _Optionen;

    private Visibility _ZahlungenSpeichernVisibility;

    /// <summary>
    /// Each entry pairs a bare file name with an in-memory copy of its content. Positions are reset
    /// to 0 after loading and again before saving.
    /// </summary>
    private List<Tuple<string, Stream>> _SepaStreams;

    private int _ImportetEntries;

    private int _CorrectedEntries;

    private List<string> _ExceptedFiles;

    private SepaWizardSources _Source;

    private decimal _ImportetCreditAmmount;

    private int _ImportetCreditTransferOrders;

    private decimal _ImportetDebitAmmount;

    private int _ImportetDebitTransferOrders;

    /// <summary>
    /// Starts as true, so saving books payments unless the user turns this off.
    /// </summary>
    private bool _ZahlungenSpeichern = true;

    /// <summary>
    /// These rows are shown for selection. After a successful save, each selected row that carries
    /// a Rechnung gets a payment booked.
    /// </summary>
    public ObservableCollection<SepaWizardRechnung> Rechnungen { get; set; } = new ObservableCollection<SepaWizardRechnung>();

    public SepaWizardWindow Parent { get; set; }

    /// <summary>
    /// Its NavigationController moves the wizard on after mode selection, a successful load and a
    /// successful save, so it must be set before any command runs.
    /// </summary>
    public Raldero.Components.Wizard.Wizard ParentWizard { get; set; }

    /// <summary>
    /// Set by SelectModeCommandExecuted and read by loading and saving to pick the filters, the
    /// line skipping, the default file name and the payment kind.
    /// </summary>
    public SepaWizardModi Modus { get; set; }

    public SepaWizardOptionen Optionen
    {
        get
        {
            // Never returns null: a missing or null-assigned value is replaced with a new
            // SepaWizardOptionen on the next read.
            return _Optionen ?? (_Optionen = new SepaWizardOptionen());
        }
        set
        {
            SetValue(ref _Optionen, value, "Optionen");
        }
    }

    public bool ZahlungenSpeichern
    {
        get
        {
            return _ZahlungenSpeichern;
        }
        set
        {
            SetValue(ref _ZahlungenSpeichern, value, "ZahlungenSpeichern");
        }
    }

    public Visibility ZahlungenSpeichernVisibility
    {
        get
        {
            return _ZahlungenSpeichernVisibility;
        }
        set
        {
            SetValue(ref _ZahlungenSpeichernVisibility, value, "ZahlungenSpeichernVisibility");
        }
    }

    public RelayCommand<SepaWizardModi> SelectModeCommand { get; set; }

    public RelayCommand<string> SaveCommand { get; set; }

    public RelayCommand<string> LoadCommand { get; set; }

    public List<Tuple<string, Stream>> SepaStreams
    {
        get
        {
            return _SepaStreams;
        }
        set
        {
            SetValue(ref _SepaStreams, value, "SepaStreams");
        }
    }

    public int ImportedEntries
    {
        get
        {
            return _ImportetEntries;
        }
        set
        {
            SetValue(ref _ImportetEntries, value, "ImportedEntries");
        }
    }

    public int CorrectedEntries
    {
        get
        {
            return _CorrectedEntries;
        }
        set
        {
            SetValue(ref _CorrectedEntries, value, "CorrectedEntries");
        }
    }

    public List<string> ExceptedFiles
    {
        get
        {
            return _ExceptedFiles;
        }
        set
        {
            // ExceptedFilesVisibility is computed, so it is raised here when the list is replaced.
            // Adding to the existing list in place raises nothing.
            SetValue(ref _ExceptedFiles, value, delegate
            {
                RaisePropertyChanged("ExceptedFilesVisibility");
            }, "ExceptedFiles");
        }
    }

    public Visibility ExceptedFilesVisibility
    {
        get
        {
            // Visible only for a non-null list with at least one entry. Null and empty both give
            // Collapsed.
            if (ExceptedFiles != null && ExceptedFiles.Any())
            {
                return Visibility.Visible;
            }
            return Visibility.Collapsed;
        }
    }

    public AghAbrechnungViewModel AghAbrechnung { get; set; }

    public SepaWizardSources Source
    {
        get
        {
            return _Source;
        }
        set
        {
            SetValue(ref _Source, value, "Source");
        }
    }

    public decimal ImportetCreditAmmount
    {
        get
        {
            return _ImportetCreditAmmount;
        }
        set
        {
            SetValue(ref _ImportetCreditAmmount, value, "ImportetCreditAmmount");
        }
    }

    public int ImportetCreditTransferOrders
    {
        get
        {
            return _ImportetCreditTransferOrders;
        }
        set
        {
            SetValue(ref _ImportetCreditTransferOrders, value, "ImportetCreditTransferOrders");
        }
    }

    public decimal ImportetDebitAmmount
    {
        get
        {
            return _ImportetDebitAmmount;
        }
        set
        {
            SetValue(ref _ImportetDebitAmmount, value, "ImportetDebitAmmount");
        }
    }

    public int ImportetDebitTransferOrders
    {
        get
        {
            return _ImportetDebitTransferOrders;
        }
        set
        {
            SetValue(ref _ImportetDebitTransferOrders, value, "ImportetDebitTransferOrders");
        }
    }

    protected override bool ChangeTrackingEnabled => false;

    public SepaWizardViewModel()
    {
        LoadCommand = new RelayCommand<string>(LoadCommandExecuted);
        // Save can execute only while SepaStreams is non-null and holds at least one entry.
        SaveCommand = new RelayCommand<string>(SaveCommandExecuted, (string parameter) => SepaStreams?.Any() == true);
        SelectModeCommand = new RelayCommand<SepaWizardModi>(SelectModeCommandExecuted);
    }

    private void SelectModeCommandExecuted(SepaWizardModi parameter)
    {
        // Each known mode is stored as it is. Any other value throws before the wizard moves on.
        switch (parameter)
        {
        case SepaWizardModi.Lastschrift:
            Modus = SepaWizardModi.Lastschrift;
            break;
        case SepaWizardModi.Überweisung:
            Modus = SepaWizardModi.Überweisung;
            break;
        case SepaWizardModi.Umsatzimport:
            Modus = SepaWizardModi.Umsatzimport;
            break;
        case SepaWizardModi.Zahlungsimport:
            Modus = SepaWizardModi.Zahlungsimport;
            break;
        default:
            throw new ArgumentException("Parameter is not allowed", "CommandParameter");
        }
        ParentWizard.NavigationController.NavigateForward();
    }

    private void LoadCommandExecuted(string parameter)
    {
        switch (parameter)
        {
        // Only "FILE" is handled, and any other parameter throws.
        case "FILE":
        {
            using CommonOpenFileDialog commonOpenFileDialog = new CommonOpenFileDialog();
            commonOpenFileDialog.AddToMostRecentlyUsedList = false;
            commonOpenFileDialog.EnsureFileExists = true;
            commonOpenFileDialog.EnsurePathExists = true;
            commonOpenFileDialog.Multiselect = true;
            commonOpenFileDialog.Title = "Datei(en) auswählen";
            CommonOpenFileDialog commonOpenFileDialog2 = commonOpenFileDialog;
            // Only the two import modes add filters. For Lastschrift and Überweisung no filter is
            // added.
            switch (Modus)
            {
            case SepaWizardModi.Umsatzimport:
                AddCommonDialogFilters(commonOpenFileDialog2, "SWIFT MT 940 - Dateien|*.sta|Alle Dateien|*.*");
                break;
            case SepaWizardModi.Zahlungsimport:
                AddCommonDialogFilters(commonOpenFileDialog2, "SEPA-XML - Dateien|*.xml|Alle Dateien|*.*");
                break;
            }
            try
            {
                // Starts in whatever GetDirectoryIfExists returns for the stored export folder,
                // with Documents passed as the fallback. Any exception is swallowed, leaving the
                // dialog's own default folder.
                commonOpenFileDialog2.InitialDirectory = FileSystemManager.GetDirectoryIfExists(App.Settings.SepaExportDirectory, Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
            }
            catch (Exception)
            {
            }
            commonOpenFileDialog2.Multiselect = true;
            commonOpenFileDialog2.Title = "Datei(en) auswählen";
            // Cancelling leaves SepaStreams and the wizard page as they were.
            if (commonOpenFileDialog2.ShowDialog() != CommonFileDialogResult.Ok)
            {
                break;
            }
            try
            {
                // Replaces any earlier set, so each load starts from an empty list.
                SepaStreams = new List<Tuple<string, Stream>>();
                foreach (string fileName in commonOpenFileDialog2.FileNames)
                {
                    // FileShare.None keeps other processes from opening the file while it is being
                    // copied.
                    FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.None);
                    FileInfo fileInfo = new FileInfo(fileName);
                    // The entry is keyed by the bare file name, and the writer below fills its
                    // MemoryStream through SepaStreams.Last().
                    SepaStreams.Add(new Tuple<string, Stream>(fileInfo.Name, new MemoryStream()));
                    StreamReader streamReader = new StreamReader(stream);
                    // AutoFlush pushes each written line straight into the MemoryStream, and the
                    // writer reuses the reader's encoding.
                    StreamWriter streamWriter = new StreamWriter(SepaStreams.Last().Item2, streamReader.CurrentEncoding)
                    {
                        AutoFlush = true
                    };
                    // flag records that the start of the content has been found. Once it is set,
                    // every further line is copied.
                    bool flag = false;
                    while (!streamReader.EndOfStream)
                    {
                        string text = streamReader.ReadLine();
                        if (!flag)
                        {
                            switch (Modus)
                            {
                            case SepaWizardModi.Umsatzimport:
                                // MT 940 lines before the first one starting with ":20:" are
                                // dropped. For example, lines A, B, ":20:X", C give a copy holding
                                // ":20:X" and C. A file with no ":20:" line gives an empty copy.
                                if (!text.StartsWith(":20:"))
                                {
                                    continue;
                                }
                                flag = true;
                                break;
                            case SepaWizardModi.Zahlungsimport:
                                // SEPA-XML keeps every line from the first one. The other modes
                                // never set flag but never skip a line either.
                                flag = true;
                                break;
                            }
                        }
                        // The final line is written without a trailing line break, so the copy
                        // ends on its last text.
                        if (streamReader.EndOfStream)
                        {
                            streamWriter.Write(text);
                            break;
                        }
                        streamWriter.WriteLine(text);
                    }
                    // Flushing and rewinding lets whoever reads the entry start at its first
                    // copied byte.
                    stream.Close();
                    SepaStreams.Last().Item2.Flush();
                    SepaStreams.Last().Item2.Position = 0L;
                    // Saved once per file, so after a multi-select the folder of the last file is
                    // the one kept.
                    App.Settings.SepaExportDirectory = fileInfo.DirectoryName;
                }
                // Reached only after every selected file was copied.
                ParentWizard.NavigationController.NavigateForward();
            }
            catch (Exception check)
            {
                // On failure the wizard stays on this page, and SepaStreams keeps the files copied
                // before the error.
                Exception ex = check;
                Msg.Show("Import-Assistent", Strings.TopFehlerLaden, "Beim Laden der Umsatz-/Zahlungsdaten aus einer Datei trat ein Fehler auf. Die Fehleranalyse gibt Aufschluss über die Ursache.", MsgButtons.OK, MsgIcons.Error, MsgResult.OK, ex);
            }
            break;
        }
        default:
            throw new ArgumentException("Parameter is not allowed", "CommandParameter");
        }
    }

    /// <summary>
    /// "FILE" writes the generated payment file(s) to the file the user picks (more than one get
    /// a number after the name) and remembers its folder. With ZahlungenSpeichern, each selected
    /// invoice then gets its payment booked for today in the mode's payment kind. Anything else
    /// throws.
    /// </summary>
    private void SaveCommandExecuted(string parameter)
    {
        if (parameter != "FILE")
            throw new ArgumentException("Parameter is not allowed", "CommandParameter");

        using CommonSaveFileDialog dialog = new CommonSaveFileDialog
        {
            Title = "Zahlungsdatei speichern",
            DefaultExtension = "xml",
            AlwaysAppendDefaultExtension = true,
            DefaultFileName = $"SEPA-{Modus}-{DateTime.Now:yyyyMMdd-HHmm}.xml",
        };
        // With the initializer above, the default name carries the mode and the time to the
        // minute. For example, Überweisung at 14:05 gives SEPA-Überweisung-<yyyyMMdd>-1405.xml.
        dialog.Filters.Add(new CommonFileDialogFilter("SEPA-XML - Dateien", "*.xml"));
        try
        {
            // Uses the same starting-folder lookup as loading, and failures are ignored here too.
            dialog.InitialDirectory = FileSystemManager.GetDirectoryIfExists(App.Settings.SepaExportDirectory, Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
        }
        catch (Exception)
        {
        }
        // Cancelling writes no file and books no payment.
        if (dialog.ShowDialog() != CommonFileDialogResult.Ok)
            return;

        try
        {
            for (int i = 0; i < SepaStreams.Count; i++)
            {
                // A single stream uses the chosen name as it is. With several, a counter goes
                // before the extension: Export\SEPA.xml with three streams gives SEPA-1.xml,
                // SEPA-2.xml and SEPA-3.xml in Export.
                string fileName = SepaStreams.Count == 1 ? dialog.FileName
                    : Path.Combine(Path.GetDirectoryName(dialog.FileName)!, $"{Path.GetFileNameWithoutExtension(dialog.FileName)}-{i + 1}{Path.GetExtension(dialog.FileName)}");
                Stream stream = SepaStreams[i].Item2;
                // Rewinding first means a repeated save writes the whole content again instead of
                // nothing.
                stream.Position = 0;
                // FileMode.Create overwrites an existing file of the same name.
                using (FileStream file = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                    stream.CopyTo(file);
            }
            // Reached only after all files were written, so the next dialog opens in this folder.
            App.Settings.SepaExportDirectory = Path.GetDirectoryName(dialog.FileName);

            // Payments are booked only when ZahlungenSpeichern is still on and Source is
            // Rechnungsschreibung. An exception while writing files skips booking entirely.
            if (ZahlungenSpeichern && Source == SepaWizardSources.Rechnungsschreibung)
            {
                // Lastschrift mode books direct-debit payments, and every other mode books
                // transfers.
                int zahlungsweise = (int)(Modus == SepaWizardModi.Lastschrift ? Raldero.Types.Enums.Zahlarten.Lastschrift : Raldero.Types.Enums.Zahlarten.Überweisung);
                // One data context collects every payment and is disposed after the single save
                // below.
                using var ctx = ConnectionManager.NewDataContext("SepaWizardZahlungen");
                // Selected rows without a Rechnung are skipped. Each remaining row gets one
                // payment of its full Betrag, dated today with the time cut off, while the
                // creation stamp keeps the time.
                foreach (SepaWizardRechnung rechnung in Rechnungen.Where(x => x.IsSelected && x.Rechnung != null))
                {
                    ctx.RechnungenZahlungen.Add(new data.EntityClasses.RechnungenZahlungen
                    {
                        RechnungID = rechnung.Rechnung.ID,
                        Betrag = rechnung.Betrag,
                        Datum = DateTime.Now.Date,
                        Zahlungsweise = zahlungsweise,
                        Bemerkungen = "SEPA-Assistent",
                        TechDaten = new data.ValueTypeClasses.TechDatenType { ErstelltDatum = DateTime.Now, ErstelltUser = MainModule.ActUser.Acronym },
                    });
                }
                // Writes all collected payments in one call. If it throws, the files are already
                // on disk and the message below is shown while the wizard stays on this page.
                ctx.SaveChanges();
            }
            ParentWizard.NavigationController.NavigateForward();
        }
        catch (Exception ex)
        {
            Msg.Show("SEPA-Assistent", "Fehler beim Speichern", "Die Zahlungsdatei konnte nicht gespeichert werden. Die Fehleranalyse gibt Aufschluss über die Ursache.", MsgButtons.OK, MsgIcons.Error, MsgResult.OK, ex);
        }
    }

    /// <summary>
    /// Splits a pipe-separated filter string into description and pattern pairs. For example,
    /// "SEPA-XML - Dateien|*.xml|Alle Dateien|*.*" yields two filters. A trailing description with
    /// no pattern is ignored, and a null, empty or whitespace string adds nothing.
    /// </summary>
    private static void AddCommonDialogFilters(CommonOpenFileDialog dlg, string filter)
    {
        if (string.IsNullOrWhiteSpace(filter))
        {
            return;
        }
        string[] array = filter.Split('|');
        for (int i = 0; i + 1 < array.Length; i += 2)
        {
            dlg.Filters.Add(new CommonFileDialogFilter(array[i], array[i + 1]));
        }
    }
}

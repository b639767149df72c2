/*
 * Runs a wizard for exchanging time-tracking data, both imports and exports. SelectModeCommand
 * stores the chosen Modus and moves the wizard on for export modes. OpenCommand lets the user pick
 * files and starts loading them through the ASES or AIDA interface or LoadHortimaxData.
 * ImportDoCommand then applies the loaded times, or writes account labels from a Schnittstelle
 * into the database. SaveCommand writes export files through ASES, AIDA or TimeCard. All commands
 * share the IsCalculating busy flag, the wizard reference in ParentWizard, and the import and
 * export folders remembered in App.Settings, so ParentWizard must be set before any command that
 * navigates runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Threading;
using Raldero.Components.UI;
using Raldero.Components.Wizard;
using Microsoft.EntityFrameworkCore;
using Microsoft.Win32;
using Microsoft.WindowsAPICodePack.Dialogs;
using Priletra.DATEV;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.life.Managers;
using Priletra.life.Managers.FileSystem;
using Priletra.life.Zeiterfassung;
using Priletra.life.Resources;
using Raldero.Types.Enums;

namespace Priletra.life
{
    public partial class ZeitenAustauschWizardViewModel : ViewModelBase
    {
        /// <summary>
        /// Referenz auf den Wizard, in den diese VM integriert ist (zur Steuerung von Navigationselementen)
        /// </summary>
        private Wizard ParentWizard;

        /// <summary>
        /// The owning wizard control, assigned through SetParent; it is kept apart from
        /// ParentWizard, which the commands use for navigation.
        /// </summary>
        private ZeitenAustauschWizard Parent;

        /// <summary>
        /// Backing fields of the bindable properties further down. Assigning the property rather
        /// than the field raises the change notification that bound views depend on.
        /// </summary>
        private bool _toDoAlleNichtExportierten;
        private bool _toDoAlle;
        private bool _toDoAlleImRechnungszeitraum;
        private bool _toDoAlleImLeistungszeitraum;
        private bool _toDoAusgangsrechnungen;
        private bool _toDoEingangsrechnungen;
        private bool _toDoGutschriften;
        private bool _toDoStornorechnungen;
        private bool _toDoDebitoren;
        private bool _toDoKreditoren;
        private bool _toDoTn;
        private bool _toDoMgl;
        private bool _toDoFaelle;
        private bool _toDoMa;
        private bool _toDoKontakte;
        private int? _kontoVon;
        private int? _kontoBis;
        private bool _toDoAlleDebKred;
        private bool _toDoAlleKonten;
        private ZeitraumType _exportzeitraum;
        /// <summary>
        /// Set while a load, import or save runs in the background and cleared by the matching
        /// completion callback or finally block.
        /// </summary>
        private bool _isCalculating;
        private Schnittstelle _importData;
        private ZeitraumType _zeitraum;
        private IEnumerable<Rechnungen> _exportRechnungen;
        private int _exportReCount;
        private int _exportBuchungssaetzeCount;
        private IEnumerable<Konten> _exportKonten;
        private Dictionary<int, CommonEntityBase> _exportDebitorenKreditoren;

        /// <summary>
        /// The commands of the wizard's pages and the two time interfaces; the period starts empty.
        /// </summary>
        public ZeitenAustauschWizardViewModel()
        {
            // Zeitraum starts empty, but the ASES and AIDA save cases read Zeitraum.Von.Value and
            // Zeitraum.Bis.Value for the file name, so both dates must be filled in before those
            // exports.
            _zeitraum = new ZeitraumType();
            // ASES and AIDA are created here. TimeCard gets no value in this class and must be
            // assigned through its property before the TimeCard save case or its CanExecute check
            // is used.
            AIDA = new AIDAInterface();
            ASES = new ASESInterface();
            // SelectModeCommand and OpenCommand have no CanExecute and are always enabled.
            // ImportDoCommand and SaveCommand are enabled only when data is loaded or selected.
            SelectModeCommand = new RelayCommand(SelectModeCommandExecuted);
            OpenCommand = new RelayCommand(OpenCommandExecuted);
            ImportDoCommand = new RelayCommand(ImportDoCommandExecuted, ImportDoCommandCanExecute);
            SaveCommand = new RelayCommand(SaveCommandExecuted, SaveCommandCanExecute);
        }

        /// <summary>
        /// Referenz auf den Wizard, in den diese VM integriert ist (zur Steuerung von Navigationselementen)
        /// </summary>
        /// <param name="Wizard"></param>
        public ZeitenAustauschWizardViewModel(Wizard Wizard)
            : this()
        {
            // Chaining to this() means the interfaces and commands exist before the wizard
            // reference is stored.
            ParentWizard = Wizard;
        }

        /// <summary>
        /// Referenz auf den Wizard, in den diese VM integriert ist (zur Steuerung von Navigationselementen)
        /// </summary>
        public void SetParentWizard(Wizard Wizard)
        {
            // Lets a view model built with the parameterless constructor receive its wizard
            // afterwards. Most navigation calls in the commands dereference ParentWizard without a
            // null check; only SelectModeCommandExecuted uses ?.
            ParentWizard = Wizard;
        }

        internal void SetParent(ZeitenAustauschWizard ZeitenAustauschWizard)
        {
            // Stores the owning wizard; the assignment simply replaces any earlier value.
            Parent = ZeitenAustauschWizard;
        }

        /// <summary>
        /// Gibt an, ob es sich um ein Import- oder ein Exportmodus handelt.
        /// </summary>
        public ZeitenAustauschWizardModi Modus
        {
            get => _modus;
            set
            {
                // The notification fires on every assignment, including when the value does not
                // change.
                _modus = value;
                Changed("Modus");
            }
        }

        /// <summary>
        /// Befehl zur Auswahl des Modus 
        /// </summary>
        public RelayCommand SelectModeCommand { get; set; }

        /// <summary>
        /// Befehl zum vollziehen aller awählten Schritte
        /// </summary>
        public RelayCommand ExportDoCommand { get; set;  }

        /// <summary>
        /// Befehl zum vollziehen aller awählten Schritte
        /// </summary>
        /// <param name="parameter">
        /// Parameter "ASESFILE" übernimmt die ASES-Zeiten
        /// Parameter "AIDAFILE" übernimmt die AIDA-Zeiten
        /// Sonst wird eine DATEV-Schnittstelle erwartet
        /// </param>
        public RelayCommand ImportDoCommand { get; set; }

        /// <summary>
        /// Befehl zum Öffnen der Importdaten
        /// </summary>
        /// <param name="parameter">
        /// Parameter "HORTIMAXFILE" P-Plus-Exportdatei(en)
        /// Parameter "ASESFILE" CSV-Datei(en) ASES
        /// Parameter "AIDAFILE" CSV-Datei(en) AIDA
        /// </param>
        public RelayCommand OpenCommand { get; set; }

        private void OpenCommandExecuted(object Arg)
        {
            // A null argument becomes a null string, which matches no case and ends in the
            // ArgumentException of the default branch.
            string CommandParameter = Arg != null ? Arg.ToString() : null;
            switch (CommandParameter)
            {
                case "HORTIMAXFILE":
                    // The dialog is disposed when this block ends. The file names are copied into
                    // an array when the load is started, so the background work does not depend on
                    // the disposed dialog.
                    using (var dlg = new CommonOpenFileDialog())
                    {
                        // Multiselect allows several files in one import. EnsureFileExists and
                        // EnsurePathExists make the dialog reject names that do not exist.
                        dlg.AddToMostRecentlyUsedList = false;
                        dlg.EnsureFileExists = true;
                        dlg.EnsurePathExists = true;
                        dlg.Multiselect = true;
                        dlg.Title = "Importdatei(en) auswählen";
                        // The pipe-separated string becomes two filter entries. One is the label
                        // "P-Plus-Exportdateien" with "*.csv;*.xls;*.xlsx", and the other is "Alle
                        // Dateien" with "*.*".
                        AddCommonDialogFilters(dlg, 
                            "P-Plus-Exportdateien|*.csv;*.xls;*.xlsx" +
                            "|Alle Dateien|*.*"
                            );
                        // If looking up the start folder throws, the exception is swallowed and
                        // the dialog opens in its own default folder.
                        try
                        {
                            // Passes the remembered import folder and the user's documents folder;
                            // the result becomes the folder the dialog starts in.
                            dlg.InitialDirectory = FileSystemManager.GetDirectoryIfExists(
                                App.Settings.DatevImportDirectory,
                                Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
                        }
                        catch (Exception)
                        {
                        }
                        
                        // On cancel nothing happens: no navigation, no busy flag, and the switch
                        // is left through the break below.
                        if (dlg.ShowDialog() == CommonFileDialogResult.Ok)
                        {
                            try
                            {
                                // Next is enabled just long enough for NavigateForward to move one
                                // page on, then disabled again so the user cannot advance while
                                // the load is running. The completion callback enables it again on
                                // success.
                                ParentWizard.ActivePage.NextButtonEnabled = true;
                                ParentWizard.NavigationController.NavigateForward();
                                ParentWizard.ActivePage.NextButtonEnabled = false;

                                // Marks the view model busy until the completion callback resets
                                // the flag.
                                IsCalculating = true;
                                // LoadHortimaxData receives the selected file names, and its
                                // return value is handed to the callback. The callback sorts the
                                // result into three cases: an ArgumentException is a data problem,
                                // any other exception is rethrown, and anything else counts as
                                // success.
                                ThreadHelper.BeginAsyncThenDispatcher(LoadHortimaxData,
                                    Import =>
                                                                    {
                                                                        IsCalculating = false;
                                                                        // Data problems are shown as a warning. Line breaks
                                                                        // in the message are turned into <br /> because the
                                                                        // message body is built as markup.
                                                                        if (Import is ArgumentException argumentException)
                                                                        {
                                                                            Msg.Show("Zeiterfassung", "Fehlende Daten",
                                                                                "Folgender Fehler ist beim Import aufgetreten:<br />" +
                                                                                argumentException.Message.Replace(Environment.NewLine, "<br />") +
                                                                                "<br /><br />Beheben Sie das Problem und starten Sie den Import erneut.",
                                                                                MsgButtons.OK, MsgIcons.Warning, exception: argumentException);
                                                                            // Going back one page returns the user to the file
                                                                            // choice, so the import can be started again after
                                                                            // the problem is fixed.
                                                                            ParentWizard.NavigationController.NavigateBackward();
                                                                        }
                                                                        else if (Import is Exception exception)
                                                                        {
                                                                            // Any other exception is thrown again from the
                                                                            // callback rather than being handled here.
                                                                            throw exception;
                                                                        }
                                                                        else
                                                                        {
                                                                            // On success Next is enabled and the wizard moves on
                                                                            // to the page that follows the loading page.
                                                                            ParentWizard.ActivePage.NextButtonEnabled = true;
                                                                            ParentWizard.NavigationController.NavigateForward();
                                                                        }

                                    },
                                    dlg.FileNames.ToArray());

                                // Stores the folder of dlg.FileName so the next import dialog
                                // opens there. This runs right after the load has been started,
                                // not after it finishes.
                                App.Settings.DatevImportDirectory = new FileInfo(dlg.FileName).DirectoryName;
                                // The FILE case only breaks, so this jump leaves the switch while
                                // the started load carries on.
                                goto case "FILE"; // nach dem Start des Thread führen wir das case FILE aus.
                            }
                            catch (Exception ex)
                            {
                                // Errors raised while starting the load are reported in a dialog
                                // with the exception attached, and then the switch is left through
                                // the FILE case.
                                Msg.Show("Datenaustauschassistent", Strings.TopFehlerLaden, "Beim Laden der Importdaten trat ein Fehler auf. Die Fehleranalyse gibt Ausschluss über die Ursache.", MsgButtons.OK, MsgIcons.Error, exception: ex);
                                goto case "FILE";
                            }
                        }
                    }

                    // Reached when the dialog was cancelled.
                    break;
                // Same flow as the case above, except that the chosen files go to
                // ASES.ImportingZeiten, which reports success through a bool callback.
                case "ASESFILE":
                    using (var dlg = new CommonOpenFileDialog())
                    {
                        dlg.AddToMostRecentlyUsedList = false;
                        dlg.EnsureFileExists = true;
                        dlg.EnsurePathExists = true;
                        dlg.Multiselect = true;
                        dlg.Title = "Importdatei(en) auswählen";
                        AddCommonDialogFilters(dlg, 
                            "Atoss ASES-Exportdateien|*.csv" +
                            "|Alle Dateien|*.*"
                            );
                        try
                        {
                            dlg.InitialDirectory = FileSystemManager.GetDirectoryIfExists(
                                App.Settings.DatevImportDirectory,
                                Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
                        }
                        catch (Exception)
                        {
                        }

                        if (dlg.ShowDialog() == CommonFileDialogResult.Ok)
                        {
                            try
                            {
                                ParentWizard.ActivePage.NextButtonEnabled = true;
                                ParentWizard.NavigationController.NavigateForward();
                                ParentWizard.ActivePage.NextButtonEnabled = false;
                                IsCalculating = true;

                                // BeginInvoke queues the import on the UI dispatcher and returns
                                // at once. This method therefore finishes, and the page change is
                                // processed before the import runs.
                                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                                        {
                                                            // A false result sends the wizard back to the file
                                                            // choice. IsCalculating is cleared whether or not
                                                            // the import worked.
                                                            ASES.ImportingZeiten(dlg.FileNames.ToArray(),
                                                                Imported =>
                                                                                {
                                                                                    if (!Imported)
                                                                                    {
                                                                                        ParentWizard.NavigationController.NavigateBackward();
                                                                                    }

                                                                                    IsCalculating = false;
                                                                                });
                                }));
                                // The folder is remembered immediately, before the queued import
                                // has run.
                                App.Settings.DatevImportDirectory = new FileInfo(dlg.FileName).DirectoryName;

                                goto case "FILE"; // nach dem Start des Thread führen wir das case FILE aus.
                            }
                            catch (Exception ex)
                            {
                                Msg.Show("Datenaustauschassistent", Strings.TopFehlerLaden, "Beim Laden der Importdaten trat ein Fehler auf. Die Fehleranalyse gibt Ausschluss über die Ursache.", MsgButtons.OK, MsgIcons.Error, exception: ex);
                                goto case "FILE";
                            }
                        }
                    }

                    break;
                // Same flow as the ASES case, with a plain CSV filter and AIDA.ImportingZeiten as
                // the importer.
                case "AIDAFILE":
                    using (var dlg = new CommonOpenFileDialog())
                    {
                        dlg.AddToMostRecentlyUsedList = false;
                        dlg.EnsureFileExists = true;
                        dlg.EnsurePathExists = true;
                        dlg.Multiselect = true;
                        dlg.Title = "Importdatei(en) auswählen";
                        AddCommonDialogFilters(dlg, 
                            "CSV-Dateien|*.csv" +
                            "|Alle Dateien|*.*"
                            );
                        try
                        {
                            dlg.InitialDirectory = FileSystemManager.GetDirectoryIfExists(
                                App.Settings.DatevImportDirectory,
                                Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
                        }
                        catch (Exception)
                        {
                        }

                        if (dlg.ShowDialog() == CommonFileDialogResult.Ok)
                        {
                            try
                            {
                                ParentWizard.ActivePage.NextButtonEnabled = true;
                                ParentWizard.NavigationController.NavigateForward();
                                ParentWizard.ActivePage.NextButtonEnabled = false;

                                IsCalculating = true;

                                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    AIDA.ImportingZeiten(dlg.FileNames.ToArray(),
                                        Imported =>
                                        {
                                            if (!Imported)
                                            {
                                                ParentWizard.NavigationController.NavigateBackward();
                                            }

                                            IsCalculating = false;
                                        });
                                }));
                                App.Settings.DatevImportDirectory = new FileInfo(dlg.FileName).DirectoryName;

                                goto case "FILE"; // nach dem Start des Thread führen wir das case FILE aus.
                            }
                            catch (Exception ex)
                            {
                                Msg.Show("Datenaustauschassistent", Strings.TopFehlerLaden, "Beim Laden der Importdaten trat ein Fehler auf. Die Fehleranalyse gibt Ausschluss über die Ursache.", MsgButtons.OK, MsgIcons.Error, exception: ex);
                                goto case "FILE";
                            }
                        }
                    }
                    break;
                // Target of the goto statements above; a "FILE" parameter passed directly does
                // nothing.
                case "FILE":
                    break;
                // Any other parameter, null included, throws. nameof gives the parameter name
                // "CommandParameter".
                default: 
                    throw new ArgumentException("Parameter is not allowed", nameof(CommandParameter));
            }
        }

        /// <summary>
        /// Zerlegt einen Filterstring der Form "Name1|*.ext1;*.ext2|Name2|*.*"
        /// und fügt jede entstandene Filterkombination dem CommonOpenFileDialog hinzu.
        /// </summary>
        private static void AddCommonDialogFilters(CommonOpenFileDialog dlg, string filter)
        {
            // A null, empty or whitespace filter string adds no filters.
            if (string.IsNullOrWhiteSpace(filter)) return;
            var parts = filter.Split('|');
            // Parts are taken in pairs of display name and pattern. For example, "A|*.a|B" splits
            // into three parts: i=0 adds the filter (A, *.a), then i=2 stops because 3 < 3 is
            // false, so the unpaired "B" is ignored.
            for (var i = 0; i + 1 < parts.Length; i += 2)
            {
                // The second part may hold several patterns separated by semicolons, such as
                // "*.csv;*.xls", which the filter takes as one list.
                dlg.Filters.Add(new CommonFileDialogFilter(parts[i], parts[i + 1]));
            }
        }

        /// <summary>
        /// Befehl zum Importieren des Datensatzes.
        /// </summary>
        /// <param name="Arg">
        /// Parameter "ASESFILE" übernimmt die ASES-Zeiten
        /// Parameter "AIDAFILE" übernimmt die AIDA-Zeiten
        /// Sonst wird eine DATEV-Schnittstelle erwartet
        /// </param>
        private void ImportDoCommandExecuted(object Arg)
        {
            // Set before the switch. The ASES and AIDA cases clear it in their callbacks, and the
            // default case clears it in its finally block.
            IsCalculating = true;
            // The as cast yields null for any argument that is not a string, such as a
            // Schnittstelle, so that argument falls into the default case.
            var CommandParameter = Arg as string;
            switch (CommandParameter)
            {
                case "ASESFILE":
                    // SettingAnwesenheiten reports a bool. On true the wizard moves forward; on
                    // false it stays on the current page so the user can retry.
                    ASES.SettingAnwesenheiten(result =>
                    {
                        if (result)
                        {
                            ParentWizard.ActivePage.NextButtonEnabled = true;
                            ParentWizard.NavigationController.NavigateForward();
                        }

                        IsCalculating = false;
                    });
                    break;
                case "AIDAFILE":
                    AIDA.SettingAnwesenheiten(result =>
                    {
                        if (result)
                        {
                            ParentWizard.ActivePage.NextButtonEnabled = true;
                            ParentWizard.NavigationController.NavigateForward();
                        }

                        IsCalculating = false;
                    });
                    break;
                default:
                    {
                        try
                        {
                        // In the default case the parameter itself must be a Schnittstelle. Any
                        // other type makes the cast throw, and the finally block still clears the
                        // busy flag before the exception leaves the command.
                        var datev = (Schnittstelle)Arg;
                        // All lookups below are limited to the current client.
                        var actmandantid = IdentityManager.ClientId;
                        // WjBeginn must have a value; its date picks the target fiscal year.
                        var wjbegin = datev.Header.WjBeginn.Value;
                        // The context is disposed when the try block ends, after SaveChanges has
                        // run or an exception has been thrown.
                        using var db = ConnectionManager.NewDataContext();
                        // Finds the client's non-deleted fiscal year whose period starts exactly
                        // on WjBeginn. SingleOrDefault throws if more than one row matches.
                        var wj = (from y in db.Wirtschaftsjahre
                                  where y.MandantID == actmandantid && y.TechDaten.Geloescht == false &&
                                        y.Zeitraum.Von.Value == wjbegin
                                  select y).SingleOrDefault();
                        // A missing fiscal year aborts the import with a message that names the
                        // start date. Nothing has been written at that point.
                        if (wj == null)
                            throw new Exception("Ein Wirtschaftsjahr mit dem Beginn am " + wjbegin.ToShortDateString() +
                                                " ist nicht vorhanden.");
                        // Only account-label data (KONTENBESCHR) is handled. Every other format
                        // name throws NotImplementedException.
                        switch (datev.Header.Formatname)
                        {
                            case Formatnamen.KONTENBESCHR:
                                {
                                    // Loads all non-deleted accounts of the fiscal year once, so
                                    // each row below is matched in memory instead of by a separate
                                    // query.
                                    var konten = (from y in db.Konten
                                                  where y.WirtschaftsjahrID == wj.ID && y.TechDaten.Geloescht == false
                                                  select y).ToArray();
                                    foreach (var daten in datev.Daten.Cast<SchnittstellenKontenbeschriftungen>())
                                    {
                                        // Each imported row is matched to an existing account by
                                        // its account number.
                                        var kontonummer = daten.Konto;
                                        // SingleOrDefault throws if two loaded accounts share the
                                        // same number.
                                        var konto = konten.Where(y => y.Konto == kontonummer).SingleOrDefault();
                                        if (konto == null)
                                        {
                                            // For a missing account, the existing account with the
                                            // next lower number serves as a template. Example:
                                            // with accounts 1000, 1200 and 1800, a new account
                                            // 1500 copies from 1200. A new account 0500 has no
                                            // template and keeps only the imported number and
                                            // label.
                                            var nextKonto = (from y in konten where y.Konto < kontonummer orderby y.Konto descending select y).FirstOrDefault();
                                            konto = new Konten { WirtschaftsjahrID = wj.ID, Konto = kontonummer, Beschriftung = daten.Kontenbeschriftung };
                                            // An account counts as individually labelled only when
                                            // the import supplied a non-empty label.
                                            konto.IndividuelleBeschriftung = !string.IsNullOrEmpty(konto.Beschriftung);
                                            if (nextKonto != null)
                                            {
                                                // An empty imported label is replaced by the
                                                // template's label. IndividuelleBeschriftung was
                                                // computed before this copy, so it stays false.
                                                if (string.IsNullOrEmpty(konto.Beschriftung))
                                                    konto.Beschriftung = nextKonto.Beschriftung;
                                                // The tax key, function, type, purpose and tax-kind
                                                // settings are copied from the template.
                                                konto.BUSchluessel = nextKonto.BUSchluessel;
                                                konto.FE = nextKonto.FE;
                                                konto.Funktion = nextKonto.Funktion;
                                                konto.HFTyp = nextKonto.HFTyp;
                                                konto.Kontenzweck = nextKonto.Kontenzweck;
                                                konto.Kontoart = nextKonto.Kontoart;
                                                konto.SteuerartID = nextKonto.SteuerartID;
                                                konto.Zusatzfunktion = nextKonto.Zusatzfunktion;
                                            }

                                            // Adding the account to the set only tracks it; it is
                                            // inserted when SaveChanges runs.
                                            db.Konten.Add(konto);
                                        }

                                        // For an existing account, a non-empty imported label
                                        // overwrites the stored one and marks it as individual. An
                                        // empty label leaves the stored label untouched.
                                        if (!string.IsNullOrEmpty(daten.Kontenbeschriftung))
                                        {
                                            konto.Beschriftung = daten.Kontenbeschriftung;
                                            konto.IndividuelleBeschriftung = !string.IsNullOrEmpty(konto.Beschriftung);
                                        }
                                    }

                                    // A single SaveChanges writes every new and changed account of
                                    // the file together.
                                    db.SaveChanges();
                                    break;
                                }
                            default:
                                throw new NotImplementedException("Importformat noch nicht implementiert.");
                        }
                        }
                        finally
                        {
                            // Clears the busy flag whether the import succeeded or threw.
                            IsCalculating = false;
                        }
                        break;
                    }
            }
        }

        #region Skriptausführung

        /// <summary>
        /// Befehl zum Exportieren des Datensatzes
        /// </summary>
        public RelayCommand SaveCommand { get; set; }

        /// <summary>
        /// async void lets this handler await the queued dispatcher work while still being usable
        /// as a RelayCommand action.
        /// </summary>
        public async void SaveCommandExecuted(object parameter)
        {
            // The ?. operator makes a null parameter a null string, which falls into the default
            // case and throws.
            var CommandParameter = parameter?.ToString();
            switch (CommandParameter)
            {
                case "ASESFILE":
                    {
                        // Uses the WPF SaveFileDialog; each export case configures its own name,
                        // filter and title.
                        var dlg = new SaveFileDialog();
                        dlg.AddExtension = true;
                        dlg.CheckPathExists = true;
                        // The suggested name holds both period dates in the short date form of the
                        // current culture, so its separators depend on culture settings.
                        dlg.FileName = "ExportASES_" + Zeitraum.Von.Value.ToShortDateString() + "-" +
                                       Zeitraum.Bis.Value.ToShortDateString() + ".csv";
                        // OverwritePrompt asks before replacing an existing file.
                        dlg.OverwritePrompt = true;
                        dlg.DefaultExt = ".csv";
                        dlg.Filter =
                            "Atoss ASES Exportdateien|*.csv" +
                            "|Alle Dateien|*.*"
                            ;
                        // A failing folder lookup is ignored, and the dialog then opens in its
                        // default folder.
                        try
                        {
                            dlg.InitialDirectory = FileSystemManager.GetDirectoryIfExists(
                                App.Settings.DatevExportDirectory,
                                Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
                        }
                        catch (Exception)
                        {
                        }
                        dlg.Title = "Exportdatei auswählen";

                        // ShowDialog returns a nullable bool. The "is true" test treats both
                        // cancel and a null result as "do nothing".
                        var result = dlg.ShowDialog();
                        if (result is true)
                        {
                            try
                            {
                                // Queues the export on the dispatcher. The callback reports
                                // success, and only then does the wizard advance and remember the
                                // export folder.
                                await Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    ASES.ExportingPersonen(dlg.FileName,
                                        result =>
                                        {
                                            if (result)
                                            {
                                                ParentWizard.ActivePage.NextButtonEnabled = true;
                                                ParentWizard.NavigationController.NavigateForward();
                                                App.Settings.DatevExportDirectory = new FileInfo(dlg.FileName).DirectoryName;
                                            }
                                        });
                                }));
                            }
                            catch (Exception ex)
                            {
                                // Errors caught here are shown in a dialog with the exception
                                // attached, and the wizard stays on its page.
                                Msg.Show("ASES-Assistent", "Fehler beim Speichern", "Beim Speichern der Exportdaten trat ein Fehler auf. Die Fehleranalyse gibt Ausschluss über die Ursache.", MsgButtons.OK, MsgIcons.Error, exception: ex);
                            }

                        }
                    }
                    break;
                case "AIDAFILE":
                    {
                        var dlg = new SaveFileDialog();
                        dlg.AddExtension = true;
                        dlg.CheckPathExists = true;
                        // Same flow as the ASES export, with the name prefix "Tn_" and the AIDA
                        // interface doing the writing.
                        dlg.FileName = "Tn_" + Zeitraum.Von.Value.ToShortDateString() + "-" +
                                       Zeitraum.Bis.Value.ToShortDateString() + ".csv";
                        dlg.OverwritePrompt = true;
                        dlg.DefaultExt = ".csv";
                        dlg.Filter =
                            "CSV-Dateien|*.csv" +
                            "|Alle Dateien|*.*"
                            ;
                        try
                        {
                            dlg.InitialDirectory = FileSystemManager.GetDirectoryIfExists(
                                App.Settings.DatevExportDirectory,
                                Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
                        }
                        catch (Exception)
                        {
                        }

                        dlg.Title = "Exportdatei auswählen";

                        // As in the ASES case, only an explicit true result starts the export.
                        var result = dlg.ShowDialog();
                        if (result is true)
                        {
                            try
                            {
                                // ExportingPersonen reports its result through the callback; a
                                // false result leaves the wizard and the stored folder unchanged.
                                await Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    AIDA.ExportingPersonen(dlg.FileName,
                                        result =>
                                        {
                                            if (result)
                                            {
                                                ParentWizard.ActivePage.NextButtonEnabled = true;
                                                ParentWizard.NavigationController.NavigateForward();
                                                App.Settings.DatevExportDirectory = new FileInfo(dlg.FileName).DirectoryName;
                                            }
                                        });
                                }));
                            }
                            catch (Exception ex)
                            {
                                Msg.Show("Zeiterfassung", "Fehler beim Speichern", "Beim Speichern der Exportdaten trat ein Fehler auf. Die Fehleranalyse gibt Ausschluss über die Ursache.", MsgButtons.OK, MsgIcons.Error, exception: ex);
                            }
                        }
                    }
                    break;
                case "TIMECARDFILE":
                    {
                        var dlg = new SaveFileDialog();
                        dlg.AddExtension = true;
                        dlg.CheckPathExists = true;
                        // The name uses the current date and time instead of Zeitraum. Colons are
                        // removed from the time because Windows file names cannot contain them;
                        // for example, 14:05 becomes 1405.
                        dlg.FileName = "ExportTimeCard_" + DateTime.Now.ToShortDateString() + "-" + DateTime.Now.ToShortTimeString().Replace(":", "") + ".txt";
                        dlg.OverwritePrompt = true;
                        dlg.DefaultExt = ".csv";
                        dlg.Filter =
                            "TimeCard Exportdateien|*.txt" +
                            "|Alle Dateien|*.*"
                            ;
                        try
                        {
                            dlg.InitialDirectory = FileSystemManager.GetDirectoryIfExists(
                                App.Settings.DatevExportDirectory,
                                Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
                        }
                        catch (Exception)
                        {
                        }

                        dlg.Title = "Exportdatei auswählen";

                        var result = dlg.ShowDialog();
                        if (result is true)
                        {
                            try
                            {
                                // The async lambda awaits TimeCard.ExportEmployees, whose bool
                                // result decides whether the wizard advances and the folder is
                                // remembered.
                                await Application.Current.Dispatcher.BeginInvoke(new Func<Task>(async () =>
                                {
                                    if (await TimeCard.ExportEmployees(dlg.FileName))
                                    {
                                        ParentWizard.ActivePage.NextButtonEnabled = true;
                                        ParentWizard.NavigationController.NavigateForward();
                                        App.Settings.DatevExportDirectory = new FileInfo(dlg.FileName).DirectoryName;
                                    }
                                }));
                            }
                            catch (Exception ex)
                            {
                                // Errors caught here are reported in a dialog, and the wizard
                                // stays on its page.
                                Msg.Show("Zeiterfassungs-Assistent", "Fehler beim Speichern", "Beim Speichern der Exportdaten trat ein Fehler auf. Die Fehleranalyse gibt Ausschluss über die Ursache.", MsgButtons.OK, MsgIcons.Error, exception: ex);
                            }

                        }
                    }
                    break;
                // "FILE" is accepted but does nothing.
                case "FILE":
                    break;
                // Unknown parameters, null included, throw ArgumentException.
                default:
                    throw new ArgumentException("Parameter is not allowed", nameof(CommandParameter));

            }
        }

        /// <summary>
        /// Enables saving only when the chosen interface has something to write. FILE, null and any
        /// other parameter disable the command.
        /// </summary>
        public bool SaveCommandCanExecute(object parameter)
        {
            var CommandParameter = parameter != null ? parameter.ToString() : null;
            switch (CommandParameter)
            {
                case "ASESFILE":
                    return ASES.HasPersonenToExport;
                case "AIDAFILE":
                    return AIDA.HasPersonenToExport;
                case "TIMECARDFILE":
                    // TimeCard needs at least one selected employee. A null Employees list counts
                    // as nothing to export.
                    return TimeCard.Employees?.Any(x => x.IsSelected) ?? false;
                default:
                    return false;
            }
        }
        #endregion

        /// <summary>
        /// Its return value becomes the argument of the OpenCommand completion callback. There an
        /// ArgumentException sends the wizard back, any other exception is rethrown, and anything
        /// else, null included, counts as a successful load.
        /// </summary>
        public object LoadHortimaxData(object p)
        {
            return null;
        }

        /// <summary>
        /// Resolves an import code to a time-tracking type by comparing Kennzeichen with ArtStr
        /// case-insensitively.
        /// </summary>
        private Zeiterfassungsarten GetZeiterfassungsart(QlDataContext db,
            IEnumerable<Zeiterfassungsarten> Zeiterfassungsarten, string ArtStr)
        {
            var ActMandantID = IdentityManager.ClientId;
            // An empty collection triggers a query of the current client's non-deleted types. The
            // loaded array is used only inside this call.
            if (!Zeiterfassungsarten.Any())
            {
                Zeiterfassungsarten = (from x in db.Zeiterfassungsarten
                    where x.MandantID == ActMandantID && x.TechDaten.Geloescht == false
                    select x).ToArray();
            }
            // ToLower on both sides makes "Ab" match "AB". More than one match makes
            // SingleOrDefault throw.
            var art = Zeiterfassungsarten.SingleOrDefault(x => x.Kennzeichen.ToLower() == ArtStr.ToLower());
            // A missing code raises an ArgumentException, the exception type that the Hortimax
            // load callback shows as a warning before going back one page.
            if (art == null)
                throw new ArgumentException("Das Importkennzeichen \"" + ArtStr +
                                            "\" wurde nicht in den Zeiterfassungsarten gefunden. Korrigieren Sie dies und starten Sie den Import erneut.");
            return art;
        }

        /// <summary>
        /// Finds or creates the time-account view model for an employee number in the page's list.
        /// If it has no database account yet, the method resolves the employee, their participation
        /// record and the account valid on FirstDay, creating whichever are missing.
        /// </summary>
        private ZeiterfassungskontoViewModel GetKonto(QlDataContext db, ZeiterfassungPageViewModel Zeiterfassung, string MaNumber, string MaName, DateTime FirstDay)
        {
            // Matches on PersonImportKz; SingleOrDefault throws if the list holds the number
            // twice.
            var konto = Zeiterfassung.Zeiterfassung.Where(x => x.PersonImportKz == MaNumber).SingleOrDefault();
            var ActMandantID = IdentityManager.ClientId;
            if (konto == null)
            {
                // nicht gefunden also neu anlegen
                konto = new ZeiterfassungskontoViewModel { PersonImportKz = MaNumber, PersonNameImport = MaName };
                // A new view model is added to the page's list right away, so a later call with
                // the same number finds it.
                Zeiterfassung.Zeiterfassung.Add(konto);
            }

            if (konto.OriginalItem == null)
            {
                Mitarbeiter MA;
                // The loop looks the employee up by a non-deleted SAPNummer reference equal to
                // MaNumber. If none exists and auto-creation is on, it creates the employee, and
                // the next pass finds the saved record.
                do
                {
                    MA = db.PersonenBase.OfType<Mitarbeiter>().SingleOrDefault(x => x.MandantID == ActMandantID && x.Referenznummern.Any(y => y.Wert == MaNumber && y.Art.EnumID == (int)RefNrArten.SAPNummer && y.TechDaten.Geloescht == false));
                    // With auto-creation switched off, a missing employee ends the import with an
                    // ArgumentException that explains how to fix it.
                    if (MA == null && !App.ClientDbSettings.TimeGuardAutoCreateEmployees)
                        throw new ArgumentException("Der Mitarbeiter \"" + MaName + "\" wurde nicht gefunden. Legen Sie den Mitarbeiter an und achten Sie darauf, dass die Personalnummer \"" + MaNumber + "\" als Referenznummer hinterlegt ist oder aktivieren Sie die automatische Mitarbeiteranlage. Starten Sie anschließend den Import erneut.");
                    if (MA == null)
                    {
                        // A separate context saves the new employee on its own, leaving the
                        // caller's pending changes in db unsaved. The next loop pass then reads
                        // the employee through db.
                        using (var tempDb = ConnectionManager.NewDataContext())
                        {
                            // The group name includes today's date, so every employee created on
                            // the same day lands in one group.
                            var NewFilterName = $"[Auto] Neue MA Zeitenimport {DateTime.Now.ToShortDateString()}";
                            var filter = tempDb.FilterCategoriesBase
                                .OfType<Teilnehmerfilter>()
                                .SingleOrDefault(x => x.MandantID != null && x.MandantID.Value == ActMandantID && x.Bezeichnung == NewFilterName);
                            // A new group gets an assignment to the current client; an existing
                            // group of that name is reused.
                            if (filter == null)
                            {
                                // Gruppe anlegen
                                filter = new Teilnehmerfilter { Bezeichnung = NewFilterName };
                                filter.Filterzuordnung.Add(new TeilnehmerFilterzuordnung
                                {
                                    MandantID = ActMandantID
                                });
                            }

                            MA = new Mitarbeiter
                            {
                                MandantID = ActMandantID,
                                Name = { Nachname = MaName.Split(',')[0], Vorname = MaName.Split(',')[1].Trim() },
                            };
                            // Storing MaNumber as the SAPNummer reference is what lets the lookup
                            // on the next loop pass find this employee.
                            MainModule.SetReferenzNr(RefNrArten.SAPNummer, MA, MaNumber);
                            MA.Adressen.Add(new PersonenAdressen { Anzeigename = "Wohnort", IstHauptanschrift = true, IstKorrespondenzanschrift = true });
                            // The new participation record starts with all three program flags
                            // off, status 0, and status date now.
                            var tnv = TeilnahmeManager.CreateNewTeilnahmeverlauf();
                            tnv.BamfAktiv = false;
                            tnv.EmawAktiv = false;
                            tnv.JnwAktiv = false;
                            tnv.Status = 0;
                            tnv.StatusSeit = DateTime.Now;
                            MA.Registrierungen.Add(tnv);
                            // Linking the employee to the filter group also brings a newly created
                            // group along when tempDb saves.
                            MA.TeilnehmerfilterReg.Add(new TeilnehmerfilterReg { Kategorie = filter });
                            tempDb.PersonenBase.Add(MA);
                            tempDb.SaveChanges();
                        }
                    }
                } while (MA == null);
                var PersonID = MA.ID;
                // Single requires exactly one non-deleted participation record for the employee;
                // none or several throws.
                var tnvItem = db.Teilnahmeverlauf.Where(x => x.TeilnehmerID.Value == PersonID && x.TechDaten.Geloescht == false).Single();
                var TnvID = tnvItem.ID;
                // Picks the non-deleted account of that participation whose period covers
                // FirstDay. It must start on or before FirstDay and either have no end or end on
                // or after it.
                konto.OriginalItem = db.Zeiterfassungskonten.Where(x => x.TechDaten.Geloescht == false &&
                                                                  x.TeilnahmeverlaufID.HasValue && x.TeilnahmeverlaufID.Value == TnvID &&
                                                                  x.Periode.Von.Value <= FirstDay &&
                                                                  (x.Periode.Bis.HasValue == false || x.Periode.Bis.Value >= FirstDay)).SingleOrDefault();
                if (konto.OriginalItem == null)
                {
                    // Without a matching account, a new one is created with zero values and an
                    // open period starting on FirstDay. It is only added to db here, so the
                    // caller's SaveChanges writes it.
                    konto.OriginalItem = new Zeiterfassungskonten
                    {
                        TeilnahmeverlaufID = TnvID,
                        PersonID = PersonID,
                        Wert = 0,
                        WertDatum = DateTime.Now,
                        WertHaben = 0,
                        WertSoll = 0,
                        StartwertSoll = 0,
                        StartwertHaben = 0,
                        Periode = new ZeitraumType(FirstDay, null),
                    };
                    db.Zeiterfassungskonten.Add(konto.OriginalItem);
                }
            }
            return konto;
        }
        /// <summary>
        /// Returns the non-deleted bookings of one account whose whole period lies between FirstDay
        /// and the end of LastDay.
        /// </summary>
        private IEnumerable<ZeiterfassungskontoBuchungen> GetBuchungen(QlDataContext db, int KontoID, DateTime FirstDay, DateTime LastDay)
        {
            // Moves LastDay to the last second of its day, so a midnight date D becomes D 23:59:59
            // and bookings ending later on D are still included.
            LastDay = LastDay.AddDays(1).AddSeconds(-1);
            return (from x in db.ZeiterfassungskontoBuchungen
                    where x.KontoID == KontoID && x.TechDaten.Geloescht == false
                                               && x.Zeitraum.Von.Value >= FirstDay && x.Zeitraum.Bis.Value <= LastDay
                    select x).ToArray();
        }

        public bool ToDoAlleNichtExportierten
        {
            get => _toDoAlleNichtExportierten;
            set
            {
                _toDoAlleNichtExportierten = value;
                Changed("ToDoAlleNichtExportierten");
            }
        }
        public bool ToDoAlle
        {
            get => _toDoAlle;
            set
            {
                _toDoAlle = value;
                Changed("ToDoAlle");
            }
        }
        public bool ToDoAlleImRechnungszeitraum
        {
            get => _toDoAlleImRechnungszeitraum;
            set
            {
                _toDoAlleImRechnungszeitraum = value;
                Changed("ToDoAlleImRechnungszeitraum");
                // Rechnungszeitraum and Leistungszeitraum exclude each other: setting one to true
                // clears the other. Setting one to false leaves the other alone, which also ends
                // the mutual calls.
                if (value && ToDoAlleImLeistungszeitraum)
                    ToDoAlleImLeistungszeitraum = false;
            }
        }

        public bool ToDoAlleImLeistungszeitraum
        {
            get => _toDoAlleImLeistungszeitraum;
            set
            {
                _toDoAlleImLeistungszeitraum = value;
                Changed("ToDoAlleImLeistungszeitraum");
                if (value && ToDoAlleImRechnungszeitraum)
                    ToDoAlleImRechnungszeitraum = false;
            }
        }
        public bool ToDoAusgangsrechnungen
        {
            get => _toDoAusgangsrechnungen;
            set
            {
                _toDoAusgangsrechnungen = value;
                Changed("ToDoAusgangsrechnungen");
            }
        }

        public bool ToDoEingangsrechnungen
        {
            get => _toDoEingangsrechnungen;
            set
            {
                _toDoEingangsrechnungen = value;
                Changed("ToDoEingangsrechnungen");
            }
        }

        public bool ToDoGutschriften
        {
            get => _toDoGutschriften;
            set
            {
                _toDoGutschriften = value;
                Changed("ToDoGutschriften");
            }
        }

        public bool ToDoStornorechnungen
        {
            get => _toDoStornorechnungen;
            set
            {
                _toDoStornorechnungen = value;
                Changed("ToDoStornorechnungen");
            }
        }

        public bool ToDoDebitoren
        {
            get => _toDoDebitoren;
            set
            {
                _toDoDebitoren = value;
                Changed("ToDoDebitoren");
            }
        }

        public bool ToDoKreditoren
        {
            get => _toDoKreditoren;
            set
            {
                _toDoKreditoren = value;
                Changed("ToDoKreditoren");
            }
        }

        public bool ToDoTn
        {
            get => _toDoTn;
            set
            {
                _toDoTn = value;
                Changed("ToDoTn");
            }
        }
        public bool ToDoMgl
        {
            get => _toDoMgl;
            set
            {
                _toDoMgl = value;
                Changed("ToDoMgl");
            }
        }
        /// <summary>
        /// The notification string uses the umlaut spelling so that it matches this property name
        /// exactly.
        /// </summary>
        public bool ToDoFälle
        {
            get => _toDoFaelle;
            set
            {
                _toDoFaelle = value;
                Changed("ToDoFälle");
            }
        }
        public bool ToDoMa
        {
            get => _toDoMa;
            set
            {
                _toDoMa = value;
                Changed("ToDoMa");
            }
        }
        public bool ToDoKontakte
        {
            get => _toDoKontakte;
            set
            {
                _toDoKontakte = value;
                Changed("ToDoKontakte");
            }
        }
        /// <summary>
        /// KontoVon and KontoBis are stored as entered; nothing here checks that the lower bound is
        /// below the upper one.
        /// </summary>
        public int? KontoVon
        {
            get => _kontoVon;
            set
            {
                _kontoVon = value;
                Changed("KontoVon");
            }
        }
        public int? KontoBis
        {
            get => _kontoBis;
            set
            {
                _kontoBis = value;
                Changed("KontoBis");
            }
        }

        public bool ToDoAlleDebKred
        {
            get => _toDoAlleDebKred;
            set
            {
                _toDoAlleDebKred = value;
                Changed("ToDoAlleDebKred");
            }
        }
        public bool ToDoAlleKonten
        {
            get => _toDoAlleKonten;
            set
            {
                _toDoAlleKonten = value;
                Changed("ToDoAlleKonten");
            }
        }
        public ZeitraumType Exportzeitraum
        {
            get => _exportzeitraum;
            set
            {
                _exportzeitraum = value;
                Changed("Exportzeitraum");
            }
        }

        /// <summary>
        /// Gibt an, ob gerade im Hintergrund gearbeitet wird, Eingaben also nicht möglich sind
        /// </summary>
        public bool IsCalculating
        {
            // Bound by the view to block input; the commands set it around every long-running
            // step.
            get => _isCalculating;
            set
            {
                _isCalculating = value;
                Changed("IsCalculating");
            }
        }

        public Schnittstelle ImportData
        {
            // When no ASES or AIDA parameter is passed, ImportDoCommand is enabled only while this
            // is not null.
            get => _importData;
            set
            {
                _importData = value;
                Changed("ImportData");
            }
        }

        public ZeitraumType Zeitraum
        {
            // Both the ASES and AIDA export file names are built from this period.
            get => _zeitraum;
            set
            {
                _zeitraum = value;
                Changed("Zeitraum");
            }
        }

        /// <summary>
        /// Interface für die ASES-Schnittstelle
        /// </summary>
        public ASESInterface ASES { get; set; }

        /// <summary>
        /// Interface für die AIDA-Schnittstelle
        /// </summary>
        public AIDAInterface AIDA { get; set; }

        /// <summary>
        /// Interface für die TimeCard-Schnittstelle
        /// </summary>
        public TimeCardInterface TimeCard { get; set; }

        /// <summary>
        /// Gibt an, ob es sich um ein Import- oder ein Exportmodus handelt.
        /// </summary>
        private ZeitenAustauschWizardModi _modus;

        /// <summary>
        /// Navigationsbefehl:
        /// Hier wird lediglich der entsprechende Modus im Hinblick auf die Schnittstelle gesetzt.
        /// Danach erfolgt die Navigation zur richtigen Seite.
        /// </summary>
        /// <param name="parameter"></param>
        private void SelectModeCommandExecuted(object parameter)
        {
            // The parameter must be a ZeitenAustauschWizardModi value, otherwise the cast throws.
            // The two import modes only store the mode, while each export mode also moves the
            // wizard on. The ?. skips navigation when no wizard is set.
            Modus = (ZeitenAustauschWizardModi)parameter;
            switch (Modus)
            {
                case ZeitenAustauschWizardModi.ImportSafescanSoftware:
                case ZeitenAustauschWizardModi.ImportHortimaxPplus:
                    break;
                case ZeitenAustauschWizardModi.ExportASES:
                    ParentWizard?.NavigationController.NavigateForward();
                    break;
                case ZeitenAustauschWizardModi.ExportAIDA:
                    ParentWizard?.NavigationController.NavigateForward();
                    break;
                case ZeitenAustauschWizardModi.ExportTimeCardEmployees:
                    ParentWizard?.NavigationController.NavigateForward();
                    break;
            }
        }

        /// <summary>
        /// Markiert den Beginn eines länger andauernden Vorgangs.
        /// </summary>
        /// <param name="parameter"></param>
        private void BeginCalculating(object parameter) => IsCalculating = true;

        /// <summary>
        /// Gibt an, ob der Import vollzogen werden kann.
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        private bool ImportDoCommandCanExecute(object parameter)
        {
            // ASES and AIDA imports need at least one loaded time entry. In the other case the
            // check looks at the ImportData property, while ImportDoCommandExecuted works on the
            // command parameter itself.
            switch (parameter as string)
            {
                case "ASESFILE":
                    return ASES.ZeitenCount > 0;
                case "AIDAFILE":
                    return AIDA.ZeitenCount > 0;
                default:
                    return ImportData is not null;
            }
        }

        /// <summary>
        /// Same handling as the inline ASES and AIDA import callbacks: a false result goes back one
        /// page, and the busy flag is cleared either way.
        /// </summary>
        private void OnImportFinished(bool result)
        {
            if (!result)
            {
                ParentWizard.NavigationController.NavigateBackward();
            }

            IsCalculating = false;
        }

        /// <summary>
        /// Identical in effect to OnImportFinished.
        /// </summary>
        private void OnImportCompleted(bool Imported)
        {
            if (!Imported)
            {
                ParentWizard.NavigationController.NavigateBackward();
            }

            IsCalculating = false;
        }

        /// <summary>
        /// Exportdatenbestand
        /// </summary>
        public IEnumerable<Rechnungen> ExportRechnungen
        {
            // Each setter of the export properties below raises a notification under the
            // property's own name.
            get => _exportRechnungen;
            set
            {
                _exportRechnungen = value;
                Changed("ExportRechnungen");
            }
        }

        /// <summary>
        /// Anzahl der zu exportierenden Rechnungen
        /// </summary>
        public int ExportReCount
        {
            // Kept as a separate count, so it may differ from the number of items in
            // ExportRechnungen.
            get => _exportReCount;
            set
            {
                _exportReCount = value;
                Changed("ExportReCount");
            }
        }

        /// <summary>
        /// ZIffer 207: Anzahl der übermittelten Buchungssätze
        /// </summary>
        public int ExportBuchungssätzeCount
        {
            get => _exportBuchungssaetzeCount;
            set
            {
                _exportBuchungssaetzeCount = value;
                Changed("ExportBuchungssätzeCount");
            }
        }

        /// <summary>
        /// Wirtschaftsjahr, auf das exportiert wird
        /// </summary>
        public Wirtschaftsjahre Wirtschaftsjahr { get; set; }

        /// <summary>
        /// Aktuelle Kontensätze im Exportbestand
        /// </summary>
        public IEnumerable<Konten> ExportKonten
        {
            get => _exportKonten;
            set
            {
                _exportKonten = value;
                Changed("ExportKonten");
            }
        }

        /// <summary>
        /// Debitoren oder Kreditoren zum Exportieren
        /// </summary>
        public Dictionary<int, CommonEntityBase> ExportDebitorenKreditoren
        {
            // Keyed by an integer ID; a value may be either a debtor or a creditor entity, held as
            // CommonEntityBase.
            get => _exportDebitorenKreditoren;
            set
            {
                _exportDebitorenKreditoren = value;
                Changed("ExportDebitorenKreditoren");
            }
        }

        protected override bool ChangeTrackingEnabled { get; } = false;
    }
}

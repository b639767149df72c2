/*
 * Runs report printing, preview, design and export through the LL object, and raises events around
 * each run. ExecuteAsync sets the tokenizer context and calls ExecuteCoreAsync, which checks that
 * reporting can start and blocks a second run while IsPrinting is set. It then does one of three
 * things: it opens the definitions editor, it creates a new definition in the designer, or it
 * picks a definition and passes that definition's stream to PrintExecute. The GetProjectfileStream
 * overloads find the definition in this order: a preloaded one, then the one cached in the static
 * _SavedFile fields, then a list from the database and library that the user picks from in a
 * dialog. ExportSync is a separate synchronous path that exports into memory and returns null on
 * any failure.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using evrilix.Reporting;
using DevExpress.Xpf.Core;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Exceptions;
using Priletra.life;
using Priletra.life.Entities.Documents;
using Priletra.life.Entities.Imports;
using Priletra.life.Entities.Sys;
using Priletra.life.Identity;
using Priletra.life.Managers.Reports;
using Priletra.life.Managers.Sys;

namespace Priletra.life.Printing;

public partial class PrintManager : IDisposable
{
    /// <summary>
    /// PrintExecute führt die Wertungsvorgänge aus. 
    /// Die Methode wird entweder durch des Drücken des Druckknopfes 
    /// oder durch Druckvorgänge durch andere Hauptschnittstellen im Code ausgelöst. 
    /// </summary>
    /// <param name="ProjectStream"> Datenstrom der Auswertungsdefinition </param>
    private void PrintExecute(Stream ProjectStream)
    {
        CheckThreadAccess();

        // AfterPrintArgs is created before the try so that every outcome, including each catch,
        // writes into the one object that the finally block passes to AfterPrintExecute
        // subscribers.
        AfterPrintEventArgs AfterPrintArgs = new()
        {
            ListLabel = LL
        };

        try
        {
            // Export-only runs write into a temp file. Other runs go to preview, print or the
            // designer, following the LL.AutoDestination that ExecuteCoreAsync set.
            if (_OnlyExport)
            {
                // The export stream is kept on AfterPrintArgs so AfterPrintExecute subscribers can
                // read the exported result. It is closed only after the finally block has raised
                // that event.
                AfterPrintArgs.ExportStream = new FileStream(Path.GetTempFileName(), FileMode.OpenOrCreate);
                ExportConfiguration Config = new(LlExportTarget.File, AfterPrintArgs.ExportStream, ProjectStream);
                // LL.ExportOptions can hold two kinds of keys, LlExportOption values and plain
                // strings, and each kind is copied into the configuration by its own loop.
                foreach (LlExportOption Option in LL.ExportOptions.Keys.OfType<LlExportOption>())
                {
                    Config.ExportOptions.Add(Option, LL.ExportOptions[Option]);
                }

                foreach (string Option in LL.ExportOptions.Keys.OfType<string>())
                {
                    Config.ExportOptions.Add(Option, LL.ExportOptions[Option]);
                }
                // Emptied after copying, so the options set for this run are no longer on LL when
                // it next prints or exports.
                LL.ExportOptions.Clear();

                // With BoxType None, LL shows no message boxes during this export.
                Config.BoxType = LlBoxType.None;

                Log.Info($"PRINT: Export {_Document}{(_DocumentID.HasValue ? " (" + _DocumentID + ")" : "")}");

                LL.Export(Config);

                AfterPrintArgs.IsExport = true;
                // Rewound to the start so that a subscriber reading ExportStream gets the whole
                // exported file and does not start reading at the end.
                AfterPrintArgs.ExportStream.Position = 0;
                AfterPrintArgs.ExportConfiguration = Config;
            }
            else
            {
                Log.Info($"PRINT: Vorschau {_Document}{(_DocumentID.HasValue ? " (" + _DocumentID + ")" : "")}");

                // In preview mode the print options dialog is turned off, overriding the value
                // that ExecuteCoreAsync set from _OnlyExport.
                if (_Preview)
                {
                    LL.AutoShowPrintOptions = false;
                }

                // If the left Ctrl key is held when this runs, the designer opens on the chosen
                // definition instead of printing it. Only the left Ctrl key is checked.
                if (Keyboard.GetKeyStates(Key.LeftCtrl) == KeyStates.Down)
                {
                    LL.Design(LL.AutoProjectType, ProjectStream);
                }
                else
                {
                    LL.Print(LL.AutoProjectType, ProjectStream);
                }
            }
        }
        catch (InvalidPrinterException PrinterException)
        {
            // A missing printer is reported to the user here and not rethrown, so the caller goes
            // on normally after the finally block.
            AfterPrintArgs.HasException = true;
            AfterPrintArgs.Exception = PrinterException;
            Msg.Show("Drucken/Exportieren nicht möglich",
                "Kein Drucker vorhanden.",
                "Es konnte kein installierter Drucker ermittelt werden. Ein Drucker ist für die Funktionsfähigkeit des Priletra.life-Auswertungssystems, auch für die Erstellung von PDF-Dokumenten, erforderlich. Sollten Sie keinen Durcker angeschlossen haben, besteht die Möglichkeit einen \"virtuellen\" Drucker zu installieren. Konsultieren Sie ggfs. Ihren Administrator.",
                MsgButtons.OK,
                MsgIcons.Warning,
                MsgResult.OK,
                PrinterException);
        }
        catch (LL_User_Aborted_Exception UserAbortedException)
        {
            // A user abort is only recorded on the event args. No message is shown and nothing is
            // rethrown.
            AfterPrintArgs.HasException = true;
            AfterPrintArgs.Exception = UserAbortedException;
        }
        catch (LL_NoData_Exception DatabaseNoDataException)
        {
            // From here on, LL errors are wrapped in PrintException with user-facing HTML text.
            // The finally block below raises AfterPrintExecute and OnPrintEnded before the
            // exception reaches ExecuteCoreAsync, which shows its Message.
            AfterPrintArgs.HasException = true;
            AfterPrintArgs.Exception = DatabaseNoDataException;
            throw new PrintException(_Document, _DocumentID, "Fehler beim Drucken", "Es stehen keine Daten zum Drucken zur Verfügung.<br/>Die Auswertung würde keine Daten beinhalten. Deshalb wird der Druckvorgang abgebrochen.", DatabaseNoDataException);
        }
        catch (LL_Bad_Expression_Exception BadExpressionException)
        {
            AfterPrintArgs.HasException = true;
            AfterPrintArgs.Exception = BadExpressionException;
            throw new PrintException(_Document, _DocumentID, "Fehler beim Drucken", "Die Reportdefinition enthält einen fehlerhaften Ausdruck oder die Datenquelle hat sich z.B. durch ein Update geändert.<br/><br/>Öffnen Sie den Reportdesigner um die genaue Fehlerursache zu finden.<br/><br/>Wenden Sie sich ggf. an Ihren Administrator oder an den Support.", BadExpressionException);
        }
        catch (LL_BadDatabaseStructure_Exception BadDatabaseStructureException)
        {
            AfterPrintArgs.HasException = true;
            AfterPrintArgs.Exception = BadDatabaseStructureException;
            throw new PrintException(_Document, _DocumentID, "Fehler beim Drucken", "Die Reportdefinition enthält einen fehlerhaften Ausdruck oder die Datenquelle hat sich z.B. durch ein Update geändert.<br/><br/>Öffnen Sie den Reportdesigner um die genaue Fehlerursache zu finden.<br/><br/>Wenden Sie sich ggf. an Ihren Administrator oder an den Support.", BadDatabaseStructureException);
        }
        catch (LL_Exporting_Exception ExportingException)
        {
            AfterPrintArgs.HasException = true;
            AfterPrintArgs.Exception = ExportingException;
            // Export failures include the LL message in the text, so the user sees the library's
            // own reason.
            throw new PrintException(_Document, _DocumentID, "Fehler beim Export", "Der Export konnte nicht durchgeführt werden. Fehler:<br/><br/>" + ExportingException.Message + "<br/><br/>Benutzen Sie den Debugger (DEBWIN), um das Problem zu anlaysieren.<br/>Wenden Sie sich ggfs. an Ihren Administrator oder an den Support.", ExportingException);
        }
        catch (LL_Bad_JobHandle_Exception BadJobHandleException)
        {
            AfterPrintArgs.HasException = true;
            AfterPrintArgs.Exception = BadJobHandleException;
            // Job-handle failures are reported under the export heading and also include the LL
            // message.
            throw new PrintException(_Document, _DocumentID, "Fehler beim Export", "Es trat ein Jobhandle-Fehler auf. Fehler:<br/><br/>" + BadJobHandleException.Message + "<br/><br/>Benutzen Sie den Debugger (DEBWIN), um das Problem zu anlaysieren.<br/>Wenden Sie sich ggfs. an Ihren Administrator oder an den Support.", BadJobHandleException);
        }
        catch (LL_Expression_Exception ExpressionException)
        {
            AfterPrintArgs.HasException = true;
            AfterPrintArgs.Exception = ExpressionException;
            throw new PrintException(_Document, _DocumentID, "Fehler beim Drucken", "Die Reportdefinition enthält einen fehlerhaften Ausdruck oder die Datenquelle hat sich z.B. durch ein Update geändert.<br/><br/>Öffnen Sie den Reportdesigner um die genaue Fehlerursache zu finden.<br/><br/>Wenden Sie sich ggf. an Ihren Administrator oder an den Support.", ExpressionException);
        }
        catch (Exception EX)
        {
            // Any other exception is shown here and swallowed, as in the printer case, so the
            // caller sees a normal return.
            AfterPrintArgs.HasException = true;
            AfterPrintArgs.Exception = EX;
            Msg.Show("Fehler beim Drucken", Resources.Strings.TopDruckenNichtMöglich, "Es trat ein unerwarteter Fehler beim Aufbereiten der Druckdaten auf.", MsgButtons.OK, MsgIcons.Exclamation, MsgResult.OK, EX);
        }
        finally
        {
            // Runs on every path, including the catches that rethrow, so subscribers always learn
            // the outcome and the print is marked as ended.
            OnAfterPrintExecute(AfterPrintArgs);
            OnPrintEnded();
        }

        // Once the run returns normally, the project stream it was given is closed here. This is
        // why ExecuteCoreAsync hands over a copy when the stream belongs to the cached definition.
        if (ProjectStream != null)
        {
            ProjectStream.Close();
            ProjectStream.Dispose();
        }

        // The temp export stream was only for AfterPrintExecute subscribers, and it is closed once
        // they have run.
        if (AfterPrintArgs.ExportStream != null)
        {
            AfterPrintArgs.ExportStream.Close();
            AfterPrintArgs.ExportStream.Dispose();
        }
    }

    /// <summary>
    /// Raises AfterPrintExecute synchronously with the given args. With no subscribers nothing
    /// happens.
    /// </summary>
    private void OnAfterPrintExecute(AfterPrintEventArgs newE)
    {
        CheckThreadAccess();
        AfterPrintExecute?.Invoke(this, newE);
    }

    /// <summary>
    /// Returns null when the definition choice is canceled, no definition exists or the export
    /// fails; on an export error a message is shown first.
    /// </summary>
    public MemoryStream ExportSync(PrintDefinitionViewModelBase? ProjectFile = null, bool silent = false)
    {
        CheckThreadAccess();

        using FileStream ExportStream = new(Path.GetTempFileName(), FileMode.OpenOrCreate);
        try
        {
            LL.AutoMasterMode = LlAutoMasterMode.None;
            var Parameter = new PrintParameter(_Document, _DocumentID);

            // A definition passed in by the caller is used as it is. Only without one does the
            // lookup run (preloaded, cached, or picked in a dialog), and only that lookup can set
            // IsCanceled.
            ProjectFile ??= GetProjectfileStream(Parameter);
            if (Parameter.IsCanceled)
            {
                // The user cancelled the picker dialog, so the splash screen is closed and null is
                // returned without a message.
                MainModule.DeactivateSplashScreen();
                return null;
            }


            // Cancel was handled above, so null here means the lookup found no definitions at all.
            if (ProjectFile == null)
            {
                Msg.Show("Auswertungssystem",
                    "Keine Auswertungsdefinition",
                    "Für diesen Programmbereich stehen keine Auswertungsdefinitionen zur Verfügung. I.d.R. ist dies darauf zurückzuführen, dass das Drucken hier nicht vorgesehen ist, in Ausnahmefällen kann dies auch auf einen Datenbankfehler hindeuten.",
                    MsgButtons.OK, MsgIcons.OK, MsgResult.OK, null);
                return null; // frühzeitig raus bei Fehler
            }

            // The print options dialog is turned off and the destination is set to export file, so
            // LL writes straight into ExportStream.
            LL.AutoShowPrintOptions = false;
            LL.AutoDestination = LlPrintMode.ExportFile;

            // EnsureStream is called before ProjectFile.Stream is read, because the configuration
            // takes that stream as the project source.
            ProjectFile.EnsureStream();

            // With silent set, LL shows no boxes. Otherwise it may show warnings with a beep.
            ExportConfiguration Config = new(LlExportTarget.File, ExportStream, ProjectFile.Stream)
            {
                BoxType = silent ? LlBoxType.None : LlBoxType.Warning | LlBoxType.MessageBeep
            };

            Log.Info($"PRINT: Export {_Document}{(_DocumentID.HasValue ? " (" + _DocumentID + ")" : "")}");
            LL.Export(Config);
            // Rewound so the copy below starts at the first exported byte.
            ExportStream.Seek(0, SeekOrigin.Begin);
        }
        catch (InvalidPrinterException PrinterException)
        {
            // Every catch in this method shows a message and returns null, so callers only need to
            // check for null. Unlike PrintExecute, nothing is rethrown here.
            Msg.Show("Auswertungssystem",
                "Kein Drucker vorhanden.",
                "Es konnte kein installierter Drucker ermittelt werden. Ein Drucker ist für die Funktionsfähigkeit des Priletra.life-Auswertungssystems, auch für die Erstellung von PDF-Dokumenten, erforderlich. Sollten Sie keinen Durcker angeschlossen haben, besteht die Möglichkeit einen \"virtuellen\" Drucker zu installieren. Konsultieren Sie ggfs. Ihren Administrator.",
                MsgButtons.OK,
                MsgIcons.Warning,
                MsgResult.OK,
                PrinterException);
            return null;
        }
        catch (LL_NoData_Exception DatabaseNoDataException)
        {
            Msg.Show("Auswertungssystem",
                Resources.Strings.TopDruckenNichtMöglich,
                "Es stehen keine Daten zum Drucken zur Verfügung.<br/>Die Auswertung würde keine Daten beinhalten. Deshalb wird der Druckvorgang abgebrochen.",
                MsgButtons.OK,
                MsgIcons.Warning,
                MsgResult.OK,
                DatabaseNoDataException);
            return null;
        }
        catch (LL_Bad_Expression_Exception BadExpressionException)
        {
            Msg.Show("Auswertungssystem",
                Resources.Strings.TopDruckenNichtMöglich,
                "Die Reportdefinition enthält einen fehlerhaften Ausdruck oder die Datenquelle hat sich z.B. durch ein Update geändert. Öffnen Sie den Reportdesigner. In diesem werden die konkreten Fehler angezeigt. Wenden Sie sich ggfs. an Ihren Administrator oder an den Support.",
                MsgButtons.OK,
                MsgIcons.Exclamation,
                MsgResult.OK,
                BadExpressionException);
            return null;
        }
        catch (Exception EX)
        {
            Msg.Show("Auswertungssystem",
                Resources.Strings.TopDruckenNichtMöglich,
                "Es trat ein unerwarteter Fehler beim Aufbereiten der Druckdaten auf. Wenden Sie sich an den Support.", MsgButtons.OK, MsgIcons.Exclamation, MsgResult.OK, EX);
            return null;
        }

        // The temp file's content is copied into memory so the caller gets a stream that outlives
        // ExportStream, which the using declaration disposes when the method returns.
        MemoryStream OutputStream = new();
        ExportStream.CopyTo(OutputStream);
        // Rewound so the caller reads from the start.
        OutputStream.Seek(0, SeekOrigin.Begin);

        return OutputStream;
    }

    /// <summary>
    /// Fenster, das das Fenster für die Druckausgabe besitzt. Ohne Vorgabe wird das Hauptfenster verwendet.
    /// </summary>
    public Window Owner
    {
        // The first read without an assigned owner stores the main window in _Owner, so later
        // reads return that same window without asking MainModule again.
        get => _Owner ??= MainModule.GetMainWindow();
        set => _Owner = value;
    }

    /// <summary>
    /// Startet die Druckausgabe der Auswertungsdefinition, wenn nicht bereits eine Druckausgabe in Bearbeitung ist. 
    /// </summary>
    public async Task ExecuteAsync()
    {
        CheckThreadAccess();

        // The tokenizer context from PrintSettings is active only while this run is in progress.
        // The finally block clears it even when the run throws.
        ActiveTokenizerReferenceContext = PrintSettings.TokenizerReferenceContext;
        try
        {
            await ExecuteCoreAsync();
        }
        finally
        {
            ActiveTokenizerReferenceContext = null;
        }
    }

    private async Task ExecuteCoreAsync()
    {
        CheckThreadAccess();

        #region Preflight-Check: Auswertungssystem

        // The preflight runs until the settings have been applied once without error. After a
        // printer or Win32 failure, reporting stays disabled and the next call tries again.
        if (IsReportingEnabled == false)
        {
            try
            {
                ApplySettings();
                // Client settings need a logged-in identity, so before login only the general
                // settings are applied.
                if (IdentityManager.IsLoggedIn)
                {
                    ApplyClientSettings();
                }
                IsReportingEnabled = true;
            }
            catch (InvalidPrinterException Ex)
            {
                // This return happens before IsPrinting is set, so a failed preflight never marks
                // a print as running.
                IsReportingEnabled = false;
                Msg.Show("Auswertungssystem",
                    "Auswertungssystem deaktiviert",
                    "Es wurde kein installierter Drucker gefunden. Daher ist das Auswertungssystem deaktiviert. Damit ist weder das Drucken, noch das Erstellen von PDF-Dokumenten möglich.<br/><br />Installieren Sie einen Drucker, um das Problem zu beheben. Der Drucker muss nicht zwingend physikalisch vorhanden sein.",
                    MsgButtons.OK, MsgIcons.Warning, MsgResult.OK, Ex);
                return;
            }
            catch (Win32Exception Ex)
            {
                IsReportingEnabled = false;
                Msg.Show("Auswertungssystem",
                    "Auswertungssystem deaktiviert",
                    "Es trat ein Fehler bei der Initialisierung des Druckers auf. Daher ist das Auswertungssystem deaktiviert. Damit ist weder das Drucken, noch das Erstellen von PDF-Dokumenten möglich.<br/><br />Kontaktieren Sie Ihren Administrator, um das Problem beheben zu lassen.<br /><br />Dieser Fehler tritt beispielsweise auf, wenn der Windows-Dienst \"Druckerwarteschlange\" nicht zur Verfügung steht.",
                    MsgButtons.OK, MsgIcons.Warning, MsgResult.OK, Ex);
                return;
            }
            catch (Exception)
            {
                // Any other exception propagates with IsReportingEnabled still false.
                throw;
            }
        }

        #endregion Preflight-Check: Auswertungssystem

        // While IsPrinting is set, a second call shows a notice and ends without touching the run
        // in progress.
        if (IsPrinting)
        {
            Msg.Show("Auswertungssystem",
                "Vorgang in Bearbeitung",
                "Es wird zurzeit eine Auswertung erstellt. Warten sie bis der aktuelle Vorgang abgeschlossen ist.",
                MsgButtons.OK, MsgIcons.Information,
                MsgResult.OK, null);
            OnPrintEnded();
            return; // frühzeitig raus bei Fehlern
        }

        // Set before any of the awaits below, so a call that arrives during those awaits sees the
        // print as running.
        IsPrinting = true;

        // Design mode opens the definitions editor instead of printing. The finally block ends the
        // print even if loading or the dialog throws.
        if (_Design)
        {
            try
            {
                LL.AutoDialogTitle = "Priletra.life - Ändern der Reportdefinition";

                OnBeforeDesignExecute();
                MainModule.ActivateSplashScreen("Reportdefinitionen werden abgerufen...", true, true, SplashScreenPosition.CenterPage);
                // PrepareDefinitions merges the default definition from the database with the
                // library entries into the list the editor shows.
                var DefaultDefinition = await ReportManager.Instance.GetReportDefinitionAsync(_Document, _DocumentID);
                IEnumerable<OnlineDirectoryEntryFile>? LibraryEntries = null;
                LoadLibraryDefinitions(_Document, _DocumentID, ref LibraryEntries, out var LibraryEntriesToDownload);

                var definitions = PrepareDefinitions(DefaultDefinition, LibraryEntries != null ? LibraryEntries.ToArray() : null, LibraryEntriesToDownload.ToArray());

                // The title is the first report's qlNavPath from the default definition, or else
                // the document's Description attribute up to the first '|'. For example,
                // "Rechnung|Belege" gives "Rechnung".
                string DefinitionName = DefaultDefinition != null ? DefaultDefinition.reports.First().qlNavPath : EnumHelper.GetAttribute<DescriptionAttribute>(_Document).Description.Split('|')[0];

                // AlternativePrintHeaderText from DefinitionSettings takes precedence over the
                // derived name.
                PrintDefinitionsViewModel ViewModel = new(this, DefinitionSettings?.AlternativePrintHeaderText ?? DefinitionName, definitions);
                MainModule.DeactivateSplashScreen();
                MainModule.GetMainWindow().ViewModel.ShowPrintDefinitionsEditDialog(ViewModel);
                // Subscribers get AfterPrintExecute after the editor closes, with no exception
                // flagged.
                OnAfterPrintExecute(new AfterPrintEventArgs { ListLabel = LL });
            }
            finally
            {
                OnPrintEnded();
            }
        }
        else
        {
            bool NewProject = false;
            var Parameter = new PrintParameter(_Document, _DocumentID);

            PrintDefinitionViewModelBase ProjectFile;
            try
            {
                ProjectFile = await GetProjectfileStreamAsync(Parameter);
            }
            catch (Exception)
            {
                // A failed lookup ends the print before the exception propagates.
                OnPrintEnded();
                throw;
            }
            // Cancel is checked before null because a cancelled dialog also returns null. Only a
            // null result without cancel leads to creating a new definition.
            if (Parameter.IsCanceled)
            {
                OnPrintEnded();
                return;
            }

            if (ProjectFile == null)
            {
                // No definition was found, so the user is offered CreateNewProject to build one in
                // the designer.
                NewProject = true;
            }

            if (NewProject)
            {
                try
                {
                    await CreateNewProject();
                }
                finally
                {
                    OnPrintEnded();
                }
            }
            else if (ProjectFile == null)
            {
                try
                {
                    Msg.Show(Resources.Strings.TopDruckenNichtMöglich,
                        "Drucken nicht möglich",
                        "Für diesen Programmbereich stehen keine Auswertungsdefinitionen zur Verfügung. I.d.R. ist dies darauf zurückzuführen, dass das Drucken hier nicht vorgesehen ist.<br/><br/>Sollten Sie einen Druck für sinnvoll erachten, wenden Sie sich an den Support.",
                        MsgButtons.OK, MsgIcons.OK, MsgResult.OK, null);
                    OnAfterPrintExecute(new AfterPrintEventArgs { ListLabel = LL, HasException = true });

                }
                finally
                {
                    OnPrintEnded();
                }
            }
            else if (!NewProject)
            {
                //LL initialisieren
                LL.AutoShowPrintOptions = _OnlyExport == false;
                // Export-only runs go to ExportFile, preview runs to DisplayPreview, and all
                // others to DisplayPrintToRtp. Print options are shown only when the run is not
                // export-only, and PrintExecute turns them off again for preview.
                LL.AutoDestination = _OnlyExport ? LlPrintMode.ExportFile : (_Preview ? LlPrintMode.DisplayPreview : LlPrintMode.DisplayPrintToRtp);

                ProjectFile.EnsureStream();

                var ProjectFileStream = ProjectFile.Stream;

                // PrintExecute closes the stream it receives. So when the chosen definition is the
                // cached one, the cache keeps its own stream and a copy is passed on, with both
                // rewound to position 0.
                if (_ShouldSaveFile && ProjectFile == _SavedFile && ProjectFileStream != null)
                {
                    //Dieser Code zielt auf Export ab. LL benutzt das Projekt-Stream für den Export weiter. Deshalb kommt es sonst zu Problemen, wenn der Export mehrfach ausgeführt wird.
                    ProjectFileStream.Position = 0;
                    MemoryStream TempStream = new();
                    ProjectFileStream.CopyTo(TempStream);
                    TempStream.Position = 0;
                    ProjectFileStream.Position = 0;
                    ProjectFileStream = TempStream;
                }
                try
                {
                    // Subscribers may replace the project stream, and whatever stream they leave
                    // on the event args is the one printed.
                    ProjectFileStream = await OnBeforePrintExecute(ProjectFileStream);
                }
                catch (Exception)
                {
                    //Die Event-Ausführung wird abgebrochen
                    OnPrintEnded();
                    throw;
                }

                try
                {
                    // A PrintException from PrintExecute is shown here as a message and not
                    // rethrown. Other exceptions propagate after the finally block ends the print.
                    PrintExecute(ProjectFileStream);
                }
                catch (PrintException ex)
                {
                    Msg.Show("Druckmanager", Resources.Strings.TopDruckenNichtMöglich, ex.Message, MsgButtons.OK, MsgIcons.Exclamation, MsgResult.OK, ex);
                }
                catch (Exception)
                {
                    throw;
                }
                finally
                {
                    OnPrintEnded();
                }
            }
        }
    }

    /// <summary>
    /// Lets the user describe a new definition, opens the LL designer on a new temp file, and
    /// stores the result through SaveProjectfileStream. If the add dialog is cancelled or the
    /// designer leaves no file, nothing is saved and no message appears.
    /// </summary>
    private async Task CreateNewProject()
    {
        //Eine neue Auswertung soll erstellt werden.

        PrintOdDefinitionViewModel projectFile = new()
        {
            IsQlDefault = IdentityManager.IsSeltaniaDevDB
        };

        // The report sub id option is preselected when this print has a document ID. Whether the
        // option is shown follows DefinitionSettings, defaulting to hidden.
        var editViewModel = new PrintDefinitionEditViewModel(projectFile, DefinitionSettings?.ShowReportSubIdOption ?? false, DefinitionSettings?.ReportSubIdAlias)
        {
            UseReportSubId = _DocumentID != null
        };

        if (MainModule.GetMainWindow().ViewModel.StartAddPrintDefinition(editViewModel))
        {
            // Der Nutzer hat den Button zum Hinzufügen gedrückt. 

            //Das Ergebnis kann nun im Dialogfenster verwendet opder geändert werden. 
            // Im Falle eines "Abbrechen" entstehen keine Änderungen.

            //Bei diesem Parameter wird der "Neu-Knopf" im Design-Fenster immer aktiviert darstellt.
            LL.AutoFileAlsoNew = true;
            LL.AutoDialogTitle = "Neue Reportdefinition für " + _Document;


            // BeforePrintExecute subscribers run with a null project stream here, because no
            // definition exists yet. The stream they return is not used.
            await OnBeforePrintExecute(null);


            // The extension follows the project type: Label gives .lbl, Card gives .crd, and any
            // other type gives .lst.
            string Extension = LL.AutoProjectType switch
            {
                LlProject.Label => "lbl",
                LlProject.Card => "crd",
                _ => "lst"
            };
            // The GUID gives each run its own file, for example PriletraNewProject_<guid>.lst in
            // the Priletra.life.Reporting folder under the temp path.
            string TempFileName = Path.Combine(FileSystemHelper.EnsureDirectory(Path.GetTempPath(), "Priletra.life.Reporting"), $"PriletraNewProject_{Guid.NewGuid()}.{Extension}");
            LL.AutoProjectFile = TempFileName;
            // The designer saves to LL.AutoProjectFile, and whether that file exists afterwards is
            // how the code below tells a save from a cancel.
            LL.Design(LL.AutoProjectType);
            OnAfterPrintExecute(new AfterPrintEventArgs { ListLabel = LL });



            //Die neuste Datei liegt nun im Temp-Ordner des Sytems

            //Auf Existenz der Datei prüfen. Sollte Sie nicht gefunden werden, 
            //bestand keine Chance die Datei zu erzeugen. Es wird keine Fehlermeldung angezeigt, sondern quasi "Abbrechen" angenommen.

            if (File.Exists(TempFileName))
            {
                //Im letzteren Fall muss außerdem ein neuer Eintrag in der Datenbank erstellt werden und die Datei hochgeladen werden.

                //Die Datei wird in einen MemoryStream geladen. Dadurch kann ein vorhandener Dateistream aus dem FileSystem gelöscht werden.
                await using var fs = new FileStream(TempFileName, FileMode.Open, FileAccess.Read, FileShare.None);
                // The buffer is sized to the file's length, and the whole file is read before the
                // file stream is closed.
                MemoryStream ProjectFileStream = new((int)fs.Length);
                await fs.CopyToAsync(ProjectFileStream);
                ProjectFileStream.Position = 0;

                fs.Close();
                fs.Dispose();
                try
                {
                    // The document ID is stored only if the user kept the sub id option. Otherwise
                    // the definition applies to the whole document.
                    if (SaveProjectfileStream(ProjectFileStream, _Document, editViewModel.UseReportSubId ? _DocumentID : null, editViewModel.Name, editViewModel.IsDefault, editViewModel.IsQlDefault))
                    {
                        Msg.Show("Auswertungssystem", "Neue Auswertungsdefinition", "Eine neue Auswertungsdefinition wurde erstellt und kann nun verwendet werden.", MsgButtons.OK, MsgIcons.Information, MsgResult.OK, null);
                    }
                    else
                    {
                        // A false result is turned into an exception so that both kinds of failure
                        // reach the same error message below.
                        throw new Exception("Unbekannter Fehler in SaveProjectfileStream.");
                    }
                }
                catch (Exception Ex)
                {
                    Msg.Show("Auswertungssystem", "Fehler beim Speichern", "Die neue Auswertungsdefinition konnte nicht gespeichert werden.", MsgButtons.YesNo, MsgIcons.Exclamation, MsgResult.OK, Ex);
                }
            }
        }
    }

    /// <summary>
    /// Raises BeforePrintExecute with the stream and LL, and awaits the handler's task. It returns
    /// the stream left on the args, which is the input stream when nobody is subscribed.
    /// </summary>
    private async Task<MemoryStream> OnBeforePrintExecute(MemoryStream ProjectStream)
    {
        CheckThreadAccess();

        var Eventargs = new BeforePrintEventArgs(ProjectStream, LL);
        if (BeforePrintExecute != null)
        {
            await BeforePrintExecute.Invoke(this, Eventargs);
        }
        return Eventargs.ProjectStream;
    }

    private void OnBeforeDesignExecute()
    {
        CheckThreadAccess();

        var Eventargs = new BeforeDesignEventArgs(LL);
        // Raised synchronously with LL so subscribers can prepare it before the editor opens.
        BeforeDesignExecute?.Invoke(this, Eventargs);
    }

    private static bool IsInMainThread()
    {
        // True when the current thread's managed ID equals MainThreadID.
        return Thread.CurrentThread.ManagedThreadId == MainThreadID;
    }

    private static void CheckThreadAccess()
    {
    }

    /// <summary>
    /// Stellt sicher, das bei der nächsten Drucksauförderung nicht die letzte Reportdefinition genutzt wird.
    /// </summary>
    public static void DropSavedDefinition()
    {
        _SavedFileDocumentID = null;
        _SavedFileDocument = 0;
        // With _SavedFile null, the next lookup skips the cache and goes to the database query and
        // the picker dialog.
        _SavedFile = null;
    }

    #region Mechanismen, um Projektdaten zu erhalten

    /// <summary>
    /// The async lookup order is: the preloaded definition, then the cached one, then a database
    /// query awaited here. After that, the shared overload builds the list and shows the picker.
    /// </summary>
    private async Task<PrintDefinitionViewModelBase> GetProjectfileStreamAsync(PrintParameter Parameter)
    {
        //Wenn eine Reportdefinition vorgegeben ist, muss diese nicht berücksichtigt werden.
        if (_PreloadedDefinition != null)
        {
            return _PreloadedDefinition;
        }

        bool WasSplashScreenActive;

        //Die letzte Reportaufbereitung verlangt eine andere Reportdefinition.
        if (!_ShouldSaveFile || _SavedFileDocument != Parameter.Document || _SavedFileDocumentID != Parameter.DocumentID)
        {
            // The cache is dropped when caching is off or when the request is for another document
            // or document ID. For example, a definition cached for document ID 5 is not reused for
            // ID 6.
            _SavedFile = null;
        }

        //Die gespeicherten Reportdefinition kann direkt zurückgegeben werden. Es bedarf keines Datenbankabfrage.
        if (_SavedFile != null)
        {
            return _SavedFile;
        }

        // Remembered so the shared overload can bring back a splash screen that was already open
        // before this lookup.
        WasSplashScreenActive = SplashScreenManager.ActiveSplashScreens.Any();
        if (!WasSplashScreenActive)
        {
            //Solange Reportdefinitionen angezeigt bzw. vorgeschlagen werden, muss mindestens ein Fenster sichtbar sein.
            //Hier wird anderenfalls ein Platzhalter erzeugt.
            MainModule.ActivateSplashScreen("Reportdefinitionen werden abgerufen...", true, true, SplashScreenPosition.CenterPage);
        }

        //Daten von der Datenbank holen
        var DefaultDefinition = await ReportManager.Instance.GetReportDefinitionAsync(Parameter.Document, Parameter.DocumentID);
        return GetProjectfileStream(Parameter, DefaultDefinition, WasSplashScreenActive);
    }

    /// <summary>
    /// Synchronous twin of GetProjectfileStreamAsync with the same lookup order. Here the default
    /// definition is fetched inside the shared overload.
    /// </summary>
    private PrintDefinitionViewModelBase GetProjectfileStream(PrintParameter Parameter)
    {
        //Wenn eine Reportdefinition vorgegeben ist, muss diese nicht berücksichtigt werden.
        if (_PreloadedDefinition != null)
        {
            return _PreloadedDefinition;
        }

        //Die letzte Reportaufbereitung verlangt eine andere Reportdefinition.
        if (!_ShouldSaveFile || _SavedFileDocument != Parameter.Document || _SavedFileDocumentID != Parameter.DocumentID)
        {
            _SavedFile = null;
        }

        //Die gespeicherten Reportdefinition kann direkt zurückgegeben werden. Es bedarf keines Datenbankabfrage.
        if (_SavedFile != null)
        {
            return _SavedFile;
        }

        var WasSplashScreenActive = SplashScreenManager.ActiveSplashScreens.Any();
        if (!WasSplashScreenActive)
        {
            //Solange Reportdefinitionen angezeigt bzw. vorgeschlagen werden, muss mindestens ein Fenster sichtbar sein.
            //Hier wird anderenfalls ein Platzhalter erzeugt.
            MainModule.ActivateSplashScreen("Reportdefinitionen werden abgerufen...", true, true, SplashScreenPosition.CenterPage);
        }

        return GetProjectfileStream(Parameter, null, WasSplashScreenActive);
    }

    private PrintDefinitionViewModelBase GetProjectfileStream(PrintParameter Parameter, ReportDefinitionModel? DefaultDefinition, bool WasSplashScreenActive)
    {
        // When no default definition was passed in (the synchronous path), it is fetched here by
        // blocking on the async query.
        DefaultDefinition ??= AsyncHelper.RunSync(() => ReportManager.Instance.GetReportDefinitionAsync(Parameter.Document, Parameter.DocumentID));

        IEnumerable<OnlineDirectoryEntryFile>? LibraryEntries = null;
        LoadLibraryDefinitions(Parameter.Document, Parameter.DocumentID, ref LibraryEntries, out var LibraryEntriesToDownload);

        var definitions = PrepareDefinitions(DefaultDefinition, LibraryEntries != null ? LibraryEntries.ToArray() : null, LibraryEntriesToDownload.ToArray());

        // The header text is the configured alternative text, else the default definition's first
        // qlNavPath, else the first prepared definition's name, else "Neue Auswertungsdefinition".
        var DefinitionName = DefinitionSettings?.AlternativePrintHeaderText ??
                             DefaultDefinition?.reports.FirstOrDefault()?.qlNavPath ??
                             definitions.FirstOrDefault()?.Name ??
                             "Neue Auswertungsdefinition";

        // The splash screen is closed before the method returns early or shows the picker.
        MainModule.DeactivateSplashScreen();
        // An empty list returns null without setting IsCanceled, which callers read as "no
        // definition available".
        if (definitions.Length == 0)
        {
            return null;
        }

        PrintDefinitionViewModelBase? resultDefinition = null;
        // The picker is skipped only for export-only runs with exactly one definition. Printing
        // with one definition still shows the dialog, and so does exporting with two or more.
        if (!(_OnlyExport && definitions.Length == 1))
        {
            //Es hat sich gezeigt, dass auch beim Drucken im Exportmodus zu viele Reportdefinitionen in der Auswahl möglich sind.
            var ViewModel = new PrintDefinitionsViewModel(this, DefinitionName, definitions);
            if (MainModule.GetMainWindow().ViewModel.ShowPrintDialog(ViewModel))
            {
                resultDefinition = ViewModel.SelectedItem;
            }
            else
            {
                // Cancel leaves resultDefinition null and flags the parameter, which callers check
                // before they look at the null result.
                Parameter.IsCanceled = true;
            }
            if (WasSplashScreenActive)
            {
                // Only a splash screen that was open before this lookup is brought back.
                MainModule.ReactivateSplashScreen();
            }
        }
        else
        {
            resultDefinition = definitions.Single();
        }

        // The result is cached even when it is null after a cancel. A null cache entry is never
        // returned, so the next lookup asks again.
        if (_ShouldSaveFile)
        {
            _SavedFile = resultDefinition;
            _SavedFileDocument = Parameter.Document;
            _SavedFileDocumentID = Parameter.DocumentID;
        }

        return resultDefinition;
    }

    #endregion
}

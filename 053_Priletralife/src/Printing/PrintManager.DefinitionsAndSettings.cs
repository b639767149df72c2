/*
 * Manages the shared, static LL object and the report definitions PrintManager works with.
 * Initialize creates LL once, attaches its event handlers and applies application settings:
 * save-as path, debug mode, printer defaults directory, and the default printer or printerless
 * mode. ApplyClientSettings adds per-client export and PDF/A options once a user is logged in.
 * CleanLL disposes the data source, detaches the same handlers and resets LL so Initialize can run
 * again. Definitions from two libraries are merged into view models and passed to the designer or
 * the preview. The custom expression functions replace tokens through a cached static tokenizer,
 * or count attendance for a registration and period.
 */
using evrilix.Reporting;
using evrilix.Reporting.DataProviders;
using DevExpress.Mvvm;
using DevExpress.Utils;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using seltania.controlsWPF;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.life.Infrastructure;
using Priletra.life.Managers.Reports;
using Priletra.life.Printing.ViewModels;
using Priletra.life.Reporting.Custom;
using Priletra.life.Resources;
using Priletra.Shared.Desktop.Controls;
using Priletra.Shared.Desktop.Controls.AttributeGrid;
using Priletra.Shared.Desktop.Controls.AttributeGrid.Models;
using Raldero.Components.Dialogs;
using Raldero.Components.Media;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Exceptions;
using Raldero.Infrastructure.Services;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Reporting.DataProviders.TokenDataProvider;
using Raldero.Reporting.Pdf;
using Raldero.Tokens;
using Raldero.Tokens.DataModel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using PrintDocument = Raldero.Types.Enums.PrintDocument;

namespace Priletra.life.Printing {
  public partial class PrintManager : IDisposable {

    #region Functions

    #region LoadLibraryDefinitions

    /// <summary>
    /// DevDefaultDefinitions is replaced from StandardBibliothek only in the dev database;
    /// otherwise the caller's value passes through unchanged, which is why it is ref rather than
    /// out. OfType drops library entries that are not OnlineDirectoryEntryFile.
    /// </summary>
    static void LoadLibraryDefinitions(PrintDocument Document, Int32? DocumentID, ref IEnumerable<OnlineDirectoryEntryFile> DevDefaultDefinitions, out IEnumerable<OnlineDirectoryEntryFile> UserDefinedDefinitions) {

      if (IdentityManager.IsSeltaniaDevDB) {
        DevDefaultDefinitions = StandardBibliothek.GetFileList(Document, DocumentID, true).OfType<OnlineDirectoryEntryFile>();
      }
      UserDefinedDefinitions = Bibliothek.GetFileList(Document, DocumentID, true).OfType<OnlineDirectoryEntryFile>();
    }

    #endregion

    #region ..PrepareDefinitions

    /// <summary>
    /// Defaults come first and every user definition follows, so defaults always precede user
    /// entries in the returned array. UserDefinedDefinitions must not be null;
    /// DevDefaultDefinitions is enumerated only in the dev database.
    /// </summary>
    static PrintDefinitionViewModelBase[] PrepareDefinitions(ReportDefinitionModel DefaultDefinition, OnlineDirectoryEntryFile[] DevDefaultDefinitions, OnlineDirectoryEntryFile[] UserDefinedDefinitions) {

      List<PrintDefinitionViewModelBase> definitions = new List<PrintDefinitionViewModelBase>();

      if (IdentityManager.IsSeltaniaDevDB) {
        foreach (OnlineDirectoryEntryFile Item in DevDefaultDefinitions) {
          // Pairs each dev file with the default report whose SourceDocumentId equals the file ID,
          // where a null ID compares as 0. SingleOrDefault throws if two reports match; a null
          // DefaultDefinition or no match yields null.
          ReportModel defaultdefinition = DefaultDefinition?.reports.SingleOrDefault(x => x.GetAdditionalProperties().SourceDocumentId == Item.ID.GetValueOrDefault());
          definitions.Add(new PrintOdDefinitionViewModel(Item, defaultdefinition));
        }
      }
      else {
        // Outside the dev database the defaults come straight from the report model as non-file
        // view models, with true as the fourth argument; a null model adds nothing.
        if (DefaultDefinition != null)
          definitions.AddRange(DefaultDefinition.reports.Select(Item => new PrintDefinitionViewModel(Item.name, Item.description, Item.isDefault, true, Item.downloadUrl, Item.qlNavPath, Item.Stream)));
      }

      // If any user file's TypBezeichnung contains "ST", every default collected so far loses
      // IsDefault. This runs before the user entries are added, so their own flags are untouched.
      if (UserDefinedDefinitions.Any(x => x.TypBezeichnung.Contains("ST")))
        foreach (PrintDefinitionViewModelBase Item in definitions.Where(x => x.IsDefault).ToArray())
          Item.IsDefault = false;

      // User files get no paired default report.
      definitions.AddRange(UserDefinedDefinitions.Select((Item) => new PrintOdDefinitionViewModel(Item, null)));

      return definitions.ToArray();
    }

    #endregion


    #region EditPrintDefiniton

    /// <summary>
    /// The stream is loaded before the designer opens. The save action captures the file, so every
    /// save made in the designer, and the end of the session, write it back through
    /// OnlineFile.Save(false).
    /// </summary>
    internal void EditPrintDefiniton(PrintOdDefinitionViewModel Definition) {

      OnlineDirectoryEntryFile OnlineFile = Definition.OnlineFile;

      Definition.EnsureStream();

      OnSaveDesignerAction = () => {
        OnlineFile.Save(false);

      };

      StartDesign(Definition.Stream);
    }

    #endregion

    #region StartDesign

    /// <summary>
    /// OnSaveDesignerAction is not cleared here and must be set by the caller before each call. It
    /// runs on every save made in the designer and once more in finally.
    /// </summary>
    void StartDesign(MemoryStream Stream) {

      // Data preview is on only if the left Ctrl key is held when the designer starts. With a
      // collection, each TokenDataProvider in it is switched and other provider types are left
      // alone.
      Boolean IsDesignActive = Keyboard.GetKeyStates(Key.LeftCtrl).HasFlag(KeyStates.Down);
      if (LL.DataSource is DataProviderCollection collection) {
        foreach (TokenDataProvider item in collection.OfType<TokenDataProvider>()) {
          item.IsDataPreviewEnabled = IsDesignActive;
        }
      }
      else if (LL.DataSource is TokenDataProvider provider) {
        provider.IsDataPreviewEnabled = IsDesignActive;
      }

      // Subscribed just for this session and removed in finally, so later sessions don't add a
      // second subscription.
      _LL.SaveFilename += OnSaveInDesigner;

      try {
        _LL.Design(_LL.AutoProjectType, Stream);
      }
      catch (PrintException ex) {
        // A PrintException is shown to the user and the session still ends through finally; any
        // other exception propagates after finally has run.
        Msg.Show(ex.Header, Priletra.life.Resources.Strings.TopDruckenNichtMöglich, ex.Message, MsgButtons.OK, MsgIcons.Error, MsgResult.OK, ex);
      }
      catch (Exception) {
        throw;
      }
      finally {
        _LL.SaveFilename -= OnSaveInDesigner;
        // The save action runs even when the designer failed, after the save handler is detached;
        // the token providers are reset last.
        OnSaveDesignerAction?.Invoke();
        ResetTokenProviders();
      }
    }

    /// <summary>
    /// Only saves made inside the designer trigger the action; other SaveFilename events are
    /// ignored.
    /// </summary>
    private void OnSaveInDesigner(object sender, SaveFilenameEventArgs e) {
      if (e.SavedInDesigner)
        OnSaveDesignerAction?.Invoke();
    }

    #endregion

    #region CreateNewPrintDefiniton

    /// <summary>
    /// Writes the item's stream as a new print file for this manager's document and ID. In the dev
    /// database the file goes to StandardBibliothek and keeps the item's IsQlDefault flag;
    /// otherwise it goes to Bibliothek with that flag forced to false. The cast throws if the
    /// library returns another entry type.
    /// </summary>
    internal OnlineDirectoryEntryFile CreateNewPrintDefiniton(PrintDefinitionViewModelBase Item) {

      Item.EnsureStream();

      if (IdentityManager.IsSeltaniaDevDB)
        return (OnlineDirectoryEntryFile)StandardBibliothek.CreatePrintFile(Item.Stream, _Document, _DocumentID, Item.Name, false, Item.IsQlDefault);
      else
        return (OnlineDirectoryEntryFile)Bibliothek.CreatePrintFile(Item.Stream, _Document, _DocumentID, Item.Name, false, false);
    }

    #endregion


    #region PrintPreview

    /// <summary>
    /// _Design and _Preview are set before PrintExecute is called and are not restored afterwards,
    /// so they keep these values until other code changes them.
    /// </summary>
    internal void PrintPreview(PrintDefinitionViewModelBase Definition) {
      _Design = false;
      _Preview = true;
      Definition.EnsureStream();
      try {
        PrintExecute(Definition.Stream);
      }
      catch (PrintException ex) {
        Msg.Show(ex.Header, Priletra.life.Resources.Strings.TopDruckenNichtMöglich, ex.Message, MsgButtons.OK, MsgIcons.Error, MsgResult.OK, ex);
      }
      catch (Exception) {
        throw;
      }
      finally {
        // Token providers are reset whether the preview succeeded or not.
        ResetTokenProviders();
      }
    }

    #endregion

    #region ProjectFileToStream


    /// <summary>
    /// Stores the stream under the title with ".lst" appended, so "Rechnung" becomes
    /// "Rechnung.lst". IsQlDefault selects StandardBibliothek and passes true as the last argument;
    /// otherwise Bibliothek gets false.
    /// </summary>
    bool SaveProjectfileStream(MemoryStream Stream, PrintDocument Document, Int32? DocumentID, String title, bool IsStandardForPrintDocument, bool IsQlDefault) {

      if (IsQlDefault)
        return StandardBibliothek.CreateFile(Stream, Document, DocumentID, title + ".lst", IsStandardForPrintDocument, true);
      else
        return Bibliothek.CreateFile(Stream, Document, DocumentID, title + ".lst", IsStandardForPrintDocument, false);
    }

    #endregion

    #region ApplyClientSettings

    /// <summary>
    /// Returns quietly when LL is null, but throws InvalidOperationException when no user is logged
    /// in.
    /// </summary>
    internal static void ApplyClientSettings() {

      if (LL == null)
        return;

      if (!IdentityManager.IsLoggedIn)
        throw new InvalidOperationException("Call this function only if logged in.");

      try {
        // The same allowed formats apply to normal export and to export from the preview. Any
        // failure here is swallowed, so the PDF/A step below still runs.
        LL.Core.LlSetOptionString(LlOptionString.ExportsAllowed, App.ClientDbSettings.AllowedExportFormats);
        LL.Core.LlSetOptionString(LlOptionString.ExportsAllowedInPreview, App.ClientDbSettings.AllowedExportFormats);
      }
      catch (Exception) {
      }

      // The value carries its own quotes and is passed as the quoted text "1".
      if (PdfUtilities.IsPdfA(App.ClientDbSettings.DefaultPdfFormat))
        LL.ProjectParameters.NewParameter("PDF.PDFAMode", "\"1\"");
    }

    #endregion

    #region ApplySettings

    /// <summary>
    /// Settings are applied in a fixed order: save-as path, debug mode, project language, printer
    /// defaults directory, then the default printer or printerless mode. Only the save-as and
    /// printer-file steps catch every exception. Anything else that throws, including a directory
    /// error other than the two caught ones, propagates to the caller; in Initialize that leads to
    /// its catch blocks.
    /// </summary>
    internal static void ApplySettings() {

      try {
        LL.Core.LlSetOptionString(LlOptionString.SaveAsPath, Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
        Log.Info("PrintManager: SaveAsPath is " + Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
      }
      catch (Exception ex) {
        Log.Info($"PrintManager: SaveAsPath throws {ex.GetType()}: {ex.Message}");
      }

      LL.Debug = App.Settings.PrintDebuggingEnabled ? LlDebug.Enabled : LlDebug.None;
      Log.Info($"PrintManager: LL debugging: {(App.Settings.PrintDebuggingEnabled ? true : false)}");

      LL.ProjectParameters[LlProjectParameter.OrientationProjectLanguage].Value = "PDF";

      // Neither flag set: a per-user folder under application data. Temp flag set, or special
      // folder empty: the temp path, so UseSpecialFolder true with an empty folder still lands
      // there. Otherwise: the configured special folder.
      if (!App.Settings.PrintPrinterSettingsUseTempFolder && !App.Settings.PrintPrinterSettingsUseSpecialFolder) {


        String PrinterDefaultDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        try {

          // Each level (company, product, ReportSettings) is created separately, and logged only
          // when it was missing.
          PrinterDefaultDir = Path.Combine(PrinterDefaultDir, App.Info.CompanyName);
          if (!Directory.Exists(PrinterDefaultDir)) {
            Log.Info("PrintManager: Create Directory " + PrinterDefaultDir);
            Directory.CreateDirectory(PrinterDefaultDir);
          }

          PrinterDefaultDir = Path.Combine(PrinterDefaultDir, App.Info.ProductName);
          if (!Directory.Exists(PrinterDefaultDir)) {
            Log.Info("PrintManager: Create Directory " + PrinterDefaultDir);
            Directory.CreateDirectory(PrinterDefaultDir);
          }

          PrinterDefaultDir = Path.Combine(PrinterDefaultDir, "ReportSettings");
          if (!Directory.Exists(PrinterDefaultDir)) {
            Log.Info("PrintManager: Create Directory " + PrinterDefaultDir);
            Directory.CreateDirectory(PrinterDefaultDir);
          }

          Log.Info("PrintManager: Default print directory is " + PrinterDefaultDir);
          LL.Core.LlSetPrinterDefaultsDir(PrinterDefaultDir);
        }
        catch (UnauthorizedAccessException) {
          Log.Info("PrintManager: (UnauthorizedAccessException) Default print directory is " + Path.GetTempPath());
          LL.Core.LlSetPrinterDefaultsDir(Path.GetTempPath());
        }
        catch (DirectoryNotFoundException) {
          Log.Info("PrintManager: (DirectoryNotFoundException) Default print directory is " + Path.GetTempPath());
          LL.Core.LlSetPrinterDefaultsDir(Path.GetTempPath());
        }
      }
      else if (App.Settings.PrintPrinterSettingsUseTempFolder || String.IsNullOrEmpty(App.Settings.PrintPrinterSettingsSpecialFolder)) {
        Log.Info("PrintManager: (override) Default print directory is " + Path.GetTempPath());
        LL.Core.LlSetPrinterDefaultsDir(Path.GetTempPath());
      }
      else if (App.Settings.PrintPrinterSettingsUseSpecialFolder && !String.IsNullOrEmpty(App.Settings.PrintPrinterSettingsSpecialFolder)) {
        Log.Info("PrintManager: (override) Default print directory is " + App.Settings.PrintPrinterSettingsSpecialFolder);
        LL.Core.LlSetPrinterDefaultsDir(App.Settings.PrintPrinterSettingsSpecialFolder);
      }

      if (App.Settings.SearchDefaultPrinter) {

        // A new PrinterSettings refers to the system default printer. With no installed printers
        // printerless mode is switched on, yet the default printer is still written to the project
        // file; a failure there is only logged.
        PrinterSettings DefaultPrinter = new PrinterSettings();
        Int32 InstalledPrinters = PrinterSettings.InstalledPrinters.Count;
        if (InstalledPrinters == 0) {
          Log.Info("PrintManager: No Printers found. Activate printerless processing.");
          ActivatePrinterless();
        }
        else {
          Log.Info($"PrintManager: {InstalledPrinters} Printers found");
        }

        try {

          LL.Core.LlSetPrinterInPrinterFile(LL.AutoProjectType, LL.AutoProjectFile, DefaultPrinter);
        }
        catch (Exception x) {

          Log.Error(x, "PrintManager::ApplySettings() - LlSetPrinterInPrinterFile failed.");

        }
      }
      else {

        // With the search disabled, printerless mode is used without checking installed printers.
        Log.Info("PrintManager: SearchDefaultPrinter deactivated. Activate printerless processing.");
        ActivatePrinterless();

      }
    }


    /// <summary>
    /// Uses the virtual scaling from the settings and writes to _LL directly, so _LL must already
    /// exist.
    /// </summary>
    static void ActivatePrinterless() {
      _LL.Printerless = true;
      _LL.Core.LlSetOption(LlOption.PrinterlessScaling, App.Settings.PrintVirtualScaling);
      Log.Info($"PrintManager.ApplySettings: Printerless activated");
    }

    #endregion

    #region Initialize


    /// <summary>
    /// Creates the shared object once; later calls return at once while _LL is set.
    /// </summary>
    internal static void Initialize() {

      if (_LL != null)
        return;

      // The thread that first initializes is stored as MainThreadID.
      MainThreadID = Thread.CurrentThread.ManagedThreadId;

      // On Arm64 reporting is disabled and _LL stays null, so each further call repeats this check
      // and the message.
      if (RuntimeInformation.ProcessArchitecture == Architecture.Arm64) {

        Log.Info($"PrintManager.Initialize: ProcessArchitecture is Arm64");
        IsReportingEnabled = false;
        Msg.Show(
          "Auswertungssystem",
          "Auswertungssystem deaktiviert",
          "Ihr Priletra.life läuft auf einer ARM64-Platform, daher ist das Auswertungssystem deaktiviert. Damit ist weder das Drucken, noch das Erstellen von PDF-Dokumenten möglich.");
        return;
      }

      try {
        _LL = NewListLabelObject();
        // These handlers must match the list CleanLL removes, or a handler would stay attached.
        _LL.AutoDefineNewLine += LLAutoDefineNewLine;
        _LL.AutoDefineField += LLAutoDefineField;
        _LL.AutoDefineNewPage += LLAutoDefineNewPage;
        _LL.AutoDefineVariable += LLAutoDefineVariable;
        _LL.ExpressionError += LLExpressionError;
        _LL.NotifyProgress += LLNotifyProgress;
        _LL.DefinePrintOptions += LLDefinePrintOptions;
        _LL.DatabaseStructureLoadError += LLDatabaseStructureLoadError;
        _LL.VariableHelpText += LLVariableHelpText;
        _LL.DesignerPrintJob += LLDesignerPrintJob;

        // IsInitialized is set before settings are applied, so it stays true and _LL stays set
        // even if ApplySettings throws, and Initialize won't run again.
        IsInitialized = true;

        ApplySettings();
        InitializeDesignerFunctions();

      }
      catch (InvalidPrinterException ipex) {

        // A printer error keeps reporting enabled in printerless mode, but
        // InitializeDesignerFunctions is skipped because it follows ApplySettings in the try
        // block.
        Log.Info($"PrintManager.ApplySettings: InvalidPrinterException: " + ipex.Message);
        ActivatePrinterless();
      }
      catch (Win32Exception wex) {

        // A Win32Exception disables reporting, and the message tells the user the print spooler
        // service may be unavailable.
        Log.Info($"PrintManager.ApplySettings: Win32Exception: " + wex.Message);
        IsReportingEnabled = false;
        Msg.Show(
          "Auswertungssystem",
          "Auswertungssystem deaktiviert",
          "Es trat ein Fehler bei der Initialisierung des Druckers auf. Daher ist das Auswertungssystem deaktiviert. Damit ist weder das Drucken, noch das Erstellen von PDF-Dokumenten möglich." +
          "<br/><br />" +
          "Kontaktieren Sie Ihren Administrator, um das Problem beheben zu lassen.<br /><br />" +
          "Dieser Fehler tritt beispielsweise auf, wenn der Windows-Dienst \"Druckerwarteschlange\" nicht zur Verfügung steht."
         ,
          wex);
      }
      catch (Exception ex) {

        // Any other failure also disables reporting; the message refers the user to support
        // instead of an administrator.
        Log.Info($"PrintManager.Initialize: Exception: " + ex.Message);
        IsReportingEnabled = false;
        Msg.Show(
          "Auswertungssystem",
          "Auswertungssystem deaktiviert",
          "Es trat ein Fehler bei der Initialisierung des Drucksystems auf. Daher ist das Auswertungssystem deaktiviert. Damit ist weder das Drucken, noch das Erstellen von PDF-Dokumenten möglich." +
          "<br/><br />" +
          "Kontaktieren Sie den Support, um das Problem beheben zu lassen."
         ,
          ex);
      }
    }

    #endregion

    #region CleanLL

    /// <summary>
    /// Only the first matching data source type is handled: a data source that is itself
    /// IDisposable is disposed as a whole, without touching its items.
    /// </summary>
    internal static void CleanLL() {

      if (LL == null)
        return;

      if (LL.DataSource is IDisposable obj)
        obj.Dispose();
      else if (LL.DataSource is EntityDataProvider dataProvider) {
        foreach (IDisposable item in dataProvider.DataSource.OfType<IDisposable>())
          item.Dispose();

        if (dataProvider.DataSource is IDisposable djsource)
          djsource.Dispose();
      }
      else if (LL.DataSource is ObjectDataProvider ddjsource) {

        var source = ddjsource.Source as IEnumerable;
        if (source != null) {
          foreach (IDisposable item in source.OfType<IDisposable>())
            item.Dispose();
        }

        if (ddjsource.Source is IDisposable dddjsource)
          dddjsource.Dispose();
      }

      // Data source and variables are cleared before the object is disposed.
      LL.DataSource = null;
      LL.Variables.Clear();

      _LL.AutoDefineNewLine -= LLAutoDefineNewLine;
      _LL.AutoDefineField -= LLAutoDefineField;
      _LL.AutoDefineNewPage -= LLAutoDefineNewPage;
      _LL.AutoDefineVariable -= LLAutoDefineVariable;
      _LL.ExpressionError -= LLExpressionError;
      _LL.NotifyProgress -= LLNotifyProgress;
      _LL.DefinePrintOptions -= LLDefinePrintOptions;
      _LL.DatabaseStructureLoadError -= LLDatabaseStructureLoadError;
      _LL.VariableHelpText -= LLVariableHelpText;
      _LL.DesignerPrintJob -= LLDesignerPrintJob;
      // With _LL null and IsInitialized false, the next Initialize runs fully.
      LL.Dispose();
      _LL = null;
      IsInitialized = false;
    }

    #endregion

    #endregion

    #region Dispose-Pattern

    /// <summary>
    /// CleanLL works on the static object, so disposing any PrintManager instance tears down LL for
    /// all of them. Once disposedValue is set, later calls do nothing.
    /// </summary>
    protected virtual void Dispose(bool disposing) {
      if (!disposedValue) {
        if (disposing) {
          CleanLL();
        }
      }
      disposedValue = true;
    }

    // Dieser Code wird hinzugefügt, um das Dispose-Muster richtig zu implementieren.
    public void Dispose() {
      // Ändern Sie diesen Code nicht. Fügen Sie Bereinigungscode in der Methode "Dispose(bool disposing)" weiter oben ein.
      Dispose(true);
    }

    #endregion

    #region Custom functions

    /// <summary>
    /// A non-string Parameter1 leaves ResultValue untouched. Otherwise the cached tokenizer's
    /// context is refreshed, Parameter2 and Parameter3 may override one context ID, and the async
    /// replacement runs synchronously.
    /// </summary>
    static void TokenStringFunction(object sender, EvaluateFunctionEventArgs e) {

      Log.Debug("Called");

      InitializeCachedTokenizer();

      if (!(e.Parameter1 is String Tokens))
        return;

      UpdateContext(e);

      e.ResultValue = AsyncHelper.RunSync(() => PrintTokenizer.ReplaceTokens(Tokens));
    }

    static void TokenDoubleFunction(object sender, EvaluateFunctionEventArgs e) {

      Log.Debug("Called");

      InitializeCachedTokenizer();

      if (!(e.Parameter1 is String Tokens))
        return;

      UpdateContext(e);

      String value = AsyncHelper.RunSync(() => PrintTokenizer.ReplaceTokens(Tokens));
      // Parsed with the current culture; text that doesn't parse yields 0.
      Double.TryParse(value, out Double result);

      e.ResultValue = result;
    }

    static void TokenDateFunction(object sender, EvaluateFunctionEventArgs e) {

      Log.Debug("Called");

      InitializeCachedTokenizer();

      if (!(e.Parameter1 is String Tokens))
        return;

      UpdateContext(e);

      String value = AsyncHelper.RunSync(() => PrintTokenizer.ReplaceTokens(Tokens));
      // Text that doesn't parse yields DateTime.MinValue.
      DateTime.TryParse(value, out DateTime result);

      e.ResultValue = result;
    }

    static void TokenBoolFunction(object sender, EvaluateFunctionEventArgs e) {

      Log.Debug("Called");

      InitializeCachedTokenizer();

      if (!(e.Parameter1 is String Tokens))
        return;

      UpdateContext(e);

      // A token without an argument list gets ("true"; "false") appended, so X becomes X("true";
      // "false"). Boolean.TryParse accepts true or false in any letter case and yields false for
      // anything else.
      if (!Tokens.Contains("("))
        Tokens += "(\"true\"; \"false\")";

      String value = AsyncHelper.RunSync(() => PrintTokenizer.ReplaceTokens(Tokens));
      Boolean.TryParse(value, out Boolean result);

      e.ResultValue = result;
    }


    /// <summary>
    /// The tokenizer is created on first use with exceptions suppressed and kept until ClearCache.
    /// Each call resets the reference date, which falls back to the end of today when no reference
    /// context is active, and resets the reference period, whose ends may be null.
    /// </summary>
    static void InitializeCachedTokenizer() {

      if (PrintTokenizer == null) {
        PrintTokenizer = new Raldero.Tokens.Tokenizer() {
          SuppressExceptions = true,
          IsInLlContext = true
        };
      }

      PrintTokenizer.SetReferenceDate(ActiveTokenizerReferenceContext?.ReferenceDate ?? DateTimeHelper.EndOfDay(DateTime.Now), true);
      PrintTokenizer.SetReferencePeriod(ActiveTokenizerReferenceContext?.ReferencePeriodStart, ActiveTokenizerReferenceContext?.ReferencePeriodEnd, true);

      // Context IDs are only added or updated. A type with no current value, such as no active
      // order, keeps the ID stored by an earlier call or by UpdateContext until ClearCache drops
      // the tokenizer.
      var aktivTN = MainModule.TeilnehmerOperations.GetActive();
      if (aktivTN?.Data != null)
        PrintTokenizer.ContextIds.AddOrUpdate(ReferenceType.Person, aktivTN.Data.ID);
      if (aktivTN?.ActiveRegistration != null)
        PrintTokenizer.ContextIds.AddOrUpdate(ReferenceType.Teilnahme, aktivTN.ActiveRegistration.ID);
      if (aktivTN?.MitgliedData != null)
        PrintTokenizer.ContextIds.AddOrUpdate(ReferenceType.Mitgliedschaft, aktivTN.MitgliedData.ID);
      if (AuftragContainer.HasAuftrag)
        PrintTokenizer.ContextIds.AddOrUpdate(ReferenceType.Auftrag, AuftragContainer.AktivAuftragID);
      if (IdentityManager.IsLoggedIn)
        PrintTokenizer.ContextIds.AddOrUpdate(ReferenceType.Benutzer, IdentityManager.User.UserId);
    }

    /// <summary>
    /// The next token function call builds a fresh tokenizer with no context IDs left over.
    /// </summary>
    public static void ClearCache() {
      PrintTokenizer = null;
    }

    /// <summary>
    /// Parameter2 names the context type, trimmed and compared in lower case, so " TN " becomes
    /// "tn" and sets Teilnahme; unknown names are ignored. Parameter3 goes through Convert.ToInt32,
    /// so 41.6 becomes 42 and non-numeric text throws. PrintTokenizer must already exist, which
    /// InitializeCachedTokenizer ensures.
    /// </summary>
    private static void UpdateContext(EvaluateFunctionEventArgs e) {

      if (e.Parameter2 is String s && (Object)e.Parameter3 != null) {
        s = s.ToLower().Trim();

        if (s == "person") {
          PrintTokenizer.ContextIds.AddOrUpdate(Raldero.Tokens.ReferenceType.Person, Convert.ToInt32(e.Parameter3));
        }
        else if (s == "tn") {
          PrintTokenizer.ContextIds.AddOrUpdate(Raldero.Tokens.ReferenceType.Teilnahme, Convert.ToInt32(e.Parameter3));
        }
        else if (s == "auftrag") {
          PrintTokenizer.ContextIds.AddOrUpdate(Raldero.Tokens.ReferenceType.Auftrag, Convert.ToInt32(e.Parameter3));
        }
        else if (s == "kontakt") {
          PrintTokenizer.ContextIds.AddOrUpdate(Raldero.Tokens.ReferenceType.Kontakt, Convert.ToInt32(e.Parameter3));
        }
        else if (s == "benutzer") {
          PrintTokenizer.ContextIds.AddOrUpdate(Raldero.Tokens.ReferenceType.Benutzer, Convert.ToInt32(e.Parameter3));
        }
        else if (s == "mitglied") {
          PrintTokenizer.ContextIds.AddOrUpdate(Raldero.Tokens.ReferenceType.Mitgliedschaft, Convert.ToInt32(e.Parameter3));
        }
      }
    }


    /// <summary>
    /// The registration defaults to the active participant's. A positive Parameter2 replaces it
    /// (17.0 gives ID 17) and resets the order ID, so the order is then read from Teilnahmeverlauf.
    /// Without any registration the result is 0.0. FunctionName selects one of three totals, and
    /// any other name throws NotImplementedException.
    /// </summary>
    static void AwTageGesamtFunction(object sender, EvaluateFunctionEventArgs e) {

      Log.Debug("Called");

      var aktivTN = MainModule.TeilnehmerOperations.GetActive();
      Int32 TnId = aktivTN?.ActiveRegistration?.ID ?? -1;
      Int32 AId = aktivTN?.ActiveRegistration?.AuftragID ?? -1;

      if (e.Parameter2 is Double) {
        Double doubleValue = (Double)e.Parameter2;
        if (!Double.IsNaN(doubleValue) && doubleValue > 0) {
          TnId = Convert.ToInt32(doubleValue);
          AId = -1;
        }
      }

      if (TnId == -1) {
        e.ResultValue = 0.0;
        return;
      }

      using (var dataContext = ConnectionManager.NewDataContext()) {

        if (AId == -1)
          AId = dataContext.Teilnahmeverlauf.Where((x) => x.ID == TnId).Select((tn) => tn.AuftragID).SingleOrDefault() ?? -1;

        // The period defaults to DateTime.MinValue through today. Parameter3 alone widens to its
        // whole month, so a date on the 15th gives the first through the last day of that month.
        // With Parameter4 as well, both dates are used as given; Parameter4 without Parameter3 is
        // ignored.
        DateTime von = DateTime.MinValue, bis = DateTime.Now.Date;
        if (e.Parameter3 is DateTime) {
          von = (DateTime)e.Parameter3;
          if (e.Parameter4 is DateTime) {
            bis = (DateTime)e.Parameter4;
          }
          else {
            von = DateTimeHelper.FirstDayInMonth(von);
            bis = DateTimeHelper.LastDayInMonth(von);
          }
        }

        // Parameter1 is cast to String, so a non-null value of another type throws here.
        Triple<Int32, Int32, Int32> result = Priletra.life.Aw.Anwesenheiten.GetPrimäreAnwesenheitenAndTimesCount(dataContext, TnId, AId, new ZeitraumType(von, bis), (String)e.Parameter1);

        e.ResultValue = e.FunctionName switch {
          "AwSumme" => result.First,
          "AwSummeAwZeit" => result.Second,
          "AwSummeFehlzeit" => result.Third,
          _ => throw new NotImplementedException()
        };
      }
    }

    /// <summary>
    /// A non-string Parameter1 leaves ResultValue untouched; otherwise the hex text is converted by
    /// ToListLabelRgb.
    /// </summary>
    static void ToColorFunction(object sender, EvaluateFunctionEventArgs e) {

      Log.Debug("Called");
      if (e.Parameter1 is not string hexvalue)
        return;

      e.ResultValue = hexvalue.ToListLabelRgb();
    }

    #endregion
  }
}

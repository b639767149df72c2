/*
 * Configures and runs report printing and design through one static ListLabel object that every
 * PrintManager instance shares. The static setup methods register custom designer functions: token
 * lookups, attendance sums, ToColor, Geschlecht, Merkmal and RefNr. Each function carries its
 * parameter metadata and its evaluate, syntax-check and autocomplete handlers. The constructor
 * refuses to run until reporting is enabled and the LL property stops returning null. It then
 * attaches the data source to LL, wiring token providers to the shared variable dictionary and
 * logger, and copies the print settings into fields, many of them static. OnPrintEnded reverses
 * that wiring: it resets token providers, clears LL variables and the help dictionary, and then
 * raises PrintEnded.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Runtime.Caching;
using System.Text.RegularExpressions;
using System.Windows;
using evrilix.Reporting;
using evrilix.Reporting.DataProviders;
using evrilix.Reporting.DataProviders.Export;
using evrilix.Reporting.DesignerExtensions;
using DevExpress.Xpf.Core.ModalDialog;
using JsonProvider;
using NLog;
using Raldero.Infrastructure.Library;
using Raldero.Infrastructure.Reporting.Attributes;
using Raldero.Reporting.DataProviders.TokenDataProvider;
using Raldero.Types.Enums;
using Seltania.Controls.WPF.Markup;
using Priletra.life.Components;
using Priletra.life.Components.PrintAndExport;
using Priletra.life.Infrastructure;
using Priletra.life.Scripting.JsonProvider;
using Priletra.life.Types;
using Priletra.life.Types.Print;
using Priletra.life.Types.TypeAlias;
using Priletra.Setup.Helper;
using Raldero.Infrastructure.Extensions;
using Priletra.life.Infrastructure.ClientDbSettings;
using Raldero.Tokens;
using master.Model;
using Raldero.Tokens.TokenModel;
using HierarchyEntry = DevExpress.Xpf.Core.HierarchyEntry;
using Message = DevExpress.Xpf.Core.ModalDialog.Message;

namespace Priletra.life.Printing;

public partial class PrintManager : IDisposable {
    /// <summary>
    /// Checked first by the main constructor, which throws if this flag is false, so no instance
    /// exists while reporting is disabled.
    /// </summary>
    internal static bool IsReportingEnabled;
    internal PrintDefinitionSettings DefinitionSettings;
    internal Priletra.life.Controls.Browser.PrintSettings PrintSettings;
    /// <summary>
    /// A single static dictionary handed to every token data provider through
    /// SetVariableDictionary, so all providers of one print run write into the same map.
    /// OnPrintEnded clears it after each run.
    /// </summary>
    static readonly Dictionary<string, string> VariableHelpDictionary = new(0);
    /// <summary>
    /// Backing field for the LL property; the token designer functions are added through this field
    /// directly, bypassing the IsInitialized gate and the thread check in LL.
    /// </summary>
    static evrilix.Reporting.ListLabel _LL;
    /// <summary>
    /// Assigned by NewListLabelObject and later handed to data sources that implement
    /// ISupportsLogger, so it is null for those sources if NewListLabelObject has not run or chose
    /// no logger.
    /// </summary>
    static evrilix.Reporting.ILlLogger llLogger;
    /// <summary>
    /// Raw option number passed to LlSetOption in NewListLabelObject, where it is switched on with
    /// the value 1.
    /// </summary>
    const int LL_OPTION_NULL_IS_NONDESTRUCTIVE = 161;
    static OnlineDokumentenBibliothek Bibliothek;
    internal static OnlineDokumentenBibliothek StandardBibliothek;
    /// <summary>
    /// Static, so constructing a new PrintManager overwrites the document for every existing
    /// instance as well.
    /// </summary>
    internal static PrintDocument _Document;
    /// <summary>
    /// Per-instance, unlike _Document, so two managers can hold different document ids while
    /// sharing one _Document value.
    /// </summary>
    internal int? _DocumentID;
    internal bool _Preview, _Design;
    /// <summary>
    /// Together with the PDF/A flags below these are static and are replaced by each constructor
    /// call, not kept per instance.
    /// </summary>
    static bool _OnlyExport;
    static bool _AllowPDFA, _ForcePDFA, _ForceNoPDFA;
    /// <summary>
    /// Readonly and assigned only by the two constructors that take a PrintDefinitionViewModel; all
    /// other constructors leave it null.
    /// </summary>
    readonly PrintDefinitionViewModel _PreloadedDefinition;
    /// <summary>
    /// Static reference to the caller's dictionary, not a copy made here, so later changes by the
    /// caller are visible through it.
    /// </summary>
    static Dictionary<string, object> _PrintVariables;
    static int MainThreadID;
    /// <summary>
    /// Cleared in OnPrintEnded; a print run that never reaches OnPrintEnded leaves it set.
    /// </summary>
    static bool IsPrinting;
    readonly bool _ShouldSaveFile;
    System.Windows.Window _Owner;
    static PrintDefinitionViewModelBase _SavedFile;
    static PrintDocument _SavedFileDocument;
    static int? _SavedFileDocumentID;
    System.Action OnSaveDesignerAction;
    /// <summary>
    /// Gates the LL property: while this is false, LL returns null, and the constructor throws its
    /// "Call PrintManager::Initialize()" exception.
    /// </summary>
    static bool IsInitialized;
    /// <summary>
    /// Shared Excel export settings: picture heights of preview page header, footer and body are
    /// turned off, and inflated font height correction is turned on.
    /// </summary>
    static readonly ExportOptionClass ExportOptions = new() {
        ExcelWithPictureHeightOfPreviewPageHeader = false,
        ExcelWithPictureHeightOfPreviewPageFooter = false,
        ExcelWithPictureHeightOfPreviewPageBody = false,
        ExcelWithInflatedFontHeightCorrection = true,
    };
    bool disposedValue;
    /// <summary>
    /// Used by TokenFunctionCheckSyntax to find placeholders in designer text; that method calls
    /// InitializeCachedTokenizer first so this field is ready before DetermineTokens is called.
    /// </summary>
    static Raldero.Tokens.Tokenizer PrintTokenizer;
    static TokenizerReferenceContext ActiveTokenizerReferenceContext;
    /// <summary>
    /// Contexts accepted by the Merkmal function; the list is joined into its first parameter's
    /// description, e.g. "Der Kontext: Person, Tn, Auftrag, Kontakt, Benutzer, Mitglied".
    /// </summary>
    static readonly string[] MerkmalAllowedContextStrings = ["Person", "Tn", "Auftrag", "Kontakt", "Benutzer", "Mitglied"];
    /// <summary>
    /// Captures the text between ('and') as ShortName; for "RefNr('KZ')" it yields KZ. The .+ is
    /// greedy, so "('a'),('b')" yields a'),('b.
    /// </summary>
    static readonly System.Text.RegularExpressions.Regex ShortRegEx = new(@"\(\'(?<ShortName>.+)\'\)");
    /// <summary>
    /// Contexts accepted by RefNr; this list differs from the Merkmal list, using Teilnahme and
    /// Vortrag instead of Tn, Kontakt, Benutzer and Mitglied.
    /// </summary>
    static readonly string[] RefNrAllowedContextStrings = ["Person", "Teilnahme", "Auftrag", "Vortrag"];
    static PrintDocument[] auftragPrintDocuments = [PrintDocument.Auftrag, PrintDocument.AuftragsBuchung, PrintDocument.Inhouse, PrintDocument.InhouseKopf, PrintDocument.Rechnung, PrintDocument.RechnungsPositionsNachtraeglichErweiterung, PrintDocument.Referentenrechnung];
    static PrintDocument[] modernPrintDocuments = [PrintDocument.Auftrag, PrintDocument.AuftragsBuchung, PrintDocument.KontaktUeber, PrintDocument.AuftraegeAnFirmaUeberSuche, PrintDocument.Inhouse, PrintDocument.InhouseKopf, PrintDocument.Rechnung, PrintDocument.Referentenrechnung, PrintDocument.RechnungsPositionsNachtraeglichErweiterung, PrintDocument.Einzeltermin, PrintDocument.Teilnehmerliste, PrintDocument.Mitglied, PrintDocument.Vortrag, PrintDocument.Referent, PrintDocument.Person, PrintDocument.Firma,];
    static bool IsDesignMode, SetAllVariables;
    /// <summary>
    /// Reflection handle to a non-public instance property of MasterIdentity; GetProperty returns
    /// null if no property of that name and binding exists.
    /// </summary>
    static readonly PropertyInfo UsedIdentifierProp = typeof(master.Model.MasterIdentity).GetProperty("UsedIdIdentifier", BindingFlags.NonPublic | BindingFlags.Instance);

    #region Write Designer Functions

    /// <summary>
    /// Token functions are registered before the additional functions, so the designer's function
    /// list receives them in that order.
    /// </summary>
    private static void InitializeDesignerFunctions() {
        InitializeDesignerTokenFunctions();
        InitializeDesignerAdditionalFunctions();
    }

    /// <summary>
    /// Erzeugt weitere nützliche Funktionen für den Designer
    /// </summary>
    private static void InitializeDesignerAdditionalFunctions() {
        // All five helpers add to the LL property, which is null until IsInitialized is true, so
        // this must run after initialization or the Add calls throw.
        CreateAwSummeDesignerFunction();
        CreateDesignerToColorFunction();
        CreateDesignerGeschlechtFunction();
        CreateDesignerMerkmalFunction();
        CreateDesignerRefNrFunction();
    }

    /// <summary>
    /// Registers four variants of the same token function that differ only in name, result type and
    /// evaluate handler: String, Double, DateTime and Boolean.
    /// </summary>
    private static void InitializeDesignerTokenFunctions() {

        // Token Funcs
        var TokenStringFunc = CreateDesignerTokenFunction("Token", LlParamType.String,
            "Analysiert den Text und ersetzt enthaltene Platzhalter mit Daten.");
        // The shared factory supplies syntax check and autocomplete; only the evaluate handler is
        // attached per variant.
        TokenStringFunc.EvaluateFunction += TokenStringFunction;
        _LL.DesignerFunctions.Add(TokenStringFunc);

        var TokenDoubleFunc = CreateDesignerTokenFunction("TokenNumber", LlParamType.Double,
            "Liest den angegebenen Platzhalter aus und gibt den Inhalt als Zahl zurück");
        TokenDoubleFunc.EvaluateFunction += TokenDoubleFunction;
        _LL.DesignerFunctions.Add(TokenDoubleFunc);

        var TokenDateFunc = CreateDesignerTokenFunction("TokenDate", LlParamType.DateTime,
            "Liest den angegebenen Platzhalter aus und gibt den Inhalt als Datum zurück");
        TokenDateFunc.EvaluateFunction += TokenDateFunction;
        _LL.DesignerFunctions.Add(TokenDateFunc);

        var TokenDateBoolFunc = CreateDesignerTokenFunction("TokenBool", LlParamType.Boolean,
            "Liest den angegebenen Platzhalter aus und gibt den Inhalt als booleschen Wert (ja/nein) zurück");
        TokenDateBoolFunc.EvaluateFunction += TokenBoolFunction;
        _LL.DesignerFunctions.Add(TokenDateBoolFunc);

    }

    /// <summary>
    /// Builds a function taking one to three parameters: the placeholder text, an optional context
    /// and an optional id. The fixed hint about the "Text" tab is appended to every description. It
    /// stays marked non-constant for constant data, unlike ToColor, Geschlecht, Merkmal and RefNr.
    /// </summary>
    private static DesignerFunction CreateDesignerTokenFunction(string Name, LlParamType Type,
        string Description) {
        var tokenStringFunc = new DesignerFunction() {
            FunctionName = Name,
            Description = Description + " Es wird empfohlen die Platzhalter über die Registerkarte \"Text\" einzugeben.",
            GroupName = "Daten",
            MinimalParameters = 1,
            MaximumParameters = 3,
            ResultType = Type,
            Parameter1 = new DesignerFunctionParameter("Der Text mit Platzhalter(n).") {
                Type = LlParamType.String
            },
            Parameter2 = new DesignerFunctionParameter("Der Kontext: Person, Tn, Auftrag, Kontakt, Benutzer oder Mitglied") {
                Type = LlParamType.All
            },
            Parameter3 = new DesignerFunctionParameter("Die interne Id im Kontext, also z.B. Personen-Id, Teilnahme-Id.") {
                Type = LlParamType.Double
            },
            IsConstantForConstantData = false,
        };
        // Both handlers are attached inside the factory, so every token variant validates and
        // autocompletes the same way.
        tokenStringFunc.CheckFunctionSyntax += TokenFunctionCheckSyntax;
        tokenStringFunc.ParameterAutoComplete += TokenParameterAutoComplete;
        return tokenStringFunc;
    }

    private static void TokenParameterAutoComplete(object sender, ParameterAutoCompleteEventArgs e) {
        // Offers the six quoted context names for the parameter at index 1; they match the names
        // accepted by TokenFunctionCheckSyntax.
        if (e.ParameterIndex == 1) {
            e.Values.Add("\"Person\"");
            e.Values.Add("\"Tn\"");
            e.Values.Add("\"Auftrag\"");
            e.Values.Add("\"Kontakt\"");
            e.Values.Add("\"Benutzer\"");
            e.Values.Add("\"Mitglied\"");
        }
    }


    /// <summary>
    /// Validates a token call in three stages: parameter 1 must be a string, the context and id
    /// must be consistent, and the text must contain at least one placeholder. The placeholder
    /// check runs last and overrides an earlier success, as well as any earlier ErrorText.
    /// </summary>
    private static void TokenFunctionCheckSyntax(object sender, CheckFunctionSyntaxEventArgs e) {
        InitializeCachedTokenizer();
        // Starts as invalid, so any path that never sets IsValid to true rejects the call.
        e.IsValid = false;
        if (e.Parameter1 is string text) {

            // Check Parameters
            var kontextValid = true;
            if (e.Parameter2 != null) {
                // A non-string context, such as a number, becomes null here and is rejected by the
                // check below.
                var kontext = e.Parameter2 as string;
                // The comparison ignores case: "PERSON" and "tn" pass, while "Firma" fails with
                // the error text below.
                if (kontext == null ||
                    (kontext.ToLower() != "person" && kontext.ToLower() != "tn" && kontext.ToLower() != "auftrag" &&
                     kontext.ToLower() != "kontakt" && kontext.ToLower() != "benutzer" && kontext.ToLower() != "mitglied")
                    ) {
                    kontextValid = false;
                    e.ErrorText = "Der Kontext kann nur Person, Tn, Auftrag, Kontakt, Benutzer oder Mitglied sein.";
                }
            }

            if (kontextValid) {
                // Context and id must appear together. For example, no context and no id is valid;
                // ("Person", 12.0) is valid; "Person" without an id, or an id without a context,
                // gets the error below.
                if ((e.Parameter2 == null && e.Parameter3 == null) || (e.Parameter2 != null && e.Parameter3 is double)) {
                    e.IsValid = true;
                } else {
                    e.ErrorText = "Wenn der Kontext angegeben wurde, muss auch eine Id angegeben werden.";
                }
            }

            // Check Placeholders
            if (PrintTokenizer.DetermineTokens(text).Any() == false) {
                e.ErrorText = "Im Text ist kein gültiger Platzhalter enthalten.";
                e.IsValid = false;
            }
        } else {
            // Reached when parameter 1 is missing or not a string; IsValid stays false from the
            // initial assignment.
            e.ErrorText = "Der Platzhalter-Text fehlt.";
        }
    }

    /// <summary>
    /// Registers three attendance functions (AwSumme, AwSummeAwZeit, AwSummeFehlzeit) with
    /// identical parameter lists: a required sum key, an optional Tn id and an optional start and
    /// end date. Each call creates a fresh DesignerFunction object, even though the local variable
    /// is reused.
    /// </summary>
    private static void CreateAwSummeDesignerFunction() {
        var AwSummeFunc = new DesignerFunction {
            GroupName = "Daten-Anwesenheiten",
            FunctionName = "AwSumme",
            Description =
                "Ermittelt die Anzahl der in der Anwesenheitsliste erfassten Einträge mit dem übergebenen Summenschlüssel.",
            MinimalParameters = 1,
            MaximumParameters = 4,
            ResultType = LlParamType.Double,
            Parameter1 = new DesignerFunctionParameter("Der zu berücksichtigende Anwesenheitssummenschlüssel, z.B. \"A\".") {
                Type = LlParamType.String
            },
            Parameter2 = new DesignerFunctionParameter(
                "Tn-Id (optional). Die Id der betroffenen Teilnahme. Standardmäßig wird der im Kontext befindliche Tn berücksichtigt.") {
                Type = LlParamType.Double
            },
            Parameter3 = new DesignerFunctionParameter(
                "Das Referenz- oder Beginn-Datum (optional). Es werden die Anwesenheiten ab diesem Tag berücksichtigt. Wenn das Enddatum nicht angegeben wird, wird der ganze Monat berücksichtigt. Standardmäßig werden alle erfassten Daten genutzt.") {
                Type = LlParamType.DateTime
            },
            Parameter4 = new DesignerFunctionParameter(
                "Das Ende-Datum (optional). Es werden die Anwesenheiten bis zu diesem Tag berücksichtigt. Standardmäßig werden alle erfassten Daten bis zum aktuellen Tag genutzt.") {
                Type = LlParamType.DateTime
            },
        };
        // The same evaluate handler is attached to all three attendance functions.
        AwSummeFunc.EvaluateFunction += AwTageGesamtFunction;
        LL.DesignerFunctions.Add(AwSummeFunc);

        // Reassigning the variable does not affect the function already added, because
        // LL.DesignerFunctions holds its own reference.
        AwSummeFunc = new DesignerFunction() {
            GroupName = "Daten-Anwesenheiten",
            FunctionName = "AwSummeAwZeit",
            Description =
                "Ermittelt die Summe der in der Anwesenheitsliste erfassten Anwesenheitszeiten (in Minuten) mit dem übergebenen Summenschlüssel.",
            MinimalParameters = 1,
            MaximumParameters = 4,
            ResultType = LlParamType.Double,
            Parameter1 = new DesignerFunctionParameter("Der zu berücksichtigende Anwesenheitssummenschlüssel, z.B. \"A\".") {
                Type = LlParamType.String
            },
            Parameter2 = new DesignerFunctionParameter(
                "Tn-Id (optional). Die Id der betroffenen Teilnahme. Standardmäßig wird der im Kontext befindliche Tn berücksichtigt.") {
                Type = LlParamType.Double
            },
            Parameter3 = new DesignerFunctionParameter(
                "Das Referenz- oder Beginn-Datum (optional). Es werden die Anwesenheiten ab diesem Tag berücksichtigt. Wenn das Enddatum nicht angegeben wird, wird der ganze Monat berücksichtigt. Standardmäßig werden alle erfassten Daten genutzt.") {
                Type = LlParamType.DateTime
            },
            Parameter4 = new DesignerFunctionParameter(
                "Das Ende-Datum (optional). Es werden die Anwesenheiten bis zu diesem Tag berücksichtigt. Standardmäßig werden alle erfassten Daten bis zum aktuellen Tag genutzt.") {
                Type = LlParamType.DateTime
            },
        };
        AwSummeFunc.EvaluateFunction += AwTageGesamtFunction;
        LL.DesignerFunctions.Add(AwSummeFunc);

        AwSummeFunc = new DesignerFunction() {
            GroupName = "Daten-Anwesenheiten",
            FunctionName = "AwSummeFehlzeit",
            Description =
                "Ermittelt die Summe der in der Anwesenheitsliste erfassten Fehlzeiten (in Minuten) mit dem übergebenen Summenschlüssel.",
            MinimalParameters = 1,
            MaximumParameters = 4,
            ResultType = LlParamType.Double,
            Parameter1 = new DesignerFunctionParameter("Der zu berücksichtigende Anwesenheitssummenschlüssel, z.B. \"A\".") {
                Type = LlParamType.String
            },
            Parameter2 = new DesignerFunctionParameter(
                "Tn-Id (optional). Die Id der betroffenen Teilnahme. Standardmäßig wird der im Kontext befindliche Tn berücksichtigt.") {
                Type = LlParamType.Double
            },
            Parameter3 = new DesignerFunctionParameter(
                "Das Referenz- oder Beginn-Datum (optional). Es werden die Anwesenheiten ab diesem Tag berücksichtigt. Wenn das Enddatum nicht angegeben wird, wird der ganze Monat berücksichtigt. Standardmäßig werden alle erfassten Daten genutzt.") {
                Type = LlParamType.DateTime
            },
            Parameter4 = new DesignerFunctionParameter(
                "Das Ende-Datum (optional). Es werden die Anwesenheiten bis zu diesem Tag berücksichtigt. Standardmäßig werden alle erfassten Daten bis zum aktuellen Tag genutzt.") {
                Type = LlParamType.DateTime
            },
        };
        AwSummeFunc.EvaluateFunction += AwTageGesamtFunction;
        LL.DesignerFunctions.Add(AwSummeFunc);
    }


    /// <summary>
    /// Exactly one string parameter; the result is returned to the designer as a Double value.
    /// </summary>
    private static void CreateDesignerToColorFunction() {
        var toColor = new DesignerFunction() {
            FunctionName = "ToColor",
            Description = "Wandelt die angegebene Farbe in eine verwendbare Farbe für den Reportdesigner um.",
            GroupName = "Daten",
            MinimalParameters = 1,
            MaximumParameters = 1,
            ResultType = LlParamType.Double,
            Parameter1 = new DesignerFunctionParameter(
                "Die Farbe als Zeichenfolge stammt normalerweise aus den Daten.") {
                Type = LlParamType.String
            },
            IsConstantForConstantData = true,
        };
        toColor.EvaluateFunction += ToColorFunction;
        LL.DesignerFunctions.Add(toColor);
    }

    /// <summary>
    /// Requires the numeric gender plus male and female text; the fourth parameter, the text for
    /// other values, is optional (minimum 3, maximum 4).
    /// </summary>
    private static void CreateDesignerGeschlechtFunction() {
        var geschlecht = new DesignerFunction() {
            FunctionName = "Geschlecht",
            Description = "Erzeugt einen geschlechtsabhängigen Text; z.B. für 'Sehr geehrter' und 'Sehr geehrte",
            GroupName = "Daten",
            MinimalParameters = 3,
            MaximumParameters = 4,
            ResultType = LlParamType.String,
            Parameter1 = new DesignerFunctionParameter(
                "Das Geschlecht als Zahl stammt normalerweise aus den Daten.") {
                Type = LlParamType.Double
            },
            Parameter2 = new DesignerFunctionParameter("Der männliche Textteil.") {
                Type = LlParamType.String
            },
            Parameter3 = new DesignerFunctionParameter("Der weiblich Textteil.") {
                Type = LlParamType.String
            },
            Parameter4 = new DesignerFunctionParameter(
                "Der Textteil, wenn das Geschlecht weder männlich, noch weiblich ist.") {
                Type = LlParamType.String
            },
            IsConstantForConstantData = true,
        };
        geschlecht.EvaluateFunction += GeschlechtFunction;
        LL.DesignerFunctions.Add(geschlecht);
    }

    /// <summary>
    /// Takes exactly three parameters: context, numeric id and internal field name. Its result type
    /// is All, because the returned type depends on the Merkmal.
    /// </summary>
    private static void CreateDesignerMerkmalFunction() {
        var merkmalFunc = new DesignerFunction() {
            FunctionName = "Merkmal",
            Description =
                "Gibt den Wert zu einem bestimmten Merkmal aus. Der Rückgabetyp ist vom Datentyp des Merkmals abhängig: Text, Zahl, Datum oder Boolesch",
            GroupName = "Daten",
            MinimalParameters = 3,
            MaximumParameters = 3,
            ResultType = LlParamType.All,
            Parameter1 = new DesignerFunctionParameter("Der Kontext: " + string.Join(", ", MerkmalAllowedContextStrings)) {
                Type = LlParamType.All,
            },
            Parameter2 = new DesignerFunctionParameter("Die interne Id ist eine Zahl und stammt i.d.R. aus den Daten.") {
                Type = LlParamType.Double,
            },
            Parameter3 = new DesignerFunctionParameter("Das Merkmal: Hier wird der interne Feldname verwendet.") {
                Type = LlParamType.String,
            },
            IsConstantForConstantData = true,
        };
        // Merkmal has its own autocomplete and syntax check instead of the token handlers.
        merkmalFunc.EvaluateFunction += MerkmalFunction;
        merkmalFunc.ParameterAutoComplete += MerkmalAutoComplete;
        merkmalFunc.CheckFunctionSyntax += MerkmalFunctionCheckSyntax;
        LL.DesignerFunctions.Add(merkmalFunc);
    }

    /// <summary>
    /// Same three-parameter shape as Merkmal (context, id, kind), but it returns a string and uses
    /// the RefNr context list.
    /// </summary>
    private static void CreateDesignerRefNrFunction() {
        var refNrFunc = new DesignerFunction() {
            FunctionName = "RefNr",
            Description = "Gibt eine Referenznummer im angegebenen Kontext aus.",
            GroupName = "Daten",
            MinimalParameters = 3,
            MaximumParameters = 3,
            ResultType = LlParamType.String,
            Parameter1 = new DesignerFunctionParameter("Der Kontext: " + string.Join(", ", RefNrAllowedContextStrings)) {
                Type = LlParamType.All,
            },
            Parameter2 = new DesignerFunctionParameter("Die interne Id ist eine Zahl und stammt i.d.R. aus den Daten.") {
                Type = LlParamType.Double,
            },
            Parameter3 = new DesignerFunctionParameter(
                "Die Art der Referenznummer: Hier wird der interne Kurzname verwendet.") {
                Type = LlParamType.String,
            },
            IsConstantForConstantData = true,
        };
        refNrFunc.EvaluateFunction += RefNrFunction;
        refNrFunc.ParameterAutoComplete += RefNrAutoComplete;
        refNrFunc.CheckFunctionSyntax += RefNrFunctionCheckSyntax;
        LL.DesignerFunctions.Add(refNrFunc);
    }

    #endregion Write Designer Functions

    /// <summary>
    /// Returns null until IsInitialized is set; after that it calls CheckThreadAccess on every
    /// access before returning the shared _LL instance.
    /// </summary>
    internal static evrilix.Reporting.ListLabel LL {
        get {
            if (IsInitialized == false) {
                return null;
            }

            CheckThreadAccess();
            return _LL;
        }
    }

    /// <summary>
    /// Creates and configures a new ListLabel object but does not assign it to _LL; the caller
    /// decides where it is stored. It also replaces the static llLogger, which later constructor
    /// calls hand to data providers.
    /// </summary>
    public static ListLabel NewListLabelObject() {
        // When PrintDebuggingEnabled is true the logger is null; otherwise an NLog logger named
        // "ListLabel" is wrapped in an adapter.
        llLogger = App.Settings.PrintDebuggingEnabled ? null : new ListLabelNLogAdapter(LogManager.GetLogger("ListLabel"));

        var ListLabel = new ListLabel(LlLanguage.German, llLogger) {
            LicensingInfo = "<LISTLABEL_LICENSING_INFO>",
            Unit = LlUnits.SysDefault,
            AutoShowSelectFile = false,
        };
        // Every option is set with integer flags 1 or 0; XlatVarnames is the only option set to 0
        // here.
        ListLabel.Core.LlSetOption(LlOption.PreviewAllowLoadSave, 1);
        ListLabel.Core.LlSetOption(LL_OPTION_NULL_IS_NONDESTRUCTIVE, 1);
        ListLabel.Core.LlSetOption(LlOption.XlatVarnames, 0);
        ListLabel.Core.LlSetOption(LlOption.ConvertCRLF, 1);
        ListLabel.Core.LlSetOption(LlOption.AddVarsToFields, 1);
        ListLabel.Core.LlSetOption(LlOption.ImageShowRefreshStatus, 1);
        ListLabel.Core.LlSetOption(LlOption.ProjectBackup, 1);
        // Set to 1 for any setting value other than false, and to 0 only when the setting equals
        // false.
        ListLabel.Core.LlSetOption(LlOption.DelayTableHeader,
            App.Settings.PrintPrinterSettingsDelayTableHeader != false ? 1 : 0);
        ListLabel.Core.LlSetOption(LlOption.NoParameterCheck, 1);
        return ListLabel;

    }

    #region ListLabel Event Delegates

    public event BeforeDesignExecuteEventHandler BeforeDesignExecute;
    public event BeforePrintExecuteEventHandler BeforePrintExecute;
    public event AfterPrintExecuteEventHandler AfterPrintExecute;
    public event PrintEndedEventHandler PrintEnded;

    #endregion ListLabel Event Delegates

    /// <summary>
    /// Order matters here: token providers are reset while LL.DataSource still points at them, then
    /// variables are cleared. PrintEnded is raised only after that cleanup, and the splash screen
    /// is closed last.
    /// </summary>
    public virtual void OnPrintEnded() {
        ResetTokenProviders();

        IsPrinting = false;

        // Clears the shared LL variables and the static help dictionary so the next print run does
        // not see values from this one.
        LL.Variables.Clear();
        VariableHelpDictionary.Clear();

        PrintEnded?.Invoke(this, EventArgs.Empty);


        MainModule.DeactivateSplashScreen();
    }

    /// <summary>
    /// Mirrors the constructor's wiring: it handles both a provider collection and a single
    /// TokenDataProvider, and ignores any other data source.
    /// </summary>
    private void ResetTokenProviders() {
        // Cached Bridges / LL Objects am Zeitpunkt des Druckens löschen
        ClearCache();

        switch (LL.DataSource) {
            case DataProviderCollection pc:
                // Only TokenDataProvider members of the collection are reset; other providers in
                // the same collection are left alone.
                foreach (var tdp in pc.OfType<TokenDataProvider>()) {
                    tdp.Reset();
                }

                break;
            case TokenDataProvider tdp:
                tdp.Reset();
                break;
        }
    }

    #region static Methods

    #region Bibliotheken

    /// <summary>
    /// Creates both document libraries from MainModule.DbConnectionString, replacing any existing
    /// instances; the constructor calls this lazily when either library is null.
    /// </summary>
    public static void InitializeBibliotheken() {
        Bibliothek = new OnlineDokumentenBibliothek("libAuswertungsdefinitionen", MainModule.DbConnectionString,
            "[intern] Auswertungsdefinitionen_(Auswertungsdefinitionen)", InterneBibliotheksarten.Auswertungsdefinitionen);
        StandardBibliothek = new OnlineDokumentenBibliothek("libStandardAuswertungsdefinitionen",
            MainModule.DbConnectionString, "[intern] StandardAuswertungsdefinitionen_(Standardauswertungsdefinitionen)",
            InterneBibliotheksarten.Standardauswertungsdefinitionen);
    }

    public static BasePage PrintCallerPage { get; set; }

    #endregion

    #endregion

    /// <summary>
    /// Convenience constructor: chains to the 12-argument constructor with preview on, design and
    /// export off, PDF/A allowed, no file saving, no forced PDF/A choice and no definition
    /// settings. It then stores the preloaded definition.
    /// </summary>
    public PrintManager(object DataSource, PrintDocument PrintDocument, Dictionary<string, object> PrintVariables,
        PrintDefinitionViewModel Definition)
        : this(DataSource, PrintDocument, null, PrintVariables, true, false, false, true, false, false, false, null) {
        _PreloadedDefinition = Definition;
    }

    /// <summary>
    /// Same defaults as the previous constructor, but it passes a document id through.
    /// </summary>
    public PrintManager(object DataSource, PrintDocument PrintDocument, int? PrintDocumentID,
        Dictionary<string, object> PrintVariables, PrintDefinitionViewModel Definition)
        : this(DataSource, PrintDocument, PrintDocumentID, PrintVariables, true, false, false, true, false, false, false, null) {
        _PreloadedDefinition = Definition;
    }

    /// <summary>
    /// Passes RemeberReportDefinition into the saveFile position of the 12-argument constructor, so
    /// that flag ends up as Settings.SaveFile.
    /// </summary>
    [System.Obsolete("PrintManager(DataSource, PrintSettings, DefinitionSettings) verwenden.")]
    public PrintManager(object DataSource, PrintDocument PrintDocument, Dictionary<string, object> PrintVariables,
        bool Preview, bool Design, bool OnlyExport, bool allowPdfA, bool RemeberReportDefinition, bool ForcePDFA,
        bool ForceNoPDFA = false)
        : this(DataSource, PrintDocument, null, PrintVariables, Preview, Design, OnlyExport, allowPdfA,
            RemeberReportDefinition, ForcePDFA, ForceNoPDFA, null) {
    }

    /// <summary>
    /// Packs the flags into a PrintSettings object; DefaultPdfFormat is always taken from
    /// App.ClientDbSettings rather than from a parameter.
    /// </summary>
    [System.Obsolete("PrintManager(DataSource, PrintSettings, DefinitionSettings) verwenden.")]
    public PrintManager(object DataSource, PrintDocument PrintDocument, int? PrintDocumentID,
        Dictionary<string, object> PrintVariables, bool Preview, bool Design, bool OnlyExport, bool AllowPdfA,
        bool saveFile, bool ForcePDFA, bool ForceNoPDFA = false, PrintDefinitionSettings DefinitionSettings = null)
        : this(DataSource, new Priletra.life.Controls.Browser.PrintSettings {
            PrintDocument = PrintDocument,
            PrintDocumentID = PrintDocumentID,
            PrintVariables = PrintVariables,
            Preview = Preview,
            Design = Design,
            IsExport = OnlyExport,
            DefaultPdfFormat = App.ClientDbSettings.DefaultPdfFormat,
            SaveFile = saveFile,
            ForcePdfA = ForcePDFA,
            ForceNoPdfA = ForceNoPDFA,
            AllowPdfA = AllowPdfA,
        }, DefinitionSettings) {
    }

    /// <summary>
    /// All other constructors end here. It checks preconditions, attaches the data source to the
    /// shared LL object and copies the settings into fields.
    /// </summary>
    public PrintManager(object DataSource, Priletra.life.Controls.Browser.PrintSettings Settings,
        PrintDefinitionSettings DefinitionSettings = null) {
        if (!IsReportingEnabled) {
            throw new Exception("Das Auswertungsystem ist deaktiviert.");
        }

        // LL is null while IsInitialized is false, so this check enforces that initialization
        // happens before any instance is created.
        if (LL == null) {
            throw new Exception("Call PrintManager::Initialize() before create an instance of me!!");
        }

        if (Bibliothek == null || StandardBibliothek == null) {
            InitializeBibliotheken();
        }

        // LL is shared across runs, so DataMember is reset here to keep a previous run's value
        // from carrying over.
        LL.DataMember = string.Empty;

        // This runs before the switch, so a collection that implements ISupportsLogger gets the
        // logger here and again for each member below.
        if (DataSource is ISupportsLogger supportsLogger) {
            supportsLogger.SetLogger(llLogger, true);
        }

        // Pattern order decides which case applies: the collection and TokenDataProvider cases
        // come before the general IDataProvider case, so token providers get their design flag, LL
        // object and variable dictionary.
        switch (DataSource) {
            case DataProviderCollection providers:
                foreach (var tokenProvider in providers.OfType<TokenDataProvider>()) {
                    // Every token provider in the collection gets the same design flag, LL
                    // instance and shared VariableHelpDictionary.
                    tokenProvider.IsInDesignMode = Settings.Design;
                    tokenProvider.SetLlObject(LL);
                    tokenProvider.SetVariableDictionary(VariableHelpDictionary);
                }

                foreach (var loggingProvider in providers.OfType<ISupportsLogger>()) {
                    loggingProvider.SetLogger(llLogger, true);
                }

                LL.DataSource = providers;
                break;
            case TokenDataProvider tdp:
                tdp.IsInDesignMode = Settings.Design;
                tdp.SetLlObject(LL);
                tdp.SetVariableDictionary(VariableHelpDictionary);
                LL.DataSource = tdp;
                break;
            // Providers, DataSets and DataTables are passed to LL unchanged.
            case IDataProvider or System.Data.DataSet or System.Data.DataTable:
                LL.DataSource = DataSource;
                break;
            default:
                // Any other object, including null, is wrapped in an ObjectDataProvider; the
                // null-conditional call below keeps null from throwing at this point.
                var objectProvider = new ObjectDataProvider(DataSource, 10);
                var reportDefinition = DataSource?.GetType().GetCustomAttribute<ReportDefinitionAttribute>();
                // When the data type carries a ReportDefinitionAttribute, its DisplayName becomes
                // the root table name shown in the designer.
                if (reportDefinition != null) {
                    objectProvider.RootTableName = reportDefinition.DisplayName;
                }

                LL.DataSource = objectProvider;
                break;
        }

        // _Document, _OnlyExport, the PDF/A flags, _PrintVariables and PrintCallerPage are static,
        // so these assignments affect all instances. _DocumentID, _Preview, _Design and
        // _ShouldSaveFile belong to this instance.
        _Document = Settings.PrintDocument;
        _DocumentID = Settings.PrintDocumentID;
        _Preview = Settings.Preview;
        _Design = Settings.Design;
        _OnlyExport = Settings.IsExport;
        _AllowPDFA = Settings.AllowPdfA;
        _ForcePDFA = Settings.ForcePdfA;
        _ForceNoPDFA = Settings.ForceNoPdfA;
        _PrintVariables = Settings.PrintVariables;
        _ShouldSaveFile = Settings.SaveFile;
        PrintCallerPage = Settings.PrintCallerPage;
        this.DefinitionSettings = DefinitionSettings;
        PrintSettings = Settings;
    }
}

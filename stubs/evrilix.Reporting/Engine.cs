// Stand-in for the report engine "evrilix.Reporting" (List & Label), not served here: the engine object,
// its options, export configuration, events and exceptions, with the members the program calls.
// Nothing is rendered: Design, Print and Export do no more than a caller reads back. In particular an
// export writes no file and nothing into the export stream; a print opens no preview and prints nothing.
using System.Collections.ObjectModel;
using System.Data;
using evrilix.Reporting.DataProviders;
using evrilix.Reporting.DesignerExtensions;

namespace evrilix.Reporting
{
    public enum LlLanguage { Default, German, English }

    public enum LlUnits { SysDefault, Millimeter, Millimeter_1_10, Millimeter_1_100, Millimeter_1_1000, Inch, Inch_1_100, Inch_1_1000 }

    public enum LlProject { List, Label, Card }

    public enum LlAutoMasterMode { None, AsFields, AsVariables }

    public enum LlPrintMode { Normal, Export, ExportFile, DisplayPreview, DisplayPrintToRtp }

    public enum LlDebug { None, Enabled }

    [Flags]
    public enum LlBoxType { None = 0, Warning = 1, MessageBeep = 2, NormalMeter = 4 }

    public enum LlExportTarget { File, Stream, Pdf, Preview, Emf }

    public enum LlExtensionType { Export }

    public enum LlVersion { Major, Minor }

    public enum LlDesignerPrintJob { PreviewStart, PreviewAbort, PreviewFinalize, PreviewQuest }

    public enum LlOption
    {
        PreviewAllowLoadSave, XlatVarnames, ConvertCRLF, AddVarsToFields, ImageShowRefreshStatus, ProjectBackup, DelayTableHeader,
        PropDelayTableHeader, NoParameterCheck, PrinterlessScaling, Codepage, BarCodeCodePage, ConvertToSingleLineStrings,
    }

    public enum LlOptionString { ExportsAllowed, ExportsAllowedInPreview, SaveAsPath }

    public enum LlPrintOptionString { OutputMode, JobName, ActivePrintoptions }

    public enum LlProjectParameter { OrientationProjectLanguage }

    public enum LlExportOption
    {
        EmbeddedFilesConcat, FilenameOrURLToLaunch, PdfExportTaggedCreateTableOfContents, PdfExportTitle, PdfExportSubject,
        PdfExportKeywords, PdfExportAuthor, PdfExportProducer, PdfExportEncrypt, PdfExportPermissionPrinting,
        PdfExportPermissionChangeContent, PdfExportPermissionCopyContent, PdfExportFormat, EmailMailer, EmailSocketTimeout,
        EmailServer, EmailPort, EmailServerUser, EmailServerPassword, EmailSenderName, EmailSenderAddress, EmailSubject,
        EmailAttachAsBodyType, EmailAttachAsBody, EmfResolutionDpi,
    }

    /// <summary>Export options keyed by <see cref="LlExportOption"/> or by the option's name.</summary>
    public class ExportOptionCollection : Dictionary<object, string>
    {
        public bool Contains(object option) => ContainsKey(option);
    }

    /// <summary>What an export is to write: the target, the stream it writes to, the project stream and the options.</summary>
    public class ExportConfiguration(LlExportTarget exportTarget, Stream exportStream, Stream projectStream)
    {
        public LlExportTarget ExportTarget { get; } = exportTarget;
        public Stream ExportStream { get; } = exportStream;
        public Stream ProjectStream { get; } = projectStream;
        public ExportOptionCollection ExportOptions { get; } = new();
        public LlBoxType BoxType { get; set; }

        /// <summary>An export of the project file into the export file.</summary>
        public ExportConfiguration(LlExportTarget exportTarget, string exportFile, string projectFile) : this(exportTarget, (Stream)null, null)
            => (ExportFile, ProjectFile) = (exportFile, projectFile);

        public string ExportFile { get; }
        public string ProjectFile { get; }
        public LlProject ProjectType { get; set; }
    }

    /// <summary>Named elements (variables or fields) with their values and field types.</summary>
    public class ElementBaseCollection
    {
        protected readonly Dictionary<string, (object Value, LlFieldType FieldType)> Items = new();

        public bool Contains(string name) => Items.ContainsKey(name);
        public void Clear() => Items.Clear();
        public int Count => Items.Count;
        public object this[string name] => Items.TryGetValue(name, out var item) ? item.Value : null;
    }

    /// <summary>The variables (and, in lists, fields) declared for a print job.</summary>
    public class VariableCollection : ElementBaseCollection
    {
        public void Add(string name, object value) => Items[name] = (value, LlFieldType.Unknown);
        public void Add(string name, object value, LlFieldType fieldType) => Items[name] = (value, fieldType);
    }

    public class ProjectParameter
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    public class ProjectParameterCollection
    {
        readonly Dictionary<string, ProjectParameter> items = new();

        public ProjectParameter NewParameter(string name, string value) => items[name] = new ProjectParameter { Name = name, Value = value };

        public ProjectParameter this[LlProjectParameter parameter] => this[parameter.ToString()];

        public ProjectParameter this[string name]
            => items.TryGetValue(name, out var p) ? p : items[name] = new ProjectParameter { Name = name };
    }

    /// <summary>The engine's option and printer-file calls; options are held so that callers can read them back.</summary>
    public class LlCore : master.Model.MasterIdentity
    {
        public Dictionary<int, int> Options { get; } = new();
        public Dictionary<string, string> OptionStrings { get; } = new();
        public Dictionary<string, string> ExtensionParameters { get; } = new();
        public string PrinterDefaultsDir { get; private set; }

        public void LlSetOption(LlOption option, int value) => Options[(int)option] = value;
        public void LlSetOption(int option, int value) => Options[option] = value;
        public void LlSetOptionString(LlOptionString option, string value) => OptionStrings[option.ToString()] = value;
        public void LlPrintSetOptionString(LlPrintOptionString option, string value) => OptionStrings[option.ToString()] = value;
        public void LlXSetParameter(LlExtensionType type, string extension, string key, string value) => ExtensionParameters[$"{type}.{extension}.{key}"] = value;
        public void LlSetPrinterDefaultsDir(string directory) => PrinterDefaultsDir = directory;

        /// <summary>Would write the printer into the project's printer file; the stand-in has no printer file.</summary>
        public void LlSetPrinterInPrinterFile(LlProject projectType, string projectFile, object printerSettings) { }

        /// <summary>Declares an (empty) table for the designer.</summary>
        public void LlDbAddTable(string tableName) => Tables.Add(tableName);

        public List<string> Tables { get; } = new();

        /// <summary>
        /// This stub returns a fixed 30 for the major part and 0 for any other part, whereas the
        /// engine reports the version of the library that is actually loaded.
        /// </summary>
        public static int LlGetVersion(LlVersion part) => part == LlVersion.Major ? 30 : 0;

        /// <summary>Asks a running print or export to stop; the stand-in runs none, so it is only noted.</summary>
        public void LlPrintAbort() => PrintAbortRequested = true;

        public bool PrintAbortRequested { get; private set; }

        /// <summary>The engine's string table is not part of the stand-in: every string is empty.</summary>
        public string LoadString(int id) => string.Empty;

        /// <summary>Makes an identifier from an original (table, field) name: characters other than letters,
        /// digits, '_' and '.' become '_', and a leading digit gets a '_' before it.</summary>
        public static string LlUtilsIDFromOrgIDStatic(string originalName, int flags)
        {
            var id = new string((originalName ?? "").Select(c => char.IsLetterOrDigit(c) || c is '_' or '.' ? c : '_').ToArray());
            return id.Length > 0 && char.IsDigit(id[0]) ? "_" + id : id;
        }
    }

    public delegate void AutoDefineElementHandler(object sender, AutoDefineElementEventArgs e);
    public delegate void AutoDefineNewLineHandler(object sender, AutoDefineNewLineEventArgs e);
    public delegate void AutoDefineNewPageHandler(object sender, AutoDefineNewPageEventArgs e);
    public delegate void ExpressionErrorHandler(object sender, ExpressionErrorEventArgs e);
    public delegate void NotifyProgressHandler(object sender, NotifyProgressEventArgs e);
    public delegate void DatabaseStructureLoadErrorHandler(object sender, DatabaseStructureLoadErrorEventArgs e);
    public delegate void VariableHelpTextHandler(object sender, VariableHelpTextEventArgs e);
    public delegate void DesignerPrintJobHandler(object sender, DesignerPrintJobEventArgs e);
    public delegate void SaveFilenameHandler(object sender, SaveFilenameEventArgs e);

    public partial class ListLabel : IDisposable
    {
        public ListLabel() { }

        public ListLabel(LlLanguage language, ILlLogger logger)
        {
            Language = language;
            Logger = logger;
        }

        public LlLanguage Language { get; }
        public ILlLogger Logger { get; }
        public string LicensingInfo { get; set; }
        public LlUnits Unit { get; set; }
        public bool AutoShowSelectFile { get; set; }
        public bool AutoShowPrintOptions { get; set; }
        public LlPrintMode AutoDestination { get; set; }
        public string AutoDialogTitle { get; set; }
        public bool AutoFileAlsoNew { get; set; }
        public LlProject AutoProjectType { get; set; }
        public string AutoProjectFile { get; set; }
        public Stream AutoPrinterSettingsStream { get; set; }
        public LlAutoMasterMode AutoMasterMode { get; set; }
        public bool Printerless { get; set; }
        public LlDebug Debug { get; set; }
        public object DataSource { get; set; }
        public bool UseTableSchemaForDesignMode { get; set; }
        public int GenericMaximumRecordCount { get; set; } = -1;

        public static bool IsRunningInDockerContainer() => Environment.GetEnvironmentVariable("DOTNET_RUNNING_IN_CONTAINER") == "true";
        public string DataMember { get; set; }

        public LlCore Core { get; } = new();
        public VariableCollection Variables { get; } = new();
        public ExportOptionCollection ExportOptions { get; } = new();
        public DesignerFunctionsCollection DesignerFunctions { get; } = new();
        public ProjectParameterCollection ProjectParameters { get; } = new();

        /// <summary>
        /// None of these events is ever raised in this stub, because Design, Print and Export run
        /// nothing; the engine raises them while it designs, prints or exports.
        /// </summary>
        public event AutoDefineElementHandler AutoDefineField;
        public event AutoDefineElementHandler AutoDefineVariable;
        public event AutoDefineNewLineHandler AutoDefineNewLine;
        public event AutoDefineNewPageHandler AutoDefineNewPage;
        public event ExpressionErrorHandler ExpressionError;
        public event NotifyProgressHandler NotifyProgress;
        public event EventHandler DefinePrintOptions;
        public event DatabaseStructureLoadErrorHandler DatabaseStructureLoadError;
        public event VariableHelpTextHandler VariableHelpText;
        public event DesignerPrintJobHandler DesignerPrintJob;
        public event SaveFilenameHandler SaveFilename;

        /// <summary>Opens no designer: there is none in the stand-in.</summary>
        public void Design(LlProject projectType) { }

        /// <summary>Opens no designer: there is none in the stand-in.</summary>
        public void Design(LlProject projectType, Stream projectStream) { }

        /// <summary>Prints nothing and opens no preview.</summary>
        public void Print(LlProject projectType, Stream projectStream) { }

        /// <summary>Renders nothing: no file is written and the export stream stays as the caller passed it.</summary>
        public void Export(ExportConfiguration configuration) { }

        /// <summary>
        /// This stub releases nothing, whereas the engine's Dispose ends its job and frees the
        /// native resources it holds.
        /// </summary>
        public void Dispose() { }
    }

    /// <summary>
    /// Evaluates formulas against the engine's variables and designer functions. The stand-in knows a part of the
    /// formula language only: a variable name, a literal ("text", number, True/False) or a call of a designer
    /// function with such arguments. Anything else fails as a bad expression.
    /// </summary>
    public class ExpressionEvaluator(ListLabel listLabel)
    {
        public VariableCollection Variables => listLabel.Variables;

        public object Evaluate(string expression)
        {
            var text = expression?.Trim() ?? "";
            var open = text.IndexOf('(');
            if (open > 0 && text.EndsWith(")") && listLabel.DesignerFunctions[text[..open].Trim()] is DesignerExtensions.DesignerFunction function)
            {
                var inner = text[(open + 1)..^1];
                var args = inner.Trim().Length == 0 ? [] : SplitArguments(inner).Select(Evaluate).ToArray();
                return function.Evaluate(args);
            }
            if (text.Length >= 2 && text[0] == '"' && text[^1] == '"') return text[1..^1].Replace("\"\"", "\"");
            if (double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var number)) return number;
            if (bool.TryParse(text, out var flag)) return flag;
            if (Variables.Contains(text)) return Variables[text] ?? throw new ListLabelException("LL_WRN_ISNULL");
            throw new LL_Bad_Expression_Exception();
        }

        /// <summary>Would open the formula editor; without one the expression comes back unchanged.</summary>
        public string EditExpression(string expression, string title) => expression;

        static IEnumerable<string> SplitArguments(string text)
        {
            int depth = 0, start = 0;
            var quoted = false;
            for (var i = 0; i < text.Length; i++)
            {
                var c = text[i];
                if (c == '"') quoted = !quoted;
                else if (!quoted && c == '(') depth++;
                else if (!quoted && c == ')') depth--;
                else if (!quoted && depth == 0 && c == ',') { yield return text[start..i]; start = i + 1; }
            }
            yield return text[start..];
        }
    }

    public class AutoDefineElementEventArgs : EventArgs
    {
        public string Name { get; set; }
        public object Value { get; set; }
        public LlFieldType FieldType { get; set; }
        public bool Suppress { get; set; }
    }

    public class AutoDefineNewLineEventArgs : EventArgs
    {
        public bool IsDesignMode { get; set; }
    }

    public class AutoDefineNewPageEventArgs : EventArgs
    {
        public bool IsDesignMode { get; set; }
    }

    public class ExpressionErrorEventArgs : EventArgs
    {
        public string ErrorText { get; set; }
        public object ErrorDetails { get; set; }
    }

    public class NotifyProgressEventArgs : EventArgs
    {
        public int Percentage { get; set; }
    }

    public class DatabaseStructureLoadErrorEventArgs : EventArgs
    {
        public string ErrorText { get; set; }
        public object ErrorDetails { get; set; }
    }

    public class VariableHelpTextEventArgs : EventArgs
    {
        public string Name { get; set; }
        public string HelpText { get; set; }
    }

    public class DesignerPrintJobEventArgs : EventArgs
    {
        public LlDesignerPrintJob Function { get; set; }
    }

    public class SaveFilenameEventArgs : EventArgs
    {
        public string Filename { get; set; }
        public bool SavedInDesigner { get; set; }
    }

    /// <summary>Base of the engine's errors.</summary>
    public class ListLabelException : Exception
    {
        public ListLabelException() { }
        public ListLabelException(string message) : base(message) { }
    }

    public class LL_User_Aborted_Exception : ListLabelException { }
    public class LL_NoData_Exception : ListLabelException { }
    public class LL_Expression_Exception : ListLabelException { }
    public class LL_Bad_Expression_Exception : LL_Expression_Exception { }
    public class LL_BadDatabaseStructure_Exception : ListLabelException { }
    public class LL_Exporting_Exception : ListLabelException { }
    public class LL_Bad_JobHandle_Exception : ListLabelException { }
}

namespace evrilix.Reporting
{
    public enum LlParamType { All, String, Double, Integer, Date, DateTime, Boolean, Bool = Boolean, Variable }

    public delegate void EvaluateFunctionHandler(object sender, EvaluateFunctionEventArgs e);
    public delegate void CheckFunctionSyntaxHandler(object sender, CheckFunctionSyntaxEventArgs e);
    public delegate void ParameterAutoCompleteHandler(object sender, ParameterAutoCompleteEventArgs e);

    public abstract class FunctionEventArgsBase : EventArgs
    {
        protected FunctionEventArgsBase(object[] parameters)
        {
            Parameter1 = parameters.Length > 0 ? parameters[0] : null;
            Parameter2 = parameters.Length > 1 ? parameters[1] : null;
            Parameter3 = parameters.Length > 2 ? parameters[2] : null;
            Parameter4 = parameters.Length > 3 ? parameters[3] : null;
        }

        public object Parameter1 { get; }
        public object Parameter2 { get; }
        public object Parameter3 { get; }
        public object Parameter4 { get; }
    }

    public class EvaluateFunctionEventArgs(object[] parameters) : FunctionEventArgsBase(parameters)
    {
        public string FunctionName { get; init; }
        public object ResultValue { get; set; }
        public LlParamType ResultType { get; set; }
    }

    public class CheckFunctionSyntaxEventArgs(object[] parameters) : FunctionEventArgsBase(parameters)
    {
        public bool IsValid { get; set; }
        public string ErrorText { get; set; }
        public LlParamType ResultType { get; set; }
    }

    public class ParameterAutoCompleteEventArgs : EventArgs
    {
        public int ParameterIndex { get; set; }
        public List<string> Values { get; } = new();
    }
}

namespace evrilix.Reporting.DesignerExtensions
{
    public class DesignerFunctionParameter(string description)
    {
        public string Description { get; set; } = description;
        public LlParamType Type { get; set; }
    }

    /// <summary>A function the program adds to the designer's formula language.</summary>
    public class DesignerFunction
    {
        public string FunctionName { get; set; }
        public string Description { get; set; }
        public string GroupName { get; set; }
        public int MinimalParameters { get; set; }
        public int MaximumParameters { get; set; }
        public LlParamType ResultType { get; set; }
        // the parameters exist from the start, as the engine's do: the program fills them with nested initializers
        public DesignerFunctionParameter Parameter1 { get; set; } = new(null);
        public DesignerFunctionParameter Parameter2 { get; set; } = new(null);
        public DesignerFunctionParameter Parameter3 { get; set; } = new(null);
        public DesignerFunctionParameter Parameter4 { get; set; } = new(null);
        public bool IsConstantForConstantData { get; set; }

        public event EvaluateFunctionHandler EvaluateFunction;
        public event CheckFunctionSyntaxHandler CheckFunctionSyntax;
        public event ParameterAutoCompleteHandler ParameterAutoComplete;

        /// <summary>Runs the function as the engine does when a formula calls it.</summary>
        public object Evaluate(params object[] parameters)
        {
            // This stub checks no argument count against MinimalParameters and MaximumParameters
            // and never raises CheckFunctionSyntax, whereas the engine's formula parser rejects a
            // call with the wrong number of arguments before evaluating it. Only the first four
            // arguments reach the event arguments.
            var e = new EvaluateFunctionEventArgs(parameters) { FunctionName = FunctionName };
            EvaluateFunction?.Invoke(this, e);
            return e.ResultValue;
        }
    }

    public class DesignerFunctionsCollection : Collection<DesignerFunction>
    {
        public DesignerFunction this[string functionName] => this.FirstOrDefault(f => f.FunctionName == functionName);
    }
}

namespace evrilix.Reporting.DataProviders
{
    /// <summary>Several providers bound as one data source: their tables and relations taken together.</summary>
    public class DataProviderCollection : Collection<IDataProvider>, IDataProvider
    {
        public ReadOnlyCollection<ITable> Tables => this.SelectMany(p => p.Tables).ToList().AsReadOnly();
        public ITable GetTable(string tableName) => this.Select(p => p.GetTable(tableName)).FirstOrDefault(t => t != null);
        public ITableRelation GetRelation(string relationName) => this.Select(p => p.GetRelation(relationName)).FirstOrDefault(r => r != null);
        public ReadOnlyCollection<ITableRelation> Relations => this.SelectMany(p => p.Relations).ToList().AsReadOnly();
        public bool SupportsAnyBaseTable => this.Any(p => p.SupportsAnyBaseTable);
    }

    /// <summary>An object graph bound as data source, read to the given nesting depth.</summary>
    public class ObjectDataProvider(object obj, int maximumRecursionDepth)
    {
        public object Source { get; } = obj;
        public int MaximumRecursionDepth { get; } = maximumRecursionDepth;
        public string RootTableName { get; set; }
    }

    /// <summary>An ADO.NET DataSet bound as data source: its tables, rows, columns and relations.</summary>
    public class AdoDataProvider(DataSet dataSet) : IDataProvider
    {
        public DataSet DataSet { get; } = dataSet;
        public ReadOnlyCollection<ITable> Tables => DataSet.Tables.Cast<DataTable>().Select(t => (ITable)new AdoTable(t.DefaultView)).ToList().AsReadOnly();
        public ITable GetTable(string tableName) => DataSet.Tables.Contains(tableName) ? new AdoTable(DataSet.Tables[tableName].DefaultView) : null;
        public ITableRelation GetRelation(string relationName) => DataSet.Relations.Contains(relationName) ? new AdoRelation(DataSet.Relations[relationName]) : null;
        public ReadOnlyCollection<ITableRelation> Relations => DataSet.Relations.Cast<DataRelation>().Select(r => (ITableRelation)new AdoRelation(r)).ToList().AsReadOnly();
        public bool SupportsAnyBaseTable => true;

        class AdoTable(DataView view) : ITable
        {
            public bool SupportsCount => true;
            public bool SupportsSorting => true;
            public bool SupportsAdvancedSorting => false;
            public bool SupportsFiltering => true;
            public int Count => view.Count;
            public string TableName => view.Table.TableName;
            public IEnumerable<ITableRow> Rows => view.Cast<DataRowView>().Select(r => (ITableRow)new AdoRow(r.Row));
            public ITableRow SchemaRow => new AdoRow(view.Table.NewRow());
            public ReadOnlyCollection<string> SortDescriptions => view.Table.Columns.Cast<DataColumn>()
                .SelectMany(c => new[] { c.ColumnName + " [+]", c.ColumnName + " [-]" }).ToList().AsReadOnly();
            public void ApplySort(string sortDescription) => view.Sort = sortDescription.Replace(" [+]", " ASC").Replace(" [-]", " DESC");
            public void ApplyFilter(string filter) => view.RowFilter = filter;
        }

        class AdoRow(DataRow row) : ITableRow
        {
            public bool SupportsGetParentRow => true;
            public string TableName => row.Table.TableName;
            public ReadOnlyCollection<ITableColumn> Columns => row.Table.Columns.Cast<DataColumn>()
                .Select(c => (ITableColumn)new AdoColumn(c.ColumnName, c.DataType, row.RowState == DataRowState.Detached ? null : row[c])).ToList().AsReadOnly();
            public ITable GetChildTable(ITableRelation relation)
            {
                var view = new DataView(row.Table.DataSet.Relations[relation.RelationName].ChildTable);
                var rel = row.Table.DataSet.Relations[relation.RelationName];
                view.RowFilter = string.Join(" AND ", rel.ChildColumns.Select((c, i) => $"[{c.ColumnName}] = '{Convert.ToString(row[rel.ParentColumns[i]])?.Replace("'", "''")}'"));
                return new AdoTable(view);
            }
            public ITableRow GetParentRow(ITableRelation relation)
                => row.GetParentRow(relation.RelationName) is DataRow parent ? new AdoRow(parent) : null;
        }

        record AdoColumn(string ColumnName, Type DataType, object Content) : ITableColumn
        {
            public LlFieldType FieldType => DataType == typeof(bool) ? LlFieldType.Boolean
                : DataType == typeof(DateTime) ? LlFieldType.Date
                : DataType.IsPrimitive || DataType == typeof(decimal) ? LlFieldType.Numeric : LlFieldType.Text;
        }

        record AdoRelation(DataRelation Relation) : ITableRelation
        {
            public string RelationName => Relation.RelationName;
            public string ParentColumnName => Relation.ParentColumns[0].ColumnName;
            public string ChildColumnName => Relation.ChildColumns[0].ColumnName;
            public string ParentTableName => Relation.ParentTable.TableName;
            public string ChildTableName => Relation.ChildTable.TableName;
        }
    }
}

namespace evrilix.Reporting.DataProviders.Export
{
    /// <summary>The PDF/Excel export settings the program keeps between print jobs.</summary>
    public class ExportOptionClass
    {
        public bool ExcelWithPictureHeightOfPreviewPageHeader { get; set; }
        public bool ExcelWithPictureHeightOfPreviewPageFooter { get; set; }
        public bool ExcelWithPictureHeightOfPreviewPageBody { get; set; }
        public bool ExcelWithInflatedFontHeightCorrection { get; set; }
        public string MetaTitle { get; set; }
        public string MetaSubject { get; set; }
        public string MetaKeywords { get; set; }
        public string Author { get; set; }
        public bool PdfAMode { get; set; }
        public bool PDFChanging { get; set; }
        public bool PDFCopying { get; set; }
        public bool PDFEncrypt { get; set; }
        public bool PDFPrint { get; set; }
    }
}

namespace master.Model
{
    /// <summary>
    /// The engine-internal base of its core object; the program reads the identifiers that the loaded project uses
    /// from it by reflection. The stand-in loads no project, so there are none (null: every variable counts as used).
    /// </summary>
    public class MasterIdentity
    {
        internal IEnumerable<string> UsedIdIdentifier { get; set; }
    }
}

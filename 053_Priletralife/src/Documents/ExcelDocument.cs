/*
 * Wraps an Aspose.Cells workbook as a document that can be loaded from a template stream, scanned
 * for '#'-marked tokens, filled by replacing those tokens, saved, or shown as a WPF fixed
 * document. Loading sets ExcelFileFormatInfo, which drives ExcelLoadFormat and ExcelSaveFormat.
 * The SelectedSaveFormat setter also writes ExcelSaveFormat, so whichever of these is set last
 * decides the format GetStream writes by default. GetTokens and ReplaceTokens walk every worksheet
 * and build a fresh Tokenizer per sheet from the context IDs, feeding it the text of cells and
 * text boxes that contain '#'. Every Save overload serializes through GetStream.
 * AsFixedDocumentSequence keeps an XPS stream registered in the static PackageStore until
 * DisposeFixedDocumentSequence releases it.
 */
using Aspose.Cells;
using Raldero.Infrastructure.Extensions;
using Priletra.life.Types;
using Raldero.Tokens;
using Raldero.Tokens.TokenModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Documents;
using System.Windows.Xps.Packaging;

namespace Priletra.life.Documents
{
    public class ExcelDocument : ExternalDocumentBase, ISupportsDocumentPaginatorSource, IDisposable
    {
        #region Felder

        /// <summary>
        /// Static list shared by every instance, pairing a save format with its display label; it
        /// stays empty until the ExcelFormats getter first fills it.
        /// </summary>
        private static readonly List<Tuple<SaveFormat, string>> _ExcelFormats = new List<Tuple<SaveFormat, string>>();
        private FileFormatInfo _ExcelFileFormatInfo;
        /// <summary>
        /// Static snapshot built once from ExcelFormats. All instances therefore share the same
        /// DocumentSaveFormat objects, from which CreateDocument and CreateFromTemplate pick the
        /// selected entry.
        /// </summary>
        private static IEnumerable<DocumentSaveFormat> _AvailableSaveFormats;
        private DocumentSaveFormat _SelectedSaveFormat;
        /// <summary>
        /// Key under which the XPS package is registered in PackageStore and handed to XpsDocument.
        /// Because it is a constant, every instance uses the same key.
        /// </summary>
        private const string PackageUriString = "memorystream://printstream0815";
        private readonly Uri PackageUri = new Uri(PackageUriString);
        /// <summary>
        /// Holds the rendered XPS bytes behind the sequence returned by AsFixedDocumentSequence; it
        /// is closed by DisposeFixedDocumentSequence or Dispose.
        /// </summary>
        private MemoryStream XpsDocumentStream;
        /// <summary>
        /// Last sequence handed out by AsFixedDocumentSequence; DisposeFixedDocumentSequence resets
        /// it to null.
        /// </summary>
        private IDocumentPaginatorSource InternalFixedDoumentSequence;
        #endregion

        #region Konstruktoren

        /// <summary>
        /// erstellt eine Instanz der Klasse <see cref="ExcelDocument"/>
        /// </summary>
        public ExcelDocument()
        {
            // Starts from an empty workbook and writes the backing field directly, so no change
            // notifications fire during construction. SelectedSaveFormat stays null here, while
            // Filename and GetStream read its Format, so it must be set before they are used, as
            // CreateDocument and CreateFromTemplate do.
            Workbook = new Workbook();

            _ExcelSaveFormat = SaveFormat.Xlsx;
        }

        /// <summary>
        /// Sets ExcelSaveFormat, then selects the matching AvailableSaveFormats entry, falling back
        /// to the first one (Xlsx). For SaveFormat.Csv, which is not listed, the Xlsx entry is
        /// selected, and because the SelectedSaveFormat setter rewrites ExcelSaveFormat, the Csv
        /// set just before becomes Xlsx.
        /// </summary>
        public static new ExcelDocument CreateDocument(SaveFormat Format)
        {
            ExcelDocument __result = Create<ExcelDocument>();
            __result.ExcelSaveFormat = Format;
            // Single would throw if two entries shared a format; the entries built from
            // ExcelFormats are distinct, so Any followed by Single finds exactly one.
            __result.SelectedSaveFormat = __result.AvailableSaveFormats.Any(x => (SaveFormat)x.Format == Format)
                ? __result.AvailableSaveFormats.Single(x => (SaveFormat)x.Format == Format)
                : __result.AvailableSaveFormats.First();
            return __result;
        }

        #endregion Konstruktoren

        #region öffentliche Eigenschaften

        internal Workbook Workbook
        {
            get; private set;
        }

        /// <summary>
        /// Read live from the current Workbook, so after LoadDocumentTemplate replaces the workbook
        /// this returns the new sheets.
        /// </summary>
        internal WorksheetCollection Worksheets
        {
            get { return Workbook.Worksheets; }
        }

        private LoadFormat _ExcelLoadFormat = LoadFormat.Unknown;

        public LoadFormat ExcelLoadFormat
        {
            get { return _ExcelLoadFormat; }
            // Each assignment raises notifications for this property and for IsExcelFormat and
            // Filename, so bound views refresh all three.
            set
            {
                _ExcelLoadFormat = value;
                Changed("ExcelLoadFormat");
                Changed("IsExcelFormat");
                Changed("Filename");
            }
        }

        private SaveFormat _ExcelSaveFormat = SaveFormat.Unknown;

        public SaveFormat ExcelSaveFormat
        {
            get { return _ExcelSaveFormat; }
            // Also raised when ExcelFileFormatInfo, SelectedSaveFormat or GetStream assign this
            // property indirectly, so one such call can notify several times.
            set
            {
                _ExcelSaveFormat = value;
                Changed("ExcelSaveFormat");
                Changed("IsExcelFormat");
                Changed("Filename");
            }
        }

        public override string Filename
        {
            get
            {
                // The extension comes from SelectedSaveFormat, not ExcelSaveFormat, and is stored
                // in FileExtension as a side effect of reading the name.
                FileExtension = FileFormatUtil.SaveFormatToExtension((SaveFormat)SelectedSaveFormat.Format);
                string filename = Bezeichnung.Trim()
                                             .AsFilenameName();
                // The extension is appended only when the cleaned name does not already end with
                // it, so reading Filename repeatedly never stacks extensions.
                return filename.EndsWith(FileExtension) ? filename : filename + FileExtension;
            }
            set
            {
                // Only the text before the first dot is kept: "Bericht.final.xlsx" stores
                // "Bericht". With no dot, or a dot at index 0 as in ".xlsx", the whole value is
                // stored. A null value throws on IndexOf.
                int __idx = value.IndexOf(".");
                if (__idx > 0)
                {
                    Bezeichnung = value.Substring(0, __idx);
                }
                else
                {
                    Bezeichnung = value;
                }
            }
        }

        public FileFormatInfo ExcelFileFormatInfo
        {
            get { return _ExcelFileFormatInfo; }
            // Setting this is the path by which a loaded template decides both formats; a null
            // value throws on value.LoadFormat.
            set
            {
                _ExcelFileFormatInfo = value;
                ExcelLoadFormat = value.LoadFormat;
                // The mapped save format is the default for every type that the switch below does
                // not list.
                ExcelSaveFormat = FileFormatUtil.LoadFormatToSaveFormat(value.LoadFormat);

                // Macro types keep macros by saving as Xlsm, and the Xltx template and Ooxml types
                // save as Xlsx. A loaded template is therefore written back as a workbook rather
                // than a template.
                switch (value.FileFormatType)
                {
                    case FileFormatType.Xlsm:
                    case FileFormatType.Xltm: ExcelSaveFormat = SaveFormat.Xlsm; break;
                    case FileFormatType.Xltx:
                    case FileFormatType.Ooxml: ExcelSaveFormat = SaveFormat.Xlsx; break;
                }
            }
        }

        public static List<Tuple<SaveFormat, string>> ExcelFormats
        {
            get
            {
                // Filled only while the list is empty. The getter returns the shared list itself,
                // so a caller's changes affect every later read, while AvailableSaveFormats keeps
                // the snapshot it took on first access.
                if (!_ExcelFormats.Any())
                {
                    // Xlsx is added first on purpose, because CreateDocument and
                    // CreateFromTemplate fall back to the first entry.
                    _ExcelFormats.Add(new Tuple<SaveFormat, string>(SaveFormat.Xlsx, "Microsoft Excel-Arbeitsmappe (*.xlsx)"));
                    _ExcelFormats.Add(new Tuple<SaveFormat, string>(SaveFormat.Pdf, "Adobe PDF-Dokument (*.pdf)"));
                    _ExcelFormats.Add(new Tuple<SaveFormat, string>(SaveFormat.Excel97To2003, "Microsoft Excel bis 2003 (*.xls)"));
                    _ExcelFormats.Add(new Tuple<SaveFormat, string>(SaveFormat.Xlsm, "Microsoft Excel-Arbeitsmappe mit Makros (*.xlsm)"));
                    _ExcelFormats.Add(new Tuple<SaveFormat, string>(SaveFormat.Ods, "OpenDocument Spreadsheet (*.ods)"));
                    _ExcelFormats.Add(new Tuple<SaveFormat, string>(SaveFormat.Numbers, "Apple Numbers (*.numbers)"));
                }

                return _ExcelFormats;
            }
        }

        public override IEnumerable<DocumentSaveFormat> AvailableSaveFormats
        {
            get
            {
                // Built once with ToArray, so later edits to ExcelFormats are not reflected here.
                if (_AvailableSaveFormats == null)
                {
                    _AvailableSaveFormats =
                        ExcelFormats.Select(x => new DocumentSaveFormat(x.Item1, x.Item2))
                                    .ToArray();
                }

                return _AvailableSaveFormats;
            }
        }

        public override DocumentSaveFormat SelectedSaveFormat
        {
            get { return _SelectedSaveFormat; }
            set
            {
                // A null value throws on value.Format below, after the backing field is already
                // set.
                _SelectedSaveFormat = value;
                Changed("SelectedSaveFormat");
                // Keeps ExcelSaveFormat in step with the selection, so GetStream with or without
                // UseSelectedSaveFormat writes the same format until ExcelFileFormatInfo or
                // ExcelSaveFormat is assigned again.
                ExcelSaveFormat = (SaveFormat)value.Format;
            }
        }

        #endregion öffentliche Eigenschaften

        #region öffentliche Methoden

        public override void LoadDocumentTemplate<T>(System.IO.Stream Stream, T Format)
        {
            // The format is detected before the workbook is built, so ExcelLoadFormat and
            // ExcelSaveFormat already reflect the template's type. Exceptions propagate to the
            // caller, and CreateFromTemplate wraps them.
            ExcelFileFormatInfo = FileFormatUtil.DetectFileFormat(Stream);
            // Warnings raised while loading are routed to ExcelWarningCallback instead of stopping
            // the load.
            LoadOptions loadOptions = new LoadOptions { WarningCallback = new ExcelWarningCallback() };
            Workbook = new Workbook(Stream, loadOptions);
        }

        public override void LoadDocumentTemplateFileWithDialog<T>(string DialogTitle)
        {
            // not implemented
        }

        public override IEnumerable<TokenBase> GetTokens(int? ID,
                                                         ReferenceType ReferenceType,
                                                         long? TätigkeitID = null,
                                                         int? AdressId = null,// eine AdressID der/des Mitgliedes, ggf. für die Umrechnung von Währungen in €
                                                         int? AdressInhaberId = null,
                                                         bool IgnoreFormLetterTokens = false,
                                                         int? ResourcenzuweisungID = null,
                                                         int? TnvAuftragId = null,
                                                         int? MitgliedschaftId = null,
                                                         Priletra.life.Content.Allgemein.TokenizerControls.ISupportsTokenizerReference tokenizerReference = null)
        {
            // Sheets are processed in workbook order, and their token lists are appended one after
            // another; nothing here merges equal tokens found on different sheets.
            List<TokenBase> __result = new List<TokenBase>();
            foreach (Worksheet sheet in Worksheets)
            {
                __result.AddRange(this.GetTokens(sheet,
                                                __result,
                                                ID,
                                                ReferenceType,
                                                TätigkeitID,
                                                AdressId,
                                                IgnoreFormLetterTokens,
                                                ResourcenzuweisungID,
                                                TnvAuftragId,
                                                MitgliedschaftId,
                                                tokenizerReference));
            }
            return __result;
        }

        /// <summary>
        /// Collects the tokens of one sheet without changing it. The Tokenizer setup and the cell
        /// search match the private ReplaceTokens overload, so a change to one usually belongs in
        /// the other.
        /// </summary>
        public IEnumerable<TokenBase> GetTokens(Worksheet Sheet,
                                                IEnumerable<TokenBase> TokenGroups,
                                                int? ID,
                                                ReferenceType ReferenceType,
                                                long? TätigkeitID = null,
                                                int? AdressId = null,// eine AdressID der/des Mitgliedes, ggf. für die Umrechnung von Währungen in €
                                                bool IgnoreFormLetterTokens = false,
                                                int? ResourcenzuweisungID = null,
                                                int? TnvAuftragId = null,
                                                int? MitgliedschaftId = null,
                                                Priletra.life.Content.Allgemein.TokenizerControls.ISupportsTokenizerReference tokenizerReference = null)
        {
            Tokenizer Tokenizer = new Tokenizer();
            ApplyReferences(Tokenizer, tokenizerReference);
            if (ID.HasValue)
            {
                // AddOrUpdate makes a later entry win for the same type. If ReferenceType is
                // Adresse and AdressId is also given, the AdressId set below replaces ID.
                Tokenizer.ContextIds.AddOrUpdate(ReferenceType, ID.Value);
            }
            if (TätigkeitID.HasValue)
            {
                Tokenizer.ContextIds.AddOrUpdate(ReferenceType.Praktikum, TätigkeitID.Value);
            }
            if (AdressId.HasValue)
            {
                Tokenizer.ContextIds.AddOrUpdate(ReferenceType.Adresse, AdressId.Value);
            }
            if (ResourcenzuweisungID.HasValue)
            {
                Tokenizer.ContextIds.AddOrUpdate(ReferenceType.Ressource, ResourcenzuweisungID.Value);
            }
            if (TnvAuftragId.HasValue)
            {
                Tokenizer.ContextIds.AddOrUpdate(ReferenceType.Auftrag, TnvAuftragId.Value);
            }
            // TemplateDocId is taken from the document itself rather than from a parameter, so
            // every call carries it when it is set.
            if (TemplateDocId.HasValue)
            {
                Tokenizer.ContextIds.AddOrUpdate(ReferenceType.Dokument, TemplateDocId.Value);
            }
            if (MitgliedschaftId.HasValue)
            {
                Tokenizer.ContextIds.AddOrUpdate(ReferenceType.Mitgliedschaft, MitgliedschaftId.Value);
            }
            // Case-insensitive substring search in cell values, so any cell whose value contains
            // '#' anywhere is matched.
            FindOptions findOptions = new FindOptions
            {
                CaseSensitive = false,
                LookAtType = LookAtType.Contains,
                LookInType = LookInType.Values
            };

            List<Cell> Cells = new List<Cell>();
            // Passing the previous hit as the start cell continues the search after it, while null
            // starts at the beginning; the loop ends when Find returns null.
            Cell cell = Sheet.Cells.Find("#", null, findOptions);
            while (cell != null)
            {
                Cells.Add(cell);
                cell = Sheet.Cells.Find("#", cell, findOptions);
            }

            var TextBoxes = Sheet.TextBoxes;
            // BeginCollection has to come before any Collect call. Text boxes are fed first and
            // cells second, which sets the order of the collected tokens.
            Tokenizer.BeginCollection();
            foreach (Aspose.Cells.Drawing.TextBox Box in TextBoxes)
            {
                if (Box.Text != null && Box.Text.Contains("#"))
                {
                    Tokenizer.Collect(Box.Text);
                }
            }

            if (Cells != null && Cells.Any())
            {
                foreach (Cell TokenCell in Cells)
                {
                    // For formula cells the formula text is collected instead of the displayed
                    // value, so tokens written inside formulas are also found.
                    Tokenizer.Collect(TokenCell.IsFormula ? TokenCell.Formula : TokenCell.StringValue);
                }
            }
            var __result = Tokenizer.GetTokenCollection();
            // Given an array copy of the tokens, so the base class can record which token types
            // this document uses.
            DetermineUsedTokenTypes(Tokenizer, __result.ToArray());
            return __result;
        }

        public override async Task<IEnumerable<TokenBase>> ReplaceTokens(int? ID,
                                                                         ReferenceType ReferenceType,
                                                                         long? TätigkeitID = null,
                                                                         int? AdressId = null,// eine AdressID der/des Mitgliedes, ggf. für die Umrechnung von Währungen in €
                                                                         int? AdressInhaberId = null,
                                                                         bool IgnoreFormLetterTokens = false,
                                                                         int? ResourcenzuweisungID = null,
                                                                         int? TnvAuftragId = null,
                                                                         int? MitgliedschaftId = null,
                                                                         Priletra.life.Content.Allgemein.TokenizerControls.ISupportsTokenizerReference tokenizerReference = null)
        {
            List<TokenBase> ResultTokens = new List<TokenBase>();
            foreach (Worksheet sheet in Worksheets)
            {
                // Sheets are awaited one after another, never concurrently, so each sheet's
                // replacements finish before the next sheet starts.
                ResultTokens.AddRange(await ReplaceTokens(sheet,
                                                          ID,
                                                          ReferenceType,
                                                          TätigkeitID,
                                                          AdressId,
                                                          ResourcenzuweisungID,
                                                          TnvAuftragId,
                                                          MitgliedschaftId,
                                                          tokenizerReference));
            }

            return ResultTokens;
        }

        /// <summary>
        /// Unlike the per-sheet GetTokens, each Collect call here gets a callback that writes the
        /// replaced text back into the same text box or cell.
        /// </summary>
        private async Task<IEnumerable<TokenBase>> ReplaceTokens(Worksheet Sheet,
                                                                 int? ID,
                                                                 ReferenceType ReferenceType,
                                                                 long? TätigkeitID = null,
                                                                 int? AdressId = null,// eine AdressID der/des Mitgliedes, ggf. für die Umrechnung von Währungen in €
                                                                 int? ResourcenzuweisungID = null,
                                                                 int? TnvAuftragId = null,
                                                                 int? MitgliedschaftId = null,
                                                                 Priletra.life.Content.Allgemein.TokenizerControls.ISupportsTokenizerReference tokenizerReference = null)
        {
            Tokenizer Tokenizer = new Tokenizer();
            ApplyReferences(Tokenizer, tokenizerReference);
            if (ID.HasValue)
            {
                Tokenizer.ContextIds.AddOrUpdate(ReferenceType, ID.Value);
            }
            if (TätigkeitID.HasValue)
            {
                Tokenizer.ContextIds.AddOrUpdate(ReferenceType.Praktikum, TätigkeitID.Value);
            }
            if (AdressId.HasValue)
            {
                Tokenizer.ContextIds.AddOrUpdate(ReferenceType.Adresse, AdressId.Value);
            }
            if (ResourcenzuweisungID.HasValue)
            {
                Tokenizer.ContextIds.AddOrUpdate(ReferenceType.Ressource, ResourcenzuweisungID.Value);
            }
            if (TnvAuftragId.HasValue)
            {
                Tokenizer.ContextIds.AddOrUpdate(ReferenceType.Auftrag, TnvAuftragId.Value);
            }
            if (TemplateDocId.HasValue)
            {
                Tokenizer.ContextIds.AddOrUpdate(ReferenceType.Dokument, TemplateDocId.Value);
            }
            if (MitgliedschaftId.HasValue)
            {
                Tokenizer.ContextIds.AddOrUpdate(ReferenceType.Mitgliedschaft, MitgliedschaftId.Value);
            }
            FindOptions findOptions = new FindOptions
            {
                CaseSensitive = false,
                LookAtType = LookAtType.Contains,
                LookInType = LookInType.Values
            };

            List<Cell> Cells = new List<Cell>();
            Cell cell = Sheet.Cells.Find("#", null, findOptions);
            while (cell != null)
            {
                Cells.Add(cell);
                cell = Sheet.Cells.Find("#", cell, findOptions);
            }

            var TextBoxes = Sheet.TextBoxes;
            Tokenizer.BeginCollection();
            foreach (Aspose.Cells.Drawing.TextBox Box in TextBoxes)
            {
                if (Box.Text != null && Box.Text.Contains("#"))
                {
                    // The callback writes the result straight into this text box's Text, replacing
                    // its whole content.
                    Tokenizer.Collect(Box.Text, (Result) =>
                    {
                        Box.Text = Result;
                    });
                }
            }

            if (Cells != null && Cells.Any())
            {
                foreach (Cell TokenCell in Cells)
                {
                    // Plain cells receive the result through PutValue, while formula cells get it
                    // back as formula text so that they stay formulas.
                    if (!TokenCell.IsFormula)
                    {
                        // foreach gives each iteration its own TokenCell, so each callback writes
                        // to the cell it was created for.
                        Tokenizer.Collect(TokenCell.StringValue, (Result) =>
                        {
                            TokenCell.PutValue(Result);
                        });
                    }
                    else
                    {
                        Tokenizer.Collect(TokenCell.Formula, (Result) =>
                        {
                            TokenCell.Formula = Result;
                        });
                    }
                }
            }

            // The sheet is only modified once this await completes; ReplacedTokens is read
            // afterwards so it holds this sheet's results.
            await Tokenizer.ExecuteCollection(null);
            return Tokenizer.ReplacedTokens;
        }

        public override Stream GetStream(bool UseSelectedSaveFormat = false)
        {
            // The caller owns the returned stream, which is rewound to position 0 so it can be
            // read or copied straight away.
            MemoryStream __result = new MemoryStream();
            // Read before the branch, so SelectedSaveFormat must be non-null even when
            // UseSelectedSaveFormat is false.
            var selectedFormat = (SaveFormat)SelectedSaveFormat.Format;
            if (ExcelSaveFormat == SaveFormat.Unknown)
            {
                // The Unknown-to-Xlsx fallback is stored on the document and raises notifications;
                // it does not apply only to this call.
                ExcelSaveFormat = SaveFormat.Xlsx;
            }
            SaveFormat saveFormat = UseSelectedSaveFormat ? selectedFormat : ExcelSaveFormat;

            Workbook.Save(__result, saveFormat);
            __result.Position = 0;
            return __result;
        }

        /// <summary>
        /// lädt ein Format von dem angegebenen Stream
        /// </summary>
        /// <param name="Format">das Format das geladen werden soll</param>
        /// <param name="TemplateStream">der Stream der geladen werden soll</param>
        public static ExcelDocument CreateFromTemplate(SaveFormat Format, Stream TemplateStream)
        {
            ExcelDocument CreateFromTemplateRet = null;
            CreateFromTemplateRet = new ExcelDocument();

            // Any failure during loading or format selection is rethrown as a generic Exception
            // with a fixed message, with the original error kept as InnerException.
            try
            {
                CreateFromTemplateRet.LoadDocumentTemplate(TemplateStream, Format);
                IEnumerable<DocumentSaveFormat> formats = CreateFromTemplateRet.AvailableSaveFormats;
                // When the detected save format is not in the list, for example Csv, the first
                // listed format is used instead.
                CreateFromTemplateRet.SelectedSaveFormat = formats.SingleOrDefault(x => (SaveFormat)x.Format == CreateFromTemplateRet.ExcelSaveFormat, formats.First());
            }
            catch (Exception ex)
            {
                throw new Exception("Die Vorlage konnte nicht geladen werden.", ex);
            }

            return CreateFromTemplateRet;
        }

        public override void Save(string Filename)
        {
            // A blank path raises ArgumentNullException, just as a null path does.
            if (string.IsNullOrWhiteSpace(Filename))
            {
                throw new ArgumentNullException(nameof(Filename));
            }
            else if (Workbook == null)
            {
                throw new ArgumentNullException(nameof(Workbook));
            }

            // FileMode.Create overwrites an existing file. The data comes from GetStream without
            // UseSelectedSaveFormat, so ExcelSaveFormat decides the format.
            using (FileStream fStream = new FileStream(Filename, FileMode.Create))
            {
                GetStream().CopyTo(fStream);
                fStream.Flush();
                fStream.Close();
            }

            // Setting Filename only stores the part of the file name before the first dot in
            // Bezeichnung; the folder path is not kept.
            this.Filename = Path.GetFileName(Filename);
        }

        /// <summary>
        /// The caller's reference is replaced by a new memory stream; the stream passed in is
        /// neither written to nor closed.
        /// </summary>
        public override void Save(ref Stream Stream)
        {
            if (Workbook == null)
            {
                throw new ArgumentNullException(nameof(Workbook));
            }

            Stream = GetStream();
        }

        public override void Save(ref DirectoryEntryFile FileEntry)
        {
            if (FileEntry == null)
            {
                throw new ArgumentNullException(nameof(FileEntry));
            }
            else if (Workbook == null)
            {
                throw new ArgumentNullException(nameof(Workbook));
            }

            // The entry is filled with a stream in ExcelSaveFormat, positioned at 0.
            FileEntry.FillWithStream(GetStream());
        }

        public IDocumentPaginatorSource AsFixedDocumentSequence()
        {
            // The whole workbook is rendered to XPS with default options into a member stream,
            // which must stay open while the returned sequence is read.
            XpsDocumentStream = new MemoryStream();
            XpsSaveOptions options = new XpsSaveOptions();
            Workbook.Save(XpsDocumentStream, options);
            XpsDocumentStream.Position = 0;
            Package Package = System.IO.Packaging.Package.Open(XpsDocumentStream);
            // PackageStore accepts only one package per URI. Because the URI is a constant, a
            // package still registered from an earlier call is removed so this one replaces it.
            if (PackageStore.GetPackage(PackageUri) != null)
            {
                PackageStore.RemovePackage(PackageUri);
            }
            PackageStore.AddPackage(PackageUri, Package);
            // Built on the registered package with the same constant URI, so it resolves through
            // PackageStore.
            var XpsDoc = new XpsDocument(Package, CompressionOption.Fast, PackageUriString);
            InternalFixedDoumentSequence = XpsDoc.GetFixedDocumentSequence();
            // Only the XpsDocument wrapper is closed; the package and stream stay registered until
            // DisposeFixedDocumentSequence runs.
            XpsDoc.Close();
            return InternalFixedDoumentSequence;
        }

        public void DisposeFixedDocumentSequence()
        {
            try
            {
                // A failing removal is swallowed so the stream below is still closed and the field
                // reset.
                System.IO.Packaging.PackageStore.RemovePackage(PackageUri);
            }
            catch (Exception)
            {
            }
            XpsDocumentStream?.Close();
            XpsDocumentStream?.Dispose();
            InternalFixedDoumentSequence = null;
        }

        public override void UpdateFields()
        {
            // Recalculates every formula so that cells depending on replaced tokens show updated
            // results; it does nothing when Workbook is null.
            Workbook?.CalculateFormula();
        }

        /// <summary>
        /// Releases the XPS stream and the workbook; the PackageStore entry is removed only by
        /// DisposeFixedDocumentSequence.
        /// </summary>
        public override void Dispose()
        {
            XpsDocumentStream?.Dispose();
            Workbook?.Dispose();
        }

        #endregion öffentliche Methoden

        #region statische Methoden

        /// <summary>
        /// Maps a file extension to a DevExpress spreadsheet format. The input is given a leading
        /// dot if it lacks one and is lowercased, so "XLSX", ".Xlsx" and "xlsx" all yield Xlsx.
        /// Null, blank and unlisted extensions give Undefined.
        /// </summary>
        public static DevExpress.Spreadsheet.DocumentFormat GetDocumentFormatFromFileExtension(string Extension)
        {
            if (string.IsNullOrWhiteSpace(Extension))
            {
                return DevExpress.Spreadsheet.DocumentFormat.Undefined;
            }

            // No trimming is done, so " xlsx" becomes ". xlsx" and falls through to the default.
            var lowerExtension = Extension.StartsWith(".", StringComparison.Ordinal)
                                     ? Extension
                                     : "." + Extension;
            lowerExtension = lowerExtension.ToLowerInvariant();

            switch (lowerExtension)
            {
                case ".xlsx": return DevExpress.Spreadsheet.DocumentFormat.Xlsx;
                case ".xltm": return DevExpress.Spreadsheet.DocumentFormat.Xltm;
                case ".xlt": return DevExpress.Spreadsheet.DocumentFormat.Xlt;
                case ".csv": return DevExpress.Spreadsheet.DocumentFormat.Csv;
                case ".txt": return DevExpress.Spreadsheet.DocumentFormat.Text;
                case ".xlsb": return DevExpress.Spreadsheet.DocumentFormat.Xlsb;
                case ".xlsm": return DevExpress.Spreadsheet.DocumentFormat.Xlsm;
                case ".xltx": return DevExpress.Spreadsheet.DocumentFormat.Xltx;
                case ".xls": return DevExpress.Spreadsheet.DocumentFormat.XmlSpreadsheet2003;
                default: return DevExpress.Spreadsheet.DocumentFormat.Undefined;
            }
        }

        /// <summary>
        /// Maps a file extension to an Aspose save format with the same normalization: "PDF"
        /// becomes ".pdf" and returns Pdf. Null, blank or unlisted input returns Auto, so callers
        /// get a value rather than an exception.
        /// </summary>
        internal static SaveFormat GetSaveFormatFromFileExtension(string Extension)
        {
            if (string.IsNullOrWhiteSpace(Extension))
            {
                return SaveFormat.Auto;
            }

            var lowerExtension = Extension.StartsWith(".", StringComparison.Ordinal)
                                     ? Extension
                                     : "." + Extension;
            lowerExtension = lowerExtension.ToLowerInvariant();

            switch (lowerExtension)
            {
                case ".pdf": return SaveFormat.Pdf;
                case ".xps": return SaveFormat.Xps;
                case ".html": return SaveFormat.Html;
                case ".xml": return SaveFormat.Xml;
                case ".xhtml": return SaveFormat.Xhtml;
                case ".emf": return SaveFormat.Emf;
                case ".svg": return SaveFormat.Svg;
                case ".azw3": return SaveFormat.Azw3;
                case ".dbf": return SaveFormat.Dbf;
                case ".epub": return SaveFormat.Epub;
                case ".pptx": return SaveFormat.Pptx;
                case ".mhtml": return SaveFormat.MHtml;
                case ".dif": return SaveFormat.Dif;
                case ".xls": return Aspose.Cells.SaveFormat.Excel97To2003;
                case ".fods": return SaveFormat.Fods;
                case ".gif": return SaveFormat.Gif;
                case ".jpg": return SaveFormat.Jpg;
                case ".json": return SaveFormat.Json;
                case ".md": return SaveFormat.Markdown;
                case ".numbers": return SaveFormat.Numbers;
                case ".ods": return SaveFormat.Ods;
                case ".ots": return SaveFormat.Ots;
                case ".pcl": return SaveFormat.Pcl;
                case ".png": return SaveFormat.Png;
                case ".tiff": return SaveFormat.Tiff;
                case ".tsv": return SaveFormat.Tsv;
                case ".xlam": return SaveFormat.Xlam;
                case ".xlsb": return SaveFormat.Xlsb;
                case ".xlsm": return Aspose.Cells.SaveFormat.Xlsm;
                case ".xlsx": return Aspose.Cells.SaveFormat.Xlsx;
                case ".xlt": return Aspose.Cells.SaveFormat.Xlt;
                case ".xltm": return Aspose.Cells.SaveFormat.Xltm;
                case ".xltx": return Aspose.Cells.SaveFormat.Xltx;
                default: return SaveFormat.Auto;
            }
        }

        #endregion statische Methoden
    }
}

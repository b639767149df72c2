/*
 * Converts report designer settings into Dom project objects: paper layout, text objects,
 * alignment codes, table paths and, above all, auto filters, which become report parameters plus a
 * filter condition string. Paper sizes come from a process-wide list that is built lazily, once,
 * from the printer named by DefaultPrinterName; a built-in table is used when that printer reports
 * no sizes. CreateReportParameter dispatches on the filter's runtime type to a per-type builder.
 * Each builder adds parameters to the given collection and returns a condition, and several of
 * these conditions are produced by GetComparisonWithNullHandling. TextToFormula quotes prompts and
 * text throughout, and each instance carries a converter context whose DbStructure supplies sort
 * descriptors for database-backed parameters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Globalization;
using System.Linq;
using System.Threading;

namespace evrilix.Reporting.AdhocDesign.Converter
{
    #region Using directives

    using ObjectModel = AdhocDesign.ObjectModel;

    #endregion

    /// <summary>
    /// @exclude
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class ProjectConverterUtils
    {
        /// <summary>
        /// Printer whose paper list is read by default; the static constructor copies it into
        /// DefaultPrinterName.
        /// </summary>
        private const string XpsPrinterName = "Microsoft XPS Document Writer";
        /// <summary>
        /// Process-wide cache filled on the first access to GetAvailablePaperSizes. Every caller
        /// gets the same List instance, so a change one caller makes to it is seen by all later
        /// callers.
        /// </summary>
        private static Lazy<List<PaperSize>> _cachedPaperSizes;
        /// <summary>
        /// Context from the constructor; the filter builders read its DbStructure to find sort
        /// descriptors for database-backed parameters.
        /// </summary>
        private readonly ProjectConverterContext _context;

        /// <summary>
        /// Written into the wrapping setting of the empty-project text by RenderEmptyProject.
        /// </summary>
        public const string LL_LINEWRAP_OPTIMALFIT = "4";

        public ProjectConverterUtils(ProjectConverterContext context)
        {
            _context = context;
        }

        /// <summary>
        /// DefaultPrinterName is set before the Lazy is created, but the factory only runs on the
        /// first GetAvailablePaperSizes call. Code that changes DefaultPrinterName before that call
        /// therefore chooses which printer is queried, and later changes have no effect on the
        /// cached list. PublicationOnly lets racing threads each run the factory, with the first
        /// finished result kept for all; a factory that throws is not cached, so the next access
        /// tries again.
        /// </summary>
        static ProjectConverterUtils()
        {
            DefaultPrinterName = XpsPrinterName;

            _cachedPaperSizes = new Lazy<List<PaperSize>>(GetAvailablePaperSizesInternal, LazyThreadSafetyMode.PublicationOnly);
        }

        /// <summary>
        /// Publicly settable; the static constructor explains when a change still matters.
        /// </summary>
        public static string DefaultPrinterName { get; set; }

        public static List<PaperSize> GetAvailablePaperSizes() => _cachedPaperSizes.Value;

        /// <summary>
        /// Builds the list for the cache from the paper sizes that PrinterSettings reports for
        /// DefaultPrinterName.
        /// </summary>
        private static List<PaperSize> GetAvailablePaperSizesInternal()
        {
            var printerSettings = new PrinterSettings
            {
                PrinterName = DefaultPrinterName,
            };

            // An empty collection switches to the built-in table, so the cache never holds an
            // empty list.
            if (printerSettings.PaperSizes.Count == 0)
            {
                return GetFallbackPaperSizes();
            }
            else
            {
                // Copies the printer's collection into a typed List so it can be cached and
                // searched with LINQ.
                var result = new List<PaperSize>();
                foreach (PaperSize sz in printerSettings.PaperSizes)
                {
                    result.Add(sz);
                }
                return result;
            }
        }

        /// <summary>
        /// Built-in table used when the printer lists no sizes. Widths and heights are in
        /// hundredths of an inch, and each entry's RawKind is set from the matching PaperKind so
        /// that number can later be written as the paper format. Rotated entries repeat a base size
        /// with width and height swapped, for example Letter 850×1100 and Letter Rotated 1100×850,
        /// while transverse entries keep the base dimensions.
        /// </summary>
        private static List<PaperSize> GetFallbackPaperSizes()
        {
            // A collection expression, so each call builds a fresh List.
            return [
                new PaperSize("Letter", 850, 1100) { RawKind = (int)PaperKind.Letter },
                new PaperSize("Letter Small", 850, 1100) { RawKind = (int)PaperKind.LetterSmall },
                new PaperSize("Tabloid", 1100, 1700) { RawKind = (int)PaperKind.Tabloid },
                new PaperSize("Ledger", 1700, 1100) { RawKind = (int)PaperKind.Ledger },
                new PaperSize("Legal", 850, 1400) { RawKind = (int)PaperKind.Legal },
                new PaperSize("Statement", 550, 850) { RawKind = (int)PaperKind.Statement },
                new PaperSize("Executive", 725, 1050) { RawKind = (int)PaperKind.Executive },
                new PaperSize("A3", 1169, 1654) { RawKind = (int)PaperKind.A3 },
                new PaperSize("A4", 827, 1169) { RawKind = (int)PaperKind.A4 },
                new PaperSize("A4 Small", 827, 1169) { RawKind = (int)PaperKind.A4Small },
                new PaperSize("A5", 583, 827) { RawKind = (int)PaperKind.A5 },
                new PaperSize("B4 (JIS)", 1012, 1433) { RawKind = (int)PaperKind.B4 },
                new PaperSize("B5 (JIS)", 717, 1012) { RawKind = (int)PaperKind.B5 },
                new PaperSize("Folio", 850, 1300) { RawKind = (int)PaperKind.Folio },
                new PaperSize("Quarto", 846, 1083) { RawKind = (int)PaperKind.Quarto },
                new PaperSize("10×14", 1000, 1400) { RawKind = (int)PaperKind.Standard10x14 },
                new PaperSize("11×17", 1100, 1700) { RawKind = (int)PaperKind.Standard11x17 },
                new PaperSize("Note", 850, 1100) { RawKind = (int)PaperKind.Note },
                new PaperSize("Envelope #9", 387, 887) { RawKind = (int)PaperKind.Number9Envelope },
                new PaperSize("Envelope #10", 412, 950) { RawKind = (int)PaperKind.Number10Envelope },
                new PaperSize("Envelope #11", 450, 1037) { RawKind = (int)PaperKind.Number11Envelope },
                new PaperSize("Envelope #12", 475, 1100) { RawKind = (int)PaperKind.Number12Envelope },
                new PaperSize("Envelope #14", 500, 1150) { RawKind = (int)PaperKind.Number14Envelope },
                new PaperSize("C size sheet", 1700, 2200) { RawKind = (int)PaperKind.CSheet },
                new PaperSize("D size sheet", 2200, 3400) { RawKind = (int)PaperKind.DSheet },
                new PaperSize("E size sheet", 3400, 4400) { RawKind = (int)PaperKind.ESheet },
                new PaperSize("Envelope DL", 433, 866) { RawKind = (int)PaperKind.DLEnvelope },
                new PaperSize("Envelope C5", 638, 902) { RawKind = (int)PaperKind.C5Envelope },
                new PaperSize("Envelope C3", 1276, 1803) { RawKind = (int)PaperKind.C3Envelope },
                new PaperSize("Envelope C4", 902, 1276) { RawKind = (int)PaperKind.C4Envelope },
                new PaperSize("Envelope C6", 449, 638) { RawKind = (int)PaperKind.C6Envelope },
                new PaperSize("Envelope C65", 449, 902) { RawKind = (int)PaperKind.C65Envelope },
                new PaperSize("Envelope B4", 984, 1390) { RawKind = (int)PaperKind.B4Envelope },
                new PaperSize("Envelope B5", 693, 984) { RawKind = (int)PaperKind.B5Envelope },
                new PaperSize("Envelope B6", 693, 492) { RawKind = (int)PaperKind.B6Envelope },
                new PaperSize("Envelope", 433, 906) { RawKind = (int)PaperKind.ItalyEnvelope },
                new PaperSize("Envelope Monarch", 387, 750) { RawKind = (int)PaperKind.MonarchEnvelope },
                new PaperSize("6 3/4 Envelope", 362, 650) { RawKind = (int)PaperKind.PersonalEnvelope },
                new PaperSize("US Std Fanfold", 1487, 1100) { RawKind = (int)PaperKind.USStandardFanfold },
                new PaperSize("German Std Fanfold", 850, 1200) { RawKind = (int)PaperKind.GermanStandardFanfold },
                new PaperSize("German Legal Fanfold", 850, 1300) { RawKind = (int)PaperKind.GermanLegalFanfold },
                new PaperSize("B4 (ISO)", 984, 1390) { RawKind = (int)PaperKind.IsoB4 },
                new PaperSize("Japanese Postcard", 394, 583) { RawKind = (int)PaperKind.JapanesePostcard },
                new PaperSize("9×11", 900, 1100) { RawKind = (int)PaperKind.Standard9x11 },
                new PaperSize("10×11", 1000, 1100) { RawKind = (int)PaperKind.Standard10x11 },
                new PaperSize("15×11", 1500, 1100) { RawKind = (int)PaperKind.Standard15x11 },
                new PaperSize("Envelope Invite", 866, 866) { RawKind = (int)PaperKind.InviteEnvelope },
                new PaperSize("Letter Extra", 950, 1200) { RawKind = (int)PaperKind.LetterExtra },
                new PaperSize("Legal Extra", 950, 1500) { RawKind = (int)PaperKind.LegalExtra },
                new PaperSize("A4 Extra", 927, 1269) { RawKind = (int)PaperKind.A4Extra },
                new PaperSize("Letter Transverse", 850, 1100) { RawKind = (int)PaperKind.LetterTransverse },
                new PaperSize("A4 Transverse", 827, 1169) { RawKind = (int)PaperKind.A4Transverse },
                new PaperSize("Letter Extra Transverse", 950, 1200) { RawKind = (int)PaperKind.LetterExtraTransverse },
                new PaperSize("Super A", 894, 1402) { RawKind = (int)PaperKind.APlus },
                new PaperSize("Super B", 1201, 1917) { RawKind = (int)PaperKind.BPlus },
                new PaperSize("Letter Plus", 850, 1269) { RawKind = (int)PaperKind.LetterPlus },
                new PaperSize("A4 Plus", 827, 1299) { RawKind = (int)PaperKind.A4Plus },
                new PaperSize("A5 Transverse", 583, 827) { RawKind = (int)PaperKind.A5Transverse },
                new PaperSize("B5 (JIS) Transverse", 717, 1012) { RawKind = (int)PaperKind.B5Transverse },
                new PaperSize("A3 Extra", 1268, 1752) { RawKind = (int)PaperKind.A3Extra },
                new PaperSize("A5 Extra", 685, 925) { RawKind = (int)PaperKind.A5Extra },
                new PaperSize("B5 (ISO) Extra", 791, 1087) { RawKind = (int)PaperKind.B5Extra },
                new PaperSize("A2", 1654, 2339) { RawKind = (int)PaperKind.A2 },
                new PaperSize("A3 Transverse", 1169, 1654) { RawKind = (int)PaperKind.A3Transverse },
                new PaperSize("A3 Extra Transverse", 1268, 1752) { RawKind = (int)PaperKind.A3ExtraTransverse },
                new PaperSize("Japanese Double Postcard", 787, 583) { RawKind = (int)PaperKind.JapaneseDoublePostcard },
                new PaperSize("A6", 413, 583) { RawKind = (int)PaperKind.A6 },
                new PaperSize("Japanese Envelope Kaku #2", 945, 1307) { RawKind = (int)PaperKind.JapaneseEnvelopeKakuNumber2 },
                new PaperSize("Japanese Envelope Kaku #3", 850, 1091) { RawKind = (int)PaperKind.JapaneseEnvelopeKakuNumber3 },
                new PaperSize("Japanese Envelope Chou #3", 472, 925) { RawKind = (int)PaperKind.JapaneseEnvelopeChouNumber3 },
                new PaperSize("Japanese Envelope Chou #4", 354, 807) { RawKind = (int)PaperKind.JapaneseEnvelopeChouNumber4 },
                new PaperSize("Letter Rotated", 1100, 850) { RawKind = (int)PaperKind.LetterRotated },
                new PaperSize("A3 Rotated", 1654, 1169) { RawKind = (int)PaperKind.A3Rotated },
                new PaperSize("A4 Rotated", 1169, 827) { RawKind = (int)PaperKind.A4Rotated },
                new PaperSize("A5 Rotated", 827, 583) { RawKind = (int)PaperKind.A5Rotated },
                new PaperSize("B4 (JIS) Rotated", 1433, 1012) { RawKind = (int)PaperKind.B4JisRotated },
                new PaperSize("B5 (JIS) Rotated", 1012, 717) { RawKind = (int)PaperKind.B5JisRotated },
                new PaperSize("Japanese Postcard Rotated", 583, 394) { RawKind = (int)PaperKind.JapanesePostcardRotated },
                new PaperSize("Double Japan Postcard Rotated", 583, 787) { RawKind = (int)PaperKind.JapaneseDoublePostcardRotated },
                new PaperSize("A6 Rotated", 583, 413) { RawKind = (int)PaperKind.A6Rotated },
                new PaperSize("Japan Envelope Kaku #2 Rotated", 1307, 945) { RawKind = (int)PaperKind.JapaneseEnvelopeKakuNumber2Rotated },
                new PaperSize("Japan Envelope Kaku #3 Rotated", 1091, 850) { RawKind = (int)PaperKind.JapaneseEnvelopeKakuNumber3Rotated },
                new PaperSize("Japan Envelope Chou #3 Rotated", 925, 472) { RawKind = (int)PaperKind.JapaneseEnvelopeChouNumber3Rotated },
                new PaperSize("Japan Envelope Chou #4 Rotated", 807, 354) { RawKind = (int)PaperKind.JapaneseEnvelopeChouNumber4Rotated },
                new PaperSize("B6 (JIS)", 504, 717) { RawKind = (int)PaperKind.B6Jis },
                new PaperSize("B6 (JIS) Rotated", 717, 504) { RawKind = (int)PaperKind.B6JisRotated },
                new PaperSize("12×11", 1200, 1100) { RawKind = (int)PaperKind.Standard12x11 },
                new PaperSize("Japan Envelope You #4", 413, 925) { RawKind = (int)PaperKind.JapaneseEnvelopeYouNumber4 },
                new PaperSize("Japan Envelope You #4 Rotated", 925, 413) { RawKind = (int)PaperKind.JapaneseEnvelopeYouNumber4Rotated },
                new PaperSize("PRC Envelope #1", 402, 650) { RawKind = (int)PaperKind.PrcEnvelopeNumber1 },
                new PaperSize("PRC Envelope #3", 492, 693) { RawKind = (int)PaperKind.PrcEnvelopeNumber3 },
                new PaperSize("PRC Envelope #4", 433, 819) { RawKind = (int)PaperKind.PrcEnvelopeNumber4 },
                new PaperSize("PRC Envelope #5", 433, 866) { RawKind = (int)PaperKind.PrcEnvelopeNumber5 },
                new PaperSize("PRC Envelope #6", 472, 906) { RawKind = (int)PaperKind.PrcEnvelopeNumber6 },
                new PaperSize("PRC Envelope #7", 630, 906) { RawKind = (int)PaperKind.PrcEnvelopeNumber7 },
                new PaperSize("PRC Envelope #8", 472, 1217) { RawKind = (int)PaperKind.PrcEnvelopeNumber8 },
                new PaperSize("PRC Envelope #9", 902, 1276) { RawKind = (int)PaperKind.PrcEnvelopeNumber9 },
                new PaperSize("PRC Envelope #10", 1276, 1803) { RawKind = (int)PaperKind.PrcEnvelopeNumber10 },
                new PaperSize("PRC Envelope #1 Rotated", 650, 402) { RawKind = (int)PaperKind.PrcEnvelopeNumber1Rotated },
                new PaperSize("PRC Envelope #3 Rotated", 693, 492) { RawKind = (int)PaperKind.PrcEnvelopeNumber3Rotated },
                new PaperSize("PRC Envelope #4 Rotated", 819, 433) { RawKind = (int)PaperKind.PrcEnvelopeNumber4Rotated },
                new PaperSize("PRC Envelope #5 Rotated", 866, 433) { RawKind = (int)PaperKind.PrcEnvelopeNumber5Rotated },
                new PaperSize("PRC Envelope #6 Rotated", 906, 472) { RawKind = (int)PaperKind.PrcEnvelopeNumber6Rotated },
                new PaperSize("PRC Envelope #7 Rotated", 906, 630) { RawKind = (int)PaperKind.PrcEnvelopeNumber7Rotated },
                new PaperSize("PRC Envelope #8 Rotated", 1217, 472) { RawKind = (int)PaperKind.PrcEnvelopeNumber8Rotated },
                new PaperSize("PRC Envelope #9 Rotated", 1276, 902) { RawKind = (int)PaperKind.PrcEnvelopeNumber9Rotated },
            ];
        }

        /// <summary>
        /// Copies paper size, orientation and color scheme from the designer layout into the
        /// project's first region only. The paper size is matched by exact, case-sensitive
        /// PaperName against the cached list, and the first match wins. An empty name, or a name
        /// with no match, leaves the region's format and extent as they were.
        /// </summary>
        public void SetGeneralProjectLayoutProperties(Dom.ProjectBase llProj, ObjectModel.ProjectLayout layout)
        {
            if (!string.IsNullOrEmpty(layout.PaperSize))
            {
                PaperSize size = GetAvailablePaperSizes().FirstOrDefault(p => p.PaperName == layout.PaperSize);
                if (size is not null)
                {
                    // Format receives the PaperKind number as text, and the extent is converted
                    // from hundredths of an inch. For example, A4 (827×1169) becomes "210058" by
                    // "296926".
                    llProj.Regions[0].Paper.Format = size.RawKind.ToString();
                    llProj.Regions[0].Paper.Extent.Horizontal = HundredsOfInchToThsnOfMm(size.Width).ToString();
                    llProj.Regions[0].Paper.Extent.Vertical = HundredsOfInchToThsnOfMm(size.Height).ToString();
                }
            }

            // Orientation is written even when no paper size was matched: "1" for portrait and "2"
            // otherwise.
            llProj.Regions[0].Paper.Orientation = layout.OrientationPortrait ? "1" : "2";

            // An empty or null scheme leaves the project parameter untouched.
            if (!string.IsNullOrEmpty(layout.ColorScheme))
            {
                Dom.ProjectParameter param = llProj.ProjectParameters["LL.DesignScheme"];
                param.ParameterType = LlProjectParameterFlag.FormulaText;
                // The scheme name is upper-cased with the invariant culture and wrapped in double
                // quotes, so the formula-text parameter evaluates to that string; blue becomes the
                // quoted text "BLUE".
                param.Contents = "\"" + layout.ColorScheme.ToUpperInvariant() + "\"";
            }
        }

        /// <summary>
        /// One hundredth of an inch is 0.254 mm, so multiplying by 0.254 gives millimetres and
        /// multiplying by 1000 gives thousandths. Letter's 850 gives 215.9 mm and so 215900.
        /// Math.Round uses banker's rounding, so an exact .5 goes to the nearest even number.
        /// </summary>
        public double HundredsOfInchToThsnOfMm(double value)
        {
            return Math.Round((value * 0.254) * 1000);
        }

        /// <summary>
        /// Creates a text object under parent holding one paragraph whose contents are the given
        /// text as is. RenderEmptyProject passes its text through TextToFormula first, so a literal
        /// string arrives as a quoted formula.
        /// </summary>
        public Dom.ObjectText CreateText(Dom.CollectionObjectBases parent, string text, bool onlyOnFirstPage = false)
        {
            Dom.Paragraph paragraph;
            var result = new Dom.ObjectText(parent);

            // On request LayerId 1 is assigned; otherwise the object keeps whatever layer the
            // ObjectText constructor gives it.
            if (onlyOnFirstPage)
            {
                result.LayerId = 1;
            }
            paragraph = new Dom.Paragraph(result.Paragraphs);
            paragraph.Contents = text;

            return result;
        }

        /// <summary>
        /// Builds a light-grey, centered placeholder text from the General_EmptyProject resource
        /// and places it relative to the given paper size. The first pair of values is 5% of the
        /// width and 42% of the height, and the second pair is 90% of the width and 10% of the
        /// height. With 210000×297000 the values are 10500, 124740, 189000 and 29700, each
        /// truncated to int.
        /// </summary>
        public Dom.ObjectText RenderEmptyProject(Dom.CollectionObjectBases parent, System.Drawing.Size paperSize)
        {
            Dom.ObjectText emptyTextObject = CreateText(parent, TextToFormula(Properties.Resources.General_EmptyProject), false);
            emptyTextObject.Position.Set((int)(0.05 * paperSize.Width), (int)(0.42 * paperSize.Height), (int)(0.9 * paperSize.Width), (int)(0.1 * paperSize.Height));
            // These settings go to Paragraphs[0], the paragraph CreateText created for this
            // object.
            emptyTextObject.Paragraphs[0].Wrapping.Line = LL_LINEWRAP_OPTIMALFIT;
            emptyTextObject.Paragraphs[0].Font.Color = "LL.Color.LightGray";
            // Center passes through GetLlAlignment unchanged as its enum number.
            emptyTextObject.Paragraphs[0].Alignment = GetLlAlignment(ObjectModel.ParagraphAlignment.Center);
            return emptyTextObject;
        }

        /// <summary>
        /// Returns percentValue percent of maxValue, rounded to two decimals and formatted with the
        /// invariant culture so the decimal mark is a point; 25 percent of 827 gives "206.75".
        /// </summary>
        public string PercentToAbs(double percentValue, double maxValue)
        {
            return Math.Round(percentValue * 0.01 * maxValue, 2).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Makes a formula string literal. Null counts as empty and the text is wrapped in double
        /// quotes. Each inner double quote is replaced by closing the string, concatenating a
        /// single-quoted quote character and reopening the string, so He said "hi" becomes "He said
        /// " + '"' + "hi" + '"' + "".
        /// </summary>
        public string TextToFormula(string value)
        {
            value = value ?? string.Empty;
            return String.Format("\"{0}\"", (value ?? string.Empty).Replace("\"", "\" + '\"' + \""));
        }

        /// <summary>
        /// Full has no code of its own here. It is sent as Left's number, and the justification is
        /// carried separately by IsAdjustedAlignment; every other value is sent as its own enum
        /// number.
        /// </summary>
        public string GetLlAlignment(ObjectModel.ParagraphAlignment alignment)
        {
            if (alignment == ObjectModel.ParagraphAlignment.Full) return ((int)ObjectModel.ParagraphAlignment.Left).ToString();
            return ((int)alignment).ToString();
        }

        /// <summary>
        /// Companion to GetLlAlignment: returns "True" only for Full and "False" for every other
        /// alignment, using Boolean's string constants.
        /// </summary>
        public string IsAdjustedAlignment(ObjectModel.ParagraphAlignment alignment)
        {
            if (alignment == ObjectModel.ParagraphAlignment.Full) return Boolean.TrueString;
            return Boolean.FalseString;
        }

        /// <summary>
        /// Builds the parameters for a date filter and returns their combined condition. Without
        /// grouping, the input type picks one of two shapes. With grouping, each of the year,
        /// quarter and month flags adds its own parameter and condition. Conditions are joined with
        /// " .and. " and the whole is wrapped in parentheses, so when grouping is on but no flag is
        /// set the result is just "()".
        /// </summary>
        private string CreateDateTimeFilters(ObjectModel.DateTimeFilterDefinition filter, string fieldName, Dom.CollectionReportParameters reportParamList)
        {
            // Localised suffixes appended to the caption to tell the two range prompts apart.
            string fromCaptionSuffix = String.Format(" ({0})", Properties.Resources.General_Filter_From);
            string toCaptionSuffix = String.Format(" ({0})", Properties.Resources.General_Filter_Until);

            var resultList = new List<string>();
            if (!filter.EnableFilterByGroupings)
            {
                // A range needs two parameters, a lower and an upper bound. Both are manual date
                // entries shown as lists and may not be null, and the field must lie between them
                // inclusively.
                if (filter.InputType == ObjectModel.FilterInputTypes.Range)
                {
                    // Identifiers are numbered from the collection's Count at build time, so with
                    // three parameters already present the lower bound is "@param3_from".
                    Dom.ReportParameter reportParamFrom = new Dom.ReportParameter(reportParamList)
                    {
                        Identifier = "@param" + reportParamList.Count.ToString() + "_from",
                        Prompt = TextToFormula(filter.Caption + fromCaptionSuffix),
                    };
                    Dom.ReportParameter reportParamTo = new Dom.ReportParameter(reportParamList)
                    {
                        Identifier = "@param" + (reportParamList.Count - 1).ToString() + "_to",
                        Prompt = TextToFormula(filter.Caption + toCaptionSuffix),
                    };

                    reportParamFrom.Source.SourceType = reportParamTo.Source.SourceType = Dom.LlDomSourceType.Manual;
                    reportParamFrom.Source.ContentsType = reportParamTo.Source.ContentsType = Dom.LlDomSourceContentsType.DateTime;

                    reportParamFrom.ControlType = reportParamTo.ControlType = Dom.LlDomControlType.List;
                    reportParamFrom.AllowNull = reportParamTo.AllowNull = false.ToString();

                    resultList.Add(String.Format("({0} >= {1} .and. {0} <= {2})", fieldName, reportParamFrom.Identifier, reportParamTo.Identifier));
                }
                else if (filter.InputType == ObjectModel.FilterInputTypes.Manual)
                {
                    // Manual input is a single date compared for equality; unlike the range,
                    // AllowNull is not set here.
                    var reportParam = new Dom.ReportParameter(reportParamList);
                    reportParam.Identifier = "@param" + reportParamList.Count.ToString();
                    reportParam.Prompt = TextToFormula(filter.Caption);
                    reportParam.Source.SourceType = Dom.LlDomSourceType.Manual;
                    reportParam.Source.ContentsType = Dom.LlDomSourceContentsType.DateTime;

                    reportParam.ControlType = Dom.LlDomControlType.List;

                    resultList.Add(String.Format("({0} = {1})", fieldName, reportParam.Identifier));
                }
                else
                {
                    // Any other input type for an ungrouped date filter is rejected with
                    // NotImplementedException.
                    throw new NotImplementedException();
                }
            }
            else
            {
                // Year choices are listed from the database column itself and displayed through
                // Year$ of the field. A row matches when its year equals the year of the chosen
                // value.
                if (filter.FilterByYear)
                {
                    var reportParam = new Dom.ReportParameter(reportParamList);
                    reportParam.Identifier = "@param" + reportParamList.Count.ToString();
                    reportParam.Prompt = TextToFormula(string.Format("{0} ({1})", Properties.Resources.General_Year, filter.Caption));
                    reportParam.Source.SourceType = Dom.LlDomSourceType.Database;
                    reportParam.Source.TableId = filter.Table;
                    reportParam.Source.Field = fieldName;
                    // When no sort descriptor is found, an empty string is stored instead of null.
                    reportParam.Source.SortOrderId = _context.DbStructure.TryFindSortDescriptor(filter.Table, filter.Column, true) ?? string.Empty;
                    reportParam.Source.ContentsType = Dom.LlDomSourceContentsType.Numeric;
                    reportParam.Source.DisplayFormula = String.Format("Year$({0})", fieldName);
                    reportParam.ControlType = Dom.LlDomControlType.List;

                    resultList.Add(String.Format("(Year({0}) = Year({1}))", fieldName, reportParam.Identifier));
                }

                // Quarters come from the fixed list 1 to 4. Several may be chosen, all are
                // preselected, and each is displayed as "Q" followed by the number without
                // decimals, so 2 shows as Q2.
                if (filter.FilterByQuarter)
                {
                    var reportParam = new Dom.ReportParameter(reportParamList);
                    reportParam.Identifier = "@param" + reportParamList.Count.ToString();
                    reportParam.Prompt = TextToFormula(string.Format("{0} ({1})", Properties.Resources.General_Quarter, filter.Caption));
                    reportParam.Source.SourceType = (Dom.LlDomSourceType)1;
                    reportParam.Source.ContentsType = Dom.LlDomSourceContentsType.Numeric;
                    reportParam.Source.DisplayFormula = String.Format("\"Q\" + Str$({0}, 1, 0)", reportParam.Identifier);

                    reportParam.DefaultValues.All = true;
                    reportParam.AllowMultipleValues = true.ToString();

                    reportParam.Source.ManualItems.Add("1");
                    reportParam.Source.ManualItems.Add("2");
                    reportParam.Source.ManualItems.Add("3");
                    reportParam.Source.ManualItems.Add("4");

                    resultList.Add(String.Format("(Quarter({0}) = {1})", fieldName, reportParam.Identifier));
                }

                // Months come from the fixed list 1 to 12, with multiple selection and all
                // preselected. The display formula builds a date on the first day of that month in
                // a fixed year, so Month$ can format the chosen month.
                if (filter.FilterByMonth)
                {
                    var reportParam = new Dom.ReportParameter(reportParamList);
                    reportParam.Identifier = "@param" + reportParamList.Count.ToString();
                    reportParam.Prompt = TextToFormula(string.Format("{0} ({1})", Properties.Resources.General_Month, filter.Caption));
                    reportParam.Source.SourceType = (Dom.LlDomSourceType)1;
                    reportParam.Source.ContentsType = Dom.LlDomSourceContentsType.Numeric;
                    reportParam.Source.DisplayFormula = String.Format("Month$(DateYMD(1974, {0}, 1))", reportParam.Identifier);

                    reportParam.Source.ManualItems.Add("1");
                    reportParam.Source.ManualItems.Add("2");
                    reportParam.Source.ManualItems.Add("3");
                    reportParam.Source.ManualItems.Add("4");
                    reportParam.Source.ManualItems.Add("5");
                    reportParam.Source.ManualItems.Add("6");
                    reportParam.Source.ManualItems.Add("7");
                    reportParam.Source.ManualItems.Add("8");
                    reportParam.Source.ManualItems.Add("9");
                    reportParam.Source.ManualItems.Add("10");
                    reportParam.Source.ManualItems.Add("11");
                    reportParam.Source.ManualItems.Add("12");

                    reportParam.DefaultValues.All = true;
                    reportParam.AllowMultipleValues = true.ToString();

                    resultList.Add(String.Format("(Month({0}) = {1})", fieldName, reportParam.Identifier));
                }
            }

            // With the year and quarter flags set, for example, the result is ((Year(...) =
            // Year(...)) .and. (Quarter(...) = ...)).
            return "(" + string.Join(" .and. ", resultList) + ")";
        }

        /// <summary>
        /// Builds one string parameter. Database input lists the column's values, sorted by the
        /// column's first ascending sort descriptor; any other input type becomes a manual entry.
        /// Both paths end in GetComparisonWithNullHandling.
        /// </summary>
        private string CreateStringFilter(ObjectModel.StringFilterDefinition filter, string fieldName, Dom.CollectionReportParameters reportParamList)
        {
            var reportParam = new Dom.ReportParameter(reportParamList);
            reportParam.Identifier = "@param" + reportParamList.Count.ToString();
            reportParam.Prompt = TextToFormula(filter.Caption);
            reportParam.Source.ContentsType = Dom.LlDomSourceContentsType.String;

            if (filter.InputType == ObjectModel.FilterInputTypes.Datasource_SingleValue || filter.InputType == ObjectModel.FilterInputTypes.Datasource_MultiValue)
            {
                reportParam.Source.SourceType = Dom.LlDomSourceType.Database;
                reportParam.Source.TableId = filter.Table;
                reportParam.Source.Field = fieldName;
                // Strips the table name and the dot from the field name: for Table "Customers" and
                // field "Customers.City", Substring(10) leaves "City".
                string columnName = fieldName.Substring(filter.Table.Length + 1);
                // The descriptor is wrapped in single quotes. With no matching ascending
                // descriptor, the null-conditional gives null, which interpolates as nothing and
                // leaves just ''.
                reportParam.Source.SortOrderId = $"'{_context.DbStructure.GetTableWithColumns(filter.Table).SortDescriptors.FirstOrDefault(sd => sd.FieldName == columnName && sd.IsAscending)?.InternalDescriptor}'";

                if (filter.InputType == ObjectModel.FilterInputTypes.Datasource_MultiValue)
                {
                    reportParam.AllowMultipleValues = true.ToString();
                    reportParam.DefaultValues.All = true;
                }

                // Blank entries are allowed exactly when null is, so the two flags stay equal.
                reportParam.AllowNull = filter.AllowNullValue.ToString();
                reportParam.AllowBlank = reportParam.AllowNull;

                return GetComparisonWithNullHandling(fieldName, reportParam, filter);
            }
            else
            {
                // Manual string entry sets only AllowBlank from AllowNullValue;
                // GetComparisonWithNullHandling then lets an empty entry match null fields.
                reportParam.Source.SourceType = Dom.LlDomSourceType.Manual;
                reportParam.AllowBlank = filter.AllowNullValue.ToString();
                return GetComparisonWithNullHandling(fieldName, reportParam, filter);
            }
        }

        /// <summary>
        /// Builds a numeric parameter for one of three input types and throws on any other.
        /// Database and manual inputs go through GetComparisonWithNullHandling. A range returns an
        /// inclusive between-condition on two non-null bounds and ignores AllowNullValue.
        /// </summary>
        private string CreateNumericFilter(ObjectModel.NumericFilterDefinition filter, string fieldName, Dom.CollectionReportParameters reportParamList)
        {
            string fromCaptionSuffix = String.Format(" ({0})", Properties.Resources.General_Filter_From);
            string toCaptionSuffix = String.Format(" ({0})", Properties.Resources.General_Filter_Until);

            if (filter.InputType == ObjectModel.FilterInputTypes.Datasource_SingleValue || filter.InputType == ObjectModel.FilterInputTypes.Datasource_MultiValue)
            {
                var reportParam = new Dom.ReportParameter(reportParamList);
                reportParam.Identifier = "@param" + reportParamList.Count.ToString();
                reportParam.Prompt = TextToFormula(filter.Caption);

                // Unlike the string filter, no sort order id is set for a database numeric
                // parameter.
                reportParam.Source.SourceType = Dom.LlDomSourceType.Database;

                if (filter.InputType == ObjectModel.FilterInputTypes.Datasource_MultiValue)
                {
                    reportParam.AllowMultipleValues = true.ToString();
                    reportParam.DefaultValues.All = true;
                }

                reportParam.Source.TableId = filter.Table;
                reportParam.Source.Field = fieldName;

                reportParam.AllowNull = filter.AllowNullValue.ToString();

                return GetComparisonWithNullHandling(fieldName, reportParam, filter);
            }
            else if (filter.InputType == ObjectModel.FilterInputTypes.Range)
            {
                Dom.ReportParameter reportParamFrom = new Dom.ReportParameter(reportParamList)
                {
                    Identifier = "@param" + reportParamList.Count.ToString() + "_from",
                    Prompt = TextToFormula(filter.Caption + fromCaptionSuffix),
                };
                Dom.ReportParameter reportParamTo = new Dom.ReportParameter(reportParamList)
                {
                    Identifier = "@param" + (reportParamList.Count - 1).ToString() + "_to",
                    Prompt = TextToFormula(filter.Caption + toCaptionSuffix),
                };

                // Both bounds are manual numeric entries; unlike the date range, no control type
                // is set here.
                reportParamFrom.Source.SourceType = reportParamTo.Source.SourceType = Dom.LlDomSourceType.Manual;

                reportParamFrom.Source.ContentsType = reportParamTo.Source.ContentsType = Dom.LlDomSourceContentsType.Numeric;

                reportParamFrom.AllowNull = reportParamTo.AllowNull = false.ToString();

                return $"({fieldName} >= {reportParamFrom.Identifier} .and. {fieldName} <= {reportParamTo.Identifier})";
            }
            else if (filter.InputType == ObjectModel.FilterInputTypes.Manual)
            {
                var reportParam = new Dom.ReportParameter(reportParamList);
                reportParam.Identifier = "@param" + reportParamList.Count.ToString();
                reportParam.Prompt = TextToFormula(filter.Caption);

                reportParam.Source.SourceType = Dom.LlDomSourceType.Manual;
                reportParam.Source.ContentsType = Dom.LlDomSourceContentsType.Numeric;
                reportParam.AllowNull = filter.AllowNullValue.ToString();

                return GetComparisonWithNullHandling(fieldName, reportParam, filter);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Maps an alignment to the code string used for drawing objects. These codes differ from
        /// the enum numbers that GetLlAlignment returns, and any alignment not listed gets the same
        /// code as Center.
        /// </summary>
        internal string GetLlDrawingAlignment(ObjectModel.ParagraphAlignment alignment)
        {
            switch (alignment)
            {
                case ObjectModel.ParagraphAlignment.Left:
                    return "6";
                case ObjectModel.ParagraphAlignment.Center:
                    return "0";
                case ObjectModel.ParagraphAlignment.Right:
                    return "7";
                case ObjectModel.ParagraphAlignment.Full:
                    return "1";
                default:
                    return "0";
            }
        }

        /// <summary>
        /// Creates a report parameter from a report designer autofilter
        /// </summary>
        public string CreateReportParameter(ObjectModel.AutoFilterDefinition filter, Dom.CollectionReportParameters reportParamList)
        {
            // Fully qualified field name used in every condition; Table "Orders" and Column
            // "Freight" give "Orders.Freight".
            string fieldName = filter.Table + '.' + filter.Column;

            // Dispatches on the runtime type. The returned string is a condition over fieldName
            // and the identifiers of the parameters just built for reportParamList.
            if (filter is ObjectModel.DateTimeFilterDefinition)
            {
                return CreateDateTimeFilters((ObjectModel.DateTimeFilterDefinition)filter, fieldName, reportParamList);
            }
            else if (filter is ObjectModel.StringFilterDefinition)
            {
                return CreateStringFilter((ObjectModel.StringFilterDefinition)filter, fieldName, reportParamList);
            }
            else if (filter is ObjectModel.NumericFilterDefinition)
            {
                return CreateNumericFilter((ObjectModel.NumericFilterDefinition)filter, fieldName, reportParamList);
            }
            else if (filter is ObjectModel.BooleanFilterDefinition)
            {
                // Boolean filters use a checkbox parameter, and their condition comes from
                // GetComparisonWithNullHandling.
                var reportParam = new Dom.ReportParameter(reportParamList)
                {
                    Identifier = "@param" + reportParamList.Count.ToString(),
                    Prompt = TextToFormula(filter.Caption),
                    ControlType = Dom.LlDomControlType.Checkbox
                };

                reportParam.Source.ContentsType = Dom.LlDomSourceContentsType.Boolean;
                reportParam.AllowNull = filter.AllowNullValue.ToString();
                return GetComparisonWithNullHandling(fieldName, reportParam, filter);
            }
            else
            {
                // Unknown filter types fail with the type's name in the message.
                throw new NotImplementedException("Cannot create report parameter for unknown AutoFilterType: " + filter.GetType().Name);
            }
        }

        /// <summary>
        /// If null is allowed in the value property simple comparison fails so null checks are added
        /// </summary>
        private string GetComparisonWithNullHandling(string fieldName, Dom.ReportParameter param, ObjectModel.AutoFilterDefinition filter)
        {
            // Plain equality is used when null is not allowed, or when multiple values are
            // allowed; the latter is detected by comparing AllowMultipleValues with the string
            // "True".
            if (!filter.AllowNullValue || param.AllowMultipleValues == true.ToString())
            {
                return String.Format("({0} = {1})", fieldName, param.Identifier);
            }
            else
            {
                // For a manually typed string, an empty entry is treated as matching a null field.
                // For "Customers.Region" and "@param2" the result is (Customers.Region = @param2
                // OR (LEN(@param2) = 0 AND IsNull(Customers.Region))).
                if (param.Source.ContentsType == Dom.LlDomSourceContentsType.String && param.Source.SourceType == Dom.LlDomSourceType.Manual)
                {
                    return String.Format("({0} = {1} OR (LEN({1}) = 0 AND IsNull({0})))", fieldName, param.Identifier);
                }
                else
                {
                    // In every other nullable case, a null field matches only when the parameter
                    // itself is null.
                    return String.Format("({0} = {1} OR (IsNull({0}) AND IsNull({1})))", fieldName, param.Identifier);
                }
            }
        }

        /// <summary>
        /// Transform a relational table path from the report designer model to a valid table path for list&amp;label
        /// </summary>
        /// <param name="sourceTablePath">The path to transform. Example: "Customers;Customers(CustomerID = Orders.CustomerID);Orders;Orders(OrderID = [Order_Details].OrderID)"</param>
        /// <param name="dbStructure">The db reflection based on an IDataReader</param>
        /// <returns>Example output: "Customers;Customers(CustomerID = Orders.CustomerID);Orders;Orders(OrderID = Order Details.OrderID)"</returns>
        public string ConvertTablePathToPhysicalTableNames(string sourceTablePath, ObjectModel.DbStructure dbStructure)
        {
            // The first element is the root table and is left as it is. In each later element the
            // part before "(" is the logical table name; without "(" the whole element is the name.
            String[] pathElems = sourceTablePath.Split(';');

            // Each later element keeps its text from "(" onward, and only its leading logical name
            // is replaced. "Orders(OrderID = ...)" has "(" at index 6, so "Orders" is looked up
            // and the physical name takes its place.
            for (int i = 1; i < pathElems.Length; i++)
            {
                int parenIndex = pathElems[i].IndexOf('(');
                string logTableName = parenIndex < 0 ? pathElems[i] : pathElems[i].Substring(0, parenIndex);
                string physTableName = dbStructure.GetPhysicalTableName(logTableName);
                pathElems[i] = physTableName + pathElems[i].Substring(logTableName.Length);
            }
            // An empty or single-element path comes back as it was, because the loop starts at the
            // second element.
            return String.Join(";", pathElems);
        }
    }
}

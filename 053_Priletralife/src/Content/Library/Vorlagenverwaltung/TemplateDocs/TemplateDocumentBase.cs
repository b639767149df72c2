/*
 * Provides the shared base for template documents, whose subclasses supply loading, saving and UI
 * handling, and combines a template element's incoming value with the value already in the
 * document. The element's process mode picks the path. Boolean modes map yes/no words to bools and
 * render the result in the incoming word's wording and casing. Number modes parse both values as
 * decimals in the current culture and format the result like the original text. Any other mode is
 * handled as string replace, append or prepend. Display conditions are evaluated as spreadsheet
 * formulas on one workbook per instance, cached with a sliding expiration and disposed when
 * evicted.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Spreadsheet;
using Microsoft.Extensions.Caching.Memory;
using Raldero.Infrastructure.Extensions;
using Priletra.life.Content.Library.Templates;

namespace Priletra.life.Content.Library.Vorlagenverwaltung.TemplateDocs
{
    /// <summary>
    /// Base implementation for template documents.
    /// This class defines the public interface and provides some base functionality.
    /// All concrete template document classes must inherit from this class
    /// </summary>
    public abstract class TemplateDocumentBase : ITemplateDocument
    {

        #region Instance attributes

        internal readonly bool ServerMode;

        internal readonly TemplateViewModel TemplateItem;

        internal readonly TemplateManagerPageViewModel PageVm;
        internal UIElement UiControl;

        /// <summary>
        /// Mode groups filled by the constructor. ProcessContent checks membership here to choose
        /// bool, then number handling. A mode found in none of the groups falls through to the
        /// string overload.
        /// </summary>
        private readonly ContentProcessMode[] NumberProcessModes;

        private readonly ContentProcessMode[] StringProcessModes;

        private readonly ContentProcessMode[] BoolProcessModes;

        /// <summary>
        /// The cached workbook is evicted after five minutes without access, and the eviction
        /// callback disposes it. Each cache hit in TryGetValue renews the timer.
        /// </summary>
        private static readonly TimeSpan TempWorkbookSlidingExpiration = TimeSpan.FromMinutes(5);

        private const string TempWorkbookCacheKey = "WordTemplateDocument.TempWorkbook";

        /// <summary>
        /// Guards the workbook cache and formula evaluation. GetConditionResult holds it while
        /// calling GetOrCreateTempWorkbook, which enters it again on the same thread.
        /// </summary>
        private readonly Lock _tempWorkbookLock = new();

        /// <summary>
        /// Each document instance has its own cache, so two documents never share a workbook.
        /// </summary>
        private readonly MemoryCache _tempWorkbookCache = new MemoryCache(new MemoryCacheOptions());

        #endregion
        #region Constructor

        protected TemplateDocumentBase(bool serverMode, TemplateViewModel templateItem, TemplateManagerPageViewModel pageVm)
        {
            ServerMode = serverMode;
            TemplateItem = templateItem;
            PageVm = pageVm;
            NumberProcessModes = [ContentProcessMode.Add, ContentProcessMode.Substract, ContentProcessMode.Multiply, ContentProcessMode.Divide];
            StringProcessModes = [ContentProcessMode.Replace, ContentProcessMode.Append, ContentProcessMode.Prepend];
            BoolProcessModes = [ContentProcessMode.And, ContentProcessMode.Or, ContentProcessMode.Not];
        }

        #endregion

        #region Instance methods

        public abstract void Initialize();

        /// <summary>
        /// Opens the file read-only with FileShare.ReadWrite, so a file another process has open
        /// for writing can still be read. The stream is disposed as soon as the stream overload
        /// returns, so that overload must finish reading before it returns.
        /// </summary>
        public virtual void LoadDocument(string FileName)
        {
            using FileStream stream=new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            LoadDocument(stream);
        }

        public abstract void LoadDocument(Stream DataStream);

        public abstract void SaveDocument(Stream DataStream, string SaveFormat);

        public abstract void SaveDocument(string fileName);

        public abstract void UnloadDocument();

        public abstract void SetUiControl(UIElement element);

        public abstract void TrySelectContentElement(UIElement element, bool isDelegated);

        public abstract void ResetDocumentSource();

        public abstract Task UpdateDataPreview(ITemplateDataSettings settings);
        public abstract Task ProcessUnsupportedElements(Raldero.Tokens.Tokenizer Tokenizer, TemplateContentViewModel[] Elements);

        public virtual void FixContentTypes()
        {
        }
        public DateTime LastReferenceDate { get; set; }


        public abstract void ProcessDocumentProperties(PriletraLifeConfiguration Config);

        public abstract bool CheckForUnsupportedControls();

        public abstract void ScrollFieldIntoView(TemplateContentViewModel reference);

        public abstract void SelectSheetOrPage(string reference);

        public abstract string GetFileFormatExtension();

        public abstract bool HasDocumentUi { get; }

        protected internal bool IsNumberProcessMode(TemplateContentViewModel contentItem)
        {
            return this.NumberProcessModes.Contains(contentItem.ProcessMode);
        }

        protected internal bool IsBoolProcessMode(TemplateContentViewModel contentItem)
        {
            return this.BoolProcessModes.Contains(contentItem.ProcessMode);
        }

        protected internal bool IsStringProcessMode(TemplateContentViewModel contentItem)
        {
            return this.StringProcessModes.Contains(contentItem.ProcessMode);
        }

        /// <summary>
        /// Bool modes are checked before number modes. Any other mode uses the string overload with
        /// ContentResolved as the new value.
        /// </summary>
        public string ProcessContent(TemplateContentViewModel ci, string CurrentValue)
        {
            // compare value if current mode is bool based
            if (IsBoolProcessMode(ci))
            {
                return ProcessBoolContent(ci, CurrentValue);
            }

            // compare value if current mode is number based
            if (IsNumberProcessMode(ci))
            {
                return ProcessNumberContent(ci, CurrentValue);
            }

            return ProcessContent(ci, CurrentValue, ci.ContentResolved);
        }

        private string ProcessNumberContent(TemplateContentViewModel ci, string CurrentValue)
        {
            var culture = CultureInfo.CurrentCulture;
            var numberFormat = culture.NumberFormat;

            var styles = NumberStyles.AllowLeadingWhite
                       | NumberStyles.AllowTrailingWhite
                       | NumberStyles.AllowLeadingSign
                       | NumberStyles.AllowTrailingSign
                       | NumberStyles.AllowDecimalPoint
                       | NumberStyles.AllowThousands
                       | NumberStyles.AllowCurrencySymbol;

            // A failed parse leaves the value at zero. Blank incoming text with Add therefore
            // returns the current value unchanged. An unparsable divisor throws
            // DivideByZeroException.
            decimal.TryParse(ci.ContentResolved, styles, culture, out decimal newValue);
            decimal.TryParse(CurrentValue, styles, culture, out decimal currentValue);

            var result = ProcessContent(ci, currentValue, newValue);

            // The result is formatted after this sample: the incoming text, else the current
            // value, else the new value with two decimals.
            var original = ci.ContentResolved?.Trim() ?? string.Empty;
            if (string.IsNullOrWhiteSpace(original))
                original = CurrentValue;

            if (string.IsNullOrWhiteSpace(original))
                original = $"{newValue:F2}";

            // Currency is detected by the culture's symbol or a literal "EUR". In either case the
            // output uses the C format, which prints the culture's own symbol.
            bool isCurrency = original.Contains(numberFormat.CurrencySymbol, StringComparison.Ordinal)
                           || original.Contains("EUR", StringComparison.OrdinalIgnoreCase);

            var numberPart = original
                .Replace(numberFormat.CurrencySymbol, string.Empty, StringComparison.Ordinal)
                .Replace("EUR", string.Empty, StringComparison.OrdinalIgnoreCase)
                .Trim();

            // Decimals are counted after the last separator. In de-DE, "1.234,50" has its comma at
            // index 5 of 8 characters, so 8 − 5 − 1 = 2. The dot there sets usesGrouping, so the
            // format is N2. A result of 1244.5 then prints as "1.244,50".
            int decimalSeparatorIndex = numberPart.LastIndexOf(numberFormat.NumberDecimalSeparator, StringComparison.Ordinal);
            int originalDecimals = decimalSeparatorIndex >= 0
                ? numberPart.Length - decimalSeparatorIndex - numberFormat.NumberDecimalSeparator.Length
                : 0;

            // The result's own precision is capped at four digits. With sample "10", dividing 10
            // by 3 gives 4 required decimals, F4, and "3,3333" in de-DE. A longer original still
            // widens the output.
            int requiredDecimals = GetRequiredDecimalDigits(result, 4);
            int decimals = Math.Max(originalDecimals, requiredDecimals);

            bool usesGrouping = !string.IsNullOrEmpty(numberFormat.NumberGroupSeparator)
                             && numberPart.Contains(numberFormat.NumberGroupSeparator, StringComparison.Ordinal);

            string format = isCurrency
                ? $"C{decimals}"
                : decimals > 0
                    ? (usesGrouping ? $"N{decimals}" : $"F{decimals}")
                    : (usesGrouping ? "N0" : "F0");

            return result.ToString(format, culture);
        }

        /// <summary>
        /// Multiplies the absolute value by ten until it has no fraction and counts the steps. For
        /// 1.25: 1.25, then 12.5, then 125, giving 2. Values that never become integral return
        /// maxDigits.
        /// </summary>
        private static int GetRequiredDecimalDigits(decimal value, int maxDigits = 28)
        {
            value = Math.Abs(value);

            for (int digits = 0; digits <= maxDigits; digits++)
            {
                if (value == decimal.Truncate(value))
                    return digits;

                value *= 10m;
            }

            return maxDigits;
        }

        /// <summary>
        /// Output words follow the incoming value's word family and casing, so "Falsch" yields
        /// "Wahr" or "Falsch". Unlisted inputs, including "true", produce "ja" or "nein". For
        /// example, incoming "Falsch" and current "wahr" with Or give false | true, which returns
        /// "Wahr".
        /// </summary>
        private string ProcessBoolContent(TemplateContentViewModel ci, string CurrentValue)
        {
            var contentMapping = ci.ContentResolved switch
            {
                "ja" or "nein" => "ja",
                "Ja" or "Nein" => "Ja",
                "JA" or "NEIN" => "JA",
                "wahr" or "falsch" => "wahr",
                "Wahr" or "Falsch" => "Wahr",
                "WAHR" or "FALSCH" => "WAHR",
                "aktiviert" or "deaktiviert" => "aktiviert",
                "Aktiviert" or "Deaktiviert" => "Aktiviert",
                "AKTIVIERT" or "DEAKTIVIERT" => "AKTIVIERT",
                _ => "ja",
            };

            var trueValue = contentMapping;

            var falseValue = ci.ContentResolved switch
            {
                "ja" or "nein" => "nein",
                "Ja" or "Nein" => "Nein",
                "JA" or "NEIN" => "NEIN",
                "wahr" or "falsch" => "falsch",
                "Wahr" or "Falsch" => "Falsch",
                "WAHR" or "FALSCH" => "FALSCH",
                "aktiviert" or "deaktiviert" => "deaktiviert",
                "Aktiviert" or "Deaktiviert" => "Deaktiviert",
                "AKTIVIERT" or "DEAKTIVIERT" => "DEAKTIVIERT",
                _ => "nein",
            };


            // Matching is case-insensitive through ToLower, and a null value counts as false. The
            // truthy words differ from the output pairs: "ausgewählt" and "true" are read as true,
            // but the output uses the mapped pair.
            var contentValue = ci.ContentResolved?.ToLower() switch
            {
                "ja" or
                "true" or
                "wahr" or
                "ausgewählt" or
                "aktiviert" => true,
                _ => false
            };

            var currentContentValue = CurrentValue?.ToLower() switch
            {
                "ja" or
                "true" or
                "wahr" or
                "ausgewählt" or
                "aktiviert" => true,
                _ => false
            };


            if (ProcessContent(ci, currentContentValue, contentValue))
            {
                return trueValue;
            }

            return falseValue;
        }

        /// <summary>
        /// For a non-bool mode, only the parsed incoming value is returned and currentValue is
        /// ignored.
        /// </summary>
        public bool ProcessContent(TemplateContentViewModel ci, bool currentValue)
        {
            var newValue = ci.ContentResolved.ToLower() switch
            {
                "ja" or
                "true" or
                "wahr" or
                "ausgewählt" or
                "aktiviert" => true,
                _ => false
            };

            return IsBoolProcessMode(ci) ? ProcessContent(ci, currentValue, newValue) : newValue;
        }

        private string ProcessContent(TemplateContentViewModel contentItem, string currentValue, string newValue)
        {
            // Literal backslash sequences in the separator and the current value become real CR,
            // LF and tab characters. For example, the separator "\n" written as two characters
            // becomes a line break. The new value is left as given.
            var separator = contentItem.ProcessSeparator.Replace("\\r", "\r").Replace("\\n", "\n").Replace("\\t", "\t");
            var current = currentValue?.Replace("\\r", "\r").Replace("\\n", "\n").Replace("\\t", "\t");

            return contentItem.ProcessMode switch
            {
                ContentProcessMode.Replace => newValue,
                ContentProcessMode.Append => new string[] { current, newValue }.ConcatString(separator),
                ContentProcessMode.Prepend => new string[] { newValue, current }.ConcatString(separator),
                _ => newValue
            };
        }

        /// <summary>
        /// Not negates only the incoming value and ignores the current one.
        /// </summary>
        private bool ProcessContent(TemplateContentViewModel contentItem, bool currentValue, bool newValue) => contentItem.ProcessMode switch
        {
            ContentProcessMode.And => currentValue & newValue,
            ContentProcessMode.Or => currentValue | newValue,
            ContentProcessMode.Not => !newValue,
            _ => newValue,
        };

        /// <summary>
        /// A zero divisor throws instead of producing a value. Zero also comes from unparsable
        /// incoming text.
        /// </summary>
        private decimal ProcessContent(TemplateContentViewModel contentItem, decimal currentValue, decimal newValue) => contentItem.ProcessMode switch
        {
            ContentProcessMode.Add => currentValue + newValue,
            ContentProcessMode.Substract => currentValue - newValue,
            ContentProcessMode.Multiply => currentValue * newValue,
            ContentProcessMode.Divide => newValue != 0 ? currentValue / newValue : throw new DivideByZeroException(),
            _ => newValue,
        };

        /// <summary>
        /// Returns the cached workbook if present. Otherwise it creates one and registers it with
        /// the sliding expiration and a disposing eviction callback. Lookup and creation run under
        /// the lock, so concurrent callers get one instance.
        /// </summary>
        private Workbook GetOrCreateTempWorkbook()
        {
            using var _ = _tempWorkbookLock.EnterScope();

            if (_tempWorkbookCache.TryGetValue(TempWorkbookCacheKey, out Workbook inst))
            {
                return inst;
            }

            inst = new Workbook();
            _tempWorkbookCache.Set(TempWorkbookCacheKey, inst, new MemoryCacheEntryOptions
            {
                SlidingExpiration = TempWorkbookSlidingExpiration,
                PostEvictionCallbacks =
                {
                    new PostEvictionCallbackRegistration
                    {
                        EvictionCallback = (_, value, _, _) =>
                        {
                            if (value is Workbook workbook)
                                workbook.Dispose();
                        }
                    }
                }
            });

            return inst;
        }

        /// <summary>
        /// The null entry makes a null resolved formula count as true, because null?.ToLower() is
        /// null.
        /// </summary>
        private readonly string[] conditionTrueValues = [null, "ja", "true", "wahr", "aktiviert", "sichtbar"];

        /// <summary>
        /// Checks run in order: no formula, a truthy word or null, then whitespace each return
        /// true. Only the remaining text is evaluated as a spreadsheet formula. Its BooleanValue is
        /// the result.
        /// </summary>
        internal bool GetConditionResult(TemplateContentViewModel ci)
        {
            if (!ci.HasConditionFormula)
            {
                return true;
            }

            if (conditionTrueValues.Contains(ci.ConditionFormulaResolved?.ToLower()))
            {
                return true;
            }

            if (String.IsNullOrWhiteSpace(ci.ConditionFormulaResolved))
            {
                return true;
            }

            // The lock stays held for the whole evaluation, so two threads never evaluate on the
            // shared workbook at once.
            using var _ = _tempWorkbookLock.EnterScope();
            var workbook = GetOrCreateTempWorkbook();

            try
            {
                // An ArgumentException from the formula engine is rethrown with a German message.
                // The message names the field by PdfReference, or by WordReference when that is
                // null, and keeps the original as the inner exception.
                return workbook.FormulaEngine.Evaluate(ci.ConditionFormulaResolved).BooleanValue;
            }
            catch (ArgumentException e)
            {
                // Wird ein Fehler in der Formel gefunden, erstelle ne schöne Nachricht
                throw new Exception("Die Formel in der Darstellungsbedingung des Inhaltselements für das Feld " + (ci.PdfReference ?? ci.WordReference) + " ist fehlerhaft.", e);
            }
        }

        #endregion
    }
}

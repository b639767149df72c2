/*
 * Wraps plain values and a person's vocational records as tokens whose properties and GetValue
 * overloads turn them into formatted strings. TextToken cuts its text by counts, ranges or a
 * regular expression. ZahlToken<T> formats a nullable value with a fallback. ZeitraumToken splits
 * one format argument between the DatumToken values of its start and end. BerufAusbildungToken and
 * BerufPraktikaToken load a person's records through a data context from the Tokenizer, keep one
 * chosen record and expose its fields as new child tokens on each property read. AufträgeToken,
 * KontaktToken and AnsprechpartnerToken children are loaded synchronously when read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.ComponentModel;
using Priletra.life.data.Persistence.Interfaces;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using System.Text.RegularExpressions;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.types;
using System.Runtime.CompilerServices;
using Priletra.life.data.Interfaces;
using System.Globalization;
using NLog;
using System.Data;
using Priletra.life.data;
using System.Collections.Concurrent;
using System.Resources;
using System.Xml.Serialization;
using System.Windows;
using Raldero.Types.Attributes;

namespace Raldero.Tokens.TokenModel
{
    /// <summary>
    /// Holds an immutable string. GetValue is the only member that reshapes it; ToString and
    /// GetListItemDisplayText return it unchanged, with null shown as an empty string.
    /// </summary>
    [DataType("Text", typeof(string))]
    [Description("Dieser Datentyp enthält einfachen Text.\r\nAls optionale Parameter können eine Textbegrenzung und eine abgeschnitten-Visualisierung angegeben werden.\r\nEinsatz: .Eigenschaft(Anzahl Zeichen; [Abgeschnitten-Visualisierung])\r\nz.B. #Tn.Nr(BA-Nr)(4; \"...\") => 123D...\r\nWenn die Anzahl der Zeichen kleiner als Null ist, werden die letzten Zeichen ausgegeben:\r\nz.B. #Tn.Nr(BA-Nr)(-6;\"...\") => ...123456\r\nBereichsoperationen wie 2..6 oder 2..^2 sind ebenfalls zulässig.")]
    public class TextToken : PrimitiveTokenBase, IStringParameter2<string>, IStringParameter0, ISupportsListToken
    {
        [DontShowInReport]
        public override string PrimaryTokenname { get { return "Text"; } }
        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; }
        [DontShowInReport]
        public override bool SupportsLoadData => false;
        [DontShowInReport]
        public override Type PropertyType => typeof(string);
        public override object GetPropertyValue()
            => this.Text;

        [DontShowInReport]
        public static readonly TextToken Empty = new TextToken(string.Empty);


        /// <summary>
        /// Groups: "min" is an optional "^" plus digits, or the word "min"; "op" is ".."; "max" is
        /// "^" or "-" plus digits, or "max". Whitespace around the parts is allowed. The digits may
        /// be empty, so an empty or blank Param1 also matches. Matching is case-sensitive, so "MIN"
        /// fails and ends in the final exception.
        /// </summary>
        private static string defaultRegexPattern = @"^\s*(?<min>(\^?\d*|min))\s*((?<op>\.\.)?\s*(?<max>((\^|-)?\d*|max))|)\s*$";
        /// <summary>
        /// A Param1 of the form "reg:&lt;pattern&gt;", with the prefix matched case-insensitively,
        /// switches GetValue to regular-expression extraction.
        /// </summary>
        private static string checkRegeExPattern = @"^\s*reg\:(?<regex>.*)$";


        public TextToken() { }
        public TextToken(string Text) { this.Text = Text; }

        /// <summary>
        /// Both static patterns are built lazily on the first GetValue call that needs them and
        /// then reused by every instance.
        /// </summary>
        static Regex checkRegex;
        static Regex defaultRegex;



        /// <summary>
        /// Never reassigned after construction; null and empty both make GetValue and ToString
        /// return an empty string.
        /// </summary>
        internal string Text { get; }
        /// <summary>
        /// Text begrenzen
        /// </summary>
        /// <param name="Param1">Anzahl Zeichen (0 bedeutet: gesamte Zeichenkette; 4 ist das Beispiel für die ersten vier Zeichen; -4 ist das Beispiel für die letzten vier Zeichen; 2..6 ist das Beispiel für das 2. bis 6. Zeichen [ab dem 1.])</param>
        /// <param name="Param2">Abgeschnitten-Visualisierung</param>
        /// <returns></returns>
        public string GetValue(string? Param1, string? Param2)
        {
            // Empty text returns before any parsing, so even a malformed Param1 raises no
            // exception here.
            if (string.IsNullOrEmpty(Text))
            {
                return string.Empty;
            }
            // With no Param1 the text is returned whole and Param2 is ignored.
            if (Param1 == null)
            {
                return Text;
            }
            if (checkRegex == null)
            {
                checkRegex = new Regex(checkRegeExPattern, RegexOptions.IgnoreCase);
            }
            // The regex branch is checked first, so a "reg:" prefix takes precedence over the
            // range syntax.
            var match = checkRegex.Match(Param1);
            if (match.Success)
            {
                if (match.Groups["regex"].Success)
                {
                    var reg = match.Groups["regex"].Value;
                    // The pattern comes from the template and is built anew on each call. It
                    // matches case-insensitively, and a match running longer than three seconds
                    // throws RegexMatchTimeoutException. An invalid pattern throws
                    // ArgumentException here.
                    Regex reg1 = new Regex(reg, RegexOptions.IgnoreCase, TimeSpan.FromSeconds(3));
                    var match1 = reg1.Match(Text);
                    if (match1.Success)
                    {
                        // Here Param2 names a capture group instead of a truncation marker. Text
                        // "AB-1234" with Param1 "reg:(?<nr>\d+)" and Param2 "nr" returns "1234";
                        // without Param2 the whole match, also "1234", is returned.
                        if (!string.IsNullOrWhiteSpace(Param2))
                        {
                            if (match1.Groups.ContainsKey(Param2))
                            {
                                return match1.Groups[Param2].Value;
                            }
                            else
                            {
                                throw new Exception("Gruppe " + Param2 + " existiert nicht.");
                            }
                        }
                        else
                        {
                            return match1.Groups[0].Value;
                        }

                    }
                    else
                    {
                        // A pattern that finds nothing is treated as an error, not as an empty
                        // result.
                        throw new Exception("Der Ausdruck ist ungültig.");
                    }
                }
                else
                {
                    throw new Exception("Regex nicht ermittelbar.");
                }
            }
            if (defaultRegex == null)
            {
                defaultRegex = new Regex(defaultRegexPattern);
            }
            // "2..^2" gives min "2", op ".." and max "^2". "4" fills only min with "4". "-6" fills
            // only max with "-6", because the min group cannot take a minus sign.
            var match2 = defaultRegex.Match(Param1);
            if (match2.Success)
            {
                var to = match2.Groups["max"].Value;
                var from = match2.Groups["min"].Value;
                var op = match2.Groups["op"].Value;
                bool hasFrom = !string.IsNullOrEmpty(from);
                bool hasTo = !string.IsNullOrEmpty(to);

                // Positions are 1-based. "^" marks a position counted back from the end and is
                // stripped before int.Parse.
                bool beginFromEnd = hasFrom && from.StartsWith("^");
                int startPos = !hasFrom || string.CompareOrdinal(from, "min") == 0 ? 0 : int.Parse(from.TrimStart('^'));

                bool isRange = op == "..";

                bool endFromEnd = hasTo && to.StartsWith("^");
                // "max" takes the UTF-16 length of Text here. In the plain forward case, the later
                // Math.Min against the element count keeps the slice within the text.
                int endPos = !hasTo || string.CompareOrdinal(to, "max") == 0 ? Text.Length : int.Parse(to.TrimStart('^'));

                // Slicing works on text elements, not chars. A surrogate pair or a letter with a
                // combining mark counts as one position and is never cut apart.
                var enumerator = StringInfo.GetTextElementEnumerator(Text);
                List<string> chars = new List<string>();
                while (enumerator.MoveNext())
                {
                    var c = enumerator.GetTextElement();
                    chars.Add(c);
                }

                // startToken is the 0-based index into chars, and lenToken is the element count
                // handed to GetRange.
                int startToken = 0, lenToken = 0;
                int len = chars.Count;
                // If the "min" group is missing, empty or zero, the slice starts at the first element,
                // which is position 1 here, not 0.
                if (!hasFrom || (!beginFromEnd && startPos == 0))
                {
                    startPos = 1;
                }
                if (!hasTo)
                {
                    endPos = len;
                }
                // Without "..", a positive value in the "min" group is the number of leading
                // elements; "0", "min" and "^n" run to the end of the text.
                if (!isRange)
                {
                    if (hasFrom)
                    {
                        endPos = len;
                        if (int.TryParse(from, out int count) && count > 0)
                        {
                            startPos = 1;
                            endPos = count;
                        }
                    }
                    // A single negative value such as "-6" has no "min" part, so it ends up in the
                    // "max" group. It is turned into the last n elements: with "ABCDEFGH",
                    // startPos = 8 - 6 + 1 = 3 and endPos = 8, so the output is "...CDEFGH". A
                    // shorter text is returned whole.
                    if (hasTo && endPos < 0)
                    {
                        startPos = Math.Max(len + endPos + 1, 1);
                        endPos = len;
                    }
                }
                // Forward range: "2..6" on "ABCDEFGH" gives startToken 1 and lenToken min(7, 5) =
                // 5, so "BCDEF". An end past the text is cut to the remaining length.
                if (!endFromEnd && !beginFromEnd)
                {
                    startToken = (startPos - 1);
                    lenToken = Math.Min(len - startToken, endPos - startPos + 1);
                }
                // End counted back: "2..^2" on "ABCDEFGH" gives startToken 1 and lenToken max(8 -
                // 2 - 2 + 1, 0) = 5, so "BCDEF" with the last two elements dropped. A negative
                // length is clamped to 0.
                if (endFromEnd && !beginFromEnd)
                {
                    startToken = (startPos - 1);
                    lenToken = Math.Max(len - endPos - startPos + 1, 0);
                }
                if (beginFromEnd)
                {
                    // "^5..^2" on "ABCDEFGH" gives startToken max(8 - 5, 0) = 3 and lenToken max(5
                    // - 2, 0) = 3, so "DEF".
                    if (endFromEnd)
                    {
                        startToken = Math.Max(len - startPos, 0);
                        lenToken = Math.Max(startPos - endPos, 0);
                    }
                    else
                    {
                        // A lone "^3" keeps endPos at the length, 8. That gives startToken min(8,
                        // 5) = 5 and lenToken max(5, 8) - 5 = 3, the last three elements "FGH".
                        startToken = Math.Min(endPos, len - startPos);
                        lenToken = Math.Max(len - startPos, endPos) - startToken;
                    }
                }

                // Param2 goes in front when elements were skipped at the start and behind when
                // elements remain after the slice; a null Param2 adds nothing. "4" with "..." on
                // "123DEF" yields "123D...".
                return (startToken > 0 ? Param2 : string.Empty) + string.Join("", chars.GetRange(startToken, lenToken)) + ((startToken + lenToken) < len ? Param2 : string.Empty);
            }
            // Reached when Param1 fits neither syntax, for example "abc" or "1..2..3".
            throw new Exception("Parameter 1 fehlerhaft.");
        }

        public override string ToString()
        {
            if (string.IsNullOrEmpty(Text))
                return string.Empty;

            return Text;
        }

        public string GetListItemDisplayText()
        {
            return this.ToString();
        }

        /// <summary>
        /// Text tokens receive their value at construction and cannot be loaded by key, in line
        /// with SupportsLoadData being false.
        /// </summary>
        public override Task LoadData(object PrimaryKey)
        {
            throw new NotSupportedException();
        }
    }



    /// <summary>
    /// Wraps a nullable value of a struct type T. The format string given at construction is used
    /// whenever GetValue receives a null format.
    /// </summary>
    [DataType("Zahl", typeof(double))]
    [Description("Es wird eine einfache Zahl ausgegeben. Als Parameter können eine Formatierungsoption und ein Standardwert angegeben werden.\nEinsatz: #Tn.Alter => 23; #Tn.Alter(D3) => 023")]
    public class ZahlToken<T> : PrimitiveTokenBase, IStringParameter2<string>, IStringParameter0, ISupportsListToken where T : struct
    {
        /// <summary>
        /// Null when either of the first two constructors is used; GetValue then falls back to the
        /// value's plain ToString.
        /// </summary>
        private string DefaultFormatString;

        [DontShowInReport]
        public override string PrimaryTokenname { get { return "Zahl"; } }
        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; }
        [DontShowInReport]
        public override Type PropertyType => typeof(T);
        /// <summary>
        /// Returns the nullable value boxed, so a missing Number yields null.
        /// </summary>
        public override object GetPropertyValue()
            => Number;

        [DontShowInReport]
        public override bool SupportsLoadData => false;

        [DontShowInReport]
        [IgnoreProperties(false)]
        [DirectoryVisibility(false, false)]
        public T? Number { get; }
        public override Task LoadData(object ID)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Die Zahl ausgeben.
        /// </summary>
        /// <param name="Format">Format als String für die Zahl-Ausgabe</param>
        /// <param name="DefaultValue">String-Wert, wenn keine Zahl hinterlegt ist.</param>
        /// <returns></returns>
        public string GetValue(string Format, string DefaultValue)
        {
            // Starts at default(T), for example 0 for int. That is what gets printed when Number
            // is null and DefaultValue is missing or does not parse as a decimal in the current
            // culture.
            T number = default;

            try
            {
                if (Format == null)
                    Format = this.DefaultFormatString;
                number = Number ?? default;

                if (Number == null)
                {
                    // DefaultValue is parsed as a decimal under the current culture and converted
                    // to T. With T int, Number null, DefaultValue "7" and Format "D3", the result
                    // is "007". DefaultValue is only ever used as a number, never returned as
                    // text.
                    if (decimal.TryParse(DefaultValue, NumberFormatInfo.CurrentInfo, out decimal defaultdecimalNR))
                    {
                        number = (T)Convert.ChangeType(defaultdecimalNR, typeof(T))!;
                    }
                }

                if (Format == null)
                {
                    return number.ToString();
                }
                else
                {
                    // IFormattable applies Format under the current culture, so a format like "N2"
                    // uses that culture's separators.
                    if (number is IFormattable numberFormattable)
                    {
                        return numberFormattable.ToString(Format, CultureInfo.CurrentCulture);
                    }
                    else
                    {
                        // Fallback for a T that is not IFormattable; string.Format also uses the
                        // current culture here.
                        return string.Format("{0:" + Format + "}", number);
                    }
                }

            }
            catch (Exception ex)
            {
                // Any failure, such as an invalid format string or a DefaultValue that does not
                // fit T, is written to the console. The raw number is then returned unformatted,
                // or default(T) when Number is null.
                System.Console.WriteLine(ex);
                return Number.GetValueOrDefault().ToString();
            }
        }

        public ZahlToken() { }
        public ZahlToken(T? number) { Number = number; }
        /// <summary>
        /// Stores the format used by ToString and whenever GetValue gets a null format.
        /// </summary>
        public ZahlToken(T? number, string DefaultFormatString)
            : this(number)
        {
            this.DefaultFormatString = DefaultFormatString;
        }

        public override string ToString()
        {
            // No DefaultValue is passed, so a null Number prints default(T) in the default format.
            return GetValue(DefaultFormatString, null);
        }
        public string GetListItemDisplayText()
        {
            return this.ToString();
        }
    }

    /// <summary>
    /// Wraps a ZeitraumType together with the format its start and end dates use when none is
    /// given. When a Tokenizer is present, it is handed on to the DatumToken children.
    /// </summary>
    [DataType("Zeitraum", "Zeiträume")]
    [Description("Ein Angabe, die aus ein Von- und einem Bis-Datum besteht. Es stehen als Parameter alle Formatierungsoptionen des Typs \"Datums-/Uhrzeitangabe\" zur Verfügung.")]
    public class ZeitraumToken : TokenBase, ISupportsListToken, IStringParameter1<string>, IStringParameter0
    {
        /// <summary>
        /// Null when the parameterless or Tokenizer-only constructor is used. GetValue then returns
        /// an empty string and ToString returns null.
        /// </summary>
        internal ZeitraumType OriginValue;
        public ZeitraumToken()
        {

        }
        /// <summary>
        /// Chains to the parameterless constructor, so no Tokenizer is set and Von and Bis use the
        /// DatumToken overload without one.
        /// </summary>
        public ZeitraumToken(ZeitraumType Zeitraum, string DefaultFormat = "d") : this()
        {
            OriginValue = Zeitraum;
            this.DefaultFormat = DefaultFormat;

        }
        public ZeitraumToken(DateTime? FromDate, DateTime? ToDate, string DefaultFormat = "d") : this(new ZeitraumType(FromDate, ToDate), DefaultFormat)
        {
        }

        public ZeitraumToken(Tokenizer Tokenizer) : base(Tokenizer)
        {
        }
        /// <summary>
        /// Tokenizer-aware variant; DefaultFormat still defaults to "d".
        /// </summary>
        public ZeitraumToken(Tokenizer Tokenizer, ZeitraumType Zeitraum, string DefaultFormat = "d") : this(Tokenizer)
        {
            OriginValue = Zeitraum;
            this.DefaultFormat = DefaultFormat;
        }
        public ZeitraumToken(Tokenizer Tokenizer, DateTime? FromDate, DateTime? ToDate, string DefaultFormat = "d") : this(Tokenizer, new ZeitraumType(FromDate, ToDate), DefaultFormat)
        {
        }


        /// <summary>
        /// Initialized to "d" so tokens built without a format argument still have one; each
        /// constructor that takes a value overwrites it.
        /// </summary>
        private string DefaultFormat = "d";

        [DontShowInReport]
        public override string PrimaryTokenname { get { return "Zeitraum"; } }
        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; }
        [DontShowInReport]
        public override bool SupportsLoadData => false;
        [DontShowInReport]
        public override bool IsRootToken => false;

        public override Task LoadData(object ID)
        {
            throw new NotSupportedException();
        }


        /// <summary>
        /// Calls the string overload with null, which returns the value's own ToString.
        /// </summary>
        public object GetValue()
        {
            return this.GetValue((string)null);
        }

        /// <summary>
        /// The argument is split at "-" and each part is trimmed. "TTMMJJJJ-MMJJJJ" formats the
        /// start with "TTMMJJJJ" and the end with "MMJJJJ"; a Param1 without "-" is used for both.
        /// Text after a second "-" is ignored, so a single format cannot itself contain "-".
        /// </summary>
        public string GetValue(string? Param1)
        {
            if (OriginValue == null)
            {
                return string.Empty;
            }
            if (Param1 == null)
            {
                return OriginValue?.ToString();
            }
            else
            {
                string[] split = Param1.Split('-');
                string p1, p2;
                p1 = split[0].Trim();
                p2 = split.Length > 1 ? split[1].Trim() : p1;
                return Von.GetValue(p1) + " - " + Bis.GetValue(p2);
            }
        }

        [Description("Das Beginndatum des Zeitraums. Bietet diverse Möglichkeiten für die Ausgabe von Datumsteilen und Formatierungen.\r\nEinsatz: .Zeitraum.Von(Format)\r\nz.B. #Tn.Zeitraum.Von(TTMMJJJJ)")]
        public DatumToken Von
        {
            // A new DatumToken is built on every read; when OriginValue is null it receives a null
            // date.
            get
            {
                if (this.Tokenizer != null)
                {
                    return new DatumToken(this.Tokenizer, OriginValue?.Von, DefaultFormat);
                }
                return new DatumToken(OriginValue?.Von, DefaultFormat);
            }
        }

        [Description("Das Enddatum des Zeitraums. Bietet diverse Möglichkeiten für die Ausgabe von Datumsteilen und Formatierungen.\r\nEinsatz: .Zeitraum.Bis(Format)\r\nz.B. #Tn.Zeitraum.Bis(TTMMJJJJ)")]
        public DatumToken Bis
        {
            get
            {
                if (this.Tokenizer != null)
                {
                    return new DatumToken(this.Tokenizer, OriginValue?.Bis, DefaultFormat);
                }
                return new DatumToken(OriginValue?.Bis, DefaultFormat);
            }
        }

        /// <summary>
        /// Pass false and true respectively to the value's ToString, the variants without and with
        /// times. A null value gives a TextToken over null, which renders empty.
        /// </summary>
        [Description("Der Zeitraum als Textausdruck ohne Uhrzeiten.")]
        public TextToken Text => new TextToken(OriginValue?.ToString(false));
        [Description("Der Zeitraum als Textausdruck mit Uhrzeiten.")]
        public TextToken TextZ => new TextToken(OriginValue?.ToString(true));


        public override string ToString()
        {
            return OriginValue?.ToString();
        }

        public string GetListItemDisplayText()
        {
            return this.ToString();
        }
    }

    /// <summary>
    /// Represents one training entry of a person. The entry is either given directly or picked from
    /// a set by GetActualEducation, and LoadData fetches it by person key.
    /// </summary>
    [DataType("Ausbildung (Schule und Beruf)", "Ausbildungen", "Ausbildung")]
    public class BerufAusbildungToken : TokenBase
    {
        internal BerufsdatenAusbildungen Data;
        /// <summary>
        /// Keys given to LoadData are person keys; the query compares them with TeilnehmerID.
        /// </summary>
        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Person;

        #region ctor
        public BerufAusbildungToken(Tokenizer Tokenizer) : base(Tokenizer)
        {
        }

        /// <summary>
        /// Reduces a set to one entry, the same way LoadData does.
        /// </summary>
        public BerufAusbildungToken(Tokenizer Tokenizer, IEnumerable<BerufsdatenAusbildungen> data) : this(Tokenizer)
        {
            this.Data = GetActualEducation(data);
        }


        public BerufAusbildungToken(Tokenizer Tokenizer, BerufsdatenAusbildungen data) : this(Tokenizer)

        {
            this.Data = data;
        }

        #endregion ctor

        [DontShowInReport]
        public override string PrimaryTokenname { get { return "BerufAusbildung"; } }

        [DontShowInReport]
        public override bool SupportsLoadData => true;
        [DontShowInReport]
        public override bool IsRootToken => false;


        #region Props
        /// <summary>
        /// Each field property wraps the current Data in a new token; with Data null, the tokens
        /// receive null.
        /// </summary>
        [Description("Beinhaltet die zuständige Kammer der Ausbildung.")]
        public TextToken Kammer
            => new TextToken(Data?.EintragungInstitut);

        [Description("Beinhaltet die Identitätsnummer der Ausbildung.", "IdentNr")]
        public TextToken Identnummer
            => new TextToken(Data?.EintragungNr);

        [Description("Beinhaltet den Ausbildungsberuf der Ausbildung.")]
        public TextToken Beruf
            => new TextToken(Data?.Ausbildungsberuf);

        [Description("Beinhaltet die Dokumentationskennziffer des Ausbildungsberufs.")]
        public TextToken DKZ
            => new TextToken(Data?.DKZ);

        [Description("Beinhaltet den Abschluss der Ausbildung.")]
        public TextToken Abschluss
            => new TextToken(Data?.Abschluss);

        [Description("Gibt die Ausbildungsform der Ausbildung an.")]
        public EnumToken<Raldero.Enums.Ausbildungsform> Ausbildungsform
            => new EnumToken<Raldero.Enums.Ausbildungsform>(Data?.Ausbildungsform);

        [Description("Die Maßnahme bzw. der Auftrag, im Rahmen dessen die Ausbildung durchgeführt wird.", "Auftrag")]
        [IgnoreProperties(false)]
        [LazyLoading]
        public AufträgeToken Maßnahme
        {
            // Returns null when no AuftragID exists. Otherwise each read builds a new
            // AufträgeToken and blocks on its LoadData through Task.Run(...).Wait(). Every read
            // therefore queries again, and a failure arrives wrapped in AggregateException.
            get
            {
                if (Data?.Teilnahmeverlauf?.AuftragID == null)
                {
                    return null;
                }
                AufträgeToken prop = new AufträgeToken(Tokenizer);
                Task.Run(async () => await prop.LoadData(Data.Teilnahmeverlauf.AuftragID!.Value)).Wait();
                return prop;
            }
        }

        [Description("Beinhaltet Bemerkungen zur Ausbildung.")]
        public TextToken Bemerkungen
            => new TextToken(Data?.Bemerkungen);

        [Description("Beinhaltet den Betrieb der Ausbildung.")]
        [LazyLoading]
        [IgnoreProperties(true)]
        public KontaktToken Betrieb
        {
            // Same blocking load pattern for the training company, keyed by AusbildungsbetriebID.
            get
            {
                if (Data?.AusbildungsbetriebID == null)
                {
                    return null;
                }
                KontaktToken prop = new KontaktToken(Tokenizer);
                Task.Run(async () => await prop.LoadData(Data.AusbildungsbetriebID!.Value)).Wait();
                return prop;
            }
        }

        [Description("Beinhaltet den Ansprechpartner des Betriebes der Ausbildung.", "Betrieb.Ap")]
        [IgnoreProperties(false)]
        [LazyLoading]
        public AnsprechpartnerToken BetriebAp
        {
            // Same pattern for the company's contact person, keyed by AnsprechpartnerBetriebID.
            get
            {
                if (Data?.AnsprechpartnerBetriebID == null)
                {
                    return null;
                }
                AnsprechpartnerToken prop = new AnsprechpartnerToken(Tokenizer);
                Task.Run(async () => await prop.LoadData(Data.AnsprechpartnerBetriebID!.Value)).Wait();
                return prop;
            }
        }

        /// <summary>
        /// Built without the Tokenizer, so this period's Von and Bis tokens use the DatumToken
        /// overload without one, with default format "d".
        /// </summary>
        [Description("Gibt den Zeitraum der Ausbildung an.")]
        public ZeitraumToken Zeitraum
            => new ZeitraumToken(Data?.Zeitraum);

        /// <summary>
        /// TechDatenToken over the record's technical data, receiving null when Data is null.
        /// </summary>
        [Description("Stellt allgemeine Angaben zum Datensatz zur Verfügung.")]
        [DirectoryVisibility(false, false)]
        public TechDatenToken DsInfo
            => new TechDatenToken(Data?.TechDaten);
        #endregion

        public override async Task LoadData(object PrimaryKey)
        {
            // The key is stored before the query, which reads PrimaryKeyInt.
            this.PrimaryKey = PrimaryKey;
            // Each load opens its own data context from the Tokenizer and disposes it
            // asynchronously when done.
            await using (QlDataContext db = Tokenizer.NewDataContext())
            {
                // Reads the person's non-deleted Berufsdaten row without change tracking,
                // including only its non-deleted trainings, then picks one entry. A matching row
                // must exist; otherwise reading Ausbildungen on the null result throws.
                Data = GetActualEducation((await db.Berufsdaten.OfType<Berufsdaten>().Include(x => x.Ausbildungen.Where(a => a.TechDaten.Geloescht == false)).AsNoTracking().FirstOrDefaultAsync(x => x.TeilnehmerID == PrimaryKeyInt && !x.TechDaten.Geloescht))!.Ausbildungen);
            }
        }

        #region statischMethods

        /// <summary>
        /// An entry flagged IstAktuell wins. Otherwise the latest by end date is chosen, using the
        /// start date when the end is missing and DateTime.MinValue when both are missing; the
        /// higher ID breaks ties. An empty set returns null.
        /// </summary>
        internal static BerufsdatenAusbildungen GetActualEducation(IEnumerable<BerufsdatenAusbildungen> data)
            => data.FirstOrDefault(x => x?.IstAktuell ?? false)
                ?? data.OrderByDescending(x => x.Zeitraum.Bis ?? x.Zeitraum.Von ?? default(DateTime))
                .ThenByDescending(x => x.ID)
                .FirstOrDefault();
        #endregion

        public override string ToString()
        {
            // Null when nothing was loaded.
            return Data?.Ausbildungsberuf;
        }
    }

    /// <summary>
    /// Same structure as BerufAusbildungToken, applied to internships and without lazily loaded
    /// related tokens.
    /// </summary>
    [DataType("Praktikum (Schule und Beruf)", "Praktika", "Praktikum")]
    public class BerufPraktikaToken : TokenBase
    {
        #region ctor
        internal BerufsdatenPraktika Data;
        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Person;
        public BerufPraktikaToken(Tokenizer Tokenizer) : base(Tokenizer)
        {
        }
        /// <summary>
        /// Reduces a set to one entry, the same way LoadData does.
        /// </summary>
        public BerufPraktikaToken(Tokenizer Tokenizer, IEnumerable<BerufsdatenPraktika> data) : this(Tokenizer)
        {
            this.Data = GetActualEducation(data);
        }
        public BerufPraktikaToken(Tokenizer Tokenizer, BerufsdatenPraktika data) : this(Tokenizer)
        {
            this.Data = data;
        }
        #endregion ctor

        [DontShowInReport]
        public override string PrimaryTokenname { get { return "BerufPraktikum"; } }

        [DontShowInReport]
        public override bool SupportsLoadData => true;
        [DontShowInReport]
        public override bool IsRootToken => false;


        #region Props
        [Description("Eine Bezeichnung zum Praktikum.")]
        public TextToken Bezeichnung
            => new TextToken(Data?.Bezeichnung);

        [Description("Der Zeitraum, in dem das Praktikum stattgefunden hat.")]
        public ZeitraumToken Zeitraum
            => new ZeitraumToken(Data?.Zeitraum);

        [Description("Beinhaltet Bemerkungen zum Praktikum.")]
        public TextToken Bemerkungen
            => new TextToken(Data?.Bemerkungen);

        [Description("Stellt allgemeine Angaben zum Datensatz zur Verfügung.")]
        [DirectoryVisibility(false, false)]
        public TechDatenToken DsInfo
            => new TechDatenToken(Data?.TechDaten);

        /// <summary>
        /// Without Data the ID is null, so ZahlToken prints the default 0.
        /// </summary>
        [Description("Die interne Identifikationsnummer des Datensatzes.")]
        public ZahlToken<int> Id
            => new ZahlToken<int>(Data?.ID);
        #endregion

        public override async Task LoadData(object PrimaryKey)
        {
            this.PrimaryKey = PrimaryKey;
            await using (QlDataContext db = Tokenizer.NewDataContext())
            {
                // Same query shape as the training token, including only non-deleted internships;
                // a matching Berufsdaten row must exist.
                Data = GetActualEducation((await db.Berufsdaten.OfType<Berufsdaten>().Include(x => x.Praktika.Where(a => a.TechDaten.Geloescht == false)).AsNoTracking().FirstOrDefaultAsync(x => x.TeilnehmerID == PrimaryKeyInt && !x.TechDaten.Geloescht))!.Praktika);
            }
        }

        #region statischMethods

        /// <summary>
        /// Unlike the training version there is no current flag. The internship with the latest end
        /// date wins, falling back to the start date and then to DateTime.MinValue, and the higher
        /// ID breaks ties. An empty set gives null.
        /// </summary>
        internal static BerufsdatenPraktika GetActualEducation(IEnumerable<BerufsdatenPraktika> data)
            => data.OrderByDescending(x => x.Zeitraum.Bis ?? x.Zeitraum.Von ?? default(DateTime))
                .ThenByDescending(x => x.ID)
                .FirstOrDefault();
        #endregion

        public override string ToString()
        {
            // Null when nothing was loaded.
            return Data?.Bezeichnung;
        }

    }
}

/*
 * Provides the root placeholder #Datum, which exposes one point in time both as a formatted string
 * and as child tokens for its calendar parts. By default that point is the moment of construction.
 * GetValue builds a composite format string from the caller's format and resolves it through
 * TokenFormatProvider. The child properties wrap single components in ZahlToken, TextToken or
 * ZeitraumToken. Stichtag and RefZeitraum ignore the stored date and read the tokenizer's
 * reference values instead.
 */
using System;
using System.Buffers.Text;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using Raldero.Infrastructure;
using Raldero.Types.Attributes;

namespace Raldero.Tokens.TokenModel
{
    [DataType("Datum-Funktion"), Description("""
        Enthält das aktuelle Datum und die aktuelle Uhrzeit. Bietet diverse Möglichkeiten für die Ausgabe von Datumsteilen und Formatierungen.
        Einsatz: #Datum(Format)
        z.B. #Datum(TTMMJJJJ)
        """)]
    public class DatumRootToken
      : TokenBase
      , IStringParameter1<string>
    {
        /// <summary>
        /// Null means there is no date: GetValue then yields an empty string, ToString yields null,
        /// and the numeric and text child tokens are built from null.
        /// </summary>
        private DateTime? Date;

        [DontShowInReport]
        public override string PrimaryTokenname => "Datum";

        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; }

        [DontShowInReport]
        public override bool SupportsLoadData => false;

        [DontShowInReport]
        public override bool IsRootToken => true;

        public override Task LoadData(object ID) => throw new NotSupportedException();

        object IStringParameter0.GetValue()
            => GetValue(null);

        /// <summary>
        /// A null format gives the current culture's short date pattern. Any other format is
        /// embedded in a composite string, so "dd.MM.yyyy" becomes "{0:dd.MM.yyyy}", which is
        /// resolved through TokenFormatProvider. Without a tokenizer, exceptions are not
        /// suppressed.
        /// </summary>
        public string GetValue(string Param1)
        {
            if (!Date.HasValue)
                return string.Empty;
            if (Param1 is null)
                return Date?.ToShortDateString();
            return string.Format(new TokenFormatProvider(Tokenizer?.SuppressExceptions ?? false), $"{{0:{Param1}}}", Date.Value);
        }

        public DatumRootToken(Tokenizer tokenizer)
          : base(tokenizer)
            => Date = DateTime.Now;

        /// <summary>
        /// Chains to the other constructor first, so the current time is set and then replaced by
        /// day, which may be null.
        /// </summary>
        public DatumRootToken(Tokenizer tokenizer, DateTime? day)
            : this(tokenizer)
            => Date = day;

        /// <summary>
        /// Uses GetValueOrDefault, so a missing date is computed as 1 January of year 1 rather than
        /// producing an empty token; Woche behaves the same way.
        /// </summary>
        [Description("Die aktuelle Kalenderwoche nach ISO 8601.")]
        public ZahlToken<int> Kw => new(Date.GetValueOrDefault().GetCalendarWeek());

        /// <summary>
        /// Ends six days after the Monday returned by GetMondayDate, which gives a seven-day span.
        /// </summary>
        [Description("Der Zeitraum der aktuellen Woche von Montag bis Sonntag.")]
        [IgnoreProperties(true)]
        public ZeitraumToken Woche
            => new(Date.GetValueOrDefault().GetMondayDate(), Date.GetValueOrDefault().GetMondayDate().AddDays(6), "d");

        [Description("Die Tageszahl des aktuellen Tags.")]
        public ZahlToken<int> Tag => new(Date?.Day);

        [Description("Die Monatszahl des aktuellen Monats.")]
        public ZahlToken<int> Monat => new(Date?.Month);

        [Description("Die Jahreszahl des aktuellen Jahres.")]
        public ZahlToken<int> Jahr => new(Date?.Year);

        [Description("Die aktuelle Stunde.", "Std", "h")]
        public ZahlToken<int> Stunde => new(Date?.Hour);

        [Description("Die aktuelle Minute.", "Min")]
        public ZahlToken<int> Minute => new(Date?.Minute);

        [Description("Die aktuelle Sekunde.", "Sek", "s")]
        public ZahlToken<int> Sekunde => new(Date?.Second);

        [Description("Der aktuelle Wochentag.")]
        public TextToken Wochentag => new(Date?.ToString("dddd"));

        [Description("Die aktuelle Uhrzeit.")]
        public TextToken Uhrzeit => new(Date?.ToString("HH:mm"));

        /// <summary>
        /// Reads the tokenizer on each access, independent of Date, so it needs a tokenizer to be
        /// present.
        /// </summary>
        [Description("Das Referenzdatum, dass im aktuellen Kontext zum Füllen der Platzhalter verwendet wird.")]
        public DatumToken Stichtag => new(Tokenizer.ReferenceDate, "d");

        [Description("Der Referenzzeitraum, der im aktuellen Kontext zum Füllen der Platzhalter verwendet wird.")]
        [IgnoreProperties(true)]
        public ZeitraumToken RefZeitraum => new(Tokenizer.ReferencePeriodBegin, Tokenizer.ReferencePeriodEnd, "d");

        public override string ToString() => Date?.ToShortDateString();

    }
}

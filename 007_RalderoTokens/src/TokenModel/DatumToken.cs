/*
 * Wraps a nullable DateTime that appears as a property value inside other tokens, such as the
 * bounds of a period. It renders the date through a default format unless a placeholder supplies
 * its own. GetValue, ToString and the list display text share one formatting path, so a missing
 * date renders as an empty string in all of them. Child properties split the date into numeric and
 * text parts. Alter and AlterG compute an age through PersonenBase.Alter, against either the
 * tokenizer's reference date or its reference birthday.
 */
using Raldero.Infrastructure;
using Raldero.Types.Attributes;
using Priletra.life.data.EntityClasses;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Raldero.Tokens.TokenModel
{
    [DataType("Datums-/Uhrzeitangabe", typeof(DateTime))]
    [Description("""
        Enthält ein Datum und eine Uhrzeit. Bietet diverse Möglichkeiten für die Ausgabe von Datumsteilen und Formatierungen.
        Einsatz: .Eigenschaft(Format)
        z.B. #Tn.Zeitraum.Von(TTMMJJJJ)
        """)]
    public class DatumToken
      : PrimitiveTokenBase
      , IStringParameter1<string>
      , ISupportsListToken
    {
        /// <summary>
        /// Internal, so it is reachable from other types in this assembly; null stands for no
        /// value.
        /// </summary>
        internal DateTime? Date;

        /// <summary>
        /// Used whenever no format is given; "d" is the current culture's short date pattern.
        /// </summary>
        private string DefaultFormat = "d";

        /// <summary>
        /// This constructor presets the current time, and the day-only constructor chains through
        /// it before overwriting the date. The tokenizer constructors leave Date null until it is
        /// assigned.
        /// </summary>
        public DatumToken()
          : base()
            => Date = DateTime.Now;

        public DatumToken(Tokenizer Tokenizer)
            : base(Tokenizer)
        { }

        public DatumToken(DateTime? day, string DefaultFormat = "d")
            : this()
        {
            Date = day;
            this.DefaultFormat = DefaultFormat;
        }

        public DatumToken(Tokenizer Tokenizer, DateTime? day, string DefaultFormat = "d")
            : base(Tokenizer)
        {
            Date = day;
            this.DefaultFormat = DefaultFormat;
        }

        #region TToken-specific overrides and properties

        [DontShowInReport]
        public override string PrimaryTokenname => "Tag";

        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; }

        [DontShowInReport]
        public override bool SupportsLoadData => false;

        [DontShowInReport]
        public override bool IsRootToken => false;

        #endregion

        [DontShowInReport]
        public override Type PropertyType => typeof(DateTime?);

        /// <summary>
        /// Returns the raw nullable date rather than formatted text.
        /// </summary>
        public override object GetPropertyValue() => Date;

        public override Task LoadData(object ID) => throw new NotSupportedException();

        public override object GetValue() => GetValue(null);
        /// <summary>
        /// A null format falls back to DefaultFormat, so with "d" the output is the short date. Any
        /// format is embedded as "{0:format}" and resolved through TokenFormatProvider, with
        /// exceptions suppressed only if the tokenizer says so.
        /// </summary>
        public string GetValue(string Param1)
        {
            if (!Date.HasValue)
                return string.Empty;
            if (Param1 is null)
                Param1 = DefaultFormat;
            return string.Format(new TokenFormatProvider(Tokenizer?.SuppressExceptions ?? false), $"{{0:{Param1}}}", Date.Value);
        }

        [Description("Die Kalenderwoche eines Datum/Uhrzeit-Objekts nach ISO 8601.")]
        public ZahlToken<int> Kw => new(Date.GetValueOrDefault().GetCalendarWeek());

        [Description("Der Zeitraum der gesamten Woche von Montag bis Sonntag.")]
        [IgnoreProperties(false)]
        public ZeitraumToken Woche
            => new(Date.GetValueOrDefault().GetMondayDate(), Date.GetValueOrDefault().GetMondayDate().AddDays(6), "d");

        [Description("Die Tageszahl eines Datum/Uhrzeit-Objekts.")]
        public ZahlToken<int> Tag => new(Date?.Day);

        [Description("Die Monatszahl eines Datum/Uhrzeit-Objekts.")]
        public ZahlToken<int> Monat => new(Date?.Month);

        [Description("Die Jahreszahl eines Datum/Uhrzeit-Objekts.")]
        public ZahlToken<int> Jahr => new(Date?.Year);

        /// <summary>
        /// Computed as Year % 100 on an int, so 2024 gives 24 and 2005 gives 5, without a leading
        /// zero.
        /// </summary>
        [Description("Die zweistellige Jahreszahl eines Datum/Uhrzeit-Objekts.")]
        public ZahlToken<int> Jahr2 => new((Date?.Year % 100));

        [Description("Der Stundenanteil eines Datum/Uhrzeit-Objekts.", "Std", "h")]
        public ZahlToken<int> Stunde => new(Date?.Hour);

        [Description("Der Minutenanteil eines Datum/Uhrzeit-Objekts.", "Min")]
        public ZahlToken<int> Minute => new(Date?.Minute);

        [Description("Der Sekundenanteil eines Datum/Uhrzeit-Objekts.", "Sek", "s")]
        public ZahlToken<int> Sekunde => new(Date?.Second);

        [Description("Der Wochentag eines Datum/Uhrzeit-Objekts.")]
        public TextToken Wochentag => new(Date?.ToString("dddd"));

        [Description("Die Uhrzeit eines Datum/Uhrzeit-Objekts.")]
        public TextToken Uhrzeit => new(Date?.ToString("HH:mm"));

        /// <summary>
        /// Passes the tokenizer's reference date, or the current time when there is no tokenizer,
        /// together with Date to PersonenBase.Alter.
        /// </summary>
        [Description("Beinhaltet das Alter (der Person) bezogen auf das kontextabhängige Referenzdatum.")]
        public ZahlToken<int> Alter => new(PersonenBase.Alter(Tokenizer?.ReferenceDate ?? DateTime.Now, Date));

        /// <summary>
        /// Reverses the roles: Date is passed as the reference point, and the tokenizer's reference
        /// birthday is the second argument. With no date, an empty ZahlToken is returned.
        /// </summary>
        [Description("Beinhaltet das Alter (der Person) bezogen auf das Geburtsdatum der Referenzperson.")]
        public ZahlToken<int> AlterG => Date is DateTime date ? new(PersonenBase.Alter(date, Tokenizer?.ReferenceBirthday)) : new();
        
        /// <summary>
        /// Formats with DefaultFormat through GetValue, so a missing date yields an empty string
        /// rather than null.
        /// </summary>
        public override string ToString() => GetValue(DefaultFormat);

        public string? GetListItemDisplayText() => ToString();
    }
}

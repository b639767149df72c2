/*
 * Represents a relative period given as a number and a unit, and renders it as the formatted
 * number followed by the unit's short name. The value and unit are kept in a RelativerZeitraumType
 * and are also exposed as separate child tokens. No data is loaded.
 */
using Raldero.Infrastructure;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Raldero.Tokens.TokenModel
{
    [DataType("Zeitraum"), Description("""
        Ein Angabe, die aus ein Von- und einem Bis-Datum besteht. Es stehen als Parameter alle Formatierungsoptionen des Typs "Datums-/Uhrzeitangabe" zur Verfügung.
        """)]
    public class RelativerZeitraumToken : TokenBase, IStringParameter1<string>
    {
        /// <summary>
        /// Numeric format applied to the value; "N2" shows two decimals with group separators in
        /// the current culture.
        /// </summary>
        private string DefaultFormat = "N2";

        public RelativerZeitraumToken() { }

        public RelativerZeitraumToken(Tokenizer Tokenizer) : base(Tokenizer) { }

        public RelativerZeitraumToken(RelativerZeitraumType Zeitraum, string DefaultFormat = "N2")
            : this()
        {
            this.Zeitraum = Zeitraum;
            this.DefaultFormat = DefaultFormat;
        }

        public RelativerZeitraumToken(Tokenizer Tokenizer, RelativerZeitraumType Zeitraum, string DefaultFormat = "N2")
            : this(Tokenizer)
        {
            this.Zeitraum = Zeitraum;
            this.DefaultFormat = DefaultFormat;
        }

        public RelativerZeitraumToken(Tokenizer Tokenizer, double? Value, ZeitraumEinheiten2? Unit, string DefaultFormat = "N2")
            : this(Tokenizer) 
        {
            // The enum unit is stored as its int code.
            Zeitraum = new RelativerZeitraumType() { Wert = Value, Einheit = (int?)Unit };
            this.DefaultFormat = DefaultFormat;
        }

        #region TToken-specific properties and overrides

        [DontShowInReport]
        public override string PrimaryTokenname => "RelZeitraum";

        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; }

        [DontShowInReport]
        public override bool SupportsLoadData => false;

        [DontShowInReport]
        public override bool IsRootToken => false;

        public override Task LoadData(object ID) => throw new NotSupportedException();

        #endregion

        private RelativerZeitraumType Zeitraum;

        object IStringParameter0.GetValue() => GetValue(null);

        /// <summary>
        /// A blank or null format falls back to DefaultFormat. With Wert 1.5 and "N2", the number
        /// becomes "1.50", or "1,50" under German culture, followed by a space and the unit's short
        /// name. A null Wert leaves only the space and the unit, and a missing unit is read as code
        /// 0.
        /// </summary>
        public string GetValue(string Format)
        {
            if (Zeitraum == null)
                return string.Empty;
            if (string.IsNullOrWhiteSpace(Format))
                Format = null;
            return string.Format($"{{0:{Format ?? DefaultFormat}}}", Zeitraum.Wert)
              + " " + EnumHelper<ZeitraumEinheiten2>.GetShortName((ZeitraumEinheiten2)Zeitraum.Einheit.GetValueOrDefault());
        }

        #region Token-Properties

        /// <summary>
        /// Passes DefaultFormat along, so by default the child token formats the value like
        /// GetValue does.
        /// </summary>
        [Description("Der Wert des relativen Zeitraums.")]
        public ZahlToken<double> Wert => new(Zeitraum?.Wert, DefaultFormat);

        [Description("Die Einheit, in der der Wert dargestellt ist.")]
        public EnumToken<ZeitraumEinheiten2> Einheit
            => new(Zeitraum?.Einheit);
        #endregion

        /// <summary>
        /// Delegates to RelativerZeitraumType's own ToString and returns null when there is no
        /// period, unlike GetValue's empty string.
        /// </summary>
        public override string ToString() => Zeitraum?.ToString();
    }
}

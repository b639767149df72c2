/*
 * Wraps an UnterrichtszeitType value so reports can read its teaching units, the minute basis of a
 * unit, its period and whether the units were computed. Value storage and the disabled loading
 * come from ValueTypeTokenBase. The token has no text form of its own, so a report must extend it
 * with a property such as .UE.
 */
using Raldero.Types;
using Raldero.Types.Attributes;
using Priletra.life.data.ValueTypeClasses;
using System;

namespace Raldero.Tokens.TokenModel
{
    /// <summary>
    /// Repräsentiert ein Unterrichtszeitmodell
    /// </summary>
    [DataType("Unterrichtszeit", "Unterrichtszeiten")]
    [Description("Bietet Zugriff auf ein Unterrichtszeitmodell.")]
    public class UnterrichtszeitTypToken : ValueTypeTokenBase<UnterrichtszeitType>
    {
        #region public constructors

        public UnterrichtszeitTypToken(Tokenizer Tokenizer) : base(Tokenizer)
        {
        }

        public UnterrichtszeitTypToken(Tokenizer Tokenizer, UnterrichtszeitType Value) : base (Tokenizer, Value)
        {
        }
        #endregion

        #region reporting

        [DontShowInReport]
        public override string PrimaryTokenname => "Unterrichtszeit";

        #endregion

        #region public properties

        [Description("Anzahl an Unterrichtseinheiten.")]
        public ZahlToken<double> UE
            => new(Value?.UE);

        [Description("Berechnungsgrundlage UE in Minuten.")]
        public ZahlToken<double> UeBasis
            => new(Value?.UeBasis);

        [Description("Der Unterrichtszeitraum.")]
        public ZeitraumToken Zeitraum
            => new ZeitraumToken(Value?.Zeitraum, "t");

        [Description("Gibt an, ob die UE automatisch berechnet oder manuell eingegeben wurden.")]
        public BoolToken IstBerechnet
            => new(Value?.IstBerechnet, null);

        #endregion

        public override string ToString()
        {
            // Returns null only when a tokenizer exists and suppresses exceptions. A null
            // Tokenizer counts as not suppressing, so the exception below is thrown.
            if (Tokenizer?.SuppressExceptions ?? false)
                return null;
            throw new ArgumentException("Der Unterrichtszeit-Platzhalter muss erweitert werden, z.B. mit .UE");
        }
    }
}

/*
 * Represents one AV voucher (TnEnhancedProperties.AvgsItem) of a participant as a report token.
 * The item storage in data and shared properties such as Bezeichnung come from TnAbrItemTokenBase.
 * The class-level Description tells report authors which status filter parameter they may pass.
 * Its own properties read the voucher's goal and the fields of its most recent status record, each
 * wrapped in a new token on every access.
 */
using Raldero.Types;
using Raldero.Types.Attributes;
using Priletra.life.data.EnhancedProperties;

namespace Raldero.Tokens.TokenModel
{
    /// <summary>
    /// Repräsentiert einen AV-Gutschein eines Teilnehmers.
    /// </summary>
    [DataType("AV-Gutschein", "AV-Gutscheine")]
    [Description("Parameter: Status (Erfasst, Beantragt, Bewilligt, Abgelehnt, Abgerechnet, Storniert)\nAufrufbeispiel: #Tn.AVGS(\"Bewilligt\"}.Seriennummer")]
    public class TnAvgsItemToken : TnAbrItemTokenBase<TnEnhancedProperties.AvgsItem>
    {
        [DontShowInReport]
        public override string PrimaryTokenname => "AVGS";

        #region public constructors

        public TnAvgsItemToken(Tokenizer Tokenizer) : base(Tokenizer)
        {
        }

        public TnAvgsItemToken(Tokenizer Tokenizer, TnEnhancedProperties.AvgsItem item) : base(Tokenizer, item)
        {
        }

        #endregion

        #region public properties

        [Description("Das auf dem Gutschein formulierte Ziel.")]
        public TextToken Ziel
            => new(data?.Ziel);

        /// <summary>
        /// When data is null the null-conditional chain passes null to the EnumToken. The same
        /// holds for the two properties below.
        /// </summary>
        [Description("Der zuletzt erfasst Status des Gutscheins.")]
        public EnumToken<TnEnhancedProperties.AvgsItem.ItemState> Status => new EnumToken<TnEnhancedProperties.AvgsItem.ItemState>(data?.Status.NeuerStatus);

        [Description("Die Begründung zum zuletzt erfasst Status des Gutscheins.")]
        public TextToken StatusBegründung => new TextToken(data?.Status.Begründung);

        [Description("Das Kürzel des zuletzt erfasst Status des Gutscheins.")]
        public TextToken StatusKürzel => new TextToken(data?.Status.Kürzel);
        #endregion
        public override string ToString()
        {
            // Combines the inherited Bezeichnung with the status rendered by EnumToken.ToString,
            // e.g. a voucher in state Bewilligt gives "<Bezeichnung> (Bewilligt)".
            return $"{Bezeichnung} ({Status})";
        }
    }
}

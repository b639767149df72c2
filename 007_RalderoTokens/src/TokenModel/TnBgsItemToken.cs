/*
 * Represents one education voucher (TnEnhancedProperties.BgsItem) of a participant as a report
 * token. Item storage and shared properties such as Bezeichnung are inherited from
 * TnAbrItemTokenBase. This token adds only the latest status record's state, justification and
 * short code. Unlike the AV voucher token it has no goal property. The class-level Description
 * lists the status values report authors may pass as a filter.
 */
using System.ComponentModel;
using Raldero.Infrastructure;
using Raldero.Tokens.Dependencies;
using Raldero.Types;
using Raldero.Types.Enums;
using Raldero.Types.Attributes;
using Priletra.life.data.Model;
using Priletra.life.data.EnhancedProperties;

namespace Raldero.Tokens.TokenModel
{
    /// <summary>
    /// Repräsentiert einen Bildungsgutschein eines Teilnehmers.
    /// </summary>
    [DataType("Bildungsgutschein", "Bildungsgutscheine")]
    [Description("Parameter: Status (Erfasst, Genehmigt, Bewilligt, Abgelehnt, Abgerechnet, Storniert)\nAufrufbeispiel: #Tn.BGS(\"Bewilligt\"}.Seriennummer")]
    public class TnBgsItemToken : TnAbrItemTokenBase<TnEnhancedProperties.BgsItem>
    {
        [DontShowInReport]
        public override string PrimaryTokenname => "BGS";

        #region public constructors

        public TnBgsItemToken(Tokenizer Tokenizer) : base(Tokenizer)
        {
        }

        public TnBgsItemToken(Tokenizer Tokenizer, TnEnhancedProperties.BgsItem item) : base(Tokenizer, item)
        {
        }

        #endregion

        #region public properties

        /// <summary>
        /// NeuerStatus of the latest status entry, typed as the BgsItem state enum; a null data
        /// passes null to the EnumToken.
        /// </summary>
        [Description("Der zuletzt erfasst Status des Gutscheins.")]
        public EnumToken<TnEnhancedProperties.BgsItem.ItemState> Status => new EnumToken<TnEnhancedProperties.BgsItem.ItemState>(data?.Status.NeuerStatus);

        /// <summary>
        /// Reads the justification from the same latest status entry as Status.
        /// </summary>
        [Description("Die Begründung zum zuletzt erfasst Status des Gutscheins.")]
        public TextToken StatusBegründung => new TextToken(data?.Status.Begründung);

        /// <summary>
        /// Short code of that same status entry, wrapped as text.
        /// </summary>
        [Description("Das Kürzel des zuletzt erfasst Status des Gutscheins.")]
        public TextToken StatusKürzel => new TextToken(data?.Status.Kürzel);
        #endregion
        public override string ToString()
        {
            // Renders as "<Bezeichnung> (<status>)", using the EnumToken's text for the status
            // part.
            return $"{Bezeichnung} ({Status})";
        }
    }
}

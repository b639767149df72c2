/*
 * Report token for the AGH placement of a participant's measure data. It extends the address token
 * with the placement address taken from TeilnehmerMaßnahmedaten and adds the DKZ, its validity
 * period and the placement name. It cannot load itself: data comes only through the two-argument
 * constructor, and LoadData throws NotSupportedException.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Raldero.Types.Attributes;
using Priletra.life.data.EntityClasses;

namespace Raldero.Tokens.TokenModel
{
    [DataType("AGH-Einsatzstelle", "AGH-Einsatzstellen", "AGH-Einsatzstelle")]
    public class AghEinsatzstelleToken : AnschriftToken
    {
        private TeilnehmerMaßnahmedaten tn;

        public AghEinsatzstelleToken(Tokenizer tokenizer) : base(tokenizer)
        {

        }

        /// <summary>
        /// Passes tn?.AghEsAdresse to the address base, so a null tn gives the base a null address.
        /// </summary>
        public AghEinsatzstelleToken(Tokenizer tokenizer, TeilnehmerMaßnahmedaten tn) : base(tokenizer, tn?.AghEsAdresse)
        {
            this.tn = tn;
        }

        [DontShowInReport]
        public override String PrimaryTokenname => "Einsatzstelle";

        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; }

        [DontShowInReport]
        public override Boolean SupportsLoadData => false;

        public override Task LoadData(object PrimaryKey)
        {
            throw new NotSupportedException();
        }

        [Description("Die BA-Dokumentationskennziffer zum Beruf.")]
        public TextToken DKZ => new(tn?.AghDkz);

        [Description("Der Gültigkeitszeitraum.")]
        public ZeitraumToken DkzZeitraum => new(tn?.AghDkzZeitraum, "d");

        [Description("Die Bezeichnung für die Einsatzstelle wird i.d.R. per EMAW übermittelt.")]
        public TextToken Name => new(tn?.AghEsBezeichnung);

        public override String ToString()
        {
            return tn?.AghEsBezeichnung;
        }
    }
}

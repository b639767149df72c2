/*
 * Report token for a termination reason. It wraps a Beendigungsgruende entity plus a free-text
 * reason and is filled only through its three-argument constructor, so its placeholders read
 * null-safe fields and LoadData throws.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using NLog;
using Raldero.Types.Attributes;
using Priletra.life.data.EntityClasses;

namespace Raldero.Tokens.TokenModel
{
    [DataType("Beendigungsgrund", "Beendigungsgründe")]
    public class BeendigungsgrundToken : TokenBase
    {
        private Beendigungsgruende Grund;

        /// <summary>
        /// Free-text wording that replaces the entity's name whenever the reason is flagged
        /// IstUnbestimmt.
        /// </summary>
        private String UnbestimmterGrund;

        public BeendigungsgrundToken(Tokenizer Tokenizer) : base(Tokenizer)
        {
        }

        public BeendigungsgrundToken(Tokenizer Tokenizer, Beendigungsgruende Grund, String UnbestimmterGrund) : this(Tokenizer)
        {
            this.Grund = Grund;
            this.UnbestimmterGrund = UnbestimmterGrund;
        }

        #region Eigenschaften

        [DontShowInReport]
        public override string PrimaryTokenname => "Beendigungsgrund";

        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; }

        [DontShowInReport]
        public override bool SupportsLoadData => false;

        [DontShowInReport]
        public override bool IsRootToken => false;

        #endregion

        #region Platzhalter

        [Description("Der Grund.")]
        public TextToken Bezeichnung => new(Grund?.IstUnbestimmt ?? false ? UnbestimmterGrund : Grund?.Bezeichnung);
        [Description("Ein Akronym für diesen Grund.")]
        public TextToken Kürzel => new(Grund?.Kuerzel);

        [Description("Eine Beschreibung des Grunds, soweit vorhanden.")]
        public TextToken Beschreibung => new(Grund?.Beschreibung);
        [Description("Gibt an, ob der Grund allgemeingültig ist oder nur für das Ergebnis gilt (sonstiger Grund).")]
        public BoolToken IstUnbestimmt => new(Grund?.IstUnbestimmt);
        [Description("Gibt an, welcher Ausprägung dieser Grund in der elektronischen Maßnahmeabwicklung der BA hat.")]
        public TextToken TypEmaw => new(Grund?.TypEmaw);

        #endregion

        public override async Task LoadData(Object PrimaryKey)
        {
            // Because the method is async, the NotSupportedException is stored in the returned
            // task and surfaces when that task is awaited.
            await Task.CompletedTask;
            throw new NotSupportedException();
        }

        public override string ToString()
        {
            // Makes the same choice as Bezeichnung; comparing with == true treats a null Grund or
            // a null flag as not unbestimmt.
            return Grund?.IstUnbestimmt == true ? UnbestimmterGrund : Grund?.Bezeichnung;
        }
    }
}

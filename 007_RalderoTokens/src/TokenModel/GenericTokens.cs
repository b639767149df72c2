/*
 * Wraps an already loaded TätigkeitType value as a token. Each read of Schlüssel and Bezeichnung
 * returns a new TextToken. Nothing is fetched: data arrives only through the second constructor,
 * and LoadData finishes at once without touching it.
 */
using System.ComponentModel;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Types.Attributes;
using Raldero.Tokens.Interfaces;

namespace Raldero.Tokens.TokenModel
{
    [DataType("Tätigkeit", "Tätigkeiten")]
    [Description("Beinhaltet Angaben zur Tätigkeit.")]
    public class TätigkeitToken : TokenBase, ISupportsListToken
    {
        private TätigkeitType data;

        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Person;

        public TätigkeitToken(Tokenizer Tokenizer) : base(Tokenizer)
        { }

        public TätigkeitToken(Tokenizer Tokenizer, TätigkeitType Infos) : this(Tokenizer)
        {
            this.data = Infos;
        }

        [DontShowInReport]
        public override string PrimaryTokenname => "AktTätig";

        [DontShowInReport]
        public override bool SupportsLoadData => false;

        [DontShowInReport]
        public override bool IsRootToken => false;

        [Description("Beinhaltet den Tätigkeitsschlüssel für die Tätigkeit.")]
        public TextToken Schlüssel
        {
            // A token built without data has a null data field, so the TextToken gets null instead
            // of throwing; Bezeichnung and ToString behave the same way.
            get { return new TextToken(data?.Schlüssel); }
        }

        [Description("Beinhaltet den Bezeichnung der Tätigkeit.")]
        public TextToken Bezeichnung
        {
            get { return new TextToken(data?.Bezeichnung); }
        }

        public override Task LoadData(object PrimaryKey)
        {
            return Task.CompletedTask;
        }

        public override string ToString()
        {
            return data?.Bezeichnung;
        }

        /// <summary>
        /// The list text is the Bezeichnung, taken through ToString, so a token without data yields
        /// null.
        /// </summary>
        public string GetListItemDisplayText()
        {
            return ToString();
        }
    }
}

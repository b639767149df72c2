/*
 * Wraps one attendance note record so reports can print its kind, text and technical data.
 * AwTagToken.Notizen creates one per note, and the token never loads data itself. With no record
 * every property gets a null value and the display text is empty.
 */
using Priletra.life.Aw;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Raldero.Tokens;
using Raldero.Types;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;


namespace Raldero.Tokens.TokenModel
{
    [DescriptionAttribute("Hiermit können Sie die Bemerkungen zu Anwesenheiten ausgeben.")]
    [DataType("Anwesenheitstext", "Anwesenheitstexte")]
    public class AwTagTextToken : TokenBase, ISupportsListToken
    {
        private AnwesenheitTnTexte Data;


        [DescriptionAttribute("Gibt die Art der Notiz an.")]
        public EnumToken<AnwesenheitTextArt> Art => new EnumToken<AnwesenheitTextArt>(Data?.Art);


        [DescriptionAttribute("Gibt den Inhalt der Notiz an.")]
        public TextToken Inhalt => new TextToken(Data?.Text);


        [DescriptionAttribute("Gibt technische Infos zur Notiz aus.")]
        [DirectoryVisibilityAttribute(false)]
        public TechDatenToken DsInfo => new TechDatenToken(Data?.TechDaten);




        [DontShowInReport]
        public override string PrimaryTokenname => "AwText";


        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; }


        [DontShowInReport]
        public override bool SupportsLoadData => false;
        public override System.Threading.Tasks.Task LoadData(object PrimaryKey) => throw new NotSupportedException();


        [DontShowInReport]
        public override bool IsRootToken => false;




        public AwTagTextToken(Tokenizer Tokenizer) : base(Tokenizer) { }


        public AwTagTextToken(Tokenizer Tokenizer, AnwesenheitTnTexte text) : this(Tokenizer)
        {
            Data = text;
        }




        /// <summary>
        /// Shares GetListItemDisplayText, so list rendering and string output show the same note
        /// text.
        /// </summary>
        public override string ToString()
        {
            return GetListItemDisplayText();
        }


        /// <summary>
        /// A null record and a null text both give an empty string.
        /// </summary>
        public string GetListItemDisplayText() => Data?.Text ?? "";
    }

}

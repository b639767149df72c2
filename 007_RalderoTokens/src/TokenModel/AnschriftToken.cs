/*
 * Wraps a single postal address value as a placeholder token. Every property reads one field of
 * Anschrift and wraps it in a new TextToken, passing null when no address is present. Anschrift is
 * set either by the constructor or by derived classes, because this token cannot load itself by
 * key.
 */
using Raldero.Types.Attributes;
using Priletra.life.data;
using Priletra.life.data.ValueTypeClasses;
namespace Raldero.Tokens.TokenModel
{
    [DataTypeAttribute("Anschrift", "Anschriften")]
    public class AnschriftToken : TokenBase
    {

        public AnschriftToken(Tokenizer tokenizer) : base(tokenizer)
        {
        }

        public AnschriftToken(Tokenizer tokenizer, AdressenType Adresse) : this(tokenizer)
        {
            Anschrift = Adresse;
        }
        [DontShowInReport]
        public override string PrimaryTokenname => "Anschrift";
        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; }
        [DontShowInReport]
        public override bool SupportsLoadData => false;
        [DontShowInReport]
        public override bool IsRootToken => false;

        /// <summary>
        /// This always throws, which matches SupportsLoadData being false. Callers have to check
        /// that flag first.
        /// </summary>
        public override Task LoadData(object PrimaryKey)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Property zum Übertragen der Anschrift, deren Inhalt von den
        /// davon abgeleiteten Klassen gesetzt wird.
        /// </summary>
        protected internal AdressenType Anschrift { get; set; }


        #region Properties

        [Description("Die Straße mit Hausnummer.")]
        public TextToken Straße => new(Anschrift?.Strasse);
        [Description("Die Straße ohne Hausnummer.")]
        public TextToken StraßeOH => new(Anschrift?.Straße);
        [Description("Nur die Hausnummer.")]
        public TextToken Hausnummer => new(Anschrift?.HausNr);
        [Description("Das Postfach.")]
        public TextToken Postfach => new(Anschrift?.Postfach);
        [Description("Die Postleitzahl.")]
        public TextToken Plz => new(Anschrift?.Plz);
        [Description("Der Ort.")]
        public TextToken Ort => new(Anschrift?.Ort);
        [Description("Ein etwaiger Zustellzusatz.")]
        public TextToken Zustellzusatz => new(Anschrift?.Zustellzusatz);
        [Description("Die Postleitzahl und der Ort durch ein Leerzeichen getrennt.")]
        public TextToken PlzOrt => new((Anschrift?.Plz + " " + Anschrift?.Ort).Trim());

        #endregion

        public override string ToString()
        {
            // Returns null when no address value is set.
            return Anschrift?.ToString();
        }

    }
}

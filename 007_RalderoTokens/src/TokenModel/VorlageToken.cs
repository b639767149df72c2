using Raldero.Tokens;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using System.ComponentModel;

namespace Raldero.Tokens.TokenModel
{
    /// <summary>
    /// Ermöglicht den Zugriff auf die Daten der an einen Auftrag- oder Kontakt zugeordneten Dokumente.
    /// </summary>
    [DataType("Vorlage")]
    [Description("Bietet Zugriff auf Eigenschaften der zur Dokumenterstellung genutzten Vorlage.")]
    public class VorlageToken : DokumentToken
    {
        ///<inheritdoc/>
        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Dokument;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="tokenizer">Referenzt die Tokenizer-Instanz welche die Platzhalteranalyse durchführt.</param>
        public VorlageToken(Tokenizer tokenizer) : base(tokenizer)
        {
        }

        /// <inheritdoc/>
        [DontShowInReport]
        public override string PrimaryTokenname => "Vorlage";

        /// <inheritdoc/>
        [DontShowInReport]
        public override bool IsRootToken => true;

        /// <inheritdoc />
        public override string? ToString()
        {
            // Same rule as the base class: a bare "Vorlage" placeholder needs a property appended,
            // and with SuppressExceptions it renders as nothing. Unlike the base, this token is a
            // root token, so it can appear at the start of a placeholder path.
            if (Tokenizer?.SuppressExceptions ?? false)
                return null;

            throw new ArgumentException("Der Vorlage-Platzhalter muss erweitert werden (z.B. mit .Bezeichnung).");
        }

    }

}

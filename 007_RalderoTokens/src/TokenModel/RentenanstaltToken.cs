/*
 * Wraps the pension-institution fields of a PersonenInfos record as report placeholders. The
 * record comes only through the constructor: LoadData does nothing and SupportsLoadData is false,
 * so whoever creates the token must supply the data. Each property reads one field on access, and
 * Institut loads the institution as a contact token on demand.
 */
using System.Threading.Tasks;
using Raldero.Types;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;

namespace Raldero.Tokens.TokenModel
{
    [DataType("Rentenanstalt", "Rentenanstalten")]
    [Description("Die zuständige Rentenanstalt (RA).")]
    public class RentenanstaltToken : TokenBase
    {
        /// <summary>
        /// The declared key type is a participation, although LoadData ignores the key.
        /// </summary>
        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Teilnahme;

        /// <summary>
        /// Source record. It is null when the token is built with the tokenizer only, in which case
        /// all properties wrap null and Institut returns null.
        /// </summary>
        private PersonenInfos Infos;

        public RentenanstaltToken(Tokenizer Tokenizer) : base(Tokenizer)
        {
        }

        public RentenanstaltToken(Tokenizer Tokenizer, PersonenInfos Infos) : this(Tokenizer)
        {
            this.Infos = Infos;
        }


        [DontShowInReport]
        public override string PrimaryTokenname => "RA";

        [DontShowInReport]
        public override bool SupportsLoadData => false;

        /// <summary>
        /// Dient dem Anzeigen des Token in der Platzhalter-Übersicht
        /// </summary>
        [DontShowInReport]
        public override bool IsRootToken => false;

        [Description("Die zuständige Rentenanstalt (Ra).", "RA")]
        [LazyLoading]
        [IgnoreProperties]
        public KontaktToken Institut
        {
            get
            {
                // Without an institution ID there is no contact to load, and ToString then also
                // yields null.
                if (Infos?.RentenanstaltID is null)
                    return null;

                var prop = new KontaktToken(this.Tokenizer);

                // Blocks until the contact is loaded because a property getter cannot await. A new
                // contact token is built and queried on every access.
                Task.Run(async () => await prop.LoadData(Infos.RentenanstaltID.Value)).Wait();

                return prop;
            }
        }

        [Description("Beinhaltet die Rentenart der Person.")]
        public TextToken Rentenart => new TextToken(Infos?.RentenanstaltRentenart);

        [Description("Gibt an, ob die Person Rente von der Rentenanstalt bezieht.")]
        public BoolToken Rentenbezug => new BoolToken(Infos?.RentenanstaltRentenbezug);

        [Description("Gibt an, ab/seit wann die Person Rente von der Rentenanstalt bezieht.")]
        public DatumToken RentenbezugAb => new DatumToken(this.Tokenizer, Infos?.RentenanstaltRentenbezugAb, "d");

        [Description("Gibt den Zeitraum für die Rentenanstalt an.")]
        public ZeitraumToken Zeitraum => new ZeitraumToken(Infos?.RentenanstaltZeitraum, "d");

        [Description("Beinhaltet die Rentenversicherungsnummer der Person.")]
        public TextToken RvNummer => new TextToken(Infos?.Rentenversicherungsnummer);

        [Description("Beinhaltet die Arbeitsgruppe der Rentenversicherung.")]
        public TextToken RvATAD => new TextToken(Infos?.RvATAD);

        [Description("Beinhaltet die Bereichsnumer der Rentenversicherung.")]
        public TextToken RvBereichsnummer => new TextToken(Infos?.RvBereichsnummer);

        [Description("Beinhaltet die Art der Leistungsdurchführung (für LBR) der Rentenanstalt.")]
        public EnumToken<RaLeistungsdurchführung> RvDF => new EnumToken<RaLeistungsdurchführung>(Infos?.RvDF != null ? int.Parse(Infos?.RvDF) : null);

        [Description("Beinhaltet die Maßnahmeart/-nummer der Rentenversicherung.")]
        public TextToken RvMSATNR => new TextToken(Infos?.RvMSATNR);


        /// <summary>
        /// No-op, since the data is supplied through the constructor.
        /// </summary>
        public override Task LoadData(object PrimaryKey)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// ToString liefert den Inhalt des Kontakts
        /// </summary>
        /// <returns></returns>
        public override string ToString() => Institut?.ToString();
    }
}

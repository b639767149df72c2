using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Raldero.Types.Attributes;
using System.ComponentModel;
using Microsoft.EntityFrameworkCore;

namespace Raldero.Tokens.TokenModel
{
    /// <summary>
    /// Ermöglicht den Zugriff auf die Zusatzdaten für abH-Fälle.
    /// </summary>
    [DataType("abH-Zusatzdaten (EMAW)", "abH-Zusatz-EMAW")]
    [Category("Teilnahmedaten - abH")]
    public class TnAbhToken : TokenBase
    {
        /// <summary>
        /// Der Primärschlüssel zur Abfrage des Platzhalters in der Datenbank.
        /// </summary>
        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Teilnahme;

        /// <summary>
        /// Null until LoadData finds a row. Every field then yields an empty token.
        /// </summary>
        private TeilnehmerMaßnahmedaten? Tn;

        /// <summary>
        /// Initialisiert die Instanz des Platzhalters und speichert die Referenz auf den Tokenizer
        /// </summary>
        /// <param name="Tokenizer"></param>
        public TnAbhToken(Tokenizer Tokenizer) : base(Tokenizer)
        {
            // Sets the Tokenizer again after the base constructor, with the same instance.
            this.Tokenizer = Tokenizer;
        }

        /// <summary>
        /// Der kanonische Name des Platzhalters (wie im Datenbankfeld FeldDaten.Feldname).
        /// </summary>
        [DontShowInReport]
        public override string PrimaryTokenname => "abH";

        /// <summary>
        /// Unterstützt das automatische Nachladen der relevanten Daten durch den IngeTokenizer
        /// </summary>
        [DontShowInReport]
        public override bool SupportsLoadData => true;

        /// <summary>
        /// Dem TnAbhToken darf kein führender Punkt vorangehen.
        /// Es ist ein Fehler, es in der Form .abH zu verwenden.
        /// </summary>
        [DontShowInReport]
        public override bool IsRootToken => false;


        /// <summary>
        /// Die abH-Gesamtstunden.
        /// </summary>
        public TextToken Stunden => new(Tn?.AbhStundenGesamt);

        /// <summary>
        /// Die abH-Stunden in den einzelnen Förderbereichen.
        /// </summary>
        public TextToken Förderbereich => new(Tn?.AbhStundenFörderbereich);

        /// <summary>
        /// Die Verteilung der abH-Stunden auf die einzelnen Förderbereiche.
        /// </summary>
        public TextToken Verteilung => new(Tn?.AbhStundenLageVerteilung);

        /// <summary>
        /// Gibt an, ob sozialpädagogische Betreuung erforderlich ist.
        /// </summary>
        public BoolToken SozialpädagogischeBetreuung => new(Tn?.AbhSozPädBetreuung);

        /// <summary>
        /// Gibt an, ob berufspraktische Inhalte vorgesehen sind.
        /// </summary>
        public BoolToken BerufspraktischeInhalte => new(Tn?.AbhBerufspraktischeInhalte);

        /// <summary>
        /// Die abH-Sollstunden.
        /// </summary>
        public ZahlToken<double> SollStunden => new(Tn?.AbhSollstunden);

        /// <summary>
        /// Weitere Notizen und Bemerkungen.
        /// </summary>
        public TextToken Bemerkungen => new(Tn?.AbhBemerkungen);

        /// <summary>
        /// Holt die benötigten Daten für den Platzhalter
        /// </summary>
        /// <param name="PrimaryKey"></param>
        /// <returns></returns>
        public override async Task LoadData(object PrimaryKey)
        {
            this.PrimaryKey = PrimaryKey;

            await using var db = Raldero.Tokens.Tokenizer.NewDataContext();

            // The primary key is a participation ID, matched against TeilnahmeverlaufID.
            // SingleOrDefaultAsync returns null when no abH data exists and throws if there are
            // several rows.
            var Tn = await db.TeilnehmerMaßnahmedaten.OfType<TeilnehmerMaßnahmedaten>().AsNoTracking()
                                .Where(x=>x.TeilnahmeverlaufID == PrimaryKeyInt)
                                .SingleOrDefaultAsync();
            // The entity is read without tracking and stays usable after the context is disposed,
            // since all fields are plain columns.
            this.Tn = Tn;
        }

        /// <summary>
        /// Gibt den Platzhalter als Zeichenkette für den exportierten Text (Eingabe.doc) zurück.
        /// <note type="note">
        /// Damit der Platzhalter in Dokumente eingefügt werden kann, muss er um ein bestimmtes Datenfeld erweitert werden,
        /// z.B. Kursart.
        /// </note>
        /// </summary>
        /// <returns></returns>
        /// <exception cref="ArgumentException">Falls der Platzhalter nicht um ein bestimmtes Datenfeld erweitert ist.</exception>
        public override string? ToString()
        {
            // A bare abH placeholder has no value of its own. With SuppressExceptions it renders
            // as null, otherwise generation stops with an error telling the user to add a field.
            if (Tokenizer?.SuppressExceptions ?? false) return null;
            throw new ArgumentException("Der abH-Platzhalter muss erweitert werden (z.B. mit .Stunden).");
        }
    }
}

/*
 * Exposes the attributes of one attendance key (Ausprägung) as report tokens. It can hold a base
 * key, a measure-specific key or a client-specific key. Data arrives only through the
 * constructors, because loading by primary key is switched off and throws. Every token property
 * reads the stored entity with null-conditional access, so a token built without an entity yields
 * tokens wrapping null. Flags that exist only on the measure-specific type are read through an
 * as-cast and also come out null for the other kinds. The list display text and ToString both
 * return the key's symbol.
 */
using Priletra.life.data.EntityClasses;

using Raldero.Types.Attributes;

namespace Raldero.Tokens.TokenModel {
    [DataType("Anwesenheitsschlüssel", "Anwesenheitsschlüssel")]
    [Description("Hiermit können Sie Angaben zu Anwesenheitsschlüsseln (Ausprägungen) ermitteln.")]
    public class AwSchlüsselToken : TokenBase, ISupportsListToken {
        /// <summary>
        /// Stays null when only the Tokenizer constructor is used. The measure and client variants
        /// are stored here through the base type, so the cast-based tokens below have to recover
        /// the measure type.
        /// </summary>
        Anwesenheitsschluessel? Data;

        [DontShowInReport]
        public override string PrimaryTokenname
            => "AwSchlüssel";

        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; }

        /// <summary>
        /// Paired with LoadData below. The framework is told not to load, and a call anyway throws
        /// NotSupportedException.
        /// </summary>
        [DontShowInReport]
        public override bool SupportsLoadData => false;
        public override System.Threading.Tasks.Task LoadData(object PrimaryKey) => throw new NotSupportedException();

        [DontShowInReport]
        public override bool IsRootToken => false;

        /// <summary>
        /// Builds a token with no entity, so every token property below yields a null-valued token.
        /// </summary>
        public AwSchlüsselToken(Tokenizer Tokenizer)
            : base(Tokenizer) { }

        public AwSchlüsselToken(Tokenizer Tokenizer, Anwesenheitsschluessel schlüssel)
            : base(Tokenizer) {
            Data = schlüssel;
        }

        /// <summary>
        /// Only an entity stored through this constructor makes the as-cast properties (IstAub…,
        /// Ist…Schlüssel, Untermenü) return real values.
        /// </summary>
        public AwSchlüsselToken(Tokenizer Tokenizer, AnwesenheitsschluesselMassnahmen schlüssel)
            : base(Tokenizer) {
            Data = schlüssel;
        }

        /// <summary>
        /// A client-specific key supplies only the base fields here. The measure-only flags come
        /// out null unless this type is itself an AnwesenheitsschluesselMassnahmen.
        /// </summary>
        public AwSchlüsselToken(Tokenizer Tokenizer, AnwesenheitsschluesselMandanten schlüssel)
            : base(Tokenizer) {
            Data = schlüssel;
        }

        #region Controller Context Tokens
        // --------------------------------------------
        // ---    Hier sind die Tokens anzugeben    ---
        // ---           (Token Deklaration)        ---
        // --------------------------------------------
        [Description("Gibt das ein- oder zweistellige Symbol für diese Ausprägung aus.")]
        public TextToken Symbol
            => new(Data?.Symbol);

        [Description("Gibt die Bezeichnung für diese Ausprägung aus.")]
        public TextToken Bezeichnung
            => new(Data?.Bezeichnung);

        [Description("Gibt die Namen für diese Ausprägung aus, der in der elektronischen Maßnahmeabwicklung der BA verwendet wird.")]
        public TextToken EmawName 
            => new(Data?.emawName);

        [Description("Gibt die Namen für diese Ausprägung aus, der in der elektronischen Maßnahmeabwicklung der BA im Rahmen der Planung verwendet wird.")]
        public TextToken EmawNamePlanung
            => new(Data?.emawNamePlanung);

        [Description("Gibt die Hintergrundfarbe für diese Ausprägung als hexadezimalen Wert aus.")]
        public TextToken Hintergrundfarbe
            => new(Data?.FarbeHintergrund);

        [Description("Gibt die Vordergrundfarbe für diese Ausprägung als hexadezimalen Wert aus.")]
        public TextToken Vordergrundfarbe
            => new(Data?.FarbeVordergrund);

        [Description("Gibt die interne Id für diese Ausprägung aus.")]
        [DirectoryVisibility(false, false)]
        public ZahlToken<int> ID
            => new(Data?.ID);

        /// <summary>
        /// When Data is not an AnwesenheitsschluesselMassnahmen, the as-cast gives null and the
        /// token wraps null rather than false. The same pattern applies to every cast-based flag
        /// below.
        /// </summary>
        [Description("Gibt an, dass diese Ausprägung im Rahmen der Arbeitsunfähigkeitsbescheinigung als Folgebescheinigung genutzt wird.")]
        [DirectoryVisibility(false, false)]
        public BoolToken IstAubFolge
            => new((Data as AnwesenheitsschluesselMassnahmen)?.IstAUBFolgeSchlüssel);

        /// <summary>
        /// Same as-cast pattern: null for keys that are not measure-specific.
        /// </summary>
        [Description("Gibt an, dass diese Ausprägung im Rahmen der Arbeitsunfähigkeitsbescheinigung für ein Kind genutzt wird.")]
        [DirectoryVisibility(false, false)]
        public BoolToken IstAubKindkrank
            => new((Data as AnwesenheitsschluesselMassnahmen)?.IstAUBKindkrankSchlüssel);

        /// <summary>
        /// Same as-cast pattern: null for keys that are not measure-specific.
        /// </summary>
        [Description("Gibt an, dass diese Ausprägung im Rahmen der Arbeitsunfähigkeitsbescheinigung genutzt wird.")]
        [DirectoryVisibility(false, false)]
        public BoolToken IstAub
            => new((Data as AnwesenheitsschluesselMassnahmen)?.IstAUBSchlüssel);

        /// <summary>
        /// Read from the base type, so this flag is available for every kind of key.
        /// </summary>
        [Description("Gibt an, dass diese Ausprägung im Rahmen elektronischen Maßnahmeabwicklung der BA relevant ist.")]
        public BoolToken IstEmawRelevant
            => new(Data?.IstEmawRelevant);

        [Description("Gibt an, dass diese Ausprägung im Rahmen der Reisekostenabrechnung als \"entschuldigt\" gewertet wird.")]
        [DirectoryVisibility(false, false)]
        public BoolToken IstFkEntschuldigt
            => new(Data?.IstFkEntschuldigt);

        [Description("Gibt an, dass diese Ausprägung im Rahmen der Reisekostenabrechnung als \"krank\" gewertet wird.")]
        [DirectoryVisibility(false, false)]
        public BoolToken IstFkKrank
            => new(Data?.IstFkKrank);

        [Description("Gibt an, dass diese Ausprägung im Rahmen der Reisekostenabrechnung als \"sonstige\" gewertet wird.")]
        [DirectoryVisibility(false, false)]
        public BoolToken IstFkSonstige
            => new(Data?.IstFkSonstige);

        [Description("Gibt an, dass diese Ausprägung im Rahmen der Reisekostenabrechnung als \"unentschuldigt\" gewertet wird.")]
        [DirectoryVisibility(false, false)]
        public BoolToken IstFkUnentschuldigt
            => new(Data?.IstFkUnentschuldigt);

        [Description("Gibt an, dass diese Ausprägung im Rahmen der Reisekostenabrechnung als \"Urlaub/Ferien\" gewertet wird.")]
        [DirectoryVisibility(false, false)]
        public BoolToken IstFkUrlaub
            => new(Data?.IstFkUrlaub);

        [Description("Gibt an, dass diese Ausprägung ein Fehlen wegen Kurswechsel nach $14 Abs. 4 IntV bedeutet.")]
        [DirectoryVisibility(false, false)]
        public BoolToken IstBamfP14
            => new(Data?.IstBamfParagraph14);

        [Description("Gibt an, dass diese Ausprägung in der Anwesenheitsplanung eingesetzt werden kann.")]
        public BoolToken IstPlanung
            => new(Data?.IstPlanung);

        /// <summary>
        /// The as-cast limits this flag to measure-specific keys, and other kinds yield null.
        /// </summary>
        [Description("Gibt an, dass diese Ausprägung genutzt wird, wenn eine Anwesenheit aus einer praktischen Tätigkeit generiert wird.")]
        [DirectoryVisibility(false, false)]
        public BoolToken IstTätigkeitSchlüssel
            => new((Data as AnwesenheitsschluesselMassnahmen)?.IstTätigkeitSchlüssel);

        /// <summary>
        /// The as-cast limits this flag to measure-specific keys, and other kinds yield null.
        /// </summary>
        [Description("Gibt an, dass diese Ausprägung genutzt wird, wenn eine Anwesenheit aus einem Unterricht generiert wird.")]
        [DirectoryVisibility(false, false)]
        public BoolToken IstUnterrichtSchlüssel
            => new((Data as AnwesenheitsschluesselMassnahmen)?.IstUnterrichtSchlüssel);

        /// <summary>
        /// The as-cast limits this flag to measure-specific keys, and other kinds yield null.
        /// </summary>
        [Description("Gibt an, dass diese Ausprägung genutzt wird, wenn eine Anwesenheit aus einem Urlaubseintrag generiert wird.")]
        [DirectoryVisibility(false, false)]
        public BoolToken IstUrlaubSchlüssel
            => new((Data as AnwesenheitsschluesselMassnahmen)?.IstUrlaubSchlüssel);

        /// <summary>
        /// Wraps the stored sort value, or null when no entity is held.
        /// </summary>
        [Description("Gibt die gewünschte Reihenfolge der Ausprägungen an.")]
        [DirectoryVisibility(false, false)]
        public ZahlToken<int> Reihenfolge
            => new(Data?.Reihenfolge);

        /// <summary>
        /// Read only from measure-specific keys through the as-cast, and null otherwise.
        /// </summary>
        [Description("Gibt an, dass diese Ausprägung im Untermenü \"Weitere Ausprägungen\" der Anwesenheitsliste angezeigt wird.")]
        [DirectoryVisibility(false, false)]
        public BoolToken Untermenü
            => new((Data as AnwesenheitsschluesselMassnahmen)?.Untermenue);
        #endregion

        #region Helper Methods
        /// <summary>
        /// Delegates to the list display text, so string conversion of the token shows the symbol.
        /// </summary>
        public override string ToString()
            => GetListItemDisplayText();

        /// <summary>
        /// The null-forgiving operator only silences the compiler. The result is still null when
        /// Data or its Symbol is null.
        /// </summary>
        public string GetListItemDisplayText()
            => Data?.Symbol!;
        #endregion
    }
}

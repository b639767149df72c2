/*
 * Exposes one indicator entry together with its participant record (MasterEntry) as a placeholder
 * token for templates. Each property wraps a field of the indicator, its competency area or its
 * base competency in a new TextToken or ZahlToken every time it is read. The fw properties use
 * GetForm to find the participant's numbered form and then this indicator's value in it. The
 * assessment properties use GetResultForBaseCompetency to search the results of all forms. The
 * fields are set only by the three-argument constructor, LoadData does nothing, and the bare token
 * has no text, so a template has to name a member.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Raldero.Tokens.TokenModel
{
    [DataType("SSA-Eintrag", "SSA-Einträge")]
    [Description("Hiermit können die Bewertungseinträge innerhalb der SSA abgerufen werden.")]
    public class ProfilingEintragToken : TokenBase, ISupportsListToken
    {
        /// <summary>
        /// Indicator this token describes; Profilkompetenz leads from it to the competency area and
        /// on to the base competency. Null after either shorter constructor, in which case every
        /// Entry?. chain below yields null.
        /// </summary>
        readonly Priletra.life.data.EntityClasses.ProfilingVorlagenIndikatoren Entry;
        /// <summary>
        /// Participant record whose FormulareTn list holds the filled-in forms; GetForm and
        /// GetResultForBaseCompetency both read it.
        /// </summary>
        readonly Priletra.life.data.EntityClasses.ProfilingTn MasterEntry;

        public ProfilingEintragToken() : base() { }

        public ProfilingEintragToken(Tokenizer Tokenizer) : base(Tokenizer)
        {

        }

        /// <summary>
        /// Only constructor that sets Entry and MasterEntry, so the token receives its data here
        /// rather than through LoadData.
        /// </summary>
        public ProfilingEintragToken(Tokenizer tokenizer, Priletra.life.data.EntityClasses.ProfilingVorlagenIndikatoren indicator,
            Priletra.life.data.EntityClasses.ProfilingVorlagenKompetenzen competency, Priletra.life.data.EntityClasses.ProfilingTn masterEntry)
            : base(tokenizer)
        {
            Entry = indicator;
            MasterEntry = masterEntry;
        }

        [Types.Attributes.DontShowInReport]
        public override string PrimaryTokenname => "ProfilingEintrag";

        [Types.Attributes.DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; }

        [Types.Attributes.DontShowInReport]
        public override bool SupportsLoadData => false;

        [Types.Attributes.DontShowInReport]
        public override bool IsRootToken => false;

        #region Basiskompetenzen
        /// <summary>
        /// If Entry is null the whole member chain short-circuits and the TextToken receives null.
        /// </summary>
        [Description("Beinhaltet den Namen der Basiskompetenz bzw. Qualifizierungssequenz.")]
        public TextToken Kompetenz => new(Entry?.Profilkompetenz.Basiskompetenz.Bezeichnung);

        [Description("Beinhaltet eine Beschreibung zur Basiskompetenz bzw. Qualifizierungssequenz.")]
        public TextToken KompetenzBeschreibung => new(Entry?.Profilkompetenz.Basiskompetenz.Beschreibung);

        /// <summary>
        /// Takes Bewertung from the first result, across all forms, whose KompetenzID equals this
        /// entry's base competency ID; no match gives null.
        /// </summary>
        [Description("Beinhaltet Einschätzung zur Basiskompetenz bzw. Qualifizierungssequenz.")]
        public TextToken KompetenzEinschätzung => new(GetResultForBaseCompetency(Entry?.Profilkompetenz.Basiskompetenz)?.Bewertung);

        /// <summary>
        /// Same lookup as KompetenzEinschätzung but takes Foerderbedarf; the search runs again on
        /// every read.
        /// </summary>
        [Description("Beinhaltet den Förderbedarf zur Basiskompetenz bzw. Qualifizierungssequenz.")]
        public TextToken KompetenzFörderbedarf => new(GetResultForBaseCompetency(Entry?.Profilkompetenz.Basiskompetenz)?.Foerderbedarf);

        [Description("Beinhaltet einen Sortierwert, der die Reihenfolge der Basiskompetenzen bestimmt.")]
        public ZahlToken<int> KompetenzFolge => new(Entry?.Profilkompetenz.Basiskompetenz.Reihenfolge);
        #endregion

        #region Kompetenzbereiche
        /// <summary>
        /// This region reads the competency area one level up from the indicator, which is
        /// Profilkompetenz itself.
        /// </summary>
        [Description("Beinhaltet den Namen des Kompetenzbereichs.")]
        public TextToken Kompetenzbereich => new(Entry?.Profilkompetenz.Bezeichnung);

        [Description("Beinhaltet eine Beschreibung zum Kompetenzbereich.")]
        public TextToken KompetenzbereichBeschreibung => new(Entry?.Profilkompetenz.Beschreibung);

        [Description("Beinhaltet einen Sortierwert, der die Reihenfolge der Basiskompetenzen bestimmt.")]
        public ZahlToken<int> KompetenzbereichFolge => new(Entry?.Profilkompetenz.Reihenfolge);
        #endregion

        #region Indikatoren
        /// <summary>
        /// This region reads fields of the indicator itself.
        /// </summary>
        [Description("Beinhaltet den Namen des Indikators.")]
        public TextToken Indikator => new(Entry?.Bezeichnung);

        [Description("Beinhaltet eine Beschreibung zum Indikator.")]
        public TextToken IndikatorBeschreibung => new(Entry?.Beschreibung);

        [Description("Beinhaltet einen Sortierwert, der die Reihenfolge der Basiskompetenzen bestimmt.")]
        public ZahlToken<int> IndikatorFolge => new(Entry?.Reihenfolge);
        #endregion

        /// <summary>
        /// Reads form 1, exactly like fw1. When GetForm returns null, the null-conditional stops
        /// the chain and the ProfilingWertToken receives null. Otherwise it gets the first value
        /// row whose IndikatorID equals this indicator's ID, or null if the form has none.
        /// </summary>
        [Description("Beinhaltet den Wert im aktuellen Formular im Kontext.")]
        public ProfilingWertToken fw => new(Tokenizer, GetForm(1)?.ProfilingTnWerte!
                    .FirstOrDefault(x => x.IndikatorID == Entry.ID));

        /// <summary>
        /// fw1 to fw10 differ only in the form number passed to GetForm, and each carries
        /// DirectoryVisibility(false, false).
        /// </summary>
        [Description("Beinhaltet den Wert im Formular mit der angegebenen Nummer.")]
        [DirectoryVisibility(false, false)]
        public ProfilingWertToken fw1 => new(Tokenizer, GetForm(1)?.ProfilingTnWerte!
                    .FirstOrDefault(x => x.IndikatorID == Entry.ID));

        [Description("Beinhaltet den Wert im Formular mit der angegebenen Nummer.")]
        [DirectoryVisibility(false, false)]
        public ProfilingWertToken fw2 => new(Tokenizer, GetForm(2)?.ProfilingTnWerte!
                    .FirstOrDefault(x => x.IndikatorID == Entry.ID));

        [Description("Beinhaltet den Wert im Formular mit der angegebenen Nummer.")]
        [DirectoryVisibility(false, false)]
        public ProfilingWertToken fw3 => new(Tokenizer, GetForm(3)?.ProfilingTnWerte!
                    .FirstOrDefault(x => x.IndikatorID == Entry.ID));

        [Description("Beinhaltet den Wert im Formular mit der angegebenen Nummer.")]
        [DirectoryVisibility(false, false)]
        public ProfilingWertToken fw4 => new(Tokenizer, GetForm(4)?.ProfilingTnWerte!
                    .FirstOrDefault(x => x.IndikatorID == Entry.ID));

        [Description("Beinhaltet den Wert im Formular mit der angegebenen Nummer.")]
        [DirectoryVisibility(false, false)]
        public ProfilingWertToken fw5 => new(Tokenizer, GetForm(5)?.ProfilingTnWerte!
                    .FirstOrDefault(x => x.IndikatorID == Entry.ID));

        [Description("Beinhaltet den Wert im Formular mit der angegebenen Nummer.")]
        [DirectoryVisibility(false, false)]
        public ProfilingWertToken fw6 => new(Tokenizer, GetForm(6)?.ProfilingTnWerte!
                    .FirstOrDefault(x => x.IndikatorID == Entry.ID));

        [Description("Beinhaltet den Wert im Formular mit der angegebenen Nummer.")]
        [DirectoryVisibility(false, false)]
        public ProfilingWertToken fw7 => new(Tokenizer, GetForm(7)?.ProfilingTnWerte!
                    .FirstOrDefault(x => x.IndikatorID == Entry.ID));

        [Description("Beinhaltet den Wert im Formular mit der angegebenen Nummer.")]
        [DirectoryVisibility(false, false)]
        public ProfilingWertToken fw8 => new(Tokenizer, GetForm(8)?.ProfilingTnWerte!
                    .FirstOrDefault(x => x.IndikatorID == Entry.ID));

        [Description("Beinhaltet den Wert im Formular mit der angegebenen Nummer.")]
        [DirectoryVisibility(false, false)]
        public ProfilingWertToken fw9 => new(Tokenizer, GetForm(9)?.ProfilingTnWerte!
                    .FirstOrDefault(x => x.IndikatorID == Entry.ID));

        [Description("Beinhaltet den Wert im Formular mit der angegebenen Nummer.")]
        [DirectoryVisibility(false, false)]
        public ProfilingWertToken fw10 => new(Tokenizer, GetForm(10)?.ProfilingTnWerte!
                    .FirstOrDefault(x => x.IndikatorID == Entry.ID));

        /// <summary>
        /// Maps a 1-based form number onto MasterEntry.FormulareTn. With three forms, GetForm(2)
        /// returns index 1, and GetForm(4) returns null because 3 &lt; 4. The order of FormulareTn
        /// decides which form counts as number one.
        /// </summary>
        Priletra.life.data.EntityClasses.ProfilingTnFormulare GetForm(int i)
        {
            if (MasterEntry.FormulareTn.Count < i) { return null; }
            return MasterEntry.FormulareTn[i - 1];
        }

        /// <summary>
        /// Flattens the Ergebnisse of all forms in FormulareTn order and returns the first whose
        /// KompetenzID matches the base competency reached through Entry. An earlier form's result
        /// therefore wins over a later one for the same competency, and the result is null when
        /// nothing matches.
        /// </summary>
        Priletra.life.data.EntityClasses.ProfilingTnErgebnisse1 GetResultForBaseCompetency(Priletra.life.data.EntityClasses.Kompetenzen baseCompetency)
        {
            return MasterEntry.FormulareTn
                .SelectMany(f => f.Ergebnisse)
                .FirstOrDefault(x => x.KompetenzID == Entry?.Profilkompetenz.Basiskompetenz.ID);
        }

        /// <summary>
        /// Nothing to load, in line with SupportsLoadData being false; the data comes from the
        /// constructor.
        /// </summary>
        public override Task LoadData(object PrimaryKey)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// The token has no text of its own. With SuppressExceptions set on the tokenizer it yields
        /// null; otherwise it throws, so a template using the bare placeholder fails with a message
        /// asking for a member such as .Bezeichnung.
        /// </summary>
        public override string ToString()
        {
            if (Tokenizer?.SuppressExceptions == true) { return null; }

            throw new ArgumentException("Der ProfilingEintrag-Platzhalter muss erweitert werden, z.B. mit .Bezeichnung.");
        }

        /// <summary>
        /// List display delegates to ToString, so a list of these tokens follows the same
        /// throw-or-null rule.
        /// </summary>
        public string GetListItemDisplayText()
        {
            return ToString();
        }
    }
}

/*
 * Exposes one profiling indicator of one participant as a report token, whose properties return
 * text, number and per-form value sub-tokens. The three-argument constructor stores the indicator
 * and the participant's master record. Names, descriptions and sort values come from the indicator
 * and its Profilkompetenz chain. Assessments and form values are looked up in the master record's
 * FormulareTn list. The token cannot load itself by key or render on its own, so templates must
 * address one of its properties.
 */
using Raldero.Tokens.SqlFunctions;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.StaticMethods;
using Priletra.life.Databases;
using Priletra.life.DataType;
using Priletra.life.Databases;
using Priletra.life.Qualifizierung.stat;
using Priletra.life.DataType;
using Priletra.life.Types;
using Priletra.Profiling;
using Priletra.Resources.DocumentCreation;
using Priletra.Resources.Messages;
using Priletra.Resources.RegularProgramManagement;
using Raldero.Types.Attributes;
using System;
using System.Linq;
using System.Threading.Tasks;
using Raldero.Tokens.ExtensionClasses;
using Raldero.Types;
using Raldero.Types.ClassInterfaces;
using Priletra.Resources.AdministrateUserManagement;
using Priletra.Resources.PlanningTeam.Teilnehmerlisten;
using Raldero.Tokens.Attributes;

#nullable enable

namespace Raldero.Tokens.TokenModel
{
    /// <summary>
    /// Registered under singular and plural display names. Because IsRootToken is false and
    /// SupportsLoadData is false, an instance only gets its data through the constructor.
    /// </summary>
    [TokenDatatype("SSA-Eintrag", "SSA-Einträge")]
    [TokenDescription("Hiermit können die Bewertungseinträge innerhalb der SSA abgerufen werden.")]
    public class ProfilingEintragToken : TokenBase
    {
        /// <summary>
        /// Indicator behind most properties. It is null when built through the parameterless or
        /// tokenizer-only constructor, and then the text and number properties receive null.
        /// </summary>
        private readonly ProfilingVorlagenIndikatoren? Entry;
        /// <summary>
        /// Participant profiling record whose forms feed GetForm and GetResultForBaseCompetency.
        /// </summary>
        private readonly ProfilingTn? MasterEntry;

        public ProfilingEintragToken() : base()
        {
        }

        public ProfilingEintragToken(Tokenizer Tokenizer) : base(Tokenizer)
        {
        }

        /// <summary>
        /// Both references are only stored here; every property re-reads them on each access, so
        /// nothing is cached.
        /// </summary>
        public ProfilingEintragToken(Tokenizer tokenizer, ProfilingVorlagenIndikatoren indicator, ProfilingVorlagenKompetenzen competency, ProfilingTn masterEntry) : base(tokenizer)
        {
            Entry = indicator;
            MasterEntry = masterEntry;
        }

        [DontShowInReport()]
        public override string PrimaryTokenname => "ProfilingEintrag";

        [DontShowInReport()]
        public override ReferenceType PrimaryKeyType => ReferenceType.None;

        [DontShowInReport()]
        public override bool SupportsLoadData => false;

        [DontShowInReport()]
        public override bool IsRootToken => false;

        /// <summary>
        /// Entry.Profilkompetenz is the competency area and its Basiskompetenz is the base
        /// competency; the null-conditional guards only Entry itself.
        /// </summary>
        [TokenDescription("Beinhaltet den Namen der Basiskompetenz bzw. Qualifizierungssequenz.")]
        public TextToken Kompetenz => new(Entry?.Profilkompetenz.Basiskompetenz.Bezeichnung);

        [TokenDescription("Beinhaltet eine Beschreibung zur Basiskompetenz bzw. Qualifizierungssequenz.")]
        public TextToken KompetenzBeschreibung => new(Entry?.Profilkompetenz.Basiskompetenz.Beschreibung);

        /// <summary>
        /// The result is looked up across all forms, and a missing result yields a null text rather
        /// than an error.
        /// </summary>
        [TokenDescription("Beinhaltet Einschätzung zur Basiskompetenz bzw. Qualifizierungssequenz.")]
        public TextToken KompetenzEinschätzung => new(GetResultForBaseCompetency(Entry?.Profilkompetenz.Basiskompetenz)?.Bewertung);

        [TokenDescription("Beinhaltet den Förderbedarf zur Basiskompetenz bzw. Qualifizierungssequenz.")]
        public TextToken KompetenzFörderbedarf => new(GetResultForBaseCompetency(Entry?.Profilkompetenz.Basiskompetenz)?.Foerderbedarf);

        [TokenDescription("Beinhaltet einen Sortierwert, der die Reihenfolge der Basiskompetenzen bestimmt.")]
        public ZahlToken<int> KompetenzFolge => new(Entry?.Profilkompetenz.Basiskompetenz.Reihenfolge);

        /// <summary>
        /// The area-level properties read Profilkompetenz directly instead of its Basiskompetenz.
        /// </summary>
        [TokenDescription("Beinhaltet den Namen des Kompetenzbereichs.")]
        public TextToken Kompetenzbereich => new(Entry?.Profilkompetenz.Bezeichnung);

        [TokenDescription("Beinhaltet eine Beschreibung zum Kompetenzbereich.")]
        public TextToken KompetenzbereichBeschreibung => new(Entry?.Profilkompetenz.Beschreibung);

        [TokenDescription("Beinhaltet einen Sortierwert, der die Reihenfolge der Basiskompetenzen bestimmt.")]
        public ZahlToken<int> KompetenzbereichFolge => new(Entry?.Profilkompetenz.Reihenfolge);

        [TokenDescription("Beinhaltet den Namen des Indikators.")]
        public TextToken Indikator => new(Entry?.Bezeichnung);

        [TokenDescription("Beinhaltet eine Beschreibung zum Indikator.")]
        public TextToken IndikatorBeschreibung => new(Entry?.Beschreibung);

        [TokenDescription("Beinhaltet einen Sortierwert, der die Reihenfolge der Basiskompetenzen bestimmt.")]
        public ZahlToken<int> IndikatorFolge => new(Entry?.Profilkompetenz.Basiskompetenz.Reihenfolge);

        /// <summary>
        /// fw1 to fw20 each take the form with that one-based number and pick the first value whose
        /// IndikatorID equals Entry.ID. If the participant has fewer forms, the sub-token gets
        /// null; for example, with 3 forms fw3 reads FormulareTn[2] and fw4 receives null.
        /// </summary>
        [TokenDescription("Beinhaltet den Wert im Formular mit der angegebenen Nummer.")]
        public ProfilingWertToken fw1 => new(Tokenizer, GetForm(1)?.ProfilingTnWerte.FirstOrDefault(x => x.IndikatorID == Entry.ID));

        public ProfilingWertToken fw2 => new(Tokenizer, GetForm(2)?.ProfilingTnWerte.FirstOrDefault(x => x.IndikatorID == Entry.ID));

        public ProfilingWertToken fw3 => new(Tokenizer, GetForm(3)?.ProfilingTnWerte.FirstOrDefault(x => x.IndikatorID == Entry.ID));

        public ProfilingWertToken fw4 => new(Tokenizer, GetForm(4)?.ProfilingTnWerte.FirstOrDefault(x => x.IndikatorID == Entry.ID));

        public ProfilingWertToken fw5 => new(Tokenizer, GetForm(5)?.ProfilingTnWerte.FirstOrDefault(x => x.IndikatorID == Entry.ID));

        public ProfilingWertToken fw6 => new(Tokenizer, GetForm(6)?.ProfilingTnWerte.FirstOrDefault(x => x.IndikatorID == Entry.ID));

        public ProfilingWertToken fw7 => new(Tokenizer, GetForm(7)?.ProfilingTnWerte.FirstOrDefault(x => x.IndikatorID == Entry.ID));

        public ProfilingWertToken fw8 => new(Tokenizer, GetForm(8)?.ProfilingTnWerte.FirstOrDefault(x => x.IndikatorID == Entry.ID));

        public ProfilingWertToken fw9 => new(Tokenizer, GetForm(9)?.ProfilingTnWerte.FirstOrDefault(x => x.IndikatorID == Entry.ID));

        public ProfilingWertToken fw10 => new(Tokenizer, GetForm(10)?.ProfilingTnWerte.FirstOrDefault(x => x.IndikatorID == Entry.ID));

        public ProfilingWertToken fw11 => new(Tokenizer, GetForm(11)?.ProfilingTnWerte.FirstOrDefault(x => x.IndikatorID == Entry.ID));

        public ProfilingWertToken fw12 => new(Tokenizer, GetForm(12)?.ProfilingTnWerte.FirstOrDefault(x => x.IndikatorID == Entry.ID));

        public ProfilingWertToken fw13 => new(Tokenizer, GetForm(13)?.ProfilingTnWerte.FirstOrDefault(x => x.IndikatorID == Entry.ID));

        public ProfilingWertToken fw14 => new(Tokenizer, GetForm(14)?.ProfilingTnWerte.FirstOrDefault(x => x.IndikatorID == Entry.ID));

        public ProfilingWertToken fw15 => new(Tokenizer, GetForm(15)?.ProfilingTnWerte.FirstOrDefault(x => x.IndikatorID == Entry.ID));

        public ProfilingWertToken fw16 => new(Tokenizer, GetForm(16)?.ProfilingTnWerte.FirstOrDefault(x => x.IndikatorID == Entry.ID));

        public ProfilingWertToken fw17 => new(Tokenizer, GetForm(17)?.ProfilingTnWerte.FirstOrDefault(x => x.IndikatorID == Entry.ID));

        public ProfilingWertToken fw18 => new(Tokenizer, GetForm(18)?.ProfilingTnWerte.FirstOrDefault(x => x.IndikatorID == Entry.ID));

        public ProfilingWertToken fw19 => new(Tokenizer, GetForm(19)?.ProfilingTnWerte.FirstOrDefault(x => x.IndikatorID == Entry.ID));

        public ProfilingWertToken fw20 => new(Tokenizer, GetForm(20)?.ProfilingTnWerte.FirstOrDefault(x => x.IndikatorID == Entry.ID));

        /// <summary>
        /// Maps a one-based form number to the list index. With Count 2, i = 3 fails the check (2
        /// &lt; 3) and yields null, while i = 2 returns FormulareTn[1].
        /// </summary>
        private ProfilingTnFormulare? GetForm(int i)
        {
            if (MasterEntry.FormulareTn.Count < i)
                return null;

            return MasterEntry.FormulareTn[i - 1];
        }


        private ProfilingTnErgebnisse1? GetResultForBaseCompetency(Kompetenzen? baseCompetency)
        {
            // Flattens the Ergebnisse of every form in list order and keeps the first whose
            // KompetenzID matches the entry's base competency, so an earlier form wins when
            // several forms hold a result for it.
            return MasterEntry.FormulareTn.SelectMany(f => f.Ergebnisse).FirstOrDefault(x => x.KompetenzID == Entry?.Profilkompetenz.Basiskompetenz.ID);
        }

        /// <summary>
        /// Nothing is loaded by key; this matches SupportsLoadData being false and PrimaryKeyType
        /// being None.
        /// </summary>
        public override Task LoadData(int PrimaryKey)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Rendering the token itself has no meaning, because only its properties carry values.
        /// </summary>
        public override string? ToString()
        {
            // The comparison to true also covers a null Tokenizer, which therefore falls through
            // to the exception rather than returning null.
            if ((Tokenizer?.SuppressExceptions) == true)
                return null;

            // The message tells template authors to extend the placeholder with a property.
            throw new ArgumentException("Der ProfilingEintrag-Platzhalter muss erweitert werden, z.B. mit .Bezeichnung.");
        }
    }
}

/*
 * Exposes one competency area of a strengths-and-weaknesses analysis to templates as a sub-token.
 * It holds an analysis and a current competency handed to its constructor and loads nothing
 * itself. Every property reads those two objects when it is accessed and wraps the value in a new
 * TextToken, ZahlToken or ListToken. Einträge additionally builds one entry token per remaining
 * indicator.
 */
using System.Linq;
using System.Threading.Tasks;
using Priletra.life.Content.Doku.Profiling.ViewModels;
using Priletra.life.data.EntityClasses;
using System.ComponentModel.DataAnnotations.Schema;
using Raldero.Tokens;
using Raldero.Types.Enums;
using Raldero.Types.Attributes;

namespace Raldero.Tokens.TokenModel
{
    /// <summary>
    /// The data-type names and help text are identical to those on AdvProfilingTnFormToken, so both
    /// tokens present under the same German labels.
    /// </summary>
    [DataType("St./Schw.-Analyse", "St./Schw.-Analysen"), Description("Hiermit können Daten zu Stärken-Schwächen-Analysen abgerufen werden. Wird im Kontext Eigener Seiten verwendet.", null)]
    public class AdvProfilingCompetencyToken : TokenBase
    {
        // Variables
        // Daten holen...
        private AnalysisViewModel Data;

        /// <summary>
        /// The competency whose values the properties expose; when it is null, the text, number and
        /// list properties wrap null instead of throwing.
        /// </summary>
        private ProfileCompetencyViewModel? CurrentComp;

        // Eigenschaften der Klasse

        [DontShowInReport]
        public override string PrimaryTokenname
        {
            get { return "ProfilingTnCompAdv"; }
        }

        [DontShowInReport]
        public override ReferenceType PrimaryKeyType
        { get; set; }

        /// <summary>
        /// LoadData is not supported and has an empty body, so the token only has data when it is
        /// built with the three-argument constructor; the tokenizer-only constructor leaves both
        /// fields null.
        /// </summary>
        [DontShowInReport]
        public override bool SupportsLoadData { get { return false; } }

        [DontShowInReport]
        public override bool IsRootToken { get { return false; } }

        // Konstruktor und überschriebene Funktionen

        public AdvProfilingCompetencyToken() : base() { }

        public AdvProfilingCompetencyToken(Tokenizer tokenizer) : this(tokenizer, null, null)
        {

        }

        public AdvProfilingCompetencyToken(Tokenizer tokenizer, AnalysisViewModel? data, ProfileCompetencyViewModel? comp) : base(tokenizer)
        {
            this.Data = data;
            this.CurrentComp = comp;
        }

        public override async Task LoadData(object? UnusedPrimaryKey)
        {
        }

        /// <summary>
        /// Returned when the token is used without a property; the text asks for the placeholder to
        /// be extended, for example with Bezeichnung or Wert.
        /// </summary>
        public override string ToString()
        {
            return "Dieser Platzhalter muss erweitert werden, z.B. mit Bezeichnung oder Wert.";
        }

        // Eigenschaften (Properties)

        [Description("Beinhaltet den Namen des Kompetenzbereichs.", null)]
        public TextToken Bezeichnung { get { return new TextToken(this.CurrentComp?.Bezeichnung); } }

        [Description("Beinhaltet eine Beschreibung zum Kompetenzbereich.", null)]
        public TextToken Beschreibung { get { return new TextToken(this.CurrentComp?.Beschreibung); } }

        [Description("Beinhaltet eine Liste aller zu den einzelnen Indikatoren enthaltenen Bemerkungen.", null)]
        public ListToken<TextToken> Bemerkungen
        {
            get
            {
                // Turns each indicator's CurrentNote into a TextToken in the indicators' stored
                // order, deleted ones included; a null competency passes a null array to the list.
                return
                    new ListToken<TextToken>(this.CurrentComp?.Indikatoren.Select(x => new TextToken(x.CurrentNote)).ToArray());
            }
        }

        [Description("Beinhaltet eine Liste aller zu den einzelnen Indikatoren enthaltenen Bemerkungen.", null)]
        public ListToken<TextToken> Indikatoren
        {
            get
            {
                // Builds exactly the same list of notes as Bemerkungen.
                return
                    new ListToken<TextToken>(this.CurrentComp?.Indikatoren.Select(x => new TextToken(x.CurrentNote)).ToArray());
            }
        }

        [Description("Beinhaltet das Kürzel für den Durchschnittswert aller Indikatoren in diesem Kompetenzbereich.", null)]
        public TextToken Wert { get { return new TextToken(this.CurrentComp?.DurchschnittAkronym); } }

        /// <summary>
        /// Durchschnitt goes through the null-conditional, so a missing competency gives the number
        /// token a null value rather than zero.
        /// </summary>
        [Description("Beinhaltet den Durchschnittswert aller Indikatoren in diesem Kompetenzbereich.", null)]
        public ZahlToken<double> WertZahl { get { return new ZahlToken<double>(this.CurrentComp?.Durchschnitt); } }

        [Description("Beinhaltet eine Beschreibung des Durchschnittswerts aller Indikatoren in diesem Kompetenzbereich.", null)]
        public TextToken WertText { get { return new TextToken(this.CurrentComp?.DurchschnittText); } }

        [Description("Beinhaltet die Bewertungseinträge (Indikatoren) zum Formular.", null)]
        public ListToken<ProfilingEintragToken> Einträge
        {
            get
            {
                // Keeps indicators whose TechDaten.Geloescht is false and sorts them by
                // Reihenfolge ascending. It then gives each entry token the indicator, competency
                // and analysis entities. Unlike the other properties it reads CurrentComp and Data
                // without null checks, so it requires both to be set.
                return new ListToken<ProfilingEintragToken>(this.CurrentComp.Indikatoren.Where(x => x.TechDaten.Geloescht == false).OrderBy(i => i.Reihenfolge).Select(x => new ProfilingEintragToken(Tokenizer, x.OriginalItem, this.CurrentComp.OriginalItem, this.Data.OriginalItem)).ToArray());
            }
        }


    }
}

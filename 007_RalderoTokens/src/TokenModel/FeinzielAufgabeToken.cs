/*
 * Wraps a single task row of a fine goal as a report token, reading its text, status, result,
 * performer group, order and record data straight from the entity given to the constructor. The
 * token cannot load itself: LoadData throws NotSupportedException unless the tokenizer suppresses
 * exceptions, in which case it returns with nothing loaded.
 */
using Raldero.Tokens.Enums;
using Raldero.Types.Enums;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.TypedViewClasses;
using System.Formats.Asn1;

namespace Raldero.Tokens.TokenModel
{
    [DataType("Aufgabe zum Feinziel")]
    [Description("Hiermit können Daten zu Aufgaben in Feinzielen bzw. Zielvereinbarungen abgerufen werden.")]
    public class FeinzielAufgabeToken : EntityTokenBase<FeinzieleAufgaben>
    {

        [DontShowInReport] public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Teilnahme;

        public FeinzielAufgabeToken()
        {
        }

        /// <summary>
        /// Leaves Entry null, so the properties pass null values and ToString returns null.
        /// </summary>
        public FeinzielAufgabeToken(Tokenizer tokenizer)
            : base(tokenizer, null)
        {
        }

        public FeinzielAufgabeToken(Tokenizer tokenizer, FeinzieleAufgaben Data)
            : base(tokenizer, Data)
        {
        }

        [DontShowInReport] public override string PrimaryTokenname => "FeinzielAufgabe";
        [DontShowInReport] public override bool SupportsLoadData => false;
        [DontShowInReport] public override bool IsRootToken { get; } = false;

        [Description("Beinhaltet die Aufgabe.")]
        public TextToken Aufgabe => new TextToken(this.Entry?.Aufgabe);

        [Description("Gibt den aktuellen Status der Aufgabe an.")]
        public EnumToken<AufgabenStatus> Status => new EnumToken<AufgabenStatus>(this.Entry?.Status);

        [Description("Beinhaltet das Ergebnis der Aufgabenerfüllung.")]
        public TextToken Ergebnis => new TextToken(this.Entry?.Ergebnis);

        [Description("Gibt die Ausführenden an. Dieser Wert ist abhängig vom auftragstypen. Die Zahlen stehen für eine bestimmte Gruppe von Beteiligten.")]
        public ZahlToken<int> Ausf => new ZahlToken<int>(int.TryParse(this.Entry?.Ausfuehrender, out var a) ? a : null);

        [Description("Eine Nummer, die die Reihenfolge der Aufgaben bestimmt.")]
        public ZahlToken<int> Sort => new ZahlToken<int>(this.Entry?.Reihenfolge);

        [Description("Die interne Identifikationsnummer des Eintrags.")]
        [DirectoryVisibility]
        public override ZahlToken<int> Id => new ZahlToken<int>(this.Entry?.ID);

        [Description("Stellt allgemeine Angaben zum Datensatz zur Verfügung.")]
        [DirectoryVisibility]
        public override TechDatenToken DsInfo => new TechDatenToken(this.Entry?.TechDaten);

        public override Task LoadData(object PrimaryKey)
        {
            // Data must come from the constructor; with SuppressExceptions the call completes and
            // Entry stays as it was given.
            if (!Tokenizer.SuppressExceptions)
                throw new NotSupportedException();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Null when there is no entry.
        /// </summary>
        public override string ToString() => Entry?.Aufgabe;
    }
}

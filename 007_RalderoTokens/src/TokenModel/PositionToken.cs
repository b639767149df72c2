/*
 * Exposes the position record of a person as report placeholders. LoadData fills the private
 * Positionen record, and the text, number and record-info properties read from it, wrapping null
 * values while it is empty. The record is found by an explicit position ID passed to the
 * constructor, which wins, or else through the person whose ID arrives as the primary key.
 */
using System.Linq;
using System.Threading.Tasks;
using NLog;
using Raldero.Types;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using static Priletra.life.data.EntityClasses.Positionen;
using Microsoft.EntityFrameworkCore;

namespace Raldero.Tokens.TokenModel
{
    /// <summary>
    /// Übergabe-Klasse für PositionToken
    /// </summary>
    [DataType("Position im Betrieb", "Positionen", "Position")]
    public class PositionToken : TokenBase
    {
        #region Context-relevante Daten
        /// <summary>
        /// Loaded record. It is null until LoadData runs or when nothing matches, and every
        /// property then wraps a null value.
        /// </summary>
        internal Positionen Position;

        /// <summary>
        /// The primary key handed to LoadData is a person ID, used only when PositionId is not set.
        /// </summary>
        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Person;

        /// <summary>
        /// Optional direct position ID. When it is set, LoadData ignores the primary key.
        /// </summary>
        public int? PositionId;
        #endregion

        public PositionToken(Tokenizer Tokenizer) : base(Tokenizer)
        {
        }

        public PositionToken(Tokenizer Tokenizer, int? PositionId) : this(Tokenizer)
        {
            this.PositionId = PositionId;
        }

        /// <summary>
        /// Dient dem Anzeigen des Token in der Platzhalter-Übersicht
        /// </summary>
        [DontShowInReport]
        public override bool SupportsLoadData => true;

        [DontShowInReport]
        public override string PrimaryTokenname => "Position";

        #region Properties
        /// <summary>
        /// Dient dem Anzeigen des Token in der Platzhalter-Übersicht
        /// </summary>
        [DontShowInReport]
        public override bool IsRootToken => false;

        #region Für alle Entitäten
        [Description("Die Bezeichnung der Position.")]
        public TextToken Bezeichnung => new TextToken(Position?.Bezeichnung);

        [Description("Eine Beschreibung zur Position, wenn vorhanden.")]
        public TextToken Beschreibung => new TextToken(Position?.Beschreibung);

        [Description("Die interne Identifikationsnummer der Position.")]
        public ZahlToken<int> Id => new ZahlToken<int>(Position?.ID);

        [Description("Stellt allgemeine Angaben zum Datensatz zur Verfügung.")]
        [DirectoryVisibility]
        public TechDatenToken DsInfo => new TechDatenToken(Position?.TechDaten);

        #endregion

        #endregion

        #region LoadData
        public override async Task LoadData(object PrimaryKey)
        {
            this.PrimaryKey = PrimaryKey;
            // A fresh context per call, disposed when the method returns. Queries are untracked
            // because the record is only read.
            await using var db = Tokenizer.NewDataContext();

            if (PositionId.HasValue)
            {
                // Selects by position ID. No match leaves Position null.
                var dsI = await db.Positionen.OfType<Positionen>().Where(t => t.ID == PositionId.Value).AsNoTracking().FirstOrDefaultAsync();
                Position = dsI;
            }
            else if (PrimaryKey != null)
            {
                // Reads the person's navigated Position inside the query. The key is unboxed to
                // int, so it must be a boxed int.
                var dsI = await db.PersonenBase.OfType<PersonenBase>().Where(t => t.ID == (int)PrimaryKey).Select(t => t.Position).AsNoTracking().FirstOrDefaultAsync();
                Position = dsI;
            }
        }
        #endregion

        #region ToString
        /// <summary>
        /// Empty string rather than null when nothing was loaded.
        /// </summary>
        public override string ToString() => Position?.Bezeichnung ?? "";
        #endregion
    }
}

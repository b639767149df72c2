using Raldero.bamf.inge;
using Raldero.Infrastructure;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using System.ComponentModel;
using Microsoft.EntityFrameworkCore;

namespace Raldero.Tokens.TokenModel
{
    /// <summary>
    /// Ermöglicht den Zugriff auf die Daten des an einen Auftrag-, Kontakt-, Kurs- oder Projektdatensatz zugeordneten Dokuments.
    /// </summary>
    [DataType("Dokument")]
    [Description("Bietet Zugriff auf Eigenschaften eines Dokuments aus der Online-Bibliothek.")]
    public class DokumentToken : TokenBase
    {
        /// <summary>
        /// Filled only by LoadData; before that every property falls back to an empty token through
        /// the null-conditional access.
        /// </summary>
        private Dokumente? Document;

        ///<inheritdoc/>
        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Dokument;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="tokenizer">Referenzt die Tokenizer-Instanz welche die Platzhalteranalyse durchführt.</param>
        public DokumentToken(Tokenizer tokenizer) : base(tokenizer)
        {
        }

        /// <inheritdoc/>
        [DontShowInReport]
        public override string PrimaryTokenname => "Dokument";

        /// <inheritdoc/>
        [DontShowInReport]
        public override bool SupportsLoadData => true;

        /// <inheritdoc/>
        [DontShowInReport]
        public override bool IsRootToken => false;

        ///<inheritdoc/>
        public override async Task LoadData(object PrimaryKey)
        {
            this.PrimaryKey = PrimaryKey;
            // A fresh context per load, disposed asynchronously when the method ends.
            await using QlDataContext db = Tokenizer.NewDataContext();
            // SingleAsync throws when no document or more than one has this ID. The primary key
            // must be boxable to int or the cast fails.
            Document = await db.Dokumente.Include(x => x.Dokumententyp).Include(x => x.Metadaten).Include(x => x.Pfad).Include(x => x.Pfad.Dokumentkategorien)
                .Where(a => a.ID == (int)PrimaryKey).AsNoTracking().SingleAsync();

            // Nested-set query: every non-deleted folder of the same library whose L/R bounds
            // enclose the document's folder is an ancestor, including the folder itself. Ordering
            // by L goes root first, so the names read top-down.
            var pfad = await db.DokumentPfade.OfType<DokumentPfade>().Where(x=> x.TechDaten.Geloescht == false && x.DokumentkategorienId == (Document.Pfad.DokumentkategorienId) && x.L <= Document.Pfad.L && x.R >= Document.Pfad.R)
                            .OrderBy(x=> x.L).Select(x=> x.Bezeichnung.Trim()).AsNoTracking().ToArrayAsync();

            // Joins the folder names with a backslash, e.g. ["Root", "Briefe"] becomes
            // "Root\Briefe".
            Pfad = new ListToken<TextToken>(pfad.Select(x => new TextToken(x)).ToArray(), @"\");

        }

        #region Metadaten

        /// <summary>
        /// Der Name des Dokuments.
        /// </summary>
        [Description("Der Name des Dokuments.")]
        public TextToken Bezeichnung => new TextToken(Document?.Bezeichnung);

        /// <summary>
        /// Der Typ des Dokuments.
        /// </summary>
        [Description("Der Name des Dokumenttyps.")]
        public TextToken Typ => new TextToken(Document?.Dokumententyp?.Bezeichnung);

        /// <summary>
        /// Das Dokument wird beschrieben.
        /// </summary>
        [Description("Eine Beschreibung zum Dokument.")]
        public TextToken Beschreibung => new TextToken(Document?.Beschreibung);

        /// <summary>
        /// Der Dateistatus.
        /// </summary>
        [Description("Der Status der Datei (ein- oder ausgecheckt).")]
        public EnumToken<BibliothekFileStatus> Status => new EnumToken<BibliothekFileStatus>(Document?.Status);

        /// <summary>
        /// Die Schlüsselwörter zum Dokument.
        /// </summary>
        [Description("Markierungen bzw. Suchworte.")]
        public ListToken<TextToken> Tags => new ListToken<TextToken>(GetTags(Document?.Tags));

        /// <summary>
        /// Tags are stored as one string split by the record separator character U+001E.
        /// </summary>
        private TextToken[] GetTags(string? tags)
        {
            // Null or empty tags give a list with one empty token instead of an empty list.
            if (string.IsNullOrEmpty(tags))
                return [TextToken.Empty];

            return tags.Split('\u001E').Select(x => new TextToken(x)).ToArray();
        }

        /// <summary>
        /// Der Pfad zum Dokument.
        /// </summary>
        [Description("Der Verzeichnispfad zum Dokument")]
        public ListToken<TextToken> Pfad { get; set; }

        /// <summary>
        /// Die Bibliothek des Dokuments.
        /// </summary>
        [Description(@"Der Name der Bibliothek, in der das Dokument abgelegt ist.")]
        public TextToken Bibliothek => new TextToken(Document?.Pfad?.Dokumentkategorien?.Bezeichnung);

        /// <summary>
        /// Die Version des Dokuments.
        /// </summary>
        [Description(@"Die Versionsnummer des Dokuments.")]
        public ZahlToken<int> Version=> new ZahlToken<int>(GetLastMeta()?.Version);

        /// <summary>
        /// Die Size des Dokuments.
        /// </summary>
        [Description("Die Dateigröße des Dokuments in Bytes.")]
        public ZahlToken<int> Größe=> new ZahlToken<int>(GetLastMeta()?.Groesse);

        /// <summary>
        /// Die Size des Dokuments in KB.
        /// </summary>
        [Description("Die Dateigröße des Dokuments in Kilobytes.")]
        public ZahlToken<int> GrößeKB => new ZahlToken<int>(GetLastMeta()?.Groesse / 1024);

        /// <summary>
        /// Die Größe des Dokuments in MB.
        /// </summary>
        [Description("Die Dateigröße des Dokuments in Megabytes.")]
        public ZahlToken<int> GrößeMB => new ZahlToken<int>(GetLastMeta()?.Groesse / 1024 / 1024);

        /// <summary>
        /// Die CRC des Dokuments.
        /// </summary>
        [Description("Der CRC-Wert der Datei.")]
        [DirectoryVisibility(false, false)]
        public ZahlToken<int> CRC=> new ZahlToken<int>(GetLastMeta()?.CRCwert);

        /// <summary>
        /// Picks the highest version among non-deleted metadata rows. Returns null when none
        /// exists, so size, version and CRC then come out empty.
        /// </summary>
        private DokumenteMeta? GetLastMeta()
        {
            return Document?.Metadaten?.Where(x => !x.TechDaten.Geloescht).OrderByDescending(x => x.Version).FirstOrDefault();
        }

        #endregion

        /// <summary>
        /// Die Dateisystemeigenschaften.
        /// </summary>
        [Description("Stellt allgemeine Angaben zum Datensatz zur Verfügung.")]
        [DirectoryVisibility(false, false)]
        public TechDatenToken DsInfo => new TechDatenToken(Document?.TechDaten);

        /// <summary>
        /// Die interne Identifikationsnummer des Dokuments.
        /// </summary>
        [Description("Die interne Identifikationsnummer des Dokuments.")]
        public ZahlToken<int> Id => new ZahlToken<int>(Document?.ID);

        /// <inheritdoc />
        public override string ToString()
        {
            // A bare "Dokument" placeholder has no text of its own; it only renders when a
            // property is appended, unless exceptions are suppressed.
            if (Tokenizer?.SuppressExceptions ?? false)
                return null;

            // Message shown to template authors; it names the expected usage.
            throw new ArgumentException("Der Dokument-Platzhalter muss erweitert werden (z.B. mit .Bezeichnung).");
        }

    }

}

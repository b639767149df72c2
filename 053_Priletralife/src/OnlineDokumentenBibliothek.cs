/*
 * Binds a document library to one row of Dokumentkategorien and keeps its directory tree in the
 * LIB.DokumentPfade table as a nested set, where each node's L and R enclose the L and R of all
 * its descendants. The first constructor looks up or creates the category for the library kind and
 * the current Mandant and stores its ID; the other constructors take a known category ID.
 * SetRootDirectory then finds, renames or inserts the working directory below the category root in
 * one SQL transaction, stores its ID in rootID and sets MustReload. Copy and CreateDirectory act
 * only on tree nodes that belong to this same library instance and otherwise return null.
 */
using Microsoft.Data.SqlClient;
using Priletra.life.API.DataAccess;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.DAL;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Security;
using System.Text.RegularExpressions;
using System.Windows;

namespace Priletra.life
{
    public partial class OnlineDokumentenBibliothek : DokumentenBibliothek
    {
        private int? KategorieMandantID;
        /// <summary>
        /// Integer form of the library kind, kept in a field so the LINQ lambdas compare against an
        /// int value.
        /// </summary>
        private readonly int KategorieArtID;
        public bool FixedMandant = false;
        /// <summary>
        /// Category row ID; stays 0 when the first constructor is given the name "{NONE}".
        /// </summary>
        public int KategorieID;
        /// <summary>
        /// ID of the working directory row in DokumentPfade, set by the rootID constructor or by
        /// either SetRootDirectory overload.
        /// </summary>
        private int? rootID;
        internal string KategorieBezeichnung;
        /// <summary>
        /// Shared counter; every constructor copies its current value into UsedContextVersion, so
        /// each instance keeps the value that was current when it was built.
        /// </summary>
        public static int ContextVersion;

        private int UsedContextVersion;
        private BackgroundWorker GetFilesAsyncBW;
        private object[] GetFilesAsyncWorkLoad = null;

        /// <summary>
        /// Resolves the category from the database: it reuses the row matching kind and Mandant, or
        /// creates one with a single root directory. The name "{NONE}" skips this step.
        /// </summary>
        public OnlineDokumentenBibliothek(string ContextPrefix, SecureString DbConnectionString, string KategorieBezeichnung, InterneBibliotheksarten KategorieArt) : base(ContextPrefix, DbConnectionString, KategorieArt)
        {
            // These lines repeat the field initializers; CheckSpace is replaced again from the pay
            // list a few lines on.
            CheckSpace = true;
            CheckContext = true;
            lastLoadDatum = DateTime.Now;
            UsedContextVersion = ContextVersion;

            this.KategorieBezeichnung = KategorieBezeichnung;
            KategorieArtID = (int)KategorieArt;

            // CheckSpace is true only when the kind's numeric value is contained in
            // PayAttribute.Libraries.
            CheckSpace = Raldero.Types.Attributes.PayAttribute.Libraries.Contains((int)KategorieArt);

            // Every kind other than Log takes the current Mandant's ID, or null when
            // MainModule.ActMandant is null.
            if (KategorieArt != InterneBibliotheksarten.Log && KategorieArt != InterneBibliotheksarten.Log)
                KategorieMandantID = MainModule.ActMandant?.ID;

            // With "{NONE}" no database access happens and KategorieID stays 0.
            if (KategorieBezeichnung != "{NONE}")
            {
                //Test ob es eine Kategorie mit der KategorieArt und der Mandantenid gibt.
                //Wenn es keine Kategorie gibt, dann wird automaisch eine mit der Mandantenid angelegt.

                Dokumentkategorien kategorie;

                using (var c = ConnectionManager.NewDataContext("Check Kategorie", DbConnectionString))
                {
                    // Intern and Log categories are shared across Mandanten and are looked up with
                    // a null MandantenId. Other kinds must match the Mandant ID, and the extra
                    // clause pairs a null KategorieMandantID with rows whose MandantenId is null.
                    // SingleOrDefault throws if two rows match.
                    if (KategorieArt == InterneBibliotheksarten.Intern || KategorieArt == InterneBibliotheksarten.Log)
                        kategorie = c.Dokumentkategorien.Where(b => b.KategorieArt == KategorieArtID && b.MandantenId == null).SingleOrDefault();
                    else
                        kategorie = c.Dokumentkategorien.Where(b => b.KategorieArt == KategorieArtID && (b.MandantenId == KategorieMandantID || (b.MandantenId == null && KategorieMandantID == null))).SingleOrDefault();

                    if (kategorie == null)
                    {
                        // An auto-created category is bound to the current Mandant unless it is
                        // Intern or Log. It gets Reihenfolge -1, is hidden from the ribbon and is
                        // named by the caller.
                        kategorie = new Dokumentkategorien()
                        {
                            MandantenId = KategorieArt != InterneBibliotheksarten.Intern && KategorieArt != InterneBibliotheksarten.Log ? KategorieMandantID : (int?)null,
                            KategorieArt = (int)KategorieArt,
                            Reihenfolge = -1,
                            RibbonAnzeige = false,
                            Bezeichnung = KategorieBezeichnung,
                            Beschreibung = "Diese Bibliothek wurde automatisch angelegt."
                        };
                        // The single root directory has L = 1 and R = 2, the nested-set form of a
                        // tree with one node and no children, which SetRootDirectory later finds
                        // by L = 1.
                        kategorie.DokumentPfade.Add(new DokumentPfade()
                        {
                            Bezeichnung = KategorieBezeichnung,
                            TechDaten = new TechDatenType(),
                            L = 1,
                            R = 2
                        });
                        c.Dokumentkategorien.Add(kategorie);
                        c.SaveChanges();
                    }
                    else
                    {
                        // An existing category has its name overwritten by the name passed in and
                        // saved on every construction.
                        kategorie.Bezeichnung = this.KategorieBezeichnung;
                        c.SaveChanges();
                    }
                }

                // Read after SaveChanges, so a newly created category already carries the ID that
                // the database assigned.
                KategorieID = kategorie.ID;
            }
        }

        /// <summary>
        /// Initializers run before any constructor body, so the second constructor also starts with
        /// these values.
        /// </summary>
        public bool CheckSpace = true;
        public bool CheckContext = true;
        private DateTime lastLoadDatum = DateTime.Now;

        /// <summary>
        /// Takes a known category and Mandant and does no database work; only CheckSpace is derived
        /// from the kind.
        /// </summary>
        public OnlineDokumentenBibliothek(string ContextPrefix, SecureString DbConnectionString, int KategorieID, string KategorieBezeichnung, InterneBibliotheksarten KategorieArt, int MandantID) : base(ContextPrefix, DbConnectionString, KategorieArt)
        {
            UsedContextVersion = ContextVersion;

            KategorieMandantID = MandantID;
            this.KategorieID = KategorieID;
            KategorieArtID = (int)KategorieArt;

            CheckSpace = Raldero.Types.Attributes.PayAttribute.Libraries.Contains((int)KategorieArt);

            this.KategorieBezeichnung = KategorieBezeichnung;
        }

        /// <summary>
        /// Uses an already known working directory ID, so no SetRootDirectory transaction runs.
        /// </summary>
        public OnlineDokumentenBibliothek(string ContextPrefix, SecureString DbConnectionString, int KategorieID, string KategorieBezeichnung, InterneBibliotheksarten KategorieArt, int MandantID, int rootID) : this(ContextPrefix, DbConnectionString, KategorieID, KategorieBezeichnung, KategorieArt, MandantID)
        {
            this.rootID = rootID;
        }

        /// <summary>
        /// Resolves the working directory by path, which runs the SetRootDirectory transaction
        /// during construction.
        /// </summary>
        public OnlineDokumentenBibliothek(string ContextPrefix, SecureString DbConnectionString, int KategorieID, string KategorieBezeichnung, InterneBibliotheksarten KategorieArt, int MandantID, string rootPath) : this(ContextPrefix, DbConnectionString, KategorieID, KategorieBezeichnung, KategorieArt, MandantID)
        {
            SetRootDirectory(rootPath);
        }

        #region Directory Functions
        /// <summary>
        /// Point out wich directory containing the library.
        /// Create automaticaly the directory if it's not exists.
        /// </summary>
        public override void SetRootDirectory(string Path)
        {
            // newPath starts as the full path and is cut to the regex prefix for linked entries;
            // the full Path is still the name that gets stored.
            var newPath = Path.Clone() as string;
            int? linkId = null;

            // Only non-Standard kinds look for the linked form; for Standard the whole path is the
            // search prefix.
            if (KategorieArt != InterneBibliotheksarten.Standard)
            {
                // Matches "[intern] ", a run without underscores, an underscore, the LinkArt
                // digits and an opening parenthesis. For "[intern] Akte_42(X)" the match is
                // "[intern] Akte_42(" and LinkArt is 42.
                var match = Regex.Match(Path, @"^\[intern\] [^_]+_(?<LinkArt>[[0-9]+)\(");

                if (match.Success && int.TryParse(match.Groups["LinkArt"].Value, out int result))
                {
                    // Searching by this prefix finds the existing linked directory even when the
                    // text after the parenthesis has changed, and the first UPDATE then renames it
                    // to the full Path.
                    newPath = match.Value;
                    linkId = result;
                }
            }

            // The batch runs in one transaction and collects touched rows in @ID. First it renames
            // the top-most matching row (smallest L) whose name starts with @PathBegin. The audit
            // columns change only if the name actually differs. @PathBegin escapes [, % and _ so
            // LIKE treats them literally. If that row is found, only its ID is returned and the
            // tree is not restructured. Otherwise the category root (L = 1) is renamed to
            // KategorieBezeichnung, and if no root exists, a root (1,4) and a child (2,3) holding
            // Path and LinkArt are inserted.
            using (var d = ConnectionManager.NewDataContext("SetRootDirectory", dbConnectionString))
            {
                // With a root found, the batch opens a gap: rows with R >= root.R grow by 2, and
                // the child goes in at (root.R, root.R+1). A root (1,6) becomes (1,8), and the
                // child becomes (6,7). For Teilnehmer, @ID keeps only the highest ID, the tree
                // widens by delta = the template category's highest R minus 1, and template rows
                // are copied offset by child.L - 1. A template with children (2,3),(4,5) gives
                // delta 4, and the copies land at (7,8),(9,10) inside a child widened to (6,11).
                rootID = d.ExecuteStoreScalarQuery<int>(@"BEGIN TRANSACTION
declare @ID table (ID int, L int, R int)

UPDATE [LIB].[DokumentPfade]
SET [Bezeichnung] = @Path,
    [TechDatenGeaendertDatum] = CASE WHEN [Bezeichnung] = @Path THEN [TechDatenGeaendertDatum] ELSE CURRENT_TIMESTAMP END,
    [TechDatenGeaendertUser] = CASE WHEN [Bezeichnung] = @Path THEN [TechDatenGeaendertUser] ELSE @User END
OUTPUT inserted.[ID], inserted.[L], inserted.[R] INTO @ID
WHERE [Bezeichnung] LIKE @PathBegin+'%' AND [TechDatenGeloescht] = 0 AND [DokumentkategorienId] = @KategorieID AND L = (SELECT MIN(L) FROM [LIB].[DokumentPfade] WHERE [Bezeichnung] LIKE @PathBegin+'%' AND [TechDatenGeloescht] = 0 AND [DokumentkategorienId] = @KategorieID)

IF @@ROWCOUNT=0
    BEGIN
        UPDATE [LIB].[DokumentPfade]
        SET [Bezeichnung] = @KategorieBezeichnung,
            [TechDatenGeaendertDatum] = CASE WHEN [Bezeichnung] = @KategorieBezeichnung THEN [TechDatenGeaendertDatum] ELSE CURRENT_TIMESTAMP END,
            [TechDatenGeaendertUser] = CASE WHEN [Bezeichnung] = @KategorieBezeichnung THEN [TechDatenGeaendertUser] ELSE @User END
        OUTPUT inserted.[ID], inserted.[L], inserted.[R] INTO @ID
        WHERE [TechDatenGeloescht] = 0 AND [DokumentkategorienId] = @KategorieID AND L = 1

        /* Korrekte Übersetzung der aktuellen funktion wäre statt = 1 dieser Ausdruck 
           = (SELECT MIN(L) FROM [LIB].[DokumentPfade] WHERE [TechDatenGeloescht] = 0 AND [DokumentkategorienId] = @KategorieID)
           Aber = 1 ist Performater und Vom Code her eigentlich Richtiger das andere ist weniger Laufzeitfehler abhängig (auch bei einem Fehler würde
           keine Fehlermeldung entstehen und man hätte sofort ein Hauptverzeichniss zum arbeiten, dafür könnten aber Dateien und Verzeichnisse verloren gehen!)
           Da lieber eine Fehlermeldung und wir mussen das im Support dan korrigieren. Fals das Jemals vorkommt (bisher ist mir kein Fall bekannt)
        */

        IF @@ROWCOUNT=0
            BEGIN
                INSERT INTO [LIB].[DokumentPfade]
                       ([Bezeichnung], [DokumentkategorienId], [L], [R], [TechDatenErstelltDatum], [TechDatenErstelltUser], [TechDatenGeloescht], [TechDatenArchiviert])
                VALUES (@KategorieBezeichnung, @KategorieID, 1, 4, CURRENT_TIMESTAMP, @User, 0, 0)

                INSERT INTO [LIB].[DokumentPfade]
                       ([Bezeichnung], LinkArt, [DokumentkategorienId], [L], [R], [TechDatenErstelltDatum], [TechDatenErstelltUser], [TechDatenGeloescht], [TechDatenArchiviert])
                OUTPUT inserted.[ID], inserted.[L], inserted.[R] INTO @ID
                VALUES (@Path, @LinkArt, @KategorieID, 2, 3, CURRENT_TIMESTAMP, @User, 0, 0)
            END
        ELSE
            BEGIN
                UPDATE [LIB].[DokumentPfade]
                SET L = CASE WHEN [DokumentPfade].L > parentPfad.R THEN [DokumentPfade].L + 2 ELSE [DokumentPfade].L END,
                    R = [DokumentPfade].[R] + 2,
                    [TechDatenGeaendertDatum] = CURRENT_TIMESTAMP,
                    [TechDatenGeaendertUser] = @User
                FROM @ID as parentPfad
                WHERE [DokumentkategorienId] = @KategorieID AND [TechDatenGeloescht] = 0 AND [DokumentPfade].[R] >= parentPfad.[R]

                INSERT INTO [LIB].[DokumentPfade]
                       ([Bezeichnung], LinkArt, [DokumentkategorienId], [L], [R], [TechDatenErstelltDatum], [TechDatenErstelltUser], [TechDatenGeloescht], [TechDatenArchiviert])
                OUTPUT inserted.[ID], inserted.[L], inserted.[R] INTO @ID
                SELECT @Path, @LinkArt, @KategorieID, parentPfad.[R], parentPfad.[R]+1, CURRENT_TIMESTAMP, @User, 0, 0
                FROM @ID as parentPfad
            END
        /*IF END*/	

    " + (KategorieArt == InterneBibliotheksarten.Teilnehmer ? @"
        DELETE FROM @ID WHERE ID < (SELECT MAX(ID) FROM @ID)

        /*Dieser Code nur bei KategorieArt = Teilnehmer
          Das UPDATE macht Platz für die Verzeichnisse in Tn-StandartPfade
          Das Insert erstellt diese Verzeichnisse danach.*/
    
        UPDATE [LIB].[DokumentPfade]
        SET L = CASE WHEN [DokumentPfade].L > parentPfad.R THEN [DokumentPfade].L + parentPfad.delta ELSE [DokumentPfade].L END,
            R = [DokumentPfade].[R] + parentPfad.delta,
            [TechDatenGeaendertDatum] = CURRENT_TIMESTAMP,
            [TechDatenGeaendertUser] = @User
        FROM (SELECT parentPfad.[R],
                        delta = (SELECT COALESCE(MAX([R]), 1)-1
                                FROM [LIB].[DokumentPfade] as Pfad
                                WHERE Pfad.[TechDatenGeloescht] = 0 AND Katgorie.ID = Pfad.[DokumentkategorienId] AND Pfad.[L] > 1)
                FROM @ID as parentPfad, [LIB].Dokumentkategorien as Katgorie
                WHERE Katgorie.MandantenId = @MandantID AND Katgorie.KategorieArt = 3 /*Tn-StandartPfade*/ AND Katgorie.[TechDatenGeloescht] = 0) as parentPfad
        WHERE [DokumentkategorienId] = @KategorieID AND [TechDatenGeloescht] = 0 AND [DokumentPfade].[R] >= parentPfad.[R] 
                        
        INSERT INTO [LIB].[DokumentPfade]
                ([Bezeichnung], LinkArt, [DokumentkategorienId], [L], [R], [TechDatenErstelltDatum], [TechDatenErstelltUser], [TechDatenGeloescht], [TechDatenArchiviert])
        SELECT Pfad.[Bezeichnung], @LinkArt, @KategorieID, parentPfad.[L]+Pfad.[L]-1, parentPfad.[L]+Pfad.[R]-1, CURRENT_TIMESTAMP, @User, 0, 0
        FROM @ID as parentPfad, [LIB].[DokumentPfade] as Pfad
        JOIN [LIB].[Dokumentkategorien] as Katgorie
        ON Katgorie.ID = Pfad.[DokumentkategorienId]
        WHERE Katgorie.MandantenId = @MandantID AND Katgorie.KategorieArt = 3 /*Tn-StandartPfade*/ AND Katgorie.[TechDatenGeloescht] = 0 AND
                Pfad.[TechDatenGeloescht] = 0 AND Pfad.[L] > 1" : "") + @"

    END
/*IF END*/

SELECT ID FROM @ID
COMMIT TRANSACTION", new SqlParameter("@KategorieBezeichnung", KategorieBezeichnung), new SqlParameter("@KategorieID", KategorieID), new SqlParameter("@PathBegin", newPath.Replace("[", "[[]").Replace("%", "[%]").Replace("_", "[_]")), new SqlParameter("@Path", Path), new SqlParameter("@LinkArt", linkId), new SqlParameter("@User", MainModule.ActUser.Acronym), new SqlParameter("@MandantID", KategorieMandantID)).LastOrDefault();
            }

            // Flags that the in-memory tree no longer matches the database rows just changed.
            MustReload = true;
        }

        public override void SetRootDirectory(int LinkId, string Path = null)
        {
            // A category ID of 0 or less, as left by the "{NONE}" constructor, triggers
            // ReloadDirectory before the query uses KategorieID.
            if (KategorieID <= 0)
                ReloadDirectory();

            // Same steps as the path overload, but the existing directory is found by LinkArt =
            // @LinkID instead of a name prefix and then renamed to Path. The fallback and gap
            // inserts and the Teilnehmer template copies store LinkID on every new row except the
            // root.
            using (var d = ConnectionManager.NewDataContext("SetRootDirectory - LinkID", dbConnectionString))
            {
                // rootID becomes the last ID the batch returns, or 0 when it returns none, since
                // LastOrDefault yields the int default.
                rootID = d.ExecuteStoreScalarQuery<int>(@"BEGIN TRANSACTION
declare @ID table (ID int, L int, R int)

UPDATE [LIB].[DokumentPfade]
SET [Bezeichnung] = @Path,
    [TechDatenGeaendertDatum] = CASE WHEN [Bezeichnung] = @Path THEN [TechDatenGeaendertDatum] ELSE CURRENT_TIMESTAMP END,
    [TechDatenGeaendertUser] = CASE WHEN [Bezeichnung] = @Path THEN [TechDatenGeaendertUser] ELSE @User END
OUTPUT inserted.[ID], inserted.[L], inserted.[R] INTO @ID
WHERE NOT [LinkArt] IS NULL AND [LinkArt] = @LinkID AND [TechDatenGeloescht] = 0 AND [DokumentkategorienId] = @KategorieID AND L = (SELECT MIN(L) FROM [LIB].[DokumentPfade] WHERE NOT [LinkArt] IS NULL AND [LinkArt] = @LinkID AND [TechDatenGeloescht] = 0 AND [DokumentkategorienId] = @KategorieID)

IF @@ROWCOUNT=0
    BEGIN
        UPDATE [LIB].[DokumentPfade]
        SET [Bezeichnung] = @KategorieBezeichnung,
            [TechDatenGeaendertDatum] = CASE WHEN [Bezeichnung] = @KategorieBezeichnung THEN [TechDatenGeaendertDatum] ELSE CURRENT_TIMESTAMP END,
            [TechDatenGeaendertUser] = CASE WHEN [Bezeichnung] = @KategorieBezeichnung THEN [TechDatenGeaendertUser] ELSE @User END
        OUTPUT inserted.[ID], inserted.[L], inserted.[R] INTO @ID
        WHERE [TechDatenGeloescht] = 0 AND [DokumentkategorienId] = @KategorieID AND L = 1

        /* Korrekte Übersetzung der aktuellen funktion wäre statt = 1 dieser Ausdruck 
           = (SELECT MIN(L) FROM [LIB].[DokumentPfade] WHERE [TechDatenGeloescht] = 0 AND [DokumentkategorienId] = @KategorieID)
           Aber = 1 ist Performater und Vom Code her eigentlich Richtiger das andere ist weniger Laufzeitfehler abhängig (auch bei einem Fehler würde
           keine Fehlermeldung entstehen und man hätte sofort ein Hauptverzeichniss zum arbeiten, dafür könnten aber Dateien und Verzeichnisse verloren gehen!)
           Da lieber eine Fehlermeldung und wir mussen das im Support dan korrigieren. Fals das Jemals vorkommt (bisher ist mir kein Fall bekannt)
        */

        IF @@ROWCOUNT=0
            BEGIN
                INSERT INTO [LIB].[DokumentPfade]
                       ([Bezeichnung], [DokumentkategorienId], [L], [R], [TechDatenErstelltDatum], [TechDatenErstelltUser], [TechDatenGeloescht], [TechDatenArchiviert])
                VALUES (@KategorieBezeichnung, @KategorieID, 1, 4, CURRENT_TIMESTAMP, @User, 0, 0)

                INSERT INTO [LIB].[DokumentPfade]
                       ([Bezeichnung], [DokumentkategorienId], [L], [R], [LinkArt], [TechDatenErstelltDatum], [TechDatenErstelltUser], [TechDatenGeloescht], [TechDatenArchiviert])
                OUTPUT inserted.[ID], inserted.[L], inserted.[R] INTO @ID
                VALUES (@Path, @KategorieID, 2, 3, @LinkID, CURRENT_TIMESTAMP, @User, 0, 0)
            END
        ELSE
            BEGIN
                UPDATE [LIB].[DokumentPfade]
                SET L = CASE WHEN [DokumentPfade].L > parentPfad.R THEN [DokumentPfade].L + 2 ELSE [DokumentPfade].L END,
                    R = [DokumentPfade].[R] + 2,
                    [TechDatenGeaendertDatum] = CURRENT_TIMESTAMP,
                    [TechDatenGeaendertUser] = @User
                FROM @ID as parentPfad
                WHERE [DokumentkategorienId] = @KategorieID AND [TechDatenGeloescht] = 0 AND [DokumentPfade].[R] >= parentPfad.[R]

                INSERT INTO [LIB].[DokumentPfade]
                       ([Bezeichnung], [DokumentkategorienId], [L], [R], [LinkArt], [TechDatenErstelltDatum], [TechDatenErstelltUser], [TechDatenGeloescht], [TechDatenArchiviert])
                OUTPUT inserted.[ID], inserted.[L], inserted.[R] INTO @ID
                SELECT @Path, @KategorieID, parentPfad.[R], parentPfad.[R]+1, @LinkID, CURRENT_TIMESTAMP, @User, 0, 0
                FROM @ID as parentPfad
            END
        /*IF END*/	

    " + (KategorieArt == InterneBibliotheksarten.Teilnehmer ? @"
        DELETE FROM @ID WHERE ID < (SELECT MAX(ID) FROM @ID)

        /*Dieser Code nur bei KategorieArt = Teilnehmer
          Das UPDATE macht Platz für die Verzeichnisse in Tn-StandartPfade
          Das Insert erstellt diese Verzeichnisse danach.*/
    
        UPDATE [LIB].[DokumentPfade]
        SET L = CASE WHEN [DokumentPfade].L > parentPfad.R THEN [DokumentPfade].L + parentPfad.delta ELSE [DokumentPfade].L END,
            R = [DokumentPfade].[R] + parentPfad.delta,
            [TechDatenGeaendertDatum] = CURRENT_TIMESTAMP,
            [TechDatenGeaendertUser] = @User
        FROM (SELECT parentPfad.[R],
                        delta = (SELECT COALESCE(MAX([R]), 1)-1
                                FROM [LIB].[DokumentPfade] as Pfad
                                WHERE Pfad.[TechDatenGeloescht] = 0 AND Katgorie.ID = Pfad.[DokumentkategorienId] AND Pfad.[L] > 1)
                FROM @ID as parentPfad, [LIB].Dokumentkategorien as Katgorie
                WHERE Katgorie.MandantenId = @MandantID AND Katgorie.KategorieArt = 3 /*Tn-StandartPfade*/ AND Katgorie.[TechDatenGeloescht] = 0) as parentPfad
        WHERE [DokumentkategorienId] = @KategorieID AND [TechDatenGeloescht] = 0 AND [DokumentPfade].[R] >= parentPfad.[R] 
                        
        INSERT INTO [LIB].[DokumentPfade]
                ([Bezeichnung], [DokumentkategorienId], [L], [R], [LinkArt], [TechDatenErstelltDatum], [TechDatenErstelltUser], [TechDatenGeloescht], [TechDatenArchiviert])
        SELECT Pfad.[Bezeichnung], @KategorieID, parentPfad.[L]+Pfad.[L]-1, parentPfad.[L]+Pfad.[R]-1, @LinkID, CURRENT_TIMESTAMP, @User, 0, 0
        FROM @ID as parentPfad, [LIB].[DokumentPfade] as Pfad
        JOIN [LIB].[Dokumentkategorien] as Katgorie
        ON Katgorie.ID = Pfad.[DokumentkategorienId]
        WHERE Katgorie.MandantenId = @MandantID AND Katgorie.KategorieArt = 3 /*Tn-StandartPfade*/ AND Katgorie.[TechDatenGeloescht] = 0 AND
                Pfad.[TechDatenGeloescht] = 0 AND Pfad.[L] > 1" : "") + @"

    END
/*IF END*/

SELECT ID FROM @ID
COMMIT TRANSACTION", new SqlParameter("@KategorieBezeichnung", KategorieBezeichnung), new SqlParameter("@KategorieID", KategorieID), new SqlParameter("@LinkID", LinkId), new SqlParameter("@Path", Path), new SqlParameter("@User", MainModule.ActUser.Acronym), new SqlParameter("@MandantID", KategorieMandantID)).LastOrDefault();
            }

            // Flags that the in-memory tree must be rebuilt from the changed rows.
            MustReload = true;
        }

        /// <summary>
        /// Copy an existing resource to a new one.
        /// </summary>
        public override DirectoryEntryFile Copy(DirectoryEntryFile SourceFile, TreeNode DestinyTreeNode, int? crc = null, string? NewFilename = null, long? NewLinkId = null)
        {
            // Accepts only a destination node that is online and belongs to this very library. The
            // source content is read through ToStream and written as a new file, keeping the
            // source type and name unless NewFilename is given.
            if (SourceFile != null && DestinyTreeNode != null && DestinyTreeNode.IsOnlineTreeNode && DestinyTreeNode.Bibliothek == (DokumentenBibliothek)this)
            {
                return CreateFile(SourceFile.ToStream(true, true, false), DestinyTreeNode, NewFilename != null ? NewFilename : SourceFile.Bezeichnung, null, SourceFile.TypId, crc, true, null);
            }

            // A null source or a foreign, offline or null destination gives null.
            return null;
        }

        /// <summary>
        /// Copy an existing resource to this library.
        /// </summary>
        public override DirectoryEntryFile Copy(string SourceFile, TreeNode DestinyTreeNode, int? FileExtensionID = null)
        {
            // Requires that the file exists on disk, plus the same destination check as the other
            // overload.
            if (File.Exists(SourceFile) && DestinyTreeNode != null && DestinyTreeNode.IsOnlineTreeNode && DestinyTreeNode.Bibliothek == (DokumentenBibliothek)this)
            {
                // FileShare.ReadWrite lets the file be read while another process holds it open
                // for writing. The stream is disposed once CreateFile returns, and the stored name
                // is the file name without its folder.
                using (var s = new FileStream(SourceFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    return CreateFile(s, DestinyTreeNode, Path.GetFileName(SourceFile), null, FileExtensionID, null, true, null);
            }

            return null;
        }

        /// <summary>
        /// Create a directory in this library or one of it's subdirectories (inlcuding Linkdirectorys).
        /// </summary>
        public override TreeNode CreateDirectory(TreeNode ParentTreeNode, string DirectoryName, long? LinkId = null)
        {
            // Null, foreign or offline parents and empty or whitespace names lead to null.
            if (ParentTreeNode != null && ParentTreeNode.IsOnlineTreeNode && ParentTreeNode.Bibliothek == (DokumentenBibliothek)this && !String.IsNullOrWhiteSpace(DirectoryName))
            {
                // createDirectory writes the row under the parent's ID. Its returned ID and name
                // build the new node, and AddSorted places that node among the parent's children
                // in sorted position.
                var olddir = createDirectory(ParentTreeNode.ID, DirectoryName, LinkId);
                var dir = new TreeNode(olddir.ID, olddir.Bezeichnung, LinkId, (DokumentenBibliothek)this);
                ParentTreeNode.AddSorted(dir);
                return dir;
            }

            return null;
        }
        #endregion
    }
}

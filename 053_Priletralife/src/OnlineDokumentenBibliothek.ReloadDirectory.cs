/*
 * Decides when the cached folder tree of one document category must be rebuilt, and rebuilds it
 * from the nested-set rows (L/R bounds) in [LIB].[DokumentPfade]. MustReloadDirectory checks, in
 * order, a context or client change, a manual flag, and database timestamps newer than
 * lastLoadDatum. ReloadDirectory first makes sure the category and its root path exist, using SQL
 * MERGE statements, and resolves which path ID to load. It then reads every non-deleted path
 * inside that root's L..R range, sorted by L, and turns that flat list into TreeNode objects with
 * BuildTree. lastLoadDatum is shared by both halves: a successful load sets it, and the change
 * check compares against it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priletra.life.Classes.Dokumente.Models;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Classes;
using Priletra.life.Classes.Dokumente;
using Priletra.life.Classes.Tree;
using System.Collections;
using Priletra.life.Types;
using Priletra.life.Extensions;
using Raldero.Types.Enums;

namespace Priletra.life
{
    public partial class OnlineDokumentenBibliothek : DokumentenBibliothek
    {
        #region FIELDS




        #endregion


        #region METHODS

        /// <summary>
        /// Returns true when the tree must be rebuilt. A false result is only given after every
        /// check has passed, and it may move lastLoadDatum forward.
        /// </summary>
        public override bool MustReloadDirectory()
        {
            //Got to create a new connection if changing Mandant
            if (UsedContextVersion != ContextVersion || MainModule.ActMandant != null && (KategorieMandantID == null || KategorieMandantID != IdentityManager.ClientId))
            {
                // A changed context or client also makes the Dokumententypen collection stale, so
                // it is emptied before the reload is reported.
                Dokumententypen.Clear();
                return true;
            }

            //Manual set reload flag
            if (MustReload || KategorieID < 1)
                return true;

            //try automatic reload after 10 seconds
            if ((DateTime.Now.Subtract(lastLoadDatum) as TimeSpan?).Value.TotalSeconds > 10)
            {
                using QlDataContext db = ConnectionManager.NewDataContext($"{ContextPrefix}: Reload needed?", dbConnectionString);
                // Looks for any path of this category created, changed or deleted after the last
                // load. A change or delete stamp equal to the creation stamp is ignored, so a row
                // that was only created counts once, through ErstelltDatum.
                if (db.Dokumentkategorien
                    .AsNoTracking()
                    .Where(kat => kat.ID == KategorieID)
                    .Any(kat => kat.DokumentPfade
                        .Where(pfad => pfad.DokumentkategorienId == kat.ID &&
                            ((pfad.TechDaten.ErstelltDatum > lastLoadDatum) ||
                             (pfad.TechDaten.GeaendertDatum > lastLoadDatum && pfad.TechDaten.ErstelltDatum != pfad.TechDaten.GeaendertDatum) ||
                             (pfad.TechDaten.GeloeschtDatum > lastLoadDatum && pfad.TechDaten.ErstelltDatum != pfad.TechDaten.GeloeschtDatum)))
                        .Any()))
                        return true;
                // Only reached when nothing changed. Advancing the stamp here means the next
                // database query waits another 10 seconds. When a change is found, the stamp is
                // left as it is, so the change keeps being reported until a reload resets it.
                lastLoadDatum = DateTime.Now;
            }

            return false;
        }

        
        /// <summary>
        /// Makes UsedContextVersion differ from ContextVersion, so the first check in
        /// MustReloadDirectory returns true on its next call.
        /// </summary>
        public void MustRefreshContext()
        {
            //Force having to create a new context on next call
            UsedContextVersion--;
        }




        #region Reload
        /// <summary>
        /// A category named "{NONE}" is never read from the database; the existing _rootNode is
        /// returned as it is. Any other name starts a reload with a retry count of 0.
        /// </summary>
        protected override TreeNode ReloadDirectory()
        {
            if (KategorieBezeichnung != "{NONE}")
                return ReloadDirectory(0);
            else return _rootNode;
        }

        /// <summary>
        /// Ensures the category row and its root path (L=1) exist, picks the path ID to load, and
        /// returns that path entity from the caller's context. It throws if that path is missing or
        /// marked deleted.
        /// </summary>
        private DokumentPfade ReloadDirectoryInTransaction(QlDataContext db, ref int tryCount)
        {
            int LoadRootID;
            // Public and general libraries, and sessions with no active client, work on rows
            // without a client ID. Otherwise the current client ID is taken, unless FixedMandant
            // keeps the one already set.
            if (MainModule.ActMandant == null || KategorieArt == InterneBibliotheksarten.OeffentlicheBibliothek || KategorieArt == InterneBibliotheksarten.AllgemeineKategorienBibliothek)
                KategorieMandantID = null;
            else if (!FixedMandant)
                KategorieMandantID = IdentityManager.ClientId;

            // The MERGE statements run on their own short-lived context; the root entity is read
            // later through the caller's db.
            using (QlDataContext dbLib = ConnectionManager.NewDataContext($"Lade Kategorie", dbConnectionString))
            {
                // Kategorie anlegen, falls sie noch nicht existiert
                if (KategorieArt != InterneBibliotheksarten.NONE)
                {
                    IEnumerable<int> result;
                    // The two MERGE scripts differ only in how the category is matched: by a NULL
                    // client ID, or by an equal non-NULL client ID.
                    if (KategorieMandantID == null)
                    {
                        /**
                         * Als Client: Kategorien-Anlage mit [MandantenID] ist nicht erlaubt.
                         * Gleichzeitig wäre eine Suche via MandantenID unzulässig, da die
                         * öffentlich zugänglichen Dateien, die uns interessieren, keine
                         * MandantenID haben.
                         */

                        result = dbLib.ExecuteStoreScalarQuery<int>(@"declare @ID table (ID int)

    MERGE [LIB].[Dokumentkategorien] AS target  
    USING (SELECT @KArt, @KBezeichnung, @User) AS source (KArt, Bezeichnung, [User])
    ON (target.MandantenId IS NULL AND target.[KategorieArt] = source.KArt AND target.[TechDatenGeloescht] = 0)  
    WHEN MATCHED
    THEN UPDATE SET Bezeichnung = source.Bezeichnung
    WHEN NOT MATCHED
    THEN INSERT ([MandantenId], [KategorieArt], [Bezeichnung], [TechDatenErstelltUser], [TechDatenErstelltDatum], [TechDatenGeloescht], [TechDatenArchiviert], [Beschreibung], [Reihenfolge], [RibbonAnzeige])  
         VALUES (NULL, source.KArt, source.Bezeichnung, source.[User], CURRENT_TIMESTAMP, 0, 0, 'Diese Bibliothek wurde automatisch angelegt.', -1, 0)
    OUTPUT Inserted.ID INTO @ID;
    --$action, nvarchar mit 'UPDATE' ODER 'INSERT'

    MERGE [LIB].[DokumentPfade] AS target  
    USING (SELECT ID, @KBezeichnung, @User FROM @ID) AS source (KID, Bezeichnung, [User])
    ON (target.L = 1 AND target.[DokumentkategorienId] = source.KID AND target.[TechDatenGeloescht] = 0)  
    WHEN MATCHED
    THEN UPDATE SET Bezeichnung = source.Bezeichnung
    WHEN NOT MATCHED
    THEN INSERT ([DokumentkategorienId], [Bezeichnung], [L], [R], [TechDatenErstelltUser], [TechDatenErstelltDatum], [TechDatenGeloescht], [TechDatenArchiviert])  
            VALUES (source.KID, source.Bezeichnung, 1, 2, source.[User], CURRENT_TIMESTAMP, 0, 0)
    OUTPUT Inserted.ID INTO @ID;

    SELECT ID FROM @ID",
                            new SqlParameter("@KArt", KategorieArtID),
                            new SqlParameter("@KBezeichnung", KategorieBezeichnung),
                            new SqlParameter("@User", MainModule.ActUser.Acronym)
                        );
                    }

                    else
                    {
                        // Same two-step MERGE as above, but scoped to the client ID. OUTPUT
                        // Inserted.ID records the category ID whether the row was inserted or
                        // updated, and then the root path ID, into the same @ID table.
                        result = dbLib.ExecuteStoreScalarQuery<int>(@"declare @ID table (ID int)

    MERGE [LIB].[Dokumentkategorien] AS target  
    USING (SELECT @MID, @KArt, @KBezeichnung, @User) AS source (MID, KArt, Bezeichnung, [User])
    ON (NOT target.MandantenId IS NULL AND target.MandantenId = source.MID AND target.[KategorieArt] = source.KArt AND target.[TechDatenGeloescht] = 0)  
    WHEN MATCHED
    THEN UPDATE SET Bezeichnung = source.Bezeichnung
    WHEN NOT MATCHED
    THEN INSERT ([MandantenId], [KategorieArt], [Bezeichnung], [TechDatenErstelltUser], [TechDatenErstelltDatum], [TechDatenGeloescht], [TechDatenArchiviert], [Beschreibung], [Reihenfolge], [RibbonAnzeige])  
         VALUES (source.MID, source.KArt, source.Bezeichnung, source.[User], CURRENT_TIMESTAMP, 0, 0, 'Diese Bibliothek wurde automatisch angelegt.', -1, 0)
    OUTPUT Inserted.ID INTO @ID;
    --$action, nvarchar mit 'UPDATE' ODER 'INSERT'

    MERGE [LIB].[DokumentPfade] AS target  
    USING (SELECT ID, @KBezeichnung, @User FROM @ID) AS source (KID, Bezeichnung, [User])
    ON (target.L = 1 AND target.[DokumentkategorienId] = source.KID AND target.[TechDatenGeloescht] = 0)  
    WHEN MATCHED
    THEN UPDATE SET Bezeichnung = source.Bezeichnung
    WHEN NOT MATCHED
    THEN INSERT ([DokumentkategorienId], [Bezeichnung], [L], [R], [TechDatenErstelltUser], [TechDatenErstelltDatum], [TechDatenGeloescht], [TechDatenArchiviert])  
            VALUES (source.KID, source.Bezeichnung, 1, 2, source.[User], CURRENT_TIMESTAMP, 0, 0)
    OUTPUT Inserted.ID INTO @ID;

    SELECT ID FROM @ID",
                            new SqlParameter("@MID", KategorieMandantID),
                            new SqlParameter("@KArt", KategorieArtID),
                            new SqlParameter("@KBezeichnung", KategorieBezeichnung),
                            new SqlParameter("@User", MainModule.ActUser.Acronym)
                        );
                    }
                    // The first returned ID is read as the category ID and the second as the root
                    // path ID. ElementAtOrDefault gives 0 when a value is missing.
                    KategorieID = result.ElementAtOrDefault(0);
                    LoadRootID = result.ElementAtOrDefault(1);
                }

                else //pate kategorie only, without category
                {
                    // With no category type, KategorieID must already be set; only the root path
                    // (L=1, R=2 when new) is merged. The single returned value is its ID.
                    int[] result = dbLib.ExecuteStoreScalarQuery<int>(@"declare @ID table (ID int)

    MERGE [LIB].[DokumentPfade] AS target  
    USING (SELECT @KID, @KBezeichnung, @User) AS source (KID, Bezeichnung, [User])
    ON (target.L = 1 AND target.[DokumentkategorienId] = source.KID AND target.[TechDatenGeloescht] = 0)  
    WHEN MATCHED
    THEN UPDATE SET Bezeichnung = source.Bezeichnung
    WHEN NOT MATCHED
    THEN INSERT ([DokumentkategorienId], [Bezeichnung], [L], [R], [TechDatenErstelltUser], [TechDatenErstelltDatum], [TechDatenGeloescht], [TechDatenArchiviert])  
            VALUES (source.KID, source.Bezeichnung, 1, 2, source.[User], CURRENT_TIMESTAMP, 0, 0)
    OUTPUT Inserted.ID INTO @ID;

    SELECT ID FROM @ID",
                        new SqlParameter("@MID", KategorieMandantID),
                        new SqlParameter("@KID", KategorieID),
                        new SqlParameter("@KBezeichnung", KategorieBezeichnung),
                        new SqlParameter("@User", MainModule.ActUser.Acronym));

                    LoadRootID = result[0];
                }

                // An explicit rootID overrides the root path found above, and it also skips the
                // participant subfolder step below.
                if (rootID.HasValue)
                    LoadRootID = rootID.Value;

                else if (KategorieArt == InterneBibliotheksarten.TeilnehmerBibliothek) //Xprimliste2(123) später zu Subordner umstrukturiert
                {
                    // Builds a LIKE prefix from the category name's text before the first '_',
                    // then "_", the active participant's ID and "(". For example,
                    // "Xprimliste2_..." with participant 123 gives "Xprimliste2_123(", with the
                    // LIKE wildcard characters bracketed.
                    string startBezeichnung = string.Format("{0}_{1}(", KategorieBezeichnung.Split('_')[0], MainModule.TeilnehmerOperations.GetActive().Data.ID).Replace("%", "[%]").Replace("[", "[[]").Replace("_", "[_]");
                    // The full folder name adds the participant's name in the parentheses. A
                    // renamed participant therefore still matches the prefix, and the MERGE
                    // updates the stored name.
                    string Bezeichnung = string.Format("{0}_{1}({2})", KategorieBezeichnung.Split('_')[0], MainModule.TeilnehmerOperations.GetActive().Data.ID, MainModule.TeilnehmerOperations.GetActive().Data.Name);
                    try
                    {
                        // Merges the participant subfolder under the root: if missing, it is
                        // inserted at L=root.R, R=root.R+1, and every other node at or right of
                        // that position is then shifted by 2. Example: root L=1,R=2 gets child
                        // L=2,R=3, then the root is updated to L=1,R=4 by the shown statement.
                        LoadRootID = dbLib.ExecuteStoreScalarQuery<int>(@"declare @ID table (action nvarchar(6), ID int)

    MERGE [LIB].[DokumentPfade] AS target  
    USING (SELECT DokumentkategorienId, R, @BezStart, @Bezeichnung, @User
           FROM [LIB].[DokumentPfade] as root
           WHERE ID = @RootID) AS source (KID, R, Start, Bezeichnung, [User])
    ON (target.Bezeichnung LIKE source.Start+'%' AND target.[DokumentkategorienId] = source.KID AND target.[TechDatenGeloescht] = 0)  
    WHEN MATCHED
    THEN UPDATE SET Bezeichnung = source.Bezeichnung
    WHEN NOT MATCHED
    THEN INSERT ([DokumentkategorienId], [Bezeichnung], [L], [R], [TechDatenErstelltUser], [TechDatenErstelltDatum], [TechDatenGeloescht], [TechDatenArchiviert])  
         VALUES (source.KID, source.Bezeichnung, source.R, source.R+1, source.[User], CURRENT_TIMESTAMP, 0, 0)
    OUTPUT $action, Inserted.ID INTO @ID;

    declare @RootR int, @RootKID int
    SELECT @RootR = R, @RootKID = DokumentkategorienId FROM [LIB].[DokumentPfade] WHERE ID = @RootID

    if (SELECT COUNT(*) FROM @ID WHERE action = 'INSERT') > 0
        UPDATE [LIB].[DokumentPfade]
        SET L = CASE WHEN L >= @RootR THEN L+2 ELSE L END, R = R+2
        WHERE DokumentkategorienId = @RootKID AND R >= @RootR AND ID NOT IN (SELECT ID FROM @ID)

    SELECT TOP(1) ID FROM @ID",
                            new SqlParameter("@RootID", LoadRootID),
                            new SqlParameter("@BezStart", startBezeichnung),
                            new SqlParameter("@Bezeichnung", Bezeichnung),
                            new SqlParameter("@User", MainModule.ActUser.Acronym)).SingleOrDefault();
                    }
                    catch (Exception) { } //unwichtig, dann ist der falsche Root-Pfad geöffnet
                }

                // Looked up through the caller's context, so the entity belongs to db. If the
                // participant MERGE found no root row, @ID stays empty and LoadRootID becomes 0,
                // which matches nothing here.
                DokumentPfade root = db.DokumentPfade.Where(path => path.DokumentkategorienId == KategorieID)
                    .SingleOrDefault(path => path.ID == LoadRootID && path.TechDaten.Geloescht == false);

                if (root == null)
                    throw new Exception("Das gewünschte Verzeichnis wurde gelöscht.");

                return root;
            }
        }

        /// <summary>
        /// The tryCount is passed on to the next attempt when the reload fails and a retry is
        /// allowed.
        /// </summary>
        protected TreeNode ReloadDirectory(int tryCount)
        {
            // The manual flag is cleared before loading, so a failed load does not keep it set.
            MustReload = false;
            try
            {
                // Adopts the current context version and connection string, and empties
                // Dokumententypen, so later MustReloadDirectory calls compare against this state.
                if (CheckContext)
                {
                    UsedContextVersion = ContextVersion;
                    dbConnectionString = MainModule.DbConnectionString;
                    Dokumententypen.Clear();
                }
                using (QlDataContext db = ConnectionManager.NewDataContext(ContextPrefix + ": Reload", dbConnectionString))
                {
                    // Must run first: it may create the category, setting KategorieID, which the
                    // path query right below filters on.
                    DokumentPfade root = ReloadDirectoryInTransaction(db, ref tryCount);

                    //alte Dateien wurden gelöscht 
                    IEnumerator data = db.DokumentPfade.AsNoTracking()
                        .Where(x => x.DokumentkategorienId == KategorieID && x.L >= root.L && x.R <= root.R && !x.TechDaten.Geloescht)
                        .Select(x => new DokumentPathModel { Id = x.ID, L = x.L, R = x.R, Bezeichnung = x.Bezeichnung, LinkId = x.LinkArt })
                        .OrderBy(x => x.L).ToArray().GetEnumerator();

                    // The rows are sorted by L, so in a well-formed nested set the first row is
                    // the root itself.
                    bool HasNext = data.MoveNext();

                    TreeNode parentNode = null;
                    // The tree is built only if the first row is the expected root; otherwise null
                    // is returned with lastLoadDatum still updated.
                    if (HasNext && data.Current is DokumentPathModel rootData &&
                        rootData.Id == root.ID)
                    {
                        // The enumerator is moved onto the first row after the root before
                        // building. With no further rows, null is passed and the root becomes a
                        // leaf.
                        parentNode = BuildTree(rootData, data.MoveNext() ? data : null, ref HasNext);
                    }

                    lastLoadDatum = DateTime.Now;
                    return parentNode;
                }
            }
            catch (Exception)
            {
                // Mache weiter, falls wir noch eine Versuchung haben
                if (!FixedMandant && MainModule.ActMandant != null && (KategorieMandantID == null || IdentityManager.ClientId != KategorieMandantID))
                    if (tryCount < 2)
                        return ReloadDirectory(++tryCount);
                // Attempts run with tryCount 0, 1 and 2, so there are at most three tries. Retries
                // only happen while the client is not fixed and differs from the category's
                // client; otherwise the first failure already returns null.
                return null;
            }
        }

        /// <summary>
        /// Builds the subtree of parent from rows sorted by L. On entry, data must point at the row
        /// after parent; on return, it points at the first row outside parent's subtree, and
        /// hasNext tells whether such a row exists.
        /// </summary>
        private TreeNode BuildTree(DokumentPathModel parent, IEnumerator data, ref bool hasNext)
        {
            var newNode = new TreeNode(parent.Id, parent.Bezeichnung, parent.LinkId, this);

            var child = data?.Current;

            // A row whose R is below the parent's R lies inside the parent. For example, root(1,8)
            // with A(2,5), B(3,4) and C(6,7): B is consumed inside A's call, and control then
            // comes back to the root with C, since 7<8.
            while (child is DokumentPathModel part && part.R < parent.R)
            {
                // Steps past the child row before recursing, so the recursive call starts on the
                // child's first possible descendant.
                hasNext = data.MoveNext();

                var childNode = BuildTree(part, hasNext ? data : null, ref hasNext);

                newNode.AddSorted(childNode);

                // The enumerator is exhausted, so there are no more rows to read.
                if (!hasNext)
                    break;

                // The recursion has consumed the whole child subtree, so Current is now the next
                // sibling candidate, or a row that belongs to an ancestor.
                child = data.Current;
            }
            return newNode;
        }
        #endregion

        #endregion
    }
}

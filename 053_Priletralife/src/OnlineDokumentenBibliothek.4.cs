using Priletra.connect.core;
using Priletra.emaw.Core;
using Priletra.life.data.EntityClasses;
using Priletra.life.Infrastructure;
using System.Collections.Concurrent;
using System.Linq;

namespace Priletra.life
{
    public partial class OnlineDokumentenBibliothek : DokumentenBibliothek
    {

        #region HasFileRecusive
        /// <summary>
        /// True if a non-deleted file named Filename lies in TreeNode or any folder below it. When
        /// LinkIDMustBeNothing is set, linked copies do not count; when ver is given, the file
        /// needs a non-deleted meta row with Version at most ver.
        /// </summary>
        public override bool HasFileRecusive(TreeNode TreeNode, string Filename, int? ver = null, bool LinkIDMustBeNothing = false)
        {
            using (var db = ConnectionManager.NewDataContext($"{ContextPrefix}: HasFileRecusive", dbConnectionString))
            {
                // Subfolder test uses nested-set bounds: p2 is inside p1 when p1.L <= p2.L and
                // p1.R >= p2.R, within the same DokumentkategorienId. TreeNode itself matches,
                // since equal bounds pass.
                IQueryable<Dokumente> answer = from file in db.Dokumente
                                               where file.Bezeichnung == Filename
                                               && file.TechDaten.Geloescht == false
                                               && (file.LinkID == null || !LinkIDMustBeNothing)
                                               && (from p1 in db.DokumentPfade
                                                   join p2 in db.DokumentPfade on p1.DokumentkategorienId equals p2.DokumentkategorienId
                                                   where p1.L <= p2.L && p1.R >= p2.R
                                                   && p1.ID == TreeNode.ID
                                                   && p2.ID == file.PfadId
                                                   && p1.TechDaten.Geloescht == false
                                                   && p2.TechDaten.Geloescht == false
                                                   select p1).Any()
                                               && db.DokumenteMeta.Where(m => m.DokumentID == file.ID && (ver == null || m.Version <= ver == true) && m.TechDaten.Geloescht == false).Any()
                                               select file;
                // Runs as a single query; the context is disposed right after, so nothing is
                // loaded lazily later.
                return answer.Any();
            }
        }
        #endregion

    }
}

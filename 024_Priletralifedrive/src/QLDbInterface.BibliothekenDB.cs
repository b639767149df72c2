/*
 * Works out which document libraries of a tenant a user may see, and whether each one is
 * read-only. Global admins, and tenant admins with a currently valid admin entry, get every
 * undeleted library category (KategorieArt 0) of the tenant or of global scope, without filtering.
 * For other users, each library is matched to an object record named BibliothekPage[#ID]. Missing
 * records are created inside a transaction, and the user's access rights on those objects then
 * decide visibility. The whole call uses one data context, with its connection locked throughout.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Priletra.life.data;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.drive
{
    public partial class QLDbInterface
    {
        /// <summary>
        /// Gibt die Bibliotheken des Mandanten zurück, auf die der Benutzer Zugriff hat, und legt fehlende Objekteinträge der Bibliotheken an
        /// </summary>
        /// <returns> ID, Bezeichnung und Zugriffsart der zugänglichen Bibliotheken </returns>
        public static IEnumerable<DbUserMandantLib> GetBibliothekenDB(DbInfoDatabases dbinfo, int MandantID, int userID)
        {
            string[]? knownbibnames;

            DbUserMandantLib[] result;

            using (var con = QLDbInterface.NewDataContext("Mandanten", dbinfo.ConnectionString, false))
            {
                lock (con.Connection)
                {
                    bool isGlobalAdmin = con.User.Any(x => x.ID == userID && x.IsGlobalAdmin == true);

                    // Global categories have a null MandantenId and show up for every tenant. The
                    // admin paths return this array as it is, so OnlyRead keeps its default value
                    // there.
                    result = (from k in con.Dokumentkategorien.OfType<Dokumentkategorien>()
                              where k.TechDaten.Geloescht == false
                              && (k.MandantenId == null
                              || k.MandantenId == MandantID)
                              && (k.KategorieArt == 0)
                              select new DbUserMandantLib()
                              {
                                  ID = k.ID,
                                  Bezeichnung = k.Bezeichnung,
                                  IsGlobal = (k.MandantenId == null)
                              }).ToArray();

                    if (isGlobalAdmin)
                        return result;

                    // Admin validity uses strict comparisons here, while the access rights below
                    // allow the boundary instants.
                    if (con.MandantAccess.OfType<MandantAccess>().Any(x => x.MandantID == MandantID && x.UserID == userID && x.IsAdmin == true
                                && x.TechDaten.Geloescht == false
                                && (x.Gültigkeit.Von == null || x.Gültigkeit.Von < DateTime.Now)
                                && (x.Gültigkeit.Bis == null || x.Gültigkeit.Bis > DateTime.Now)))
                        return result;

                    // These participant-filter IDs decide which group-bound access rights apply to
                    // the user.
                    var gruppen = (from g in con.TeilnehmerfilterReg.OfType<TeilnehmerfilterReg>()
                                   where g.PersonID == userID
                                   select g.KategorieID).ToArray();

                    // The name format must match the parsing below, which reads the ID between
                    // "BibliothekPage[#" and the first ']'.
                    var bibs = result.Select(k => new Tuple<string, String>(
                                        $"BibliothekPage[#{k.ID}]", k.Bezeichnung
                                    )).ToList();

                    knownbibnames = bibs.Select(x => x.Item1).ToArray();

                    using (var transaction = AtomicTransaction(con))
                    {
                        // Existing objects are loaded once, and only missing ones are added. This
                        // gives the later join an object for every library.
                        var objs = con.Objects.OfType<Objects>().Where(o => knownbibnames.Contains(o.Objectname) && o.Objecttype == 0).ToArray();
                        foreach (var bib in bibs)
                        {
                            var bibobj = objs.Where(o => o.Objectname == bib.Item1).FirstOrDefault();
                            if (null == bibobj)
                            {
                                bibobj = new()
                                {
                                    Objectname = bib.Item1,
                                    Objecttype = 0,
                                    Displayname = $"Bibliothek: {bib.Item2}",
                                    IsStandard = false
                                };
                                con.Objects.AddObject(bibobj);
                            }
                        }
                        // Pending objects are saved before the commit, so they exist in the
                        // database when the rights query runs.
                        con.SaveData();
                        transaction.Commit();
                    }

                    // A null scope field (filter, tenant, person, period end) acts as a wildcard,
                    // and every set field must match. The matching rights are grouped per object
                    // ID.
                    var rightsByObject = con.AccessRights.OfType<AccessRights>().Where(c => c.TechDaten.Geloescht == false
                                && (c.TeilnehmerfilterID == null || gruppen.Contains(c.TeilnehmerfilterID.Value))
                                && (c.MandantID == null || c.MandantID == MandantID)
                                && (c.PersonID == null || c.PersonID == userID)
                                && (c.Zeitraum.Von == null || c.Zeitraum.Von <= DateTime.Now)
                                && (c.Zeitraum.Bis == null || c.Zeitraum.Bis >= DateTime.Now))
                             .GroupBy(c => c.ObjectID, c => c, (ObjectID, rs) => new { ObjectID, rs });

                    // Each object is left-joined to its rights. The rights are ordered by
                    // SortRights and only the first is kept, and an object with no applicable
                    // right counts as level 20. Levels are combined per name by maximum, and names
                    // below level 5 are dropped, so such libraries disappear.
                    var rs = (from ko in con.Objects.OfType<Objects>().Where(ko => knownbibnames.Contains(ko.Objectname) && ko.Objecttype == 0)
                              join r in rightsByObject on ko.ID equals r.ObjectID into rightobs
                              from right in rightobs.DefaultIfEmpty()
                              select new
                              {
                                  Objectname = ko.Objectname,
                                  rights = right.rs
                              }).ToArray()
                             .Select(k => new { Objectname = k.Objectname, Right = k.rights?.OrderBy(g => SortRights(g)).FirstOrDefault() })
                             .GroupBy(b => b.Objectname, b => b.Right == null ? 20 : b.Right.Level, (Objectname, levels) => new { Objectname, rights = levels })
                             .Select(b => new { Objectname = b.Objectname, Right = b.rights.Max() })
                             .Where(e => (e.Right >= 5) && !string.IsNullOrWhiteSpace(e.Objectname));

                    // For "BibliothekPage[#42]" the prefix length is 16 and ']' is at index 18, so
                    // Substring(16, 2) gives 42. Any level from 5 to 19 means read-only.
                    var id = rs.Select(b => new
                    {
                        ID = int.Parse(b.Objectname.Substring("BibliothekPage[#".Length, b.Objectname.IndexOf(']') - "BibliothekPage[#".Length)),
                        OnlyRead = (b.Right < 20)
                    });

                    // The inner join keeps only libraries that passed the rights filter, and takes
                    // the label and IsGlobal from the first query.
                    result = id.Join(result, b => b.ID, al => al.ID, (b, al) => new DbUserMandantLib()
                    {
                        ID = b.ID,
                        OnlyRead = b.OnlyRead,
                        Bezeichnung = al.Bezeichnung,
                        IsGlobal = al.IsGlobal
                    }).ToArray();
                }
            }

            // Non-admins reach this point, and the result holds only the libraries they are
            // permitted to see.
            return result;
        }
    }
}

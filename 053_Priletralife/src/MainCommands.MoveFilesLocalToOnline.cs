/*
 * Copies or moves locally stored documents into document libraries kept in the database. The
 * method first scans folders named in order configurations and in the global application settings.
 * It builds four maps: participant folders and participation folders, both keyed by the integer
 * parsed from the folder name, and template and document folders, both keyed by a text label. It
 * then loads the matching non-deleted participants and participations and finds or creates one
 * document category per library kind. Finally it uploads each folder through an
 * OnlineDokumentenBibliothek, in this order: participation folders, participant folders,
 * templates, general documents.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.WindowsAPICodePack.Shell;
using Microsoft.WindowsAPICodePack.Shell.PropertySystem;
using NLog;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Infrastructure.Utils;
using Priletra.life.Types.AutoTexts;
using Priletra.life.Types.Events;
using Ql.Abstractions.Services;
using Raldero.Components.Controls.Planer;
using Raldero.Components.Dialogs;
using Raldero.Components.ViewRegistration;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Exceptions;
using Ql.Model.Entities;
using Raldero.Types.Enums;
using Priletra.life;
using Priletra.life.Compress;
using Priletra.life.Connect.Services;
using Priletra.life.data;
using Priletra.life.Identity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Reflection.Metadata;
using System.Security;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Priletra.life
{
    public static partial class MainCommands
    {
        /// <summary>
        /// The returned task's result is always null; all the work is side effects on the database
        /// and the file system. A movedoc of MsgResult.Yes becomes the move flag passed to every
        /// CopyFiles call, and it also controls deletion of the top-level participant files
        /// uploaded here.
        /// </summary>
        internal static async Task<object> MoveFilesLocalToOnline(MsgResult movedoc)
        {
            // Participant folders found under the global TN path, keyed by the ID parsed from the
            // folder name; when two folders yield the same ID, the first one enumerated is kept.
            Dictionary<int, string> tndirs = new Dictionary<int, string>();

            // Participation folders keyed by the parsed ID. They come both from per-order TN paths
            // and from bracketed subfolders inside global participant folders.
            Dictionary<int, string> tvdirs = new Dictionary<int, string>();
            // Template and document source folders keyed by a label built from the order's display
            // name and ID. The global settings entries use the empty key, which later sends their
            // files to the library root instead of a named subfolder. Dictionary.Add throws if a
            // key is added twice.
            Dictionary<string, string> templatedirs = new Dictionary<string, string>();
            Dictionary<string, string> docdirs = new Dictionary<string, string>();
            using (QlDataContext con = ConnectionManager.NewDataContext("MoveFilesLocalToOnline"))
            {
                // Keeps only orders whose configuration enables its own document path and has at
                // least one of the three paths filled with non-blank text. ToArray loads the
                // projected fields before the context is disposed.
                var alist = (from a in con.Auftraege
                             where a.Konfig != null
                                   && a.Konfig.UseOwnDocPath == true
                                   && ((a.Konfig.DocPathTN != null && a.Konfig.DocPathTN.Trim() != string.Empty)
                                   || (a.Konfig.DocPathTemplates != null && a.Konfig.DocPathTemplates.Trim() != string.Empty)
                                   || (a.Konfig.DocPathOther != null && a.Konfig.DocPathOther.Trim() != string.Empty))
                             select new { a.ID, a.Anzeigename, a.Konfig.DocPathTN, a.Konfig.DocPathTemplates, a.Konfig.DocPathOther }).ToArray();
                // Paths read from the database may name folders that do not exist, so each path is
                // checked with Directory.Exists before it is enumerated.
                foreach (var auftrag in alist)
                {
                    if (!string.IsNullOrWhiteSpace(auftrag.DocPathTN) && Directory.Exists(auftrag.DocPathTN))
                    {
                        foreach (var dir in Directory.EnumerateDirectories(auftrag.DocPathTN))
                        {
                            // Only subfolders whose name matches newTnDirEnding are used; group 1
                            // of that match is parsed as the integer key.
                            if (newTnDirEnding.IsMatch(dir))
                            {
                                var Id = int.Parse(newTnDirEnding.Match(dir).Groups[1].Value);
                                // Order-specific participation folders are added before the global
                                // scan, so for a repeated ID they take precedence over the global
                                // ones.
                                if (!tvdirs.ContainsKey(Id))
                                {
                                    tvdirs.Add(Id, Path.Combine(auftrag.DocPathTN, dir));
                                }
                            }
                        }
                    }
                    if (!string.IsNullOrWhiteSpace(auftrag.DocPathTemplates) && Directory.Exists(auftrag.DocPathTemplates))
                    {
                        // For example, an order with display name "Kurs A" and ID 12 gets the
                        // label "Kurs A (#12)", which later becomes the subfolder name inside the
                        // library.
                        templatedirs.Add($"{auftrag.Anzeigename} (#{auftrag.ID})", auftrag.DocPathTemplates);
                    }
                    if (!string.IsNullOrWhiteSpace(auftrag.DocPathOther) && Directory.Exists(auftrag.DocPathOther))
                    {
                        docdirs.Add($"{auftrag.Anzeigename} (#{auftrag.ID})", auftrag.DocPathOther);
                    }
                }
            }
            // Global settings folders are added after all order-specific ones.
            if (!string.IsNullOrWhiteSpace(App.Settings.DocPathTemplates) && Directory.Exists(App.Settings.DocPathTemplates))
                {
                        templatedirs.Add($"", App.Settings.DocPathTemplates);
                    }
                    if (!string.IsNullOrWhiteSpace(App.Settings.DocPathOther) && Directory.Exists(App.Settings.DocPathOther))
                    {
                        docdirs.Add($"", App.Settings.DocPathOther);
                    }

                    // The global TN path is scanned two levels deep. Each matching subfolder is a
                    // participant folder, and matching subfolders inside it are participation
                    // folders.
                    if (!string.IsNullOrWhiteSpace(App.Settings.DocPathTn) && Directory.Exists(App.Settings.DocPathTn))
                    {
                        foreach (var tdir in Directory.EnumerateDirectories(App.Settings.DocPathTn))
                        {
                            if (newTnDirEnding.IsMatch(tdir))
                            {
                                var tnID = int.Parse(newTnDirEnding.Match(tdir).Groups[1].Value);
                                if (!tndirs.ContainsKey(tnID))
                                {
                                    tndirs.Add(tnID, Path.Combine(App.Settings.DocPathTn, tdir));
                                    // The wildcard pattern limits the inner listing to folder
                                    // names that contain '[' and end with ']'. The regex then
                                    // filters those names further.
                                    foreach (var vdir in Directory.EnumerateDirectories(tndirs[tnID], "*[*]"))
                                    {
                                        if (newTnDirEnding.IsMatch(vdir))
                                        {
                                            var Id = int.Parse(newTnDirEnding.Match(vdir).Groups[1].Value);
                                            if (!tvdirs.ContainsKey(Id))
                                            {
                                                tvdirs.Add(Id, Path.Combine(tndirs[tnID], vdir));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

            // Both queries below are driven only by participant IDs from the global scan. A
            // participation folder whose participant has no global folder finds no row in tvlist
            // and is skipped.
            var TNIDs = tndirs.Keys;
            using (QlDataContext con = ConnectionManager.NewDataContext("MoveFilesLocalToOnline"))
            {
                // Soft-deleted participants are excluded, so their folders are left untouched.
                var tnlist = (from y in con.PersonenBase.OfType<data.EntityClasses.Teilnehmer>()
                              where y.TechDaten.Geloescht == false
                                    && TNIDs.Contains(y.ID)
                              select new { y.Name, y.ID }).ToArray();
                // The projection carries the order display name and participant name, which are
                // used to label the participation library root.
                var tvlist = (from y in con.Teilnahmeverlauf.OfType<data.EntityClasses.Teilnahmeverlauf>()
                              where y.TechDaten.Geloescht == false
                                    && TNIDs.Contains(y.TeilnehmerID.Value)
                              select new { Anzeigename = y.Auftrag.Anzeigename, y.ID, y.TeilnehmerID, Name = y.Teilnehmer.Name }).ToArray();
                InterneBibliotheksarten bibliothekArt = InterneBibliotheksarten.Maßnahmeakte;
                Priletra.life.data.EntityClasses.Dokumentkategorien katTv = null;
                using (QlDataContext conbib = ConnectionManager.NewDataContext("MoveFilesLocalToOnline"))
                {
                    var artID = (int)bibliothekArt;
                    // SingleOrDefault throws if the client already has more than one category of
                    // this kind, and returns null if it has none, which leads to creation.
                    katTv = conbib.Dokumentkategorien.Where(kat => kat.MandantenId == IdentityManager.ClientId == true && kat.KategorieArt == artID).SingleOrDefault();
                    if (katTv == null)
                    {
                        // The new category is internal, hidden from the ribbon and given order -1,
                        // so it stays outside the non-negative ordering of visible categories.
                        katTv = new Priletra.life.data.EntityClasses.Dokumentkategorien
                        {
                            Beschreibung = $"Diese Bibliothek wurde von automatisch angelegt.",
                            Bezeichnung = $"[intern] {bibliothekArt}_({bibliothekArt})",
                            KategorieArt = (int)bibliothekArt,
                            MandantenId = IdentityManager.ClientId,
                            RibbonAnzeige = false,
                            Reihenfolge = -1
                        };
                        conbib.Dokumentkategorien.Add(katTv);
                        // Saved right away in its own context so that the generated ID is set
                        // before it is passed to the library constructor below.
                        conbib.SaveChanges();
                    }
                }
                // Entries with no matching non-deleted participation in tvlist are silently
                // skipped, and their files stay in place.
                foreach (var tvdir in tvdirs)
                {
                    var tvanz = tvlist.FirstOrDefault(x => x.ID == tvdir.Key);
                    if (tvanz != null)
                    {
                        // One library instance per folder, disposed once the copy finishes.
                        using (OnlineDokumentenBibliothek bib = new OnlineDokumentenBibliothek($"Übertrage Maßnahmeakte: {tvanz.Name} [{tvanz.Anzeigename}]", MainModule.DbConnectionString, katTv.ID, katTv.Bezeichnung, bibliothekArt, IdentityManager.ClientId))
                        {
                            // The root name embeds the participation ID, so each participation
                            // gets its own root inside the shared category.
                            bib.SetRootDirectory($"[intern] Teilnehmerverlauf_{tvanz.ID}(Maßnahmeakte {tvanz.Name} [{tvanz.Anzeigename}])");
                            CopyFiles(tvdir.Value, bib.DirectoryRootTreeNode, movedoc == MsgResult.Yes);
                        }
                    }
                }

                // The variable is reused for the participant library; the find-or-create steps
                // repeat those for the participation category.
                bibliothekArt = InterneBibliotheksarten.Stammakte;
                Priletra.life.data.EntityClasses.Dokumentkategorien katTn = null;
                using (QlDataContext conbib = ConnectionManager.NewDataContext("MoveFilesLocalToOnline"))
                {
                    var artID = (int)bibliothekArt;
                    katTn = conbib.Dokumentkategorien.Where(kat => kat.MandantenId == IdentityManager.ClientId == true && kat.KategorieArt == artID).SingleOrDefault();
                    if (katTn == null)
                    {
                        katTn = new Priletra.life.data.EntityClasses.Dokumentkategorien
                        {
                            Beschreibung = $"Diese Bibliothek wurde von automatisch angelegt.",
                            Bezeichnung = $"[intern] {bibliothekArt}_({bibliothekArt})",
                            KategorieArt = (int)bibliothekArt,
                            MandantenId = IdentityManager.ClientId,
                            RibbonAnzeige = false,
                            Reihenfolge = -1
                        };
                        conbib.Dokumentkategorien.Add(katTn);
                        conbib.SaveChanges();
                    }
                }

                // Participants that were deleted or not found in tnlist are skipped.
                foreach (var tndir in tndirs)
                {
                    var tnanz = tnlist.FirstOrDefault(x => x.ID == tndir.Key);
                    if (tnanz != null)
                    {
                        using (OnlineDokumentenBibliothek bib = new OnlineDokumentenBibliothek($"Übertrage Stammakte: {tnanz.Name}", MainModule.DbConnectionString, katTn.ID, katTn.Bezeichnung, bibliothekArt, IdentityManager.ClientId))
                        {
                            bib.SetRootDirectory($"[intern] Teilnehmer_{tnanz.ID}(Stammakte {tnanz.Name})");
                            // Top-level files in the participant folder are uploaded directly into
                            // the library root. The uploaded name is the bare file name.
                            foreach (var file in Directory.GetFiles(tndir.Value))
                            {
                                var path = Path.Combine(tndir.Value, file);
                                // FileShare.ReadWrite lets the file be read even while another
                                // process holds it open for writing.
                                using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                                {
                                    bib.CreateFile(fs, bib.DirectoryRootTreeNode, Path.GetFileName(file));
                                }
                                // Deletion happens after the using block has closed the stream,
                                // because an open handle would block File.Delete.
                                if (movedoc == MsgResult.Yes)
                                {
                                    File.Delete(path);
                                }
                            }
                            foreach (var dir in Directory.GetDirectories(tndir.Value))
                            {
                                // Subfolders matching newTnDirEnding are participation folders,
                                // which the Maßnahmeakte pass already handled, so they are skipped
                                // here.
                                if (!newTnDirEnding.IsMatch(dir))
                                {
                                    // Every other subfolder is mirrored as a child directory named
                                    // after the last segment of its path.
                                    CopyFiles(Path.Combine(tndir.Value, dir), bib.DirectoryRootTreeNode.GetOrCreateChildDirectory(Path.GetFileName(dir)), movedoc == MsgResult.Yes);
                                }
                            }
                        }
                    }
                }

                // General libraries share one kind, so templates and documents are told apart by a
                // fixed name and description.
                bibliothekArt = InterneBibliotheksarten.Allgemeine;
                string katBezeichnung = "Vorlagen";
                string katBeschreibung = "Aus den lokalen Dokumenten übernommene Vorlagen";
                Priletra.life.data.EntityClasses.Dokumentkategorien katTemplates = null;
                using (QlDataContext conbib = ConnectionManager.NewDataContext("MoveFilesLocalToOnline"))
                {
                    var artID = (int)bibliothekArt;
                    // The lookup also requires an exact match on name and description. A category
                    // whose text was changed is not found, and a new one is created next to it.
                    katTemplates = conbib.Dokumentkategorien.Where(kat => kat.MandantenId != null && kat.MandantenId == IdentityManager.ClientId == true && kat.KategorieArt == artID && kat.Beschreibung == katBeschreibung && kat.Bezeichnung == katBezeichnung).SingleOrDefault();
                    if (katTemplates == null)
                    {
                        // The new category is placed after all visible ones. For example, if the
                        // visible non-negative orders are 0, 3 and 5, it gets 6.
                        katTemplates = new Priletra.life.data.EntityClasses.Dokumentkategorien
                        {
                            Beschreibung = katBeschreibung,
                            Bezeichnung = katBezeichnung,
                            KategorieArt = (int)bibliothekArt,
                            MandantenId = IdentityManager.ClientId,
                            RibbonAnzeige = true,
                            Reihenfolge = conbib.Dokumentkategorien.Where(x => x.MandantenId != null
                                                && x.MandantenId.Value == IdentityManager.ClientId
                                                && x.RibbonAnzeige == true
                                                && x.Reihenfolge >= 0
                            ).Select(x => x.Reihenfolge).Max() + 1
                        };
                        conbib.Dokumentkategorien.Add(katTemplates);
                        conbib.SaveChanges();
                    }
                }
                // Each template source gets its own library instance. The empty key of the global
                // entry maps to the root; order entries go into a subfolder named by their label.
                foreach (var item in templatedirs)
                {
                    using (OnlineDokumentenBibliothek bib = new OnlineDokumentenBibliothek($"Übertrage Vorlagen:{item.Key}", MainModule.DbConnectionString, katTemplates.ID, katTemplates.Bezeichnung, bibliothekArt, IdentityManager.ClientId))
                    {
                        // GetOrCreateChildDirectory reuses an existing subfolder of that name, so
                        // repeated runs add to the same subfolder.
                        CopyFiles(item.Value, string.IsNullOrWhiteSpace(item.Key) ? bib.DirectoryRootTreeNode : bib.DirectoryRootTreeNode.GetOrCreateChildDirectory(item.Key), movedoc == MsgResult.Yes);
                    }
                }

                // The reassigned name and description are read when SingleOrDefault runs the query
                // right below, so the templates lookup is not affected.
                bibliothekArt = InterneBibliotheksarten.Allgemeine;
                katBezeichnung = "Dokumente";
                katBeschreibung = "Aus den lokalen Dokumenten übernommene Dokumente";
                Priletra.life.data.EntityClasses.Dokumentkategorien katString = null;
                using (QlDataContext conbib = ConnectionManager.NewDataContext("MoveFilesLocalToOnline"))
                {
                    var artID = (int)bibliothekArt;
                    // Same find-or-create rule as for templates: exact name and description,
                    // visible in the ribbon, ordered after the highest existing visible order.
                    katString = conbib.Dokumentkategorien.Where(kat => kat.MandantenId != null && kat.MandantenId == IdentityManager.ClientId == true && kat.KategorieArt == artID && kat.Beschreibung == katBeschreibung && kat.Bezeichnung == katBezeichnung).SingleOrDefault();
                    if (katString == null)
                    {
                        katString = new Priletra.life.data.EntityClasses.Dokumentkategorien
                        {
                            Beschreibung = katBeschreibung,
                            Bezeichnung = katBezeichnung,
                            KategorieArt = (int)bibliothekArt,
                            MandantenId = IdentityManager.ClientId,
                            RibbonAnzeige = true,
                            Reihenfolge = conbib.Dokumentkategorien.Where(x => x.MandantenId != null
                                && x.MandantenId.Value == IdentityManager.ClientId
                                && x.RibbonAnzeige == true
                                && x.Reihenfolge >= 0
                            ).Max(x => x.Reihenfolge) + 1
                        };
                        conbib.Dokumentkategorien.Add(katString);
                        conbib.SaveChanges();
                    }
                }
                // Document sources follow the same root-or-labelled-subfolder rule as templates.
                foreach (var item in docdirs)
                {
                    using (OnlineDokumentenBibliothek bib = new OnlineDokumentenBibliothek($"Übertrage Dokumente:{item.Key}", MainModule.DbConnectionString, katString.ID, katString.Bezeichnung, bibliothekArt, IdentityManager.ClientId))
                    {
                        CopyFiles(item.Value, string.IsNullOrWhiteSpace(item.Key) ? bib.DirectoryRootTreeNode : bib.DirectoryRootTreeNode.GetOrCreateChildDirectory(item.Key), movedoc == MsgResult.Yes);
                    }
                }

            }
            // The result carries no data; callers only await completion.
            return null;
        }
    }
}

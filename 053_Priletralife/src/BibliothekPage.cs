/*
 * Builds and refreshes the page's sidebar list of document libraries, Bibliotheken, from the
 * person, course and order in view, using local folder settings or online library categories.
 * GetOrCreateInterneKategorie finds the category row for an internal library kind and inserts it
 * with a root folder when it is absent. LoadDataAsync calls it whenever it needs an online person,
 * course or order library. LoadDataAsync runs through a BackgroundWorker: it reads seven
 * page-level command rights once, then branches on IsActualTeilnehmer, lokal, TnTvMode and
 * ÜbergebenerTn to add, relabel, repoint, replace or remove libraries. The fields
 * lastTeilnehmerID, lastTeilnehmerVID and lastAuftragID remember what an earlier load handled, so
 * several branches skip their work when nothing changed. Unless a branch returns early to close
 * the page, every library in the list is then passed through MustReloadDirectory and Rebuild, and
 * its root tree node is reported as progress.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.life.Managers;
using Priletra.life.Managers.Permissions;
using Raldero.Types.Enums;
using Priletra.Navigator;

namespace Priletra.life
{
    public partial class BibliothekPage : BasePage
    {
        /// <summary>
        /// The library category of an internal kind: the current client's (the shared one for Intern
        /// and Log), created under the kind's display name with its empty root folder when it is
        /// missing, as OnlineDokumentenBibliothek looks it up.
        /// </summary>
        public static Dokumentkategorien GetOrCreateInterneKategorie(InterneBibliotheksarten art)
        {
            // The enum value is cast once because KategorieArt is stored as an int column, and the
            // query below compares that column against this number.
            int artID = (int)art;
            // Intern and Log map to a null client, so all clients share that row. Every other kind
            // is tied to the current client. If ActMandant is null, the ID is null too, and the
            // query then targets the same client-less row as the shared kinds.
            int? mandantID = art == InterneBibliotheksarten.Intern || art == InterneBibliotheksarten.Log ? null : MainModule.ActMandant?.ID;
            // A fresh context is opened just for this lookup and is disposed when the method
            // returns. Callers in this file read only ID and Bezeichnung from the returned entity.
            using var db = ConnectionManager.NewDataContext("GetOrCreateInterneKategorie");
            // SingleOrDefault returns null when no row matches and throws when two or more rows
            // share this kind and client. Each kind and client pair is therefore expected to occur
            // at most once.
            var kategorie = db.Dokumentkategorien.Where(b => b.KategorieArt == artID && b.MandantenId == mandantID).SingleOrDefault();
            // Only a missing category triggers an insert. An existing row is returned unchanged,
            // even if its name no longer matches the enum's display name.
            if (kategorie == null)
            {
                // The enum's display name labels both the new category and its root folder, so the
                // two start out with the same text.
                string name = Raldero.Infrastructure.EnumHelper<InterneBibliotheksarten>.GetDisplayName(art);
                kategorie = new Dokumentkategorien()
                {
                    MandantenId = mandantID,
                    KategorieArt = artID,
                    Reihenfolge = -1,
                    RibbonAnzeige = false,
                    Bezeichnung = name,
                    Beschreibung = "Diese Bibliothek wurde automatisch angelegt."
                };
                // The root folder is attached through the category's DokumentPfade collection, so
                // both are inserted by the single SaveChanges below. L = 1 and R = 2 are
                // consecutive bounds, leaving no room for children inside the root.
                kategorie.DokumentPfade.Add(new DokumentPfade() { Bezeichnung = name, TechDaten = new TechDatenType(), L = 1, R = 2 });
                // Adding only the category is enough, because the folder hangs off its navigation
                // collection.
                db.Dokumentkategorien.Add(kategorie);
                // SaveChanges writes the row before the method returns, so the kategorie.ID that
                // callers pass on to library constructors refers to a stored record.
                db.SaveChanges();
            }
            // Either the found row or the newly saved one is returned. A database error during the
            // save propagates to the caller.
            return kategorie;
        }

        /// <summary>
        /// LoadDataAsync runs on a BackgroundWorker. It returns null after a normal load. To close
        /// the page it returns a boxed true, which also sets the ref flag Close. The Argument
        /// parameter is not read in this method.
        /// </summary>
        protected override object LoadDataAsync(System.ComponentModel.BackgroundWorker worker, object Argument, ref bool Close)
        {
            // The allowed file extensions are set up before any library is created or rebuilt
            // below.
            InitializeAllowedExtensions();

            // Bibliotheken müssen vorhanden sein
            DokumentenBibliothek.CheckWorkspace();

            // tn is null when TnData or its Data is missing. The branches that depend on a person
            // then close the page.
            PersonenBase tn = TnData?.Data;
            // A course is only taken for a person who is a Teilnehmer or a Fall. Any other person
            // leaves verlauf null, so no course library is built for them.
            Teilnahmeverlauf verlauf = tn != null && (TnData.IsTeilnehmer || TnData.IsFall) ? TnData?.ActiveRegistration : null;

            // The seven page-level command rights are evaluated once per load. They are the
            // defaults for every library built below, and LokalAllowCommand and TnAllowCommand
            // also require them to be true.
            bool AddFilesRight = MainModule.RightManager().AllowCommand(this, AddFilesCommand);
            bool RenameFileRight = MainModule.RightManager().AllowCommand(this, RenameFileCommand);
            bool DeleteFilesRight = MainModule.RightManager().AllowCommand(this, DeleteFilesCommand);
            bool FileOpenRight = MainModule.RightManager().AllowCommand(this, FileOpenCommand);
            bool FileEditRight = MainModule.RightManager().AllowCommand(this, FileEditCommand);
            bool MetaFileOpenRight = MainModule.RightManager().AllowCommand(this, MetaFileOpenCommand);
            bool MetaFileReplayRight = MainModule.RightManager().AllowCommand(this, MetaFileReplayCommand);

            // IsActualTeilnehmer selects the person-centred view. Inside it, lokal chooses
            // file-system folders or online categories. The other path covers template and file
            // folders, the TnTvMode view, a passed-in person, or a plain rights refresh.
            if (IsActualTeilnehmer)
            {
                // In local mode the person and course libraries are LocalDokumentenBibliothek
                // instances on disk folders. They are found again through their IsTnLibrary and
                // IsTvLibrary flags.
                if (lokal)
                {
                    // The assignment's value, true, is also the return value, boxed as object.
                    // This is what tells the caller apart from the null returned after a normal
                    // load.
                    if (tn == null)
                        return Close = true; // Schließen und nichts laden

                    // docPathTn starts as the global setting. The course part below may replace it
                    // with the order's own path.
                    string docPathTn = App.Settings.DocPathTn;
                    int TnID = tn.ID;
                    // The local label uses the NachnameVorname format. The online branch further
                    // down uses the name's plain ToString instead.
                    string TnName = tn.Name.ToString(NameType.NameFormat.NachnameVorname);
                    int? VerlaufID = verlauf?.ID;
                    int? AufID = verlauf?.AuftragID;
                    string AufName = verlauf?.Auftrag?.Anzeigename; ;

                    // A blank global person path removes any existing person library in the else
                    // branch below, instead of building one.
                    if (!string.IsNullOrWhiteSpace(docPathTn))
                    {
                        // The person library is touched only when the person changes. Loading the
                        // same person twice leaves it as it is, even if the global path setting
                        // changed in between.
                        if (lastTeilnehmerID != TnID)
                        {
                            lastTeilnehmerID = TnID;

                            // GetTnFullPath may return a blank path. An existing library is then
                            // removed, and a missing one is not created.
                            string path = GetTnFullPath(tn);
                            // FirstOrDefault takes the first library flagged IsTnLibrary. Any
                            // further flagged library is left alone here.
                            var tnDir = Bibliotheken.OfType<LocalDokumentenBibliothek>().Where(t => t.IsTnLibrary).FirstOrDefault();
                            if (tnDir == null)
                            {
                                // AddFirst keeps the person library at the head of the list, above
                                // the course library, which is appended.
                                if (!string.IsNullOrWhiteSpace(path))
                                    Bibliotheken.AddFirst(new LocalDokumentenBibliothek(path, MainModule.DbConnectionString, path, TnName) { IsTnLibrary = true, 
                                                                                                                                             AllowAddFilesCommand    = AddFilesRight    ,
                                                                                                                                             AllowRenameFileCommand  = RenameFileRight  ,
                                                                                                                                             AllowDeleteFilesCommand = DeleteFilesRight ,
                                                                                                                                             AllowFileOpenCommand    = FileOpenRight    ,
                                                                                                                                             AllowFileEditCommand    = FileEditRight    ,
                                                                                                                                             AllowMetaFileOpenCommand = MetaFileOpenRight ,
                                                                                                                                             AllowMetaFileReplayCommand = MetaFileReplayRight,
                                                                                                                                          });
                            }
                            else
                            {
                                // A blank path for the new person drops the old library, rather
                                // than leaving it pointing at the previous person's folder.
                                if (string.IsNullOrWhiteSpace(path))
                                    Bibliotheken.Remove(tnDir);
                                else
                                {
                                    // The existing object is relabelled and repointed instead of
                                    // replaced, so its place at the head of the list and its
                                    // permission flags stay as they were.
                                    tnDir.Bezeichnung = TnName;
                                    tnDir.SetRootDirectory(path);
                                }
                            }
                        }
                    }
                    else
                    {
                        // This branch does not update lastTeilnehmerID. So once the setting is
                        // filled in, the next load for the same person still runs the creation
                        // path above.
                        var tnDir = Bibliotheken.OfType<LocalDokumentenBibliothek>().Where(t => t.IsTnLibrary).FirstOrDefault();
                        if (tnDir != null)
                            Bibliotheken.Remove(tnDir);
                    }

                    // VerlaufID only has a value when a course was taken above. Without a course,
                    // the else branch below clears the course library.
                    if (VerlaufID.HasValue)
                    {
                        // lastTeilnehmerVID works like lastTeilnehmerID: the course library is
                        // only rebuilt when the course ID differs from the last one handled.
                        if (VerlaufID != lastTeilnehmerVID)
                        {
                            lastTeilnehmerVID = VerlaufID.Value;

                            // prüfen, ob in der Auftragskonfig ein eigener Pfad hinterlegt ist
                            string ownPath = db.AuftraegeKonfig.Where(ak => ak.AuftragID == AufID == true && ak.UseOwnDocPath).Select(ak => ak.DocPathTN).FirstOrDefault();
                            // A blank own path keeps the global setting. For example,
                            // UseOwnDocPath set with an empty DocPathTN still uses
                            // App.Settings.DocPathTn.
                            if (ownPath != null && !string.IsNullOrWhiteSpace(ownPath))
                                docPathTn = ownPath;

                            if (!string.IsNullOrWhiteSpace(docPathTn))
                            {
                                // The suffix puts the order's display name in brackets. With no
                                // order name it becomes " []".
                                string AufinAktennameTn = " [" + AufName + "]";

                                // Unlike GetTnFullPath, GetTvFullPath is given docPathTn
                                // explicitly, which is how the order override reaches the course
                                // folder.
                                string path = GetTvFullPath(tn, verlauf, docPathTn);
                                // The course library is found by its IsTvLibrary flag, separately
                                // from the person library.
                                var tvDir = Bibliotheken.OfType<LocalDokumentenBibliothek>().Where(t => t.IsTvLibrary).FirstOrDefault();
                                if (tvDir == null)
                                {
                                    // The course library goes to the end of the list and is
                                    // labelled with the person's name followed by the bracketed
                                    // order name.
                                    if (!string.IsNullOrWhiteSpace(path))
                                        Bibliotheken.AddLast(new LocalDokumentenBibliothek(path, MainModule.DbConnectionString, path, TnName + AufinAktennameTn) { IsTvLibrary = true, 
                                                                                                                                                 AllowAddFilesCommand    = AddFilesRight    ,
                                                                                                                                                 AllowRenameFileCommand  = RenameFileRight  ,
                                                                                                                                                 AllowDeleteFilesCommand = DeleteFilesRight ,
                                                                                                                                                 AllowFileOpenCommand    = FileOpenRight    ,
                                                                                                                                                 AllowFileEditCommand    = FileEditRight    ,
                                                                                                                                                 AllowMetaFileOpenCommand = MetaFileOpenRight ,
                                                                                                                                                 AllowMetaFileReplayCommand = MetaFileReplayRight,
                                                                                                });
                                }
                                else if (!string.IsNullOrWhiteSpace(path))
                                {
                                    // The same object is repointed and relabelled, so its list
                                    // position and permission flags are kept.
                                    tvDir.SetRootDirectory(path);
                                    tvDir.Bezeichnung = TnName + AufinAktennameTn;
                                }
                                else
                                    Bibliotheken.Remove(tvDir);
                            }
                            else
                            {
                                // Without any person path, global or from the order, no course
                                // folder can be built, so an existing course library is removed.
                                var tvDir = Bibliotheken.OfType<LocalDokumentenBibliothek>().Where(t => t.IsTvLibrary).FirstOrDefault();
                                if (tvDir != null)
                                    Bibliotheken.Remove(tvDir);
                            }
                        }
                    }
                    else
                    {
                        // Resetting to 0 means the next load with a course whose ID is not 0
                        // rebuilds the course library.
                        lastTeilnehmerVID = 0;
                        var tvDir = Bibliotheken.OfType<LocalDokumentenBibliothek>().Where(t => t.IsTvLibrary).FirstOrDefault();
                        if (tvDir != null)
                            Bibliotheken.Remove(tvDir);
                    }
                }
                else
                {
                    // The online person branch has the same rule as the local one: no person means
                    // close the page and load nothing.
                    if (tn == null)
                        return Close = true; // Schließen und nichts laden

                    int TnID = tn.ID;
                    // Here the name uses its default ToString, not the NachnameVorname format used
                    // by the local branch.
                    string TnName = tn.Name.ToString();
                    int? VerlaufID = verlauf?.ID;
                    int? AufID = verlauf?.AuftragID;
                    string AufName = verlauf?.Auftrag?.Anzeigename; ;

                    // The online person library is also rebuilt only when the person ID differs
                    // from the last one handled.
                    if (lastTeilnehmerID != TnID)
                    {
                        lastTeilnehmerID = TnID;

                        // Online libraries are identified by their internal category kind, not by
                        // flags or labels.
                        var tnBib = Bibliotheken.Where(t => t.KategorieArt == InterneBibliotheksarten.AutomatischeTablettenkasteDerAkteTeilnehmer).FirstOrDefault();

                        if (tnBib == null)
                        {
                            // This may insert the category row on first use, so it costs a
                            // database round trip each time a person library is first created.
                            var Kateogorie = GetOrCreateInterneKategorie(InterneBibliotheksarten.AutomatischeTablettenkasteDerAkteTeilnehmer);

                            // The first argument is built from the person ID, for example "tn: 42"
                            // for ID 42. The library is tied to the category row's ID and name and
                            // to the current client.
                            tnBib = new OnlineDokumentenBibliothek("tn: " + lastTeilnehmerID, MainModule.DbConnectionString, Kateogorie.ID, Kateogorie.Bezeichnung, InterneBibliotheksarten.AutomatischeTablettenkasteDerAkteTeilnehmer, IdentityManager.ClientId)
                            { AllowAddFilesCommand = AddFilesRight,
                              AllowRenameFileCommand = RenameFileRight,
                              AllowDeleteFilesCommand = DeleteFilesRight,
                              AllowFileOpenCommand = FileOpenRight,
                              AllowFileEditCommand = FileEditRight,
                              AllowMetaFileOpenCommand = MetaFileOpenRight,
                              AllowMetaFileReplayCommand = MetaFileReplayRight,
                            };

                            // sicherstellen, dass die Stammakte in der Sidebar zuerst angzeigt wird.
                            Bibliotheken.AddFirst(tnBib);

                            // The root label has the form "[intern] Teilnehmer_42(Stammakte
                            // <name>)", with no space before the bracket. The else branch below
                            // uses the same label when the person changes.
                            tnBib.SetRootDirectory("[intern] Teilnehmer_" + lastTeilnehmerID.ToString() + "(Stammakte " + TnName + ")");
                        }
                        else
                            tnBib.SetRootDirectory("[intern] Teilnehmer_" + lastTeilnehmerID.ToString() + "(Stammakte " + TnName + ")");
                    }

                    // The course library needs a course ID that differs from the last one and an
                    // order ID. A course without an order matches neither this branch nor the
                    // verlauf == null branch, so an existing course library stays as it is.
                    if (VerlaufID.HasValue && VerlaufID != lastTeilnehmerVID && AufID.HasValue)
                    {
                        // The new course ID is remembered first, so the root label below uses it.
                        lastTeilnehmerVID = VerlaufID.Value;

                        // The course library is found by its own internal category kind, separate
                        // from the person library's kind.
                        var tvBib = Bibliotheken.Where(t => t.KategorieArt == InterneBibliotheksarten.AutomatischeTablettenkasteMerkmaleAktenteilnehmer).FirstOrDefault();
                        if (tvBib == null)
                        {
                            var Kateogorie = GetOrCreateInterneKategorie(InterneBibliotheksarten.AutomatischeTablettenkasteMerkmaleAktenteilnehmer);

                            // The first argument is built from the course ID, for example "tv: 7"
                            // for course 7.
                            tvBib = new OnlineDokumentenBibliothek("tv: " + lastTeilnehmerVID.ToString(), MainModule.DbConnectionString, Kateogorie.ID, Kateogorie.Bezeichnung, InterneBibliotheksarten.AutomatischeTablettenkasteMerkmaleAktenteilnehmer, IdentityManager.ClientId)
                            {   AllowAddFilesCommand = AddFilesRight,
                                AllowRenameFileCommand = RenameFileRight,
                                AllowDeleteFilesCommand = DeleteFilesRight,
                                AllowFileOpenCommand = FileOpenRight,
                                AllowFileEditCommand = FileEditRight,
                                AllowMetaFileOpenCommand = MetaFileOpenRight,
                                AllowMetaFileReplayCommand = MetaFileReplayRight,

                            };

                            // For course 7 and order name X, the label reads "[intern]
                            // Teilnehmerverlauf_7(Maßnahmeakte <name> [X])".
                            tvBib.SetRootDirectory("[intern] Teilnehmerverlauf_" + lastTeilnehmerVID.ToString() + "(Maßnahmeakte " + TnName + " [" + AufName + "])");

                            // The course library is appended, while the person library was put
                            // first, so the person library comes first in the list.
                            Bibliotheken.AddLast(tvBib);
                        }
                        else
                            tvBib.SetRootDirectory("[intern] Teilnehmerverlauf_" + lastTeilnehmerVID.ToString() + "(Maßnahmeakte " + TnName + " [" + AufName + "])");
                    }
                    else if (verlauf == null)
                    {
                        // The course cache is reset so that a later course is built fresh, and the
                        // old course library is dropped.
                        lastTeilnehmerVID = 0;
                        var tvBib = Bibliotheken.Where(t => t.KategorieArt == InterneBibliotheksarten.AutomatischeTablettenkasteMerkmaleAktenteilnehmer).FirstOrDefault();
                        if (tvBib != null)
                            Bibliotheken.Remove(tvBib);
                    }
                }
            }
            else
            {
                // Outside the person view, local mode shows the global template and file folders
                // plus the current order's own folders, if it has any.
                if (lokal)
                {
                    // The folders are rebuilt when a course with a new order appears, or when the
                    // person or course disappears while an order was cached. For example, with 5
                    // cached, order 5 skips, order 6 rebuilds, and no course rebuilds. A course
                    // with a null order also passes while the cache is null, so that state
                    // rebuilds on every load.
                    if ((tn != null && verlauf != null && (lastAuftragID == null || verlauf.AuftragID != lastAuftragID)) || ((tn == null || verlauf == null) && lastAuftragID != null))
                    {
                        // The cache stores null when there is no course, so the next course with
                        // an order triggers a rebuild again.
                        lastAuftragID = verlauf?.AuftragID;

                        // Both global folder settings are read fresh on every rebuild, so changed
                        // settings take effect the next time the order changes.
                        string Templatepath = App.Settings.DocPathTemplates;
                        string Otherpath = App.Settings.DocPathOther;

                        // These stay empty when the order has no own paths, and the empty values
                        // make the order-specific libraries below be removed.
                        string AufinAktennameOfAuftrag = string.Empty;
                        string ownTemplatepath = string.Empty;
                        string ownOtherpath = string.Empty;

                        if (lastAuftragID != null)
                        {
                            // Only configs with UseOwnDocPath contribute. The projection fetches
                            // the order's display name together with its two paths in a single
                            // query.
                            var ownPath = db.AuftraegeKonfig.Where(ak => ak.AuftragID == lastAuftragID == true && ak.UseOwnDocPath).Select(ak => new { ak.Auftrag.Anzeigename, ak.DocPathOther, ak.DocPathTemplates }).FirstOrDefault();
                            if (ownPath != null)
                            {
                                // The order name suffix is set whenever a matching config exists,
                                // even if both of its paths are blank.
                                AufinAktennameOfAuftrag = " [" + ownPath.Anzeigename + "]";

                                if (!string.IsNullOrWhiteSpace(ownPath.DocPathTemplates))
                                    ownTemplatepath = ownPath.DocPathTemplates;

                                if (!string.IsNullOrWhiteSpace(ownPath.DocPathOther))
                                    ownOtherpath = ownPath.DocPathOther;
                            }
                        }

                        // The global template library is found by its exact label, so its label
                        // text acts as its key.
                        var templatedir = Bibliotheken.OfType<LocalDokumentenBibliothek>().Where(t => t.Bezeichnung == "Vorlagen [lokale Einstellungen]").FirstOrDefault();
                        // A blank template setting removes the global template library instead of
                        // showing an empty one.
                        if (string.IsNullOrWhiteSpace(Templatepath))
                        {
                            if (templatedir != null)
                                Bibliotheken.Remove(templatedir);
                        }
                        else
                        {
                            try
                            {
                                // The folder is created if it is missing. Any exception while
                                // checking, creating or adding lands in the catch below.
                                if (!System.IO.Directory.Exists(Templatepath))
                                    System.IO.Directory.CreateDirectory(Templatepath);

                                // A new library is appended. An existing one is only repointed
                                // when its root differs from the setting.
                                if (templatedir == null)
                                {
                                    Bibliotheken.AddLast(new LocalDokumentenBibliothek(Templatepath, MainModule.DbConnectionString, Templatepath, "Vorlagen [lokale Einstellungen]") 
                                    {       AllowAddFilesCommand = AddFilesRight,    
                                            AllowRenameFileCommand = RenameFileRight,  
                                            AllowDeleteFilesCommand = DeleteFilesRight,
                                            AllowFileOpenCommand = FileOpenRight,    
                                            AllowFileEditCommand = FileEditRight,
                                            AllowMetaFileOpenCommand = MetaFileOpenRight ,
                                            AllowMetaFileReplayCommand = MetaFileReplayRight,
                                    });
                                }

                                else if (templatedir.rootDirectory != Templatepath)
                                    templatedir.SetRootDirectory(Templatepath);
                            }
                            catch (Exception)
                            {
                                // On failure, a placeholder with an empty root and a "(nicht
                                // verfügbar)" label is appended. It is given no Allow flags, so it
                                // keeps the library's defaults.
                                if (templatedir == null)
                                    Bibliotheken.AddLast(new LocalDokumentenBibliothek("(nicht verfügbar)", MainModule.DbConnectionString, "", "Vorlagen [lokale Einstellungen] (nicht verfügbar)"));
                                else if (templatedir.rootDirectory != Templatepath)
                                {
                                    // An existing library is emptied and relabelled, so it stays
                                    // visible but shows that the folder is unavailable.
                                    templatedir.SetRootDirectory("");
                                    templatedir.Bezeichnung = "Vorlagen [lokale Einstellungen] (nicht verfügbar)";
                                }
                            }
                        }

                        // The order's template library is any local library whose label starts
                        // with "Vorlagen" and is not exactly the global label.
                        var AufTemplatedir = Bibliotheken.OfType<LocalDokumentenBibliothek>().Where(t => t.Bezeichnung.StartsWith("Vorlagen") && t.Bezeichnung != "Vorlagen [lokale Einstellungen]").FirstOrDefault();
                        // With no own template path for the order, or no order at all, its
                        // template library is removed.
                        if (string.IsNullOrWhiteSpace(ownTemplatepath))
                        {
                            if (AufTemplatedir != null)
                                Bibliotheken.Remove(AufTemplatedir);
                        }
                        else
                        {
                            try
                            {
                                // Creating the order's folder can fail, for example on a path that
                                // cannot be reached. The catch then puts a placeholder in place.
                                if (!System.IO.Directory.Exists(ownTemplatepath))
                                    System.IO.Directory.CreateDirectory(ownTemplatepath);

                                // A new order template library is labelled "Vorlagen" plus the
                                // bracketed order name, for example "Vorlagen [X]".
                                if (AufTemplatedir == null)
                                    Bibliotheken.AddLast(new LocalDokumentenBibliothek(ownTemplatepath, MainModule.DbConnectionString, ownTemplatepath, "Vorlagen" + AufinAktennameOfAuftrag)
                                    {
                                                AllowAddFilesCommand = AddFilesRight,    
                                                AllowRenameFileCommand = RenameFileRight,  
                                                AllowDeleteFilesCommand = DeleteFilesRight,
                                                AllowFileOpenCommand = FileOpenRight,    
                                                AllowFileEditCommand = FileEditRight,
                                                AllowMetaFileOpenCommand = MetaFileOpenRight ,
                                                AllowMetaFileReplayCommand = MetaFileReplayRight,
                                    });
                                else if (AufTemplatedir.rootDirectory != ownTemplatepath)
                                {
                                    // Unlike the global folder, the order folder also gets a new
                                    // label, because a different order brings a different name
                                    // suffix.
                                    AufTemplatedir.SetRootDirectory(ownTemplatepath);
                                    AufTemplatedir.Bezeichnung = "Vorlagen" + AufinAktennameOfAuftrag;
                                }
                            }
                            catch (Exception)
                            {
                                // The placeholder label keeps the order suffix and adds "(nicht
                                // verfügbar)", for example "Vorlagen [X] (nicht verfügbar)".
                                if (AufTemplatedir == null)
                                    Bibliotheken.AddLast(new LocalDokumentenBibliothek("(nicht verfügbar)", MainModule.DbConnectionString, "", "Vorlagen" + AufinAktennameOfAuftrag + " (nicht verfügbar)"));
                                else if (AufTemplatedir.rootDirectory != ownTemplatepath)
                                {
                                    AufTemplatedir.SetRootDirectory("");
                                    AufTemplatedir.Bezeichnung = "Vorlagen" + AufinAktennameOfAuftrag + " (nicht verfügbar)";
                                }
                            }
                        }



                        // The global file folder follows the same rules as the template folder,
                        // with "Dateien [lokale Einstellungen]" as its exact label.
                        var filedir = Bibliotheken.OfType<LocalDokumentenBibliothek>().Where(t => t.Bezeichnung == "Dateien [lokale Einstellungen]").FirstOrDefault();
                        if (string.IsNullOrWhiteSpace(Otherpath))
                        {
                            if (filedir != null)
                                Bibliotheken.Remove(filedir);
                        }
                        else
                        {
                            try
                            {
                                if (!System.IO.Directory.Exists(Otherpath))
                                    System.IO.Directory.CreateDirectory(Otherpath);

                                if (filedir == null)
                                    Bibliotheken.AddLast(new LocalDokumentenBibliothek(Otherpath, MainModule.DbConnectionString, Otherpath, "Dateien [lokale Einstellungen]") 
                                    {       AllowAddFilesCommand = AddFilesRight,    
                                            AllowRenameFileCommand = RenameFileRight,  
                                            AllowDeleteFilesCommand = DeleteFilesRight,
                                            AllowFileOpenCommand = FileOpenRight,    
                                            AllowFileEditCommand = FileEditRight,
                                            AllowMetaFileOpenCommand = MetaFileOpenRight ,
                                            AllowMetaFileReplayCommand = MetaFileReplayRight,
                                    });
                                else if (filedir.rootDirectory != Otherpath)
                                {
                                    // Only the root is changed here. The label is fixed for the
                                    // global file library.
                                    filedir.SetRootDirectory(Otherpath);
                                }
                            }
                            catch (Exception)
                            {
                                if (filedir == null)
                                    Bibliotheken.AddLast(new LocalDokumentenBibliothek("(nicht verfügbar)", MainModule.DbConnectionString, "", "Dateien [lokale Einstellungen] (nicht verfügbar)"));
                                else if (filedir.rootDirectory != Otherpath)
                                {
                                    filedir.SetRootDirectory("");
                                    filedir.Bezeichnung = "Dateien [lokale Einstellungen] (nicht verfügbar)";
                                }
                            }
                        }

                        // The order's file library is any local library whose label starts with
                        // "Dateien" and is not exactly the global label.
                        var AuffileDir = Bibliotheken.OfType<LocalDokumentenBibliothek>().Where(t => t.Bezeichnung.StartsWith("Dateien") && t.Bezeichnung != "Dateien [lokale Einstellungen]").FirstOrDefault();
                        if (string.IsNullOrWhiteSpace(ownOtherpath))
                        {
                            if (AuffileDir != null)
                                Bibliotheken.Remove(AuffileDir);
                        }
                        else
                        {
                            try
                            {
                                if (!System.IO.Directory.Exists(ownOtherpath))
                                    System.IO.Directory.CreateDirectory(ownOtherpath);

                                if (AuffileDir == null)
                                    Bibliotheken.AddLast(new LocalDokumentenBibliothek(ownOtherpath, MainModule.DbConnectionString, ownOtherpath, "Dateien" + AufinAktennameOfAuftrag)
                                    {
                                                AllowAddFilesCommand = AddFilesRight,    
                                                AllowRenameFileCommand = RenameFileRight,  
                                                AllowDeleteFilesCommand = DeleteFilesRight,
                                                AllowFileOpenCommand = FileOpenRight,    
                                                AllowFileEditCommand = FileEditRight,
                                                AllowMetaFileOpenCommand = MetaFileOpenRight ,
                                                AllowMetaFileReplayCommand = MetaFileReplayRight,
                                    });
                                else if (AuffileDir.rootDirectory != ownOtherpath)
                                {
                                    // The order file library is repointed and relabelled together,
                                    // so label and folder refer to the same order.
                                    AuffileDir.SetRootDirectory(ownOtherpath);
                                    AuffileDir.Bezeichnung = "Dateien" + AufinAktennameOfAuftrag;
                                }
                            }
                            catch (Exception)
                            {
                                // On failure, a placeholder with an empty root replaces the
                                // missing order file library.
                                if (AuffileDir == null)
                                    Bibliotheken.AddLast(new LocalDokumentenBibliothek("(nicht verfügbar)", MainModule.DbConnectionString, "", "Dateien" + AufinAktennameOfAuftrag + " (nicht verfügbar)"));
                                else if (AuffileDir.rootDirectory != ownOtherpath)
                                {
                                    AuffileDir.SetRootDirectory("");
                                    AuffileDir.Bezeichnung = "Dateien" + AufinAktennameOfAuftrag + " (nicht verfügbar)";
                                }
                            }
                        }

                        // This check runs only after a rebuild: if no library at all is left, the
                        // page closes instead of showing an empty sidebar.
                        if (!Bibliotheken.Any())
                            return Close = true;
                    }
                }
                else
                {
                    // TnTvMode builds the person, course, order and online category libraries
                    // together, using finer rights per resource.
                    if (TnTvMode)
                    {
                        // With SuppressRemoveBibliotheken the existing list is kept, and the code
                        // below replaces or updates entries instead of clearing them.
                        if (!SuppressRemoveBibliotheken)
                        {
                            // ToArray takes a snapshot, so removing entries does not change the
                            // sequence being enumerated.
                            foreach (var t in Bibliotheken.ToArray())
                                Bibliotheken.Remove(t);
                        }

                        // These paths can be replaced by the course order's own config in the
                        // Maßnahmeakte part below.
                        string docPathTn = App.Settings.DocPathTn;
                        string docPathTemplates = App.Settings.DocPathTemplates;
                        string docPathOther = App.Settings.DocPathOther;
                        // AufinAkteTn and AufinAkteFiles start empty and are filled with the
                        // order's own template and file paths. While they stay blank, no
                        // order-specific local libraries are added below.
                        string AufinAkteTn = string.Empty;
                        string AufinAkteFiles = string.Empty;

                        // timeBibs collects the local person and course libraries. They are merged
                        // into the list later, after the online libraries, so they can take over
                        // the sidebar node of the libraries they replace.
                        var timeBibs = new List<LocalDokumentenBibliothek>();
                        // These two nodes group libraries in the modal view: the person and course
                        // online libraries under "Personenakte", the order and category libraries
                        // under "Online-Bibliotheken".
                        TreeNode tnStammRootNode = new TreeNode() { Title = "Personenakte", IsExpanded = true };
                        TreeNode webRootNode = new TreeNode() { Title = "Online-Bibliotheken", IsExpanded = true };
                        // The "Lokale-Bibliotheken" node is reused from an existing library when
                        // there is one, so rebuilt local libraries stay under the same sidebar
                        // node. The first library that reports that title as its root node
                        // supplies it.
                        var tnStammParentTreeNode = this.Bibliotheken.FirstOrDefault(x => x.DirectoryRootTreeNode.Title == "Lokale-Bibliotheken")?.DirectoryRootTreeNode ?? new TreeNode() { Title = "Lokale-Bibliotheken", IsExpanded = true };
                        // Auftragname stays empty unless the course has an order. It is appended
                        // without a separator, so order name X gives labels like "VorlagenX".
                        string Auftragname = string.Empty;

                        #region Personenakte
                        // The person part needs a person and the view right for the resource
                        // formed from the runtime type name plus "[Teilnehmer]".
                        if (Teilnehmer != null && PageFrame.Manager.RightManager.AllowViewPage(this.GetType().Name + "[Teilnehmer]", PageRightZuständigkeitart.Teilnehmer))
                        {
                            // The default check asks only about the resource and command, without
                            // any record context.
                            Func<RoutedCommand, bool, bool> TnCommandAllowed = (Command, PageRight) => ((RightsGuard)MainModule.RightManager()).AllowCommand(this.GetType().Name + "[Teilnehmer]" , Command.Name, PageRightZuständigkeitart.Teilnehmer);
                            // When the course has an order, the check also receives the person,
                            // course, order and order type IDs. Verlauf.TeilnehmerID must then
                            // have a value, because .Value throws otherwise.
                            if (Verlauf?.Auftrag != null)
                                TnCommandAllowed = (Command, PageRight) => ((RightsGuard)MainModule.RightManager()).AllowCommand(this.GetType().Name + "[Teilnehmer]", Command.Name, PageRightZuständigkeitart.Teilnehmer, Verlauf.TeilnehmerID.Value, Verlauf.ID, Verlauf.AuftragID, Verlauf.Auftrag.TypID);


                            // The check is evaluated here for each of the seven commands, and the
                            // results are shared by the local and online person and course
                            // libraries.
                            bool AddFileAllow = TnCommandAllowed(AddFilesCommand, AddFilesRight);
                            bool RenameFileAllow = TnCommandAllowed(RenameFileCommand, RenameFileRight);
                            bool DeleteFilesAllow = TnCommandAllowed(DeleteFilesCommand, DeleteFilesRight);
                            bool FileOpenAllow = TnCommandAllowed(FileOpenCommand, FileOpenRight);
                            bool FileEditAllow = TnCommandAllowed(FileEditCommand, FileEditRight);
                            bool FilePropAllow = TnCommandAllowed(MetaFileOpenCommand, MetaFileOpenRight);
                            bool FileReplayAllow = TnCommandAllowed(MetaFileReplayCommand, MetaFileReplayRight);

                            // The local person and course labels use the NachnameVorname format.
                            string Tnname = Teilnehmer.Name.ToString(NameType.NameFormat.NachnameVorname);

                            // The local person folder is only offered in the modal view and only
                            // when the person path setting is not blank.
                            if (IsModal && !string.IsNullOrWhiteSpace(docPathTn))
                            {
                                // A blank path from GetTnFullPath means no local person library is
                                // collected.
                                string path = GetTnFullPath(Teilnehmer);
                                if (!string.IsNullOrWhiteSpace(path))
                                    timeBibs.Add(new LocalDokumentenBibliothek(path, MainModule.DbConnectionString, path, "Stammakte " + Tnname)
                                    {
                                        PseudoParentreenode = tnStammParentTreeNode,
                                        IsTnLibrary = true,
                                        AllowAddFilesCommand = AddFileAllow,
                                        AllowRenameFileCommand = RenameFileAllow,
                                        AllowDeleteFilesCommand = DeleteFilesAllow,
                                        AllowFileOpenCommand = FileOpenAllow,
                                        AllowFileEditCommand = FileEditAllow,
                                        AllowMetaFileOpenCommand = FilePropAllow,
                                        AllowMetaFileReplayCommand = FileReplayAllow,
                                    });

                            }

                            // The same category variables are reused for the course category
                            // further down.
                            var InterneKategorieArt = Raldero.Types.Enums.InterneBibliotheksarten.AutomatischeTablettenkasteDerAkteTeilnehmer;
                            var kategorie = GetOrCreateInterneKategorie(InterneKategorieArt);
                            // The online person and course libraries become read-only when the
                            // page's save right for the person resource is missing.
                            bool isReadOnlyTrn = !PageFrame.Manager.RightManager.AllowSavePage(this.GetType().Name + "[Teilnehmer]", PageRightZuständigkeitart.Teilnehmer);
                            // Only one online library per category ID is added. If one is already
                            // present, it is left as it is, unless the replacement branch below
                            // applies.
                            if (!Bibliotheken.OfType<OnlineDokumentenBibliothek>().Any(x => x.KategorieID == kategorie.ID))
                            {
                                var tnBib = new OnlineDokumentenBibliothek("tn: " + Teilnehmer.ID.ToString(), MainModule.DbConnectionString, kategorie.ID, kategorie.Bezeichnung, InterneKategorieArt, IdentityManager.ClientId)
                                {
                                    AllowAddFilesCommand = AddFileAllow,
                                    AllowRenameFileCommand = RenameFileAllow,
                                    AllowDeleteFilesCommand = DeleteFilesAllow,
                                    AllowFileOpenCommand = FileOpenAllow,
                                    AllowFileEditCommand = FileEditAllow,
                                    AllowMetaFileOpenCommand = FilePropAllow,
                                    AllowMetaFileReplayCommand = FileReplayAllow,
                                };
                                // Only the modal view nests the library under the "Personenakte"
                                // node. Otherwise it has no pseudo parent.
                                if (IsModal)
                                    tnBib.PseudoParentreenode = tnStammRootNode;
                                // The root label matches the one in the person view, for example
                                // "[intern] Teilnehmer_42(Stammakte <name>)".
                                tnBib.SetRootDirectory("[intern] Teilnehmer_" + Teilnehmer.ID.ToString() + "(Stammakte " + Tnname + ")");
                                tnBib.IsReadOnly = isReadOnlyTrn;
                                Bibliotheken.AddLast(tnBib);
                            }
                            else if (SuppressRemoveBibliotheken && IsModal)
                            {
                                // Single throws if two libraries share this category ID. The Any
                                // check above guarantees there is at least one.
                                var oldTnBib = Bibliotheken.OfType<OnlineDokumentenBibliothek>().Single(x => x.KategorieID == kategorie.ID);
                                var tnBib = new OnlineDokumentenBibliothek("tn: " + Teilnehmer.ID.ToString(), MainModule.DbConnectionString, kategorie.ID, kategorie.Bezeichnung, InterneKategorieArt, IdentityManager.ClientId)
                                {
                                    PseudoParentreenode = tnStammRootNode,
                                    AllowAddFilesCommand = AddFileAllow,
                                    AllowRenameFileCommand = RenameFileAllow,
                                    AllowDeleteFilesCommand = DeleteFilesAllow,
                                    AllowFileOpenCommand = FileOpenAllow,
                                    AllowFileEditCommand = FileEditAllow,
                                    AllowMetaFileOpenCommand = FilePropAllow,
                                    AllowMetaFileReplayCommand = FileReplayAllow,
                                };
                                tnBib.SetRootDirectory("[intern] Teilnehmer_" + Teilnehmer.ID.ToString() + "(Stammakte " + Tnname + ")");
                                tnBib.IsReadOnly = isReadOnlyTrn;
                                // Setting the node's Value swaps in the new library at the old
                                // one's position, so the sidebar order stays the same.
                                Bibliotheken.Find(oldTnBib).Value = tnBib;
                            }

                            #region Maßnahmeakte
                            // The course libraries are only built when the course belongs to an
                            // order.
                            if (Verlauf != null && Verlauf.Auftrag != null)
                            {

                                // The bracketed order name is used in the online course label,
                                // while Auftragname keeps the bare name for the local labels
                                // further down.
                                string MassnahmeAkteInMassnahmeTn = " [" + Verlauf.Auftrag.Anzeigename + "]";
                                Auftragname = Verlauf.Auftrag.Anzeigename;

                                // Tablettenkastenpfade in BibView immer sichtbar, aber eventuell ReadOnly
                                if (IsModal)
                                {
                                    // The order config is read only in the modal view. The same
                                    // query yields the person path override and the order's own
                                    // template and file paths.
                                    var ownPath = db.AuftraegeKonfig.Where(ak => ak.AuftragID == Verlauf.AuftragID == true && ak.UseOwnDocPath).Select(ak => new { ak.DocPathTN, ak.DocPathOther, ak.DocPathTemplates }).FirstOrDefault();
                                    if (ownPath != null)
                                    {
                                        // A blank own path never overrides, so the global or
                                        // earlier value is kept.
                                        if (!string.IsNullOrWhiteSpace(ownPath.DocPathTN))
                                            docPathTn = ownPath.DocPathTN;
                                        if (!string.IsNullOrWhiteSpace(ownPath.DocPathTemplates))
                                            AufinAkteTn = ownPath.DocPathTemplates;
                                        if (!string.IsNullOrWhiteSpace(ownPath.DocPathOther))
                                            AufinAkteFiles = ownPath.DocPathOther;
                                    }

                                    // The course folder path uses docPathTn, which at this point
                                    // may be the order's override.
                                    string path = GetTvFullPath(Teilnehmer, Verlauf, docPathTn);
                                    if (!string.IsNullOrWhiteSpace(path))
                                        timeBibs.Add(new LocalDokumentenBibliothek(path, MainModule.DbConnectionString, path, "Maßnahmeakte " + Tnname)
                                        {
                                            PseudoParentreenode = tnStammParentTreeNode,
                                            IsTvLibrary = true,
                                            AllowAddFilesCommand = AddFileAllow,
                                            AllowRenameFileCommand = RenameFileAllow,
                                            AllowDeleteFilesCommand = DeleteFilesAllow,
                                            AllowFileOpenCommand = FileOpenAllow,
                                            AllowFileEditCommand = FileEditAllow,
                                            AllowMetaFileOpenCommand = FilePropAllow,
                                            AllowMetaFileReplayCommand = FileReplayAllow,
                                        });
                                }
                                // The course category is fetched or created, and kategorie now
                                // refers to the course category.
                                InterneKategorieArt = Raldero.Types.Enums.InterneBibliotheksarten.AutomatischeTablettenkasteMerkmaleAktenteilnehmer;
                                kategorie = GetOrCreateInterneKategorie(InterneKategorieArt);
                                // As for the person, only one online course library per category
                                // ID is added.
                                if (!Bibliotheken.OfType<OnlineDokumentenBibliothek>().Any(x => x.KategorieID == kategorie.ID))
                                {
                                    var tvBib = new OnlineDokumentenBibliothek("tv: " + Verlauf.ID.ToString(), MainModule.DbConnectionString, kategorie.ID, kategorie.Bezeichnung, InterneKategorieArt, IdentityManager.ClientId)
                                    {
                                        AllowAddFilesCommand = AddFileAllow,
                                        AllowRenameFileCommand = RenameFileAllow,
                                        AllowDeleteFilesCommand = DeleteFilesAllow,
                                        AllowFileOpenCommand = FileOpenAllow,
                                        AllowFileEditCommand = FileEditAllow,
                                        AllowMetaFileOpenCommand = FilePropAllow,
                                        AllowMetaFileReplayCommand = FileReplayAllow,
                                    };
                                    // In the modal view the course library is nested under the
                                    // same "Personenakte" node as the person library.
                                    if (IsModal)
                                        tvBib.PseudoParentreenode = tnStammRootNode;
                                    // For course 7 and order X, the root label becomes "[intern]
                                    // Teilnehmerverlauf_7(Maßnahmeakte <name> [X])".
                                    tvBib.SetRootDirectory("[intern] Teilnehmerverlauf_" + Verlauf.ID.ToString() + "(Maßnahmeakte " + Tnname + MassnahmeAkteInMassnahmeTn + ")");
                                    tvBib.IsReadOnly = isReadOnlyTrn;
                                    Bibliotheken.AddLast(tvBib);
                                }
                                else if (SuppressRemoveBibliotheken)
                                {
                                    // The node is looked up whenever SuppressRemoveBibliotheken is
                                    // set, but the existing library is only replaced in the modal
                                    // view.
                                    var bib = Bibliotheken.Find(Bibliotheken.OfType<OnlineDokumentenBibliothek>().Single(x => x.KategorieID == kategorie.ID));
                                    if (IsModal)
                                    {
                                        var tvBib = new OnlineDokumentenBibliothek("tv: " + Verlauf.ID.ToString(), MainModule.DbConnectionString, kategorie.ID, kategorie.Bezeichnung, InterneKategorieArt, IdentityManager.ClientId)
                                        {
                                            PseudoParentreenode = tnStammRootNode,
                                            AllowAddFilesCommand = AddFileAllow,
                                            AllowRenameFileCommand = RenameFileAllow,
                                            AllowDeleteFilesCommand = DeleteFilesAllow,
                                            AllowFileOpenCommand = FileOpenAllow,
                                            AllowFileEditCommand = FileEditAllow,
                                            AllowMetaFileOpenCommand = FilePropAllow,
                                            AllowMetaFileReplayCommand = FileReplayAllow,
                                        };
                                        tvBib.SetRootDirectory("[intern] Teilnehmerverlauf_" + Verlauf.ID.ToString() + "(Maßnahmeakte " + Tnname + MassnahmeAkteInMassnahmeTn + ")");
                                        tvBib.IsReadOnly = isReadOnlyTrn;
                                        // Assigning the node's Value keeps the course library at
                                        // its previous position.
                                        bib.Value = tvBib;
                                    }

                                }

                            }
                            #endregion
                        }
                        #endregion
                        
                        // Only the modal view adds the order library, the online category
                        // libraries and the local folders below.
                        if (IsModal)
                        {
                            #region MaßnahmeStammakte
                            // The order library appears when either the page has its own AuftragID
                            // or the course belongs to an order.
                            if (AuftragID != null || (Verlauf != null && Verlauf.AuftragID != null))
                            {
                                // All order libraries share the single AutoTablette category row,
                                // and SetRootDirectory below selects the order within it.
                                var docCategory = GetOrCreateInterneKategorie(InterneBibliotheksarten.AutoTablette);
                              
                                // The page's own AuftragID takes precedence over the course's
                                // order.
                                var csaData = AufträgeManager.LoadAuftragData(AuftragID ?? Verlauf?.AuftragID);
                                // The library is built before the rights check. If neither the
                                // save nor the view right is granted, it is simply not used.
                                var desktop = new OnlineDokumentenBibliothek($"Bibliothek: #{docCategory.ID}", MainModule.DbConnectionString, docCategory.ID, docCategory.Bezeichnung, InterneBibliotheksarten.AutoTablette, IdentityManager.ClientId)
                                {
                                    PseudoParentreenode = webRootNode,
                                    AllowAddFilesCommand = LibAllowCommand(docCategory.ID, AddFilesCommand, AddFilesRight),
                                    AllowDeleteFilesCommand = LibAllowCommand(docCategory.ID, DeleteFilesCommand, DeleteFilesRight),
                                    AllowFileEditCommand = LibAllowCommand(docCategory.ID, FileEditCommand, FileEditRight),
                                    AllowFileOpenCommand = LibAllowCommand(docCategory.ID, FileOpenCommand, FileOpenRight),
                                    AllowMetaFileOpenCommand = LibAllowCommand(docCategory.ID, MetaFileOpenCommand, MetaFileOpenRight),
                                    AllowMetaFileReplayCommand = LibAllowCommand(docCategory.ID, MetaFileReplayCommand, MetaFileReplayRight),
                                    AllowRenameFileCommand = LibAllowCommand(docCategory.ID, RenameFileCommand, RenameFileRight)
                                };
                                // This SetRootDirectory overload takes the order ID and a label,
                                // for example "Auftragsstammakte [X]" for order name X.
                                desktop.SetRootDirectory(csaData.ID, $"Auftragsstammakte [{csaData.Anzeigename}]");

                                // The resource name combines the runtime type name and the
                                // category ID, for example "BibliothekPage[#12]" for category 12.
                                string resAuftrag = $"{this.GetType().Name}[#{docCategory.ID}]";
                                bool allowSaveAuftrag = PageFrame.Manager.RightManager.AllowSavePage(resAuftrag, PageRightZuständigkeitart.Keine);

                                // A save right alone is enough to show the library; the view right
                                // is only needed when saving is not allowed.
                                if (allowSaveAuftrag || PageFrame.Manager.RightManager.AllowViewPage(resAuftrag, PageRightZuständigkeitart.Keine))
                                {
                                    // An existing library with this category only gets its
                                    // read-only state updated. Its Allow flags and root are kept.
                                    var existingAuftrag = this.Bibliotheken.OfType<OnlineDokumentenBibliothek>().FirstOrDefault(x => x.KategorieID == docCategory.ID);
                                    if (existingAuftrag == null)
                                    {
                                        desktop.IsReadOnly = !allowSaveAuftrag;
                                        this.Bibliotheken.AddLast(desktop);

                                    }
                                    else
                                    {
                                        existingAuftrag.IsReadOnly = !allowSaveAuftrag;
                                    }
                                }
                            }
                            #endregion

                            // This selects the online document categories that are shared or
                            // belong to the current client, have the AutoDokument kind and are not
                            // deleted, ordered by Reihenfolge so the sidebar follows that order.
                            var docKategorien = 
                                    db.Dokumentkategorien.OfType<Dokumentkategorien>()
                                        .Where(l => (l.MandantenId == null || l.MandantenId == IdentityManager.ClientId == true) && l.KategorieArt == (int)InterneBibliotheksarten.AutoDokument && l.TechDaten.Geloescht == false)
                                        .OrderBy(l => l.Reihenfolge).Select(l => new { l.ID, l.Bezeichnung }).ToArray();
                            // Each category becomes its own online library, with rights checked
                            // per category resource.
                            foreach (var d in docKategorien)
                            {
                                // The first argument is built from the category ID, for example
                                // "Dokumente: #12" for category 12.
                                var desktop = new OnlineDokumentenBibliothek("Dokumente: #" + d.ID, MainModule.DbConnectionString, d.ID, d.Bezeichnung, Raldero.Types.Enums.InterneBibliotheksarten.AutoDokument, IdentityManager.ClientId);
                                desktop.PseudoParentreenode = webRootNode;
                                desktop.AllowAddFilesCommand = LibAllowCommand(d.ID, AddFilesCommand, AddFilesRight);
                                desktop.AllowDeleteFilesCommand = LibAllowCommand(d.ID, DeleteFilesCommand, DeleteFilesRight);
                                desktop.AllowFileEditCommand = LibAllowCommand(d.ID, FileEditCommand, FileEditRight);
                                desktop.AllowFileOpenCommand = LibAllowCommand(d.ID, FileOpenCommand, FileOpenRight);
                                desktop.AllowMetaFileOpenCommand = LibAllowCommand(d.ID, MetaFileOpenCommand, MetaFileOpenRight);
                                desktop.AllowMetaFileReplayCommand = LibAllowCommand(d.ID, MetaFileReplayCommand, MetaFileReplayRight);
                                desktop.AllowRenameFileCommand = LibAllowCommand(d.ID, RenameFileCommand, RenameFileRight);


                                // The resource follows the same "[#ID]" pattern as the order
                                // library, so rights are granted per category.
                                string res = this.GetType().Name + "[#" + d.ID + "]";

                                // With the save right, a new library is added editable, and an
                                // existing one is switched to editable.
                                if (PageFrame.Manager.RightManager.AllowSavePage(res, PageRightZuständigkeitart.Keine)) // müssen gegebenenfalls ReadOnly gesetzt werden
                                {
                                    // The match is by category ID, so a library already in the
                                    // list is updated instead of duplicated.
                                    var existingAuftrag = Bibliotheken.OfType<OnlineDokumentenBibliothek>().FirstOrDefault(x => x.KategorieID == desktop.KategorieID);
                                    if (existingAuftrag == null)
                                        Bibliotheken.AddLast(desktop); 
                                    else
                                        existingAuftrag.IsReadOnly = false;
                                }
                                else if (PageFrame.Manager.RightManager.AllowViewPage(res, PageRightZuständigkeitart.Keine))
                                {
                                    // With only the view right, the library is added or switched
                                    // to read-only. With neither right, nothing is added and an
                                    // existing library is left unchanged.
                                    var existingAuftrag = Bibliotheken.OfType<OnlineDokumentenBibliothek>().FirstOrDefault(x => x.KategorieID == desktop.KategorieID);
                                    if (existingAuftrag == null)
                                    {
                                        desktop.IsReadOnly = true;
                                        Bibliotheken.AddLast(desktop); 
                                    }
                                    else
                                        existingAuftrag.IsReadOnly = true;
                                }

                            }

                            // The snapshot is taken before any removal. The label check below
                            // compares against the current list, so a folder that has just been
                            // removed does not keep its replacement from being added.
                            var list = Bibliotheken.OfType<LocalDokumentenBibliothek>().ToArray();
                            // SingleOrDefault throws if the snapshot holds more than one library
                            // flagged IsTnLibrary; the same applies to IsTvLibrary on the next
                            // line.
                            var oldTnLib = list.SingleOrDefault(x => x.IsTnLibrary);
                            var oldTvLib = list.SingleOrDefault(x => x.IsTvLibrary);
                            // Each collected local library takes over the sidebar node of the old
                            // library with the same flag, and that old library is removed before
                            // the label check.
                            foreach (var newB in timeBibs)
                            {
                                // The old person library's pseudo parent is kept, so the
                                // replacement appears in the same place in the sidebar.
                                if (oldTnLib != null && newB.IsTnLibrary)
                                {
                                    newB.PseudoParentreenode = oldTnLib.PseudoParentreenode;
                                    Bibliotheken.Remove(oldTnLib);
                                }
                                // The course library is handled the same way, using its own
                                // IsTvLibrary flag.
                                if (oldTvLib != null && newB.IsTvLibrary)
                                {
                                    newB.PseudoParentreenode = oldTvLib.PseudoParentreenode;
                                    Bibliotheken.Remove(oldTvLib);
                                }
                                // For example, when a person library labelled "Stammakte <name>"
                                // without the flag is still in the list, the new one with the same
                                // label is not added.
                                if (!Bibliotheken.OfType<LocalDokumentenBibliothek>().Any(x => x.Bezeichnung == newB.Bezeichnung))
                                    Bibliotheken.AddLast(newB);
                            }

                            // The global and order-specific local folders only appear with the
                            // view right on the "[Lokal]" resource.
                            if (PageFrame.Manager.RightManager.AllowViewPage(this.GetType().Name + "[Lokal]", PageRightZuständigkeitart.Keine))
                            {
                                // LokalAllowCommand requires both the page-level right and the
                                // command right on the "[Lokal]" resource. A false page right
                                // blocks the command even if the resource check would allow it.
                                bool AddFileAllow = LokalAllowCommand(AddFilesCommand, AddFilesRight);
                                bool DeleteFilesAllow = LokalAllowCommand(DeleteFilesCommand, DeleteFilesRight);
                                bool FileEditAllow = LokalAllowCommand(FileEditCommand, FileEditRight);
                                bool FileOpenAllow = LokalAllowCommand(FileOpenCommand, FileOpenRight);
                                bool FilePropAllow = LokalAllowCommand(MetaFileOpenCommand, MetaFileOpenRight);
                                bool FileReplayAllow = LokalAllowCommand(MetaFileReplayCommand, MetaFileReplayRight);
                                bool RenameFileAllow = LokalAllowCommand(RenameFileCommand, RenameFileRight);                          
                                // Without the save right on "[Lokal]", the entry that
                                // ToDirectoryEntry returns for the shared parent node is marked
                                // read-only.
                                tnStammParentTreeNode.ToDirectoryEntry().IsReadOnly = !PageFrame.Manager.RightManager.AllowSavePage(this.GetType().Name + "[Lokal]", PageRightZuständigkeitart.Keine);
                                
                                // StartsWith also matches the "(nicht verfügbar)" placeholder
                                // label, so a failed folder is not retried and its placeholder is
                                // not added twice within one page lifetime.
                                if (!string.IsNullOrWhiteSpace(docPathTemplates) 
                                 && Bibliotheken.OfType<LocalDokumentenBibliothek>().Any(x => x.Bezeichnung.StartsWith("Vorlagen [lokale Einstellungen]")) == false)
                                {
                                    try
                                    {
                                        // Creating the folder can throw, and the catch then adds a
                                        // placeholder with an empty root.
                                        if (!System.IO.Directory.Exists(docPathTemplates))
                                            System.IO.Directory.CreateDirectory(docPathTemplates);

                                        // The global template library is nested under the shared
                                        // local parent node, together with the other local
                                        // folders.
                                        Bibliotheken.AddLast(new LocalDokumentenBibliothek(docPathTemplates, MainModule.DbConnectionString, docPathTemplates, "Vorlagen [lokale Einstellungen]")
                                        {
                                            PseudoParentreenode = tnStammParentTreeNode,
                                            AllowAddFilesCommand = AddFileAllow,
                                            AllowDeleteFilesCommand = DeleteFilesAllow,
                                            AllowFileEditCommand = FileEditAllow,
                                            AllowFileOpenCommand = FileOpenAllow,
                                            AllowMetaFileOpenCommand = FilePropAllow,
                                            AllowMetaFileReplayCommand = FileReplayAllow,
                                            AllowRenameFileCommand = RenameFileAllow,
                                        });
                                    }
                                    catch (Exception)
                                    {
                                        // The placeholder gets no Allow flags and keeps the
                                        // library's defaults, but it does join the same parent
                                        // node.
                                        Bibliotheken.AddLast(new LocalDokumentenBibliothek("(nicht verfügbar)", MainModule.DbConnectionString, "", "Vorlagen [lokale Einstellungen] (nicht verfügbar)")
                                        { PseudoParentreenode = tnStammParentTreeNode });
                                    }
                                }

                                // The global file folder follows the same steps as the template
                                // folder, with the "Dateien [lokale Einstellungen]" label.
                                if (!string.IsNullOrWhiteSpace(docPathOther) && Bibliotheken.OfType<LocalDokumentenBibliothek>().Any(x => x.Bezeichnung.StartsWith("Dateien [lokale Einstellungen]")) ==
                                    false)
                                {
                                    try
                                    {
                                        if (!System.IO.Directory.Exists(docPathOther))
                                            System.IO.Directory.CreateDirectory(docPathOther);

                                        Bibliotheken.AddLast(new LocalDokumentenBibliothek(docPathOther, MainModule.DbConnectionString, docPathOther, "Dateien [lokale Einstellungen]")
                                        {
                                            PseudoParentreenode = tnStammParentTreeNode,
                                            AllowAddFilesCommand = AddFileAllow,
                                            AllowDeleteFilesCommand = DeleteFilesAllow,
                                            AllowFileEditCommand = FileEditAllow,
                                            AllowFileOpenCommand = FileOpenAllow,
                                            AllowMetaFileOpenCommand = FilePropAllow,
                                            AllowMetaFileReplayCommand = FileReplayAllow,
                                            AllowRenameFileCommand = RenameFileAllow,
                                        });
                                    }
                                    catch (Exception)
                                    {
                                        Bibliotheken.AddLast(new LocalDokumentenBibliothek("(nicht verfügbar)", MainModule.DbConnectionString, "", "Dateien [lokale Einstellungen] (nicht verfügbar)")
                                        { PseudoParentreenode = tnStammParentTreeNode });
                                    }
                                }

                                // The order folders for the page's own AuftragID are read here,
                                // independently of the course's order handled further down.
                                if (this.AuftragID.HasValue)
                                {
                                    // Only configs with UseOwnDocPath count. The display name is
                                    // projected together with the paths, to build the labels.
                                    var cash = db.AuftraegeKonfig.Where(a => a.AuftragID == this.AuftragID == true && a.UseOwnDocPath)
                                                    .Select(a => new { a.Auftrag.Anzeigename, a.DocPathOther, a.DocPathTemplates }).FirstOrDefault();
                                    if (cash != null)
                                    {
                                        // The label "Vorlagen [" plus the order name plus "]"
                                        // serves as the key. A placeholder for the same order also
                                        // starts with it and blocks a retry.
                                        if (!string.IsNullOrWhiteSpace(cash.DocPathTemplates) && !Bibliotheken.OfType<LocalDokumentenBibliothek>().Any(abni => abni.Bezeichnung.StartsWith("Vorlagen [" + cash.Anzeigename + "]")))
                                        {
                                            try
                                            {
                                                if (!System.IO.Directory.Exists(cash.DocPathTemplates))
                                                    System.IO.Directory.CreateDirectory(cash.DocPathTemplates);

                                                // The folder is used as both root and path, and the
                                                // library is labelled with the bracketed order name.
                                                Bibliotheken.AddLast(new LocalDokumentenBibliothek(cash.DocPathTemplates, MainModule.DbConnectionString, cash.DocPathTemplates, "Vorlagen [" + cash.Anzeigename + "]")
                                                {
                                                    PseudoParentreenode = tnStammParentTreeNode,
                                                    AllowAddFilesCommand = AddFileAllow,
                                                    AllowDeleteFilesCommand = DeleteFilesAllow,
                                                    AllowFileEditCommand = FileEditAllow,
                                                    AllowFileOpenCommand = FileOpenAllow,
                                                    AllowMetaFileOpenCommand = FilePropAllow,
                                                    AllowMetaFileReplayCommand = FileReplayAllow,
                                                    AllowRenameFileCommand = RenameFileAllow,
                                                });
                                            }
                                            catch (Exception)
                                            {
                                                // The placeholder keeps the order label with "(nicht
                                                // verfügbar)" appended and has an empty root.
                                                Bibliotheken.AddLast(new LocalDokumentenBibliothek("(nicht verfügbar)", MainModule.DbConnectionString, "", "Vorlagen [" + cash.Anzeigename + "] (nicht verfügbar)")
                                                { PseudoParentreenode = tnStammParentTreeNode });
                                            }
                                        }

                                        // The order's file folder follows the same steps, keyed by
                                        // the "Dateien [" plus order name plus "]" label.
                                        if (!string.IsNullOrWhiteSpace(cash.DocPathOther) && !Bibliotheken.OfType<LocalDokumentenBibliothek>().Any(abnj => abnj.Bezeichnung.StartsWith("Dateien [" + cash.Anzeigename + "]")))
                                        {
                                            try
                                            {
                                                if (!System.IO.Directory.Exists(cash.DocPathOther))
                                                    System.IO.Directory.CreateDirectory(cash.DocPathOther);

                                                Bibliotheken.AddLast(new LocalDokumentenBibliothek(cash.DocPathOther, MainModule.DbConnectionString, cash.DocPathOther, "Dateien [" + cash.Anzeigename + "]")
                                                {
                                                    PseudoParentreenode = tnStammParentTreeNode,
                                                    AllowAddFilesCommand = AddFileAllow,
                                                    AllowDeleteFilesCommand = DeleteFilesAllow,
                                                    AllowFileEditCommand = FileEditAllow,
                                                    AllowFileOpenCommand = FileOpenAllow,
                                                    AllowMetaFileOpenCommand = FilePropAllow,
                                                    AllowMetaFileReplayCommand = FileReplayAllow,
                                                    AllowRenameFileCommand = RenameFileAllow,
                                                });
                                            }
                                            catch (Exception)
                                            {
                                                // On failure, an unavailable file library with an
                                                // empty root takes the order folder's place.
                                                Bibliotheken.AddLast(new LocalDokumentenBibliothek("(nicht verfügbar)", MainModule.DbConnectionString, "", "Dateien [" + cash.Anzeigename + "] (nicht verfügbar)")
                                                { PseudoParentreenode = tnStammParentTreeNode });
                                            }
                                        }
                                    }
                                }

                                // The course order's own template path is added under a label
                                // without brackets, "Vorlagen" followed directly by the order
                                // name.
                                if (!string.IsNullOrWhiteSpace(AufinAkteTn) && Bibliotheken.OfType<LocalDokumentenBibliothek>().Any(x => x.Bezeichnung.StartsWith("Vorlagen" + Auftragname)) == false)
                                {
                                    try
                                    {
                                        if (!System.IO.Directory.Exists(AufinAkteTn))
                                            System.IO.Directory.CreateDirectory(AufinAkteTn);

                                        // The library labelled "Vorlagen" plus Auftragname points
                                        // at the course order's template folder and nests under
                                        // the shared local parent node.
                                        Bibliotheken.AddLast(new LocalDokumentenBibliothek(AufinAkteTn, MainModule.DbConnectionString, AufinAkteTn, "Vorlagen" + Auftragname)
                                        {
                                            PseudoParentreenode = tnStammParentTreeNode,
                                            AllowAddFilesCommand = AddFileAllow,
                                            AllowDeleteFilesCommand = DeleteFilesAllow,
                                            AllowFileEditCommand = FileEditAllow,
                                            AllowFileOpenCommand = FileOpenAllow,
                                            AllowMetaFileOpenCommand = FilePropAllow,
                                            AllowMetaFileReplayCommand = FileReplayAllow,
                                            AllowRenameFileCommand = RenameFileAllow,
                                        });
                                    }
                                    catch (Exception)
                                    {
                                        // The placeholder label is the bare label followed by "
                                        // (nicht verfügbar)", so the StartsWith check above
                                        // matches it on later loads.
                                        Bibliotheken.AddLast(new LocalDokumentenBibliothek("(nicht verfügbar)", MainModule.DbConnectionString, "", "Vorlagen" + Auftragname + " (nicht verfügbar)")
                                        { PseudoParentreenode = tnStammParentTreeNode});
                                    }
                                }
                                // The course order's file path is handled the same way, under a
                                // label such as "DateienX" for order name X.
                                if (!string.IsNullOrWhiteSpace(AufinAkteFiles) && Bibliotheken.OfType<LocalDokumentenBibliothek>().Any(x => x.Bezeichnung.StartsWith("Dateien" + Auftragname)) == false)
                                {
                                    try
                                    {
                                        if (!System.IO.Directory.Exists(AufinAkteFiles))
                                            System.IO.Directory.CreateDirectory(AufinAkteFiles);

                                        // The course order's file library is nested under the
                                        // shared local parent node with the "[Lokal]" command
                                        // rights.
                                        Bibliotheken.AddLast(new LocalDokumentenBibliothek(AufinAkteFiles, MainModule.DbConnectionString, AufinAkteFiles, "Dateien" + Auftragname)
                                        {
                                            PseudoParentreenode = tnStammParentTreeNode,
                                            AllowAddFilesCommand = AddFileAllow,
                                            AllowDeleteFilesCommand = DeleteFilesAllow,
                                            AllowFileEditCommand = FileEditAllow,
                                            AllowFileOpenCommand = FileOpenAllow,
                                            AllowMetaFileOpenCommand = FilePropAllow,
                                            AllowMetaFileReplayCommand = FileReplayAllow,
                                            AllowRenameFileCommand = RenameFileAllow,
                                        });
                                    }
                                    catch (Exception)
                                    {
                                        // The placeholder label is the bare label with " (nicht
                                        // verfügbar)" appended, and the library has an empty root.
                                        Bibliotheken.AddLast(new LocalDokumentenBibliothek("(nicht verfügbar)", MainModule.DbConnectionString, "", "Dateien" + Auftragname + " (nicht verfügbar)")
                                        { PseudoParentreenode = tnStammParentTreeNode });
                                    }
                                }
                            }
                        }
                    }
                    else if (ÜbergebenerTn != null)
                    {
                        // The person passed in is compared against lastTeilnehmerID, which this
                        // branch does not assign. So every load rebuilds here while the two IDs
                        // differ.
                        if (ÜbergebenerTn.ID != lastTeilnehmerID)
                        {
                            // Die Bibliotheken werden für TN neu erstellt, um die neue Kompetenz abzuhandeln.
                            foreach (var t in Bibliotheken.ToArray())
                                Bibliotheken.Remove(t);

                            // TnAllowCommand requires both the page-level right and the command
                            // right on the "[Teilnehmer]" resource.
                            bool AddFileAllow = TnAllowCommand(AddFilesCommand, AddFilesRight);
                            bool RenameFileAllow = TnAllowCommand(RenameFileCommand, RenameFileRight);
                            bool DeleteFilesAllow = TnAllowCommand(DeleteFilesCommand, DeleteFilesRight);
                            bool FileOpenAllow = TnAllowCommand(FileOpenCommand, FileOpenRight);
                            bool FileEditAllow = TnAllowCommand(FileEditCommand, FileEditRight);
                            bool FilePropAllow = TnAllowCommand(MetaFileOpenCommand, MetaFileOpenRight);
                            bool FileReplayAllow = TnAllowCommand(MetaFileReplayCommand, MetaFileReplayRight);
                            // The person library is read-only without the save right on the
                            // "[Teilnehmer]" resource.
                            bool IsReadOnlyTn = !PageFrame.Manager.RightManager.AllowSavePage(this.GetType().Name + "[Teilnehmer]", PageRightZuständigkeitart.Teilnehmer);

                            // tnBib stays null when no path or category library is built, and then
                            // nothing is added below.
                            DokumentenBibliothek tnBib = null;

                            // The person library is either a local folder or an online category
                            // library, chosen by lokal.
                            if (lokal)
                            {
                                // The local label is the plain formatted name, without a
                                // "Stammakte" prefix.
                                string name = ÜbergebenerTn.Name.ToString(NameType.NameFormat.NachnameVorname);
                                string path = GetTnFullPath(ÜbergebenerTn);
                                // The list was emptied just above, so the label check finds
                                // nothing and only a blank path prevents creation.
                                if (!string.IsNullOrWhiteSpace(path) && !Bibliotheken.OfType<LocalDokumentenBibliothek>().Any(x => x.Bezeichnung == name))
                                    tnBib = new LocalDokumentenBibliothek(path, MainModule.DbConnectionString, path, name) {IsTnLibrary = true, IsReadOnly = IsReadOnlyTn,
                                        AllowAddFilesCommand = AddFileAllow,
                                        AllowRenameFileCommand = RenameFileAllow,
                                        AllowDeleteFilesCommand = DeleteFilesAllow,
                                        AllowFileOpenCommand = FileOpenAllow,
                                        AllowFileEditCommand = FileEditAllow,
                                        AllowMetaFileOpenCommand = FilePropAllow,
                                        AllowMetaFileReplayCommand = FileReplayAllow,
                                    };
                            }
                            else
                            {
                                // The online case uses the person category kind, creating the row
                                // on first use.
                                var InterneKategorieArt = Raldero.Types.Enums.InterneBibliotheksarten.AutomatischeTablettenkasteDerAkteTeilnehmer;
                                var kategorie = GetOrCreateInterneKategorie(InterneKategorieArt);

                                // After the list was cleared this check finds no library, so one
                                // is created whenever this branch runs.
                                if (!Bibliotheken.OfType<OnlineDokumentenBibliothek>().Any(x => x.KategorieID == kategorie.ID))
                                {

                                    tnBib = new OnlineDokumentenBibliothek("tn: " + ÜbergebenerTn.ID.ToString(), MainModule.DbConnectionString, kategorie.ID, kategorie.Bezeichnung, InterneKategorieArt, IdentityManager.ClientId);
                                    // Name is read through ?., so a person without a name gives a
                                    // label ending in "(Stammakte )".
                                    tnBib.SetRootDirectory("[intern] Teilnehmer_" + ÜbergebenerTn.ID.ToString() + "(Stammakte " + ÜbergebenerTn.Name?.ToString() + ")");
                                    tnBib.IsReadOnly = IsReadOnlyTn;
                                    tnBib.AllowAddFilesCommand = AddFileAllow;
                                    tnBib.AllowRenameFileCommand = RenameFileAllow;
                                    tnBib.AllowDeleteFilesCommand = DeleteFilesAllow;
                                    tnBib.AllowFileOpenCommand = FileOpenAllow;
                                    tnBib.AllowFileEditCommand = FileEditAllow;
                                    tnBib.AllowMetaFileOpenCommand = FilePropAllow;
                                    tnBib.AllowMetaFileReplayCommand = FileReplayAllow;
                                }
                            }

                            // The single person library is put first in the emptied list.
                            if (tnBib != null)
                                Bibliotheken.AddFirst(tnBib);

                        }
                    }
                    else
                    {
                        // This fallback does not rebuild the list. It reapplies the page's
                        // IsReadOnly and the seven page-level rights to every library already
                        // present.
                        foreach (var b in Bibliotheken)
                        {
                            b.IsReadOnly = IsReadOnly;
                            b.AllowAddFilesCommand = AddFilesRight;
                            b.AllowRenameFileCommand = RenameFileRight;
                            b.AllowDeleteFilesCommand = DeleteFilesRight;
                            b.AllowFileOpenCommand = FileOpenRight;
                            b.AllowFileEditCommand = FileEditRight;
                            b.AllowMetaFileOpenCommand = MetaFileOpenRight;
                            b.AllowMetaFileReplayCommand = MetaFileReplayRight;
                        }
                    }

                    // LibAllowCommand checks the command against the "[#ID]" resource for one
                    // category, without any person context.
                    bool LibAllowCommand(int ID, RoutedCommand Command, bool PageRight) => ((RightsGuard)MainModule.RightManager()).AllowCommand(this.GetType().Name + $"[#{ID}]", Command.Name, PageRightZuständigkeitart.Keine);
                    // LokalAllowCommand first tests the page-level right, so the rights manager is
                    // only consulted when that right is true.
                    bool LokalAllowCommand(RoutedCommand Command, bool PageRight) => PageRight && ((RightsGuard)MainModule.RightManager()).AllowCommand(this.GetType().Name + "[Lokal]", Command.Name, PageRightZuständigkeitart.Keine);
                    // TnAllowCommand works like LokalAllowCommand but checks the "[Teilnehmer]"
                    // resource with the person context kind.
                    bool TnAllowCommand(RoutedCommand Command, bool PageRight) => PageRight && ((RightsGuard)MainModule.RightManager()).AllowCommand(this.GetType().Name + "[Teilnehmer]", Command.Name, PageRightZuständigkeitart.Teilnehmer);
                }
            }

            #region Bib DocEntry EntryPath
            // This pass runs after whichever branch above did not return early, and covers every
            // library in the list at that point.
            foreach (DokumentenBibliothek bib in Bibliotheken)
            {
                // Rebuild is called only when MustReloadDirectory returns false.
                if (!bib.MustReloadDirectory()) bib.Rebuild();
                // ReportProgress passes 0 as the percentage and the library's root tree node as
                // the user state, so the worker's ProgressChanged handler receives one node per
                // library, in list order.
                worker.ReportProgress(0, bib.DirectoryRootTreeNode);
            }
            #endregion

            // Returning null signals a normal load, in contrast to the boxed true returned by the
            // branches that close the page.
            return null;
        }
    }
}

/*
 * Creates directory nodes in a nested-set tree of document paths and manages which database user
 * is logged in. CreateDirectory makes sure the shared Kürzel field is set, finds the parent node's
 * row ID from the kind of target entry, and then, inside one transaction, widens the L/R bounds of
 * later nodes and inserts the new node. EnsureUserIsLoggedIn also reads and writes Kürzel: it
 * reuses an active user of the current database or, if allowed, runs a login prompt on the UI
 * thread. LogIn loads one user by ID, checks the lock state and active time span, and checks the
 * rights for MandantID.
 */
using DevExpress.Mvvm.Native;
using Microsoft.VisualBasic;
using Priletra.life.data;
using Priletra.life.data.Client.ViewModels;
using Priletra.life.data.ClientData;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Model;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.logic;
using Priletra.life.Security;
using Priletra.life.Types;
using Priletra.life.Utilities;
using System;
using System.Data.Common;
using Microsoft.EntityFrameworkCore;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;

namespace Priletra.life.drive;

public partial class QLDbInterface
{
    public bool CreateDirectory(QLEntry TargetParent, QLEntry Entry, string ProcessName)
    {
        // A failed login throws here, before the try block, so the caller gets the exception
        // instead of a false result.
        if (String.IsNullOrWhiteSpace(Kürzel))
        {
            // Datenbank nicht eingeloggt. versuche einzuloggen
            Kürzel = Mandant.Login(currentdb.Info, Mandant.MandantId, currentdb.Info.Databasename, "Eine Verzeichnis soll in die Datenbank angelegt werden.", false, ProcessName);
            if (String.IsNullOrWhiteSpace(Kürzel))
                throw new AccessViolationException("Benutzter ist nicht eingeloggt.");
        }
        try
        {
            using (QlDataContext dataContext = NewDataContext("CreateDirectory", dbConnectionString))
                lock (dataContext.Connection)
                {
                    // The database clock is read once so that the change stamps, the new node and
                    // the log row all share one timestamp.
                    DateTime timestamp = dataContext.ExecuteStoreQuery<DateTime>("SELECT CURRENT_TIMESTAMP").First();

                    using (DbTransaction t = AtomicTransaction(dataContext))
                    {
                        int ParentID;
                        // Database and special-library entries carry the path ID itself. A library
                        // entry carries a category ID, so its root node (L == 1) is looked up.
                        // Single throws if there is no undeleted root or more than one, and the
                        // catch turns that into false.
                        if ((TargetParent is QLDbEntry) || (TargetParent is QLSpecialLibEntry))
                        {
                            ParentID = TargetParent.ID.Value;
                        }
                        else if (TargetParent is QLLibEntry)
                        {
                            ParentID = dataContext.DokumentPfade.OfType<DokumentPfade>().Where(x => x.DokumentkategorienId == TargetParent.ID.Value && x.L == 1 && x.TechDaten.Geloescht == false).Select(x => x.ID).Single();
                        }
                        else if (TargetParent is QLEntryDirEntry)
                        {
                            ParentID = GetEntryPathID(dataContext, TargetParent);
                        }
                        else
                        {
                            // The rollback comes before the throw, and the exception then ends in
                            // the catch, which returns false.
                            t.Rollback();
                            throw new Exception("Das Verzeichnis in dem ein Verzeichnis erstellt werden soll ist kein Datenbank-Verzeichnis");
                        }


                        var parent = dataContext.DokumentPfade.OfType<DokumentPfade>().Where(x => x.ID == ParentID && x.TechDaten.Geloescht == false).Select(x => new { x.L, x.R, x.DokumentkategorienId }).FirstOrDefault();


                        // A missing or deleted parent returns false without any error entry.
                        if (parent == null)
                        {
                            t.Rollback();
                            return false;
                        }


                        // The new node becomes the last child: it takes the parent's old R as its
                        // L, and that value plus one as its R. Example: parent (1,4) gives child
                        // (4,5), and after the shift the parent is (1,6).
                        DokumentPfade newItem = new DokumentPfade()
                        {
                            Bezeichnung = Entry.FileName,
                            L = parent.R,
                            R = parent.R + 1,
                            DokumentkategorienId = parent.DokumentkategorienId,
                            TechDaten = new TechDatenType()
                            {
                                ErstelltDatum = timestamp,
                                ErstelltUser = Kürzel,
                                Geloescht = false,
                                GeaendertDatum = timestamp,
                                GeloeschtUser = Kürzel
                            }
                        };


                        dataContext.Database.ExecuteSqlRaw("UPDATE [LIB].[DokumentPfade] SET [TechDatenGeaendertDatum] = {0}, [TechDatenGeaendertUser] = {1} WHERE [DokumentkategorienId] = {2} AND [TechDatenGeloescht] = 0 AND [R] >= {3}", timestamp, Kürzel, parent.DokumentkategorienId, parent.R);
                        // Opens a gap of two. Every node with R >= parent.R moves R by two, but L
                        // moves only if L > parent.R. The parent and its ancestors therefore just
                        // widen, while later nodes shift: with parent (1,4) and sibling (5,6),
                        // they become (1,6) and (7,8). This runs as direct SQL before the insert,
                        // so the new node's bounds never collide.
                        dataContext.DokumentPfade.OfType<DokumentPfade>().Where(path => path.DokumentkategorienId == parent.DokumentkategorienId && path.TechDaten.Geloescht == false && path.R >= parent.R).ExecuteUpdate(s => s.SetProperty(path => path.L, path => path.L > parent.R ? path.L + 2 : path.L).SetProperty(path => path.R, path => path.R + 2));
                        dataContext.DokumentPfade.AddObject(newItem);
                        // This first save gives newItem its ID, which the log text below uses.
                        dataContext.SaveData(false);
                        dataContext.Log.AddObject(new Log()
                        {
                            Datum = timestamp,
                            Details = "NorsaZa Add(Dir):" + Entry.FileName + "(" + newItem.ID.ToString() + ")"
                        });
                        Mandant.Log.AddLogEntry("[Database]\tAdd new directory " + Entry.FileName);
                        dataContext.SaveData(false);
                        t.Commit();
                        // Entry.ID is set only after the commit, so a failed call leaves it
                        // unchanged.
                        Entry.ID = newItem.ID;
                        return true;
                    }
                }
        }
        catch (Exception ex)
        {
            // The transaction is disposed without a commit, so none of the shifts or inserts
            // remain.
            DatenCache.CacheLog.AddLogEntry("Error creating directory: " + ex.ToString());
            MainWindow.AddError(Mandant, "Erstellen des Verzeichnisses in der Datenbank: " + Entry.FileName, 80, ex);
            return false;
        };

    }

    public bool EnsureUserIsLoggedIn(bool AllowLogin, string Ursache, MandantViewModel Mandant, string ProcessName)
    {
        // Fast path: the user ID and abbreviation are both known, and the user is still among the
        // active users of the current database.
        if (Mandant.userID.HasValue && !string.IsNullOrWhiteSpace(Kürzel) && currentdb.ActiveUsers.Any(x => x.UserID == Mandant.userID)) return true;

        // Kürzel is cleared first, so a refused or failed login leaves it empty.
        Kürzel = null;
        DbUser[] Users = new DbUser[] { };
        lock (currentdb)
        {
            if (Mandant.userID.HasValue && currentdb.ActiveUsers.Any(x => x.UserID == Mandant.userID))
            {
                Users = currentdb.ActiveUsers.Where(x => x.UserID == Mandant.userID).ToArray();
            }
        }
        if (Users.Count() == 0)
        {
            if (!AllowLogin)
                return false;

            // LoginSync lets only one prompt run at a time. Invoke blocks until the dialog on the
            // UI thread has finished, and the result is read back from Kürzel.
            lock (LoginSync)
            {
                Application.Current.Dispatcher.Invoke(
                    new Action(() =>
                    {
                        Kürzel = Mandant.Login(currentdb.Info, Mandant.MandantId, currentdb.Info.Databasename, Ursache, false, ProcessName);
                    }));
            }

            return !String.IsNullOrWhiteSpace(Kürzel);
        }
        else
        {
            // An active user with the same ID is reused without any prompt.
            Mandant.userID = Users.First().UserID;
            Kürzel = Users.First().Kürzel;
            return true;
        }
    }

    public bool LogIn(int UserID, ref DbUser dbUser)
    {
        using (QlDataContext dataContext = NewDataContext("Login", dbConnectionString))
        {
            // Take(2) is enough to tell whether exactly one user matches. Users whose person
            // record is deleted are excluded.
            User[] Users = dataContext.User.OfType<User>().Where(x => x.ID == UserID && x.Person.TechDaten.Geloescht == false).Take(2).ToArray();
            if (Users.Count() == 1)
            {
                User User = Users.First();
                dbUser = new DbUser()
                {
                    UserID = User.ID,
                    Kürzel = User.Kürzel,
                    Name = User.Username,
                    dbInfo = this.currentdb.Info
                };

                // dbUser is already filled at this point, even when a check below returns false.
                // An expired active span rejects these three lock states, while MultipleFailed
                // skips this check.
                if ((User.LockReason == LockReasonType.Unlocked || User.LockReason == LockReasonType.ManuallyLocked || User.LockReason == LockReasonType.TemporaryLockedQLife) && User.ActiveTimespan.Bis != null && User.ActiveTimespan.Bis < DateTime.Now)
                    return false;
                // A temporary lock ends once the start of the active span has been reached.
                if (User.LockReason == LockReasonType.TemporaryLockedQLife && User.ActiveTimespan.Von != null && User.ActiveTimespan.Von <= DateTime.Now)
                    User.LockReason = LockReasonType.Unlocked;

                if (User.LockReason == LockReasonType.Unlocked || User.LockReason == LockReasonType.MultipleFailed)
                {
                    User.LastLoginDate = DateTime.Now;
                    User.FaildPasswordAttempCount = 0;
                }
                else
                    return false;

                // The reset login data is saved before the Mandant check, so it is stored even if
                // that check then returns false.
                dataContext.SaveData();


                // MandantID 0 skips the rights check. Otherwise the libraries of the matching
                // Mandant entry are loaded, and SingleOrDefault throws if several entries match.
                if (MandantID == 0 || dbUser.HasRightMandant(MandantID))
                {
                    var mandant = dbUser.Mandanten.SingleOrDefault(x => x.MandantID == MandantID);
                    mandant?.get_Bibliotheken(dbUser.UserID);

                    return true;
                }

                return false;
            }
            else
                return false;
        }
    }
}

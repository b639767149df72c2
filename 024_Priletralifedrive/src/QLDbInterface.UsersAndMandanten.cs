/*
 * Resolves a user by ID or by username into a DbUser, and serves the client entries (Mandanten)
 * and libraries that user may reach. The LogIn overloads read a non-deleted user from a new data
 * context. They return null unless exactly one user matches and the current MandantID is zero or
 * permitted for that user. GetMandanten loads the user's client list from the database and merges
 * it with entries that active sessions already hold. The two library getters read only the shared
 * Datenbanken registry's active users, locking the registry first and then the per-database entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;

using Priletra.life.data.EntityClasses;
using Priletra.life.Locale;


namespace Priletra.life.drive
{
  public partial class QLDbInterface
  {
    public DbUser LogIn(int UserID)
    {
      using (var contextm = NewDataContext("Login", dbConnectionString, false))
      {
        // Take(2) is enough to tell a unique match from an ambiguous one; with two rows the count
        // check below fails and null is returned.
        var result = contextm.User.OfType<User>().Where(x => x.ID == UserID && x.Person.TechDaten.Geloescht == false).Take(2).ToArray();

        if (result.Count() == 1)
        {
          var user = result.First();
          DbUser u = new DbUser()
          {
            UserID = user.ID,
            Kürzel = user.Kürzel,
            Name = user.Username,
            dbInfo = currentdb.Info
          };
          // When MandantID is 0 the right check is skipped; otherwise a user lacking the right to
          // that client is refused with null.
          if (MandantID == 0 || u.HasRightMandant(MandantID))
          {
            // SingleOrDefault gives null when the user has no entry for MandantID, and the
            // null-conditional call then skips get_Bibliotheken.
            var m = u.Mandanten.SingleOrDefault(x => x.MandantID == MandantID);
            var l = m?.get_Bibliotheken(u.UserID);
            return u;
          }
        }
        return null;
      }

    }

    public DbUser LogIn(string Username)
    {
      using (var contextm = NewDataContext("Login", dbConnectionString, false))
      {
        // Both sides are trimmed and lowercased, so " Admin" and "admin" match the same user;
        // Take(2) also catches two accounts differing only by case or surrounding spaces.
        var result = contextm.User.OfType<User>().Where(x => x.Username.Trim().ToLower() == Username.Trim().ToLower() && x.Person.TechDaten.Geloescht == false).Take(2).ToArray();

        if (result.Count() == 1)
        {
          var user = result.First();
          DbUser u = new DbUser()
          {
            UserID = user.ID,
            Kürzel = user.Kürzel,
            Name = user.Username,
            dbInfo = currentdb.Info
          };
          if (MandantID == 0 || u.HasRightMandant(MandantID))
          {
            var m = u.Mandanten.SingleOrDefault(x => x.MandantID == MandantID);
            var l = m?.get_Bibliotheken(u.UserID);
            return u;
          }
        }
        return null;
      }
    }

    public static IEnumerable<DbUserMandant> GetMandanten(DbInfoDatabases dbinfo, int userID)
    {
      DbUserMandant[] mandanten;
      using (var contextm = NewDataContext("Mandanten", dbinfo.ConnectionString, false))
      {
        // Global admins get every non-deleted Mandanten record, each valid until
        // QQuery.DatabaseMaxDate(); other users get only their own non-deleted MandantAccess rows
        // with the stored validity.
        if (contextm.User.Any(x => x.ID == userID && x.IsGlobalAdmin == true))
        {
          mandanten = contextm.FirmenBase.OfType<Mandanten>().Where(m => m.TechDaten.Geloescht == false)
            .Select(m => m.ID).ToArray().Select(m => new DbUserMandant(new DbUserMandantID(m, new Priletra.life.data.ValueTypeClasses.ZeitraumType() { Bis = QQuery.DatabaseMaxDate() })))
            .ToArray();
        }
        else
        {
          mandanten = contextm.MandantAccess.OfType<MandantAccess>().Where(m => m.UserID == userID && m.TechDaten.Geloescht == false)
            .Select(m => new { m.MandantID, m.Gültigkeit }).ToArray()
            .Select(m => new DbUserMandant(new DbUserMandantID(m.MandantID, m.Gültigkeit)))
            .ToArray();
        }
      }

      // Registry lock first, then the database entry, the same order the library getters use.
      lock (QLDbInterface.Datenbanken)
      {
        var db = QLDbInterface.Datenbanken[dbinfo];

        lock (db)
        {
          // Entries held by this user's active sessions are reused when their ID is still in the
          // loaded list, and only the other IDs get the newly built objects. Example: loaded IDs 1
          // and 2 with active entry 2 yield the active entry 2, then a new entry 1.
          var aktive = db.ActiveUsers.Where(x => x.UserID == userID).SelectMany(x => x._Mandanten).ToArray();
          var vorhandene = aktive.Where(x => mandanten.Any(m => m.MandantID == x.MandantID));
          var neue = mandanten.Where(m => !vorhandene.Any(x => x.MandantID == m.MandantID));
          return vorhandene.Concat(neue);
        }
      }
    }

    /// <summary>
    /// Gibt alle Bibliotheken zurück, die der Benutzer sehen darf
    /// </summary>
    public static IEnumerable<DbUserMandantLib> GetBibliotheken(DbInfoDatabases dbinfo, int MandantID, int userID)
    {
      lock (QLDbInterface.Datenbanken)
      {
        // Only the in-memory active users of a registered database are consulted; no database
        // query is made here.
        if (QLDbInterface.Datenbanken.ContainsKey(dbinfo))
        {
          var db = QLDbInterface.Datenbanken[dbinfo];

          lock (db)
          {
            var user = db.ActiveUsers.FirstOrDefault(x => x.UserID == userID);
            if (user != null)
            {
              var mandant = user.Mandanten.FirstOrDefault(x => x.MandantID == MandantID);
              if (mandant != null)
              {
                return mandant.get_Bibliotheken(userID);
              }
            }
          }
        }
        // Every miss along the way, whether an unknown database, user or client, ends here with an
        // empty array rather than null.
        return new DbUserMandantLib[0];
      }
    }

    /// <summary>
    /// Gibt die angepassten Bibliotheken zurück, die der Benutzer sehen darf
    /// </summary>
    public static IEnumerable<DbUserMandantLib> GetSpecialBibliotheken(DbInfoDatabases dbinfo, int MandantID, int userID)
    {
      lock (QLDbInterface.Datenbanken)
      {
        if (QLDbInterface.Datenbanken.ContainsKey(dbinfo))
        {
          var db = QLDbInterface.Datenbanken[dbinfo];

          lock (db)
          {
            var user = db.ActiveUsers.FirstOrDefault(x => x.UserID == userID);
            if (user != null)
            {
              var mandant = user.Mandanten.FirstOrDefault(x => x.MandantID == MandantID);
              if (mandant != null)
              {
                // Unlike GetBibliotheken, this uses the mandant's indexer with the user ID instead
                // of get_Bibliotheken.
                return mandant[userID];
              }
            }
          }
        }
        return new DbUserMandantLib[0];
      }
    }
  }
}

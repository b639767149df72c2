/*
 * Provides an attribute that carries path lists and archived/deleted flags, and a process-wide
 * cache of mailbox users. The static constructor loads all users once into two dictionaries, one
 * keyed by ID and one keyed by Kürzel after trimming and lower-casing. Reload queries the users
 * again and merges the changes into the existing entries. The lookup methods fall back to a
 * single-row database query when a key is missing and add any hit to the cache. Every write to the
 * dictionaries happens inside InnerSyncObject.
 */
using Raldero.Components.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;

namespace Priletra.life
{
  public class PostfachAttribute : System.Attribute
  {
    /// <summary>
    /// Pfade is taken from the params array, so the attribute can list any number of paths,
    /// including none.
    /// </summary>
    public PostfachAttribute(params string[] Pfade)
    {
      this.Pfade = Pfade;
    }

    public string[] Pfade { get; set; }

    public bool Archivierte { get; set; }

    public bool Gelöschte { get; set; }
  }

  public class PostfachBenutzerCollection : ViewModelBase
  {
    private static readonly System.Collections.Generic.Dictionary<String, LoadPostfachBenutzer> PersonenByKürzel;
    private static readonly System.Collections.Generic.Dictionary<int, LoadPostfachBenutzer> PersonenByID;
    /// <summary>
    /// Set to 1 while a Reload is running and reset to 0 afterwards; Interlocked operations make
    /// the test and set a single atomic step.
    /// </summary>
    private static int Refreshing;
    private static readonly System.Threading.Lock InnerSyncObject = new();

    public static PostfachBenutzerCollection Instance { get; set; } = new PostfachBenutzerCollection();

    static PostfachBenutzerCollection()
    {
      if (PersonenByID == null)
      {
        using (var dc = ConnectionManager.NewDataContext())
        {
          var Personen = LoadPostfachBenutzer.LoadSafe(dc).ToArray();

          if (PersonenByID == null)
          {
            var idList = new System.Collections.Generic.Dictionary<int, LoadPostfachBenutzer>();
            var kürzelList = new System.Collections.Generic.Dictionary<string, LoadPostfachBenutzer>();

            foreach (var x in Personen)
            {
              // Dictionary.Add throws if the query returns the same ID twice, and the type
              // initializer then fails.
              idList.Add(x.ID, x);

              var kürzel = x.Kürzel.Trim().ToLower();

              // When two users share a Kürzel, the first one loaded keeps the key and the later
              // one is only logged, so it cannot be found by Kürzel.
              if (!kürzelList.ContainsKey(kürzel))
                kürzelList.Add(kürzel, x);
              else
                Log.Info(
                  $"PostfachBenutzerCollection: nicht eindeutige Kürzel gefunden: User '{x.Name}', Kürzel '{x.Kürzel}'.");

              if (PersonenByID != null)
                return;
            }

            using (InnerSyncObject.EnterScope())
            {
              if (PersonenByID == null)
              {
                PersonenByID = idList;
                PersonenByKürzel = kürzelList;
              }
            }
          }
        }
      }
    }

    public void Reload()
    {
      // A call made while another Reload is running returns at once, without reloading and without
      // a change notification.
      if (Interlocked.Exchange(ref Refreshing, 1) == 0)
      {
        try
        {
        using (var dc = ConnectionManager.NewDataContext())
        {
          var Personen = LoadPostfachBenutzer.LoadSafe(dc).ToArray();

          using (InnerSyncObject.EnterScope())
          {
            foreach (var p in Personen)
            {
              // New users are added to both maps. TryAdd leaves an existing Kürzel owner in place,
              // so a new user whose Kürzel clashes is reachable only by ID.
              if (!PersonenByID.ContainsKey(p.ID))
              {
                PersonenByID.Add(p.ID, p);
                PersonenByKürzel.TryAdd(p.Kürzel.Trim().ToLower(), p);
              }
              else
              {
                var user = PersonenByID[p.ID];

                // Existing objects are updated in place, so view models that already hold a
                // reference to them see the new name, photo and gender.
                user.FotoData = p.FotoData;
                user.Geschlecht = p.Geschlecht;
                user.Name = p.Name;

                if (p.Kürzel.Trim().ToLower() != user.Kürzel.Trim().ToLower())
                {
                  // When a Kürzel changes, the old key is removed before the new one is added. If
                  // another user already holds the new key, TryAdd fails and this user drops out
                  // of the Kürzel map.
                  PersonenByKürzel.Remove(user.Kürzel.Trim().ToLower());
                  user.Kürzel = p.Kürzel;
                  PersonenByKürzel.TryAdd(p.Kürzel.Trim().ToLower(), user);
                }
              }
            }

            // Users the query no longer returns are removed from both maps; ToArray prevents
            // changing the dictionary while it is being enumerated.
            foreach (var p in PersonenByID.Values.Where(x => !Personen.Any(y => x.ID == y.ID)).ToArray())
            {
              PersonenByKürzel.Remove(p.Kürzel.Trim().ToLower());
              PersonenByID.Remove(p.ID);
            }
          }
        }

        }
        finally
        {
          Interlocked.Exchange(ref Refreshing, 0);
        }

        // The notification is queued to the UI dispatcher after the refresh flag has been cleared.
        Application.Current.Dispatcher.BeginInvoke((System.Action)(() =>
        {
          Changed("AlleBenutzer");
        }));
      }
    }

    private PostfachBenutzerCollection()
    {
    }

    public IEnumerable<LoadPostfachBenutzer> AlleBenutzer => PersonenByID.Values;

    public LoadPostfachBenutzer GetBenutzerByID(int ID)
    {
      // On a cache miss the user is loaded from the database, and the check is repeated under the
      // lock so a concurrent load cannot add the same ID twice. A hit is added only to the ID map,
      // not the Kürzel map, and null comes back when the database has no such user.
      if (PersonenByID.ContainsKey(ID))
      {
        return PersonenByID[ID];
      }

      using (var dc = ConnectionManager.NewDataContext())
      {
        var Person = LoadPostfachBenutzer.LoadByIDSafe(dc, ID);

        if (Person != null)
          using (InnerSyncObject.EnterScope())
          {
            if (PersonenByID.ContainsKey(ID))
              return PersonenByID[ID];

            PersonenByID.Add(ID, Person);

            return Person;
          }
      }

      return null;
    }

    public LoadPostfachBenutzer GetBenutzerByKürzel(String Kürzel)
    {
      // Keys are normalized the same way as when the maps were filled, so " ABC " and "abc" find
      // the same user; a null Kürzel throws here.
      Kürzel = Kürzel.Trim().ToLower();

      if (PersonenByKürzel.ContainsKey(Kürzel))
      {
        return PersonenByKürzel[Kürzel];
      }

      using (var dc = ConnectionManager.NewDataContext())
      {
        var Person = LoadPostfachBenutzer.LoadByKürzelSafe(dc, Kürzel);

        if (Person != null)
          using (InnerSyncObject.EnterScope())
          {
            if (PersonenByKürzel.ContainsKey(Kürzel))
              return PersonenByKürzel[Kürzel];

            // A user loaded here is added only to the Kürzel map; the ID map is not updated.
            PersonenByKürzel.Add(Kürzel, Person);

            return Person;
          }
      }

      return null;
    }

    protected override bool ChangeTrackingEnabled => false;
  }
}

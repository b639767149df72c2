/*
 * Builds a read-only snapshot of customer statistics. A central CRM database supplies the list of
 * customer databases; each reachable one is probed, then long SQL scripts collect locations, order
 * and participant activity periods, user sessions and error counts from every database.
 * LadeStatistik is the entry point: it reuses the database list of a previous snapshot when one is
 * given, otherwise loads and probes it, and then hands over to LadeStatistikDaten. All database
 * work goes through ConnectToAllDb, which runs one task per database, throttled by a static
 * per-server semaphore. The per-database tasks feed shared lists, bags and dictionaries, which are
 * then post-processed by grouping, geocoding with a CSV position cache and merging nearby
 * locations. Stages not listed in LoadStages keep the data of the previous snapshot, and a
 * cancellation makes the loaders return null.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace Priletra.life;

/// <summary>
/// Instances are only created by LadeStatistikDaten through the private constructor. All fields are
/// readonly, so a refresh produces a new instance, which may reuse arrays of the previous one.
/// </summary>
public class KundenStatistikDataModel {
  /// <summary>
  /// Holds every database passed to LadeStatistikDaten, including those marked IsDeaktivated. The
  /// next refresh reuses this list and its probe results without querying the CRM again.
  /// </summary>
  public readonly KundenStatistikDatenbankDataModel[] Datenbanken;
  /// <summary>
  /// Orders grouped by their database-independent ID, which has the database index shifted into the
  /// upper 32 bits. The array is empty when orders were never loaded.
  /// </summary>
  public readonly KundenStatistikAuftragDataModel[] Aufträge;
  /// <summary>
  /// One entry per pair of database name and user abbreviation.
  /// </summary>
  public readonly KundenStatistikBenutzerDataModel[] Benutzer;
  /// <summary>
  /// Locations after equal and nearby entries were merged and after those without HatGültigkeit
  /// were dropped. This may be the previous snapshot's array when the location stage was skipped.
  /// </summary>
  public readonly KundenStatistikStandortDataModel[] Standorte;
  /// <summary>
  /// One entry per combination of Art, Selected and error text across all databases and days,
  /// holding counts per database.
  /// </summary>
  public readonly KundenStatistikFehlerDataModel[] Fehler;

  /// <summary>
  /// Each start date is the StartDatum of the last run in which at least one database executed that
  /// stage. Otherwise it is taken over from the previous snapshot, and it stays null until the
  /// stage has run once.
  /// </summary>
  internal readonly DateTime? AufträgeStartDate;
  internal readonly DateTime? BenutzerStartDate;
  internal readonly DateTime? StandorteStartDate;
  internal readonly DateTime? FehlerStartDate;

  /// <summary>
  /// Records whether the locations were produced with geocoding. When this is false and a later
  /// call asks for checkOnline without reloading locations, LadeStatistikDaten geocodes the old
  /// locations.
  /// </summary>
  internal readonly bool StandorteOnlineFiltered;
  /// <summary>
  /// The stage list of the call that built this snapshot.
  /// </summary>
  internal readonly LadeState[] LoadStages;

  /// <summary>
  /// Shared by every ConnectToAllDb call: one semaphore with three slots per server name, so at
  /// most three database tasks of one server do their work at the same time. The dictionary is
  /// filled only on the first call, from the servers of that call's databases.
  /// </summary>
  private static Dictionary<string, SemaphoreSlim> MaxTaskParallelPerServer;
  
  /// <summary>
  /// Stores the given arrays and values by plain assignment, without copying them.
  /// </summary>
  private KundenStatistikDataModel(KundenStatistikDatenbankDataModel[] Datenbanken, LadeState[] LoadStages,
                                   KundenStatistikAuftragDataModel[] Aufträge, DateTime? AufträgeStartDate,
                                   KundenStatistikStandortDataModel[] Standorte, DateTime? StandorteStartDate, bool StandorteOnlineFiltered,
                                   KundenStatistikBenutzerDataModel[] Benutzer, DateTime? BenutzerStartDate,
                                   KundenStatistikFehlerDataModel[] Fehler, DateTime? FehlerStartDate) {
    this.Datenbanken = Datenbanken;
    this.Standorte = Standorte;
    this.Benutzer = Benutzer;
    this.Aufträge = Aufträge;
    this.Fehler = Fehler;
    this.AufträgeStartDate = AufträgeStartDate;
    this.BenutzerStartDate = BenutzerStartDate;
    this.StandorteStartDate = StandorteStartDate;
    this.FehlerStartDate = FehlerStartDate;
    this.StandorteOnlineFiltered = StandorteOnlineFiltered;
    this.LoadStages = LoadStages;
  }
  
  /// <summary>
  /// Each database runs the stages in the order they appear in LoadStages. Fertig ends the loop for
  /// that database and counts it in the progress text, so any stage listed after Fertig is never
  /// reached. A LoadStages array with a single entry makes LadeStatistikDaten skip all database
  /// queries.
  /// </summary>
  internal enum LadeState { LadeStandorte, LadeAufträge, LadeBenutzer, LadeFehler, Fertig }

    /// <summary>
    /// Reads the customer databases from the CRM. It takes contracts of the listed contract types
    /// with IstQL6 set, joined to their database entries and customer, where the contract is in
    /// status 1 or its end or deletion already lies in the past. Von is the latest non-null value
    /// among the two creation dates and the contract start. Bis is the earliest non-null value
    /// among the two deletion dates and the contract end, or NULL when none exists.
    /// </summary>
    private static async Task<KundenStatistikDatenbankDataModel[]> LadeDatenbanken(Func<string, Task> Progress) {
    // Collected into a list first because the number of rows is not known in advance.
    List<KundenStatistikDatenbankDataModel> Datenbanken = new List<KundenStatistikDatenbankDataModel>();
    await Progress("Lade Datenbanken aus CRM...");
    
	  // Uses Windows integrated authentication. The await using disposes the connection even if
	  // the query or the reading throws.
	  await using var Connection = new Microsoft.Data.SqlClient.SqlConnection("Data Source=crm-db.example;Initial Catalog=KD111112-LIFE;integrated security=SSPI;persist security info=False;packet size=4096");
	  await Connection.OpenAsync();
    // The command comes from Commando, so it carries the long command timeout. The reader is
    // disposed before the connection is closed.
    await using (var Reader = await Commando("SELECT Bezeichnung, DbName, Server, ConnectionString, FirmenBase.Anzeigename, "
                                                                 +"(SELECT MAX(x) FROM (SELECT [PriletraVerträgeDatenbanken].TechDatenErstelltDatum UNION ALL SELECT Verträge.TechDatenErstelltDatum UNION ALL SELECT Verträge.VertragszeitraumVon) as _(x) WHERE NOT x IS NULL) as Von, "+
                                                                 "(SELECT MIN(x) FROM (SELECT [PriletraVerträgeDatenbanken].TechDatenGeloeschtDatum UNION ALL SELECT Verträge.TechDatenGeloeschtDatum UNION ALL SELECT Verträge.VertragszeitraumBis) as _(x) WHERE NOT x IS NULL) as Bis "+
                                                                 "FROM [SELTANIA].[PriletraVerträgeDatenbanken] JOIN VALDELOR.Verträge ON [PriletraVerträgeDatenbanken].VertragsNr = Verträge.VertragsNr AND [PriletraVerträgeDatenbanken].VertragVersion = Verträge.Version JOIN QBASE.FirmenBase ON KundeID = FirmenBase.ID WHERE VertragsartID IN (1,10,13) AND IstQL6 = 1 AND "
                                                                 +"([Status] = 1 OR (NOT Verträge.VertragszeitraumBis IS NULL AND Verträge.VertragszeitraumBis < CURRENT_TIMESTAMP) OR (NOT Verträge.TechDatenGeloeschtDatum IS NULL AND Verträge.TechDatenGeloeschtDatum < CURRENT_TIMESTAMP) OR (NOT [PriletraVerträgeDatenbanken].TechDatenGeloeschtDatum IS NULL AND [PriletraVerträgeDatenbanken].TechDatenGeloeschtDatum < CURRENT_TIMESTAMP)) " +
                                                                 "", Connection).ExecuteReaderAsync()) {
      // All rows are read into the list before the reader and the connection are disposed.
      while (await Reader.ReadAsync()) {
        // Columns map by position: name, database name, server, connection string, customer
        // display name, then the start date and the nullable end date.
        Datenbanken.Add(new KundenStatistikDatenbankDataModel(Reader.GetString(0), Reader.GetString(1), Reader.GetString(2), Reader.GetString(3), 
                                                              Reader.GetString(4), Reader.GetDateTime(5), Reader.IsDBNull(6) ? null : Reader.GetDateTime(6)));
      }
    }
    // Explicit close before returning; the await using then disposes the already closed
    // connection.
    Connection.Close();

    // The order follows the SQL result, which has no ORDER BY.
    return Datenbanken.ToArray();
  }

  /// <summary>
  /// Entry point. The order of steps matters: the database list must be known and probed before
  /// LadeStatistikDaten filters it by IsDeaktivated and reads SnapshotKompatibel. Returns null
  /// whenever cancellation is seen between steps. Exceptions from the CRM query or from
  /// ConnectToAllDb propagate to the caller.
  /// </summary>
  internal static async Task<KundenStatistikDataModel?> LadeStatistik(bool checkOnline, KundenStatistikDataModel? OldStatistik, DateTime StartDatum, LadeState[] LoadStages,
                                                                      Func<string, Task> Progress, CancellationToken CancelationToken) {

    // With a previous snapshot the same database objects are reused, including their probe
    // results, so neither the CRM query nor the reachability test runs again.
    var Datenbanken = OldStatistik?.Datenbanken;
    if (Datenbanken is null) {
      Datenbanken = await LadeDatenbanken(Progress);
      // Cancellation is only checked after the CRM query, which itself runs without the token.
      if (CancelationToken.IsCancellationRequested) {
        return null;
      }

      // Sets IsDeaktivated, SnapshotKompatibel and LetzteAktivität on the database objects in
      // place, and these objects are what the snapshot later stores.
      await PrüfeDatenbanken(Datenbanken, Progress, CancelationToken);
    }
    
    // Reached in both cases, whether the list was reused or freshly loaded.
    if (CancelationToken.IsCancellationRequested) {
      return null;
    }

    // The position cache is only needed for geocoding, so without checkOnline it stays null. Every
    // later use of the cache is reached only when checkOnline is true.
    Dictionary<string, double[]>? Positionscache = checkOnline ? await LadePositionsSpeicher(Progress) : null;
    if (CancelationToken.IsCancellationRequested) {
      return null;
    }
    // Hands over the full database list; the filtering to active databases happens inside.
    return await LadeStatistikDaten(Datenbanken, OldStatistik, StartDatum, Positionscache, Progress, checkOnline, LoadStages, CancelationToken);
  }

    /// <summary>
    /// Runs Aktion once for every database not marked IsDeaktivated, each on its own thread-pool
    /// task with its own SqlConnection, and waits until all tasks finish or the token is cancelled.
    /// With Timeout 0 the connection is opened before Aktion and closed after it. With any other
    /// value, the Connect Timeout in the connection string is replaced and the connection is handed
    /// over unopened, so Aktion must open it itself. A failure in one database does not stop the
    /// others; failures are collected and reported together at the end.
    /// </summary>
    public static async Task ConnectToAllDb(IEnumerable<KundenStatistikDatenbankDataModel> Datenbanken, CancellationToken CancelationToken, Func<KundenStatistikDatenbankDataModel, Microsoft.Data.SqlClient.SqlConnection, Task> Aktion, int Timeout = 0) {
    // Initialised once for the process; later calls reuse the same semaphores.
    if (MaxTaskParallelPerServer == null) {
      MaxTaskParallelPerServer = new Dictionary<string, SemaphoreSlim>();
      foreach (var Server in Datenbanken.Select(d => d.ServerName).Distinct()) {
          // Three concurrent tasks per server.
          MaxTaskParallelPerServer.Add(Server, new SemaphoreSlim(3));
      }
    }
    // Tasks are only collected here; the single wait below covers all of them.
    List<Task> tasks = new List<Task>();
    // Shared by all database tasks, which add to it under a lock.
    List<Exception> Fehler = new List<Exception>();
    // Cancellation only stops scheduling further databases; tasks already started keep running.
    foreach (var Datenbank in Datenbanken) {
      if (CancelationToken.IsCancellationRequested) {
        break;
      }
      // Deactivated databases get no task at all, so Aktion never sees them.
      if (!Datenbank.IsDeaktivated) {
        // Task.Run gets no token, so a scheduled task always runs its body and checks the token
        // itself.
        tasks.Add(Task.Run(async () => {
                             // Waits for a slot without the token, so a queued task still waits
                             // its turn after cancellation and then skips the work in the check
                             // below.
                             await MaxTaskParallelPerServer[Datenbank.ServerName].WaitAsync();

                             try {
                               // Each task works on its own copy of the string, so the database
                               // object is not changed.
                               string connectionstring = Datenbank.Connectionstring;
                               if (Timeout != 0) {
                                 // Example: with Timeout 5, "...;Connect Timeout=30;..." becomes
                                 // "...;Connect Timeout=5;...". A string without that key stays
                                 // unchanged.
                                 connectionstring = ReplaceTimeOutRegEx.Replace(connectionstring, $"Connect Timeout={Timeout}");
                               }

			                         // Checked again after the semaphore wait, which can be long
			                         // when many databases share one server.
			                         if (!CancelationToken.IsCancellationRequested) {
				                       var Connection = new Microsoft.Data.SqlClient.SqlConnection(connectionstring);
				                       try {

					                       // The connection is opened here only in the default
					                       // mode; in Timeout mode Aktion opens it.
					                       if (Timeout == 0) {
						                       // An exception from opening skips Aktion and is
						                       // recorded by the catch below.
						                       await Connection.OpenAsync();
					                       }

					                       // Checked again because opening may take up to the
					                       // connect timeout.
					                       if (!CancelationToken.IsCancellationRequested) {
						                       // Aktion receives the database and its connection;
						                       // whatever it collects goes into collections it
						                       // captured itself.
						                       await Aktion(Datenbank, Connection);
					                       }

					                       // In Timeout mode the connection is not closed here;
					                       // the finally disposes it in both modes.
					                       if (Timeout == 0) {
						                       Connection.Close();
					                       }
				                       } catch (Exception e) {
					                       // Any exception, including those thrown by Aktion, is
					                       // recorded instead of faulting the task. The list is
					                       // shared by all tasks, which is why the lock is needed.
					                       lock (Fehler) {
						                       Fehler.Add(e);
					                       }
				                       } finally {
					                       // Disposed in every case, including after a failed
					                       // open.
					                       await Connection.DisposeAsync();
				                       }
			                         }
                             } finally {
                               // Released in the outer finally, so the slot is freed even when the
                               // work was skipped or failed.
                               MaxTaskParallelPerServer[Datenbank.ServerName].Release();
                             }
                           }));   
        }
      }

      // Skipped when cancellation came during scheduling, so the method then goes straight to the
      // error check.
      if (!CancelationToken.IsCancellationRequested) {
        // Task.Delay(-1, token) never completes on its own and ends only by cancellation. WhenAny
        // therefore returns when all tasks are done or the token fires; in the second case the
        // method returns without waiting for tasks still running.
        await Task.WhenAny(Task.WhenAll(tasks.ToArray()), Task.Delay(-1, CancelationToken));
      }
      // Checked after the wait, so one failed database fails the whole call.
      if (Fehler.Any()) {
        // Only the first recorded exception is kept as the inner exception, and the message
        // carries the count, for example "3 Fehler ..." for three failed databases.
        throw new Exception($"{Fehler.Count} Fehler beim Ausführen der Abfragen auf den Datenbanken", Fehler.First());
      }
    }

  /// <summary>
  /// Tests every database with a five-second connect timeout through ConnectToAllDb, which in this
  /// mode leaves opening the connection to the lambda. For each database it tries up to ten times
  /// to open the connection, find out whether snapshot isolation can be used and read the time of
  /// the last logged activity; the first success ends the attempts. Databases that cannot be found,
  /// hit one of two SQL errors or keep failing are marked IsDeaktivated, and every later
  /// ConnectToAllDb call skips them.
  /// </summary>
  private static async Task PrüfeDatenbanken(IEnumerable<KundenStatistikDatenbankDataModel> Datenbanken, Func<string, Task> Progress, CancellationToken CancelationToken) {
    // Shared counter for the progress text, incremented with Interlocked because the lambdas run
    // concurrently.
    int i = 0;
    // Shown once before any database is tested.
    await Progress("Teste Datenbanken auf Erreichbarkeit...");
    // The argument 5 is passed as Timeout, so ConnectToAllDb writes Connect Timeout=5 into the
    // connection string and does not open the connection itself.
    await ConnectToAllDb(Datenbanken, CancelationToken, async (Datenbank, Connection) => {
                                                          // Ten attempts per database. The counter also serves
                                                          // as the loop flag and is set to 0 on success.
                                                          int timeoutcount = 10;
                                                          // The loop also ends as soon as the database is
                                                          // marked deactivated.
                                                          while (timeoutcount > 0 && !Datenbank.IsDeaktivated) {
                                                            // Cancellation ends the attempts without marking the
                                                            // database.
                                                            if (CancelationToken.IsCancellationRequested) {
                                                              break;
                                                            }
                                                          
                                                            try {
                                                              // Needed on every attempt because the connection
                                                              // arrives unopened and a failed attempt may leave it
                                                              // closed.
                                                              if (Connection.State != System.Data.ConnectionState.Open) {
                                                                await Connection.OpenAsync();
                                                              }

                                                              // Yields 1 only when both snapshot isolation and
                                                              // read-committed snapshot are on for that database
                                                              // name. The result decides whether
                                                              // LadeStatistikDaten prefixes its scripts with SET
                                                              // TRANSACTION ISOLATION LEVEL SNAPSHOT.
                                                              var SnapshotCommand = new Microsoft.Data.SqlClient.SqlCommand( 
                                                                                                                               "SELECT CASE WHEN snapshot_isolation_state_desc = 'ON' AND is_read_committed_snapshot_on = 1 THEN cast(1 as bit) ELSE cast(0 as bit) END from sys.databases where name=@DbName", Connection);
                                                              // The name is passed as a parameter because the
                                                              // query reads the server-wide sys.databases view.
                                                              SnapshotCommand.Parameters.AddWithValue("@DbName", Datenbank.DBName);
                                                              // ExecuteScalarAsync returns null when sys.databases
                                                              // has no row with that name, and the nullable cast
                                                              // keeps that as a missing value.
                                                              bool? snap = (bool?)await SnapshotCommand.ExecuteScalarAsync();
                                                              // No row means the named database does not exist on
                                                              // the server, so it is excluded from all further
                                                              // loading.
                                                              if (!snap.HasValue) {
                                                                Datenbank.IsDeaktivated = true;
                                                              } else {
                                                                Datenbank.SnapshotKompatibel = snap.Value;

                                                                // Latest log date among sessions whose computer
                                                                // domain and Windows user fall outside the excluded
                                                                // internal patterns. MAX over no rows yields DBNull.
                                                                object? r = await new Microsoft.Data.SqlClient.SqlCommand( 
                                                                                                                          "SELECT MAX(Datum) FROM [Common].[Log] JOIN [Common].[LogAp] ON SessionID = LogAp.ID WHERE NOT (ComputerDomain = 'corp.example' OR WindowsUser LIKE 'SELTANIA\\%')"
                                                                                                                          ,Connection).ExecuteScalarAsync();
                                                                // DBNull becomes null; any other value is taken as
                                                                // the time of the last activity.
                                                                Datenbank.LetzteAktivität = r != DBNull.Value ? (DateTime?)r : null; 
                                                              }

                                                              // Counts only successfully probed databases;
                                                              // Datenbanken.Count() is evaluated again for every
                                                              // message.
                                                              await Progress($"Teste Datenbanken auf Erreichbarkeit... (Datenbank {Interlocked.Increment(ref i)}/{Datenbanken.Count()})");
                                                              // Success ends the retry loop.
                                                              timeoutcount = 0;
                                                              // Closed explicitly here; ConnectToAllDb only
                                                              // disposes the connection in this Timeout mode.
                                                              Connection.Close();
                                                            } catch (Microsoft.Data.SqlClient.SqlException e) {
                                                              // These two SQL error numbers mark the database as
                                                              // deactivated at once, which ends the loop through
                                                              // its IsDeaktivated condition. Every other
                                                              // SqlException just uses up an attempt.
                                                              if (e.Number == 4060) {
                                                              Datenbank.IsDeaktivated = true;
                                                              } else if (e.Number == 11001) {
                                                                Datenbank.IsDeaktivated = true;
                                                              }
                                                              // Every SqlException counts as an attempt, including
                                                              // the two that already deactivated the database.
                                                              timeoutcount--;
                                                              // After the tenth failure the database is given up.
                                                              // Exceptions that are not SqlException escape the
                                                              // lambda, are recorded by ConnectToAllDb and make
                                                              // the whole probe throw.
                                                              if (timeoutcount == 0) {
                                                                Datenbank.IsDeaktivated = true;
                                                              }
                                                            }

                                                          }
                                                        }, 5);
  }

  /// <summary>
  /// Reads the geocoding cache from Positionscache.csv in the working directory into a dictionary
  /// keyed by address text. Lines that do not match PositionscachelineRegEx are skipped.
  /// SicherPositionsSpeicher writes the same format back after geocoding.
  /// </summary>
  private static async Task<Dictionary<string, double[]>> LadePositionsSpeicher(Func<string, Task> Progress) {
    // Shown before the file is opened.
    await Progress("Lade Positionscache...");

    // Filled in file order.
    Dictionary<string, double[]> Positionscache = new Dictionary<string, double[]>();
    // Opened for reading while allowing others to write and delete, so other handles to the file
    // are not blocked during the read.
    await using (FileStream stream = new FileStream("Positionscache.csv", FileMode.OpenOrCreate, FileAccess.Read, FileShare.Read | FileShare.Write | FileShare.Delete)) {
      using StreamReader reader = new StreamReader(stream);
      // ReadLineAsync returns null at the end of the file, which ends the loop.
      while (await reader.ReadLineAsync() is { } line) {
        // A line that does not match is ignored rather than failing the load.
        var m = PositionscachelineRegEx.Match(line);
        if (m.Success) {
          // Dictionary.Add throws on a repeated address, so each address may appear only once in
          // the file. A "-null-" entry yields an empty array, which marks an address already
          // looked up without a result. Otherwise the four numbers are latitude, longitude and the
          // flat-map X and Y, parsed with the current culture, just as SicherPositionsSpeicher
          // formats them.
          Positionscache.Add(m.Groups["Adresse"].Value, 
                             m.Groups["leer"].Success ? new double[0] : [double.Parse(m.Groups["Latitude"].Value), double.Parse(m.Groups["Longitude"].Value), 
                                                                       double.Parse(m.Groups["FlatMapX"].Value), double.Parse(m.Groups["FlatMapY"].Value)]);
        }
      }
    }
    
    // Empty when the file has no matching line.
    return Positionscache;
  }

    /// <summary>
    /// Runs HoleAdressen for one database and merges its locations into the list shared by all
    /// database tasks. Rows are read completely into a local list first, so a failure while reading
    /// (which the caller retries) leaves the shared list untouched and a retry adds nothing twice.
    /// A location equal to an existing entry only adds a period to it; a new one is appended and,
    /// with checkOnline, gets a geocoding task.
    /// </summary>
    private static async Task LadeStandorte(string SnapshotPrefix, DateTime StartDatum, long DatenbankIDPrefix, KundenStatistikDatenbankDataModel Datenbank, Microsoft.Data.SqlClient.SqlConnection Connection, List<KundenStatistikStandortDataModel> Standorte, 
                                          Dictionary<string, double[]> Positionscache, bool checkOnline, List<Task<KundenStatistikStandortDataModel>> OnlineChecks, CancellationToken CancelationToken) {
      // Each tuple is a location with the start and optional end of its row.
      var gelesen = new List<(KundenStatistikStandortDataModel neu, DateTime v1, DateTime? v2)>();
      // Commando adds @StartDatum; the reader is disposed at the end of the method, after the
      // merge.
      await using var reader = Commando(SnapshotPrefix + HoleAdressen, Connection, new KeyValuePair<string, object>("@StartDatum", StartDatum)).ExecuteReader();
      while (await reader.ReadAsync()) {
        // On cancellation the rows read so far are still merged below.
        if (CancelationToken.IsCancellationRequested) {
          break;
        }

        // The four address columns and the customer of the database form the location. Columns 4
        // and 5 give the period, with a NULL end kept as null.
        gelesen.Add((new KundenStatistikStandortDataModel(reader.GetString(0), reader.GetString(1), reader.GetString(2), reader.GetString(3), Datenbank.Kunde),
                     reader.GetDateTime(4), reader.IsDBNull(5) ? (DateTime?)null : reader.GetDateTime(5)));
      }

      // Merging starts only after the reader has been drained, and the lock is taken per row.
      foreach (var (neu, v1, v2) in gelesen) {
        // Locations for which IsEmpty returns true are dropped.
        if (!neu.IsEmpty()) {
          // The list is shared by all database tasks. OnlineChecks is also only changed under this
          // lock, which is why both can be plain lists.
          lock (Standorte) {
            // Matches by the model's Equals; an equal entry from an earlier row or another
            // database receives the period instead of a new entry being added.
            var alt = Standorte.FirstOrDefault(f => neu.Equals(f));
            // No equal location yet: the new one is added and becomes the target of the period
            // below.
            if (alt == null) {
              if (checkOnline) {
                // Only newly added locations are geocoded. The task results are used later by
                // EntferneStandorteAnSelberPosition.
                OnlineChecks.Add(Task.Run(async () => await neu.TryGetGeoData(CancelationToken, Positionscache)));
              }

              alt = neu;
              Standorte.Add(neu);
            }

            // Clips the period to the database's active range. The start is the later of the row
            // start and AnschaltDatum. The end is AbschaltDatum when the row has no end or ends at
            // or after it, otherwise the row end. Example with Anschalt day 10 and Abschalt day
            // 50: a row from day 5 with no end becomes day 10 to day 50, and a row from day 20 to
            // day 30 stays as is. With no AbschaltDatum, an open row stays open.
            alt.AddZeitraum(v1 <= Datenbank.AnschaltDatum ? Datenbank.AnschaltDatum : v1, v2 == null || (Datenbank.AbschaltDatum.HasValue && Datenbank.AbschaltDatum.Value <= v2) ? Datenbank.AbschaltDatum : v2);
          }
        }
      }
    }

    /// <summary>
    /// Runs HoleAufträge for one database and adds one TmpAktivZeitraum per result row to the
    /// shared bag. Order and participant IDs are made unique across databases by adding
    /// DatenbankIDPrefix, the database index shifted left by 32 bits. Example: database index 2
    /// gives the prefix 8589934592, so order 15 becomes 8589934607.
    /// </summary>
    private static async Task LadeAufträge(string SnapshotPrefix, DateTime StartDatum, long DatenbankIDPrefix, KundenStatistikDatenbankDataModel Datenbank, Microsoft.Data.SqlClient.SqlConnection Connection, ConcurrentBag<TmpAktivZeitraum> AuftragTnZeiträume, CancellationToken CancelationToken) {
      // Collected locally first, so a failed and retried read adds no partial rows.
      var gelesen = new List<TmpAktivZeitraum>();
      // Same read-then-merge pattern as LadeStandorte.
      await using var reader = Commando(SnapshotPrefix + HoleAufträge, Connection, new KeyValuePair<string, object>("@StartDatum", StartDatum)).ExecuteReader();
      while (await reader.ReadAsync()) {
        if (CancelationToken.IsCancellationRequested) {
          break;
        }

        // NULL flag columns count as false. The column order follows the final SELECT of
        // HoleAufträge.
        gelesen.Add(new TmpAktivZeitraum() { DbName = Datenbank.DBName, DBIndependentAuftragID = DatenbankIDPrefix + reader.GetInt32(0), DBIndependentTnID = DatenbankIDPrefix + reader.GetInt32(1), 
                                                        Bezeichnung = reader.GetString(2), Typ = reader.GetString(3), 
                                                        BamfAktiv = !reader.IsDBNull(4) && reader.GetBoolean(4), EmawAktiv = !reader.IsDBNull(5) && reader.GetBoolean(5), 
                                                        JnwAktiv = !reader.IsDBNull(6) && reader.GetBoolean(6), LbrAktiv = !reader.IsDBNull(7) && reader.GetBoolean(7), 
                                                        AktivVon = reader.GetDateTime(8), AktivBis = reader.GetDateTime(9) });
      }

      // Moved to the bag only after the whole result was read.
      foreach (var z in gelesen) {
        // ConcurrentBag lets the database tasks add rows without a lock.
        AuftragTnZeiträume.Add(z);
      }
    }

    /// <summary>
    /// Runs HoleBenutzer for one database. Each session range, with its OS, .NET and software
    /// version, is recorded on a user object keyed by database name and user abbreviation.
    /// </summary>
    private static async Task LadeBenutzer(string SnapshotPrefix, DateTime StartDatum, long DatenbankIDPrefix, KundenStatistikDatenbankDataModel Datenbank, Microsoft.Data.SqlClient.SqlConnection Connection, ConcurrentDictionary<string, KundenStatistikBenutzerDataModel> BenutzerZeiträume, CancellationToken CancelationToken) {
      var gelesen = new List<(string userkuerzel, DateTime von, DateTime bis, string os, string netfx, string software)>();
      // Same read-then-merge pattern as LadeStandorte, so a retried failure adds no half-read
      // sessions.
      await using var reader = Commando(SnapshotPrefix + HoleBenutzer, Connection, new KeyValuePair<string, object>("@StartDatum", StartDatum)).ExecuteReader();
      while (await reader.ReadAsync()) {
        if (CancelationToken.IsCancellationRequested) {
          break;
        }

        // Columns: abbreviation, start, end, OS version, .NET version and software version.
        // GetString and GetDateTime throw on NULL, so each of them must be non-NULL.
        gelesen.Add((reader.GetString(0), reader.GetDateTime(1), reader.GetDateTime(2), reader.GetString(3), reader.GetString(4), reader.GetString(5)));
      }

      // Merged after the reader is drained.
      foreach (var (userkuerzel, von, bis, os, netfx, software) in gelesen) {
        // Example: database "db1" and abbreviation "ab" give the key "db1:ab".
        var key = Datenbank.DBName + ":" + userkuerzel;
        // A new model is constructed for every row, but GetOrAdd stores only the first one per key
        // and returns the stored one afterwards.
        var Zeitraum = BenutzerZeiträume.GetOrAdd(key, new KundenStatistikBenutzerDataModel( Datenbank.DBName,  userkuerzel ));
        // Adds one period with its version data to the user object.
        Zeitraum.AddZeitraum( von, bis, os, netfx, software);
      }
    }

    /// <summary>
    /// Runs HoleFehler for one database and adds its per-day error counts to the dictionary shared
    /// by all databases.
    /// </summary>
    private static async Task LadeFehler(string SnapshotPrefix, DateTime StartDatum, long DatenbankIDPrefix, KundenStatistikDatenbankDataModel Datenbank, Microsoft.Data.SqlClient.SqlConnection Connection, ConcurrentDictionary<string, KundenStatistikFehlerDataModel> FehlerTage, CancellationToken CancelationToken) {
      var gelesen = new List<(DateTime datum, string art, string? selected, string error, int count)>();
      // Same read-then-merge pattern as the other loaders.
      await using var reader = Commando(SnapshotPrefix + HoleFehler, Connection, new KeyValuePair<string, object>("@StartDatum", StartDatum)).ExecuteReader();
      while (await reader.ReadAsync()) {
        if (CancelationToken.IsCancellationRequested) {
          break;
        }

        // Column order: day, Art, Selected, error text and count.
        var datum = reader.GetDateTime(0);
        var art = reader.GetString(1);
        // Selected is NULL when the error had no usable follow-up message.
        var selected = reader.IsDBNull(2) ? null : reader.GetString(2);
        var error = reader.GetString(3);
        var count = reader.GetInt32(4);
        gelesen.Add((datum, art, selected, error, count));
      }

      // Merged after the reader is drained.
      foreach (var (datum, art, selected, error, count) in gelesen) {
        // The key holds Art, Selected and the error text but neither the day nor the database. The
        // same error on several days or in several databases therefore ends up in one object,
        // which keeps the date of the row that created it. Example: Art "A", no selection and
        // error "E" give the key "A::E".
        var fehlerZw = FehlerTage.GetOrAdd( $"{art}:{selected}:{error}", new KundenStatistikFehlerDataModel(datum, art, selected, error));
        // Counts from several databases accumulate per database name on the shared object.
        fehlerZw.AddAnzahl(Datenbank.DBName, count);
      }
    }

    /// <summary>
    /// Loads the chosen stages from every active database and builds the new snapshot. Phase one
    /// runs all stages per database through ConnectToAllDb, feeding the shared collections. Phase
    /// two runs order grouping and location post-processing on background tasks and waits for both.
    /// Every stage not in LoadStages takes its data and start date from OldStatistik. Returns null
    /// when cancelled at any checkpoint.
    /// </summary>
    private static async Task<KundenStatistikDataModel?> LadeStatistikDaten(KundenStatistikDatenbankDataModel[] Datenbanken, KundenStatistikDataModel? OldStatistik, DateTime StartDatum,
                                                                            Dictionary<string, double[]>? Positionscache, Func<string, Task> Progress, bool checkOnline, LadeState[] LoadStages,
                                                                            CancellationToken CancelationToken) {

    // Geocoding tasks, filled by LadeStandorte or by the re-check of old locations below.
    List<Task<KundenStatistikStandortDataModel>> OnlineChecks = new List<Task<KundenStatistikStandortDataModel>>();
    // Shared between database tasks under its own lock. It is replaced by the old locations when
    // only geocoding is redone.
    List<KundenStatistikStandortDataModel> LoadedStandorte = new List<KundenStatistikStandortDataModel>();
    // These three collections are written concurrently by the database tasks, hence the concurrent
    // types.
    ConcurrentBag<TmpAktivZeitraum> AuftragTnZeiträume = new ConcurrentBag<TmpAktivZeitraum>();
    ConcurrentDictionary<string, KundenStatistikBenutzerDataModel> BenutzerZeiträume = new ConcurrentDictionary<string, KundenStatistikBenutzerDataModel>();
    ConcurrentDictionary<string, KundenStatistikFehlerDataModel> FehlerTage = new ConcurrentDictionary<string, KundenStatistikFehlerDataModel>();

    // Start with the previous dates; each is overwritten with StartDatum as soon as any database
    // runs that stage.
    DateTime? AufträgeStartDate = OldStatistik?.AufträgeStartDate;
    DateTime? BenutzerStartDate = OldStatistik?.BenutzerStartDate;
    DateTime? StandorteStartDate = OldStatistik?.StandorteStartDate; 
    DateTime? FehlerStartDate = OldStatistik?.FehlerStartDate;

    // Skips deactivated databases and those switched off before StartDatum. Example with
    // StartDatum day 100: a database with AbschaltDatum day 90 is skipped, while one with day 100
    // or with none is kept.
    KundenStatistikDatenbankDataModel[] AktDb = Datenbanken.Where(db => !db.IsDeaktivated && (!db.AbschaltDatum.HasValue || db.AbschaltDatum.Value >= StartDatum)).ToArray();

    // Only used in the progress text.
    int DbCount = AktDb.Length;
    int i = 0;

    // With a single stage no database is queried, and the post-processing below works on the
    // previous data.
    if (LoadStages.Length > 1) {
      // Shown once before the per-database progress messages.
      await Progress($"Lade Statistikdaten von Datenbanken...");
      // No Timeout is given, so ConnectToAllDb opens the connection before the lambda runs and
      // closes it afterwards.
      await ConnectToAllDb(AktDb, CancelationToken, async (Datenbank, Connection) => 
      {
        // Uses the index in the full Datenbanken array rather than in AktDb, so a database keeps
        // the same IDs when others are filtered out. The shift leaves the lower 32 bits for the
        // int IDs.
        long DatenbankIDPrefix = ((long)Array.IndexOf(Datenbanken, Datenbank)) << 32;
                                                          // Index into LoadStages of the next stage to run; it
                                                          // is only advanced after a stage succeeded.
                                                          int Ladestatus = 0;
                                                          // Five failures are allowed per database, counted
                                                          // across all its stages together. A failed stage is
                                                          // retried from scratch.
                                                          int timeoutcount = 5;

                                                          // Snapshot isolation is only requested where
                                                          // PrüfeDatenbanken found it enabled.
                                                          string SnapshotPrefix = Datenbank.SnapshotKompatibel ? "SET TRANSACTION ISOLATION LEVEL SNAPSHOT;" : "";
          List<TimeSpan> times = new List<TimeSpan>();
                                                          // Runs until Fertig sets timeoutcount to 0, the
                                                          // retries run out or cancellation is requested.
                                                          while (timeoutcount > 0 && Ladestatus <= LoadStages.Length) {
                                                            // Cancellation ends the loop without counting the
                                                            // database as done.
                                                            if (CancelationToken.IsCancellationRequested) {
                                                              break;
                                                            }

                                                            try {
                                                              // Reopens after a failure; on the first pass
                                                              // ConnectToAllDb has already opened the connection.
                                                              if (Connection.State != System.Data.ConnectionState.Open) {
                                                                await Connection.OpenAsync();
                                                              }
                                                              
                                                              DateTime start;
                                                              // Each stage writes only into its own shared
                                                              // collection, so stages of different databases can
                                                              // interleave.
                                                              switch (LoadStages[Ladestatus]) {
                                                                case LadeState.LadeStandorte:
                                                                  // The captured local is written by every database
                                                                  // task with the same value.
                                                                  StandorteStartDate = StartDatum;
                                                                  start = DateTime.Now;

                                                                  // Positionscache is null here when checkOnline is
                                                                  // false, and LadeStandorte then never uses it.
                                                                  await LadeStandorte(SnapshotPrefix, StartDatum, DatenbankIDPrefix, Datenbank, Connection, LoadedStandorte, Positionscache, checkOnline, OnlineChecks, CancelationToken);

                                                                  times.Add(DateTime.Now - start);
                                                                  break;
                                                                case LadeState.LadeAufträge:
                                                                  AufträgeStartDate = StartDatum;
                                                                  start = DateTime.Now;

                                                                  await LadeAufträge(SnapshotPrefix, StartDatum, DatenbankIDPrefix, Datenbank, Connection, AuftragTnZeiträume, CancelationToken);

                                                                  times.Add(DateTime.Now - start);
                                                                  break;
                                                                case LadeState.LadeBenutzer:
                                                                  BenutzerStartDate = StartDatum;
                                                                  start = DateTime.Now;

                                                                  await LadeBenutzer(SnapshotPrefix, StartDatum, DatenbankIDPrefix, Datenbank, Connection, 
                                                                                                             BenutzerZeiträume, CancelationToken);

                                                                  times.Add(DateTime.Now - start);
                                                                  break;
                                                                case LadeState.LadeFehler:
                                                                  FehlerStartDate = StartDatum;
                                                                  start = DateTime.Now;

                                                                  await LadeFehler(SnapshotPrefix, StartDatum, DatenbankIDPrefix, Datenbank, Connection, FehlerTage, CancelationToken);

                                                                  times.Add(DateTime.Now - start);
                                                                  break;
                                                                case LadeState.Fertig:
                                                                  // Counted only when a database reaches Fertig, so a
                                                                  // database that ran out of retries is missing from
                                                                  // the count.
                                                                  await Progress($"Lade Statistikdaten von Datenbanken... (Datenbank {Interlocked.Increment(ref i)}/{DbCount})");
                                                                  
                                                                  // Ends the loop for this database.
                                                                  timeoutcount = 0;
                                                                  break;
                                                              }

                                                              // Reached only when the stage completed without an
                                                              // exception.
                                                              Ladestatus++;
                                                            } catch (Microsoft.Data.SqlClient.SqlException e) {
                                                              // Only these three error numbers are retried. Any
                                                              // other SqlException is wrapped and escapes, so
                                                              // ConnectToAllDb records it and the whole load
                                                              // throws after the wait; exceptions that are not
                                                              // SqlException escape unwrapped the same way.
                                                              if ((e.Number != -2) && (e.Number != 1205) && (e.Number != 10054)) {
                                                                throw new Exception("Unerwarteter Fehler beim Abrufen der Daten", e);
                                                              }
                                                              // After five retried failures the loop ends quietly,
                                                              // and the remaining stages of this database are
                                                              // skipped.
                                                              timeoutcount--;
                                                            }
                                                          }
                                                        });
    }
    // Checked before any post-processing starts.
    if (CancelationToken.IsCancellationRequested) {
      return null;
    }
    await Progress("Beginne Auswertung der geladenen Daten...");
    // Keeps the old orders unless the order stage ran, in which case the task below replaces them.
    KundenStatistikAuftragDataModel[] Aufträge = OldStatistik?.Aufträge;

    // Collects the post-processing tasks so that order grouping and location handling run in
    // parallel.
    List<Task> WaitFor = new List<Task>();
    if (CancelationToken.IsCancellationRequested) {
      return null;
    }

    if (LoadStages.Contains(LadeState.LadeAufträge)) {
      // Groups all rows by database-independent order ID. The name is the newest non-blank one by
      // AktivBis, then AktivVon; for example, rows named "X" ending day 20 and "Y" ending day 30
      // give "Y", and with no name at all "-unbekannt-" is used. Every row becomes one participant
      // period of that order.
      WaitFor.Add(Task.Run(() => Aufträge = AuftragTnZeiträume.GroupBy(z => z.DBIndependentAuftragID)
                                                              .Select(g => new KundenStatistikAuftragDataModel(
                                                                        g.First().DbName, 
                                                                        g.Key,
                                                                        g.Where(z => !string.IsNullOrWhiteSpace(z.Bezeichnung)).OrderByDescending(z => z.AktivBis).ThenByDescending(z => z.AktivVon).Select(z => z.Bezeichnung).FirstOrDefault() ?? "-unbekannt-",
                                                                        g.Select(z => new KundenStatistikAuftragDataModel.TnAktivZeitraum(z.DBIndependentTnID, z.AktivVon, z.AktivBis, z.Typ, z.BamfAktiv, 
                                                                                  z.EmawAktiv, z.JnwAktiv, z.LbrAktiv)).ToArray()))
                                                              .ToArray()));
    }


    // Location post-processing runs when locations were loaded in this call.
    bool NeedCheckStandorte = LoadStages.Contains(LadeState.LadeStandorte);
    // It also runs when geocoding is wanted now for locations that an earlier snapshot loaded
    // without it. All those old locations are then geocoded and treated like freshly loaded ones.
    if (checkOnline && OldStatistik?.StandorteStartDate != null && !OldStatistik.StandorteOnlineFiltered && !NeedCheckStandorte) {
      foreach (var Standort in OldStatistik.Standorte) {
        // The same Positionscache dictionary is handed to every geocoding task.
        OnlineChecks.Add(Task.Run(async () => await Standort.TryGetGeoData(CancelationToken, Positionscache)));
      }
      // Replaces the empty list with a copy of the old array; the location objects themselves stay
      // shared with the old snapshot.
      LoadedStandorte = OldStatistik.Standorte.ToList();
      NeedCheckStandorte = true;
    }

    if (NeedCheckStandorte) {
      // Runs on a background task in parallel with the order grouping.
      WaitFor.Add(Task.Run(async () => {
                          // Without geocoding tasks, the merging of nearby locations is skipped
                          // and only invalid ones are removed.
                          if (OnlineChecks.Any()) {
                            await WarteAufOnlineChecks(OnlineChecks, Progress, CancelationToken);
                            
                            // Saved even when the wait was cancelled. This is only reached with
                            // checkOnline, so Positionscache is not null here.
                            await SicherPositionsSpeicher(Positionscache, Progress);

                            if (!CancelationToken.IsCancellationRequested) {
                              // Only locations whose geocoding task returned one with a Position
                              // take part. Locations of the same customer closer than 100, as
                              // measured by Position.Distance, are merged.
                              await EntferneStandorteAnSelberPosition(OnlineChecks.Select(t => t.Result).Where(s => s?.Position != null).ToArray()!, 100, LoadedStandorte, Progress, CancelationToken);
                            }
                          }

                          if (!CancelationToken.IsCancellationRequested) {
                            await Progress("Entferne ungültige Standorte...");
                            // Drops every location for which HatGültigkeit returns false.
                            LoadedStandorte.RemoveAll(s => !s.HatGültigkeit());
                          }

                          if (!CancelationToken.IsCancellationRequested) {
                            await Progress("Warte auf letzte Auswertungen...");
                          }
                        }));
    }

    if ((!CancelationToken.IsCancellationRequested) && WaitFor.Any()) {
      // Same wait pattern as in ConnectToAllDb: returns when both background tasks are done or on
      // cancellation.
      await Task.WhenAny(Task.WhenAll(WaitFor.ToArray()), Task.Delay(-1, CancelationToken));
    }

    // With no old snapshot and no order stage the value is still null and is replaced by an empty
    // array.
    Aufträge ??= [];
    // When no location processing happened, the previous locations are reused unchanged.
    KundenStatistikStandortDataModel[] Standorte = NeedCheckStandorte ? LoadedStandorte.ToArray() : OldStatistik?.Standorte ?? [];
    // Users and errors are replaced only when their stage ran in this call.
    KundenStatistikBenutzerDataModel[] Benutzer = LoadStages.Contains(LadeState.LadeBenutzer) ? BenutzerZeiträume.Values.ToArray() : OldStatistik?.Benutzer ?? [];
    KundenStatistikFehlerDataModel[] Fehler = LoadStages.Contains(LadeState.LadeFehler) ? FehlerTage.Values.ToArray() : OldStatistik?.Fehler ?? [];

    // StandorteOnlineFiltered is set to checkOnline; the next call reads it to decide whether the
    // old locations still need geocoding.
    return CancelationToken.IsCancellationRequested ? null : new KundenStatistikDataModel(Datenbanken, LoadStages, Aufträge, AufträgeStartDate, Standorte, StandorteStartDate, checkOnline, Benutzer, BenutzerStartDate, Fehler, FehlerStartDate);
  }

    /// <summary>
    /// Waits for the geocoding tasks one at a time, so the progress text can show how many are
    /// left, for example "Warte auf 3 Online Abfragen..." and then 2 and 1. Task.WhenAny returns a
    /// finished task without rethrowing its exception. Cancellation ends the wait early and leaves
    /// unfinished tasks running.
    /// </summary>
    private static async Task WarteAufOnlineChecks(IEnumerable<Task<KundenStatistikStandortDataModel>> OnlineChecks, Func<string, Task> Progress, CancellationToken CancelationToken) {
    // A copy, so removing finished tasks does not change the caller's list.
    var WaitingFor = OnlineChecks.ToList();
    while (WaitingFor.Any()) {
      await Progress($"Warte auf {WaitingFor.Count} Online Abfragen...");
      // Returns as soon as one task has ended; a task that is already complete is returned at
      // once.
      var task = await Task.WhenAny(WaitingFor);
      WaitingFor.Remove(task);

      if (CancelationToken.IsCancellationRequested) {
        break;
      }
    }
  }

  /// <summary>
  /// Merges locations of the same customer that lie closer than Entfernung into one representative
  /// in StandortListe, moving their periods into it with AddZeiträumeVon. EntfernterStandort maps
  /// every removed location to its current representative and is updated when representatives
  /// change. Example: A–B and B–C are closer than the limit, A–C is not. At A, B is removed and
  /// mapped to A, and B is then skipped. At C, B is already removed and A is not near C, so B
  /// becomes the representative: B is added back, C and A are removed and mapped to B, and B takes
  /// their periods.
  /// </summary>
  private static async Task EntferneStandorteAnSelberPosition(IEnumerable<KundenStatistikStandortDataModel> StandorteMitPosition, uint Entfernung, List<KundenStatistikStandortDataModel> StandortListe,
                                                              Func<string, Task> Progress, CancellationToken CancelationToken) {
    // Counter for the progress text.
    int i = 0;
    // Maps each removed location to the representative that absorbed it.
    var EntfernterStandort = new Dictionary<KundenStatistikStandortDataModel, KundenStatistikStandortDataModel>();
    // Iterates over all located locations, including those removed from StandortListe in earlier
    // iterations.
    foreach (KundenStatistikStandortDataModel Standort in StandorteMitPosition) {
      if (CancelationToken.IsCancellationRequested) {
        break;
      }

      // StandorteMitPosition.Count() is evaluated again for every message.
      await Progress($"Prüfe Standorte... {Interlocked.Increment(ref i)}/{StandorteMitPosition.Count()}");

      // Only locations still in the list act as a centre; removed ones are skipped.
      if (StandortListe.Contains(Standort)) {
        // Neighbours are other locations of the same customer strictly closer than Entfernung,
        // taken from all located ones, including those already removed.
        var NähereStandorte = StandorteMitPosition.Where(s2 => !ReferenceEquals(s2, Standort) && s2.Kunde == Standort.Kunde && Standort.Position.Value.Distance(s2.Position!) < Entfernung).ToArray();
        if (NähereStandorte.Any()) {

          // Starts as the centre but can switch to a neighbour in the second branch.
          var AnzuzeigenderStandort = Standort;
          // The loop stops early on cancellation and leaves the merges done so far in place.
          foreach (var GefundenerStandort in NähereStandorte) {
            if (CancelationToken.IsCancellationRequested) {
              break;
            }

            // The neighbour is still listed, so it is absorbed into the current representative.
            if (StandortListe.Contains(GefundenerStandort)) {
              StandortListe.Remove(GefundenerStandort);

              // Locations merged into this neighbour earlier now point to the representative
              // instead.
              foreach (var s in EntfernterStandort.Where(s => ReferenceEquals(s.Value, GefundenerStandort)).Select(s => s.Key).ToArray()) {
                EntfernterStandort[s] = AnzuzeigenderStandort;
              }
              // Records the absorbed neighbour and its new representative.
              EntfernterStandort.Add(GefundenerStandort, AnzuzeigenderStandort);
              // The periods of the absorbed location move into the representative.
              AnzuzeigenderStandort.AddZeiträumeVon(GefundenerStandort);
            }
            else if (EntfernterStandort.ContainsKey(GefundenerStandort) && !NähereStandorte.Contains(EntfernterStandort[GefundenerStandort])) {
              // AlterStandort is the neighbour's previous representative; BisherigerStandort is
              // this centre's representative so far.
              var AlterStandort = EntfernterStandort[GefundenerStandort];
              var BisherigerStandort = AnzuzeigenderStandort;
              
              AnzuzeigenderStandort = GefundenerStandort;

              // The neighbour returns to the list and the former representative leaves it.
              StandortListe.Add(AnzuzeigenderStandort);
              StandortListe.Remove(BisherigerStandort);
              // The new representative is no longer a removed location.
              EntfernterStandort.Remove(AnzuzeigenderStandort);
              // The former representative is now a removed location that points to the new one.
              EntfernterStandort.Add(BisherigerStandort, AnzuzeigenderStandort);
              // When the neighbour had been merged into this same representative, AlterStandort
              // and BisherigerStandort are one object and are handled only once.
              if (!ReferenceEquals(AlterStandort, BisherigerStandort)) {
                // The neighbour's previous representative is removed as well and points to the new
                // one.
                StandortListe.Remove(AlterStandort);
                EntfernterStandort.Add(AlterStandort, AnzuzeigenderStandort);
              }
              // The new representative collects the periods of both former representatives.
              AnzuzeigenderStandort.AddZeiträumeVon(BisherigerStandort);
              AnzuzeigenderStandort.AddZeiträumeVon(AlterStandort);
              
              // Redirects every entry that pointed to either former representative.
              foreach (var s in EntfernterStandort.Where(s => ReferenceEquals(s.Value, AlterStandort) || ReferenceEquals(s.Value, BisherigerStandort)).Select(s => s.Key).ToArray()) {
                EntfernterStandort[s] = AnzuzeigenderStandort;
              }
            }
          }
        }
      }
    }
  }

  /// <summary>
  /// One HoleAufträge row from one database, kept until all databases are read and the rows are
  /// grouped into KundenStatistikAuftragDataModel objects.
  /// </summary>
  private struct TmpAktivZeitraum {
    /// <summary>
    /// Name of the source database; the first row of a group supplies it to the order model.
    /// </summary>
    public string DbName;
    /// <summary>
    /// Order ID plus DatenbankIDPrefix; this is the grouping key.
    /// </summary>
    public long DBIndependentAuftragID;
    /// <summary>
    /// Participant ID plus the same prefix.
    /// </summary>
    public long DBIndependentTnID;
    /// <summary>
    /// Order display name from this row. It may be blank, in which case the grouping takes a name
    /// from another row.
    /// </summary>
    public string Bezeichnung;
    /// <summary>
    /// Name of the order type.
    /// </summary>
    public string Typ;
    /// <summary>
    /// Start and end of the participant period as returned by the script.
    /// </summary>
    public DateTime AktivVon;
    public DateTime AktivBis;
    /// <summary>
    /// BamfAktiv through LbrAktiv are false when the column was NULL.
    /// </summary>
    public bool BamfAktiv;
    public bool EmawAktiv;
    public bool JnwAktiv;
    public bool LbrAktiv;
  }

  /// <summary>
  /// Parses one cache line as "address; lat; long; x; y" or "address; -null-". The greedy address
  /// group takes everything up to the last separator that still lets the rest match, so an address
  /// containing ';' still parses. Example: "A; 1.5; 2.5; 3; 4" gives Adresse "A" and the four
  /// numbers, and "A; -null-" sets the leer group. Numbers may contain digits, ',', '.' and '-',
  /// which covers doubles formatted with the current culture.
  /// </summary>
  private static readonly System.Text.RegularExpressions.Regex PositionscachelineRegEx = new System.Text.RegularExpressions.Regex("^\\s*(?<Adresse>.+)\\s*;\\s*(?:(?<leer>-null)-|(?:(?<Latitude>[0-9,.-]+)\\s*;\\s*(?<Longitude>[0-9,.-]+)\\s*;\\s*(?<FlatMapX>[0-9,.-]+)\\s*;\\s*(?<FlatMapY>[0-9,.-]+)))\\s*$", System.Text.RegularExpressions.RegexOptions.Compiled);

  /// <summary>
  /// Rewrites Positionscache.csv completely from the dictionary. FileMode.Create truncates the old
  /// file, and FileShare.None blocks other access while writing. Every entry becomes one line in
  /// the format that PositionscachelineRegEx reads back.
  /// </summary>
  private static async Task SicherPositionsSpeicher(Dictionary<string, double[]> Positionscache, Func<string, Task> Progress) {
    // Shown before the file is truncated.
    await Progress("Speicher Positionscache...");

    await using FileStream stream = new FileStream("Positionscache.csv", FileMode.Create, FileAccess.Write, FileShare.None);
    // Disposing the writer flushes the buffered text before the stream is closed.
    await using StreamWriter writer = new StreamWriter(stream);
    // Lines are written in the dictionary's enumeration order.
    foreach (var pos in Positionscache) {
      await writer.WriteAsync(pos.Key);
      await writer.WriteAsync("; ");
      // An empty array, meaning no position, is written as "-null-". Otherwise exactly the first
      // four values are written, formatted with the current culture.
      if (pos.Value.Any()) {
        await writer.WriteAsync(pos.Value[0].ToString());
        await writer.WriteAsync("; ");
        await writer.WriteAsync(pos.Value[1].ToString());
        await writer.WriteAsync("; ");
        await writer.WriteAsync(pos.Value[2].ToString());
        await writer.WriteAsync("; ");
        await writer.WriteLineAsync(pos.Value[3].ToString());
      } else {
        await writer.WriteLineAsync("-null-");
      }
    }
  }

    private static Microsoft.Data.SqlClient.SqlCommand Commando(string Command, Microsoft.Data.SqlClient.SqlConnection Connection, params KeyValuePair<string, object>[] Parameter) {
      Microsoft.Data.SqlClient.SqlCommand r = null;
      r = new Microsoft.Data.SqlClient.SqlCommand(Command, Connection);
      r.CommandTimeout = 18000;
      foreach (var p in Parameter) {
        r.Parameters.AddWithValue(p.Key, p.Value);
      }
      return r;
    }

  /// <summary>
  /// Matches an existing "Connect Timeout=&lt;digits&gt;" that is followed by ';' or the end of the
  /// string; the lookahead leaves the ';' in place. The match is case-sensitive, so other spellings
  /// of the key are not replaced.
  /// </summary>
  private static Regex ReplaceTimeOutRegEx = new Regex("Connect Timeout=[0-9]+(?=;|$)", RegexOptions.Compiled);

  private static string HoleAdressen = @"
BEGIN TRANSACTION

SET ROWCOUNT 0 
SET TEXTSIZE 2147483647 
SET NOCOUNT ON 
SET CONCAT_NULL_YIELDS_NULL ON 
SET ARITHABORT ON 
SET QUERY_GOVERNOR_COST_LIMIT 0 
SET DEADLOCK_PRIORITY LOW 
SET ANSI_NULLS ON 
SET ANSI_NULL_DFLT_ON ON 
SET ANSI_PADDING ON 
SET ANSI_WARNINGS ON 
SET CURSOR_CLOSE_ON_COMMIT OFF 
SET IMPLICIT_TRANSACTIONS OFF 
SET QUOTED_IDENTIFIER ON
SET NOEXEC, PARSEONLY, FMTONLY OFF

  IF EXISTS (SELECT 1 FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_SCHEMA = 'Common' AND TABLE_NAME = 'LogChanges') 
    WITH Adressen AS (SELECT X.d.value('@ID', 'int') as ID, X.d.value('@AnschriftOrt', 'nvarchar(max)') as AnschriftOrt, X.d.value('@AnschriftPlz', 'nvarchar(max)') as AnschriftPlz, 
    		       X.d.value('@AnschriftStrasse', 'nvarchar(max)') as AnschriftStrasse, X.d.value('@AnschriftHausNr', 'nvarchar(max)') as AnschriftHausNr, 
    		       X.d.value('@GueltigkeitVon', 'datetime') as GueltigkeitVon, X.d.value('@GueltigkeitBis', 'datetime') as GueltigkeitBis, 
    		       X.d.value('@TechDatenErstelltDatum', 'datetime') as TechDatenErstelltDatum, X.d.value('@TechDatenGeloeschtDatum', 'datetime') as TechDatenGeloeschtDatum, CHG_DATE
    			  FROM [Common].[LogChanges] CROSS APPLY XML_RECSET.nodes('/R/D') As X(d)
    			  WHERE OBJECT_NAME = 'AdressenBase' AND CHG_DATE > @StartDatum AND (X.d.value('@TechDatenGeloescht', 'bit') = 0 OR (NOT X.d.value('@TechDatenGeloeschtDatum', 'datetime') IS NULL AND X.d.value('@TechDatenGeloeschtDatum', 'datetime') > @StartDatum)) AND (X.d.value('@GueltigkeitBis', 'datetime') IS NULL OR X.d.value('@GueltigkeitBis', 'datetime') >= @StartDatum)
    			  UNION ALL
    			  SELECT ID, AnschriftOrt, AnschriftPlz, AnschriftStrasse, AnschriftHausNr, GueltigkeitVon, GueltigkeitBis, TechDatenErstelltDatum, TechDatenGeloeschtDatum, NULL
    			  FROM QBASE.AdressenBase
                      WHERE (TechDatenGeloescht = 0 OR (NOT TechDatenGeloeschtDatum IS NULL AND TechDatenGeloeschtDatum > @StartDatum)) AND (GueltigkeitBis IS NULL OR GueltigkeitBis >= @StartDatum)),
    	  FirmenAdr AS (SELECT X.d.value('@ID', 'int') as ID, X.d.value('@FirmaID', 'int') as FirmaID
    				  FROM [Common].[LogChanges] CROSS APPLY XML_RECSET.nodes('/R/D') As X(d)
    				  WHERE OBJECT_NAME = 'FirmenAdressen' AND CHG_DATE > @StartDatum
    				  UNION ALL
    				  SELECT ID, FirmaID
    				  FROM QBASE.FirmenAdressen)
    SELECT DISTINCT ISNULL(AnschriftOrt, '') as AnschriftOrt, ISNULL(AnschriftPlz, '') as AnschriftPlz, ISNULL(AnschriftStrasse, '') as AnschriftStrasse, ISNULL(AnschriftHausNr, '') as AnschriftHausNr, 
    			CASE WHEN AdressenBase.GueltigkeitVon IS NULL OR (NOT AdressenBase.TechDatenErstelltDatum IS NULL AND AdressenBase.TechDatenErstelltDatum > AdressenBase.GueltigkeitVon) THEN AdressenBase.TechDatenErstelltDatum ELSE AdressenBase.GueltigkeitVon END AS Von, 
    			(SELECT MIN(x) FROM (SELECT FirmenBase.TechDatenGeloeschtDatum UNION ALL SELECT AdressenBase.TechDatenGeloeschtDatum UNION ALL SELECT CHG_DATE UNION ALL SELECT GueltigkeitBis) as _(x) WHERE NOT x IS NULL) as Bis
    FROM QBASE.Mandanten
    JOIN QBASE.FirmenBase ON Mandanten.ID = FirmenBase.ID 
    JOIN FirmenAdr as FirmenAdressen ON FirmenAdressen.FirmaId = FirmenBase.ID
    JOIN Adressen as AdressenBase ON FirmenAdressen.ID = AdressenBase.ID
    WHERE LTRIM(ISNULL(AnschriftOrt, '') + ISNULL(AnschriftPlz, '') + ISNULL(AnschriftStrasse, '') + ISNULL(AnschriftHausNr, '')) COLLATE SQL_Latin1_General_CP1_CI_AS <> '' AND
          (FirmenBase.TechDatenGeloescht = 0 OR (NOT FirmenBase.TechDatenGeloeschtDatum IS NULL AND FirmenBase.TechDatenGeloeschtDatum > @StartDatum))
  ELSE
    SELECT DISTINCT ISNULL(AnschriftOrt, '') as AnschriftOrt, ISNULL(AnschriftPlz, '') as AnschriftPlz, ISNULL(AnschriftStrasse, '') as AnschriftStrasse, ISNULL(AnschriftHausNr, '') as AnschriftHausNr, 
    			CASE WHEN AdressenBase.GueltigkeitVon IS NULL OR (NOT AdressenBase.TechDatenErstelltDatum IS NULL AND AdressenBase.TechDatenErstelltDatum > AdressenBase.GueltigkeitVon) THEN AdressenBase.TechDatenErstelltDatum ELSE AdressenBase.GueltigkeitVon END AS Von, 
    			(SELECT MIN(x) FROM (SELECT FirmenBase.TechDatenGeloeschtDatum UNION ALL SELECT AdressenBase.TechDatenGeloeschtDatum UNION ALL SELECT GueltigkeitBis) as _(x) WHERE NOT x IS NULL) as Bis
    FROM QBASE.Mandanten
    JOIN QBASE.FirmenBase ON Mandanten.ID = FirmenBase.ID 
    JOIN QBASE.FirmenAdressen as FirmenAdressen ON FirmenAdressen.FirmaId = FirmenBase.ID
    JOIN QBASE.AdressenBase as AdressenBase ON FirmenAdressen.ID = AdressenBase.ID
    WHERE LTRIM(ISNULL(AnschriftOrt, '') + ISNULL(AnschriftPlz, '') + ISNULL(AnschriftStrasse, '') + ISNULL(AnschriftHausNr, '')) COLLATE SQL_Latin1_General_CP1_CI_AS <> '' AND
          (FirmenBase.TechDatenGeloescht = 0 OR (NOT FirmenBase.TechDatenGeloeschtDatum IS NULL AND FirmenBase.TechDatenGeloeschtDatum > @StartDatum)) AND
          (AdressenBase.TechDatenGeloescht = 0 OR (NOT AdressenBase.TechDatenGeloeschtDatum IS NULL AND AdressenBase.TechDatenGeloeschtDatum > @StartDatum)) AND (AdressenBase.GueltigkeitBis IS NULL OR AdressenBase.GueltigkeitBis >= @StartDatum)
ROLLBACK TRANSACTION";

  private static string HoleAufträge = @"
BEGIN TRANSACTION
DECLARE @LastDelTime date
SET @LastDelTime = DATEADD(dd, -ISNULL((SELECT TOP(1) CAST(Value as int) FROM Common.Config WHERE Name = 'DeleteAfter' AND MandantID IS NULL AND UserID IS NULL), 90), DATEFROMPARTS(YEAR(GETDATE()), MONTH(GETDATE()), DAY(GETDATE())));

SET ROWCOUNT 0 
SET TEXTSIZE 2147483647 
SET NOCOUNT ON 
SET CONCAT_NULL_YIELDS_NULL ON 
SET ARITHABORT ON 
SET QUERY_GOVERNOR_COST_LIMIT 0 
SET DEADLOCK_PRIORITY LOW 
SET ANSI_NULLS ON 
SET ANSI_NULL_DFLT_ON ON 
SET ANSI_PADDING ON 
SET ANSI_WARNINGS ON 
SET CURSOR_CLOSE_ON_COMMIT OFF 
SET IMPLICIT_TRANSACTIONS OFF 
SET QUOTED_IDENTIFIER ON
SET NOEXEC, PARSEONLY, FMTONLY OFF

DECLARE @LeistungenTable TABLE ( TvID int NOT NULL, Übertragen int ); 
DECLARE @VerlaufBaseTable TABLE ( AuftragID int NOT NULL, TeilnehmerID int NOT NULL, TvID int NOT NULL, Von date, Bis date, EmawAktiv int ); 
DECLARE @VerlaufEmawJnwTable TABLE ( ID int NOT NULL, EmawAktiv int, JnwAktiv int, Von date, Bis date ); 
DECLARE @VerlaufIDTable TABLE ( ID int NOT NULL, AuftragID int NOT NULL, TeilnehmerID int NOT NULL ); 
DECLARE @VerlaufWithIDTable TABLE ( ID int NOT NULL, TvID int NOT NULL, Von date, Bis date, EmawAktiv int ); 
DECLARE @VerlaufLbrTable TABLE ( ID int NOT NULL, LbrLeistung int, Von date, Bis date ); 
DECLARE @VerlaufEmawTable TABLE ( ID int NOT NULL, Von date, Bis date ); 
DECLARE @VerlaufJnwTable TABLE ( ID int NOT NULL, Von date, Bis date ); 
DECLARE @VerlaufTable TABLE ( ID int NOT NULL, EmawAktiv int, JnwAktiv int, LbrLeistung int, Von date, Bis date ); 
DECLARE @PersonBaseTable TABLE ( ID int NOT NULL, HatBamfAz int, Von date, Bis date ); 
DECLARE @PersonenTable TABLE ( AuftragID int NOT NULL, TeilnehmerID int NOT NULL, HatBamfAz int , EmawAktiv int, JnwAktiv int, LbrLeistung int, Von date, Bis date);
DECLARE @VerlaufIDsTable TABLE ( AuftragID int NOT NULL, TeilnehmerID int NOT NULL, EmawAktiv int, JnwAktiv int, LbrLeistung int, Von date, Bis date ); 
DECLARE @VerlaufAktivTable TABLE ( ID int NOT NULL, Von date, Bis date ); 

IF EXISTS (SELECT 1 FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_SCHEMA = 'Common' AND TABLE_NAME = 'LogChanges') 
BEGIN
	-- NULL/0 - keine LBR-Leistung, 1 - LBR-Leistung (keine erfolgreiche Übermittlung), 2 - LBR-Leistung (mind. 1x erfolgreich gesendet)
	INSERT INTO @LeistungenTable
	SELECT TeilnahmeverlaufID, 2 FROM [ZALLELIO].[Leistungen] WHERE NOT LbrÜbermittlungStatus IS NULL AND LbrÜbermittlungStatus = 2
	UNION 
	SELECT X.d.value('@TeilnahmeverlaufID', 'int'), 2
	FROM [Common].[LogChanges] CROSS APPLY XML_RECSET.nodes('/R/D[@LbrÜbermittlungStatus = 2]') As X(d)
	WHERE OBJECT_NAME = 'Leistungen';

	WITH Verläufe AS (SELECT ID, AuftragID, TeilnehmerID
					  FROM QBASE.Teilnahmeverlauf
					  LEFT OUTER JOIN @LeistungenTable
					  ON TvID = ID
					  WHERE Teilnahmeverlauf.TechDatenGeloescht = 0)
	INSERT INTO @LeistungenTable
	SELECT TeilnahmeverlaufID, 1
	FROM [ZALLELIO].[Leistungen]
	JOIN Verläufe as Teilnahmeverlauf
	ON Teilnahmeverlauf.ID = TeilnahmeverlaufID
	JOIN QBASE.Auftraege
	ON Teilnahmeverlauf.AuftragID = Auftraege.ID
	JOIN QBASE.FirmenBase
	ON Auftraege.MandantenID = FirmenBase.ID
	JOIN QBASE.PersonenBase
	ON Teilnahmeverlauf.TeilnehmerID = PersonenBase.ID
	WHERE (LbrÜbermittlungStatus IS NULL OR LbrÜbermittlungStatus IN (1,4)) AND NOT LbrCode IS NULL AND LTRIM(LbrCode) <> '' AND NOT LbrArt IS NULL AND LTRIM(LbrArt) <> '' AND Not LbrDauer IS NULL AND Not LbrAnzahl IS NULL AND NOT LbrAnzahl = 0 AND Leistungen.TechDatenGeloescht = 0 AND Auftraege.TechDatenGeloescht = 0 AND PersonenBase.TechDatenGeloescht = 0 AND FirmenBase.TechDatenGeloescht = 0

	DECLARE @EmawTable TABLE ( TvID int NOT NULL ); 
	INSERT INTO @EmawTable
	SELECT RegistrierungID FROM [EMAW].[TeilnehmerEmawDaten] WHERE NOT KundendatenCoSachID IS NULL
	UNION
	SELECT X.d.value('@RegistrierungID', 'int') FROM [Common].[LogChanges] CROSS APPLY XML_RECSET.nodes('/R/D[@KundendatenCoSachID]') As X(d) WHERE OBJECT_NAME = 'TeilnehmerEmawDaten'

	DECLARE @JnwTable TABLE ( TvID int NOT NULL, Von datetime, Bis datetime ); 
	INSERT INTO @JnwTable
	SELECT ID, MIN(Von) as Von, MAX(Bis) as Bis
	FROM (SELECT ID, Von, Bis, SUM(CASE WHEN Von <= Max_Bis THEN 0 ELSE 1 END) OVER (PARTITION BY ID ORDER BY Von, Bis ROWS UNBOUNDED PRECEDING) as CombineGroup
		  FROM (SELECT ID, CAST(Von as date) as Von, CAST(Bis as date) as Bis, MAX(Bis) OVER (PARTITION BY ID ORDER BY Von, Bis ROWS BETWEEN UNBOUNDED PRECEDING AND 1 PRECEDING) as Max_Bis
				FROM (SELECT ID, LAG(CHG_DATE) OVER (PARTITION BY ID ORDER BY CHG_DATE) as Von, CHG_DATE as Bis, JnwAktiv, OnlineStatus
					  FROM (SELECT TeilnahmeverlaufID as ID, JnwAktiv, ISNULL(OnlineStatus, 0) as OnlineStatus, CURRENT_TIMESTAMP as CHG_DATE FROM [JNW].[Jobnetzwerk] 
							UNION ALL
							SELECT X.d.value('@TeilnahmeverlaufID', 'int'), X.d.value('@JnwAktiv', 'bit'), ISNULL(X.d.value('@OnlineStatus', 'bit'), 0), CHG_DATE FROM [Common].[LogChanges] CROSS APPLY XML_RECSET.nodes('/R/D') As X(d) WHERE OBJECT_NAME = 'Jobnetzwerk'
						 ) as _) as _
				WHERE JnwAktiv = 1 AND OnlineStatus = 1
		 ) as _) as _
	GROUP BY ID, CombineGroup;

	INSERT INTO @VerlaufBaseTable
	SELECT AuftragID, TeilnehmerID, ID as TvID, CAST(Von as date) as Von, CAST(Bis as date) as Bis, CAST(EmawAktiv as int) as EmawAktiv
	FROM (SELECT AuftragID, TeilnehmerID, ID, ISNULL(LAG(CHG_DATE) OVER(PARTITION BY ID ORDER BY CHG_DATE), StatusSeit) as Von, 
				 CASE WHEN TechDatenGeloescht = 1 THEN TechDatenGeloeschtDatum ELSE CHG_DATE END As Bis,
				 CASE WHEN TechDatenGeloescht = 0 AND [Status] = 0 THEN CAST(1 as bit) ELSE CAST(0 as bit) END as TnAktiv, EmawAktiv
		  FROM (SELECT X.d.value('@AuftragID', 'int') as AuftragID, X.d.value('@TeilnehmerID', 'int') as TeilnehmerID, X.d.value('@ID', 'int') as ID, 
					   X.d.value('@StatusSeit', 'datetime') as StatusSeit, X.d.value('@TechDatenGeloeschtDatum', 'datetime') as TechDatenGeloeschtDatum,
					   CHG_DATE, X.d.value('@Status', 'int') as [Status], X.d.value('@TechDatenGeloescht', 'bit') as TechDatenGeloescht, 
					   X.d.value('@EmawAktiv', 'bit') as EmawAktiv
				FROM [Common].[LogChanges] CROSS APPLY XML_RECSET.nodes('/R/D[@AuftragID and @TeilnehmerID]') As X(d)
				WHERE OBJECT_NAME = 'Teilnahmeverlauf' AND CHG_DATE > @StartDatum
				UNION ALL
				SELECT AuftragID, TeilnehmerID, ID, StatusSeit, TechDatenGeloeschtDatum, CURRENT_TIMESTAMP as CHG_DATE, [Status], TechDatenGeloescht, EmawAktiv
				FROM [QBASE].[Teilnahmeverlauf]
				WHERE NOT AuftragID IS NULL AND NOT TeilnehmerID IS NULL) as _
			WHERE TechDatenGeloescht = 0 OR (NOT TechDatenGeloeschtDatum IS NULL AND TechDatenGeloeschtDatum >= @LastDelTime AND TechDatenGeloeschtDatum > @StartDatum)) as _
	WHERE TnAktiv = 1 AND Von <= Bis

	INSERT INTO @VerlaufIDTable
	SELECT ROW_NUMBER() OVER (ORDER BY AuftragID, TeilnehmerID) as ID, AuftragID, TeilnehmerID
	FROM @VerlaufBaseTable
	GROUP BY AuftragID, TeilnehmerID;

	INSERT INTO @VerlaufWithIDTable
	SELECT ID, TvID, Von, Bis, EmawAktiv
	FROM @VerlaufBaseTable as verlaeufe
	JOIN @VerlaufIDTable as verlaufe_id
	ON verlaeufe.AuftragID = verlaufe_id.AuftragID AND verlaeufe.TeilnehmerID = verlaufe_id.TeilnehmerID;

	INSERT INTO @VerlaufEmawTable
	SELECT ID, MIN(Von) as Von, MAX(Bis) as Bis
	FROM (SELECT ID, Von, Bis, SUM(CASE WHEN Von <= Max_Bis THEN 0 ELSE 1 END) OVER (PARTITION BY ID ORDER BY Von, Bis ROWS UNBOUNDED PRECEDING) as CombineGroup
			FROM (SELECT ID, Von, Bis, MAX(Bis) OVER (PARTITION BY ID ORDER BY Von, Bis ROWS BETWEEN UNBOUNDED PRECEDING AND 1 PRECEDING) as Max_Bis
				FROM @VerlaufWithIDTable as verlaufe_with_id
				JOIN @EmawTable as emaw
				ON verlaufe_with_id.TvID = emaw.TvID
				WHERE EmawAktiv = 1) as _) as _
	GROUP BY ID, CombineGroup;

	INSERT INTO @VerlaufJnwTable
	SELECT ID, MIN(Von) as Von, MAX(Bis) as Bis
	FROM (SELECT ID, Von, Bis, SUM(CASE WHEN Von <= Max_Bis THEN 0 ELSE 1 END) OVER (PARTITION BY ID ORDER BY Von, Bis ROWS UNBOUNDED PRECEDING) as CombineGroup
			FROM (SELECT ID, Von, Bis, MAX(Bis) OVER (PARTITION BY ID ORDER BY Von, Bis ROWS BETWEEN UNBOUNDED PRECEDING AND 1 PRECEDING) as Max_Bis
				  FROM (SELECT ID, CASE WHEN jnw.Von IS NULL OR verlaufe_with_id.Von > jnw.Von THEN verlaufe_with_id.Von ELSE jnw.Von END as Von, CASE WHEN verlaufe_with_id.Bis < jnw.Bis THEN verlaufe_with_id.Bis ELSE jnw.Bis END as Bis
						FROM @VerlaufWithIDTable as verlaufe_with_id
						JOIN @JnwTable as jnw
						ON verlaufe_with_id.TvID = jnw.TvID AND verlaufe_with_id.Von <= jnw.Bis AND (jnw.Von IS NULL OR verlaufe_with_id.Bis >= jnw.Von)) as _) as _) as _
	GROUP BY ID, CombineGroup;
	
	WITH verlaeufe_emaw_NULL as (SELECT *, 0 as IsEnd FROM @VerlaufEmawTable UNION SELECT ID, NULL, NULL, 1 as IsEnd FROM @VerlaufEmawTable GROUP BY ID),
		 verlaeufe_jnw_NULL as (SELECT *, 0 as IsEnd FROM @VerlaufJnwTable UNION SELECT ID, NULL, NULL, 1 as IsEnd FROM @VerlaufJnwTable GROUP BY ID),
		 verlaeufe_emaw_jnw as (SELECT verlaeufe_emaw.ID, 1 as EmawAktiv, 0 as JnwAktiv,
									   ISNULL(DATEADD(dd, 1, LAG(verlaeufe_jnw.Bis) OVER (PARTITION BY verlaeufe_emaw.ID, verlaeufe_emaw.Von ORDER BY ISNULL(verlaeufe_jnw.Von, verlaeufe_emaw.Bis), verlaeufe_jnw.Von DESC)), verlaeufe_emaw.Von) as Von,
									   CASE WHEN ISNULL(verlaeufe_jnw.IsEnd, 1) = 1 THEN verlaeufe_emaw.Bis ELSE DATEADD(dd, -1, verlaeufe_jnw.Von) END as Bis
								FROM @VerlaufEmawTable as verlaeufe_emaw
								LEFT OUTER JOIN verlaeufe_jnw_NULL as verlaeufe_jnw
								ON verlaeufe_emaw.ID = verlaeufe_jnw.ID AND (verlaeufe_jnw.IsEnd = 1 OR (verlaeufe_emaw.Von <= verlaeufe_jnw.Bis AND verlaeufe_jnw.Von <= verlaeufe_emaw.Bis))
								UNION ALL
								SELECT verlaeufe_jnw.ID, 0 as EmawAktiv, 1 as JnwAktiv,
									   ISNULL(DATEADD(dd, 1, LAG(verlaeufe_emaw.Bis) OVER (PARTITION BY verlaeufe_jnw.ID, verlaeufe_jnw.Von ORDER BY ISNULL(verlaeufe_emaw.Von, verlaeufe_jnw.Bis), verlaeufe_emaw.Von DESC)), verlaeufe_jnw.Von) as Von,
									   CASE WHEN ISNULL(verlaeufe_emaw.IsEnd, 1) = 1 THEN verlaeufe_jnw.Bis ELSE DATEADD(dd, -1, verlaeufe_emaw.Von) END as Bis
								FROM @VerlaufJnwTable as verlaeufe_jnw
								LEFT OUTER JOIN verlaeufe_emaw_NULL as verlaeufe_emaw
								ON verlaeufe_jnw.ID = verlaeufe_emaw.ID AND (verlaeufe_emaw.IsEnd = 1 OR (verlaeufe_jnw.Von <= verlaeufe_emaw.Bis AND verlaeufe_emaw.Von <= verlaeufe_jnw.Bis))
								UNION ALL
								SELECT verlaeufe_jnw.ID, 1 as EmawAktiv, 1 as JnwAktiv,
									   CASE WHEN verlaeufe_emaw.Von > verlaeufe_jnw.Von THEN verlaeufe_emaw.Von ELSE verlaeufe_jnw.Von END as Von,
									   CASE WHEN verlaeufe_emaw.Bis < verlaeufe_jnw.Bis THEN verlaeufe_emaw.Bis ELSE verlaeufe_jnw.Bis END as Bis
								FROM @VerlaufEmawTable as verlaeufe_emaw
								JOIN @VerlaufJnwTable as verlaeufe_jnw
								ON verlaeufe_jnw.ID = verlaeufe_emaw.ID AND verlaeufe_jnw.Von <= verlaeufe_emaw.Bis AND verlaeufe_emaw.Von <= verlaeufe_jnw.Bis)
	INSERT INTO @VerlaufEmawJnwTable
	SELECT * FROM verlaeufe_emaw_jnw WHERE Von <= Bis;

	WITH verlaeufe_lbr1 as (SELECT ID, MIN(Von) as Von, MAX(Bis) as Bis
							FROM (SELECT ID, Von, Bis, SUM(CASE WHEN Von <= Max_Bis THEN 0 ELSE 1 END) OVER (PARTITION BY ID ORDER BY Von, Bis ROWS UNBOUNDED PRECEDING) as CombineGroup
								  FROM (SELECT ID, Von, Bis, MAX(Bis) OVER (PARTITION BY ID ORDER BY Von, Bis ROWS BETWEEN UNBOUNDED PRECEDING AND 1 PRECEDING) as Max_Bis
										FROM @VerlaufWithIDTable as verlaufe_with_id
										JOIN @LeistungenTable as Leistung
										ON verlaufe_with_id.TvID = Leistung.TvID
										WHERE Leistung.Übertragen = 1) as _) as _
							 GROUP BY ID, CombineGroup),
		 verlaeufe_lbr2 as (SELECT ID, MIN(Von) as Von, MAX(Bis) as Bis
							FROM (SELECT ID, Von, Bis, SUM(CASE WHEN Von <= Max_Bis THEN 0 ELSE 1 END) OVER (PARTITION BY ID ORDER BY Von, Bis ROWS UNBOUNDED PRECEDING) as CombineGroup
								  FROM (SELECT ID, Von, Bis, MAX(Bis) OVER (PARTITION BY ID ORDER BY Von, Bis ROWS BETWEEN UNBOUNDED PRECEDING AND 1 PRECEDING) as Max_Bis
										FROM @VerlaufWithIDTable as verlaufe_with_id
										JOIN @LeistungenTable as Leistung
										ON verlaufe_with_id.TvID = Leistung.TvID
										WHERE Leistung.Übertragen = 2) as _) as _
							 GROUP BY ID, CombineGroup),
		 verlaeufe_lbr2_NULL as (SELECT *, 0 as IsEnd FROM verlaeufe_lbr2 UNION SELECT ID, NULL, NULL, 1 as IsEnd FROM verlaeufe_lbr2 GROUP BY ID),
		 verlaeufe_lbr as (SELECT verlaeufe_lbr1.ID, 1 as LbrLeistung,
									   ISNULL(DATEADD(dd, 1, LAG(verlaeufe_lbr2.Bis) OVER (PARTITION BY verlaeufe_lbr1.ID, verlaeufe_lbr1.Von ORDER BY ISNULL(verlaeufe_lbr2.Von, verlaeufe_lbr1.Bis), verlaeufe_lbr2.Von DESC)), verlaeufe_lbr1.Von) as Von,
									   CASE WHEN ISNULL(verlaeufe_lbr2.IsEnd, 1) = 1 THEN verlaeufe_lbr1.Bis ELSE DATEADD(dd, -1, verlaeufe_lbr2.Von) END as Bis
							FROM verlaeufe_lbr1
							LEFT OUTER JOIN verlaeufe_lbr2_NULL as verlaeufe_lbr2
							ON verlaeufe_lbr1.ID = verlaeufe_lbr2.ID AND (verlaeufe_lbr2.IsEnd = 1 OR (verlaeufe_lbr1.Von <= verlaeufe_lbr2.Bis AND verlaeufe_lbr2.Von <= verlaeufe_lbr1.Bis))
							UNION ALL
							SELECT verlaeufe_lbr2.ID, 2 as LbrLeistung, Von, Bis
							FROM verlaeufe_lbr2)					   
	INSERT INTO @VerlaufLbrTable
	SELECT ID, MAX(LbrLeistung), Von, Bis FROM verlaeufe_lbr WHERE Von <= Bis
	GROUP BY ID, Von, Bis;

	WITH verlaeufe_emaw_jnw_NULL as (SELECT *, 0 as IsEnd FROM @VerlaufEmawJnwTable UNION SELECT ID, 0, 0, NULL, NULL, 1 as IsEnd FROM @VerlaufEmawJnwTable GROUP BY ID),
		 verlaeufe_lbr_NULL as (SELECT *, 0 as IsEnd FROM @VerlaufLbrTable UNION SELECT ID, 0, NULL, NULL, 1 as IsEnd FROM @VerlaufLbrTable GROUP BY ID),
		 verlaeufe_emaw_jnw_lbr as (SELECT verlaeufe_emaw_jnw.ID, EmawAktiv, JnwAktiv, 0 as LbrLeistung,
										   ISNULL(DATEADD(dd, 1, LAG(verlaeufe_lbr.Bis) OVER (PARTITION BY verlaeufe_emaw_jnw.ID, verlaeufe_emaw_jnw.Von ORDER BY ISNULL(verlaeufe_lbr.Von, verlaeufe_emaw_jnw.Bis), verlaeufe_lbr.Von DESC)), verlaeufe_emaw_jnw.Von) as Von,
										   CASE WHEN ISNULL(verlaeufe_lbr.IsEnd, 1) = 1 THEN verlaeufe_emaw_jnw.Bis ELSE DATEADD(dd, -1, verlaeufe_lbr.Von) END as Bis
									FROM @VerlaufEmawJnwTable as verlaeufe_emaw_jnw
									LEFT OUTER JOIN verlaeufe_lbr_NULL as verlaeufe_lbr
									ON verlaeufe_emaw_jnw.ID = verlaeufe_lbr.ID AND (verlaeufe_lbr.IsEnd = 1 OR (verlaeufe_emaw_jnw.Von <= verlaeufe_lbr.Bis AND verlaeufe_lbr.Von <= verlaeufe_emaw_jnw.Bis))
									UNION ALL
									SELECT verlaeufe_lbr.ID, 0 as EmawAktiv, 0 as JnwAktiv, LbrLeistung,
										   ISNULL(DATEADD(dd, 1, LAG(verlaeufe_emaw_jnw.Bis) OVER (PARTITION BY verlaeufe_lbr.ID, verlaeufe_lbr.Von ORDER BY ISNULL(verlaeufe_emaw_jnw.Von, verlaeufe_lbr.Bis), verlaeufe_emaw_jnw.Von DESC)), verlaeufe_lbr.Von) as Von,
										   CASE WHEN ISNULL(verlaeufe_emaw_jnw.IsEnd, 1) = 1 THEN verlaeufe_lbr.Bis ELSE DATEADD(dd, -1, verlaeufe_emaw_jnw.Von) END as Bis
									FROM @VerlaufLbrTable as verlaeufe_lbr
									LEFT OUTER JOIN verlaeufe_emaw_jnw_NULL as verlaeufe_emaw_jnw
									ON verlaeufe_lbr.ID = verlaeufe_emaw_jnw.ID AND (verlaeufe_emaw_jnw.IsEnd = 1 OR (verlaeufe_lbr.Von <= verlaeufe_emaw_jnw.Bis AND verlaeufe_emaw_jnw.Von <= verlaeufe_lbr.Bis))
									UNION ALL
									SELECT verlaeufe_lbr.ID, EmawAktiv, JnwAktiv, LbrLeistung,
										   CASE WHEN verlaeufe_emaw_jnw.Von > verlaeufe_lbr.Von THEN verlaeufe_emaw_jnw.Von ELSE verlaeufe_lbr.Von END as Von,
										   CASE WHEN verlaeufe_emaw_jnw.Bis < verlaeufe_lbr.Bis THEN verlaeufe_emaw_jnw.Bis ELSE verlaeufe_lbr.Bis END as Bis
									FROM @VerlaufEmawJnwTable as verlaeufe_emaw_jnw
									JOIN @VerlaufLbrTable as verlaeufe_lbr
									ON verlaeufe_lbr.ID = verlaeufe_emaw_jnw.ID AND verlaeufe_lbr.Von <= verlaeufe_emaw_jnw.Bis AND verlaeufe_emaw_jnw.Von <= verlaeufe_lbr.Bis)
	INSERT INTO @VerlaufTable
	SELECT * FROM verlaeufe_emaw_jnw_lbr WHERE Von <= Bis;
	
	INSERT INTO @VerlaufAktivTable
	SELECT ID, MIN(Von) as Von, MAX(Bis) as Bis
	FROM (SELECT ID, Von, Bis, SUM(CASE WHEN Von <= Max_Bis THEN 0 ELSE 1 END) OVER (PARTITION BY ID ORDER BY Von, Bis ROWS UNBOUNDED PRECEDING) as CombineGroup
		FROM (SELECT ID, Von, Bis, MAX(Bis) OVER (PARTITION BY ID ORDER BY Von, Bis ROWS BETWEEN UNBOUNDED PRECEDING AND 1 PRECEDING) as Max_Bis
			FROM @VerlaufWithIDTable) as _) as _
	GROUP BY ID, CombineGroup;
	
	WITH verlaeufe_emaw_jnw_lbr_NULL as (SELECT *, 0 as IsEnd FROM @VerlaufTable UNION SELECT ID, 0, 0, 0, NULL, NULL, 1 as IsEnd FROM @VerlaufTable GROUP BY ID),
		 verläufe as (SELECT verlaeufe_aktiv.ID, 0 as EmawAktiv, 0 as JnwAktiv, 0 as LbrLeistung,
							 ISNULL(DATEADD(dd, 1, LAG(verlaeufe_emaw_jnw_lbr.Bis) OVER (PARTITION BY verlaeufe_aktiv.ID, verlaeufe_aktiv.Von ORDER BY ISNULL(verlaeufe_emaw_jnw_lbr.Von, verlaeufe_aktiv.Bis), verlaeufe_emaw_jnw_lbr.Von DESC)), verlaeufe_aktiv.Von) as Von,
							 CASE WHEN ISNULL(verlaeufe_emaw_jnw_lbr.IsEnd, 1) = 1 THEN verlaeufe_aktiv.Bis ELSE DATEADD(dd, -1, verlaeufe_emaw_jnw_lbr.Von) END as Bis
					 FROM @VerlaufAktivTable as verlaeufe_aktiv
					 LEFT OUTER JOIN verlaeufe_emaw_jnw_lbr_NULL as verlaeufe_emaw_jnw_lbr
					 ON verlaeufe_aktiv.ID = verlaeufe_emaw_jnw_lbr.ID AND (verlaeufe_emaw_jnw_lbr.IsEnd = 1 OR (verlaeufe_emaw_jnw_lbr.Von <= verlaeufe_aktiv.Bis AND verlaeufe_aktiv.Von <= verlaeufe_emaw_jnw_lbr.Bis)))
	INSERT INTO @VerlaufTable
	SELECT * FROM verläufe WHERE Von < Bis;
	
	INSERT INTO @VerlaufIDsTable
	SELECT AuftragID, TeilnehmerID, EmawAktiv, JnwAktiv, LbrLeistung, Von, Bis
	FROM @VerlaufTable as verlauf
	JOIN @VerlaufIDTable as verlauf_id
	ON verlauf_id.ID = verlauf.ID

	DECLARE @PersondataBaseTable TABLE ( ID int NOT NULL, Von date, Bis date ); 
	INSERT INTO @PersondataBaseTable
	SELECT ID, MIN(Von) as Von, MAX(Bis) as Bis
	FROM (SELECT ID, Von, Bis, SUM(CASE WHEN (NOT prevBis IS NULL) AND prevBis >= Von THEN 0 ELSE 1 END) OVER (PARTITION BY ID ORDER BY Von, Bis ROWS UNBOUNDED PRECEDING) as CombineGroup
			FROM (SELECT ID, Von, Bis, DATEADD(dd, 1, MAX(Bis) OVER (PARTITION BY ID ORDER BY Von, Bis ROWS BETWEEN UNBOUNDED PRECEDING AND 1 PRECEDING)) as prevBis
				FROM (SELECT ID, CAST(ISNULL(LAG(Bis) OVER(PARTITION BY ID ORDER BY Bis), Von) as date) as Von, CAST(ISNULL(MaxBis, Bis) as date) as Bis
					FROM (SELECT ID, MaxBis, MAX(Bis) as Bis, Von 
							FROM (SELECT ID, CASE WHEN TechDatenGeloescht = 1 THEN TechDatenGeloeschtDatum WHEN Deleted = 1 THEN CHG_DATE ELSE NULL END as MaxBis, CHG_DATE as Bis, TechDatenErstelltDatum as Von
								FROM (SELECT X.d.value('@ID', 'int') as ID, LOWER(X.d.value('@NameNachname', 'nvarchar(max)')) as Nachname, X.d.value('@TechDatenErstelltDatum', 'datetime') as TechDatenErstelltDatum, X.d.value('@TechDatenGeloeschtDatum', 'datetime') as TechDatenGeloeschtDatum, X.d.value('@TechDatenGeloescht', 'bit') as TechDatenGeloescht, CASE WHEN CHG_TYPE = 'DELETE' THEN 1 ELSE 0 END as Deleted, CHG_DATE
										FROM [Common].[LogChanges] CROSS APPLY XML_RECSET.nodes('/R/D') As X(d)
										WHERE OBJECT_NAME = 'PersonenBase' AND CHG_DATE > @StartDatum
										UNION ALL
										SELECT ID, LOWER(NameNachname), TechDatenErstelltDatum, TechDatenGeloeschtDatum, TechDatenGeloescht, 0, CURRENT_TIMESTAMP
										FROM [QBASE].[PersonenBase]) as _
								WHERE Nachname <> 'muster' AND NOT Nachname LIKE 'muster-%' AND (TechDatenGeloescht = 0 OR (NOT TechDatenGeloeschtDatum IS NULL AND TechDatenGeloeschtDatum >= @LastDelTime AND TechDatenGeloeschtDatum > @StartDatum))) as _
							GROUP BY ID, MaxBis, Von) as _) as _) as _) as _
	GROUP BY ID, CombineGroup

	DECLARE @BamfAzBaseTable TABLE ( PersonID int NOT NULL, Von date, Bis date ); 
	INSERT INTO @BamfAzBaseTable
	SELECT PersonID, MIN(Von) as Von, MAX(Bis) as Bis
	FROM (SELECT PersonID, Von, Bis, SUM(CASE WHEN (NOT prevBis IS NULL) AND prevBis >= Von THEN 0 ELSE 1 END) OVER (PARTITION BY PersonID ORDER BY Von, Bis ROWS UNBOUNDED PRECEDING) as CombineGroup
		  FROM (SELECT PersonID, Von, Bis, DATEADD(dd, 1, MAX(Bis) OVER (PARTITION BY PersonID ORDER BY Von, Bis ROWS BETWEEN UNBOUNDED PRECEDING AND 1 PRECEDING)) as prevBis
				FROM (SELECT PersonID, CAST(Von as date) as Von, CAST(CASE WHEN Geloescht = 1 THEN GeloeschtDatum ELSE CHG_DATE END as date) AS Bis
					  FROM (SELECT X.d.value('@ArtID', 'int') as ArtID, X.d.value('@PersonID', 'int') as PersonID, X.d.value('@TechDatenErstelltDatum', 'datetime') as Von, X.d.value('@TechDatenGeloescht', 'bit') as Geloescht, X.d.value('@TechDatenGeloeschtDatum', 'datetime') as GeloeschtDatum, CHG_DATE
							FROM [Common].[LogChanges] CROSS APPLY XML_RECSET.nodes('/R/D[@Wert and @PersonID]') As X(d)
							WHERE OBJECT_NAME = 'Referenznummern' AND CHG_DATE > @StartDatum AND LTRIM(X.d.value('@Wert', 'nvarchar(max)')) <> ''
							UNION ALL
							SELECT ArtID, PersonID, [Referenznummern].TechDatenErstelltDatum, [Referenznummern].TechDatenGeloescht, [Referenznummern].TechDatenGeloeschtDatum, CURRENT_TIMESTAMP
							FROM [QBASE].[Referenznummern]
							WHERE NOT Wert IS NULL AND NOT LTRIM(Wert) = '' AND NOT PersonID IS NULL) as nr
							JOIN [QBASE].[Referenznummerarten] 
							ON Referenznummerarten.ID = ArtID
					  WHERE Referenznummerarten.EnumID IN (3, 14, 15, 16, 30, 31) AND (Geloescht = 0 OR (NOT nr.GeloeschtDatum IS NULL AND nr.GeloeschtDatum >= @LastDelTime AND nr.GeloeschtDatum > @StartDatum and nr.GeloeschtDatum > nr.Von))) as _) as _) as _
	GROUP BY PersonID, CombineGroup;

	WITH BamfAz_NULL as (SELECT PersonID, Von, Bis, 0 as IsEnd FROM @BamfAzBaseTable UNION ALL SELECT PersonID, NULL, NULL, 1 FROM @BamfAzBaseTable GROUP BY PersonID),
		 PersonenBamf as (SELECT Person.ID, ISNULL(DATEADD(dd, 1, LAG(BamfAz.Bis) OVER (PARTITION BY Person.ID, Person.Von ORDER BY ISNULL(BamfAz.Von, Person.Bis), BamfAz.Von DESC)), Person.Von) as Von, CASE WHEN ISNULL(BamfAz.IsEnd, 1) = 1 THEN Person.Bis ELSE DATEADD(dd, -1, BamfAz.Von) END as Bis, 0 as HatBamfAz
						  FROM @PersondataBaseTable as Person
						  LEFT OUTER JOIN BamfAz_NULL as BamfAz
						  ON Person.ID = BamfAz.PersonID AND (BamfAz.IsEnd = 1 OR Person.Von <= BamfAz.Bis AND Person.Bis >= BamfAz.Von)
						  UNION ALL
						  SELECT Person.ID, CASE WHEN Person.Von > BamfAz.Von THEN Person.Von ELSE BamfAz.Von END as Von, CASE WHEN Person.Bis < BamfAz.Bis THEN Person.Bis ELSE BamfAz.Bis END as Bis, 1 as HatBamfAz
						  FROM @PersondataBaseTable as Person
						  JOIN @BamfAzBaseTable as BamfAz
						  ON Person.ID = BamfAz.PersonID AND Person.Von <= BamfAz.Bis AND Person.Bis >= BamfAz.Von)
	INSERT INTO @PersonBaseTable
	SELECT ID, HatBamfAz, Von, Bis
	FROM PersonenBamf
	WHERE Von <= Bis

	INSERT INTO @PersonenTable
	SELECT AuftragID, TeilnehmerID, HatBamfAz, EmawAktiv, JnwAktiv, LbrLeistung,
		   CASE WHEN Person.Von > Verlauf.Von THEN Person.Von ELSE Verlauf.Von END as Von,
		   CASE WHEN Person.Bis < Verlauf.Bis THEN Person.Bis ELSE Verlauf.Bis END as Bis
	FROM @PersonBaseTable as Person
	JOIN @VerlaufIDsTable as Verlauf
	ON Person.ID = Verlauf.TeilnehmerID
	WHERE Person.Von <= Verlauf.Bis AND Person.Bis >= Verlauf.Von

	DECLARE @AuftragBaseTable TABLE ( ID int NOT NULL, TypID int, Anzeigename nvarchar(max), InGeCompatible int, Von date, Bis date, OrderColumn datetime ); 
	INSERT INTO @AuftragBaseTable
	SELECT ID, TypID, Anzeigename, InGeCompatible, CAST(Von as date) as Von, CAST(Bis as date) as Bis, Von as OrderColumn
	FROM (SELECT Auftrag.ID, Auftrag.Anzeigename, ISNULL(TypID, 0) as TypID, ISNULL(CAST(AuftraegeTypen.InGeUnterstuetzung as int), 0) as InGeCompatible, ISNULL(LAG(CHG_DATE) OVER(PARTITION BY Auftrag.ID ORDER BY CHG_DATE), Auftrag.TechDatenErstelltDatum) as Von, CASE WHEN Auftrag.TechDatenGeloescht = 1 AND (FirmenBase.TechDatenGeloescht = 0 OR FirmenBase.TechDatenGeloeschtDatum IS NULL OR Auftrag.TechDatenGeloeschtDatum <= FirmenBase.TechDatenGeloeschtDatum) THEN Auftrag.TechDatenGeloeschtDatum WHEN FirmenBase.TechDatenGeloescht = 1 AND NOT FirmenBase.TechDatenGeloeschtDatum IS NULL AND FirmenBase.TechDatenGeloeschtDatum < CHG_DATE THEN FirmenBase.TechDatenGeloeschtDatum ELSE CHG_DATE END As Bis, LAG(TypID) OVER (PARTITION BY Auftrag.ID ORDER BY CHG_DATE) as Last_TypID
			FROM (SELECT X.d.value('@ID', 'int') as ID, X.d.value('@Anzeigename', 'nvarchar(max)') as Anzeigename, X.d.value('@MandantenID', 'int') as MandantenID, X.d.value('@TypID', 'int') as TypID, X.d.value('@TechDatenGeloescht', 'int') as TechDatenGeloescht, X.d.value('@TechDatenErstelltDatum', 'datetime') as TechDatenErstelltDatum, X.d.value('@TechDatenGeloeschtDatum', 'datetime') as TechDatenGeloeschtDatum, CHG_DATE as CHG_DATE
				FROM [Common].[LogChanges] CROSS APPLY XML_RECSET.nodes('/R/D') As X(d)
				WHERE OBJECT_NAME = 'Auftraege' AND CHG_DATE > @StartDatum
				UNION ALL
				SELECT ID, Anzeigename, MandantenID, TypID, TechDatenGeloescht, TechDatenErstelltDatum, TechDatenGeloeschtDatum, CURRENT_TIMESTAMP
				FROM [QBASE].[Auftraege]) as Auftrag
			JOIN QBASE.FirmenBase
			ON FirmenBase.ID = MandantenID
			LEFT OUTER JOIN QBASE.AuftraegeTypen
			ON AuftraegeTypen.ID = TypID
			WHERE (Auftrag.TechDatenGeloescht = 0 OR (NOT Auftrag.TechDatenGeloeschtDatum IS NULL AND Auftrag.TechDatenGeloeschtDatum >= @LastDelTime AND Auftrag.TechDatenGeloeschtDatum > @StartDatum)) AND Auftrag.TechDatenErstelltDatum < CHG_DATE) as _;

	DECLARE @AuftragTable TABLE ( ID int NOT NULL, Von date, Bis date, TypID int, InGeCompatible int ); 
	WITH AuftraegeDays as (SELECT ID, Tag as Von, Tag as Bis, TypID, Max(InGeCompatible) as InGeCompatible --, LAST_VALUE(InGeCompatible) OVER (PARTITION BY ID, Tag ORDER BY OrderColumn) as InGeCompatible
						   FROM (SELECT ID, Tag, LAST_VALUE(TypID) OVER (PARTITION BY ID ORDER BY Tag) as TypID, InGeCompatible -- MAX(InGeCompatible) OVER (PARTITION BY ID, Tag ORDER BY OrderColumn) as InGeCompatible, OrderColumn
								 FROM (SELECT ID, Von as Tag, InGeCompatible, TypID, OrderColumn
									   FROM @AuftragBaseTable
									   UNION ALL
									   SELECT ID, Bis as Tag, InGeCompatible, TypID, OrderColumn
									   FROM @AuftragBaseTable) as _) as _
						   GROUP BY ID, Tag, TypID
						   UNION ALL
						   SELECT ID, DATEADD(dd, 1, Von) as Von, DATEADD(dd, -1, Bis) as Bis, TypID, InGeCompatible
						   FROM @AuftragBaseTable
						   WHERE DATEDIFF(dd, Von, Bis) >= 2),
		 AuftraegeZeiträume as (SELECT DISTINCT ID, MIN(Von) OVER (PARTITION BY ID, CombineGroup ORDER BY Bis, Von) as Von, MAX(Bis) OVER (PARTITION BY ID, CombineGroup ORDER BY Bis DESC, Von DESC) as Bis, LAST_VALUE(TypID) OVER (PARTITION BY ID ORDER BY CombineGroup) as TypID, MAX(InGeCompatible) OVER (PARTITION BY ID, CombineGroup ORDER BY Bis DESC, Von DESC) as InGeCompatible
									FROM (SELECT ID, Von, Bis, TypID, InGeCompatible, SUM(CASE WHEN TypID = Last_TypID OR Bis = Last_Bis THEN 0 ELSE 1 END) OVER (PARTITION BY ID ORDER BY Bis, Von ROWS UNBOUNDED PRECEDING) as CombineGroup
										  FROM (SELECT ID, Von, Bis, TypID, InGeCompatible, ISNULL(LAG(TypID) OVER (PARTITION BY ID ORDER BY Bis, Von), TypID) as Last_TypID, ISNULL(LAG(Bis) OVER (PARTITION BY ID ORDER BY Bis, Von), Bis) as Last_Bis FROM AuftraegeDays) as _) as _)
	INSERT INTO @AuftragTable
	SELECT * FROM AuftraegeZeiträume;

	DECLARE @KonfigBaseTable TABLE ( AuftragID int NOT NULL, IsInGeActive int , IsLbrActive int, CHG_DATE datetime);
	INSERT INTO @KonfigBaseTable
	SELECT X.d.value('@AuftragID', 'int') as AuftragID, X.d.value('@IsInGeActive', 'bit') as IsInGeActive, X.d.value('@IsLbrActive', 'bit') as IsLbrActive, CHG_DATE as CHG_DATE
	FROM [Common].[LogChanges] CROSS APPLY XML_RECSET.nodes('/R/D') As X(d)
	WHERE OBJECT_NAME = 'AuftraegeKonfig' AND CHG_DATE > @StartDatum;

	INSERT INTO @KonfigBaseTable
	SELECT AuftragID, IsInGeActive, IsLbrActive, CURRENT_TIMESTAMP
	FROM [QBASE].AuftraegeKonfig;

	DECLARE @KonfigTable TABLE ( AuftragID int NOT NULL, Von date, Bis date, IsInGeActive int , IsLbrActive int);
	WITH Auftragsbegin as (SELECT ID, MIN(Von) as Von FROM @AuftragTable GROUP BY ID),
		 Konfig as (SELECT AuftragID, ISNULL(CAST(LAG(CHG_DATE) OVER (PARTITION BY AuftragID ORDER BY CHG_DATE)as date), Auftrag.Von) as Von, CAST(CHG_DATE as date) as Bis, ISNULL(CAST(IsInGeActive as int), 0) as IsInGeActive, ISNULL(CAST(IsLbrActive as int), 0) as IsLbrActive FROM @KonfigBaseTable JOIN Auftragsbegin as Auftrag ON Auftrag.ID = AuftragID),
		 KonfigDays as (SELECT AuftragID, Tag as Von, Tag as Bis, MAX(IsInGeActive) as IsInGeActive, MAX(IsLbrActive) as IsLbrActive
						FROM (SELECT AuftragID, Bis as Tag, IsInGeActive, IsLbrActive
							  FROM Konfig
							  UNION ALL
							  SELECT AuftragID, Von as Tag, IsInGeActive, IsLbrActive
							  FROM Konfig) as _
						GROUP BY AuftragID, Tag
						UNION ALL
						SELECT AuftragID, DATEADD(dd, 1, Von) as Von, DATEADD(dd, -1, Bis) as Bis, IsInGeActive, IsLbrActive
						FROM Konfig
						WHERE DATEDIFF(dd, Von, Bis) >= 2),
		 KonfigZeiträume as (SELECT DISTINCT AuftragID, MIN(Von) OVER (PARTITION BY AuftragID, CombineGroup ORDER BY Bis) as Von, MAX(Bis) OVER (PARTITION BY AuftragID, CombineGroup ORDER BY Bis DESC) as Bis, IsInGeActive, IsLbrActive
							 FROM (SELECT AuftragID, Von, Bis, IsInGeActive, IsLbrActive, SUM(CASE WHEN IsInGeActive = Last_IsInGeActive AND IsLbrActive = Last_IsLbrActive THEN 0 ELSE 1 END) OVER (PARTITION BY AuftragID ORDER BY Bis ROWS UNBOUNDED PRECEDING) as CombineGroup
								   FROM (SELECT AuftragID, Von, Bis, IsInGeActive, IsLbrActive, ISNULL(LAG(IsInGeActive) OVER (PARTITION BY AuftragID ORDER BY Bis), IsInGeActive) as Last_IsInGeActive, ISNULL(LAG(IsLbrActive) OVER (PARTITION BY AuftragID ORDER BY Bis), IsLbrActive) as Last_IsLbrActive FROM KonfigDays) as _) as _
							 WHERE IsInGeActive = 1 OR IsLbrActive = 1)
	INSERT INTO @KonfigTable
	SELECT * FROM KonfigZeiträume;

	DECLARE @AuftragNearEndTable TABLE ( ID int NOT NULL, TypID int, Von date, Bis date, IsInGeActive int , IsLbrActive int);
	WITH KonfigZeiträume_NULL as (SELECT AuftragID, Von, Bis, IsLbrActive, 0 as IsEnd FROM @KonfigTable UNION ALL SELECT AuftragID, NULL, NULL, 0, 1 as IsEnd FROM @KonfigTable GROUP BY AuftragID),
		 Auftraege as (SELECT Auftrag.ID, Auftrag.TypID,
					   			  ISNULL(DATEADD(dd, 1, LAG(Konfig.Bis) OVER (PARTITION BY Auftrag.ID, Auftrag.Von ORDER BY ISNULL(Konfig.Von, Auftrag.Bis), Konfig.Von DESC)), Auftrag.Von) as Von,
					   			  CASE WHEN ISNULL(Konfig.IsEnd, 1) = 1 THEN Auftrag.Bis ELSE DATEADD(dd, -1, Konfig.Von) END as Bis, 0 as IsInGeActive, 0 as IsLbrActive
					   		FROM @AuftragTable AS Auftrag
					   		LEFT OUTER JOIN KonfigZeiträume_NULL as Konfig
					   		ON AuftragID = ID AND (Konfig.IsEnd = 1 OR (Auftrag.Von <= Konfig.Bis AND Auftrag.Bis >= Konfig.Von AND (Konfig.IsLbrActive = 1 OR Auftrag.InGeCompatible = 1)))
					   		UNION ALL
					   		SELECT Auftrag.ID, Auftrag.TypID,
							  		   CASE WHEN Auftrag.Von > Konfig.Von THEN Auftrag.Von ELSE Konfig.Von END as Von,
							  		   CASE WHEN Auftrag.Bis < Konfig.Bis THEN Auftrag.Bis ELSE Konfig.Bis END as Bis, Auftrag.InGeCompatible & Konfig.IsInGeActive as IsInGeActive, Konfig.IsLbrActive
					   		FROM @AuftragTable AS Auftrag
					   		JOIN @KonfigTable as Konfig
					   		ON AuftragID = ID AND Auftrag.Von <= Konfig.Bis AND Auftrag.Bis >= Konfig.Von AND (Konfig.IsLbrActive = 1 OR Auftrag.InGeCompatible = 1))
	INSERT INTO @AuftragNearEndTable
	SELECT ID, TypID, Von, Bis, IsInGeActive, IsLbrActive
	FROM Auftraege
	WHERE Von <= Bis
	GROUP BY ID, TypID, Von, Bis, IsInGeActive, IsLbrActive

	DECLARE @AuftragEndTable TABLE ( ID int NOT NULL, Anzeigename nvarchar(max), Bezeichnung nvarchar(max), TypID int, Von date, Bis date, IsInGeActive int , IsLbrActive int);
	WITH Auftragnamen as (SELECT DISTINCT ID, LAST_VALUE(Anzeigename) OVER (ORDER BY ID) as Anzeigename FROM @AuftragBaseTable)
	INSERT INTO @AuftragEndTable
	SELECT Auftraege.ID, Anzeigename, AuftragsTyp.Bezeichnung, TypID, Von, Bis, IsInGeActive, IsLbrActive
	FROM @AuftragNearEndTable as Auftraege
	JOIN Auftragnamen
	ON Auftraege.ID = Auftragnamen.ID
	JOIN QBASE.AuftraegeTypen as AuftragsTyp
	ON Auftraege.TypID = AuftragsTyp.ID;

	SELECT Verlauf.AuftragID, Verlauf.TeilnehmerID, Anzeigename, Bezeichnung as Typ, 
		   CAST(IsInGeActive & HatBamfAz as bit) as BamfAktiv, CAST(EmawAktiv as bit) as EmawAktiv, CAST(JnwAktiv as bit) as JnwAktiv, 
		   CASE WHEN LbrLeistung = 2 THEN CAST(1 as bit)
				WHEN Auftrag.IsLbrActive = 1 AND LbrLeistung = 1 AND 
					 EXISTS(SELECT 1 FROM QBASE.Auftraege WHERE ID = Auftrag.ID AND TechDatenGeloescht = 0) AND 
					 EXISTS(SELECT 1 FROM QBASE.PersonenBase WHERE ID = Verlauf.TeilnehmerID AND TechDatenGeloescht = 0) THEN CAST(1 as bit)
				ELSE CAST(0 as bit) END AS LbrAktiv, 
		   CASE WHEN Auftrag.Von > Verlauf.Von THEN Auftrag.Von ELSE Verlauf.Von END as Von,
		   CASE WHEN Auftrag.Bis < Verlauf.Bis THEN Auftrag.Bis ELSE Verlauf.Bis END as Bis
	FROM @AuftragEndTable as Auftrag
	JOIN @PersonenTable as Verlauf
	ON Verlauf.AuftragID = Auftrag.ID AND Auftrag.Von <= Verlauf.Bis AND Auftrag.Bis >= Verlauf.Von
END
ELSE
BEGIN
	INSERT INTO @LeistungenTable
	SELECT TeilnahmeverlaufID, MAX(Übertragen) as Übertragen
	FROM (SELECT TeilnahmeverlaufID, 1 as Übertragen
			FROM [ZALLELIO].[Leistungen]
			WHERE NOT LbrÜbermittlungStatus IS NULL AND LbrÜbermittlungStatus = 2
			UNION ALL
			SELECT TeilnahmeverlaufID, 0
			FROM [ZALLELIO].[Leistungen]
			JOIN QBASE.Teilnahmeverlauf
			ON Leistungen.TeilnahmeverlaufID = Teilnahmeverlauf.ID
			JOIN QBASE.Auftraege
			ON Teilnahmeverlauf.AuftragID = Auftraege.ID
			JOIN QBASE.FirmenBase
			ON Auftraege.MandantenID = FirmenBase.ID
			JOIN QBASE.PersonenBase
			ON Teilnahmeverlauf.TeilnehmerID = PersonenBase.ID
			WHERE (LbrÜbermittlungStatus IS NULL OR LbrÜbermittlungStatus IN (1,4)) AND NOT LbrCode IS NULL AND LTRIM(LbrCode) <> '' AND NOT LbrArt IS NULL AND LTRIM(LbrArt) <> '' AND Not LbrDauer IS NULL AND Not LbrAnzahl IS NULL AND NOT LbrAnzahl = 0 AND Leistungen.TechDatenGeloescht = 0 AND Teilnahmeverlauf.TechDatenGeloescht = 0 AND Auftraege.TechDatenGeloescht = 0 AND PersonenBase.TechDatenGeloescht = 0 AND FirmenBase.TechDatenGeloescht = 0) as _
	GROUP BY TeilnahmeverlaufID;

	INSERT INTO @VerlaufBaseTable
	SELECT AuftragID, TeilnehmerID, ID, CAST(StatusSeit as date) as Von, CAST(CASE WHEN TechDatenGeloescht = 1 THEN TechDatenGeloeschtDatum ELSE CURRENT_TIMESTAMP END as date) As Bis, CAST(EmawAktiv as int) as EmawAktiv
	FROM [QBASE].[Teilnahmeverlauf]
	WHERE NOT TeilnehmerID IS NULL AND NOT AuftragID IS NULL AND [Status] = 0 AND (TechDatenGeloescht = 0 OR (NOT TechDatenGeloeschtDatum IS NULL AND TechDatenGeloeschtDatum >= @LastDelTime AND TechDatenGeloeschtDatum > @StartDatum))
	UNION ALL
	SELECT AuftragID, TeilnehmerID, TeilnahmeverlaufID, TeilnahmeverlaufsStufen.RealerZeitraumVon, CASE WHEN Teilnahmeverlauf.TechDatenGeloescht = 1 AND NOT Teilnahmeverlauf.TechDatenGeloeschtDatum IS NULL AND (RealerZeitraumBis IS NULL OR RealerZeitraumBis > Teilnahmeverlauf.TechDatenGeloeschtDatum) THEN Teilnahmeverlauf.TechDatenGeloeschtDatum ELSE ISNULL(RealerZeitraumBis, CURRENT_TIMESTAMP) END As Bis, EmawAktiv
	FROM QBASE.TeilnahmeverlaufsStufen
	JOIN QBASE.Teilnahmeverlauf
	ON Teilnahmeverlauf.ID = TeilnahmeverlaufsStufen.TeilnahmeverlaufID
	WHERE NOT TeilnahmeverlaufsStufen.RealerZeitraumVon IS NULL AND TeilnahmeverlaufsStufen.[Status] = 0 AND TeilnahmeverlaufsStufen.TechDatenGeloescht = 0 AND NOT TeilnehmerID IS NULL AND NOT AuftragID IS NULL AND (Teilnahmeverlauf.TechDatenGeloescht = 0 OR (NOT Teilnahmeverlauf.TechDatenGeloeschtDatum IS NULL AND Teilnahmeverlauf.TechDatenGeloeschtDatum >= @LastDelTime AND Teilnahmeverlauf.TechDatenGeloeschtDatum > @StartDatum))

	INSERT INTO @VerlaufIDTable
	SELECT ROW_NUMBER() OVER (ORDER BY AuftragID, TeilnehmerID) as ID, AuftragID, TeilnehmerID
	FROM @VerlaufBaseTable
	GROUP BY AuftragID, TeilnehmerID;
	
	INSERT INTO @VerlaufWithIDTable
	SELECT ID, TvID, Von, Bis, EmawAktiv
	FROM @VerlaufBaseTable as verlaeufe
	JOIN @VerlaufIDTable as verlaufe_id
	ON verlaeufe.AuftragID = verlaufe_id.AuftragID AND verlaeufe.TeilnehmerID = verlaufe_id.TeilnehmerID;

	INSERT INTO @VerlaufEmawTable
	SELECT ID, MIN(Von) as Von, MAX(Bis) as Bis
	FROM (SELECT ID, Von, Bis, SUM(CASE WHEN Von <= Max_Bis THEN 0 ELSE 1 END) OVER (PARTITION BY ID ORDER BY Von, Bis ROWS UNBOUNDED PRECEDING) as CombineGroup
			FROM (SELECT verlaufe_with_id.ID, Von, Bis, MAX(Bis) OVER (PARTITION BY verlaufe_with_id.ID ORDER BY Von, Bis ROWS BETWEEN UNBOUNDED PRECEDING AND 1 PRECEDING) as Max_Bis
				FROM @VerlaufWithIDTable as verlaufe_with_id
				JOIN [EMAW].[TeilnehmerEmawDaten] as emaw
				ON verlaufe_with_id.TvID = emaw.RegistrierungID
				WHERE EmawAktiv = 1 AND NOT KundendatenCoSachID IS NULL) as _) as _
	GROUP BY ID, CombineGroup;

	INSERT INTO @VerlaufJnwTable
	SELECT ID, MIN(Von) as Von, MAX(Bis) as Bis
	FROM (SELECT ID, Von, Bis, SUM(CASE WHEN Von <= Max_Bis THEN 0 ELSE 1 END) OVER (PARTITION BY ID ORDER BY Von, Bis ROWS UNBOUNDED PRECEDING) as CombineGroup
			FROM (SELECT ID, Von, Bis, MAX(Bis) OVER (PARTITION BY ID ORDER BY Von, Bis ROWS BETWEEN UNBOUNDED PRECEDING AND 1 PRECEDING) as Max_Bis
				  FROM (SELECT verlaufe_with_id.ID, CASE WHEN Aktivierungsdatum < Von THEN Von ELSE Aktivierungsdatum END as Von, CASE WHEN Deaktivierungsdatum IS NULL OR Deaktivierungsdatum < Aktivierungsdatum OR Deaktivierungsdatum > Bis THEN Bis ELSE Deaktivierungsdatum END Bis
						FROM @VerlaufWithIDTable as verlaufe_with_id
						JOIN [JNW].[Jobnetzwerk] as jnw
						ON verlaufe_with_id.TvID = jnw.TeilnahmeverlaufID
						WHERE jnw.JnwAktiv = 1 AND NOT OnlineStatus IS NULL AND OnlineStatus = 1 AND NOT jnw.Aktivierungsdatum IS NULL AND jnw.Aktivierungsdatum <= Bis AND (jnw.Deaktivierungsdatum IS NULL OR jnw.Deaktivierungsdatum < jnw.Aktivierungsdatum OR jnw.Deaktivierungsdatum >= Von)) as _) as _) as _
	GROUP BY ID, CombineGroup;

	WITH verlaeufe_emaw_NULL as (SELECT *, 0 as IsEnd FROM @VerlaufEmawTable UNION SELECT ID, NULL, NULL, 1 as IsEnd FROM @VerlaufEmawTable GROUP BY ID),
		 verlaeufe_jnw_NULL as (SELECT *, 0 as IsEnd FROM @VerlaufJnwTable UNION SELECT ID, NULL, NULL, 1 as IsEnd FROM @VerlaufJnwTable GROUP BY ID),
		 verlaeufe_emaw_jnw as (SELECT verlaeufe_emaw.ID, 1 as EmawAktiv, 0 as JnwAktiv,
									   ISNULL(DATEADD(dd, 1, LAG(verlaeufe_jnw.Bis) OVER (PARTITION BY verlaeufe_emaw.ID, verlaeufe_emaw.Von ORDER BY ISNULL(verlaeufe_jnw.Von, verlaeufe_emaw.Bis), verlaeufe_jnw.Von DESC)), verlaeufe_emaw.Von) as Von,
									   CASE WHEN ISNULL(verlaeufe_jnw.IsEnd, 1) = 1 THEN verlaeufe_emaw.Bis ELSE DATEADD(dd, -1, verlaeufe_jnw.Von) END as Bis
								FROM @VerlaufEmawTable as verlaeufe_emaw
								LEFT OUTER JOIN verlaeufe_jnw_NULL as verlaeufe_jnw
								ON verlaeufe_emaw.ID = verlaeufe_jnw.ID AND (verlaeufe_jnw.IsEnd = 1 OR (verlaeufe_emaw.Von <= verlaeufe_jnw.Bis AND verlaeufe_jnw.Von <= verlaeufe_emaw.Bis))
								UNION ALL
								SELECT verlaeufe_jnw.ID, 0 as EmawAktiv, 1 as JnwAktiv,
									   ISNULL(DATEADD(dd, 1, LAG(verlaeufe_emaw.Bis) OVER (PARTITION BY verlaeufe_jnw.ID, verlaeufe_jnw.Von ORDER BY ISNULL(verlaeufe_emaw.Von, verlaeufe_jnw.Bis), verlaeufe_emaw.Von DESC)), verlaeufe_jnw.Von) as Von,
									   CASE WHEN ISNULL(verlaeufe_emaw.IsEnd, 1) = 1 THEN verlaeufe_jnw.Bis ELSE DATEADD(dd, -1, verlaeufe_emaw.Von) END as Bis
								FROM @VerlaufJnwTable as verlaeufe_jnw
								LEFT OUTER JOIN verlaeufe_emaw_NULL as verlaeufe_emaw
								ON verlaeufe_jnw.ID = verlaeufe_emaw.ID AND (verlaeufe_emaw.IsEnd = 1 OR (verlaeufe_jnw.Von <= verlaeufe_emaw.Bis AND verlaeufe_emaw.Von <= verlaeufe_jnw.Bis))
								UNION ALL
								SELECT verlaeufe_jnw.ID, 1 as EmawAktiv, 1 as JnwAktiv,
									   CASE WHEN verlaeufe_emaw.Von > verlaeufe_jnw.Von THEN verlaeufe_emaw.Von ELSE verlaeufe_jnw.Von END as Von,
									   CASE WHEN verlaeufe_emaw.Bis < verlaeufe_jnw.Bis THEN verlaeufe_emaw.Bis ELSE verlaeufe_jnw.Bis END as Bis
								FROM @VerlaufEmawTable as verlaeufe_emaw
								JOIN @VerlaufJnwTable as verlaeufe_jnw
								ON verlaeufe_jnw.ID = verlaeufe_emaw.ID AND verlaeufe_jnw.Von <= verlaeufe_emaw.Bis AND verlaeufe_emaw.Von <= verlaeufe_jnw.Bis)
	INSERT INTO @VerlaufEmawJnwTable
	SELECT * FROM verlaeufe_emaw_jnw WHERE Von <= Bis;

	WITH verlaeufe_lbr1 as (SELECT ID, MIN(Von) as Von, MAX(Bis) as Bis
							FROM (SELECT ID, Von, Bis, SUM(CASE WHEN Von <= Max_Bis THEN 0 ELSE 1 END) OVER (PARTITION BY ID ORDER BY Von, Bis ROWS UNBOUNDED PRECEDING) as CombineGroup
								  FROM (SELECT ID, Von, Bis, MAX(Bis) OVER (PARTITION BY ID ORDER BY Von, Bis ROWS BETWEEN UNBOUNDED PRECEDING AND 1 PRECEDING) as Max_Bis
										FROM @VerlaufWithIDTable as verlaufe_with_id
										JOIN @LeistungenTable as Leistung
										ON verlaufe_with_id.TvID = Leistung.TvID
										WHERE Leistung.Übertragen = 1) as _) as _
							 GROUP BY ID, CombineGroup),
		 verlaeufe_lbr2 as (SELECT ID, MIN(Von) as Von, MAX(Bis) as Bis
							FROM (SELECT ID, Von, Bis, SUM(CASE WHEN Von <= Max_Bis THEN 0 ELSE 1 END) OVER (PARTITION BY ID ORDER BY Von, Bis ROWS UNBOUNDED PRECEDING) as CombineGroup
								  FROM (SELECT ID, Von, Bis, MAX(Bis) OVER (PARTITION BY ID ORDER BY Von, Bis ROWS BETWEEN UNBOUNDED PRECEDING AND 1 PRECEDING) as Max_Bis
										FROM @VerlaufWithIDTable as verlaufe_with_id
										JOIN @LeistungenTable as Leistung
										ON verlaufe_with_id.TvID = Leistung.TvID
										WHERE Leistung.Übertragen = 2) as _) as _
							 GROUP BY ID, CombineGroup),
		 verlaeufe_lbr2_NULL as (SELECT *, 0 as IsEnd FROM verlaeufe_lbr2 UNION SELECT ID, NULL, NULL, 1 as IsEnd FROM verlaeufe_lbr2 GROUP BY ID),
		 verlaeufe_lbr as (SELECT verlaeufe_lbr1.ID, 1 as LbrLeistung,
									   ISNULL(DATEADD(dd, 1, LAG(verlaeufe_lbr2.Bis) OVER (PARTITION BY verlaeufe_lbr1.ID, verlaeufe_lbr1.Von ORDER BY ISNULL(verlaeufe_lbr2.Von, verlaeufe_lbr1.Bis), verlaeufe_lbr2.Von DESC)), verlaeufe_lbr1.Von) as Von,
									   CASE WHEN ISNULL(verlaeufe_lbr2.IsEnd, 1) = 1 THEN verlaeufe_lbr1.Bis ELSE DATEADD(dd, -1, verlaeufe_lbr2.Von) END as Bis
							FROM verlaeufe_lbr1
							LEFT OUTER JOIN verlaeufe_lbr2_NULL as verlaeufe_lbr2
							ON verlaeufe_lbr1.ID = verlaeufe_lbr2.ID AND (verlaeufe_lbr2.IsEnd = 1 OR (verlaeufe_lbr1.Von <= verlaeufe_lbr2.Bis AND verlaeufe_lbr2.Von <= verlaeufe_lbr1.Bis))
							UNION ALL
							SELECT verlaeufe_lbr2.ID, 2 as LbrLeistung, Von, Bis
							FROM verlaeufe_lbr2)					   
	INSERT INTO @VerlaufLbrTable
	SELECT ID, MAX(LbrLeistung), Von, Bis FROM verlaeufe_lbr WHERE Von <= Bis
	GROUP BY ID, Von, Bis;

	WITH verlaeufe_emaw_jnw_NULL as (SELECT *, 0 as IsEnd FROM @VerlaufEmawJnwTable UNION SELECT ID, 0, 0, NULL, NULL, 1 as IsEnd FROM @VerlaufEmawJnwTable GROUP BY ID),
		 verlaeufe_lbr_NULL as (SELECT *, 0 as IsEnd FROM @VerlaufLbrTable UNION SELECT ID, 0, NULL, NULL, 1 as IsEnd FROM @VerlaufLbrTable GROUP BY ID),
		 verlaeufe_emaw_jnw_lbr as (SELECT verlaeufe_emaw_jnw.ID, EmawAktiv, JnwAktiv, 0 as LbrLeistung,
										   ISNULL(DATEADD(dd, 1, LAG(verlaeufe_lbr.Bis) OVER (PARTITION BY verlaeufe_emaw_jnw.ID, verlaeufe_emaw_jnw.Von ORDER BY ISNULL(verlaeufe_lbr.Von, verlaeufe_emaw_jnw.Bis), verlaeufe_lbr.Von DESC)), verlaeufe_emaw_jnw.Von) as Von,
										   CASE WHEN ISNULL(verlaeufe_lbr.IsEnd, 1) = 1 THEN verlaeufe_emaw_jnw.Bis ELSE DATEADD(dd, -1, verlaeufe_lbr.Von) END as Bis
									FROM @VerlaufEmawJnwTable as verlaeufe_emaw_jnw
									LEFT OUTER JOIN verlaeufe_lbr_NULL as verlaeufe_lbr
									ON verlaeufe_emaw_jnw.ID = verlaeufe_lbr.ID AND (verlaeufe_lbr.IsEnd = 1 OR (verlaeufe_emaw_jnw.Von <= verlaeufe_lbr.Bis AND verlaeufe_lbr.Von <= verlaeufe_emaw_jnw.Bis))
									UNION ALL
									SELECT verlaeufe_lbr.ID, 0 as EmawAktiv, 0 as JnwAktiv, LbrLeistung,
										   ISNULL(DATEADD(dd, 1, LAG(verlaeufe_emaw_jnw.Bis) OVER (PARTITION BY verlaeufe_lbr.ID, verlaeufe_lbr.Von ORDER BY ISNULL(verlaeufe_emaw_jnw.Von, verlaeufe_lbr.Bis), verlaeufe_emaw_jnw.Von DESC)), verlaeufe_lbr.Von) as Von,
										   CASE WHEN ISNULL(verlaeufe_emaw_jnw.IsEnd, 1) = 1 THEN verlaeufe_lbr.Bis ELSE DATEADD(dd, -1, verlaeufe_emaw_jnw.Von) END as Bis
									FROM @VerlaufLbrTable as verlaeufe_lbr
									LEFT OUTER JOIN verlaeufe_emaw_jnw_NULL as verlaeufe_emaw_jnw
									ON verlaeufe_lbr.ID = verlaeufe_emaw_jnw.ID AND (verlaeufe_emaw_jnw.IsEnd = 1 OR (verlaeufe_lbr.Von <= verlaeufe_emaw_jnw.Bis AND verlaeufe_emaw_jnw.Von <= verlaeufe_lbr.Bis))
									UNION ALL
									SELECT verlaeufe_lbr.ID, EmawAktiv, JnwAktiv, LbrLeistung,
										   CASE WHEN verlaeufe_emaw_jnw.Von > verlaeufe_lbr.Von THEN verlaeufe_emaw_jnw.Von ELSE verlaeufe_lbr.Von END as Von,
										   CASE WHEN verlaeufe_emaw_jnw.Bis < verlaeufe_lbr.Bis THEN verlaeufe_emaw_jnw.Bis ELSE verlaeufe_lbr.Bis END as Bis
									FROM @VerlaufEmawJnwTable as verlaeufe_emaw_jnw
									JOIN @VerlaufLbrTable as verlaeufe_lbr
									ON verlaeufe_lbr.ID = verlaeufe_emaw_jnw.ID AND verlaeufe_lbr.Von <= verlaeufe_emaw_jnw.Bis AND verlaeufe_emaw_jnw.Von <= verlaeufe_lbr.Bis)
	INSERT INTO @VerlaufTable
	SELECT * FROM verlaeufe_emaw_jnw_lbr WHERE Von <= Bis;

	INSERT INTO @VerlaufAktivTable
	SELECT ID, MIN(Von) as Von, MAX(Bis) as Bis
	FROM (SELECT ID, Von, Bis, SUM(CASE WHEN Von <= Max_Bis THEN 0 ELSE 1 END) OVER (PARTITION BY ID ORDER BY Von, Bis ROWS UNBOUNDED PRECEDING) as CombineGroup
		FROM (SELECT ID, Von, Bis, MAX(Bis) OVER (PARTITION BY ID ORDER BY Von, Bis ROWS BETWEEN UNBOUNDED PRECEDING AND 1 PRECEDING) as Max_Bis
			FROM @VerlaufWithIDTable) as _) as _
	GROUP BY ID, CombineGroup;

	WITH verlaeufe_emaw_jnw_lbr_NULL as (SELECT *, 0 as IsEnd FROM @VerlaufTable UNION SELECT ID, 0, 0, 0, NULL, NULL, 1 as IsEnd FROM @VerlaufTable GROUP BY ID),
		 verläufe as (SELECT verlaeufe_aktiv.ID, 0 as EmawAktiv, 0 as JnwAktiv, 0 as LbrLeistung,
							 ISNULL(DATEADD(dd, 1, LAG(verlaeufe_emaw_jnw_lbr.Bis) OVER (PARTITION BY verlaeufe_aktiv.ID, verlaeufe_aktiv.Von ORDER BY ISNULL(verlaeufe_emaw_jnw_lbr.Von, verlaeufe_aktiv.Bis), verlaeufe_emaw_jnw_lbr.Von DESC)), verlaeufe_aktiv.Von) as Von,
							 CASE WHEN ISNULL(verlaeufe_emaw_jnw_lbr.IsEnd, 1) = 1 THEN verlaeufe_aktiv.Bis ELSE DATEADD(dd, -1, verlaeufe_emaw_jnw_lbr.Von) END as Bis
					 FROM @VerlaufAktivTable as verlaeufe_aktiv
					 LEFT OUTER JOIN verlaeufe_emaw_jnw_lbr_NULL as verlaeufe_emaw_jnw_lbr
					 ON verlaeufe_aktiv.ID = verlaeufe_emaw_jnw_lbr.ID AND (verlaeufe_emaw_jnw_lbr.IsEnd = 1 OR (verlaeufe_emaw_jnw_lbr.Von <= verlaeufe_aktiv.Bis AND verlaeufe_aktiv.Von <= verlaeufe_emaw_jnw_lbr.Bis)))
	INSERT INTO @VerlaufTable
	SELECT * FROM verläufe WHERE Von < Bis;

	INSERT INTO @VerlaufIDsTable
	SELECT AuftragID, TeilnehmerID, EmawAktiv, JnwAktiv, LbrLeistung, Von, Bis
	FROM @VerlaufTable as verlauf
	JOIN @VerlaufIDTable as verlauf_id
	ON verlauf_id.ID = verlauf.ID;

	WITH Person as (SELECT ID, CAST(TechDatenErstelltDatum as date) as Von, CAST(CASE WHEN TechDatenGeloescht = 1 THEN TechDatenGeloeschtDatum ELSE CURRENT_TIMESTAMP END as date) as Bis
					FROM [QBASE].[PersonenBase]
					WHERE LOWER(NameNachname) <> 'muster' AND NOT LOWER(NameNachname) LIKE 'muster-%' AND (TechDatenGeloescht = 0 OR (NOT TechDatenGeloeschtDatum IS NULL AND TechDatenGeloeschtDatum >= @LastDelTime AND TechDatenGeloeschtDatum > @StartDatum))),
		 BamfAz as (SELECT PersonID, MIN(Von) as Von, MAX(Bis) as Bis
						FROM (SELECT PersonID, Von, Bis, SUM(CASE WHEN (NOT prevBis IS NULL) AND prevBis >= Von THEN 0 ELSE 1 END) OVER (PARTITION BY PersonID ORDER BY Von, Bis ROWS UNBOUNDED PRECEDING) as CombineGroup
							  FROM (SELECT PersonID, Von, Bis, DATEADD(dd, 1, MAX(Bis) OVER (PARTITION BY PersonID ORDER BY Von, Bis ROWS BETWEEN UNBOUNDED PRECEDING AND 1 PRECEDING)) as prevBis
									FROM (SELECT PersonID, CAST([Referenznummern].TechDatenErstelltDatum as date) as Von, CAST(CASE WHEN [Referenznummern].TechDatenGeloescht = 1 THEN [Referenznummern].TechDatenGeloeschtDatum ELSE CURRENT_TIMESTAMP END as date) AS Bis
										  FROM [QBASE].[Referenznummern]
										  JOIN [QBASE].[Referenznummerarten] 
										  ON Referenznummerarten.ID = ArtID
										  WHERE NOT Wert IS NULL AND NOT LTRIM(Wert) = '' AND NOT PersonID IS NULL AND Referenznummerarten.EnumID IN (3, 14, 15, 16, 30, 31) AND ([Referenznummern].TechDatenGeloescht = 0 OR (NOT [Referenznummern].TechDatenGeloeschtDatum IS NULL AND [Referenznummern].TechDatenGeloeschtDatum >= @LastDelTime AND [Referenznummern].TechDatenGeloeschtDatum > @StartDatum))) as _) as _) as _
					GROUP BY PersonID), -- OVER (PARTITION BY PersonID, CombineGroup ORDER BY Von) OVER (PARTITION BY PersonID, CombineGroup ORDER BY Bis DESC)
		 BamfAz_NULL as (SELECT PersonID, Von, Bis, 0 as IsEnd FROM BamfAz UNION ALL SELECT PersonID, NULL, NULL, 1 FROM BamfAz GROUP BY PersonID),
		 PersonenBamf as (SELECT *
						FROM (SELECT Person.ID, ISNULL(DATEADD(dd, 1, LAG(BamfAz.Bis) OVER (PARTITION BY Person.ID, Person.Von ORDER BY ISNULL(BamfAz.Von, Person.Bis), BamfAz.Von DESC)), Person.Von) as Von, CASE WHEN ISNULL(BamfAz.IsEnd, 1) = 1 THEN Person.Bis ELSE DATEADD(dd, -1, BamfAz.Von) END as Bis, 0 as HatBamfAz
							FROM Person
							LEFT OUTER JOIN BamfAz_NULL as BamfAz
							ON Person.ID = BamfAz.PersonID AND (BamfAz.IsEnd = 1 OR Person.Von <= BamfAz.Bis AND Person.Bis >= BamfAz.Von)
							UNION ALL
							SELECT Person.ID, CASE WHEN Person.Von > BamfAz.Von THEN Person.Von ELSE BamfAz.Von END as Von, CASE WHEN Person.Bis < BamfAz.Bis THEN Person.Bis ELSE BamfAz.Bis END as Bis, 1 as HatBamfAz
							FROM Person
							JOIN BamfAz
							ON Person.ID = BamfAz.PersonID AND Person.Von <= BamfAz.Bis AND Person.Bis >= BamfAz.Von) as _
						WHERE Von <= Bis)
	INSERT INTO @PersonBaseTable
	SELECT ID, HatBamfAz, Von, Bis
	FROM PersonenBamf

	INSERT INTO @PersonenTable
	SELECT AuftragID, TeilnehmerID, HatBamfAz, EmawAktiv, JnwAktiv, LbrLeistung,
		   CASE WHEN Person.Von > Verlauf.Von THEN Person.Von ELSE Verlauf.Von END as Von,
		   CASE WHEN Person.Bis < Verlauf.Bis THEN Person.Bis ELSE Verlauf.Bis END as Bis
	FROM @PersonBaseTable as Person
	JOIN @VerlaufIDsTable as Verlauf
	ON Person.ID = Verlauf.TeilnehmerID AND Person.Von <= Verlauf.Bis AND Person.Bis >= Verlauf.Von;

	DECLARE @AuftragKonfigTable TABLE ( ID int NOT NULL, Anzeigename nvarchar(max), TypID int, Von date, Bis date, IsInGeActive int, IsLbrActive int ); 
	INSERT INTO @AuftragKonfigTable
	SELECT Auftraege.ID, Auftraege.Anzeigename, Auftraege.TypID, Auftraege.TechDatenErstelltDatum as Von, CASE WHEN FirmenBase.TechDatenGeloescht = 1 AND NOT FirmenBase.TechDatenGeloeschtDatum IS NULL AND (Auftraege.TechDatenGeloescht = 0 OR Auftraege.TechDatenGeloeschtDatum IS NULL OR Auftraege.TechDatenGeloeschtDatum > FirmenBase.TechDatenGeloeschtDatum) THEN FirmenBase.TechDatenGeloeschtDatum ELSE ISNULL(Auftraege.TechDatenGeloeschtDatum, CURRENT_TIMESTAMP) END as Bis, CASE WHEN AuftraegeTypen.InGeUnterstuetzung = 1 AND NOT IsInGeActive IS NULL AND IsInGeActive = 1 THEN 1 ELSE 0 END as IsInGeActive, ISNULL(CAST(IsLbrActive as int), 0) as IsLbrActive
		FROM QBASE.Auftraege
		JOIN QBASE.FirmenBase
		ON FirmenBase.ID = MandantenID
		LEFT OUTER JOIN QBASE.AuftraegeTypen
		ON AuftraegeTypen.ID = TypID
		LEFT OUTER JOIN [QBASE].AuftraegeKonfig
		ON AuftragID = Auftraege.ID
		WHERE (Auftraege.TechDatenGeloescht = 0 OR (NOT Auftraege.TechDatenGeloeschtDatum IS NULL AND Auftraege.TechDatenGeloeschtDatum >= @LastDelTime AND Auftraege.TechDatenGeloeschtDatum > @StartDatum )) AND
			  (FirmenBase.TechDatenGeloescht = 0 OR (NOT FirmenBase.TechDatenGeloeschtDatum IS NULL AND Auftraege.TechDatenGeloeschtDatum >= @LastDelTime AND FirmenBase.TechDatenGeloeschtDatum > @StartDatum AND Auftraege.TechDatenErstelltDatum < FirmenBase.TechDatenGeloeschtDatum))
		  
	SELECT Verlauf.AuftragID, Verlauf.TeilnehmerID, Anzeigename, AuftragsTyp.Bezeichnung as Typ, 
		   CAST(IsInGeActive & HatBamfAz as bit) as BamfAktiv, CAST(EmawAktiv as bit) as EmawAktiv, CAST(JnwAktiv as bit) as JnwAktiv, 
		   CASE WHEN LbrLeistung = 2 THEN CAST(1 as bit)
				WHEN Auftrag.IsLbrActive = 1 AND LbrLeistung = 1 AND 
					 EXISTS(SELECT 1 FROM QBASE.Auftraege WHERE ID = Auftrag.ID AND TechDatenGeloescht = 0) AND 
					 EXISTS(SELECT 1 FROM QBASE.PersonenBase WHERE ID = Verlauf.TeilnehmerID AND TechDatenGeloescht = 0) THEN CAST(1 as bit)
				ELSE CAST(0 as bit) END AS LbrAktiv, 
		   CASE WHEN Auftrag.Von > Verlauf.Von THEN Auftrag.Von ELSE Verlauf.Von END as Von,
		   CASE WHEN Auftrag.Bis < Verlauf.Bis THEN Auftrag.Bis ELSE Verlauf.Bis END as Bis
	FROM @AuftragKonfigTable as Auftrag
	JOIN @PersonenTable as Verlauf
	ON Verlauf.AuftragID = Auftrag.ID AND Auftrag.Von <= Verlauf.Bis AND Auftrag.Bis >= Verlauf.Von
	JOIN QBASE.AuftraegeTypen as AuftragsTyp
	ON Auftrag.TypID = AuftragsTyp.ID
END
ROLLBACK TRANSACTION";

  private static string HoleBenutzer = @"
BEGIN TRANSACTION

SET ROWCOUNT 0 
SET TEXTSIZE 2147483647 
SET NOCOUNT ON 
SET CONCAT_NULL_YIELDS_NULL ON 
SET ARITHABORT ON 
SET QUERY_GOVERNOR_COST_LIMIT 0 
SET DEADLOCK_PRIORITY LOW 
SET ANSI_NULLS ON 
SET ANSI_NULL_DFLT_ON ON 
SET ANSI_PADDING ON 
SET ANSI_WARNINGS ON 
SET CURSOR_CLOSE_ON_COMMIT OFF 
SET IMPLICIT_TRANSACTIONS OFF 
SET QUOTED_IDENTIFIER ON
SET NOEXEC, PARSEONLY, FMTONLY OFF

SELECT Kürzel, Von, CASE WHEN NextVon IS NULL OR Bis < NextVon THEN Bis ELSE NextVon END Bis, OSVersion, NetFxVersion, SoftwareVersion
FROM (
SELECT Kürzel, Von, Bis, LEAD(Von) OVER (PARTITION BY Kürzel ORDER BY Von, Bis) as NextVon, OSVersion, NetFxVersion, SoftwareVersion
FROM (
SELECT Kürzel, MIN(Von) as Von, MAX(Bis) as Bis, OSVersion, NetFxVersion, SoftwareVersion
FROM (SELECT Kürzel, Von, Bis, SUM(CASE WHEN MaxBis >= Von AND OSVersion = LastOsVersion AND NetFxVersion = LastNetFxVersion AND SoftwareVersion = LastSoftwareVersion THEN 0 ELSE 1 END) OVER (PARTITION BY Kürzel ORDER BY Von, Bis ROWS UNBOUNDED PRECEDING) as CombineColumn, OSVersion, NetFxVersion, SoftwareVersion
FROM (SELECT Kürzel, Von, Bis, MAX(Bis) OVER (PARTITION BY Kürzel ORDER BY Von, Bis ROWS BETWEEN UNBOUNDED PRECEDING AND 1 PRECEDING) as MaxBis, OSVersion, NetFxVersion, SoftwareVersion, LAG(OSVersion) OVER (PARTITION BY Kürzel ORDER BY Von, Bis) as LastOsVersion, LAG(NetFxVersion) OVER (PARTITION BY Kürzel ORDER BY Von, Bis) As LastNetFxVersion, Lag(SoftwareVersion) OVER (PARTITION BY Kürzel ORDER BY Von, Bis) as LastSoftwareVersion
FROM (SELECT CASE WHEN KürzelEnde = 0 THEN Name ELSE SUBSTRING(Name, 1, KürzelEnde-1) END as Kürzel, Von, Bis, OSVersion, NetFxVersion, SoftwareVersion
FROM (SELECT CHARINDEX(CHAR(30), Name) as KürzelEnde, Name, LastLogin as Von, ISNULL(Logoff, LastPing) as Bis, OSVersion, NetFxVersion, SoftwareVersion
	  FROM [Common].[LogAp]
	  WHERE LastLogin >= @StartDatum AND NOT Name LIKE 'NSUP%' AND NOT ISNULL(Logoff, LastPing) IS NULL AND ISNULL(Logoff, LastPing) > LastLogin) as _) as _) as _) as _
GROUP BY Kürzel, CombineColumn, OSVersion, NetFxVersion, SoftwareVersion) as _) as _

ROLLBACK TRANSACTION
";

  private static string HoleFehler = @"
BEGIN TRANSACTION

SET ROWCOUNT 0 
SET TEXTSIZE 2147483647 
SET NOCOUNT ON 
SET CONCAT_NULL_YIELDS_NULL ON 
SET ARITHABORT ON 
SET QUERY_GOVERNOR_COST_LIMIT 0 
SET DEADLOCK_PRIORITY LOW 
SET ANSI_NULLS ON 
SET ANSI_NULL_DFLT_ON ON 
SET ANSI_PADDING ON 
SET ANSI_WARNINGS ON 
SET CURSOR_CLOSE_ON_COMMIT OFF 
SET IMPLICIT_TRANSACTIONS OFF 
SET QUOTED_IDENTIFIER ON
SET NOEXEC, PARSEONLY, FMTONLY OFF

;
WITH Error_Data as (SELECT ID, Datum, Details, IsError, CASE WHEN LAG(IsError) OVER (PARTITION BY SessionID ORDER BY Datum) = 1 THEN LAG(ID) OVER (PARTITION BY SessionID ORDER BY Datum) ELSE 0 END As PrevError
					FROM (SELECT ID, Datum, Details, SessionID, CASE WHEN Details COLLATE SQL_Latin1_General_CP1_CS_AS LIKE '%ERROR: %' THEN 1 ELSE 0 END as IsError FROM Common.Log WHERE Datum >= @StartDatum AND NOT SessionID IS NULL) as _),
	 Errors as (SELECT ID, CAST(Datum as date) as Datum, RTRIM(REPLACE(SUBSTRING(Details, Error_Prefix, CASE WHEN Error_Second_Bei > 0 THEN Error_Second_Bei
																								 WHEN Error_Second_At > 0 THEN Error_Second_At
																								 WHEN Error_end > 0 THEN Error_end
																								 ELSE LEN(Details) END - Error_Prefix), '\r\n', '')) as Error
				FROM (SELECT *, CHARINDEX('   bei ', Details, Error_First_Bei+1) as Error_Second_Bei, CHARINDEX('   at ', Details, Error_First_At+1) as Error_Second_At
					  FROM (SELECT *, CHARINDEX('   bei ', Details, Error_start) as Error_First_Bei, CHARINDEX('   at ', Details, Error_start) as Error_First_At, CHARINDEX('"",""exception', Details, Error_start) as Error_end, CASE WHEN Error_start > 0 THEN Error_start+17 ELSE 8 END as Error_Prefix
							FROM (SELECT *, CHARINDEX('essage"":""', Details) as Error_start
								  FROM Error_Data WHERE IsError = 1) as _) as _) as _),
	 FilterErrorMessages as (SELECT *, CASE WHEN Error_start = 0 THEN 0 ELSE CHARINDEX(' (', Details, Error_start) END as Error_end
							 FROM (SELECT *, CASE WHEN Art_end = 0 THEN 0 ELSE CHARINDEX('->', Details, Art_end) END as Error_start
								   FROM (SELECT *, CASE WHEN Art_start = 0 THEN 0 ELSE CHARINDEX(']', Details, Art_start) END as Art_end
										 FROM (SELECT PrevError, Details, CHARINDEX('[', Details, 0) as Art_start
											   FROM Error_Data WHERE IsError = 0 AND PrevError <> 0) as _) as _) as _),
	 ErrorMessages as (SELECT PrevError,
							  CASE WHEN Art_start > 0 AND Art_end - 1 > Art_start AND Error_start > 0 THEN SUBSTRING(Details, Art_start + 1, Art_end - Art_start - 1) ELSE 'Fehler Unterdrückt' END as Art,
							  CASE WHEN Art_start > 0 AND Art_end - 1 > Art_start AND Error_start > 0 AND Error_end > 0 THEN SUBSTRING(Details, Error_start+3, Error_end-Error_start-2) ELSE NULL END as Selected
						FROM FilterErrorMessages)
SELECT Datum, ISNULL(Art, 'Session Beendet') as Art, CASE WHEN Selected IS NULL THEN NULL WHEN Selected = ' ' THEN 'Programm Beenden' ELSE RTRIM(Selected) END as Selected, Error, Count(*)
FROM Errors
LEFT OUTER JOIN ErrorMessages
ON ErrorMessages.PrevError = Errors.ID
GROUP BY Art, Selected, Datum, Error
ORDER BY Datum, Art, Selected, Error

ROLLBACK TRANSACTION";
}

/*
 * Keeps record locks as rows in the LockEntry table, keyed by table name and an integer primary
 * key, and hands callers TransactionLock objects that describe each outcome. LockAsync reads the
 * rows for the requested entities and deletes rows older than the timeout. If any rows remain, it
 * reports their holders; if none do, it inserts new rows with database-issued ids and retries the
 * insert once. Inserted locks join an in-memory list guarded by a lock object, and a task
 * scheduled by the singleton keeps refreshing their row times so they do not expire. UnlockAsync
 * takes entries off that list and deletes their rows, and the synchronous wrappers run the async
 * methods to completion.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Raldero.Infrastructure.Threading;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers.Data;
using Microsoft.EntityFrameworkCore;

namespace Priletra.life.Managers.Data;

public class DataManager
{
    public const int DefaultLockCheckInterval = 30000;
    public const int DefaultLockTimeout = 60000;

    /// <summary>
    /// Created lazily by Instance; the constructor throws if it is already set, so only the first
    /// construction schedules the keep-alive task.
    /// </summary>
    private static DataManager? instance;

    /// <summary>
    /// Passed to the scheduler as the condition for running EnsureKeepAlive, so refreshes depend on
    /// at least one registered lock existing.
    /// </summary>
    public bool HasInstances
    {
        get
        {
            return ActiveLockEntries.Any();
        }
    }

    public int LockTimeout = DefaultLockTimeout;

    private Lock ActiveLockEntriesLock = new();
    /// <summary>
    /// Locks that LockAsync successfully inserted, removed again by UnlockAsync; any access must
    /// hold ActiveLockEntriesLock.
    /// </summary>
    private List<TransactionLock> ActiveLockEntries = [];

    public DataManager()
    {
        if (instance != null)
        {
            throw new InvalidOperationException("This class is singleton.");
        }

        // First run is 30000 ms after construction, then every 30000 ms, half of the 60000 ms
        // expiry, so a refreshed row never looks expired to LockAsync.
        TaskManager.AddScheduled(EnsureKeepAlive, ()=> HasInstances, DateTime.Now.AddMilliseconds(DefaultLockCheckInterval), TimeSpan.FromMilliseconds(DefaultLockCheckInterval));
    }

    private async void EnsureKeepAlive()
    {
        try
        {
            await using var db = ConnectionManager.NewDataContext(null);
            
            // Uses the database clock, the same clock LockAsync compares against, so the local
            // machine time plays no part.
            var time = db.ServerTime;
            TransactionLock[] snapshot;
            lock (ActiveLockEntriesLock)
            {
                // Copies the list under the lock so the database update runs without blocking
                // LockAsync and UnlockAsync from changing it.
                snapshot = ActiveLockEntries.ToArray();
            }
            // Fake locks own no row, so only real lock ids are refreshed, each id once.
            var lockUIds = snapshot.Where(x => !x.IsFakeLock).Select(x => x.Id).Distinct().ToArray();
            await db.LockEntry.Where(x => lockUIds.Contains(x.UId)).ExecuteUpdateAsync(x => x.SetProperty(p => p.Time, v => time));
        }
        catch (Exception ex)
        {
            // A failed refresh is only logged; the next scheduled run tries again.
            Log.Warn($"LOCK: keep-alive refresh failed: {ex.Message}");
        }
    }

    internal static DataManager Instance
    {
        get
        {
            return instance ?? (instance = new DataManager());
        }
    }


    public static async Task<TransactionLock[]> LockAsync<T>(T[] Entities, string UserFriendlyFunctionName, IEnumerable<TransactionLock>? ExistingLocks = default)
        where T : CommonEntityBase
    {
        // Only undisposed existing locks count as held by the caller when matching rows below.
        var activeLocks = (ExistingLocks ?? []).Where(x => x is { IsDisposed: false }).ToArray() ?? [];
        

        // One result per entity, in input order; this array is what the method returns.
        var LockResult = Entities.Select(x =>
        {
            var primaryKey = GetPrimaryKeyValue(x);
            return new TransactionLock(x, primaryKey.tableName, primaryKey.primaryKey);
        }).ToArray();


        var db = ConnectionManager.NewDataContext(nameof(LockAsync));
        Exception? error = null;
        try
        {
            var serverTime = db.ServerTime;
            // At most two passes: a failed insert in the first pass is retried once in the second.
            for (int attemp = 0; attemp < 2; attemp++)
            {
                //get entries by full references name
                var keys = LockResult.Where(x => !x.IsFakeLock).Select(x => $"{x.PrimaryKeyTableName}[{x.PrimaryKeyValue}]").ToList();
                // Matches rows by the composite text "Table[key]" built on both sides, e.g.
                // "Order[42]".
                var lockEntries = await db.LockEntry.Where(x => keys.Contains(x.TableName + "[" + x.PrimaryKey + "]")).ToArrayAsync();
                // A row is expired when its time plus 60000 ms is before server time, e.g. a row
                // stamped 10:00:00 counts as expired at 10:01:05.
                var expiredEntries = lockEntries
                    .Where(x => x.Time.AddMilliseconds(DefaultLockTimeout) < serverTime)
                    .ToArray();

                if (expiredEntries.Any())
                {
                    Log.Warn($"LOCK: Auto remove lock, because of timeout for {string.Join("; ", expiredEntries.Select(x => $"{x.TableName}[{x.PrimaryKey}]").ToArray())}");
                    var removed = expiredEntries.Select(x => (x.TableName, x.PrimaryKey)).ToArray();
                    db.LockEntry.RemoveRange(expiredEntries);
                    await db.SaveChangesAsync();

                    // Drops the deleted rows from the local array so they are not reported as held
                    // locks.
                    lockEntries = lockEntries.Where(x => !removed.Contains((x.TableName, x.PrimaryKey))).ToArray();
                }

                foreach (var item in lockEntries)
                {
                    // Parses the row's stored Data into a temporary lock to copy the holder
                    // details, then disposes it in finally.
                    var lockItem = TransactionLock.Create(item.Data, true);
                    try
                    {
                        // Single throws if no result or several results match, e.g. the same
                        // entity passed twice; the error ends both loops and is rethrown after the
                        // context is disposed.
                        var result = LockResult.Single(x => x.PrimaryKeyTableName == item.TableName && x.PrimaryKeyValue == item.PrimaryKey);
                        result.Reason = lockItem.Reason;
                        result.UserAcronym = lockItem.UserAcronym;
                        result.UserFullname = lockItem.UserFullname;
                        result.DbItem = item;
                        // A row counts as the caller's own only if its UId equals an existing
                        // lock's Id; otherwise the result is marked fake and carries the holder's
                        // details.
                        result.IsFakeLock = !activeLocks.Any(x => x.Id == item.UId);
                        if (!result.IsFakeLock)
                        {
                            result.Id = activeLocks.Single(x => x.Id == item.UId).Id;
                        }

                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }finally
                    {
                        if(lockItem != null)
                            await lockItem.DisposeAsync();
                    }

                    if (error != null)
                        break;
                }

                if (error != null)
                    break;

                // Any remaining row means no insert is attempted, and the caller's existing locks
                // that share an Id with a result are disposed before leaving the loop.
                if (lockEntries.Any())
                {
                    foreach (var locked in activeLocks.Where(x => LockResult.Any(l => l.Id == x.Id)))
                    {
                        await locked.DisposeAsync();
                    }

                    break;
                }
                else
                {

                    var notfakeLocks = LockResult.Where(x => !x.IsFakeLock).ToArray();
                    // One new id per lock to insert; ids are assigned by each lock's position in
                    // notfakeLocks.
                    var uids = await db.GetNewGuids(notfakeLocks.Length);
                    
                    foreach (var item in notfakeLocks)
                    {
                        var uid = uids[Array.IndexOf(notfakeLocks, item)];
                        
                        item.Reason = UserFriendlyFunctionName;
                        // Data is stored from item.ToString(), the text that
                        // TransactionLock.Create parses when another call finds this row.
                        var lockEntry = new LockEntry
                        {
                            TableName = item.PrimaryKeyTableName,
                            PrimaryKey = item.PrimaryKeyValue,
                            Data = item.ToString(),
                            Time = serverTime,
                            UId = uid
                        };
                        db.LockEntry.Add(lockEntry);
                        item.DbItem = lockEntry;
                        item.Id = uid;
                    }

                    try
                    {
                        await db.SaveChangesAsync();
                        foreach (var item in notfakeLocks)
                            item.IsFakeLock = false;
                        // Only results that got a row are registered, so the keep-alive task
                        // refreshes exactly the rows this process owns.
                        lock (Instance.ActiveLockEntriesLock)
                        {
                            foreach (var lockItem in LockResult.Where(x=> x.DbItem != null))
                            {
                                Instance.ActiveLockEntries.Add(lockItem);
                            }
                        }
                        break; //everything is handled
                    }
                    catch (DbUpdateException ex)
                    {
                        // Detaching the failed rows keeps the retry's SaveChangesAsync from
                        // sending them again; cleared DbItem values mark results without a row.
                        foreach (var item in notfakeLocks)
                        {
                            db.Entry(item.DbItem!).State = EntityState.Detached;
                            item.DbItem = null;
                        }
                        // When the second save fails too, results that got no row are marked fake
                        // and carry the database message as their reason.
                        if (attemp > 0)
                            foreach (var item in LockResult.Where(x => x.DbItem == null))
                            {
                                item.IsFakeLock = true;
                                item.Reason = ex.Message;
                            }
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            error = ex;
        }

        // The context is disposed before any captured error is rethrown, on both the success and
        // failure paths.
        await db.DisposeAsync();
        if (error != null)
        {
            throw error;
        }

        return LockResult.ToArray();
    }

    /// <summary>
    /// Wraps a single entity and optional existing lock into arrays and returns the one result.
    /// </summary>
    public  static async Task<TransactionLock> LockAsync<T>(T Entity, string UserFriendlyFunctionName, TransactionLock? ExistingLock = default) 
        where T : CommonEntityBase
        => (await LockAsync([Entity], UserFriendlyFunctionName, ExistingLock != default ? [ExistingLock] : default)).First();

    
    [SuppressMessage("ReSharper.DPA", "DPA0002: Excessive memory allocations in SOH", MessageId = "type: System.Object[]"),
     SuppressMessage("ReSharper.DPA", "DPA0000: ADO.NET excessive stored procedure executions", MessageId = "count: 100")]
    public static TransactionLock Lock<T>(T Entity, string UserFriendlyFunctionName, TransactionLock? ExistingLock = default) 
        where T : CommonEntityBase
        => AsyncHelper.RunSync(async () => await LockAsync(Entity, UserFriendlyFunctionName, ExistingLock));

    [SuppressMessage("ReSharper.DPA", "DPA0003: Excessive memory allocations in LOH", MessageId = "type: System.Object[]"),
     SuppressMessage("ReSharper.DPA", "DPA0000: ADO.NET excessive stored procedure executions", MessageId = "count: 100")]
    public static TransactionLock[] Lock<T>(T[] Entities, string UserFriendlyFunctionName, TransactionLock[]? ExistingLocks = default)
        where T : CommonEntityBase
        => AsyncHelper.RunSync(async () => await LockAsync(Entities, UserFriendlyFunctionName, ExistingLocks));

    public static async Task UnlockAsync(TransactionLock ExistingLock)
        => await UnlockAsync(new TransactionLock[] {ExistingLock});
    
    public static async Task UnlockAsync(TransactionLock[] ExistingLocks)
    {
        // A null array throws; locks that are already disposed are skipped entirely.
        ExistingLocks = (ExistingLocks ?? throw new ArgumentNullException(nameof(ExistingLocks))).Where(x => x is { IsDisposed: false }).ToArray();

        var dbUIds = ExistingLocks
            .Select(x => x.Id)
            .ToList();
        var db = ConnectionManager.NewDataContext(nameof(UnlockAsync));
        Exception? error = null;
        try
        {
            // Each lock is marked fake with an invalid-lock reason and dropped from the active
            // list before its row is deleted, so keep-alive stops refreshing it.
            lock (Instance.ActiveLockEntriesLock)
            {
                foreach (var ExistingLock in ExistingLocks)
                {
                    ExistingLock.IsFakeLock = true;
                    ExistingLock.Reason = "Sperre ist nicht mehr gültig.";
                    Instance.ActiveLockEntries.Remove(ExistingLock);
                }
            }

            // Deletes the rows by UId in a single statement; the delete is skipped when no ids
            // remain.
            if (dbUIds.Any())
                await db.LockEntry.Where(x => dbUIds.Contains(x.UId)).ExecuteDeleteAsync();
        }
        catch (Exception ex)
        {
            error = ex;
        }

        await db.DisposeAsync();
        if (error != null)
        {
            throw error;
        }
    }
    
    public static void Unlock(TransactionLock ExistingLock)
        => AsyncHelper.RunSync(async () => await UnlockAsync(ExistingLock));

    public static void Unlock(TransactionLock[] ExistingLocks)
        => AsyncHelper.RunSync(async () => await UnlockAsync(ExistingLocks));

    /// <summary>
    /// True if any row exists for the entity's table and key, whoever holds it and however old the
    /// row is.
    /// </summary>
    public static bool HasLock<T>(T entity)
        where T : CommonEntityBase
    {
        using var db = ConnectionManager.NewDataContext(nameof(HasLock));

        var primaryKey = GetPrimaryKeyValue(entity);
        return db.LockEntry.Any(x => x.TableName == primaryKey.tableName && x.PrimaryKey == primaryKey.primaryKey);
    }

    public static async Task<bool> HasLockAsync<T>(T entity)
        where T : CommonEntityBase
    {
        var db = ConnectionManager.NewDataContext(nameof(HasLockAsync));

        try
        {
            var primaryKey = GetPrimaryKeyValue(entity);
            return await db.LockEntry.AnyAsync(x => x.TableName == primaryKey.tableName && x.PrimaryKey == primaryKey.primaryKey);
        }
        finally
        {   
            if(db != null)
                await db.DisposeAsync();
        }
    }

    /// <summary>
    /// Reads the table name and the first primary key property from the EF model, so a composite
    /// key is identified by its first column only.
    /// </summary>
    private static (string tableName, long primaryKey) GetPrimaryKeyValue<T>(T entity) 
        where T : CommonEntityBase
    {
        using var db = ConnectionManager.NewDataContext(nameof(GetPrimaryKeyValue));
        
        var entityType = db.Model.FindEntityType(typeof(T));
        var tableName = entityType.GetTableName();
        var primaryKeyName = (entityType.FindPrimaryKey()
                         ?? throw new Exception("Primary key not found.")).Properties.First()
            .Name;

        var primaryKeyValue = db.Entry(entity).CurrentValues[primaryKeyName];
        // The key is widened to long, e.g. an int 42 becomes 42L; any other key type throws.
        long primaryKey = primaryKeyValue switch
        {
            int @int => @int,
            long @long => @long,
            _ => throw new Exception("Primary key must be from type int or long.")
        };

        return (tableName, primaryKey);
    }
}

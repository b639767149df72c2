/*
 * Uses reflection over Entity Framework's non-public fields to reach objects the public Database
 * API hides: the owning DbContext, the EntityConnection, the current EntityTransaction and the
 * store DbTransaction beneath it. The lookups chain together. GetStoreTransaction calls
 * GetCurrentEntityTransaction, which calls GetEntityConnection. Each factory getter wraps the
 * context from GetDbContext. An EntityKey can also be rendered as a semicolon-separated string.
 */
using System;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Reflection;
using System.Text;

internal static class DatabaseExtensions2
{
    extension(Database database)
    {
        public DefaultConnectionFactory GetDbContextAdapter() => new DefaultConnectionFactory(database.GetDbContext());
        public SecondaryConnectionFactory GetDbContextAccessor() => new SecondaryConnectionFactory(database.GetDbContext());
        public QuaternaryConnectionFactory GetDbContextReader() => new QuaternaryConnectionFactory(database.GetDbContext());
        public SqlConnectionFactory GetDbContextWriter() => new SqlConnectionFactory(database.GetDbContext());
        public FallbackConnectionFactory GetDbContextProvider() => new FallbackConnectionFactory(database.GetDbContext());

        // Direct cast, so a connection of another type throws InvalidCastException instead of
        // returning null.
        public T GetConnection<T>() where T : DbConnection => (T)database.Connection;

        public T GetOwnerContext<T>()
        {
            // If a field name is absent from the runtime type, GetField returns null and the
            // chained GetValue call throws NullReferenceException.
            var internalContext = database.GetType().GetField("_internalContext", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(database);

            // _owner is looked up on the base type of the internal context, so the field must be
            // declared on that parent class, not on the runtime class itself.
            return (T)internalContext.GetType().BaseType.GetField("_owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(internalContext);
        }

        public DbContext GetDbContext()
        {
            var internalContext = database.GetType().GetField("_internalContext", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(database);

            return (DbContext)internalContext.GetType().BaseType.GetField("_owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(internalContext);
        }

        public DbTransaction GetStoreTransaction()
        {
            var entityTransaction = database.GetCurrentEntityTransaction();

            // Returns null when the entity connection has no current transaction.
            if (!(entityTransaction != null))
                return null;

            return (DbTransaction)entityTransaction.GetType().GetField("_storeTransaction", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(entityTransaction);
        }

        public EntityConnection GetEntityConnection()
        {
            var internalContext = database.GetType().GetField("_internalContext", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(database);

            // The internal context's method is found by name and invoked with no arguments; the
            // Connection of the ObjectContext it returns is cast to EntityConnection.
            return (EntityConnection)((ObjectContext)internalContext.GetType().GetMethod("GetObjectContextWithoutDatabaseInitialization", BindingFlags.Public | BindingFlags.Instance).Invoke(internalContext, null)).Connection;
        }

        public EntityTransaction GetCurrentEntityTransaction()
        {
            var entityConnection = database.GetEntityConnection();

            // This field is null while no transaction is open, which GetStoreTransaction turns
            // into a null result.
            return (EntityTransaction)entityConnection.GetType().GetField("_currentTransaction", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(entityConnection);
        }

        // A null store transaction casts to null rather than throwing.
        public T GetStoreTransactionAs<T>() where T : DbTransaction => (T)database.GetStoreTransaction();
    }

    extension(EntityTransaction entityTransaction)
    {
        public DbTransaction GetEntityStoreTransaction()
        {
            // Allows calling on a null receiver, returning null.
            if (!(entityTransaction != null))
                return null;

            return (DbTransaction)entityTransaction.GetType().GetField("_storeTransaction", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(entityTransaction);
        }

        public T GetEntityStoreTransactionAs<T>() where T : DbTransaction => (T)entityTransaction.GetEntityStoreTransaction();
    }

    extension(EntityKey entityKey)
    {
        // Example: set "Orders" with key Id=5 yields "EntitySet=Orders;Id=5". Temporary keys yield
        // only "EntitySet=Orders" because their values are skipped.
        internal String ToEntityKeyString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("EntitySet=").Append(entityKey.EntitySetName);
            if (!entityKey.IsTemporary)
            {
                foreach (EntityKeyMember keyData in entityKey.EntityKeyValues)
                {
                    builder.Append(';').Append(keyData.Key).Append("=").Append(keyData.Value);
                }
            }

            return builder.ToString();
        }
    }
}

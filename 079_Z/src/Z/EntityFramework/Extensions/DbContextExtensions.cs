/*
 * Saves a DbContext's pending changes with bulk operations in place of the normal SaveChanges
 * path. BulkSaveChangesInternal runs an optional pre-save hook and validation, then hands the
 * whole save to BulkSaver when useBulkSaver is set and either a custom Oracle provider is
 * configured or, with no custom provider, the connection is recognised as supported. Otherwise it
 * reads the ObjectStateManager by reflection, detects changes, validates through
 * PullAndValidateChanges, detects soft deletes, and passes groups of added, modified and deleted
 * state entries in a fixed order to BulkEntityWriter. One BulkConnectionSetup is shared: its
 * ConfigureConnection goes to every writer, and its OwnsConnection and CreatedTransaction are read
 * afterwards to commit, roll back or close. PullAndValidateChanges drives Entity Framework's
 * internal UpdateTranslator by reflection to run the checks SaveChanges performs.
 */
namespace Z.EntityFramework.Extensions
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Data.Entity.Core;
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Validation;
    using System.Data.SqlClient;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using Z.BulkOperations;

    public static partial class DbContextExtensions
    {
        /// <summary>
        /// Save all changes using bulk operation.
        /// </summary>
        /// <param name="this">
        /// The DbContext.
        /// </param>
        /// <param name="useBulkSaver">
        /// True to let supported providers save through the bulk saver.
        /// </param>
        /// <param name="bulkAction">
        /// The bulk operation options.
        /// </param>
        internal static void BulkSaveChangesInternal(this DbContext @this, bool useBulkSaver, Action<BulkOperation> bulkAction, bool isAsync)
        {
            // The setup carries the caller's callback and the context; its ConfigureConnection
            // becomes the configure action handed to every BulkEntityWriter call below, so all
            // writes go through the same setup object.
            var connectionSetup = new BulkConnectionSetup();
            connectionSetup.Callback = bulkAction;
            connectionSetup.Context = @this;

            // pre information extraction
            if (EntityFrameworkManager.PreBulkSaveChanges != null)
            {
                // The hook runs before validation and provider detection, so it sees the context
                // exactly as the caller left it.
                EntityFrameworkManager.PreBulkSaveChanges(@this);
            }

            if (@this.Configuration.ValidateOnSaveEnabled)
            {
                // Any validation error stops the save here, before any provider check or write, so
                // nothing reaches the database.
                var entityErrors = @this.GetValidationErrors();
                if (entityErrors.Any())
                {
                    throw new DbEntityValidationException("Validation failed for one or more entities. See 'EntityValidationErrors' property for more details.", entityErrors);
                }
            }

            // Object.ToString defaults to the full type name, so the lowercased string acts as a
            // provider fingerprint for substring checks such as "npgsql"; the invariant culture
            // keeps lowercasing independent of the current culture.
            var connectionStringSmall = @this.Database.Connection.ToString().ToLower(CultureInfo.InvariantCulture);
            // The exact type name allows a strict match, such as
            // Microsoft.Data.SqlClient.SqlConnection, without referencing that assembly.
            var connectionStringFullName = @this.Database.Connection.GetType().FullName;

            // Oracle
            if (useBulkSaver && EntityFrameworkManager.CustomProvider != null && (EntityFrameworkManager.CustomProvider.ProviderType == ProviderType.Oracle || EntityFrameworkManager.CustomProvider.ProviderType == ProviderType.OracleDevArt || EntityFrameworkManager.CustomProvider.ProviderType == ProviderType.OracleManaged))
            {
                // Any of the three Oracle custom provider types sends the entire save to BulkSaver
                // and skips everything below.
                new BulkSaver(@this, bulkAction).Execute();
                return;
            }

            // Connection sniffing happens only with no custom provider; a custom provider of a
            // non-Oracle type always falls through to the entry-by-entry path below.
            if (useBulkSaver && EntityFrameworkManager.CustomProvider == null)
            {
                // MySQL counts as supported only when UseMySqlEntityFrameworkPropagation is also
                // enabled.
                var isMySql = connectionStringSmall.Contains("mysql.data") || connectionStringSmall.Contains("devart.data.mysql");
                // Profiler appender connections are matched by type name prefix and qualify only
                // through the inner connection checks below.
                var isHibernatingRhinos = connectionStringFullName.StartsWith("HibernatingRhinos.Profiler.Appender", StringComparison.InvariantCulture);

                // Because || short-circuits, the unwrap calls run only when the wrapper's name
                // matched. Example: a profiled connection wrapping a SqlConnection qualifies, but
                // the same wrapper around an Npgsql connection does not, since for that wrapper
                // only SqlConnection is tested.
                var isSupportedProvider = @this.Database.Connection is SqlConnection || connectionStringFullName == "Microsoft.Data.SqlClient.SqlConnection" || connectionStringSmall.Contains("npgsql") || connectionStringSmall.Contains("sqliteconnection") ||
                                        (isMySql && EntityFrameworkManager.UseMySqlEntityFrameworkPropagation) ||
                                        connectionStringSmall.Contains("devart.data.oracle.oracleconnection") || connectionStringSmall.Contains("oracle.dataaccess") || connectionStringSmall.Contains("oracle.manageddataaccess") || connectionStringSmall.Contains("effort.provider.effortconnection") ||
                                        (connectionStringSmall.Contains("glimpsedbconnection") && ConnectionFactory.UnwrapInnerConnection(@this.Database.Connection) is SqlConnection) ||
                                        (connectionStringSmall.Contains("stackexchange.profiling.data.profileddbconnection") && ConnectionFactory.UnwrapWrappedConnection(@this.Database.Connection) is SqlConnection) ||
                                        (isHibernatingRhinos && ConnectionFactory.UnwrapInnerConnectionOrInner(@this.Database.Connection) is SqlConnection) ||
                                        (isHibernatingRhinos && ConnectionFactory.UnwrapInnerConnectionOrInner(@this.Database.Connection).ToString().ToLower(CultureInfo.InvariantCulture).Contains("devart.data.oracle.oracleconnection")) ||
                                        (isHibernatingRhinos && ConnectionFactory.UnwrapInnerConnectionOrInner(@this.Database.Connection).ToString().ToLower(CultureInfo.InvariantCulture).Contains("oracle.dataaccess")) ||
                                        (isHibernatingRhinos && ConnectionFactory.UnwrapInnerConnectionOrInner(@this.Database.Connection).ToString().ToLower(CultureInfo.InvariantCulture).Contains("oracle.manageddataaccess"));

                if (isSupportedProvider)
                {
                    // A supported provider hands the whole save to BulkSaver and returns without
                    // touching the state manager here.
                    new BulkSaver(@this, bulkAction).Execute();
                    return;
                }
            }

            // 
            // Prepare
            // 

            var skipPropagationAndAcceptChanges = false;

            // The callback is run once on a throwaway BulkOperation only to read
            // SkipPropagationAndAcceptChanges, which is then disposed; with a null callback the
            // flag stays false.
            if (bulkAction != null)
            {
                using (var bulk = new BulkOperation())
                {
                    bulkAction(bulk);
                    skipPropagationAndAcceptChanges = bulk.SkipPropagationAndAcceptChanges;
                }
            }

            var objectContextPrepare = ((IObjectContextAdapter)@this).ObjectContext;
            // The state manager is read from a non-public field; a missing field throws, while a
            // null value returns without writing anything.
            var fieldPrepare = GetRealType(objectContextPrepare).GetField("_objectStateManager", BindingFlags.NonPublic | BindingFlags.Instance);
            if (fieldPrepare == null)
            {
                throw new Exception("Field: _objectStateManager is null.");
            }
            var propertyPrepare = (ObjectStateManager)fieldPrepare.GetValue(objectContextPrepare);
            if (propertyPrepare == null)
            {
                return;
            }

            if (@this.Configuration.AutoDetectChangesEnabled)
            {
                // DetectChanges is invoked by reflection only when auto detection is on, so
                // property edits on tracked entities show up as Modified entries before they are
                // enumerated.
                propertyPrepare.GetType().GetMethod("DetectChanges", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(propertyPrepare, null);
            }

            if (@this.Configuration.ValidateOnSaveEnabled)
            {
                // Validation runs after change detection so the freshly detected modifications are
                // checked too.
                PullAndValidateChanges(@this);
            }

            if (@this.Configuration.SoftDelete.IsEnabled)
            {
                // Soft delete detection runs before any entry lists are taken, so the entries it
                // affects land in the groups below.
                @this.Configuration.SoftDelete.DetectSoftDelete(DataExportExtensions.GetObjectContext(@this));
            }

            // Both start cleared; after the writes a non-null transaction is committed and an
            // owned connection closed.
            connectionSetup.OwnsConnection = false;
            connectionSetup.CreatedTransaction = null;
            Action<BulkOperation> configureBulk = connectionSetup.ConfigureConnection;

            try
            {
                // The first three groups are materialised before any write: added relationship
                // entries, deleted relationship entries and deleted non-relationship entries;
                // ToList fixes their membership even though later writes change entry states.
                var objectStateEntries = EnumerableHelper.ToList(propertyPrepare.GetObjectStateEntries(EntityState.Added).Where(CachedPredicates.Instance.IsRelationshipEntry), 0);
                var objectStateEntries2 = EnumerableHelper.ToList(propertyPrepare.GetObjectStateEntries(EntityState.Deleted).Where(CachedPredicates.Instance.IsRelationshipEntryDup), 0);
                var objectStateEntries3 = EnumerableHelper.ToList(propertyPrepare.GetObjectStateEntries(EntityState.Deleted).Where(CachedPredicates.Instance.NotRelationshipEntry), 0);

                // 
                // Execute
                // 

                BulkEntityWriter.MarkRelatedEntriesAdded(@this, objectStateEntries, configureBulk);
                // These three writes run before the second set of lists is taken, and their order
                // is kept: mark related entries added, update with navigation, then delete.
                BulkEntityWriter.BulkUpdateWithNavigation(@this, objectStateEntries2, configureBulk, skipPropagationAndAcceptChanges);
                BulkEntityWriter.BulkDeleteEntities(@this, objectStateEntries3, configureBulk, skipPropagationAndAcceptChanges);

                {
                    // The second snapshot is read after the first writes, so it reflects whatever
                    // states those calls left behind.
                    var objectStateEntries4 = EnumerableHelper.ToList(propertyPrepare.GetObjectStateEntries(EntityState.Added).Where(CachedPredicates.Instance.NotRelationshipEntryDup), 0);
                    var objectStateEntries5 = EnumerableHelper.ToList(propertyPrepare.GetObjectStateEntries(EntityState.Added).Where(CachedPredicates.Instance.IsRelationshipEntryTwo), 0);
                    var objectStateEntries6 = EnumerableHelper.ToList(propertyPrepare.GetObjectStateEntries(EntityState.Modified).Where(CachedPredicates.Instance.NotRelationshipEntryTwo), 0);
                    var objectStateEntries7 = EnumerableHelper.ToList(propertyPrepare.GetObjectStateEntries(EntityState.Modified).Where(CachedPredicates.Instance.IsRelationshipEntryThree), 0);
                    var objectStateEntries8 = EnumerableHelper.ToList(propertyPrepare.GetObjectStateEntries(EntityState.Deleted).Where(CachedPredicates.Instance.IsRelationshipEntryFour), 0);
                    var objectStateEntries9 = EnumerableHelper.ToList(propertyPrepare.GetObjectStateEntries(EntityState.Deleted).Where(CachedPredicates.Instance.NotRelationshipEntryThree), 0);

                    var objectsStateEntriesGroupedByObject = new List<ObjectStateEntry>();
                    Dictionary<string, IGrouping<string, ObjectStateEntry>> addedGroupedByEntitySet = null;

                    if (objectStateEntries5.Count > 0)
                    {
                        // Added relationship entries are grouped by entity set name; the
                        // dictionary stays null when there are none, which skips
                        // BulkSaveByEntitySet below.
                        addedGroupedByEntitySet = objectStateEntries5.GroupBy<ObjectStateEntry, string>(CachedPredicates.Instance.EntitySetName).ToDictionary<IGrouping<string, ObjectStateEntry>, string>(CachedPredicates.Instance.GroupKey);
                    }

                    // The same list object passed here is then handed to BulkInsertPending, so
                    // these two calls must stay in this order.
                    BulkEntityWriter.BulkInsertEntries(@this, objectStateEntries4, objectsStateEntriesGroupedByObject, configureBulk, skipPropagationAndAcceptChanges);
                    BulkEntityWriter.BulkInsertPending(@this, objectsStateEntriesGroupedByObject, configureBulk);
                    if (addedGroupedByEntitySet != null)
                    {
                        BulkEntityWriter.BulkSaveByEntitySet(@this, addedGroupedByEntitySet, objectStateEntries5, configureBulk, skipPropagationAndAcceptChanges);
                    }
                    BulkEntityWriter.BulkUpdateEntries(@this, objectStateEntries6, configureBulk, skipPropagationAndAcceptChanges);
                    BulkEntityWriter.BulkDeleteByEntitySet(@this, objectStateEntries8, configureBulk, skipPropagationAndAcceptChanges);
                    BulkEntityWriter.BulkDeleteRemaining(@this, objectStateEntries9, configureBulk, skipPropagationAndAcceptChanges);

                    // Changes are accepted here only when the caller did not ask to skip
                    // propagation: added-group entries no longer in Added state, and every
                    // modified relationship entry.
                    if (!skipPropagationAndAcceptChanges)
                    {
                        objectStateEntries5
                            .Where(CachedPredicates.Instance.IsNotAdded)
                            .ToList()
                            .ForEach(CachedPredicates.Instance.AcceptChangesFirst);

                        objectStateEntries7
                            .ForEach(CachedPredicates.Instance.AcceptChangesSecond);
                    }

                    // Only a transaction set on the shared setup during this save is committed; it
                    // was cleared before the writes began.
                    if (connectionSetup.CreatedTransaction != null)
                    {
                        connectionSetup.CreatedTransaction.Commit();
                    }

                    if (connectionSetup.OwnsConnection)
                    {
                        // The connection is closed only when the setup marks it as owned.
                        CloseIfContextConnection(@this.Database.Connection, @this);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure triggers a rollback attempt whose own errors are ignored, so the
                // original exception is what surfaces, wrapped with UpdateEntriesErrorMessage.
                if (connectionSetup.CreatedTransaction != null)
                {
                    try
                    {
                        connectionSetup.CreatedTransaction.Rollback();
                    }
                    catch
                    {
                    }
                }

                throw new Exception(ExceptionMessages.UpdateEntriesErrorMessage, ex);
            }
        }

        /// <summary>
        /// Pulls the pending changes from the state manager and validates them.
        /// </summary>
        /// <param name="this">
        /// The DbContext.
        /// </param>
        internal static void PullAndValidateChanges(DbContext @this)
        {
            // Points the ObjectContext's internal adapter at the context's EntityConnection,
            // builds an UpdateTranslator on that adapter, then runs in order: pull modified
            // entries, pull unchanged entries, constraint validation and the referential integrity
            // cycle check.
            var objectContext = ((IObjectContextAdapter)@this).ObjectContext;
            var fieldSomething = GetRealType(objectContext).GetField("_adapter", BindingFlags.NonPublic | BindingFlags.Instance);
            var propertyAdapter = fieldSomething.GetValue(objectContext);
            var propertyConnection = GetRealType(objectContext).Assembly.GetType("System.Data.Entity.Core.EntityClient.Internal.IEntityAdapter").GetProperty("Connection");
            // The adapter's connection must be set before the translator is created, because the
            // translator is constructed from this adapter.
            propertyConnection.SetValue(propertyAdapter, DatabaseExtensions2.GetEntityConnection(@this.Database), null);

            var updateTranslator = Activator.CreateInstance(GetRealType(objectContext).Assembly.GetType("System.Data.Entity.Core.Mapping.Update.Internal.UpdateTranslator"), propertyAdapter);
            var methodPull = updateTranslator.GetType().GetMethod("PullModifiedEntriesFromStateManager", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);

            try
            {
                // Reflection wraps thrown errors in TargetInvocationException, so the real error
                // is InnerException.
                methodPull.Invoke(updateTranslator, null);
            }
            catch (Exception ex)
            {
                if (ex.InnerException is UpdateException)
                {
                    // An UpdateException is converted through the internal context's
                    // WrapUpdateException, the same wrapping the DbContext applies; any other
                    // inner error is rethrown unwrapped.
                    dynamic internalContext = typeof(DbContext).GetField("_internalContext", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(@this);
                    var methodWrapper = internalContext.GetType().GetMethod("WrapUpdateException", BindingFlags.Public | BindingFlags.Instance);
                    throw (Exception)methodWrapper.Invoke(internalContext, new [] {ex.InnerException});
                }

                throw ex.InnerException;
            }

            var methodReturnChanges = updateTranslator.GetType().GetMethod("PullUnchangedEntriesFromStateManager", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            // This call has no try block, so an error here surfaces still wrapped in
            // TargetInvocationException.
            methodReturnChanges.Invoke(updateTranslator, null);

            var fieldValidator = updateTranslator.GetType().GetField("_constraintValidator", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            // The constraint validator is read from a non-public field of the translator built
            // above.
            var fieldValidatorValue = fieldValidator.GetValue(updateTranslator);

            var methodValidateContrains = fieldValidatorValue.GetType().GetMethod("ValidateConstraints", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);

            try
            {
                // Same unwrapping as the pull step: UpdateException goes through
                // WrapUpdateException, anything else is rethrown as its inner exception.
                methodValidateContrains.Invoke(fieldValidatorValue, null);
            }
            catch (Exception ex)
            {
                if (ex.InnerException is UpdateException)
                {
                    dynamic internalContext = typeof(DbContext).GetField("_internalContext", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(@this);
                    var methodWrapper = internalContext.GetType().GetMethod("WrapUpdateException", BindingFlags.Public | BindingFlags.Instance);
                    throw (Exception)methodWrapper.Invoke(internalContext, new [] {ex.InnerException});
                }

                throw ex.InnerException;
            }

            var propertyKey = updateTranslator.GetType().GetProperty("KeyManager", BindingFlags.NonPublic | BindingFlags.Instance);
            var propertyKeyValue = propertyKey.GetValue(updateTranslator, null);

            // Passing an empty Type array selects the parameterless
            // ValidateReferentialIntegrityGraphAcyclic, so the lookup cannot become ambiguous if
            // overloads exist.
            var methodValidateReferencial = propertyKeyValue.GetType().GetMethod("ValidateReferentialIntegrityGraphAcyclic", BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[0], null);

            try
            {
                // Errors from the cycle check are unwrapped the same way as the two earlier
                // guarded steps.
                methodValidateReferencial.Invoke(propertyKeyValue, null);
            }
            catch (Exception ex)
            {
                if (ex.InnerException is UpdateException)
                {
                    dynamic internalContext = typeof(DbContext).GetField("_internalContext", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(@this);
                    var methodWrapper = internalContext.GetType().GetMethod("WrapUpdateException", BindingFlags.Public | BindingFlags.Instance);
                    throw (Exception)methodWrapper.Invoke(internalContext, new [] {ex.InnerException});
                }

                throw ex.InnerException;
            }
        }
    }
}

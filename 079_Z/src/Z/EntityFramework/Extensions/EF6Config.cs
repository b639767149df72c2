using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Hierarchy;
using System.Data.Entity.Spatial;
using System.Data.Entity.Validation;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.Caching;
using System.Transactions;
using System.Xml.Linq;
using Z.BulkOperations;

// ReSharper disable once CheckNamespace
namespace Z.EntityFramework.Extensions
{
    /// <summary>
    /// A static class representing the Entity Framework Extensions Configuration.
    /// </summary>
    public static class EF6Config
    {
        /// <summary>
        /// Set only by LoadSqlTypeAssembly; null until that method has run with a SQL Server
        /// provider assembly loaded.
        /// </summary>
        internal static Func<HierarchyId, object> HierarchyIdConverter;

        /// <summary>
        /// Gets or sets the model name.
        /// </summary>
        /// <value>The model name.</value>
        public static string ModelName { get; set; }

        private static Func<DbContext, string> _modelNameFactory;

        /// <summary>
        /// Gets or sets the model name factory.
        /// </summary>
        /// <value>The model name factory.</value>
        public static Func<DbContext, string> ModelNameFactory
        {
            // Plain backing field with no synchronization; the factory is read and replaced as a
            // whole, so a reader sees either the old or the new delegate.
            get { return _modelNameFactory; }
            set { _modelNameFactory = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is community.
        /// </summary>
        /// <value><c>true</c> if this instance is community; otherwise, <c>false</c>.</value>
        public static bool IsCommunity
        {
            // Forwards to BulkOperationManager, so this flag and the one there are one value;
            // setting either affects both.
            get { return BulkOperationManager.IsCommunity; }
            set { BulkOperationManager.IsCommunity = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the Entity Framework Plus library is used.
        /// </summary>
        /// <value><c>true</c> if the Entity Framework Plus library is used; otherwise, <c>false</c>.</value>
        public static bool IsEntityFrameworkPlus { get; set; }

        /// <summary>
        /// Gets or sets the action applied to every bulk operation created.
        /// </summary>
        /// <value>The bulk operation builder.</value>
        public static Action<BulkOperation> BulkOperationBuilder
        {
            // Shared with BulkOperationManager; assigning replaces any builder set there, since
            // the setter stores the delegate rather than combining it.
            get { return BulkOperationManager.BulkOperationBuilder; }
            set { BulkOperationManager.BulkOperationBuilder = value; }
        }

        /// <summary>Adds a license.</summary>
        /// <param name="licenseName">The license name.</param>
        /// <param name="licenseKey">The license key.</param>
        public static void AddLicense(string licenseName, string licenseKey)
        {
            // Delegates straight to LicenseManager; any check on the name and key is done there.
            LicenseManager.AddLicense(licenseName, licenseKey);
        }

        /// <summary>Validate license.</summary>
        /// <param name="provider">The Type of SGBD (SqlServer, MySql, Oracle, PostgreSQL).</param>
        /// <returns>true if the license is valid, false otherwise.</returns>
        public static bool ValidateLicense(ProviderType provider = ProviderType.SqlServer)
        {
            // The provider defaults to SQL Server, so a check for another database must pass its
            // type explicitly.
            return LicenseManager.ValidateLicense(provider);
        }

        /// <summary>Validate license.</summary>
        /// <param name="errorMessage">Message describing the error.</param>
        /// <param name="provider">The Type of SGBD (SqlServer, MySql, Oracle, PostgreSQL).</param>
        /// <returns>true if the license is valid, false otherwise.</returns>
        public static bool ValidateLicense(out string errorMessage, ProviderType provider = ProviderType.SqlServer)
        {
            // Same check as the overload above, but also returns the reason through errorMessage.
            return LicenseManager.ValidateLicense(out errorMessage, provider);
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is using old bulk save changes.
        /// </summary>
        /// <value><c>true</c> if this instance is using old bulk save changes; otherwise, <c>false</c>.</value>
        public static bool UseOldBulkSaveChanges { get; set; }

        /// <summary>
        /// Gets or sets the cache.
        /// </summary>
        /// <value>The cache.</value>
        public static ObjectCache Cache
        {
            // The cache is held by BulkOperationManager; replacing it here replaces the one used
            // there, and entries in the previous cache are not carried over.
            get { return BulkOperationManager.Cache; }
            set { BulkOperationManager.Cache = value; }
        }

        /// <summary>
        /// Gets or sets the function performing the retrying request function when an exception is transient.
        /// </summary>
        /// <value>
        /// The function performing the retry request function.
        /// </value>
        public static Func<DbException, int, bool> TmpIsTransientError {
            // The delegate receives the exception and an int, and its bool result decides whether
            // the request is retried; the meaning of the int is set by BulkOperationManager.
            get { return BulkOperationManager.TmpIsTransientError; }
            set { BulkOperationManager.TmpIsTransientError = value; }
        }

        /// <summary>Gets or sets the custom provider.</summary>
        /// <value>The custom provider.</value>
        public static CustomProvider CustomProvider
        {
            // Stored on BulkOperationManager, so this provider setting is shared with it.
            get { return BulkOperationManager.CustomProvider; }
            set { BulkOperationManager.CustomProvider = value; }
        }

        /// <summary>Indicates whether defined-model should be throw away and database-first model should be used.</summary>
        /// <value><c>true</c> if [force database first]; otherwise, <c>false</c>.</value>
        public static bool ForceDatabaseFirst { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="EF6Config"/> is use ToList memory optimized.
        /// </summary>
        /// <value><c>true</c> if use ToList memory optimized; otherwise, <c>false</c>.</value>
        public static bool UseToListMemoryOptimized { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to use SELECT OUTPUT format instead of OUTPUT INSERTED when performing bulk operations.
        /// </summary>
        /// <value><c>true</c> if force SELECT OUTPUT; otherwise, <c>false</c>.</value>
        public static bool ForceSelectOutput
        {
            // Forwards to BulkOperationManager; the two share one value.
            get { return BulkOperationManager.ForceSelectOutput; }
            set { BulkOperationManager.ForceSelectOutput = value; }
        }

        /// <summary>
        /// Gets or sets the function to add datasource to a TVP table.
        /// </summary>
        /// <value>
        /// The set data source added action.
        /// </value>
        public static Func<DataTable, object> SetDataSourceAddedAction { get; set; }

        /// <summary>
        /// Gets or sets the function to modified datasource to a TVP table.
        /// </summary>
        /// <value>
        /// The set data source modified action.
        /// </value>
        public static Func<DataTable, object> SetDataSourceModifiedAction { get; set; }

        /// <summary>
        /// Gets or sets the function to deleted datasource to a TVP table.
        /// </summary>
        /// <value>
        /// The set data source deleted action.
        /// </value>
        public static Func<DataTable, object> SetDataSourceDeletedAction { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to support only one database-first model per assembly.
        /// </summary>
        /// <value><c>true</c> if to [temporary force database first single model]; otherwise, <c>false</c>.</value>
        public static bool TmpForceDatabaseFirstSingleModel { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to preserve topological sort order.
        /// </summary>
        /// <value>
        ///   <c>true</c> if preserve topological sort order; otherwise, <c>false</c>.
        /// </value>
        public static bool PreserveTopologicalSortOrder { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to preserve command order.
        /// </summary>
        /// <value>
        ///   <c>true</c> if preserve command order; otherwise, <c>false</c>.
        /// </value>
        public static bool PreserveCommandOrder { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to disable bulk command batch.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [disable bulk command batch]; otherwise, <c>false</c>.
        /// </value>
        public static bool DisableBulkCommandBatch { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to use the stored model EDMX.
        /// </summary>
        /// <value>
        /// <c>true</c> if to [stored model EDMX]; otherwise, <c>false</c>.
        /// </value>
        public static bool TmpStoredModelEdmx { get; set; }

        /// <summary>
        /// Gets or sets the model EDMX content.
        /// </summary>
        /// <value>
        /// The model EDMX.
        /// </value>
        public static string TmpModelEdmx { get; set; }

        /// <summary>
        /// Gets or sets the model EDMX factory.
        /// </summary>
        /// <value>
        /// The model EDMX factory.
        /// </value>
        public static Func<DbContext, XDocument> ModelEdmxFactory { get; set; }

        /// <summary>
        /// Gets or sets factory to the context before performing a bulk operation.
        /// </summary>
        /// <value>
        /// The create database context.
        /// </value>
        public static Func<DbContext, DbContext> ContextFactory { get; set; }

        /// <summary>
        /// Gets or sets a action to add datasource to a TVP table.
        /// </summary>
        /// <value>
        /// The set data source added action.
        /// </value>
        public static Func<object, object> SetDataSourceBulkInsertAction { get; set; }

        /// <summary>
        /// Gets or sets an action to apply before BatchSaveChanges.
        /// </summary>
        /// <value>
        /// The pre batch save changes.
        /// </value>
        public static Action<DbContext> PreBatchSaveChanges { get; set; }

        /// <summary>
        /// Gets or sets an action to apply before BulkSaveChanges.
        /// </summary>
        /// <value>
        /// The pre bulk save changes.
        /// </value>
        public static Action<DbContext> PreBulkSaveChanges { get; set; }

        /// <summary>
        /// Gets or sets an action to apply before BulkInsert.
        /// </summary>
        /// <value>
        /// The pre bulk insert.
        /// </value>
        public static Action<DbContext, object> PreBulkInsert { get; set; }

        /// <summary>
        /// Gets or sets an action to apply before BulkUpdate.
        /// </summary>
        /// <value>
        /// The pre bulk update.
        /// </value>
        public static Action<DbContext, object> PreBulkUpdate { get; set; }

        /// <summary>
        /// Gets or sets an action to apply before BulkMerge.
        /// </summary>
        /// <value>
        /// The pre bulk merge.
        /// </value>
        public static Action<DbContext, object> PreBulkMerge { get; set; }

        /// <summary>
        /// Gets or sets an action to apply before BulkDelete.
        /// </summary>
        /// <value>
        /// The pre bulk delete.
        /// </value>
        public static Action<DbContext, object> PreBulkDelete { get; set; }

        /// <summary>
        /// Gets or sets an action to apply before BulkSync.
        /// </summary>
        /// <value>
        /// The pre bulk synchronize.
        /// </value>
        public static Action<DbContext, object> PreBulkSynchronize { get; set; }

        /// <summary>
        /// Gets or sets an action to log UniqueIndex issue.
        /// </summary>
        /// <value>
        /// The log unique index issue.
        /// </value>
        public static Action<string> LogUniqueIndexIssue { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to force trigger resolution or not.
        /// </summary>
        /// <value>
        /// <c>true</c> if [force trigger resolution]; otherwise, <c>false</c>.
        /// </value>
        public static bool ForceTriggerResolution {
            // Forwards to BulkOperationManager; the two share one value.
            get { return BulkOperationManager.ForceTriggerResolution; }
            set { BulkOperationManager.ForceTriggerResolution = value; }
        }

        /// <summary>
        /// Gets or sets an action to map string to type.
        /// </summary>
        /// <value>
        /// The temporary string to type action.
        /// </value>
        public static Action<Dictionary<string, Type>> TemporaryStringToTypeAction { get; set; }

        /// <summary>
        /// Gets or sets the name of the model generated by the current version for EF Classic.
        /// </summary>
        /// <value>
        /// The name of the temporary fix_ model.
        /// </value>
        public static string TemporaryFix_ModelName { get; set; } = null;

        /// <summary>
        /// Gets or sets a value indicating whether [default entity framework propagation value].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [default entity framework propagation value]; otherwise, <c>false</c>.
        /// </value>
        public static bool DefaultEntityFrameworkPropagationValue { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether [use my SQL entity framework propagation].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [use my SQL entity framework propagation]; otherwise, <c>false</c>.
        /// </value>
        public static bool UseMySqlEntityFrameworkPropagation { get; set; } = false;

        /// <summary>
        /// Topologically sorts the specified orderer.
        /// </summary>
        /// <typeparam name="TVertex">The type of the vertex.</typeparam>
        /// <param name="orderer">The orderer.</param>
        /// <returns>A topologically sorted list of the specified type.</returns>
        public static object TryTopologicalSort<TVertex>(object orderer)
        {
            // Passes the orderer through untyped; the caller must supply an object that BulkSaver
            // accepts for the given vertex type.
            return BulkSaver.TryTopologicalSort<TVertex>(orderer);
        }

        /// <summary>Loads the SQL type assembly.</summary>
        public static void LoadSqlTypeAssembly()
        {
            // Looks only at assemblies already loaded in the current AppDomain; if neither SQL
            // Server provider assembly is loaded yet, the method returns without setting any
            // converter, so the converters stay as they were and calling it again after the
            // provider loads is needed to pick them up.
            var assembly = AppDomain.CurrentDomain.GetAssemblies().ToList().Find(i => i.FullName.StartsWith("EntityFramework.SqlServer,", StringComparison.InvariantCulture) || i.FullName.StartsWith("Z.EntityFramework.Classic.SqlServer,", StringComparison.InvariantCulture));
            if (assembly == null)
                return;

            // Reaches the provider's loader type and its static DefaultInstance by name through
            // reflection, so nothing here binds to the provider at compile time; if the type,
            // property or method is absent, these chained calls throw a NullReferenceException
            // rather than returning quietly.
            var typesAssemblyManager = assembly.GetType("System.Data.Entity.SqlServer.SqlTypesAssemblyLoader").GetProperty("DefaultInstance").GetValue(null, null);
            // Asks the loader for the SQL types assembly with the parameterless overload; the
            // returned object is used both as the type to search for the converter methods and as
            // the instance they are called on.
            var sqlTypeAssembly = typesAssemblyManager.GetType().GetMethod("GetSqlTypesAssembly", Type.EmptyTypes).Invoke(typesAssemblyManager, new object[0]);

            // The converters are non-public instance methods, hence BindingFlags.Instance |
            // NonPublic; the exact parameter type is given so that only the overload taking that
            // one argument is chosen.
            var geographyMethod = sqlTypeAssembly.GetType().GetMethod("ConvertToSqlTypesGeography", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(DbGeography) }, null);
            var geometryMethod = sqlTypeAssembly.GetType().GetMethod("ConvertToSqlTypesGeometry", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(DbGeometry) }, null);
            var hierarchyIdMethod = sqlTypeAssembly.GetType().GetMethod("ConvertToSqlTypesHierarchyId", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(HierarchyId) }, null);
            // The SQL types object is captured as a constant so each compiled delegate takes only
            // the value to convert and always calls the same instance.
            var constantExpression = Expression.Constant(sqlTypeAssembly);

            //DbGeography
            var parameter = Expression.Parameter(typeof(DbGeography));
            // Compiling an expression tree yields a direct delegate, so later conversions avoid a
            // reflection Invoke on every value; Expression.Call throws here if the method lookup
            // above returned null.
            EntityFrameworkManager.GeographyConverter = Expression.Lambda<Func<DbGeography, object>>(Expression.Call(constantExpression, geographyMethod, parameter), parameter).Compile();

            //DbGeometry
            parameter = Expression.Parameter(typeof(DbGeometry));
            EntityFrameworkManager.GeometryConverter = Expression.Lambda<Func<DbGeometry, object>>(Expression.Call(constantExpression, geometryMethod, parameter), parameter).Compile();

            //HierarchyId
            parameter = Expression.Parameter(typeof(HierarchyId));
            // HierarchyIdConverter stays null until this method succeeds, so callers must treat a
            // null converter as not yet loaded.
            HierarchyIdConverter = Expression.Lambda<Func<HierarchyId, object>>(Expression.Call(constantExpression, hierarchyIdMethod, parameter), parameter).Compile();
        }
    }
}

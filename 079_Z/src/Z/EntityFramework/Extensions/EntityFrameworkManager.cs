using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Hierarchy;
using System.Data.Entity.Spatial;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Xml.Linq;
using Z.BulkOperations;

namespace Z.EntityFramework.Extensions
{
	/// <summary>A class that provides many options for the library.</summary>
	public class EntityFrameworkManager
	{
    #region Private Fields

    /// <summary>
    /// Batch size shared by internal callers.
    /// </summary>
    internal const int BatchLimit = 25;
        
		internal static bool? SqlTypeAssemblyFlag;

    /// <summary>
    /// Returns a context to work in, tried in a fixed order: the operation's own ContextFactory,
    /// then the global ContextFactory, then a new instance made with the context type's
    /// parameterless constructor. A factory that returns null does not stop the search; it just
    /// moves on to the next source.
    /// </summary>
    internal static DbContext ResolveContext(DbContext context, BulkOperation bulkOperation)
    {
      if (bulkOperation.ContextFactory != null)
      {
        var workingContext = bulkOperation.ContextFactory(context);
        if (workingContext != null)
          return workingContext;
      }

      if (ContextFactory != null)
      {
        var workingContext = ContextFactory(context);
        if (workingContext != null)
          return workingContext;
      }

      // Only a public constructor with no parameters is found here. A context whose only
      // constructors take arguments gets past this check and reaches the throw below.
      var constructor = context.GetType().GetConstructor(new Type[0]);
      if (constructor != null)
        return (DbContext)constructor.Invoke(new object[0]);

      // AddEntitiesToContext checks for this exact message by prefix and rethrows it unwrapped, so
      // the user sees the ContextFactory guidance instead of the IncludeGraph wrapper.
      throw new Exception(ExceptionMessages.MissingDefaultConstructorMessage);
    }

    /// <summary>
    /// Adds the entities to a working context made by ResolveContext and returns that context. The
    /// out flag is true only when the retry path below was taken. Any failure other than a
    /// constructor or model error comes back wrapped in IncludeGraphErrorMessage.
    /// </summary>
    internal static DbContext AddEntitiesToContext<T>(DbContext context, BulkOperation bulkOperation, IEnumerable<T> entities, bool failedAttachFirst, out bool usedDisposedStateManager) where T : class
    {
      DbContext result = null;
      usedDisposedStateManager = false;

      try
      {
        var workingDataContext = ResolveContext(context, bulkOperation);
        workingDataContext.Set<T>().AddRange(entities);
        result = workingDataContext;
      }
      catch (Exception ex)
      {
        // The retry runs only when the caller asks for it. On that path the exception is swallowed
        // and never rethrown, even if the second context works.
        if (failedAttachFirst)
        {
          usedDisposedStateManager = true;

          // Make ObjectStateManager works even it is disposed
          var workingDataContext = ResolveContext(context, bulkOperation);
          // The state manager is taken from the original context, not from the working one; the
          // field change below is made on it.
          var objectStateManager = DataExportExtensions.GetObjectContext(context).ObjectStateManager;
          var isDisposedField = objectStateManager.GetType().GetField("_isDisposed", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
          // The old value is saved so the finally block can put it back. The original context then
          // keeps its state whether or not AddRange throws.
          var value = isDisposedField.GetValue(objectStateManager);
          isDisposedField.SetValue(objectStateManager, true);
          try
          {
            workingDataContext.Set<T>().AddRange(entities);
          }
          finally
          {
            isDisposedField.SetValue(objectStateManager, value);
          }
          result = workingDataContext;
          // Returns early, so the message checks below apply only when no retry was requested.
          return result;
        }

        // StartsWith keeps the match working even if the message text later gains a suffix.
        if (ex.Message.StartsWith(ExceptionMessages.MissingDefaultConstructorMessage))
          throw;

        // Errors about a type missing from the model pass through unchanged. Wrapping them would
        // hide the type name behind the IncludeGraph message.
        if (ex.Message.Contains("is not part of the model for the current context"))
          throw;

        // The original exception is kept as InnerException; the wrapper message points the reader
        // to it.
        throw new Exception(ExceptionMessages.IncludeGraphErrorMessage, ex);
      }

      return result;
    }

    /// <summary>
    /// Moves tracked proxy entities into the working context's ObjectContext. Proxies are
    /// recognised only by the namespace prefix of their runtime type name. Entities that are not
    /// proxies are left alone.
    /// </summary>
    internal static void ReattachEntities(DbContext context, DbContext workingContext)
    {
      var objectStateManager = DataExportExtensions.GetObjectContext(context).ObjectStateManager;

      var workingObjectContext = DataExportExtensions.GetObjectContext(workingContext);

      // Snapshot with ToList so that detaching in the first loop does not change the sequence
      // being enumerated.
      var entries = context.ChangeTracker.Entries().ToList();

      //Detach from context first
      foreach (var item in entries)
      {
        // Already-detached entries are skipped here but not in the second pass. The second pass
        // attaches every proxy in the snapshot, whatever its state.
        if (item.Entity != null && item.State != EntityState.Detached
          && item.Entity.GetType().FullName.StartsWith("System.Data.Entity.DynamicProxies."))
          workingObjectContext.Detach(item.Entity);
      }

      //Then reattach again
      foreach (var item in entries)
      {
        if (item.Entity != null
          && item.Entity.GetType().FullName.StartsWith("System.Data.Entity.DynamicProxies."))
        {
          // Each entity's set is looked up in the original context's state manager. The AttachTo
          // name is qualified as "Container.Set", for example "MyEntities.Customers".
          var entry = objectStateManager.GetObjectStateEntry(item.Entity);
          workingObjectContext.AttachTo(entry.EntitySet.EntityContainer.Name + "." + entry.EntitySet.Name, item.Entity);
        }
      }
    }
    #endregion

    #region Public Fields

    /// <summary>Gets or sets the custom set data source added action.</summary>
    /// <value>The custom delegate to set data source added action.</value>
    public static Func<object, object> SetDataSourceBulkInsertAction
    {
      // Every public option below stores its value in the shared EF6Config, not in this class. A
      // setting is global and applies to every context and operation in the process.
      get { return EF6Config.SetDataSourceBulkInsertAction; }
      set { EF6Config.SetDataSourceBulkInsertAction = value; }
    }

		#endregion
		#region Public Properties

		/// <summary>Gets or sets the name of the model.</summary>
		/// <value>The name of the model.</value>
		public static string ModelName
		{
			// ModelNameNotFoundMessage points users to this setting when the model name cannot be
			// found from the workspace or the connection string.
			get { return EF6Config.ModelName; }
			set { EF6Config.ModelName = value; }
		}

		/// <summary>Gets or sets the model name factory.</summary>
		/// <value>The model name factory function.</value>
		public static Func<DbContext, string> ModelNameFactory
		{
			get { return EF6Config.ModelNameFactory; }
			set { EF6Config.ModelNameFactory = value; }
		}

		/// <summary>Gets or sets the pre batch save changes.</summary>
		/// <value>The pre batch save changes.</value>
		public static Action<DbContext> PreBatchSaveChanges
		{
			get { return EF6Config.PreBatchSaveChanges; }
			set { EF6Config.PreBatchSaveChanges = value; }
		}

		/// <summary>Gets or sets the pre bulk save changes.</summary>
		/// <value>The pre bulk save changes.</value>
		public static Action<DbContext> PreBulkSaveChanges
		{
			get { return EF6Config.PreBulkSaveChanges; }
			set { EF6Config.PreBulkSaveChanges = value; }
		}

    /// <summary>Gets or sets the pre bulk insert.</summary>
    public static Action<DbContext, object> PreBulkInsert
    {
      get { return EF6Config.PreBulkInsert; }
      set { EF6Config.PreBulkInsert = value; }
    }

    /// <summary>Gets or sets the pre bulk update.</summary>
    public static Action<DbContext, object> PreBulkUpdate
    {
      get { return EF6Config.PreBulkUpdate; }
      set { EF6Config.PreBulkUpdate = value; }
    }

    /// <summary>Gets or sets the pre bulk merge.</summary>
    public static Action<DbContext, object> PreBulkMerge
    {
      get { return EF6Config.PreBulkMerge; }
      set { EF6Config.PreBulkMerge = value; }
    }

    /// <summary>Gets or sets the pre bulk delete.</summary>
    public static Action<DbContext, object> PreBulkDelete
    {
      get { return EF6Config.PreBulkDelete; }
      set { EF6Config.PreBulkDelete = value; }
    }

    /// <summary>Gets or sets the pre bulk synchronize.</summary>
    public static Action<DbContext, object> PreBulkSynchronize
    {
      get { return EF6Config.PreBulkSynchronize; }
      set { EF6Config.PreBulkSynchronize = value; }
    }

    /// <summary>Gets or sets the log unique index issue.</summary>
    /// <value>The log unique index issue.</value>
    public static Action<string> LogUniqueIndexIssue
    {
      get { return EF6Config.LogUniqueIndexIssue; }
      set { EF6Config.LogUniqueIndexIssue = value; }
    }
    #endregion

    #region Internal Fields

    internal static Func<HierarchyId, object> HierarchyIdConverter;

		internal static Func<DbGeography, object> GeographyConverter;

		internal static Func<DbGeometry, object> GeometryConverter;

    #endregion Internal Fields

    #region Public Properties

    /// <summary>Gets or sets a value indicating whether [force trigger resolution].</summary>
    public static bool ForceTriggerResolution
    {
      get { return EF6Config.ForceTriggerResolution; }
      set { EF6Config.ForceTriggerResolution = value; }
    }

    /// <summary>Gets or sets the temporary deferred generation action.</summary>
    /// <value>The temporary deferred generation action.</value>
    public static Action<Dictionary<string, Type>> TemporaryStringToTypeAction
    {
      get { return EF6Config.TemporaryStringToTypeAction; }
      set { EF6Config.TemporaryStringToTypeAction = value; }
    }

    /// <summary>Gets or sets the name of the temporary fix model.</summary>
    /// <value>The name of the temporary fix model.</value>
    public static string TemporaryFix_ModelName
    {
      get { return EF6Config.TemporaryFix_ModelName; }
      set { EF6Config.TemporaryFix_ModelName = value; }
    }

    /// <summary>Gets or sets a value indicating whether [default entity framework propagation value].</summary>
    /// <value>
    ///   <c>true</c> if [default entity framework propagation value]; otherwise, <c>false</c>.</value>
    public static bool DefaultEntityFrameworkPropagationValue
    {
      get { return EF6Config.DefaultEntityFrameworkPropagationValue; }
      set { EF6Config.DefaultEntityFrameworkPropagationValue = value; }
    }

		/// <summary>
		/// The assembly loads only on first read. The flag is set to true only after
		/// LoadSqlTypeAssembly returns, so if the load throws, the flag stays unset and the next
		/// read tries again. Once set, this always returns true.
		/// </summary>
		internal static bool IsSqlTypeAssemblyReady
		{
			get
			{
		    if (!SqlTypeAssemblyFlag.HasValue)
		    {
		      LoadSqlTypeAssembly();
		      SqlTypeAssemblyFlag = true;
		    }

		    return SqlTypeAssemblyFlag.Value;
			}
		}

		/// <summary>Gets or sets a value indicating whether [is community].</summary>
		public static bool IsCommunity
		{
			get { return EF6Config.IsCommunity; }
			set { EF6Config.IsCommunity = value; }
		}

		/// <summary>Enables Z.EntityFramework.Plus</summary>
		public static bool IsEntityFrameworkPlus
		{
			get { return EF6Config.IsEntityFrameworkPlus; }
			set { EF6Config.IsEntityFrameworkPlus = value; }
		}

    /// <summary>Gets or sets a value indicating whether [allow MySql propagation].</summary>
    /// <value>
    ///   <c>true</c> if [allow MySql propagation]; otherwise, <c>false</c>.</value>
    public static bool UseMySqlEntityFrameworkPropagation
    {
      get { return EF6Config.UseMySqlEntityFrameworkPropagation; }
      set { EF6Config.UseMySqlEntityFrameworkPropagation = value; }
    }

		/// <summary>Gets or sets the bulk operation action builder.</summary>
		public static Action<BulkOperation> BulkOperationBuilder
		{
			get { return EF6Config.BulkOperationBuilder; }
			set { EF6Config.BulkOperationBuilder = value; }
		}

    /// <summary>
    /// If true, use the old BulkSaveChanges (mostly around change tracker).
    /// </summary>
    public static bool UseOldBulkSaveChanges
    {
      get { return EF6Config.UseOldBulkSaveChanges; }
      set { EF6Config.UseOldBulkSaveChanges = value; }
    }

    /// <summary>Gets the cache.</summary>
    public static System.Runtime.Caching.ObjectCache Cache
    {
      get { return EF6Config.Cache; }
      set { EF6Config.Cache = value; }
    }

		/// <summary>Gets or sets the temporary is transient error.</summary>
		/// <value>The temporary is transient error.</value>
		public static Func<System.Data.Common.DbException, int, bool> TmpIsTransientError
		{
			get { return EF6Config.TmpIsTransientError; }
			set { EF6Config.TmpIsTransientError = value; }
		}

		/// <summary>
		/// The custom provider is stored in the shared EF6Config, like the other options.
		/// </summary>
		public static CustomProvider CustomProvider
		{
			get { return EF6Config.CustomProvider; }
			set { EF6Config.CustomProvider = value; }
		}

		/// <summary>Gets or sets a value indicating whether [force database first].</summary>
		/// <value>
		///   <c>true</c> if [force database first]; otherwise, <c>false</c>.</value>
		public static bool ForceDatabaseFirst
		{
			get { return EF6Config.ForceDatabaseFirst; }
			set { EF6Config.ForceDatabaseFirst = value; }
		}

    /// <summary>
    /// Gets or sets a value indicating whether optimized version of ToList is used wherever is it possible.
    /// </summary>
    /// <value>
    ///   <c>true</c> if [should list use memory optimized]; otherwise, <c>false</c>.
    /// </value>
    public static bool UseToListMemoryOptimized
    {
      get { return EF6Config.UseToListMemoryOptimized; }
      set { EF6Config.UseToListMemoryOptimized = value; }
    }

		/// <summary>Gets or sets a value indicating whether [force select output].</summary>
		/// <value>
		///   <c>true</c> if [force select output]; otherwise, <c>false</c>.</value>
		public static bool ForceSelectOutput
		{
			get { return EF6Config.ForceSelectOutput; }
			set { EF6Config.ForceSelectOutput = value; }
		}

		/// <summary>Gets or sets the custom set data source added action.</summary>
		/// <value>The custom delegate to set data source added action.</value>
		public static Func<DataTable, object> SetDataSourceAddedAction
		{
			get { return EF6Config.SetDataSourceAddedAction; }
			set { EF6Config.SetDataSourceAddedAction = value; }
		}

		/// <summary>Gets or sets the custom set data source modified action.</summary>
		/// <value>The custom delegate to set data source modified action.</value>
		public static Func<DataTable, object> SetDataSourceModifiedAction
		{
			get { return EF6Config.SetDataSourceModifiedAction; }
			set { EF6Config.SetDataSourceModifiedAction = value; }
		}

    /// <summary>Gets or sets the custom set data source deleted action.</summary>
    /// <value>The custom delegate to set data source deleted action.</value>
    public static Func<DataTable, object> SetDataSourceDeletedAction
    {
      get { return EF6Config.SetDataSourceDeletedAction; }
      set { EF6Config.SetDataSourceDeletedAction = value; }
    }


    /// <summary>Gets or sets a value indicating whether [temporary force database first single model].</summary>
    /// <value>
    ///   <c>true</c> if [temporary force database first single model]; otherwise, <c>false</c>.</value>
    public static bool TmpForceDatabaseFirstSingleModel
    {
      get { return EF6Config.TmpForceDatabaseFirstSingleModel; }
      set { EF6Config.TmpForceDatabaseFirstSingleModel = value; }
    }

		/// <summary>Gets or sets a value indicating whether [preserve topological sort order].</summary>
		/// <value>
		///   <c>true</c> if [preserve topological sort order]; otherwise, <c>false</c>.</value>
		public static bool PreserveTopologicalSortOrder
		{
			get { return EF6Config.PreserveTopologicalSortOrder; }
			set { EF6Config.PreserveTopologicalSortOrder = value; }
		}

		/// <summary>Gets or sets a value indicating whether [preserve command order].</summary>
		/// <value>
		///   <c>true</c> if [preserve command order]; otherwise, <c>false</c>.</value>
		public static bool PreserveCommandOrder
		{
			get { return EF6Config.PreserveCommandOrder; }
			set { EF6Config.PreserveCommandOrder = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether [disable bulk command batch].
		/// </summary>
		public static bool DisableBulkCommandBatch
		{
			get { return EF6Config.DisableBulkCommandBatch; }
			set { EF6Config.DisableBulkCommandBatch = value; }
		}

		/// <summary>Gets or sets a value indicating whether [temporary stored model as first search].</summary>
		public static bool TmpStoredModelEdmx
		{
			get { return EF6Config.TmpStoredModelEdmx; }
			set { EF6Config.TmpStoredModelEdmx = value; }
		}

		/// <summary>Gets or sets the temporary model edmx.</summary>
		/// <value>The temporary model edmx.</value>
		public static string TmpModelEdmx
		{
			get { return EF6Config.TmpModelEdmx; }
			set { EF6Config.TmpModelEdmx = value; }
		}

    /// <summary>Gets or sets the model edmx creator.</summary>
    /// <value>The model edmx factory function.</value>
    public static Func<DbContext, XDocument> ModelEdmxFactory
    {
      get { return EF6Config.ModelEdmxFactory; }
      set { EF6Config.ModelEdmxFactory = value; }
    }

    /// <summary>Gets or sets the context factory.</summary>
    /// <value>The context factory function.</value>
    public static Func<DbContext, DbContext> ContextFactory
    {
      get { return EF6Config.ContextFactory; }
      set { EF6Config.ContextFactory = value; }
    }

    #endregion

    #region Public Methods

    public static object TryTopologicalSort<TVertex>(object orderer)
    {
      return EF6Config.TryTopologicalSort<TVertex>(orderer);
    }

    /// <summary>Loads SQL type assembly.</summary>
    public static void LoadSqlTypeAssembly()
    {
      EF6Config.LoadSqlTypeAssembly();
    }

    /// <summary>
    /// Creates no type. With this value, LazyParserFactory below skips building a parser.
    /// </summary>
    internal static Lazy<Type> LazyNullType = new Lazy<Type>(() => null);

    /// <summary>
    /// Built once, on first access of Value. The result is null when there is no type or no
    /// matching non-public Parse(string) method, so callers must handle a null parser.
    /// </summary>
    internal static Lazy<Func<object, object>> LazyParserFactory = new Lazy<Func<object, object>>(() =>
    {
      Func<object, object> parser = null;

      //HierarchyId Variable = HierarchyId.Parse(Value);
      if (LazyNullType.Value != null)
      {
        var instance = Expression.Constant(LazyNullType.Value);
        var parseMethod = LazyNullType.Value.GetType().GetMethod("Parse", BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { typeof(string) }, null);

        if (parseMethod != null)
        {
          var parameter = Expression.Parameter(typeof(string));
          // The compiled delegate calls Parse on the captured instance with the string argument,
          // so building the expression tree happens only once.
          parser = Expression.Lambda<Func<object, object>>(Expression.Call(instance, parseMethod, parameter), parameter).Compile();
        }
      }

      return parser;
    });

    #endregion
  }
}

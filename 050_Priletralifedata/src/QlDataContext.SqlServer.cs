/*
 * Entity Framework Core context for a SQL Server database. It exposes the application's tables as
 * DbSets and adds raw SQL, stored-procedure and change-tracking helpers. OnConfiguring takes the
 * connection string from the constructor's secure string or from an IGlobalConfiguration found
 * through ServiceHelper.Provider; when either exists it applies the compiled QlDataContextModel,
 * otherwise OnModelCreating builds the model at runtime. The save entry points stamp audit data on
 * ISupportTechDaten entities and drop category links that lost both parents, and every save
 * refuses to write read-only entity types. Server time is cached in static fields shared by all
 * instances, refreshed from NTP or a database procedure at most every 15 minutes. Stored-procedure
 * helpers build EXEC text that binds parameters by position, so the order of each SqlParameter
 * array matters.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Extensions;
using Priletra.life.data.Interfaces;
using Priletra.life.data.ValueTypeClasses;

using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.Network.Time;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using Priletra.life.data.TypedListClasses;using System.Data.Common;using Microsoft.EntityFrameworkCore.Storage;using Microsoft.Data.SqlClient;using Priletra.life.data.CompiledModels;using System.Diagnostics; using Microsoft.EntityFrameworkCore.ChangeTracking;using Priletra.life.data.TypedViewClasses;using Priletra.life.data.StoredProcedureClasses; namespace Priletra.life.data
{
	
	
	/// <summary>
	/// Database Context class.
	/// </summary>
	public class QlDataContext : DbContext, ICrmDataContext, IDataContext, ICustomerDataContext
	{
		#region Class Member Declarations
        /// <summary>
        /// Process-wide switch read by CallGetCurrentDateTime before it asks
        /// DateTimeMethods.GetServerTime. The first time that call throws, it is set to false for
        /// the whole process, and from then on only the database is asked.
        /// </summary>
        public static bool NtpActive = true;
        /// <summary>
        /// Send timeout passed unchanged to DateTimeMethods.GetServerTime on each refresh of the
        /// cached server time.
        /// </summary>
        public static int NtpSendTimeout = 1000;
        /// <summary>
        /// Receive timeout, passed together with NtpSendTimeout to the same call.
        /// </summary>
        public static int NtpReceiveTimeout = 1000;
        /// <summary>
        /// Lowest value the SQL Server datetime type can hold. An extrapolated server time below it
        /// means no server time was ever stored, so the local clock is used instead.
        /// </summary>
        private static readonly DateTime MinSqlDateTime = new DateTime(1753, 1, 1);
        /// <summary>
        /// Local time of the last refresh attempt, shared by all contexts. Because it starts at
        /// MinValue, the first ServerTime read always refreshes.
        /// </summary>
        private static DateTime LastCheckedDateTime = DateTime.MinValue;
        /// <summary>
        /// Server time obtained at LastCheckedDateTime. It stays default(DateTime) until a refresh
        /// succeeds, and the MinSqlDateTime check in CallGetCurrentDateTime catches that case.
        /// </summary>
        private static DateTime LastServerDateTime;
        
        public static bool EnableAsyncExecution = false;

        /// <summary>The dispatcher of the running WPF application; LoadClassBase raises its change
        /// notifications through it.</summary>
        public static System.Windows.Threading.Dispatcher ApplicationDispatcher => System.Windows.Application.Current.Dispatcher;

		/// <summary>A marker to block multiple thread use within Context. Potential future RuleBasedExecutionStrategy, not implemented at the moment.</summary>
        public static bool AllowParallelExecution = true;

        public static int MaxExecutionAttempts = 1;
        /// <summary>
        /// Connection string handed to the constructor. When present, it takes precedence over the
        /// configured connection string and also makes OnConfiguring select the compiled model.
        /// </summary>
        private readonly System.Security.SecureString SpecificCN;
        /// <summary>
        /// Created on the first read of ObjectStateManager and reused for the rest of this
        /// context's life.
        /// </summary>
        private ObjectStateManager objectStateManager;
		#endregion

		#region Class Property Declarations

		#endregion
		
		#region Class Constructor
		/// <summary>Initializes a new instance of the <see cref="QlDataContext"/> class.</summary>
		public QlDataContext(System.Security.SecureString specificCN)
		{
            // Only stored here. EF Core reads it later, when it calls OnConfiguring on first use
            // of the context.
            this.SpecificCN = specificCN;
        }
		#endregion

		#region Overrides of DbContext

        /// <summary>Override this method to further configure the model that was discovered by convention from the entity types
        /// exposed in <see cref="T:Microsoft.EntityFrameworkCore.DbSet`1" /> properties on your derived context. The resulting model may be cached
        /// and re-used for subsequent instances of your derived context.</summary>
        /// <param name="modelBuilder">The builder being used to construct the model for this context. Databases (and other extensions) typically
        /// define extension methods on this object that allow you to configure aspects of the model that are specific
        /// to a given database.</param>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
		{
			// Registers SqlFunctions.DatePart so LINQ queries can call it and have it translated
			// into a database function call. The lambda only names the method; its arguments are
			// never evaluated.
			modelBuilder.HasDbFunction(() => SqlFunctions.DatePart(null, default(DateTime?)));
			var serviceHelper = ServiceHelper.Provider;
			var configuration = serviceHelper?.GetService<Raldero.Infrastructure.Interfaces.IGlobalConfiguration>();
			// When configuration or SpecificCN is present, OnConfiguring selects the compiled
			// QlDataContextModel and EF Core does not call this method. The runtime build by
			// QlModelBuilder therefore matters only when neither exists.
			if (configuration == null)
			{
				new QlModelBuilder().BuildModel(modelBuilder);
			}
		}
		
		protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
		{
            // The configuration is looked up again here because OnConfiguring runs before
            // OnModelCreating. A null service provider gives a null configuration through the ?.
            // operator.
            var serviceHelper = ServiceHelper.Provider;
            var configuration = serviceHelper?.GetService<Raldero.Infrastructure.Interfaces.IGlobalConfiguration>();
			// Options passed through the DbContextOptions constructor normally already name a
			// provider. In that case the connection step is skipped, but the compiled model below
			// can still be applied.
			if (!optionsBuilder.IsConfigured)
			{
				// SpecificCN wins over configuration.ConnectionString(), and the chosen value goes
				// through ToUnsecure to get the string for UseSqlServer; with neither source the
				// result is null. Example: new QlDataContext(secureCn) with a global configuration
				// registered still connects with secureCn.
				var ConnectionString = (SpecificCN == null && configuration == null ? null : (SpecificCN ?? configuration.ConnectionString()).ToUnsecure());
				if (ConnectionString != null)
				{
					optionsBuilder.UseSqlServer(ConnectionString, QlDataContextOptionsHelper.ConfigureSqlServerOptions);
				}
				else
				{
					// The provider is chosen without a connection string, so one has to be
					// supplied on the connection before the first command runs.
					optionsBuilder.UseSqlServer();
				}
			}

            // The compiled model replaces runtime model building. It is used whenever a connection
            // source exists, including for contexts created with ready-made options.
            if (configuration != null || SpecificCN != null)
            {
            	optionsBuilder.UseModel(QlDataContextModel.Instance);
            }
        }
		
		/// <summary>Defines Context level patterns, default type mappings and other behaviors on ModelConfigurationBuilder.</summary>
        /// <param name="configurationBuilder"></param>
        protected override void ConfigureConventions(ModelConfigurationBuilder configurationBuilder)
        {
        }
	
        /// <summary>Detects changes to entities. </summary>
        public void DetectChanges()
        {
            // Forces a scan of all tracked entities. HasChanges, GetState and
            // RejectChanges(CommonEntityBase) call it so that property edits made without change
            // notifications are seen.
            ChangeTracker.DetectChanges();
        }
	
		/// <summary>Reverts unsaved changes of the entity by restoring its original values and marking it as unchanged.</summary>
        /// <param name="entity">The entity.</param>
        public void RejectChanges(object entity)
        {
			// Null input is ignored instead of being passed to Entry.
			if (entity != null)
			{
            	var entityEntry = this.Entry(entity);
            	// Copies every original property value back over the current one. Navigation
            	// collections are not part of PropertyValues and keep their current contents.
            	entityEntry.CurrentValues.SetValues(entityEntry.OriginalValues);
            	// Setting Unchanged after the copy also clears the modified flags, so a following
            	// save writes nothing for this entity.
            	entityEntry.State = EntityState.Unchanged;
        	}
        }
	
		/// <summary>Gets all object state entries based on the specified entity states.</summary>
        /// <param name="states">The states.</param>
        public EntityEntry[] GetObjectStateEntries(params EntityState[] states)
        {
            // Returns only entries in one of the listed states; called with no arguments, it
            // returns an empty array. Example: GetObjectStateEntries(EntityState.Added,
            // EntityState.Deleted) returns new and removed entries but skips modified ones.
            return ChangeTracker.Entries().Where(x => states.Contains(x.State)).ToArray();
        }
	
		/// <summary>
        /// Execute A SQL Query against the Database as an Entity, returning an Entity.
        /// </summary>
		/// <typeparam name="T">The type of Entity returned from the query.</typeparam>
        /// <param name="sqlText">The SQL Query you want to execute.</param>
        /// <param name="sqlParams">Parameters to use in the SQL Query.</param>
        /// <returns>List of T, where T is an Entity Class. </returns>
		public async Task<IEnumerable<TDto>> ExecuteStoreQueryAsync<TDto>(string sqlText, params object[] sqlParams)
        {
			// The whole result is read into an array before the task completes, so no reader stays
			// open afterwards. TDto does not have to be a mapped entity type.
			return await Database.SqlQueryRaw<TDto>(sqlText, sqlParams).ToArrayAsync();
        }

		/// <summary>
        /// Execute Raw Query to an Entity, returning all results.
        /// </summary>
        /// <typeparam name="T"></typeparam>
		/// <param name="sqlText">Raw SQL Query</param>
        /// <param name="sqlParams">Parameters inside SQL Query.</param>
        /// <returns>List of Entities</returns>
        public IEnumerable<TDto> ExecuteStoreQuery<TDto>(string sqlText, params object[] sqlParams)
        {
            // Synchronous counterpart of ExecuteStoreQueryAsync; the result is also fully
            // materialised before returning.
            return Database.SqlQueryRaw<TDto>(sqlText, sqlParams).ToArray();
        }

		/// <summary>
        /// Execute Raw Query to get a list of values
        /// </summary>
        /// <typeparam name="TDto"></typeparam>
        /// <param name="sqlText">Raw SQL Query.</param>
        /// <param name="sqlParams">Parameters to use with SQL Query.</param>
        /// <returns>List of values.</returns>
        public TDto[] ExecuteStoreScalarQuery<TDto>(string sqlText, params object[] sqlParams)
        {
            // Each row is materialised as ValueTypeProxy<TDto> and reduced to its Value, giving
            // one element per row in the order the query returns them.
            return ExecuteStoreQuery<ValueTypeProxy<TDto>>(sqlText, sqlParams).Select(x => x.Value).ToArray();
        }
	
		/// <summary>
        /// Execute Raw Query to get a list of values asynchronously.
        /// </summary>
        /// <typeparam name="TDto"></typeparam>
        /// <param name="sqlText">Raw SQL Query.</param>
        /// <param name="sqlParams">Parameters to use with SQL Query.</param>
        /// <returns>List of values.</returns>
        public async Task<TDto[]> ExecuteStoreScalarQueryAsync<TDto>(string sqlText, params object[] sqlParams)
        {
            // Awaits the complete proxy result first, then projects it in memory the same way as
            // the synchronous version.
            var rs = await ExecuteStoreQueryAsync<ValueTypeProxy<TDto>>(sqlText, sqlParams);
            return rs.Select(x => x.Value).ToArray();
        }
		
		/// <summary>
        ///  Execute raw SQL query, then return number of rows affected.
        /// </summary>
		/// <param name="sqlText">Raw SQL Query to execute.</param>
        /// <param name="sqlParams">Parameters to use with SQL Query.</param>
        /// <returns>An integer value, or the number of rows affected by executing the command.</returns>
        public int ExecuteStoreCommand(string sqlText, params SqlParameter[] sqlParams)
        {
            // Takes SqlParameter only, so output parameters can be read back after the call, as
            // GetNewGuid and GetCurrentDateTime do.
            return Database.ExecuteSqlRaw(sqlText, sqlParams);
        }

		/// <summary>
        ///  Execute raw SQL query to database, returning count of rows affected by asynchronously by using separate response from the database.
        /// </summary>
		/// <param name="sqlText">Raw SQL Query to execute.</param>
        /// <param name="sqlParams">Parameters to use with SQL Query.</param>
        /// <returns>An integer value, or the number of rows affected by executing the command.</returns>
        public async Task<int> ExecuteStoreCommandAsync(string sqlText, params SqlParameter[] sqlParams)
        {
            // Asynchronous form of ExecuteStoreCommand with the same parameter handling; the
            // result is the affected row count reported by the server.
            return await Database.ExecuteSqlRawAsync(sqlText, sqlParams);
        }

        /// <summary>Gets the object state manager.</summary>
        /// <value>The object state manager.</value>
        public ObjectStateManager ObjectStateManager
        {
            // Built on the first read and cached in objectStateManager; every later read returns
            // the same instance, tied to this context.
            get { return objectStateManager ?? (objectStateManager = new ObjectStateManager(this)); }
        }
	
		/// <summary>
        /// Retrieves a boolean indicating whether the database configured in the current context is reachable by testing if it is possible to retrieve a database entit.
        /// </summary>
		/// <returns>A tuple containing true or false indicating whether the database connection to the current database can succeed, whether an exception has been thrown during connection and the exception itself.</returns>
        public async Task<(bool success, Exception exception)> CanConnectAsync(CancellationToken cancellationToken)
        {
            // A query on Config serves as the connectivity probe. An empty table still counts as
            // success, because FirstOrDefaultAsync returns null instead of throwing.
            try
            {
                var connection = await Config.FirstOrDefaultAsync(cancellationToken);
            }
            catch (Exception ex)
            {
                // Every exception, including cancellation through the token, is returned in the
                // tuple instead of thrown, so callers must inspect the tuple.
                return (false, ex);
            }
            // The probe row itself is discarded; only the fact that the query completed matters.
            return (true, default(Exception));
        }
		
		/// <summary>
        /// Gets the current Sql Server Date/Time
        /// </summary>
        /// <returns>DateTime value from Sql Server.</returns>
        public DateTime ServerTime => CallGetCurrentDateTime();

        /// <summary>
        /// Returns an estimate of the server clock without a round trip on most calls. Example with
        /// the 15 minute interval: a refresh at local 10:00 that reads server time 10:02 makes a
        /// call at local 10:05 return 10:07, and the first call after local 10:15 refreshes again.
        /// </summary>
        [DebuggerStepThrough]
        private DateTime CallGetCurrentDateTime()
        {
            // A refresh happens when more than the interval has passed, or when the local clock
            // has moved back behind the last check; the second case would otherwise give a
            // negative elapsed time.
            if ((LastCheckedDateTime > DateTime.Now) 
					|| (DateTime.Now - LastCheckedDateTime).TotalMinutes > CheckIntervalMinutes)
            {
                // The check time is stamped before the fetch, so a fetch that throws is not
                // retried until the refresh condition above holds again.
                LastCheckedDateTime = DateTime.Now;

                DateTime? time = null;
                try
                {
                    // NTP is tried first while NtpActive is true. A disabled NTP or a null result
                    // leaves time null, which selects the database path below.
                    time = (!NtpActive ? null : DateTimeMethods.GetServerTime(NtpSendTimeout, NtpReceiveTimeout));
                }
                catch (Exception)
                {
                    // Any NTP failure switches NTP off for the whole process, not only for this
                    // context, because NtpActive is static.
                    NtpActive = false;
                }

                // Without an NTP time, the QBASE.GetCurrentDateTime procedure is asked through
                // ExecuteFunction, which unwraps retry-limit errors. An exception here propagates
                // out of ServerTime.
                LastServerDateTime = (time == null ? ExecuteFunction(this, CallGetCurrentDateTimeCore) : time.Value);
            }
            // The cached server time is advanced by the local time elapsed since the check, so the
            // returned value moves with the local clock between refreshes.
            var tm = LastServerDateTime.Add(DateTime.Now - LastCheckedDateTime);
            // A result before 1753-01-01 means LastServerDateTime was never filled, so the local
            // clock is returned instead.
            return (tm < MinSqlDateTime ? DateTime.Now : tm);
        }

        /// <summary>
        /// Adapter that gives GetCurrentDateTime the Func&lt;T1, T2&gt; shape ExecuteFunction
        /// expects; its argument is not used.
        /// </summary>
        private DateTime CallGetCurrentDateTimeCore(object Arguments)
        {
            return GetCurrentDateTime();
        }

        /// <summary>Gets or sets the name of the context.</summary>
        public string ContextName { get; set; }

        /// <summary>Saves all changes made in this context to the underlying database.</summary>
        /// <returns>The number of objects written to the underlying database.</returns>
        /// <exception cref="InvalidOperationException">Thrown if the context has been disposed.</exception>
        [DebuggerStepThrough]
        public override int SaveChanges()
		{
			// Routes to the overridden SaveChanges(bool), so audit stamping, link cleanup and the
			// read-only check all run before anything is written.
			return this.SaveChanges(true);
		}
		
		/// <summary>Saves all changes made in this context to the underlying database.</summary>
		/// <returns>Task containing the number of objects written to the underlying database.</returns>
		/// <exception cref="InvalidOperationException">Thrown if the context has been disposed.</exception>
		public Task<int> SaveChangesAsync()
		{
			// Passes true, so EF Core accepts the tracked changes after a successful save; the
			// pre-save steps of SaveChangesAsync(bool) run first.
			return SaveChangesAsync(true);
		}

		/// <summary>The name 053's pages and view models save under: the same as SaveChanges.</summary>
		public int SaveData() => this.SaveChanges();
		#endregion
		
		#region Class Methods
		/// <summary>Saves all changes made in this context to the underlying database.</summary>
		/// <param name="accepptAllChangesOnSuccess">If set to true, the change tracker will accept all changes automatically after a successful save.</param>
		public Task<int> SaveChangesAsync(bool accepptAllChangesOnSuccess)
		{
			// Audit stamping runs before the link cleanup, the same order as the synchronous path.
			UpdateTechDaten();
			FixRemovedEntryBaseCategoryLinks();
			// Continues into the overridden two-argument overload, which runs
			// CheckReadonlyEntities before EF Core writes anything.
			return SaveChangesAsync(accepptAllChangesOnSuccess, CancellationToken.None);
		}
		
		/// <summary>
		/// Synchronous save path that performs all pre-save steps itself before calling the base
		/// implementation.
		/// </summary>
		[DebuggerStepThrough]
		public override int SaveChanges(bool accepptAllChangesOnSuccess)
		{
			// Same order as the async variant: stamp audit data, drop orphaned category links,
			// refuse read-only entities, then save.
			UpdateTechDaten();
			FixRemovedEntryBaseCategoryLinks();
			// The read-only check runs last, so entries changed by the two previous steps are also
			// checked before anything is written.
			CheckReadonlyEntities();
			// Calls the base method directly; calling this.SaveChanges here would re-enter this
			// override.
			return base.SaveChanges(accepptAllChangesOnSuccess);
		}
		
		public override Task<int> SaveChangesAsync(CancellationToken cancellationToken)
		{
			// Same pre-save steps as the other overloads. The read-only check is not called here
			// because base.SaveChangesAsync(CancellationToken) calls the virtual
			// SaveChangesAsync(true, cancellationToken), which this class overrides to run it.
			UpdateTechDaten();
			FixRemovedEntryBaseCategoryLinks();
			return base.SaveChangesAsync(cancellationToken);
		}
		
		/// <summary>
		/// The parameter shares its name with the DetectChanges method, which is why the call below
		/// needs the this. qualifier.
		/// </summary>
		public bool HasChanges(bool DetectChanges = true)
		{
			// Passing false skips only the explicit scan; the change tracker's own behaviour when
			// listing entries is left as configured.
			if (DetectChanges)
			{
				this.DetectChanges();
			}
			// Counts added, modified and deleted entries; unlike GetModifiedEntities, deletions
			// count as changes here. An empty tracker gives false.
			return GetEntityEntries(x => x.State.In(EntityState.Added, EntityState.Modified, EntityState.Deleted)).Any();
		}
		
		/// <summary>
		/// Stamps audit data on every added or modified entity that implements ISupportTechDaten
		/// and skips all others. Timestamps come from the local DateTime.Now, not from ServerTime.
		/// </summary>
		public void UpdateTechDaten()
		{
			foreach (var entry in GetEntityEntries(x => x.State.In(EntityState.Added, EntityState.Modified)))
			{
				if (entry.Entity is ISupportTechDaten obj)
				{
					// EntityState values are not flags: Modified is 3 and Added is 4, and 4 & 3 is
					// 0, so HasFlag(Modified) is true for Modified entries and false for Added
					// ones.
					if (entry.State.HasFlag(EntityState.Modified))
					{
						// Modified entries only receive the change user and date, written into
						// their existing TechDaten object.
						obj.TechDaten.GeaendertUser = GetUserAcronym();
						obj.TechDaten.GeaendertDatum = DateTime.Now;
						// Skips the creation stamping below, so the creation user and date of an
						// edited row stay as they were.
						continue;
					}
					// New entities can arrive without the owned TechDaten value, so it is created
					// before it is filled.
					obj.TechDaten ??= new TechDatenType();
					// A creator already set by the caller is kept, while the creation date below
					// is always overwritten with the current time.
					obj.TechDaten.ErstelltUser ??= GetUserAcronym();
					obj.TechDaten.ErstelltDatum = DateTime.Now;
				}
			}
		}
		
		/// <summary>Gets the currently configured users acronym.</summary>
        /// <returns>The acronym of the current user.</returns>
        public string UserAcronym { get; set; }
		/// <summary>
		/// Resolves the acronym from the context's UserAcronym, then from the static
		/// CommonValueTypeBase.UserAcronym. If both are null it throws, which makes saving any new
		/// or changed ISupportTechDaten entity fail.
		/// </summary>
		public virtual string GetUserAcronym()
		{
			return UserAcronym ?? CommonValueTypeBase.UserAcronym ?? throw new ArgumentNullException("Acronym not set!");
		}
		
		/// <summary>Executes a specified function and handles retry limit exceeded exceptions.</summary>
		/// <typeparam name="T1">The type of the o1.</typeparam>
		/// <typeparam name="T2">The type of the o2.</typeparam>
		/// <param name="Parameter">The parameter.</param>
		/// <param name="Func">The func.</param>
		/// <returns>an instance of the result type supplied in T2, representing the result of the function supplied, or
		/// null if there are no results.</returns>
		[DebuggerStepThrough]
		public static T2 ExecuteFunction<T1, T2>(T1 Parameter, Func<T1, T2> Func)
		{
			// Runs the function and unwraps RetryLimitExceededException, which EF Core's retrying
			// execution strategies throw after their last attempt, so callers see the underlying
			// database error. Other exceptions pass through unchanged.
			try
			{
				return Func(Parameter);
			}
			catch (Microsoft.EntityFrameworkCore.Storage.RetryLimitExceededException exc)
			{
				throw exc.InnerException ?? exc;
			}
			catch
			{
				throw;
			}
		}
		/// <summary>
		/// Instance shortcut that passes this context as the function's argument.
		/// </summary>
		public T ExecuteFunction<T>(Func<QlDataContext, T> Func) => ExecuteFunction(this, Func);

		/// <summary>
		/// The stored change history of one row (procedure GetHistoryEntries on SQL Server): one row
		/// per stored version, column 0 the change date, column 4 the stored data.
		/// </summary>
		public DataTable GetHistoryEntriesResults(string SchemeName, string TableName, string IdentifierName, long Id)
		{
			// Uses the connection owned by this context, so the procedure runs against the same
			// database; the connection itself is not disposed here.
			var connection = Database.GetDbConnection();
			using var command = connection.CreateCommand();
			command.CommandText = "GetHistoryEntries";
			command.CommandType = CommandType.StoredProcedure;
			// Each name/value pair becomes a provider-neutral parameter created by the command,
			// with Id passed as a long. CommandType.StoredProcedure binds by name, so these names
			// must match the procedure's parameter names.
			foreach (var (name, value) in new (string, object)[] { ("@SchemeName", SchemeName), ("@TableName", TableName), ("@IdentifierName", IdentifierName), ("@Id", Id) })
			{
				var parameter = command.CreateParameter();
				parameter.ParameterName = name;
				parameter.Value = value;
				command.Parameters.Add(parameter);
			}
			// OpenConnection is paired with CloseConnection in the finally block, so the
			// connection is closed again even when ExecuteReader or Load throws.
			Database.OpenConnection();
			try
			{
				var result = new DataTable();
				// Load reads every row into the DataTable, and the reader is disposed immediately
				// afterwards, before the connection is closed.
				using (var reader = command.ExecuteReader()) result.Load(reader);
				return result;
			}
			finally
			{
				Database.CloseConnection();
			}
		}
		
		/// <summary>
		/// Loads a navigation chosen by its name. It works for references and collections alike,
		/// because Navigation returns their common NavigationEntry.
		/// </summary>
		public void LoadProperty(object Entity, string NavigationProperty)
		{
			var Proxy = Entry(Entity).Navigation(NavigationProperty);
			Proxy.Load();
		}

        /// <summary>Loads a reference entity.</summary>
        /// <param name="ReferenceExpression">The reference expression.</param>
        public void LoadProperty<TEntity>(TEntity Entity, Expression<Func<TEntity, object>> ReferenceExpression)
            where TEntity : CommonEntityBase
        {
            // Typed overload: the expression selects a reference navigation of TEntity, and Load
            // fills it from the database.
            this.Entry(Entity).Reference(ReferenceExpression).Load();
        }

        /// <summary>Loads a collection of entities.</summary>
        /// <param name="CollectionExpression">The collection expression.</param>
        public void LoadProperty<TEntity>(TEntity Entity, Expression<Func<TEntity, IEnumerable<object>>> CollectionExpression)
            where TEntity : CommonEntityBase
        {
            // Collection counterpart of the overload above; the expression must return the
            // collection navigation itself.
            this.Entry(Entity).Collection(CollectionExpression).Load();
        }

        /// <summary>Gets the list of entities where state changes have occured.</summary>
        /// <returns>list of all modified entity objects.</returns>
        public object[] GetModifiedEntities()
        {
            // Returns only added and modified entities; deleted ones are excluded, although
            // HasChanges counts them.
            return ChangeTracker.Entries()
                .Where(x => x.State.In(EntityState.Added, EntityState.Modified))
                .Select(x => x.Entity).ToArray();
        }

        /// <summary>Gets the list of entities of type of TEntity where state changes have occured.</summary>
        /// <returns>list of all modified entity objects of type TEntity.</returns>
        public TEntity[] GetModifiedEntities<TEntity>()
        {
            // OfType filters after the selection, so entities of other types are dropped without
            // error.
            return ChangeTracker.Entries()
                .Where(x => x.State.In(EntityState.Added, EntityState.Modified))
                .Select(x => x.Entity).OfType<TEntity>().ToArray();
        }

        /// <summary>Gets the list of entries where state changes have occured.</summary>
        /// <returns>list of all modified entity objects.</returns>
        public EntityEntry[] GetModifiedEntityEntries()
        {
            return ChangeTracker.Entries()
                .Where(x => x.State.In(EntityState.Added, EntityState.Modified)).ToArray();
        }

        /// <summary>Gets the list of entry's where they meet the filter expression.</summary>
        /// <returns>list of all  meeting the filter expression entity entry objects.</returns>
        public EntityEntry[] GetEntityEntries(Func<EntityEntry, bool> FilterExpression)
        {
            // The filter runs in memory over all tracked entries. UpdateTechDaten and HasChanges
            // build on this method.
            return ChangeTracker.Entries().Where(FilterExpression).ToArray();
        }

        /// <summary>
        /// Reverts a tracked entity together with its owned references. DetectChanges runs first so
        /// pending edits are recognised; null input and entities marked Deleted are left as they
        /// are.
        /// </summary>
        public void RejectChanges(CommonEntityBase Entity)
        {
			DetectChanges();
            if (Entity == null)
            {
                return;
            }
            EntityEntry<CommonEntityBase> entry = this.Entry<CommonEntityBase>(Entity);
            if (entry.State == EntityState.Deleted)
            {
                return;
            }
            // The cast selects the object overload; without it, this call would recurse into this
            // same method.
            RejectChanges((object)Entity);
            foreach (ReferenceEntry ReferenceEntry in entry.References)
            {
                // Only owned targets are reverted with the owner; ordinary related entities keep
                // their own pending changes.
                if ((ReferenceEntry.TargetEntry != null) && ReferenceEntry.TargetEntry.Metadata.IsOwned())
                {
                    RejectChanges(ReferenceEntry.TargetEntry.Entity);
                }
            }
            // Sets the owner to Unchanged once more after its owned entries have been reverted.
            entry.State = EntityState.Unchanged;
        }

        /// <summary>
        /// Calls DetectChanges first, so an entity edited since the last scan reports Modified
        /// instead of Unchanged.
        /// </summary>
        public EntityState GetState(CommonEntityBase Entity)
        {
			DetectChanges();
			EntityEntry<CommonEntityBase> entry = this.Entry<CommonEntityBase>(Entity);
            return entry.State;
        }

        public bool IsInContext(object Entity)
        {
            // Entry on an entity the context does not track reports Detached and does not start
            // tracking it.
            return (this.Entry(Entity).State != EntityState.Detached);
        }

        public void Detach(object Entity)
        {
            if (IsInContext(Entity))
            {
                // Stops tracking only this entity; related entities stay tracked.
                Entry(Entity).State = EntityState.Detached;
            }
        }
		
		
		/// <summary>Removes modified EntryBaseCategoryLinks which are no longer linked to any entry,
		/// but are still present in the context.</summary>
		public void FixRemovedEntryBaseCategoryLinks()
		{
			// Only modified links are considered; links that are Added or already Deleted are not
			// touched.
			var LinksMarkedForDeletion = ChangeTracker
				.Entries().Where(x => x.State == EntityState.Modified)
				.Select(x => x.Entity).OfType<EntryBaseCategoryLinks>().ToArray();
			
			foreach (var Link in LinksMarkedForDeletion)
			{
                // A link with both foreign keys null has lost both its entry and its category.
                // Remove marks it Deleted, so the save issues a delete instead of an update.
                if (!Link.EintraegeBaseID.HasValue && !Link.EntryBaseID.HasValue)
				{
					// don't know why, but these should be removed from the context, when the linked
					// Eintrag or Category has been removed.
					EntryBaseCategoryLinks.Remove(Link);
				}
			}
		}

		/// <summary>
		/// Gives every added or modified EntryBase or EintraegeBase a Handlungsbedarf value when it
		/// has none; existing values and other entity types are left alone.
		/// </summary>
		public void FixHandlungsbedarfe()
		{
			foreach (var entity in GetModifiedEntities())
			{
				switch (entity)
				{
					case Priletra.life.data.EntityClasses.EntryBase x:
						x.Handlungsbedarf ??= new HandlungsbedarfType();
						break;
					case EintraegeBase x:
						x.Handlungsbedarf ??= new HandlungsbedarfType();
						break;
					default:
						break;
				}
			}
		}
		
		
		/// <summary>Gets a new guid from the database.</summary>
        /// <returns>New guid, which is unique.</returns>
        public Guid GetNewGuid()
        {
            // Output parameter whose value can be read back once ExecuteStoreCommand has returned.
            var guidParameter = new SqlParameter("@guid", System.Data.SqlDbType.UniqueIdentifier) 
			{ 
					Direction = System.Data.ParameterDirection.Output 
			};

            // Execute the Query.
            this.ExecuteStoreCommand("EXEC QBASE.GetNewGuid @guid OUTPUT", guidParameter);
			// A null output value falls back to a locally generated Guid.
			return (guidParameter.Value == null ? Guid.NewGuid() : (Guid)guidParameter.Value);
        }

        /// <summary>Gets a number of new guids from the database.</summary>
        /// <returns>Array of new guids, which are unique.</returns>
        public async Task<Guid[]> GetNewGuids(int Count)
        {
            // Small counts avoid the batch procedure: a negative count throws, zero returns an
            // empty array, and one reuses GetNewGuid.
            switch (Count)
            {
				case < 0:
                    throw new ArgumentException("Was soll das denn?", "Count");
                case 0:
                    return [];
                case 1:
                    return [GetNewGuid()];
            }
            
			// The parameter is named Anzahl on the client side and mapped to the procedure's
			// @Count in the SQL text, and the count is sent as text. Example: Count 5 runs EXEC
			// QBASE.GetNewGuids @Count=@Anzahl with @Anzahl set to 5 as a string.
			var guidParameter = new SqlParameter("Anzahl", Count.ToString()) 
			{ 
					Direction = System.Data.ParameterDirection.Input 
			};

			var rs = await ExecuteStoreQueryAsync<string>("EXEC QBASE.GetNewGuids @Count=@Anzahl", guidParameter);
			// Each returned row is parsed with new Guid(string), which throws FormatException for
			// text that is not in a Guid format.
			return rs.Select(x => new Guid(x)).ToArray();
        }
		
		/// <summary>
		/// Reads the database clock through an output parameter and falls back to local time when
		/// no value comes back. ServerTime uses it when NTP yields no time.
		/// </summary>
		public DateTime GetCurrentDateTime()
        {
            var parm = new SqlParameter("@date", System.Data.SqlDbType.DateTime2) 
			{ 
					Direction = System.Data.ParameterDirection.Output 
			};
            this.ExecuteStoreCommand("EXEC QBASE.GetCurrentDateTime @date OUTPUT", parm);
            return (parm.Value == null ? DateTime.Now : (DateTime)parm.Value);
        }
		
		/// <summary>
		/// CategoryIdList is always sent as a database NULL; only the participant and client
		/// filters vary.
		/// </summary>
		public Markierung[] GetMarkierungenResults(int tnId, int clientId)
		{
			var procedureParameters = new SqlParameter[]
			{
				new SqlParameter("CategoryIdList", DBNull.Value),
				new SqlParameter("TnId", tnId),
				new SqlParameter("ClientId", clientId)
			};
			// The parameter order in the array must match the procedure's parameter order, because
			// GetStoredProcedureQuery binds them by position.
			return GetStoredProcedureQuery<Markierung>("[ZALLELIO].[GetMarkierungen]", procedureParameters).ToArray();
		}
		
		public LeistungenByGroupId[] GetLeistungenByGroupIdResultTypedView(int leistungsgruppeId, string pathDelimiter)
		{
			var procedureParameters = new SqlParameter[]
			{
				new SqlParameter("GroupId", leistungsgruppeId),
				new SqlParameter("PathDelimiter", pathDelimiter)
			};
			// Positional binding again: GroupId first, then PathDelimiter, as declared above.
			return GetStoredProcedureQuery<LeistungenByGroupId>("[ZALLELIO].[GetLeistungenByGroupId]", procedureParameters).ToArray();
		}
		public ProfilingTemplate[] GetProfilingTemplatesResults(int clientId, bool deleted)
		{
			var procedureParameters = new SqlParameter[]
			{
				new SqlParameter("ClientId", clientId),
				new SqlParameter("Deleted", deleted)
			};
			// Executes GetProfilingTemplates for one client and the given deleted flag, reading
			// the rows into an array.
			return GetStoredProcedureQuery<ProfilingTemplate>("[ZALLELIO].[GetProfilingTemplates]", procedureParameters).ToArray();
		}
		
		public ProfilingTnAnalysis[] GetProfilingTnAnalsysisResults(string tnIdList, bool deleted)
		{
			var procedureParameters = new SqlParameter[]
			{
				new SqlParameter("TnIdList", tnIdList),
				new SqlParameter("Deleted", deleted)
			};
			// TnIdList is passed as a single string; this method does not split or check it.
			return GetStoredProcedureQuery<ProfilingTnAnalysis>("[ZALLELIO].[GetProfilingTnAnalsysis]", procedureParameters).ToArray();
		}
				public HandlungsbedarfModel[] GetHandlungsbedarfeResults(string userIdList, int? tnId, DateTime? referenceDate, int clientId)
		{
			// Nullable arguments become DBNull.Value, because a SqlParameter whose Value is null
			// is not sent at all and the procedure would report it as missing.
			var procedureParameters = new []
			{
				new SqlParameter("UserIdList", userIdList ?? (object)DBNull.Value),
				new SqlParameter("TnId", tnId ?? (object)DBNull.Value),
				new SqlParameter("ReferenceDate", referenceDate ?? (object)DBNull.Value),
				new SqlParameter("ClientId", clientId)
			};
			// The four parameters are sent in the order UserIdList, TnId, ReferenceDate, ClientId.
			return GetStoredProcedureQuery<HandlungsbedarfModel>("[ZALLELIO].[GetHandlungsbedarfe]", procedureParameters).ToArray();
		}
		
		internal IQueryable<T> GetStoredProcedureQuery<T>(string procedureName, params SqlParameter[] sqlParameters)
			where T : class
		{
			var comminationString = "EXEC " + procedureName + " " + string.Join(", ", sqlParameters.Select(s => "@" + s.ParameterName));
			// The query is deferred. The callers here end it with ToArray and add no LINQ
			// operators, since SQL Server does not accept an EXEC nested inside a larger query.
			return this.Database.SqlQueryRaw<T>(comminationString, sqlParameters);
		}
		#endregion
		
		/// <summary>
		/// Used when the options are built elsewhere; OnConfiguring still runs and may add the
		/// compiled model.
		/// </summary>
		public QlDataContext(DbContextOptions<QlDataContext> options)
: base(options)
		{
		}

		
		/// <summary>
		/// Parameterless form: the connection string then comes only from a registered global
		/// configuration, if there is one.
		/// </summary>
		public QlDataContext()
		{
		}

		/// <summary>
		/// Every save path of this class ends here or in SaveChanges(bool), so the read-only check
		/// runs on every save. Called directly, this overload runs only that check, without the
		/// audit stamping and link cleanup done by the other overloads.
		/// </summary>
		public override Task<int> SaveChangesAsync(bool acceptAllChangesOnSuccess, CancellationToken cancellationToken = default)
		{
			CheckReadonlyEntities();

			return base.SaveChangesAsync(acceptAllChangesOnSuccess, cancellationToken);
		}
		
        /// <summary>
        /// Returns typed list of type StatusListTypedList.
        /// </summary>
        public IQueryable<StatusListTypedListRow> GetStatusListTypedList()
        {
			// Builds a deferred projection: nothing is queried until the caller enumerates the
			// result, and filters added by callers still run on the server.
			var context = this;
			var ControllingStatus = context.ControllingStatus;
			var response = ControllingStatus.Select(v => new StatusListTypedListRow()
            {
                Bezeichnung = v.Bezeichnung,
                Id = v.ID,

            });
			return response;
		}
		
		private void CheckReadonlyEntities()
		{
			// Collects the distinct entity type names of read-only types that have any pending
			// state. Unchanged entries pass, so only attempted writes count.
			var readOnlyEntityTypes = this.ChangeTracker.Entries()
                .Where(e => e.Metadata.IsReadOnly() && e.State != EntityState.Unchanged)
				.Select(e => e.Metadata.Name)
				.Distinct()
				.ToList();
			if (readOnlyEntityTypes.Any())
			{
				// Throws before the base save runs, so nothing from the batch reaches the
				// database; the message lists the offending type names separated by commas.
				throw new InvalidOperationException("Attempted to save the following read-only entitie(s): " + string.Join(",", readOnlyEntityTypes));
			}
		}
		/// <summary>
		/// Minutes between refreshes of the cached server time in CallGetCurrentDateTime.
		/// </summary>
		const int CheckIntervalMinutes = 15;


        #region Class Property Declarations
        /// <summary>
        /// Each DbSet is a query root for one mapped type. EF Core assigns these properties when
        /// the context is constructed, so callers do not need the setters.
        /// </summary>
        public DbSet<Frist> Fristen { get; set; }
        /// <summary>
        /// The property name differs from the entity class FristZustReferenz; queries use the
        /// property name, while the mapping follows the class.
        /// </summary>
        public DbSet<FristZustReferenz> FristZuständigkeiten { get; set; }
        public DbSet<Fristenart> Fristenarten { get; set; }
        public DbSet<Fristenregel> Fristenregeln { get; set; }
        public DbSet<FristenregelZuordnung> FristenregelZuordnungen { get; set; }
        public DbSet<AccessRights> AccessRights { get; set; }
        public DbSet<AdressenBase> AdressenBase { get; set; }
        public DbSet<AdressenTelefonIndex> AdressenTelefonIndex { get; set; }
        public DbSet<AghAbrechnungen> AghAbrechnungen { get; set; }
        public DbSet<AghAbrechnungenEreignisse> AghAbrechnungenEreignisse { get; set; }
        public DbSet<AghAbrechnungenTn> AghAbrechnungenTn { get; set; }
        public DbSet<AghBerichte> AghBerichte { get; set; }
        public DbSet<Akquise> Akquise { get; set; }
        public DbSet<Aktivierung> Aktivierung { get; set; }
        public DbSet<Angebote> Angebote { get; set; }
        public DbSet<AnwesenheitAUB> AnwesenheitAUB { get; set; }
        public DbSet<Anwesenheitsschluessel> Anwesenheitsschluessel { get; set; }
        public DbSet<AnwesenheitsschluesselMandanten> AnwesenheitsschluesselMandanten { get; set; }
        public DbSet<AnwesenheitsschluesselMassnahmen> AnwesenheitsschluesselMassnahmen { get; set; }
        public DbSet<AnwesenheitsschluesselSummen> AnwesenheitsschluesselSummen { get; set; }
        public DbSet<AnwesenheitsschluesselVorlagen> AnwesenheitsschluesselVorlagen { get; set; }
        public DbSet<AnwesenheitTn> AnwesenheitTn { get; set; }
        public DbSet<AnwesenheitTnLetzteÄnderung> AnwesenheitTnLetzteÄnderung { get; set; }
        public DbSet<AnwesenheitTnTexte> AnwesenheitTnTexte { get; set; }
        public DbSet<Arbeitszeiten> Arbeitszeiten { get; set; }
        public DbSet<ArbeitszeitenTage> ArbeitszeitenTage { get; set; }
        public DbSet<AsaAbrechnungen> AsaAbrechnungen { get; set; }
        public DbSet<AsaAbrechnungenTn> AsaAbrechnungenTn { get; set; }
        public DbSet<AspNetRoles> AspNetRoles { get; set; }
        public DbSet<AspNetUserClaims> AspNetUserClaims { get; set; }
        public DbSet<AspNetUserLogins> AspNetUserLogins { get; set; }
        public DbSet<AspNetUserRoles> AspNetUserRoles { get; set; }
        public DbSet<AspNetUsers> AspNetUsers { get; set; }
        public DbSet<Aufgaben> Aufgaben { get; set; }
        public DbSet<Auftraege> Auftraege { get; set; }
        public DbSet<AuftraegeDebitoren> AuftraegeDebitoren { get; set; }
        public DbSet<AuftraegeDurchführungsorte> AuftraegeDurchführungsorte { get; set; }
        public DbSet<AuftraegeEmawAwAutomatikLog> AuftraegeEmawAwAutomatikLog { get; set; }
        public DbSet<AuftraegeEmawDaten> AuftraegeEmawDaten { get; set; }
        public DbSet<AuftraegeEmawNummern> AuftraegeEmawNummern { get; set; }
        public DbSet<AuftraegeInGeDaten> AuftraegeInGeDaten { get; set; }
        public DbSet<AuftraegeInGeDatenUnterrichtszeiten> AuftraegeInGeDatenUnterrichtszeiten { get; set; }
        public DbSet<AuftraegeKonfig> AuftraegeKonfig { get; set; }
        public DbSet<AuftraegeKursNet> AuftraegeKursNet { get; set; }
        public DbSet<AuftraegeKursNetVeranstaltungen> AuftraegeKursNetVeranstaltungen { get; set; }
        public DbSet<AuftraegeLehrmittel> AuftraegeLehrmittel { get; set; }
        public DbSet<AuftraegeStufen> AuftraegeStufen { get; set; }
        public DbSet<AuftraegeTypen> AuftraegeTypen { get; set; }
        public DbSet<AuftraegeTypenStandardstufen> AuftraegeTypenStandardstufen { get; set; }
        public DbSet<AuftraegeUnterbrechungen> AuftraegeUnterbrechungen { get; set; }
        public DbSet<AuftraegeZustaendigkeiten> AuftraegeZustaendigkeiten { get; set; }
        public DbSet<AufträgeKompetenzen> AufträgeKompetenzen { get; set; }
        /// <summary>Renamed in v2.2 to AufträgeLeistungen</summary>
        public DbSet<AufträgeKosten> AufträgeLeistungen { get; set; }
        public DbSet<AufträgeLeistungsfaktoren> AufträgeLeistungsfaktoren { get; set; }
        public DbSet<Auftragschecklisten> Auftragschecklisten { get; set; }
        public DbSet<AuftragschecklistenTN> AuftragschecklistenTN { get; set; }
        public DbSet<Ausschreibungen> Ausschreibungen { get; set; }
        public DbSet<AusschreibungenVergabearten> AusschreibungenVergabearten { get; set; }
        public DbSet<Bankleitzahlen> Bankleitzahlen { get; set; }
        public DbSet<Banktransaktionen> Banktransaktionen { get; set; }
        public DbSet<Bankverbindungen> Bankverbindungen { get; set; }
        public DbSet<BankverbindungenUmsätze> BankverbindungenUmsätze { get; set; }
        public DbSet<BausteineTn> BausteineTn { get; set; }
        public DbSet<BausteineTnAbschnitte> BausteineTnAbschnitte { get; set; }
        public DbSet<Bausteinfilter> Bausteinfilter { get; set; }
        public DbSet<Beendigungsgruende> Beendigungsgruende { get; set; }
        public DbSet<Beiträge> Beiträge { get; set; }
        public DbSet<Berichte> Berichte { get; set; }
        public DbSet<Berichtshefte> Berichtshefte { get; set; }
        public DbSet<BerichtshefteEinträge> BerichtshefteEinträge { get; set; }
        public DbSet<BerichtshefteEinträgeTexte> BerichtshefteEinträgeTexte { get; set; }
        public DbSet<Berichtsprofile> Berichtsprofile { get; set; }
        public DbSet<Berufsdaten> Berufsdaten { get; set; }
        public DbSet<BerufsdatenAusbildungen> BerufsdatenAusbildungen { get; set; }
        public DbSet<BerufsdatenPraktika> BerufsdatenPraktika { get; set; }
        public DbSet<BerufsdatenQualifikationen> BerufsdatenQualifikationen { get; set; }
        public DbSet<BerufsdatenWerdegang> BerufsdatenWerdegang { get; set; }
        public DbSet<Berufsfelder> Berufsfelder { get; set; }
        public DbSet<Betriebe> Betriebe { get; set; }
        public DbSet<BetriebeAusbildungsberufe> BetriebeAusbildungsberufe { get; set; }
        public DbSet<BetriebeTätigkeiten> BetriebeTätigkeiten { get; set; }
        public DbSet<Beurteilungen> Beurteilungen { get; set; }
        public DbSet<Beziehungen> Beziehungen { get; set; }
        public DbSet<Beziehungsarten> Beziehungsarten { get; set; }
        public DbSet<Branchen> Branchen { get; set; }
        public DbSet<Buchungen> Buchungen { get; set; }
        public DbSet<BuchungExportBuchungen> BuchungExportBuchungen { get; set; }
        public DbSet<BuchungExportPersonenkonten> BuchungExportPersonenkonten { get; set; }
        public DbSet<BuchungExportSachkonten> BuchungExportSachkonten { get; set; }
        public DbSet<BuchungExportStapel> BuchungExportStapel { get; set; }
        public DbSet<Buchungslisten> Buchungslisten { get; set; }
        public DbSet<BuchungslistenBuchungen> BuchungslistenBuchungen { get; set; }
        public DbSet<BuchungslistenFestschreibungen> BuchungslistenFestschreibungen { get; set; }
        public DbSet<BuchungslistenLeistungsarten> BuchungslistenLeistungsarten { get; set; }
        public DbSet<Buchungsstapel> Buchungsstapel { get; set; }
        public DbSet<Bundeslaender> Bundeslaender { get; set; }
        public DbSet<Certificates> Certificates { get; set; }
        public DbSet<CertificatesHistory> CertificatesHistory { get; set; }
        /// <summary>
        /// CanConnectAsync queries this set as its connectivity probe.
        /// </summary>
        public DbSet<Config> Config { get; set; }
        /// <summary>
        /// Source of the projection in GetStatusListTypedList.
        /// </summary>
        public DbSet<ControllingStatus> ControllingStatus { get; set; }
        public DbSet<Countries> Countries { get; set; }
        public DbSet<CountryStates> CountryStates { get; set; }
        public DbSet<DeBeVUsers> DeBeVUsers { get; set; }
        public DbSet<Dokumente> Dokumente { get; set; }
        public DbSet<DokumenteDaten> DokumenteDaten { get; set; }
        public DbSet<DokumenteMeta> DokumenteMeta { get; set; }
        public DbSet<Dokumententypen> Dokumententypen { get; set; }
        public DbSet<Dokumentkategorien> Dokumentkategorien { get; set; }
        public DbSet<DokumentPfade> DokumentPfade { get; set; }
        /// <summary>Renamed in v2.2 to EintraegeAusbildungsdoku</summary>
        public DbSet<EintraegeAusbildungsdoku> EintraegeAusbildungsdoku { get; set; }
        /// <summary>
        /// Its added or modified entities receive a Handlungsbedarf in FixHandlungsbedarfe.
        /// </summary>
        public DbSet<EintraegeBase> EintraegeBase { get; set; }
        public DbSet<EintraegeGespraechsnotizen> EintraegeGespraechsnotizen { get; set; }
        public DbSet<EintraegeNotizen> EintraegeNotizen { get; set; }
        public DbSet<EintraegeSozpaedBetreuung> EintraegeSozpaedBetreuung { get; set; }
        public DbSet<EintraegeVerlaufsErfolgskontrolle> EintraegeVerlaufsErfolgskontrolle { get; set; }
        public DbSet<EinträgeGesprächsnotizenPartner> EinträgeGesprächsnotizenPartner { get; set; }
        public DbSet<EinträgeThemen> EinträgeThemen { get; set; }
        /// <summary>
        /// Handled together with EintraegeBase in FixHandlungsbedarfe.
        /// </summary>
        public DbSet<EntryBase> EntryBase { get; set; }
        /// <summary>
        /// Scanned and pruned by FixRemovedEntryBaseCategoryLinks before each save.
        /// </summary>
        public DbSet<EntryBaseCategoryLinks> EntryBaseCategoryLinks { get; set; }
        public DbSet<EntryCategories> EntryCategories { get; set; }
        public DbSet<EntryLinks> EntryLinks { get; set; }
        /// <summary>
        /// The property name is plural while the entity class is EntryLinkData.
        /// </summary>
        public DbSet<EntryLinkData> EntryLinksData { get; set; }
        public DbSet<Ereignisse> Ereignisse { get; set; }
        public DbSet<EreignisseAnlagen> EreignisseAnlagen { get; set; }
        public DbSet<Errorcodes> Errorcodes { get; set; }
        public DbSet<Export> Export { get; set; }
        public DbSet<ExternalProviders> ExternalProviders { get; set; }
        public DbSet<Fachverbände> Fachverbände { get; set; }
        public DbSet<Fahrkostenlisten> Fahrkostenlisten { get; set; }
        public DbSet<FahrkostenlistenTn> FahrkostenlistenTn { get; set; }
        public DbSet<FahrkostenlistenTnFehlzeiten> FahrkostenlistenTnFehlzeiten { get; set; }
        public DbSet<FahrkostenlistenTnPositionen> FahrkostenlistenTnPositionen { get; set; }
        public DbSet<Fälle> Fälle { get; set; }
        public DbSet<Feiertage> Feiertage { get; set; }
        public DbSet<FeiertageBundesländer> FeiertageBundesländer { get; set; }
        public DbSet<Feinziele> Feinziele { get; set; }
        public DbSet<FeinzieleAufgaben> FeinzieleAufgaben { get; set; }
        public DbSet<FilterCategoriesBase> FilterCategoriesBase { get; set; }
        public DbSet<Filterfelder> Filterfelder { get; set; }
        public DbSet<FilterfelderAdressen> FilterfelderAdressen { get; set; }
        public DbSet<FilterfelderAufträge> FilterfelderAufträge { get; set; }
        public DbSet<FilterfelderEintraege> FilterfelderEintraege { get; set; }
        public DbSet<FilterfelderGruppen> FilterfelderGruppen { get; set; }
        public DbSet<FilterfelderKontakte> FilterfelderKontakte { get; set; }
        public DbSet<FilterfelderMitgliedschaften> FilterfelderMitgliedschaften { get; set; }
        public DbSet<FilterfelderRessourcenarten> FilterfelderRessourcenarten { get; set; }
        public DbSet<FilterfelderRessourcenEinträge> FilterfelderRessourcenEinträge { get; set; }
        public DbSet<FilterfelderTn> FilterfelderTn { get; set; }
        public DbSet<FilterfelderUnterrichte> FilterfelderUnterrichte { get; set; }
        public DbSet<FilterfelderVerträge> FilterfelderVerträge { get; set; }
        public DbSet<FilterfelderVorgänge> FilterfelderVorgänge { get; set; }
        public DbSet<FilterfelderVorgängeArbeitsschritte> FilterfelderVorgängeArbeitsschritte { get; set; }
        public DbSet<FirmenAbteilungen> FirmenAbteilungen { get; set; }
        public DbSet<FirmenAdressen> FirmenAdressen { get; set; }
        public DbSet<FirmenBase> FirmenBase { get; set; }
        public DbSet<Formulare> Formulare { get; set; }
        public DbSet<Formularvorlagen> Formularvorlagen { get; set; }
        public DbSet<Funktionen> Funktionen { get; set; }
        public DbSet<GästeReg> GästeReg { get; set; }
        public DbSet<Geldtransferlisten> Geldtransferlisten { get; set; }
        public DbSet<GeldtransferlistenBuchungen> GeldtransferlistenBuchungen { get; set; }
        public DbSet<GeldtransferlistenFelder> GeldtransferlistenFelder { get; set; }
        public DbSet<GeldtransferlistenProfile> GeldtransferlistenProfile { get; set; }
        public DbSet<GeldtransferlistenSpalteneinstellungen> GeldtransferlistenSpalteneinstellungen { get; set; }
        public DbSet<GeldtransferlistenWerte> GeldtransferlistenWerte { get; set; }
        public DbSet<Geräte> Geräte { get; set; }
        public DbSet<Haushalt> Haushalt { get; set; }
        public DbSet<HaushaltPositionen> HaushaltPositionen { get; set; }
        public DbSet<Institutionen> Institutionen { get; set; }
        public DbSet<InstitutionenAnsprechpartner> InstitutionenAnsprechpartner { get; set; }
        public DbSet<Institutionsarten> Institutionsarten { get; set; }
        public DbSet<Jobnetzwerk> Jobnetzwerk { get; set; }
        public DbSet<JobnetzwerkLog> JobnetzwerkLog { get; set; }
        public DbSet<KbDokumente> KbDokumente { get; set; }
        public DbSet<KbDokumenteArtikel> KbDokumenteArtikel { get; set; }
        public DbSet<KbDokumenteHistorie> KbDokumenteHistorie { get; set; }
        public DbSet<KbDokumenteVorgänge> KbDokumenteVorgänge { get; set; }
        public DbSet<Kompetenzen> Kompetenzen { get; set; }
        public DbSet<Kontakte> Kontakte { get; set; }
        public DbSet<KontakteAnsprechpartner> KontakteAnsprechpartner { get; set; }
        public DbSet<Kontaktefilter> Kontaktefilter { get; set; }
        public DbSet<KontaktefilterReg> KontaktefilterReg { get; set; }
        public DbSet<KontakteGesprächsnotizen> KontakteGesprächsnotizen { get; set; }
        public DbSet<Konten> Konten { get; set; }
        public DbSet<KontenBWA> KontenBWA { get; set; }
        public DbSet<KontenBWAEintraege> KontenBWAEintraege { get; set; }
        public DbSet<Kontingente> Kontingente { get; set; }
        public DbSet<Kostenpauschalen> Kostenpauschalen { get; set; }
        public DbSet<Kostenstellen> Kostenstellen { get; set; }
        public DbSet<Krankenkassen> Krankenkassen { get; set; }
        public DbSet<Laender> Laender { get; set; }
        public DbSet<Lehrmittel> Lehrmittel { get; set; }
        public DbSet<Lehrpläne> Lehrpläne { get; set; }
        public DbSet<LehrpläneAusbildungsbausteine> LehrpläneAusbildungsbausteine { get; set; }
        public DbSet<LehrpläneInhalte> LehrpläneInhalte { get; set; }
        public DbSet<LehrpläneQualifizierungsbausteine> LehrpläneQualifizierungsbausteine { get; set; }
        public DbSet<Leistungen> Leistungen { get; set; }
        public DbSet<Leistungsarten> Leistungsarten { get; set; }
        public DbSet<LockEntry> LockEntry { get; set; }
        public DbSet<Log> Log { get; set; }
        public DbSet<LogChanges> LogChanges { get; set; }
        public DbSet<LostFoundObjects> LostFoundObjects { get; set; }
        public DbSet<MandantAccess> MandantAccess { get; set; }
        public DbSet<Mandanten> Mandanten { get; set; }
        public DbSet<MandantenBgRegistration> MandantenBgRegistration { get; set; }
        public DbSet<Massnahmeergebnisse> Massnahmeergebnisse { get; set; }
        public DbSet<MaßnahmeergebnisseWeitereEntwicklung> MaßnahmeergebnisseWeitereEntwicklung { get; set; }
        public DbSet<Massnahmeplanung> Massnahmeplanung { get; set; }
        public DbSet<MassnahmeplanungTn> MassnahmeplanungTn { get; set; }
        public DbSet<MassnahmeplanungTnSchritte> MassnahmeplanungTnSchritte { get; set; }
        public DbSet<Massnahmeziele> Massnahmeziele { get; set; }
        public DbSet<MedDat> MedDat { get; set; }
        public DbSet<MedDatDiagnosen> MedDatDiagnosen { get; set; }
        public DbSet<MedDatImpfungen> MedDatImpfungen { get; set; }
        public DbSet<MedDatMedikation> MedDatMedikation { get; set; }
        public DbSet<MedDatPBetreuung> MedDatPBetreuung { get; set; }
        public DbSet<MedDatTBetreuung> MedDatTBetreuung { get; set; }
        public DbSet<MedDatUntersuchungen> MedDatUntersuchungen { get; set; }
        public DbSet<MedDatZuständigkeiten> MedDatZuständigkeiten { get; set; }
        public DbSet<Meilensteine> Meilensteine { get; set; }
        public DbSet<Messages> Messages { get; set; }
        public DbSet<Mieter> Mieter { get; set; }
        public DbSet<Mietobjekte> Mietobjekte { get; set; }
        public DbSet<MietobjekteAufgaben> MietobjekteAufgaben { get; set; }
        public DbSet<MietobjekteAufwendungen> MietobjekteAufwendungen { get; set; }
        public DbSet<MietobjekteSperrzeiten> MietobjekteSperrzeiten { get; set; }
        public DbSet<Mitarbeiter> Mitarbeiter { get; set; }
        public DbSet<Mitglieder> Mitglieder { get; set; }
        public DbSet<MitgliederFunktionen> MitgliederFunktionen { get; set; }
        public DbSet<Mitgliedsbeiträge> Mitgliedsbeiträge { get; set; }
        public DbSet<Mitgliedschaften> Mitgliedschaften { get; set; }
        public DbSet<MitgliedschaftenHistorie> MitgliedschaftenHistorie { get; set; }
        public DbSet<ObjectClasses> ObjectClasses { get; set; }
        public DbSet<Objects> Objects { get; set; }
        public DbSet<ObjectStateChanges> ObjectStateChanges { get; set; }
        public DbSet<PageConfiguration> PageConfiguration { get; set; }
        public DbSet<PersonenAdressen> PersonenAdressen { get; set; }
        public DbSet<PersonenBase> PersonenBase { get; set; }
        public DbSet<PersonenFirmenadressenReg> PersonenFirmenadressenReg { get; set; }
        public DbSet<PersonenInfos> PersonenInfos { get; set; }
        public DbSet<PersonenInfosKinder> PersonenInfosKinder { get; set; }
        public DbSet<Positionen> Positionen { get; set; }
        public DbSet<Postleitzahlen> Postleitzahlen { get; set; }
        public DbSet<Praktika> Praktika { get; set; }
        public DbSet<ProducerObjectclassesReg> ProducerObjectclassesReg { get; set; }
        public DbSet<Producers> Producers { get; set; }
        public DbSet<Productcategories> Productcategories { get; set; }
        public DbSet<Products> Products { get; set; }
        public DbSet<Produktbilder> Produktbilder { get; set; }
        public DbSet<Produkte> Produkte { get; set; }
        public DbSet<Produktgruppen> Produktgruppen { get; set; }
        public DbSet<ProfilingTn> ProfilingTn { get; set; }
        public DbSet<ProfilingTnErgebnisse1> ProfilingTnErgebnisse1 { get; set; }
        public DbSet<ProfilingTnErgebnisse2> ProfilingTnErgebnisse2 { get; set; }
        public DbSet<ProfilingTnFormulare> ProfilingTnFormulare { get; set; }
        public DbSet<ProfilingTnWerte> ProfilingTnWerte { get; set; }
        public DbSet<ProfilingVorlagen> ProfilingVorlagen { get; set; }
        public DbSet<ProfilingVorlagenFormulare> ProfilingVorlagenFormulare { get; set; }
        public DbSet<ProfilingVorlagenFormulareIndikatoren> ProfilingVorlagenFormulareIndikatoren { get; set; }
        public DbSet<ProfilingVorlagenIndikatoren> ProfilingVorlagenIndikatoren { get; set; }
        public DbSet<ProfilingVorlagenKompetenzen> ProfilingVorlagenKompetenzen { get; set; }
        public DbSet<ProfilingVorlagenPunkte> ProfilingVorlagenPunkte { get; set; }
        public DbSet<Pruefungsergebnisse> Pruefungsergebnisse { get; set; }
        public DbSet<PriletraAktivierungsnummern> PriletraAktivierungsnummern { get; set; }
        public DbSet<PriletraAktivierungsnummernDbReg> PriletraAktivierungsnummernDbReg { get; set; }
        public DbSet<PriletraInstallations> PriletraInstallations { get; set; }
        public DbSet<PriletraRechnungenTn> PriletraRechnungenTn { get; set; }
        public DbSet<PriletraSupportReports> PriletraSupportReports { get; set; }
        public DbSet<PriletraTnStatistik> PriletraTnStatistik { get; set; }
        public DbSet<PriletraVerträgeBedingungen> PriletraVerträgeBedingungen { get; set; }
        public DbSet<PriletraVerträgeDatenbanken> PriletraVerträgeDatenbanken { get; set; }
        public DbSet<Rechnungen> Rechnungen { get; set; }
        public DbSet<RechnungenZahlungen> RechnungenZahlungen { get; set; }
        public DbSet<RechnungenZahlungsbedingungen> RechnungenZahlungsbedingungen { get; set; }
        public DbSet<Rechnungskonfig> Rechnungskonfig { get; set; }
        public DbSet<Rechnungspositionen> Rechnungspositionen { get; set; }
        public DbSet<RechnungsvorlageGruppen> RechnungsvorlageGruppen { get; set; }
        public DbSet<Referenznummerarten> Referenznummerarten { get; set; }
        public DbSet<Referenznummern> Referenznummern { get; set; }
        public DbSet<RegisteredCodes> RegisteredCodes { get; set; }
        public DbSet<Reisen> Reisen { get; set; }
        public DbSet<Reisende> Reisende { get; set; }
        public DbSet<Reiseziele> Reiseziele { get; set; }
        public DbSet<Resources> Resources { get; set; }
        public DbSet<ResourcesActivities> ResourcesActivities { get; set; }
        public DbSet<ResourcesCalendar> ResourcesCalendar { get; set; }
        /// <summary>Renamed in v2.1 to Ressourcen</summary>
        public DbSet<Ressourcen> Ressourcen { get; set; }
        public DbSet<Ressourcenarten> Ressourcenarten { get; set; }
        public DbSet<RessourcenVerfügbarkeiten> RessourcenVerfügbarkeiten { get; set; }
        public DbSet<RessourcenZuweisung> RessourcenZuweisung { get; set; }
        public DbSet<RibbonConfiguration> RibbonConfiguration { get; set; }
        public DbSet<Saisonzeiten> Saisonzeiten { get; set; }
        public DbSet<SchedulerAppointmentParticipants> SchedulerAppointmentParticipants { get; set; }
        public DbSet<SchedulerAppointments> SchedulerAppointments { get; set; }
        public DbSet<SchedulerResources> SchedulerResources { get; set; }
        public DbSet<Schulabschluesse> Schulabschluesse { get; set; }
        public DbSet<Schuldaten> Schuldaten { get; set; }
        public DbSet<SchuldatenAkademisch> SchuldatenAkademisch { get; set; }
        public DbSet<SchuldatenAllgemein> SchuldatenAllgemein { get; set; }
        public DbSet<SchuldatenBase> SchuldatenBase { get; set; }
        public DbSet<SchuldatenBeruflich> SchuldatenBeruflich { get; set; }
        public DbSet<Sendeaufträge> Sendeaufträge { get; set; }
        public DbSet<SendeaufträgePositionen> SendeaufträgePositionen { get; set; }
        public DbSet<ServerLog> ServerLog { get; set; }
        public DbSet<Sessions> Sessions { get; set; }
        public DbSet<ShopCartContent> ShopCartContent { get; set; }
        public DbSet<ShopCarts> ShopCarts { get; set; }
        public DbSet<ShopOrderPositions> ShopOrderPositions { get; set; }
        public DbSet<ShopOrders> ShopOrders { get; set; }
        public DbSet<Sozialanalyseprofile> Sozialanalyseprofile { get; set; }
        public DbSet<SozialanalyseprofileBereiche> SozialanalyseprofileBereiche { get; set; }
        public DbSet<SozialanalyseprofileIndikatoren> SozialanalyseprofileIndikatoren { get; set; }
        public DbSet<SozialanalyseTnProfile> SozialanalyseTnProfile { get; set; }
        public DbSet<SozialanalyseTnProfileAntworten> SozialanalyseTnProfileAntworten { get; set; }
        public DbSet<Sportarten> Sportarten { get; set; }
        public DbSet<Sprachen> Sprachen { get; set; }
        public DbSet<Sprachkenntnisse> Sprachkenntnisse { get; set; }
        public DbSet<Staatsangehörigkeiten> Staatsangehörigkeiten { get; set; }
        public DbSet<Standardkontenrahmen> Standardkontenrahmen { get; set; }
        public DbSet<StandardkontenrahmenBWA> StandardkontenrahmenBWA { get; set; }
        public DbSet<StandardkontenrahmenBWAEintraege> StandardkontenrahmenBWAEintraege { get; set; }
        public DbSet<StandardkontenrahmenFunktionen> StandardkontenrahmenFunktionen { get; set; }
        public DbSet<StandardkontenrahmenKonten> StandardkontenrahmenKonten { get; set; }
        public DbSet<Steuerarten> Steuerarten { get; set; }
        public DbSet<Straßen> Straßen { get; set; }
        public DbSet<SummenSaldenKonfig> SummenSaldenKonfig { get; set; }
        public DbSet<Teams> Teams { get; set; }
        public DbSet<TeamZuordnung> TeamZuordnung { get; set; }
        public DbSet<Teilnahmeverlauf> Teilnahmeverlauf { get; set; }
        public DbSet<TeilnahmeverlaufsStufen> TeilnahmeverlaufsStufen { get; set; }
        public DbSet<Teilnehmer> Teilnehmer { get; set; }
        public DbSet<TeilnehmerEmawDaten> TeilnehmerEmawDaten { get; set; }
        public DbSet<Teilnehmerfilter> Teilnehmerfilter { get; set; }
        public DbSet<TeilnehmerfilterReg> TeilnehmerfilterReg { get; set; }
        /// <summary>Renamed in v2.2 to TeilnehmerFilterzuordnung</summary>
        public DbSet<TeilnehmerFilterzuordnung> TeilnehmerFilterzuordnung { get; set; }
        public DbSet<TeilnehmerfilterZuständigkeiten> TeilnehmerfilterZuständigkeiten { get; set; }
        public DbSet<TeilnehmerFotos> TeilnehmerFotos { get; set; }
        public DbSet<TeilnehmerInfos> TeilnehmerInfos { get; set; }
        public DbSet<TeilnehmerMaßnahmedaten> TeilnehmerMaßnahmedaten { get; set; }
        public DbSet<Teilnehmerprofil> Teilnehmerprofil { get; set; }
        public DbSet<TeilnehmerprofilBerufsorte> TeilnehmerprofilBerufsorte { get; set; }
        public DbSet<TeilnehmerprofilBerufswuensche> TeilnehmerprofilBerufswuensche { get; set; }
        public DbSet<TeilnehmerprofilEigenschaften> TeilnehmerprofilEigenschaften { get; set; }
        public DbSet<TeilnehmerprofilKenntnisse> TeilnehmerprofilKenntnisse { get; set; }
        public DbSet<TeilnehmerZustaendigkeiten> TeilnehmerZustaendigkeiten { get; set; }
        public DbSet<Telefonjournal> Telefonjournal { get; set; }
        public DbSet<Termine> Termine { get; set; }
        public DbSet<Testergebnisse> Testergebnisse { get; set; }
        public DbSet<Textbausteine> Textbausteine { get; set; }
        public DbSet<Textbausteinfilter> Textbausteinfilter { get; set; }
        public DbSet<TextbausteinfilterReg> TextbausteinfilterReg { get; set; }
        public DbSet<TnListenProfile> TnListenProfile { get; set; }
        public DbSet<Transaktionen> Transaktionen { get; set; }
        public DbSet<TransaktionenMeldungen> TransaktionenMeldungen { get; set; }
        public DbSet<UnregisteredUsers> UnregisteredUsers { get; set; }
        public DbSet<Unterrichte> Unterrichte { get; set; }
        public DbSet<UnterrichteFehlzeiten> UnterrichteFehlzeiten { get; set; }
        public DbSet<UnterrichteInhalte> UnterrichteInhalte { get; set; }
        public DbSet<UnterrichteKategorien> UnterrichteKategorien { get; set; }
        public DbSet<UnterrichteKlassenbuch> UnterrichteKlassenbuch { get; set; }
        public DbSet<UnterrichteKlassenbuchAnwesenheiten> UnterrichteKlassenbuchAnwesenheiten { get; set; }
        public DbSet<UnterrichteTnReg> UnterrichteTnReg { get; set; }
        public DbSet<Unterrichtsdurchführung> Unterrichtsdurchführung { get; set; }
        public DbSet<Unterrichtsplanung> Unterrichtsplanung { get; set; }
        public DbSet<Urlaub> Urlaub { get; set; }
        public DbSet<User> User { get; set; }
        public DbSet<UserCodes> UserCodes { get; set; }
        public DbSet<UserCodesStateChanges> UserCodesStateChanges { get; set; }
        public DbSet<UserMessageReg> UserMessageReg { get; set; }
        public DbSet<Verbleibsgruende> Verbleibsgruende { get; set; }
        public DbSet<Vereinsdaten> Vereinsdaten { get; set; }
        public DbSet<VereinsdatenSportarten> VereinsdatenSportarten { get; set; }
        public DbSet<Verfahrenszweige> Verfahrenszweige { get; set; }
        public DbSet<Verträge> Verträge { get; set; }
        public DbSet<VerträgeBedingungen> VerträgeBedingungen { get; set; }
        public DbSet<VerträgePersonen> VerträgePersonen { get; set; }
        public DbSet<VerträgeStandorte> VerträgeStandorte { get; set; }
        public DbSet<VerträgeZuständigkeiten> VerträgeZuständigkeiten { get; set; }
        public DbSet<Vertragsarten> Vertragsarten { get; set; }
        public DbSet<VitaCheckTn> VitaCheckTn { get; set; }
        public DbSet<VitaCheckTnAktionen> VitaCheckTnAktionen { get; set; }
        public DbSet<VitaCheckTnKategorien> VitaCheckTnKategorien { get; set; }
        public DbSet<VitaCheckVorlagen> VitaCheckVorlagen { get; set; }
        public DbSet<VitaCheckVorlagenAktionen> VitaCheckVorlagenAktionen { get; set; }
        public DbSet<VitaCheckVorlagenKategorien> VitaCheckVorlagenKategorien { get; set; }
        public DbSet<VitaCheckVorlagenStatus> VitaCheckVorlagenStatus { get; set; }
        public DbSet<Vorgänge> Vorgänge { get; set; }
        public DbSet<VorgängeArbeitsschritte> VorgängeArbeitsschritte { get; set; }
        public DbSet<VorgängeArbeitsschritteStatus> VorgängeArbeitsschritteStatus { get; set; }
        public DbSet<VorgängeKontaktarten> VorgängeKontaktarten { get; set; }
        public DbSet<VorgängeOutlookConversations> VorgängeOutlookConversations { get; set; }
        public DbSet<VorgängeStatus> VorgängeStatus { get; set; }
        public DbSet<VorgängeStatuswechselGründe> VorgängeStatuswechselGründe { get; set; }
        public DbSet<VorgängeWiedervorlage> VorgängeWiedervorlage { get; set; }
        public DbSet<Vorgangsfilter> Vorgangsfilter { get; set; }
        public DbSet<VorgangsfilterReg> VorgangsfilterReg { get; set; }
        public DbSet<Wirtschaftsjahre> Wirtschaftsjahre { get; set; }
        public DbSet<Zeiterfassungsarten> Zeiterfassungsarten { get; set; }
        public DbSet<Zeiterfassungskonten> Zeiterfassungskonten { get; set; }
        public DbSet<ZeiterfassungskontoBuchungen> ZeiterfassungskontoBuchungen { get; set; }
        public DbSet<Zeugnisse> Zeugnisse { get; set; }
        public DbSet<ZeugnisseEintraege> ZeugnisseEintraege { get; set; }
        public DbSet<ZeugnisseFaecher> ZeugnisseFaecher { get; set; }
        public DbSet<ZeugnisseVorlagen> ZeugnisseVorlagen { get; set; }
        public DbSet<ZeugnisseVorlagenEintraege> ZeugnisseVorlagenEintraege { get; set; }
        public DbSet<Zielvereinbarungen> Zielvereinbarungen { get; set; }
        public DbSet<ZielvereinbarungenAufgaben> ZielvereinbarungenAufgaben { get; set; }
        public DbSet<ZielvereinbarungenFoerderbedarf> ZielvereinbarungenFoerderbedarf { get; set; }
        public DbSet<ZielvereinbarungenInhalte> ZielvereinbarungenInhalte { get; set; }
        public DbSet<ZuschlagNichtErhaltenGruende> ZuschlagNichtErhaltenGruende { get; set; }
        public DbSet<Zustaendigkeiten> Zustaendigkeiten { get; set; }
        public DbSet<ZustaendigkeitenBase> ZustaendigkeitenBase { get; set; }
        /// <summary>
        /// These last three sets also carry names that differ from their entity classes,
        /// AiUsageLedgerEntry, AiContentLogEntry and AiSession.
        /// </summary>
        public DbSet<AiUsageLedgerEntry> AiUsageLedger { get; set; }
        public DbSet<AiContentLogEntry> AiContentLog { get; set; }
        public DbSet<AiSession> AiSessions { get; set; }

		
		#endregion



		
		/// <summary>Gets or sets entity set GetLeistungenByGroupIdResultTypedView.</summary>
		public DbSet<GetLeistungenByGroupIdResultTypedViewRow> GetLeistungenByGroupIdResult { get; set; }
	}
}

using Microsoft.EntityFrameworkCore;
using System.IO;
using System.Reflection;
using Priletra.life.Types;
using Priletra.life.Types.Services;
using Microsoft.Extensions.Configuration;

namespace Priletra.life.data;
/// <summary>
/// Main database context for the Priletra application.
/// Provides access to all application entities and manages database entity relationships.
/// Supports dummy mode for testing without database persistence.
/// </summary>
public class QlDataContext : DbContext
{
    /// <summary>
    /// Indicates whether the context is running in dummy mode (no real database).
    /// </summary>
    public bool IsDummyMode { get; }

    /// <summary>
    /// Initializes a new instance of the QlDataContext class with DbContextOptions.
    /// </summary>
    /// <param name="options">The DbContextOptions containing database configuration.</param>
    public QlDataContext(DbContextOptions<QlDataContext> options) : base(options)
    {
        // Options passed here normally configure the provider already, so OnConfiguring returns
        // early and dummy mode stays off.
        IsDummyMode = false;
    }

    /// <summary>
    /// Initializes a new instance of the QlDataContext class with optional dummy mode.
    /// </summary>
    /// <param name="useDummyMode">If true, creates context in-memory database.</param>
    public QlDataContext(bool useDummyMode = false)
    {
        // Options are left unconfigured on this path, so OnConfiguring chooses the provider from
        // this flag.
        IsDummyMode = useDummyMode;
    }
    #region "Properties"
    public DbSet<Dashboard> Dashboards { get; set; }
    public DbSet<Definition> Definitions { get; set; }
    public DbSet<Instance> Instances { get; set; }
    public DbSet<Item> Items { get; set; }
    public DbSet<KpiExtra1> KpiExtra1s { get; set; }
    public DbSet<Measure> Measures { get; set; }
    public DbSet<MeasureDefinition> MeasureDefinitions { get; set; }
    public DbSet<Participant> Participants { get; set; }
    public DbSet<Responsible> Responsibles { get; set; }
    public DbSet<User> Users { get; set; }
    public DbSet<Workspace> Workspaces { get; set; }
    public DbSet<Plan> Plans { get; set; }
    public DbSet<Belteren.DataModel.Node> Nodes { get; set; }
    public DbSet<Belteren.DataModel.Location> Locations { get; set; }
    public DbSet<Belteren.DataModel.Equipment> Equipments { get; set; }
    #endregion
    public DbSet<Belteren.DataModel.ExecutionStatus> ExecutionStatus { get; set; }
    public DbSet<Belteren.DataModel.Contact> Contacts { get; set; }
    /// <summary>
    /// Configures the model and relationships between entities when the database is created.
    /// </summary>
    /// <param name="modelBuilder">The ModelBuilder instance used to configure the database model.</param>
    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        base.OnModelCreating(modelBuilder);
        var notDefined = new Belteren.DataModel.ExecutionStatus
        {
            ExecutionStatusId = 1,
            Name = "Na",
            Display = "Not defined"
        };
        var ok = new Belteren.DataModel.ExecutionStatus
        {
            ExecutionStatusId = 2,
            Name = "Ok",
            Display = "OK"
        };
        var fail = new Belteren.DataModel.ExecutionStatus
        {
            ExecutionStatusId = 3,
            Name = "Fail",
            Display = "Error / Fail"
        };
        var delayed = new Belteren.DataModel.ExecutionStatus
        {
            ExecutionStatusId = 4,
            Name = "Delayed",
            Display = "Delayed"
        };
        var execStarted = new Belteren.DataModel.ExecutionStatus
        {
            ExecutionStatusId = 5,
            Name = "ExecStarted",
            Display = "Exec. Started"
        };
        var execCompleted = new Belteren.DataModel.ExecutionStatus
        {
            ExecutionStatusId = 6,
            Name = "ExecCompleted",
            Display = "Exec. Completed"
        };
        // HasData matches seed rows by key, so ExecutionStatusId values 1 to 6 must stay fixed;
        // changing an id makes the next migration delete and reinsert that row rather than update
        // it.
        modelBuilder.Entity<Belteren.DataModel.ExecutionStatus>()
            .HasData(
                new[]
                    {
                        notDefined,
                        ok,
                        fail,
                        delayed,
                        execStarted,
                        execCompleted
                    }
            );
        
    }
    /// <summary>
    /// Gets the table ID for a specific entity type.
    /// </summary>
    /// <param name="tableValue">The table value about the entity to read the id from.</param>
    /// <returns>The table ID.</returns>
    public int GetTableId(IQlInstance tableValue)
    {
        // Finds a DbSet property on this context whose name equals the text of the Table value;
        // with no such property the lookup yields null.
        PropertyInfo? classIdPropertyInfo = this.GetType().GetProperty(tableValue.Table.ToString());
        dynamic? classDbSet = classIdPropertyInfo?.GetValue(this);
        if (classDbSet == null || classDbSet.Local == null)
        {
            // With no matching set or no Local view, the id comes from a static property named
            // "table" plus that text on EnumObjectType, or 0 when that property does not exist.
            var classIdValue = typeof(EnumObjectType)
                .GetProperty("table" + tableValue.Table.ToString())?
                .GetValue(null, null);
            return classIdValue == null ? 0 : (int)classIdValue;
        }
        else if (classDbSet.Local.Count > 0 && tableValue.Id > 0)
        {
            //search for the id in the local cache
            dynamic firstLocal = System.Linq.Enumerable.First(System.Linq.Enumerable.Cast<object>((System.Collections.IEnumerable)classDbSet.Local));
            for (int i = 0; i < firstLocal.IdNames.Count; i++)
            {
                // Only the first locally tracked entity is consulted; its IdNames and EntityTypes
                // are read as parallel lists, so a match at index i returns EntityTypes[i].
                if (firstLocal.IdNames[i] == tableValue.IdStr)
                {
                    return (int)firstLocal.EntityTypes[i];
                }
            }
        }
        // Also reached when nothing is tracked, Id is 0 or below, or no IdName equals IdStr.
        var classIdValue2 = typeof(EnumObjectType)
            .GetProperty("table" + tableValue.Table.ToString())?
            .GetValue(null, null);
        if (classIdValue2 != null)
        {
            return (int)classIdValue2;
        }
        return 0;
    }
    /// <summary>
    /// Configures the database provider options for the DbContext.
    /// </summary>
    /// <param name="optionsBuilder">The builder used to configure database options.</param>
    protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
    {
        // If options are already configured (via constructor), skip
        if (optionsBuilder.IsConfigured)
            return;

        // Dummy contexts that use the same in-memory database name share one store, so data
        // written by one is visible to the next.
        if (IsDummyMode)
        {
            // Use in-memory database for testing
            optionsBuilder.UseInMemoryDatabase("PriletraTestDb");
        }
        else
        {
            // Read connection string from configuration
            var configuration = new ConfigurationBuilder()
                .SetBasePath(Directory.GetCurrentDirectory())
                .AddJsonFile("appsettings.json", optional: true)
                .AddJsonFile("Secrets.json", optional: true)
                .AddEnvironmentVariables()
                .Build();

            // Without a DefaultConnection entry, a LocalDB instance with integrated security is
            // used.
            var connectionString = configuration.GetConnectionString("DefaultConnection") 
                ?? "Data Source=(LocalDB)\\MSSQLLocalDB;Initial Catalog=PriletraContainerDB_v2_Aug21;Integrated Security=True;MultipleActiveResultSets=True;Persist Security Info=False;TrustServerCertificate=True;";
            
            optionsBuilder.UseSqlServer(connectionString);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using Priletra.emaw.data.EntityClasses;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace Priletra.emaw.data
{
	/// <summary>
	/// Datacontext of the Persistence Layer
	/// </summary>
	public class QualliemawdataDataContext : DbContext, IEmawDbContext
	{

		readonly string SpecificCN;

		public QualliemawdataDataContext(string specificCN)
		{
			SpecificCN = specificCN;
		}

		/// <summary>
		/// Configures the context with the desired Database-Provider. Also configures database-specific
		/// Settings
		/// </summary>
		/// <param name="optionsBuilder">A builder used to create or modify options for this context. Databases (and other extensions)
		///					 typically define extension methods on this object that allow you to configure the context.	</param>
		protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
		{
			// Only applies the stored connection string when the context was not already
			// configured, so options passed through the DI constructor take precedence and the
			// specific connection string is ignored.
			if (!optionsBuilder.IsConfigured)
				optionsBuilder
					.UseSqlServer(
						SpecificCN, 
						o=>  {
							// Compatibility level 100 makes the provider generate SQL accepted by
							// older SQL Server versions, avoiding newer constructs in translated
							// queries.
							o.UseCompatibilityLevel(100);
						});
		}	
		
		/// <summary>
		/// Rejects all changes to an entity by restoring the original entity values from the database on SaveChanges
		/// </summary>
		/// <param name="entity"></param>
		public void RejectChanges(object entity)
		{
			if (entity != null)
			{
				var e = Entry(entity);
				// Copies original values over current values but leaves the entity state as is;
				// once change detection runs, a Modified entity will no longer have differing
				// properties. A null entity is silently ignored.
				e.CurrentValues.SetValues(e.OriginalValues);
			}
		}

		/// <summary>
		/// Detaches the given Entity from the context by setting its EntityState to Detached
		/// </summary>
		/// <param name="Entity">Entity to be detached from context</param>
		public void Detach(object Entity) {
			// Unlike RejectChanges there is no null check, so passing null fails inside Entry.
			Entry(Entity).State = EntityState.Detached;
		}

		/// <summary>
		/// Run change detection on entitys tracked by context
		/// </summary>
		public void DetectChanges()
		{
			ChangeTracker.DetectChanges();		
		}

		/// <summary>
		/// Constructor used by EF and DI Container
		/// </summary>
		/// <param name="options"></param>
		public QualliemawdataDataContext(DbContextOptions<QualliemawdataDataContext> options)
			: base(options)
		{}

		/// <summary>
		/// Leaves SpecificCN null, so this context has no connection string unless options are
		/// configured elsewhere.
		/// </summary>
		public QualliemawdataDataContext()
		{}
		
		/// <summary>
		/// Overloaded version of the SaveChanges() method. Adds check for read only entities.
		/// </summary>
		/// <param name="acceptAllChangesOnSuccess"></param>
		/// <returns></returns>
		public override int SaveChanges(bool acceptAllChangesOnSuccess)
		{
			// The read-only check must run before the base call; the parameterless SaveChanges and
			// SaveChangesAsync overloads route through these overrides, so every save path is
			// guarded.
			this.CheckReadonlyEntities();
			return base.SaveChanges(acceptAllChangesOnSuccess);
		}

		/// <summary>
		/// Overloaded version of the SaveChangesAsync() method. Adds check for read only entities.
		/// </summary>		
		public override System.Threading.Tasks.Task<int> SaveChangesAsync(bool acceptAllChangesOnSuccess, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
		{
			this.CheckReadonlyEntities();
			return base.SaveChangesAsync(acceptAllChangesOnSuccess, cancellationToken);
		}

		/// <summary>
		/// Overridden OnModelCreating method which calls the Custom ModelBuilder Framework to create the Models
		/// </summary>
		/// <param name="modelBuilder"></param>
		protected override void OnModelCreating(ModelBuilder modelBuilder)
		{
			// Custom Model Builder benutzen
			var builder = new QualliemawdataModelBuilder();
			// The model comes entirely from QualliemawdataModelBuilder, including which entity
			// types count as read-only for CheckReadonlyEntities.
			builder.BuildModel(modelBuilder);
		}
		#region ReadOnlyEntities
		/// <summary>
		/// Throws before any write reaches the database, so a single read-only entity in Added,
		/// Modified or Deleted state blocks the whole save, including unrelated pending changes.
		/// Entity type names are de-duplicated, so ten modified rows of one type appear once in the
		/// message.
		/// </summary>
		private void CheckReadonlyEntities()
		{
			List<string> entityNames =
				this.ChangeTracker.Entries()
					.Where(
						e =>
						e.Metadata.IsReadOnly()
						&& e.State != Microsoft.EntityFrameworkCore.EntityState.Unchanged)
					.Select(e => e.Metadata.Name).Distinct().ToList();
			if (entityNames.Any())
			{
				throw new InvalidOperationException("Attempted to save the following read-only entitie(s): " + string.Join(",", entityNames));
			}
		}
		#endregion
		#region dbset
		/// <summary>
		/// QualliemawdataDataContext.Dateien database table
		/// </summary>
		public DbSet<Dateien> Dateien { get; set; }
		/// <summary>
		/// QualliemawdataDataContext.DateienClientProvider database table
		/// </summary>
		public DbSet<DateienClientProvider> DateienClientProvider { get; set; }
		/// <summary>
		/// QualliemawdataDataContext.Dateilog database table
		/// </summary>
		public DbSet<Dateilog> Dateilog { get; set; }
		/// <summary>
		/// QualliemawdataDataContext.DownloadLog database table
		/// </summary>
		public DbSet<DownloadLog> DownloadLog { get; set; }
		/// <summary>
		/// QualliemawdataDataContext.ExterneProvider database table
		/// </summary>
		public DbSet<ExterneProvider> ExterneProvider { get; set; }
		/// <summary>
		/// QualliemawdataDataContext.Metadaten database table
		/// </summary>
		public DbSet<Metadaten> Metadaten { get; set; }
		/// <summary>
		/// QualliemawdataDataContext.QuellProvider database table
		/// </summary>
		public DbSet<QuellProvider> QuellProvider { get; set; }
		/// <summary>
		/// QualliemawdataDataContext.Traeger database table
		/// </summary>
		public DbSet<Traeger> Traeger { get; set; }
		/// <summary>
		/// QualliemawdataDataContext.TraegerMassnahmen database table
		/// </summary>
		public DbSet<TraegerMassnahmen> TraegerMassnahmen { get; set; }
		/// <summary>
		/// QualliemawdataDataContext.TraegerMassnahmenTeilnehmer database table
		/// </summary>
		public DbSet<TraegerMassnahmenTeilnehmer> TraegerMassnahmenTeilnehmer { get; set; }
		/// <summary>
		/// QualliemawdataDataContext.UploadLog database table
		/// </summary>
		public DbSet<UploadLog> UploadLog { get; set; }
		/// <summary>
		/// QualliemawdataDataContext.ZielProvider database table
		/// </summary>
		public DbSet<ZielProvider> ZielProvider { get; set; }
		#endregion
	}
}

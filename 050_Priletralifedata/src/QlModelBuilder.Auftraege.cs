using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data
{
    public partial class QlModelBuilder
    {
        #region Custom mapping
        /// <summary>Customize the mapping of entity <see cref="AuftraegeStufen"/></summary>
        /// <param name="config">The configuration object for EF Core</param>
        /// <remarks>This method is only called for modification. If you don't have extra mappings to do, you don't need this.</remarks>
        protected virtual void MapAuftraegeStufen(EntityTypeBuilder<AuftraegeStufen> config)
        {
            config.ToTable("AuftraegeStufen", QbaseSchemaName, tb => // the dialect-independent schema name
            {
                // SQL Server rejects an OUTPUT clause without INTO on a table with enabled
                // triggers. With OUTPUT turned off, EF Core reads generated values back by another
                // route, so inserts and updates keep working whether or not triggers exist. The
                // same setting is repeated for every table in this file.
                tb.UseSqlOutputClause(false);
            });
            
            // Declare the entity's primary key.
            config.HasKey(t => t.ID);

            // All non-navigation properties must be declared explicitly in Fluent API. This assures the additional configuration does rest on
            // valid properties
            config.Property(t => t.ID).ValueGeneratedOnAdd();
            config.Property(t => t.AuftraegeID);
// IsRequired with no length gives a NOT NULL column of unbounded length on SQL Server, so a null
// Bezeichnung fails on save, while an empty string is accepted.
config.Property(t => t.Bezeichnung).IsRequired();
config.Property(t => t.Kuerzel).HasMaxLength(20);
config.Property(t => t.IntKAbschnitt);
config.Property(t => t.BamfZulassungsstatus);
config.Property(t => t.ErgebnisErfassen);
config.Property(t => t.Eigenschaften);
config.Property(t => t.AnzahlUETeamteaching);
config.Property(t => t.AnzahlUETeamteachingPraxisphase);
// Maps the Zeitraum value type into columns of this table under the name "Zeitraum" rather than
// into a separate table.
config.ComplexPropertyValueType(t => t.Zeitraum, "Zeitraum", false);
// Adds the shared technical-data columns. AuftraegeTypen does not call this, so its rows have none
// of these columns.
config.ConfigureTechDatenProperty(true, false);
                        // Each stage belongs to one order through AuftraegeID. Loading
                        // Auftrag.Stufen is served by this foreign key.
                        config.HasOne(t => t.Auftrag)
                   .WithMany(t => t.Stufen)
                   .HasForeignKey(t => t.AuftraegeID);
        }

        /// <summary>Customize the mapping of entity <see cref="AuftraegeTypen"/></summary>
        /// <param name="config">The configuration object for EF Core</param>
        /// <remarks>This method is only called for modification. If you don't have extra mappings to do, you don't need this.</remarks>
        protected virtual void MapAuftraegeTypen(EntityTypeBuilder<AuftraegeTypen> config)
        {
            config.ToTable("AuftraegeTypen", QbaseSchemaName, tb => // the dialect-independent schema name
            {
                tb.UseSqlOutputClause(false);
            });
            
            // Declare the entity's primary key.
            config.HasKey(t => t.ID);

            // All non-navigation properties must be declared explicitly in Fluent API. This assures the additional configuration does rest on
            // valid properties
            config.Property(t => t.ID).ValueGeneratedOnAdd();
            // Every short-name column of an order type is required and length-limited. Values
            // longer than the limit are rejected by the database, not trimmed.
            config.Property(t => t.Bezeichnung).HasMaxLength(255).IsRequired();
config.Property(t => t.Kuerzel).HasMaxLength(20).IsRequired();
config.Property(t => t.Kurzname).HasMaxLength(50).IsRequired();
config.Property(t => t.KurznameStartLuV).HasMaxLength(50).IsRequired();
config.Property(t => t.KurznameVerlaufLuV).HasMaxLength(50).IsRequired();
config.Property(t => t.KurznameAbschlussLuV).HasMaxLength(50).IsRequired();
// Holds at most two characters, for example a two-letter branch code. A third character overflows
// the column.
config.Property(t => t.Verfahrenszweig).HasMaxLength(2);
config.Property(t => t.Stufenverwendung);
config.Property(t => t.EmawUnterstuetzung);
config.Property(t => t.LUVerforderlich);
config.Property(t => t.AWerforderlich);
config.Property(t => t.FWerforderlich);
config.Property(t => t.AWArt);
config.Property(t => t.InGeUnterstuetzung);
config.Property(t => t.GesetzlicheGrundlage);
// Unlike Kuerzel above, this display abbreviation is optional and may be up to 50 characters long.
config.Property(t => t.KürzelAnzeige).HasMaxLength(50);
config.Property(t => t.Eigenschaften);
        }

        /// <summary>Customize the mapping of entity <see cref="AuftraegeTypenStandardstufen"/></summary>
        /// <param name="config">The configuration object for EF Core</param>
        /// <remarks>This method is only called for modification. If you don't have extra mappings to do, you don't need this.</remarks>
        protected virtual void MapAuftraegeTypenStandardstufen(EntityTypeBuilder<AuftraegeTypenStandardstufen> config)
        {
            config.ToTable("AuftraegeTypenStandardstufen", QbaseSchemaName, tb => // the dialect-independent schema name
            {
                tb.UseSqlOutputClause(false);
            });
            
            // Declare the entity's primary key.
            config.HasKey(t => t.ID);

            // All non-navigation properties must be declared explicitly in Fluent API. This assures the additional configuration does rest on
            // valid properties
            config.Property(t => t.ID).ValueGeneratedOnAdd();
            config.Property(t => t.Bezeichnung).IsRequired();
config.Property(t => t.Kuerzel).HasMaxLength(20);
config.Property(t => t.ZeitraumVonModus);
config.Property(t => t.ZeitraumBisModus);
config.Property(t => t.ZeitraumVonWert);
config.Property(t => t.ZeitraumBisWert);
// Links a default stage to its order type. It is declared before the relation below so that
// HasForeignKey uses this already configured property.
config.Property(t => t.AuftragTypID);
config.Property(t => t.Eigenschaften);
                        config.HasOne(t => t.AuftragTyp)
                   .WithMany(t => t.Standardstufen)
                   .HasForeignKey(t => t.AuftragTypID);
        }

        /// <summary>Customize the mapping of entity <see cref="AuftraegeUnterbrechungen"/></summary>
        /// <param name="config">The configuration object for EF Core</param>
        /// <remarks>This method is only called for modification. If you don't have extra mappings to do, you don't need this.</remarks>
        protected virtual void MapAuftraegeUnterbrechungen(EntityTypeBuilder<AuftraegeUnterbrechungen> config)
        {
            config.ToTable("AuftraegeUnterbrechungen", QbaseSchemaName, tb => // the dialect-independent schema name
            {
                tb.UseSqlOutputClause(false);
            });
            
            // Declare the entity's primary key.
            config.HasKey(t => t.ID);

            // All non-navigation properties must be declared explicitly in Fluent API. This assures the additional configuration does rest on
            // valid properties
            config.Property(t => t.ID).ValueGeneratedOnAdd();
            config.Property(t => t.AuftragID);
config.Property(t => t.Grund).HasMaxLength(200).IsRequired();
config.Property(t => t.Type);
config.Property(t => t.Bemerkungen);
config.Property(t => t.ZielID);
config.Property(t => t.Eigenschaften);
// Interruptions carry their own period in columns named like those of AuftraegeStufen, but in a
// separate table.
config.ComplexPropertyValueType(t => t.Zeitraum, "Zeitraum", false);
config.ConfigureTechDatenProperty(true, false);
                        config.HasOne(t => t.Auftrag)
                   .WithMany(t => t.Unterbrechungen)
                   .HasForeignKey(t => t.AuftragID);
            // Second, independent relation. An interruption points both to the interrupted order
            // and to a target through ZielID, and each has its own inverse collection.
            config.HasOne(t => t.Ziel)
                   .WithMany(t => t.AuftraegeUnterbrechungen)
                   .HasForeignKey(t => t.ZielID);
        }

        /// <summary>Customize the mapping of entity <see cref="AuftraegeZustaendigkeiten"/></summary>
        /// <param name="config">The configuration object for EF Core</param>
        /// <remarks>This method is only called for modification. If you don't have extra mappings to do, you don't need this.</remarks>
        protected virtual void MapAuftraegeZustaendigkeiten(EntityTypeBuilder<AuftraegeZustaendigkeiten> config)
        {
            config.ToTable("AuftraegeZustaendigkeiten", QbaseSchemaName, tb => // the dialect-independent schema name
            {
                tb.UseSqlOutputClause(false);
                // This only maps ID to a column of this table. No HasKey call appears in this
                // method, so the key comes from EF Core's convention of treating a property named
                // ID as the key.
                tb.Property(t => t.ID);
            });
            
            // All non-navigation properties must be declared explicitly in Fluent API. This assures the additional configuration does rest on
            // valid properties
            config.Property(t => t.AuftragID);
// This entity has no Bezeichnung, Eigenschaften or technical data. It only ties a Kursform to an
// order.
config.Property(t => t.Kursform);
                        config.HasOne(t => t.Auftrag)
                   .WithMany(t => t.Zustaendigkeiten)
                   .HasForeignKey(t => t.AuftragID);
        }

        /// <summary>Customize the mapping of entity <see cref="Auftragschecklisten"/></summary>
        /// <param name="config">The configuration object for EF Core</param>
        /// <remarks>This method is only called for modification. If you don't have extra mappings to do, you don't need this.</remarks>
        protected virtual void MapAuftragschecklisten(EntityTypeBuilder<Auftragschecklisten> config)
        {
            config.ToTable("Auftragschecklisten", QbaseSchemaName, tb => // the dialect-independent schema name
            {
                tb.UseSqlOutputClause(false);
            });
            
            // Declare the entity's primary key.
            config.HasKey(t => t.Id);

            // All non-navigation properties must be declared explicitly in Fluent API. This assures the additional configuration does rest on
            // valid properties
            config.Property(t => t.AuftraegeId);
config.Property(t => t.Bemerkungen);
config.Property(t => t.Bezeichnung).IsRequired();
config.Property(t => t.ChecklistenArt);
// Id is declared after the other properties here. Property order does not affect the mapping, and
// the key was already set by HasKey above.
config.Property(t => t.Id).ValueGeneratedOnAdd();
config.Property(t => t.JederTn);
config.Property(t => t.ZuErledigenBisDatum);
// Here the two-argument overload is used, unlike the calls with an explicit false for Zeitraum
// elsewhere in this file.
config.ComplexPropertyValueType(t => t.Controlling, "Controlling");
config.ConfigureTechDatenProperty(true, false);
                        config.HasOne(t => t.Auftrag)
                   .WithMany(t => t.Checklisten)
                   .HasForeignKey(t => t.AuftraegeId);
        }

        /// <summary>Customize the mapping of entity <see cref="AuftragschecklistenTN"/></summary>
        /// <param name="config">The configuration object for EF Core</param>
        /// <remarks>This method is only called for modification. If you don't have extra mappings to do, you don't need this.</remarks>
        protected virtual void MapAuftragschecklistenTN(EntityTypeBuilder<AuftragschecklistenTN> config)
        {
            config.ToTable("AuftragschecklistenTN", QbaseSchemaName, tb => // the dialect-independent schema name
            {
                tb.UseSqlOutputClause(false);
            });
            
            // Declare the entity's primary key.
            config.HasKey(t => t.Id);

            // All non-navigation properties must be declared explicitly in Fluent API. This assures the additional configuration does rest on
            // valid properties
            config.Property(t => t.AuftragschecklistenId);
config.Property(t => t.Id).ValueGeneratedOnAdd();
config.Property(t => t.TeilnahmeverlaufId);
config.ComplexPropertyValueType(t => t.Controlling, "Controlling");
config.ConfigureTechDatenProperty(true, false);
                        // Per-participant entries hang off a checklist through
                        // AuftragschecklistenId. TeilnahmeverlaufId is mapped as a plain column,
                        // with no relation configured in this method.
                        config.HasOne(t => t.Auftragschecklisten)
                   .WithMany(t => t.AuftragschecklistenTN)
                   .HasForeignKey(t => t.AuftragschecklistenId);
        }
        #endregion // Custom mapping
    }
}

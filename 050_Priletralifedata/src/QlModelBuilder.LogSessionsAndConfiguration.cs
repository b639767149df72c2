/*
 * Configures Entity Framework Core mappings for the log, session, lookup, page and ribbon
 * configuration, and Emaw billing entities, one protected virtual method per entity type. Each
 * method puts its entity in a table in one of the class's schemas (CommonSchemaName,
 * CustomSchemaName or EmawSchemaName). It then sets the key, any database-generated identity,
 * column names and types, length limits and required flags, and the foreign-key relationships. The
 * methods share no state beyond those schema name members, so they can run in any order, and a
 * derived builder can override any one of them.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.data
{
    public partial class QlModelBuilder
    {
        /// <summary> Maps the entity type LockEntry to a relational database. </summary>
        protected virtual void MapLockEntry(EntityTypeBuilder<LockEntry> config)
        {
            // Turning off the SQL OUTPUT clause makes EF Core read generated values back after
            // inserts and updates without OUTPUT, which SQL Server rejects on tables that have
            // triggers. Every table in this file sets it the same way.
            config.ToTable("LockEntry", schema: CommonSchemaName, tb => tb.UseSqlOutputClause(false));
            // Primary Key
            config.HasKey(t => t.Id);

            // Identity
            config.Property(t => t.Id).ValueGeneratedOnAdd();

            config.Property(t => t.UId);
            // Data is stored in a column of at most 500 characters that cannot be null, so saving
            // a LockEntry without Data fails at the database.
            config.Property(t => t.Data).HasMaxLength(500).IsRequired();
            config.Property(t => t.TableName).HasMaxLength(128).IsRequired();
            config.Property(t => t.PrimaryKey);
            config.Property(t => t.Time);

        }
        /// <summary> Maps the entity type Log to a relational database. </summary>
        protected virtual void MapLog(EntityTypeBuilder<Log> config)
        {
            config.ToTable("Log", schema: CommonSchemaName, tb => tb.UseSqlOutputClause(false));
            // Primary Key
            config.HasKey(t => t.ID);
            // Identity
            config.Property(t => t.ID).ValueGeneratedOnAdd();

            // Properties listed without facets only opt in to mapping, so their column types and
            // nullability follow EF Core conventions for their CLR types.
            config.Property(t => t.EreignisID);
            config.Property(t => t.TnID);
            config.Property(t => t.Datum);
            // Details is required but has no length limit, so its column takes the provider's
            // default size for its type.
            config.Property(t => t.Details).IsRequired();
            // SessionID is the foreign key to the Session navigation configured below, with
            // cascade delete. Deleting a Sessions row, which lives in table LogAp, also deletes
            // all its Log rows.
            config.Property(t => t.SessionID);
            config.Property(t => t.TnvID);
            // Relationships
            config.HasOne(t => t.Session)
                .WithMany(t => t.Log)
                .HasForeignKey(t => t.SessionID)
                .OnDelete(DeleteBehavior.Cascade);
        }
        /// <summary> Maps the entity type LogChanges to a relational database. </summary>
        protected virtual void MapLogChanges(EntityTypeBuilder<LogChanges> config)
        {
            config.ToTable("LogChanges", schema: CommonSchemaName, tb => tb.UseSqlOutputClause(false));
            // Primary Key
            config.HasKey(t => t.ID);

            // Identity
            config.Property(t => t.ID).HasColumnName("CHG_ID").HasColumnType("numeric(18,0)").ValueGeneratedOnAdd();
            // Every LogChanges column is renamed to an upper-case database name such as CHG_DATE.
            // The key above is an identity stored as numeric(18,0).
            config.Property(t => t.Date).HasColumnName("CHG_DATE");
            config.Property(t => t.ChangeType).HasColumnName("CHG_TYPE").HasMaxLength(20).IsRequired();
            config.Property(t => t.ChangeBy).HasColumnName("CHG_BY").HasMaxLength(256).IsRequired();
            config.Property(t => t.AppName).HasColumnName("APP_NAME").HasMaxLength(128).IsRequired();
            config.Property(t => t.HostName).HasColumnName("HOST_NAME").HasMaxLength(128).IsRequired();
            config.Property(t => t.SchemaName).HasColumnName("SCHEMA_NAME").HasMaxLength(128).IsRequired();
            config.Property(t => t.ObjectName).HasColumnName("OBJECT_NAME").HasMaxLength(128).IsRequired();
            // XML has no column type or length here, so its column type comes from convention.
            config.Property(t => t.XML).HasColumnName("XML_RECSET");
        }
        /// <summary> Maps the entity type Postleitzahlen to a relational database. </summary>
        protected virtual void MapPostleitzahlen(EntityTypeBuilder<Postleitzahlen> config)
        {
            config.ToTable("Postleitzahlen", schema: CommonSchemaName, tb => tb.UseSqlOutputClause(false));
            // Primary Key
            config.HasKey(t => t.ID);

            // Identity
            config.Property(t => t.ID).ValueGeneratedOnAdd();

            // No Postleitzahlen column is required, and the postal code is capped at 5 characters.
            config.Property(t => t.Ortsname).HasMaxLength(40);
            config.Property(t => t.Postleitzahl).HasMaxLength(5);
            config.Property(t => t.Vorwahl).HasMaxLength(10);
        }
        /// <summary> Maps the entity type Sessions to a relational database. </summary>
        protected virtual void MapSessions(EntityTypeBuilder<Sessions> config)
        {
            // The Sessions entity is stored in a table named LogAp, not Sessions. This is the
            // table that Log.SessionID refers to.
            config.ToTable("LogAp", schema: CommonSchemaName, tb => tb.UseSqlOutputClause(false));
            // Primary Key
            config.HasKey(t => t.ID);

            // Identity
            config.Property(t => t.ID).ValueGeneratedOnAdd();

            // The database rejects any value longer than its limit. For example, a 25-character
            // SoftwareVersion exceeds the 20 allowed and makes SaveChanges fail.
            config.Property(t => t.Name).HasMaxLength(200).IsRequired();
            config.Property(t => t.LastLogin);
            config.Property(t => t.SoftwareVersion).HasMaxLength(20).IsRequired();
            config.Property(t => t.NetFxVersion).HasMaxLength(20).IsRequired();
            config.Property(t => t.OSVersion).HasMaxLength(20).IsRequired();
            config.Property(t => t.Logoff);
            config.Property(t => t.WindowsUser).HasMaxLength(200);
            config.Property(t => t.Computername).HasMaxLength(200);
            config.Property(t => t.ComputerDomain).HasMaxLength(200);
            config.Property(t => t.Status);
            config.Property(t => t.Properties);
            config.Property(t => t.LastPing);
        }
        /// <summary> Maps the entity type Sprachen to a relational database. </summary>
        protected virtual void MapSprachen(EntityTypeBuilder<Sprachen> config)
        {
            config.ToTable("Sprachen", schema: CommonSchemaName, tb => tb.UseSqlOutputClause(false));
            // Primary Key
            config.HasKey(t => t.ID);

            // Identity
            config.Property(t => t.ID).ValueGeneratedOnAdd();

            // The three-letter ISO 639-2 code is required, while the two-letter ISO 639-1 code may
            // be null, because not every language has one.
            config.Property(t => t.CodeISO6392).HasMaxLength(3).IsRequired();
            config.Property(t => t.CodeISO6391).HasMaxLength(2);
            config.Property(t => t.NameEnglish).HasMaxLength(100);
            config.Property(t => t.NameFrench).HasMaxLength(100);
            config.Property(t => t.NameGerman).HasMaxLength(100);
        }

        /// <summary> Maps the entity type PageConfiguration to a relational database. </summary>
        protected virtual void MapPageConfiguration(EntityTypeBuilder<PageConfiguration> config)
        {
            // PageConfiguration is stored in a table named Configuration in the custom schema, not
            // the common one.
            config.ToTable("Configuration", schema: CustomSchemaName, tb => tb.UseSqlOutputClause(false));
            // Primary Key
            config.HasKey(t => t.ID);

            // Unlike most entities in this file, the key gets no ValueGeneratedOnAdd and is
            // limited to 32 in length.
            config.Property(t => t.ID).HasMaxLength(32);
            // MandantID is the foreign key for the Mandant relationship below. No OnDelete is set,
            // so the delete behavior comes from convention: a non-nullable key cascades and a
            // nullable one sets dependents' keys to null.
            config.Property(t => t.MandantID);
            config.Property(t => t.RibbonCategory).HasMaxLength(100).IsRequired();
            config.Property(t => t.RibbonGroup).HasMaxLength(200).IsRequired();
            config.Property(t => t.RibbonTitle).HasMaxLength(100).IsRequired();
            config.Property(t => t.DataCategory);
            config.Property(t => t.AvailableFormula);
            config.Property(t => t.PageTitle).HasMaxLength(200).IsRequired();
            config.Property(t => t.PageDescription);
            config.Property(t => t.PageToolTip);
            config.Property(t => t.Icon).HasMaxLength(100).IsRequired();
            config.Property(t => t.State);
            config.Property(t => t.PrintDefinitionID);
            config.Property(t => t.UserInfoText);
            config.Property(t => t.PageLayout);
            config.Property(t => t.LastSaveAppVersion).HasMaxLength(30);
            config.Property(t => t.RibbonProperties);
            config.Property(t => t.PageInternalName).HasMaxLength(200).IsRequired();
            // The same ConfigureTechDatenProperty(true) call ends the property mapping of
            // PageConfiguration, RibbonConfiguration and AghAbrechnungen.
            config.ConfigureTechDatenProperty(true);
            // Relationships
            config.HasOne(t => t.Mandant)
                .WithMany(t => t.PageConfiguration)
                .HasForeignKey(t=>t.MandantID);
        }
        /// <summary> Maps the entity type RibbonConfiguration to a relational database. </summary>
        protected virtual void MapRibbonConfiguration(EntityTypeBuilder<RibbonConfiguration> config)
        {
            config.ToTable("RibbonConfiguration", schema: CustomSchemaName, tb => tb.UseSqlOutputClause(false));
            // Primary Key
            config.HasKey(t => t.ID);

            // Identity
            config.Property(t => t.ID).ValueGeneratedOnAdd();

            // MandantID links each ribbon profile to its Mandant. With no OnDelete given, its
            // delete behavior follows convention, as for PageConfiguration.
            config.Property(t => t.MandantID);
            config.Property(t => t.State);
            // Profilname allows up to 255 characters. ProfileDescription is required but has no
            // length limit.
            config.Property(t => t.Profilname).HasMaxLength(255).IsRequired();
            config.Property(t => t.ProfileDescription).IsRequired();
            config.Property(t => t.AvailableFormula);
            config.Property(t => t.LastSaveAppVersion).HasMaxLength(30);
            config.ConfigureTechDatenProperty(true);
            // Relationships
            config.HasOne(t => t.Mandant)
                .WithMany(t => t.RibbonConfiguration)
                .HasForeignKey(t => t.MandantID);
        }


        #region Module Emaw

        /// <summary> Maps the entity type AghAbrechnungen to a relational database. </summary>
        protected virtual void MapAghAbrechnungen(EntityTypeBuilder<AghAbrechnungen> config)
        {
            // Billing records of the Emaw module are stored in the Emaw schema, separate from the
            // common and custom schemas.
            config.ToTable("AghAbrechnungen", schema: EmawSchemaName, tb => tb.UseSqlOutputClause(false));
            // Primary Key
            config.HasKey(t => t.ID);

            // Identity
            config.Property(t => t.ID).ValueGeneratedOnAdd();

            config.Property(t => t.Status);
            config.Property(t => t.Monat);
            config.Property(t => t.Jahr);
            config.Property(t => t.Bemerkungen);
            // VorgängerID gets no navigation or relationship in this method, so it is mapped as a
            // plain column.
            config.Property(t => t.VorgängerID);
            // AuftragID is the foreign key to Auftrag configured below, with no explicit delete
            // behavior.
            config.Property(t => t.AuftragID);
            // decimal(18,2) stores at most 16 digits before the decimal point and 2 after, so an
            // amount such as 12345.67 fits exactly.
            config.Property(t => t.SummeFK).HasColumnType("decimal(18,2)");
            config.Property(t => t.SummeMKP).HasColumnType("decimal(18,2)");
            config.Property(t => t.SummeMAE).HasColumnType("decimal(18,2)");
            // SummeTNT and SummeTnStunden have no explicit column type, unlike the neighbouring
            // sums, so their precision comes from convention.
            config.Property(t => t.SummeTNT);
            config.Property(t => t.SummeTnStunden);
            config.Property(t => t.SummeGesamt).HasColumnType("decimal(18,2)");
            config.Property(t => t.IsEmawAbrechnung);
            // MKP uses the same decimal(18,2) column type as the sums above it.
            config.Property(t => t.MKP).HasColumnType("decimal(18,2)");
            config.Property(t => t.Eigenschaften);
            config.ConfigureTechDatenProperty(true);
            // Relationships
            config.HasOne(t => t.Auftrag)
                .WithMany(t => t.AghAbrechnungen)
                .HasForeignKey(t => t.AuftragID);
        }

        #endregion


    }
}

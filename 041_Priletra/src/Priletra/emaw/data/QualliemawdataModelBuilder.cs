/*
 * Builds the EF Core model for the emaw tables. BuildModel sets a default schema and passes each
 * entity's EntityTypeBuilder to a protected virtual Map method, so a subclass can change the
 * mapping of one entity and leave the others as they are. Each Map method names the table,
 * declares the key and column limits, stores owned value objects as columns of the owner's table
 * under explicit names, and wires foreign-key relations. Each relation is declared once, from the
 * dependent entity's Map method, and names the navigations on both sides. Column names and sizes
 * here must match the tables that already exist in the database.
 */
namespace Priletra.emaw.data
{
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Metadata.Builders;


    using Priletra.emaw.data.EntityClasses;
    using Priletra.emaw.data.ValueTypeClasses;



    /// <summary> 
    /// Class which builds the EntityModel needed for the emaw setup in EF Core. 
    /// </summary> 
	public class QualliemawdataModelBuilder
	{								
        /// <summary>
		/// Main builder method which builds the EntityModel needed for the emaw setup in EF Core. 
		/// </summary>
		/// <param name="modelBuilder">The modelbuilder.</param>
        public virtual void BuildModel(ModelBuilder modelBuilder)
        {
            // Every table below names the "emaw" schema explicitly, so "dbo" applies only to
            // tables and other objects in the model that are given no schema of their own.
            modelBuilder.HasDefaultSchema("dbo");

            // Entity<T>() adds the type to the model if it is not already there, so these twelve
            // calls also register every entity type. The configuration then continues on the
            // returned builder.
            MapDateien(modelBuilder.Entity<Dateien>());
            MapDateienClientProvider(modelBuilder.Entity<DateienClientProvider>());
            MapDateilog(modelBuilder.Entity<Dateilog>());
            MapDownloadLog(modelBuilder.Entity<DownloadLog>());
            MapExterneProvider(modelBuilder.Entity<ExterneProvider>());
            MapMetadaten(modelBuilder.Entity<Metadaten>());
            MapQuellProvider(modelBuilder.Entity<QuellProvider>());
            MapTraeger(modelBuilder.Entity<Traeger>());
            MapTraegerMassnahmen(modelBuilder.Entity<TraegerMassnahmen>());
            MapTraegerMassnahmenTeilnehmer(modelBuilder.Entity<TraegerMassnahmenTeilnehmer>());
            MapUploadLog(modelBuilder.Entity<UploadLog>());
            MapZielProvider(modelBuilder.Entity<ZielProvider>());
        }

        /// <summary>
        /// Maps the specified <see cref="Dateien"/> to the database.
        /// </summary>
        /// <param name="config">The configuration.</param>
        protected virtual void MapDateien(EntityTypeBuilder<Dateien> config)
        {
            config.ToTable("Dateien", "emaw");
            // ID is also the foreign key of the 1:1 relation to Metadaten below, so Dateien shares
            // its primary key with Metadaten. A Dateien row takes the ID of its Metadaten row, and
            // for that reason ID is not marked ValueGeneratedOnAdd.
            config.HasKey(t => t.ID);
            config.Property(t => t.ID);
            // Daten becomes a NOT NULL column. Saving a Dateien whose Daten is null fails at the
            // database.
            config.Property(t => t.Daten).IsRequired();

            // Relation: Dateien 1:1 Metadaten
            config.HasOne(t => t.Metadaten)
                  .WithOne(t => t.Datei)
                  .HasForeignKey<Dateien>(t => t.ID);
        }

        /// <summary>
        /// Maps the specified <see cref="DateienClientProvider"/> to the database.
        /// </summary>
        /// <param name="config">The configuration.</param>
        protected virtual void MapDateienClientProvider(EntityTypeBuilder<DateienClientProvider> config)
        {
            config.ToTable("DateienClientProvider", "emaw");
            config.HasKey(t => t.ID);
            // The database generates the key on insert. A new entity keeps ID at its default value
            // until SaveChanges reads the generated value back. The other tables with
            // ValueGeneratedOnAdd work the same way.
            config.Property(t => t.ID).ValueGeneratedOnAdd();
            config.Property(t => t.Daten).IsRequired();
            // UploadLogID is the foreign key of the UploadLog relation below. Under EF Core
            // conventions, a nullable property type makes the relation optional and a non-nullable
            // type makes it required.
            config.Property(t => t.UploadLogID);
            config.Property(t => t.Dateityp);

            // Relation: DateienClientProvider N:1 UploadLog
            config.HasOne(t => t.UploadLog)
                  .WithMany(t => t.Dateien)
                  .HasForeignKey(t => t.UploadLogID);
        }

        /// <summary>
        /// Maps the specified <see cref="Dateilog"/> to the database.
        /// </summary>
        /// <param name="config">The configuration.</param>
        protected virtual void MapDateilog(EntityTypeBuilder<Dateilog> config)
        {
            config.ToTable("Dateilog", "emaw");
            config.HasKey(t => t.ID);
            config.Property(t => t.ID).ValueGeneratedOnAdd();
            // MetadatenID and TraegerID are the foreign keys of the two relations below. As for
            // UploadLogID, the nullability of each property type decides whether its relation is
            // optional.
            config.Property(t => t.MetadatenID);
            config.Property(t => t.Datum);
            config.Property(t => t.Status);
            // HasMaxLength sets the column size to 100. EF Core does not shorten a longer Details
            // value, so that value reaches the database unchanged.
            config.Property(t => t.Details).HasMaxLength(100).IsRequired();
            config.Property(t => t.TraegerID);

            // Relation: Dateilog N:1 Metadaten
            config.HasOne(t => t.Metadaten)
                  .WithMany(t => t.Dateilog)
                  .HasForeignKey(t => t.MetadatenID);

            // Relation: Dateilog N:0..1 Traeger
            config.HasOne(t => t.Traeger)
                  .WithMany(t => t.Dateilog)
                  .HasForeignKey(t => t.TraegerID);
        }

        /// <summary>
        /// Maps the specified <see cref="DownloadLog"/> to the database.
        /// </summary>
        /// <param name="config">The configuration.</param>
        protected virtual void MapDownloadLog(EntityTypeBuilder<DownloadLog> config)
        {
            config.ToTable("DownloadLog", "emaw");
            config.HasKey(t => t.ID);
            config.Property(t => t.ID).ValueGeneratedOnAdd();
            // Dateiname has the same 256-character limit as the file-name columns of Metadaten and
            // UploadLog, so a name copied between these entities fits each column.
            config.Property(t => t.Dateiname).HasMaxLength(256).IsRequired();
            config.Property(t => t.Datum);
            // QuellProviderID links each download to one QuellProvider, and
            // QuellProvider.Downloads is the inverse collection.
            config.Property(t => t.QuellProviderID);

            // Relation: DownloadLog N:1 QuellProvider
            config.HasOne(t => t.QuellProvider)
                  .WithMany(t => t.Downloads)
                  .HasForeignKey(t => t.QuellProviderID);
        }

        /// <summary>
        /// Maps the specified <see cref="ExterneProvider"/> to the database.
        /// </summary>
        /// <param name="config">The configuration.</param>
        protected virtual void MapExterneProvider(EntityTypeBuilder<ExterneProvider> config)
        {
            config.ToTable("ExterneProvider", "emaw");
            config.HasKey(t => t.ID);
            config.Property(t => t.ID).ValueGeneratedOnAdd();
            // No relation is configured for ExterneProvider in this builder. Provider, APAnrede,
            // APName, APVorname, Connector and Bezeichnung are NOT NULL, and the other AP columns
            // allow null.
            config.Property(t => t.Provider).HasMaxLength(128).IsRequired();
            config.Property(t => t.APAnrede).HasMaxLength(10).IsRequired();
            config.Property(t => t.APName).HasMaxLength(50).IsRequired();
            config.Property(t => t.APVorname).HasMaxLength(50).IsRequired();
            config.Property(t => t.APTelefon).HasMaxLength(50);
            config.Property(t => t.APMail).HasMaxLength(128);
            config.Property(t => t.APTelefax).HasMaxLength(50);
            config.Property(t => t.APMobil).HasMaxLength(50);
            config.Property(t => t.Connector).HasMaxLength(50).IsRequired();
            config.Property(t => t.Bezeichnung).HasMaxLength(50).IsRequired();
        }

        /// <summary>
        /// Maps the specified <see cref="Metadaten"/> to the database.
        /// </summary>
        /// <param name="config">The configuration.</param>
        protected virtual void MapMetadaten(EntityTypeBuilder<Metadaten> config)
        {
            config.ToTable("Metadaten", "emaw");
            config.HasKey(t => t.ID);
            config.Property(t => t.ID).ValueGeneratedOnAdd();
            config.Property(t => t.Datum);
            // Ereignisart, Dateiname and MimeType are required strings. DateinamePaket and the
            // Korrektur columns allow null.
            config.Property(t => t.Ereignisart).HasMaxLength(100).IsRequired();
            config.Property(t => t.Dateiname).HasMaxLength(256).IsRequired();
            config.Property(t => t.QuellProviderID);
            config.Property(t => t.ZielProviderID);
            config.Property(t => t.DateinamePaket).HasMaxLength(256);
            config.Property(t => t.Dateityp);
            config.Property(t => t.MimeType).HasMaxLength(50).IsRequired();
            config.Property(t => t.CRC);
            config.Property(t => t.Status);
            config.Property(t => t.EreignisID).HasMaxLength(36);
            config.Property(t => t.KorrekturEreignisArt).HasMaxLength(100);
            config.Property(t => t.KorrekturEreignisID).HasMaxLength(36);
            config.Property(t => t.KorrekturZeitraumVon);
            config.Property(t => t.KorrekturZeitraumBis);

            // Embedded value objects: Kunde
            config.OwnsOne(t => t.Kunde, fg =>
            {
                // Kunde is an owned type, so it has no table of its own and its properties become
                // columns of the Metadaten table. Without HasColumnName, EF Core would name them
                // Kunde_CoSachID and so on.
                fg.Property(t => t.CoSachID).HasColumnName("KundeCoSachID");
                fg.Property(t => t.Kundennummer).HasColumnName("KundeKundennummer").HasMaxLength(10).IsRequired();
                fg.Property(t => t.Name).HasColumnName("KundeName").HasMaxLength(64).IsRequired();
                fg.Property(t => t.Vorname).HasColumnName("KundeVorname").HasMaxLength(64).IsRequired();
            });
            // Embedded value objects: Massnahme
            config.OwnsOne(t => t.Massnahme, fg =>
            {
                fg.Property(t => t.Bezeichnung).HasColumnName("MassnahmeBezeichnung").HasMaxLength(64).IsRequired();
                fg.Property(t => t.CoSachID).HasColumnName("MassnahmeCoSachID");
                // Massnahmenummer is owned by Massnahme, which Metadaten owns in turn, so its four
                // properties also become Metadaten columns. For example,
                // Massnahme.Massnahmenummer.Jahr maps to the column MassnahmeJahr.
                fg.OwnsOne(t => t.Massnahmenummer, fg2 =>
                {
                    fg2.Property(t => t.AANr).HasColumnName("MassnahmeAANr");
                    fg2.Property(t => t.Jahr).HasColumnName("MassnahmeJahr");
                    fg2.Property(t => t.LfdNr).HasColumnName("MassnahmeLfdNr");
                    fg2.Property(t => t.Quelle).HasColumnName("MassnahmeQuelle");
                });
            });
            // Embedded value objects: Traeger
            config.OwnsOne(t => t.Traeger, fg =>
            {
                // Bezeichnung sits two levels below Metadaten, so Name and Zusatz become the
                // Metadaten columns TraegerBezeichnungName and TraegerBezeichnungZusatz.
                fg.OwnsOne(t => t.Bezeichnung, fg2 =>
                {
                    fg2.Property(t => t.Name).HasColumnName("TraegerBezeichnungName").HasMaxLength(64).IsRequired();
                    fg2.Property(t => t.Zusatz).HasColumnName("TraegerBezeichnungZusatz").HasMaxLength(64);
                });
                fg.Property(t => t.CoSachID).HasColumnName("TraegerCoSachID");
                // Teilverfahren is a NOT NULL column of at most 2 characters, the same size as in
                // the Traegerdaten mapping of MapTraeger.
                fg.Property(t => t.Teilverfahren).HasColumnName("TraegerTeilverfahren").HasMaxLength(2).IsRequired();
                fg.OwnsOne(t => t.Traegernummer, fg2 =>
                {
                    // These columns carry the prefix "TraegerTraegernummer", while MapTraeger uses
                    // only "Traegerdaten" for the same parts. The two mappings follow different
                    // naming, so take names from the actual table and not from the other mapping.
                    fg2.Property(t => t.AANr).HasColumnName("TraegerTraegernummerAANr");
                    fg2.Property(t => t.LfdNr).HasColumnName("TraegerTraegernummerLfdNr");
                    fg2.Property(t => t.Quelle).HasColumnName("TraegerTraegernummerQuelle");
                });
            });

            // Declare navigations based on required profile
            config.Navigation(t => t.Kunde).IsRequired();
            // IsRequired on an owned navigation makes the dependent required. EF Core then expects
            // a Kunde, a Massnahme and a Traeger on every Metadaten row, rather than reading
            // all-null columns as a missing object.
            config.Navigation(t => t.Massnahme).IsRequired();
            config.Navigation(t => t.Traeger).IsRequired();

            // Relation: Metadaten N:1 QuellProvider
            config.HasOne(t => t.QuellProvider)
                  .WithMany(t => t.MetadatenQuelle)
                  .HasForeignKey(t => t.QuellProviderID);

            // Relation: Metadaten N:1 ZielProvider
            config.HasOne(t => t.ZielProvider)
                  .WithMany(t => t.MetadatenZiel)
                  .HasForeignKey(t => t.ZielProviderID);
        }

        /// <summary>
        /// Maps the specified <see cref="QuellProvider"/> to the database.
        /// </summary>
        /// <param name="config">The configuration.</param>
        protected virtual void MapQuellProvider(EntityTypeBuilder<QuellProvider> config)
        {
            // QuellProvider gets only a table and a schema. Its key comes from EF Core's
            // convention for a property named ID, and its relations are those declared in
            // MapDownloadLog, MapMetadaten and MapTraeger.
            config.ToTable("QuellProvider", "emaw", tb =>
            {
                // This returns a column builder for overrides that apply to this table only.
                // Nothing is chained to it, so the ID column keeps its default mapping.
                tb.Property(t => t.ID);
            });
        }

        /// <summary>
        /// Maps the specified <see cref="Traeger"/> to the database.
        /// </summary>
        /// <param name="config">The configuration.</param>
        protected virtual void MapTraeger(EntityTypeBuilder<Traeger> config)
        {
            config.ToTable("Traeger", "emaw");
            config.HasKey(t => t.ID);
            config.Property(t => t.ID).ValueGeneratedOnAdd();
            // KundenNr allows 10 characters, the same as Kunde.Kundennummer in Metadaten and
            // BAKundenNr in TraegerMassnahmenTeilnehmer.
            config.Property(t => t.KundenNr).HasMaxLength(10);
            config.Property(t => t.Angemeldet);
            config.Property(t => t.Anmeldedatum);
            config.Property(t => t.DBVerbindung).HasMaxLength(200);
            config.Property(t => t.Bemerkung);
            config.Property(t => t.Inaktiv);
            // A Traeger points to both a QuellProvider and a ZielProvider. The Traeger collection
            // of each provider holds the Traeger on its side of the relation.
            config.Property(t => t.QuellProviderID);
            config.Property(t => t.ZielProviderID);
            config.Property(t => t.Version);
            config.Property(t => t.CrmDbId);

            // Embedded value objects: Traegerdaten
            config.OwnsOne(t => t.Traegerdaten, fg =>
            {
                // This has the same shape as Metadaten.Traeger, but Zusatz maps to
                // "TraegerdatenZusatz" and the number parts leave "Traegernummer" out of their
                // names. For example, Traegerdaten.Traegernummer.LfdNr maps to TraegerdatenLfdNr.
                fg.OwnsOne(t => t.Bezeichnung, fg2 =>
                {
                    fg2.Property(t => t.Name).HasColumnName("TraegerdatenBezeichnungName").HasMaxLength(64).IsRequired();
                    fg2.Property(t => t.Zusatz).HasColumnName("TraegerdatenZusatz").HasMaxLength(64);
                });
                fg.Property(t => t.CoSachID).HasColumnName("TraegerdatenCoSachID");
                fg.Property(t => t.Teilverfahren).HasColumnName("TraegerdatenTeilverfahren").HasMaxLength(2).IsRequired();
                fg.OwnsOne(t => t.Traegernummer, fg2 =>
                {
                    fg2.Property(t => t.AANr).HasColumnName("TraegerdatenAANr");
                    fg2.Property(t => t.LfdNr).HasColumnName("TraegerdatenLfdNr");
                    fg2.Property(t => t.Quelle).HasColumnName("TraegerdatenQuelle");
                });
            });

            // Declare navigations based on required profile
            config.Navigation(t => t.Traegerdaten).IsRequired();

            // Relation: Traeger N:1 QuellProvider
            config.HasOne(t => t.QuellProvider)
                  .WithMany(t => t.Traeger)
                  .HasForeignKey(t => t.QuellProviderID);

            // Relation: Traeger N:1 ZielProvider
            config.HasOne(t => t.ZielProvider)
                  .WithMany(t => t.Traeger)
                  .HasForeignKey(t => t.ZielProviderID);
        }

        /// <summary>
        /// Maps the specified <see cref="TraegerMassnahmen"/> to the database.
        /// </summary>
        /// <param name="config">The configuration.</param>
        protected virtual void MapTraegerMassnahmen(EntityTypeBuilder<TraegerMassnahmen> config)
        {
            config.ToTable("TraegerMassnahmen", "emaw");
            config.HasKey(t => t.ID);
            config.Property(t => t.ID).ValueGeneratedOnAdd();
            // TraegerID ties each TraegerMassnahmen row to its Traeger, and Traeger.Massnahmen is
            // the inverse collection.
            config.Property(t => t.TraegerID);
            config.Property(t => t.Bemerkungen);
            config.Property(t => t.Alternativ);
            config.Property(t => t.AnmeldungDurch).HasMaxLength(100);
            config.Property(t => t.AnmeldungAm);
            config.Property(t => t.Angemeldet);
            config.Property(t => t.Anmeldedatum);

            // Embedded value objects: Massnahme
            config.OwnsOne(t => t.Massnahme, fg =>
            {
                // The owned Massnahme has the same column names as in MapMetadaten. Owned types
                // are configured separately for each owner, so a change here does not affect the
                // Metadaten table.
                fg.Property(t => t.Bezeichnung).HasColumnName("MassnahmeBezeichnung").HasMaxLength(64).IsRequired();
                fg.Property(t => t.CoSachID).HasColumnName("MassnahmeCoSachID");
                fg.OwnsOne(t => t.Massnahmenummer, fg2 =>
                {
                    fg2.Property(t => t.AANr).HasColumnName("MassnahmeAANr");
                    fg2.Property(t => t.Jahr).HasColumnName("MassnahmeJahr");
                    fg2.Property(t => t.LfdNr).HasColumnName("MassnahmeLfdNr");
                    fg2.Property(t => t.Quelle).HasColumnName("MassnahmeQuelle");
                });
            });

            // Declare navigations based on required profile
            config.Navigation(t => t.Massnahme).IsRequired();

            // Relation: TraegerMassnahmen N:1 Traeger
            config.HasOne(t => t.Traeger)
                  .WithMany(t => t.Massnahmen)
                  .HasForeignKey(t => t.TraegerID);
        }

        /// <summary>
        /// Maps the specified <see cref="TraegerMassnahmenTeilnehmer"/> to the database.
        /// </summary>
        /// <param name="config">The configuration.</param>
        protected virtual void MapTraegerMassnahmenTeilnehmer(EntityTypeBuilder<TraegerMassnahmenTeilnehmer> config)
        {
            config.ToTable("TraegerMassnahmenTeilnehmer", "emaw");
            config.HasKey(t => t.ID);
            config.Property(t => t.ID).ValueGeneratedOnAdd();
            // MassnahmeID refers to a TraegerMassnahmen row, not to the owned Massnahme value
            // object. The Massnahme navigation here is an entity relation, and
            // TraegerMassnahmen.Teilnehmer is its inverse.
            config.Property(t => t.MassnahmeID);
            config.Property(t => t.BAKundenNr).HasMaxLength(10).IsRequired();
            config.Property(t => t.AnmeldungDurch).HasMaxLength(100).IsRequired();
            config.Property(t => t.AnmeldungAm);
            // Bemerkung is NOT NULL but has no length limit, so the column gets the database
            // provider's default string type.
            config.Property(t => t.Bemerkung).IsRequired();

            // Relation: TraegerMassnahmenTeilnehmer N:1 TraegerMassnahmen
            config.HasOne(t => t.Massnahme)
                  .WithMany(t => t.Teilnehmer)
                  .HasForeignKey(t => t.MassnahmeID);
        }

        /// <summary>
        /// Maps the specified <see cref="UploadLog"/> to the database.
        /// </summary>
        /// <param name="config">The configuration.</param>
        protected virtual void MapUploadLog(EntityTypeBuilder<UploadLog> config)
        {
            config.ToTable("UploadLog", "emaw");
            config.HasKey(t => t.ID);
            config.Property(t => t.ID).ValueGeneratedOnAdd();
            config.Property(t => t.Datum);
            config.Property(t => t.Dateiname).HasMaxLength(256).IsRequired();
            // Dateiname and DateinameTemp are both NOT NULL columns of at most 256 characters, so
            // an upload needs both names set before it is saved.
            config.Property(t => t.DateinameTemp).HasMaxLength(256).IsRequired();
            config.Property(t => t.ZielProviderID);
            config.Property(t => t.Status);

            // Relation: UploadLog N:1 ZielProvider
            config.HasOne(t => t.ZielProvider)
                  .WithMany(t => t.UploadLog)
                  .HasForeignKey(t => t.ZielProviderID);
        }

        /// <summary>
        /// Maps the specified <see cref="ZielProvider"/> to the database.
        /// </summary>
        /// <param name="config">The configuration.</param>
        protected virtual void MapZielProvider(EntityTypeBuilder<ZielProvider> config)
        {
            // As with QuellProvider, only the table and schema are set here and the key comes from
            // convention. The relations to ZielProvider are those declared in MapMetadaten,
            // MapTraeger and MapUploadLog.
            config.ToTable("ZielProvider", "emaw", tb =>
            {
                tb.Property(t => t.ID);
            });
        }					
	}
}

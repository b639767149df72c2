/*
 * Maps document-library, job-network, street-directory and process-filter entities to SQL Server
 * tables for Entity Framework Core. Each protected virtual Map method receives the builder for one
 * entity type and sets its table and schema, key, column limits and relationships, so a subclass
 * can override the mapping of a single entity. The schema names are properties of the class, not
 * literals. Every table turns off the SQL OUTPUT clause, so EF Core saves still work on tables
 * that SQL Server refuses OUTPUT for, such as tables with triggers.
 */
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.data; 

public partial class QlModelBuilder
{
    protected virtual void MapVorgangsfilterReg(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<VorgangsfilterReg> config)
    {
        config.ToTable("VorgangsfilterReg", FilterSchemaName, tb => tb.UseSqlOutputClause(false));
        config.HasKey(t => t.ID);
        config.Property(t => t.ID).ValueGeneratedOnAdd();
        config.Property(t => t.VorgangsfilterID);
        config.Property(t => t.VorgängeID);

        // The link to Vorgangsfilter has no OnDelete call, so it keeps EF Core's default delete
        // behaviour. Deleting a Vorgänge row cascades to its filter rows.
        config.HasOne(t => t.Vorgangsfilter).WithMany(t => t.VorgangsfilterReg).HasForeignKey(t => t.VorgangsfilterID);
        config.HasOne(t => t.Vorgänge).WithMany(t => t.VorgangsfilterReg).HasForeignKey(t => t.VorgängeID)
            .OnDelete(DeleteBehavior.Cascade);
    }

    protected virtual void MapStraßen(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<Straßen> config)
    {
        // Id has no ValueGeneratedOnAdd call, unlike most tables here, so it is left to EF Core's
        // key conventions.
        config.ToTable("Straßen", GeoSchemaName, tb => tb.UseSqlOutputClause(false));
        config.HasKey(t => t.Id);
        config.Property(t => t.Id);
        // IsRequired makes each of these columns NOT NULL. HasMaxLength sets the column width, so
        // longer values fail when saved.
        config.Property(t => t.BUNDESLAND_NAME).HasMaxLength(30).IsRequired();
        config.Property(t => t.BUNDESLAND_NUTSCODE).HasMaxLength(3).IsRequired();
        config.Property(t => t.REGIERUNGSBEZIRK_NAME).HasMaxLength(30);
        config.Property(t => t.REGIERUNGSBEZIRK_NUTSCODE).HasMaxLength(5);
        config.Property(t => t.KREIS_NAME).HasMaxLength(50).IsRequired();
        config.Property(t => t.KREIS_TYP).HasMaxLength(40).IsRequired();
        config.Property(t => t.KREIS_NUTSCODE).HasMaxLength(5).IsRequired();
        config.Property(t => t.GEMEINDE_NAME).HasMaxLength(50).IsRequired();
        config.Property(t => t.GEMEINDE_TYP).HasMaxLength(40).IsRequired();
        config.Property(t => t.GEMEINDE_AGS).HasMaxLength(8).IsRequired();
        config.Property(t => t.GEMEINDE_RS).HasMaxLength(20).IsRequired();
        config.Property(t => t.GEMEINDE_LAT);
        config.Property(t => t.GEMEINDE_LON);
        config.Property(t => t.ORT_ID);
        config.Property(t => t.ORT_NAME).HasMaxLength(80).IsRequired();
        config.Property(t => t.ORT_LAT);
        config.Property(t => t.ORT_LON);
        config.Property(t => t.POSTLEITZAHL).HasMaxLength(5).IsRequired();
        config.Property(t => t.STRASSE_NAME).HasMaxLength(100).IsRequired();
    }

    protected virtual void MapJobnetzwerk(
        Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<Jobnetzwerk> config)
    {
        config.ToTable("Jobnetzwerk", JnwSchemaName, tb => tb.UseSqlOutputClause(false));
        config.HasKey(t => t.ID);
        config.Property(t => t.JnwAktiv);
        config.Property(t => t.OnlineStatus);
        config.Property(t => t.Aktivierungsdatum);
        config.Property(t => t.AktiviertDurch).HasMaxLength(4);
        config.Property(t => t.Deaktivierungsdatum);
        config.Property(t => t.DeaktiviertDurch).HasMaxLength(4);
        config.Property(t => t.AutoDeaktivierung);
        config.Property(t => t.AutoDeaktivierungsdatum);
        // This has the same 32-character limit as JobnetzwerkLog.BewerberID, so a value that fits
        // one column also fits the other.
        config.Property(t => t.BewerberID).HasMaxLength(32);
        config.Property(t => t.VermittlerID);

        config.Property(t => t.UserID);
        config.Property(t => t.TeilnahmeverlaufID);
        config.Property(t => t.ID).ValueGeneratedOnAdd();
        config.Property(t => t.Modus);
        config.Property(t => t.EveLiegtVor);
        config.Property(t => t.EveBelehrung);
        config.Property(t => t.EveDatum);
        // Dokumente, DokumenteMeta and Dokumententypen make the same call with the same arguments,
        // so their shared columns are configured alike.
        config.ConfigureTechDatenProperty(true, false);
        config.HasOne(t => t.Teilnahmeverlauf).WithMany(t => t.Jobnetzwerk).HasForeignKey(t => t.TeilnahmeverlaufID);
    }

    protected virtual void MapJobnetzwerkLog(
        Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<JobnetzwerkLog> config)
    {
        config.ToTable("JobnetzwerkLog", JnwSchemaName, tb => tb.UseSqlOutputClause(false));
        config.HasKey(t => t.ID);
        config.Property(t => t.ID).ValueGeneratedOnAdd();
        config.Property(t => t.JobnetzwerkTeilnehmerID);
        config.Property(t => t.Aktion).HasMaxLength(20).IsRequired();
        config.Property(t => t.Zusatzinfos);
        config.Property(t => t.VermittlerID);
        config.Property(t => t.BewerberID).HasMaxLength(32);
        config.Property(t => t.Datum);
        // The foreign key name does not match the navigation name, so HasForeignKey is needed.
        // Without it EF Core would add a shadow key column instead of using
        // JobnetzwerkTeilnehmerID.
        config.HasOne(t => t.Jobnetzwerk).WithMany(t => t.Log).HasForeignKey(t => t.JobnetzwerkTeilnehmerID);
    }

    protected virtual void MapDokumente(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<Dokumente> config)
    {
        config.ToTable("Dokumente", LibSchemaName, tb => tb.UseSqlOutputClause(false));
        config.HasKey(t => t.ID);
        config.Property(t => t.ID).ValueGeneratedOnAdd();
        config.Property(t => t.Bezeichnung).HasMaxLength(255).IsRequired();
        config.Property(t => t.Status);
        config.Property(t => t.StatusText).HasMaxLength(255);
        config.Property(t => t.DokumententypId);
        config.Property(t => t.PfadId);
        config.Property(t => t.LinkID);
        // With HasDefaultValue, EF Core leaves LinkType out of the INSERT whenever the property
        // still holds the enum's CLR default. The database then stores Xxx instead.
        config.Property(t => t.LinkType).IsRequired().HasDefaultValue(Raldero.Types.Enums.DocumentLinkType.Xxx);
        config.Property(t => t.Tags);
        config.Property(t => t.Beschreibung);
        config.ConfigureTechDatenProperty(true, false);
        config.HasOne(t => t.Dokumententyp).WithMany(t => t.Dokumente).HasForeignKey(t => t.DokumententypId);
        config.HasOne(t => t.Pfad).WithMany(t => t.Dokumente).HasForeignKey(t => t.PfadId);
    }

    protected virtual void MapDokumenteDaten(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<DokumenteDaten> config)
    {
        config.ToTable("DokumenteDaten", LibSchemaName, tb => tb.UseSqlOutputClause(false));
        config.HasKey(t => t.ID);
        config.Property(t => t.ID).ValueGeneratedOnAdd();
        // DokumenteDaten configures no relationship of its own. Its one-to-one link to
        // DokumenteMeta is set up in MapDokumenteMeta.
        config.Property(t => t.Daten).IsRequired();
    }

    protected virtual void MapDokumenteMeta(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<DokumenteMeta> config)
    {
        config.ToTable("DokumenteMeta", LibSchemaName, tb => tb.UseSqlOutputClause(false));
        config.HasKey(t => t.ID);
        // ID is not set to ValueGeneratedOnAdd because it doubles as the foreign key to
        // DokumenteDaten. For example, a Daten row inserted with ID 42 gets a Meta row with ID 42,
        // so the Daten row must be saved first or attached in the same SaveChanges.
        config.Property(t => t.ID);
        config.Property(t => t.Version);
        config.Property(t => t.ArbeitsbereichDomain).IsRequired();
        config.Property(t => t.ArbeitsbereichFilename).HasMaxLength(500).IsRequired();
        config.Property(t => t.ArbeitsbereichHost).HasMaxLength(50).IsRequired();
        config.Property(t => t.ArbeitsbereichPath).HasMaxLength(500).IsRequired();
        config.Property(t => t.ArbeitsbereichUsername).IsRequired();
        config.Property(t => t.CRCwert);
        config.Property(t => t.Groesse);
        config.Property(t => t.GroesseCompressed);
        config.Property(t => t.DokumentID);
        config.ConfigureTechDatenProperty(true, false);
        // One Dokument can own many Meta rows. Deleting the Dokument removes all of them.
        config.HasOne(t => t.Dokument).WithMany(t => t.Metadaten)
            .HasForeignKey(t => t.DokumentID)
            .OnDelete(DeleteBehavior.Cascade);
        // HasForeignKey<DokumenteMeta> makes Meta the dependent side. Deleting a DokumenteDaten
        // row therefore deletes its Meta row, but deleting a Meta row leaves the Daten row in
        // place.
        config.HasOne(t => t.Daten).WithOne(t => t.Metadaten)
            .HasForeignKey<DokumenteMeta>(t => t.ID)
            .OnDelete(DeleteBehavior.Cascade);
    }

    protected virtual void MapDokumententypen(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<Dokumententypen> config)
    {
        config.ToTable("Dokumententypen", LibSchemaName, tb => tb.UseSqlOutputClause(false));
        config.HasKey(t => t.Id);
        config.Property(t => t.Bezeichnung).HasMaxLength(255).IsRequired();
        config.Property(t => t.Dateierweiterungen).HasMaxLength(100).IsRequired();
        // The order of these property calls does not matter, because EF Core builds the model from
        // all of them together.
        config.Property(t => t.Id).ValueGeneratedOnAdd();
        config.Property(t => t.MandantenId);
        config.Property(t => t.Icon);
        config.ConfigureTechDatenProperty(true, false);
        // Each document type can belong to one Mandant through MandantenId, and the Mandant lists
        // its types under Dokumententypen.
        config.HasOne(t => t.Mandant).WithMany(t => t.Dokumententypen).HasForeignKey(t => t.MandantenId);
    }
}

/*
 * Maps the filter entity classes onto tables in the schema named by FilterSchemaName, with one
 * protected virtual method per entity that a derived builder can override. Each method names the
 * table, turns off EF Core's SQL OUTPUT clause for it, and then sets keys, columns and
 * relationships through the Fluent API. The "Reg" and "Filterfelder" entities act as link tables
 * that join a filter or filter field to contacts, participants, text blocks, processes or work
 * steps.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

using Priletra.life.data.EntityClasses;

namespace Priletra.life.data
{
    public partial class QlModelBuilder
    {
        #region Filter
        protected virtual void MapFilterfelderVorgänge(EntityTypeBuilder<FilterfelderVorgänge> config)
        {
            config.ToTable("FilterfelderVorgänge", FilterSchemaName, tb =>
            {
                // With the OUTPUT clause off, EF Core's SQL Server provider saves without OUTPUT
                // and reads back generated values in a separate way; every table in this file is
                // set the same way.
                tb.UseSqlOutputClause(false);
            });

            // The composite key allows only one row per filter field and process pair, so a second
            // Eintrag for the same pair is rejected as a duplicate key rather than added.
            config.HasKey(t => new { t.FilterfeldID, t.VorgangID });

            config.Property(t => t.FilterfeldID);
            config.Property(t => t.VorgangID);
            config.Property(t => t.Eintrag);
            config.HasOne(t => t.Filterfeld).WithMany(t => t.FilterfelderVorgänge).HasForeignKey(t => t.FilterfeldID);
            config.HasOne(t => t.Vorgang).WithMany(t => t.FilterfelderVorgänge).HasForeignKey(t => t.VorgangID);
        }

        protected virtual void MapFilterfelderVorgängeArbeitsschritte(EntityTypeBuilder<FilterfelderVorgängeArbeitsschritte> config)
        {
            config.ToTable("FilterfelderVorgängeArbeitsschritte", FilterSchemaName, tb =>
            {
                tb.UseSqlOutputClause(false);
            });

            config.HasKey(t => new { t.FilterfeldID, t.ArbeitsschrittID });

            config.Property(t => t.FilterfeldID);
            config.Property(t => t.ArbeitsschrittID);
            // Here Eintrag is limited to 50 characters, while the process variant above sets no
            // length and keeps the provider's default.
            config.Property(t => t.Eintrag).HasMaxLength(50);

            config.HasOne(t => t.Filterfeld).WithMany(t => t.FilterfelderVorgängeArbeitsschritte).HasForeignKey(t => t.FilterfeldID);
            config.HasOne(t => t.Arbeitsschritt).WithMany(t => t.FilterfelderVorgängeArbeitsschritte).HasForeignKey(t => t.ArbeitsschrittID);
        }

        protected virtual void MapKontaktefilter(EntityTypeBuilder<Kontaktefilter> config)
        {
            config.ToTable("Kontaktefilter", FilterSchemaName, tb =>
            {
                tb.UseSqlOutputClause(false);
                // Only the table and schema are set here, so the key and columns come from EF Core
                // conventions.
                tb.Property(t => t.ID);
            });
        }
        protected virtual void MapKontaktefilterReg(EntityTypeBuilder<KontaktefilterReg> config)
        {
            config.ToTable("KontaktefilterReg", FilterSchemaName, tb =>
            {
                tb.UseSqlOutputClause(false);
            });

            config.HasKey(t => t.ID);
            // The database assigns ID on insert, so new rows are added with the default ID and EF
            // Core fills in the stored value after SaveChanges.
            config.Property(t => t.ID).ValueGeneratedOnAdd();
            config.Property(t => t.KategorieID);
            config.Property(t => t.KontaktID);
            // Each registration row links one category to one contact, and each side sees these
            // rows through its own collection.
            config.HasOne(t => t.Kategorie).WithMany(t => t.Kontakte).HasForeignKey(t => t.KategorieID);
            config.HasOne(t => t.Kontakt).WithMany(t => t.FilterkategorienReg).HasForeignKey(t => t.KontaktID);
        }
        protected virtual void MapTeilnehmerfilter(EntityTypeBuilder<Teilnehmerfilter> config)
        {
            config.ToTable("Teilnehmerfilter", FilterSchemaName, tb =>
            {
                tb.UseSqlOutputClause(false);
                tb.Property(t => t.ID);
            });
        }
        protected virtual void MapTeilnehmerfilterReg(EntityTypeBuilder<TeilnehmerfilterReg> config)
        {
            config.ToTable("TeilnehmerfilterReg", FilterSchemaName, tb =>
            {
                tb.UseSqlOutputClause(false);
            });

            config.HasKey(t => t.ID);
            config.Property(t => t.ID).ValueGeneratedOnAdd();
            config.Property(t => t.KategorieID);
            // A participant registration carries three foreign keys, for category, person and
            // participation history, plus a running number and remarks.
            config.Property(t => t.TeilnahmeverlaufID);
            config.Property(t => t.PersonID);
            config.Property(t => t.LfdNr);
            config.Property(t => t.Bemerkungen);
            config.ComplexPropertyValueType(t => t.Zeitraum, "Zeitraum", false);
            // All three relationships below use EF Core's default delete behavior, which depends
            // on whether each foreign key property is nullable.
            config.HasOne(t => t.Kategorie).WithMany(t => t.Teilnehmer).HasForeignKey(t => t.KategorieID);
            config.HasOne(t => t.Person).WithMany(t => t.TeilnehmerfilterReg).HasForeignKey(t => t.PersonID);
            config.HasOne(t => t.Teilnahmeverlauf).WithMany(t => t.Teilnehmergruppen).HasForeignKey(t => t.TeilnahmeverlaufID);
        }
        protected virtual void MapTeilnehmerFilterzuordnung(EntityTypeBuilder<TeilnehmerFilterzuordnung> config)
        {
            config.ToTable("TeilnehmerFilterzuordnung", FilterSchemaName, tb =>
            {
                tb.UseSqlOutputClause(false);
            });

            config.HasKey(t => t.ID);
            config.Property(t => t.ID).ValueGeneratedOnAdd();
            config.Property(t => t.TeilnehmerfilterID);
            config.Property(t => t.MandantID);
            config.Property(t => t.AuftragID);
            config.Property(t => t.StandortID);

            // One assignment row ties a participant filter to a client, an order and a location,
            // so a single filter can be scoped through several such rows.
            config.HasOne(t => t.Teilnehmerfilter).WithMany(t => t.Filterzuordnung).HasForeignKey(t => t.TeilnehmerfilterID);
            config.HasOne(t => t.Auftrag).WithMany(t => t.TeilnehmerFilterzuordnung).HasForeignKey(t => t.AuftragID);
            config.HasOne(t => t.Standort).WithMany(t => t.TeilnehmerFilterzuordnung).HasForeignKey(t => t.StandortID);
            config.HasOne(t => t.Mandant).WithMany(t => t.TeilnehmerFilterzuordnung).HasForeignKey(t => t.MandantID);
        }
        protected virtual void MapTeilnehmerfilterZuständigkeiten(EntityTypeBuilder<TeilnehmerfilterZuständigkeiten> config)
        {
            config.ToTable("TeilnehmerfilterZuständigkeiten", FilterSchemaName, tb =>
            {
                tb.UseSqlOutputClause(false);
                tb.Property(t => t.ID);
            });
            config.Property(t => t.TeilnehmerfilterID);

            // Only this relationship sets Cascade explicitly: deleting a participant filter also
            // deletes its responsibility rows.
            config.HasOne(t => t.Teilnehmerfilter).WithMany(t => t.Zuständigkeiten).HasForeignKey(t => t.TeilnehmerfilterID).OnDelete(DeleteBehavior.Cascade);

        }

        protected virtual void MapTextbausteinfilter(EntityTypeBuilder<Textbausteinfilter> config)
        {
            config.ToTable("Textbausteinfilter", FilterSchemaName, tb =>
            {
                tb.UseSqlOutputClause(false);
                tb.Property(t => t.ID);
            });

            // ParentID is mapped as a plain column, and no relationship for it is configured in
            // this method.
            config.Property(t => t.ParentID);
        }
        protected virtual void MapTextbausteinfilterReg(EntityTypeBuilder<TextbausteinfilterReg> config)
        {
            config.ToTable("TextbausteinfilterReg", FilterSchemaName, tb =>
            {
                tb.UseSqlOutputClause(false);
            });

            config.HasKey(t => t.ID);
            config.Property(t => t.ID).ValueGeneratedOnAdd();
            config.Property(t => t.TextbausteinfilterID);

            // The property is named TextbausteinID but is stored in the column TextbausteineID, so
            // renaming either one without the other breaks the mapping.
            config.Property(t => t.TextbausteinID).HasColumnName("TextbausteineID");
            // Each row links one text block filter to one text block, and these two foreign keys
            // carry that link.
            config.HasOne(t => t.Textbausteinfilter).WithMany(t => t.TextbausteinfilterReg).HasForeignKey(t => t.TextbausteinfilterID);
            config.HasOne(t => t.Textbaustein).WithMany(t => t.TextbausteinfilterReg).HasForeignKey(t => t.TextbausteinID);

        }

        protected virtual void MapVorgangsfilter(EntityTypeBuilder<Vorgangsfilter> config)
        {
            config.ToTable("Vorgangsfilter", FilterSchemaName, tb =>
            {
                tb.UseSqlOutputClause(false);
                // The process filter gets only its table and schema here; everything else is left
                // to EF Core conventions.
                tb.Property(t => t.ID);
            });

        }
      #endregion
    }

}

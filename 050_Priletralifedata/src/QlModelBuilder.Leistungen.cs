/*
 * Maps the Leistungen entity onto its table. It gives the entity a database-generated key, a
 * required Bezeichnung, length limits on the Lbr fields and renamed columns for several
 * properties. It then adds two value-type complex properties and the shared technical data
 * columns. Last come six relationships, to Auftrag, Person, Produkt, Teilnahmeverlauf, Gruppe and
 * another Leistung as its original.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Priletra.life.data.EntityClasses;
using Raldero.Types.Enums;


using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data {
    public partial class QlModelBuilder{
        protected virtual void MapLeistungen(EntityTypeBuilder<Leistungen> config)
        {
            config.ToTable("Leistungen", ZallelioSchemaName, tb => { tb.UseSqlOutputClause(false); })
                .HasKey(t => t.ID);
            // The database creates the key on insert, and EF Core reads it back without an OUTPUT
            // clause, as set on the table above.
            config.Property(t => t.ID).ValueGeneratedOnAdd();
            
            config.Property(t => t.TeilnahmeverlaufID);

            // Bezeichnung is the only property marked required here, so its column is NOT NULL.
            config.Property(t => t.Bezeichnung).IsRequired();
            config.Property(t => t.LbrCode).HasMaxLength(4);
            // LbrDauer and LbrArt are limited to one character, while LbrCode and
            // LbrÜbermittlungUser are limited to four.
            config.Property(t => t.LbrDauer).HasMaxLength(1);
            config.Property(t => t.LbrAnzahl).HasMaxLength(10);
            config.Property(t => t.LbrArt).HasMaxLength(1);
            config.Property(t => t.LbrÜbermittlungStatus);
            config.Property(t => t.LbrÜbermittlungZeit);
            config.Property(t => t.LbrÜbermittlungUser).HasMaxLength(4);
            config.Property(t => t.LbrÜbermittlungDocumentID);
            config.Property(t => t.Bemerkungen);

            // Art takes the column named Status, which is why the Status property further down
            // must map to Status1, since two properties cannot share one column.
            config.Property(t => t.Art).HasColumnName("Status");
            // GruppeId and ProduktId live in the columns Kostenstelle and Konto. They are also the
            // foreign keys of the Gruppe and Produkt relationships below, so these column names
            // are the key columns.
            config.Property(t => t.GruppeId).HasColumnName("Kostenstelle");
            config.Property(t => t.ProduktId).HasColumnName("Konto");
            config.Property(t => t.Quelle);
            config.Property(t => t.QuelleID);
            config.Property(t => t.PersonID);
            config.Property(t => t.AuftragID);
            config.Property(t => t.Eigenschaften);
            config.Property(t => t.OriginalLeistungId);
            config.Property(t => t.EreignisIdIntial);
            config.Property(t => t.EreignisIdReaktion);
            config.Property(t => t.EreignisIdBezug);
            config.Property(t => t.Status).HasColumnName("Status1");
            config.Property(t => t.CoSachId);

            config.ComplexPropertyValueType(t => t.Dauer, "Dauer");
            config.ComplexPropertyValueType(t => t.Zeitraum, "Zeitraum");
            
            config.ConfigureTechDatenProperty();

            // ──────────────────── Beziehungen ──────────────────── 
            config
                .HasOne(t => t.Auftrag)
                .WithMany(t => t.Leistungen)
                .HasForeignKey(t => t.AuftragID);
            config
                .HasOne(t => t.Person)
                .WithMany(t => t.Leistungen)
                .HasForeignKey(t => t.PersonID);
            config
                .HasOne(t => t.Produkt)
                .WithMany(t => t.Leistungen)
                .HasForeignKey(t => t.ProduktId);
            config
                .HasOne(t => t.Teilnahmeverlauf)
                .WithMany(t => t.Leistungen)
                .HasForeignKey(t => t.TeilnahmeverlaufID);
            // On the Gruppe side this relationship appears as GruppierteLeistungen, not
            // Leistungen.
            config
                .HasOne(t => t.Gruppe)
                .WithMany(t => t.GruppierteLeistungen)
                .HasForeignKey(t => t.GruppeId);
            // This relationship refers back to the same table: OriginalLeistungId points to
            // another Leistungen row, and that row lists every row pointing to it in Änderungen.
            config
                .HasOne(t => t.OriginalLeistung)
                .WithMany(t => t.Änderungen)
                .HasForeignKey(t => t.OriginalLeistungId);
        }
    }
}

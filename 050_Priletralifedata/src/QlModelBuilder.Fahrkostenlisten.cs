/*
 * Maps five entity classes to SQL Server tables for Entity Framework Core, one method per entity,
 * each placing its table in the schema named by QcashSchemaName. FahrkostenlistenTn rows belong to
 * a Fahrkostenliste and are the parent of both FahrkostenlistenTnFehlzeiten and
 * FahrkostenlistenTnPositionen, while GeldtransferlistenBuchungen rows belong to a
 * Geldtransferlisten row. Each method sets the table, the database-generated key, the column types
 * of money and length-limited fields, and the one-to-many links through foreign-key properties.
 * The methods are virtual, so a derived builder can replace the mapping of a single entity.
 */
using Priletra.life.data.EntityClasses;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data
{
    public partial class QlModelBuilder
    {
        protected virtual void MapFahrkostenlistenTn(EntityTypeBuilder<FahrkostenlistenTn> config)
        {
            // Turning off the OUTPUT clause makes EF Core read generated keys back by a separate
            // query instead of OUTPUT INSERTED, which is the form SQL Server accepts on tables
            // that have triggers.
            config.ToTable("FahrkostenlistenTn", QcashSchemaName, tb => tb.UseSqlOutputClause(false));
            config.HasKey(t => t.ID);

            // The database assigns the key on insert, and EF Core writes it back to the entity
            // after SaveChanges.
            config.Property(t => t.ID)
                .ValueGeneratedOnAdd();

            // Listing a property with no further setup keeps the convention mapping, so the column
            // is named after the property.
            config.Property(t => t.FahrkostenlisteID);

            config.Property(t => t.PersonID);

            config.Property(t => t.TeilnahmeverlaufID);

            config.Property(t => t.AnzahlArbeitstage);

            config.Property(t => t.FehlzeitBegründung);

            // Stores at most two fractional digits and 16 integer digits, for example 1234.56. The
            // same type is used for the other two totals.
            config.Property(t => t.GesamtFahrkosten)
                .HasColumnType("decimal(18,2)");

            config.Property(t => t.GesamtVerpflKosten)
                .HasColumnType("decimal(18,2)");

            config.Property(t => t.Gesamtsumme)
                .HasColumnType("decimal(18,2)");

            config.Property(t => t.Bemerkungen);

            config.Property(t => t.Eigenschaften);

            // Zeitraum is mapped as a value type whose columns are stored in this table rather
            // than in a table of their own.
            config.ComplexPropertyValueType(t => t.Zeitraum, nameof(FahrkostenlistenTn.Zeitraum), false);
            config.ConfigureTechDatenProperty(true);


            config.HasOne(t => t.Person)
                .WithMany(t => t.FahrkostenlistenTn)
                .HasForeignKey(t => t.PersonID);

            config.HasOne(t => t.Teilnahmeverlauf)
                .WithMany(t => t.FahrkostenlistenTn)
                .HasForeignKey(t => t.TeilnahmeverlaufID);

            // The inverse collection on the list is called Personen, so it yields
            // FahrkostenlistenTn rows, one per listed participant.
            config.HasOne(t => t.Fahrkostenliste)
                .WithMany(t => t.Personen)
                .HasForeignKey(t => t.FahrkostenlisteID);
        }

        protected virtual void MapFahrkostenlistenTnFehlzeiten(EntityTypeBuilder<FahrkostenlistenTnFehlzeiten> config)
        {
            config.ToTable("FahrkostenlistenTnFehlzeiten", QcashSchemaName, tb => tb.UseSqlOutputClause(false));
            config.HasKey(t => t.ID);

            config.Property(t => t.ID)
                .ValueGeneratedOnAdd();

            config.Property(t => t.FahrkostenlistenTnID);

            // Each absence row belongs to one FahrkostenlistenTn row through FahrkostenlistenTnID
            // and stores a day in Tag and a code in Schlüssel.
            config.Property(t => t.Tag);

            config.Property(t => t.Schlüssel);

            config.ConfigureTechDatenProperty(true);


            config.HasOne(t => t.FahrkostenlistenTn)
                .WithMany(t => t.Fehlzeiten)
                .HasForeignKey(t => t.FahrkostenlistenTnID);
        }

        protected virtual void MapFahrkostenlistenTnPositionen(EntityTypeBuilder<FahrkostenlistenTnPositionen> config)
        {
            config.ToTable("FahrkostenlistenTnPositionen", QcashSchemaName, tb => tb.UseSqlOutputClause(false));
            config.HasKey(t => t.ID);

            config.Property(t => t.ID)
                .ValueGeneratedOnAdd();

            config.Property(t => t.FahrkostenlistenTnID);

            // Reihenfolge holds the position's sort order within its parent FahrkostenlistenTn
            // row.
            config.Property(t => t.Reihenfolge);

            config.Property(t => t.Art);

            config.Property(t => t.Beförderungsmittel);

            // IsRequired makes the column NOT NULL, so saving a position whose Bezeichnung is null
            // fails.
            config.Property(t => t.Bezeichnung)
                .IsRequired();

            config.Property(t => t.Anzahl);

            config.Property(t => t.Einzelpreis)
                .HasColumnType("decimal(18,2)");

            config.Property(t => t.Gesamtpreis)
                .HasColumnType("decimal(18,2)");

            config.Property(t => t.Bemerkungen);

            config.Property(t => t.Zahl1);

            config.Property(t => t.Zahl2);

            config.Property(t => t.Zahl3);

            config.Property(t => t.Preis1)
                .HasColumnType("decimal(18,2)");

            config.Property(t => t.Preis2)
                .HasColumnType("decimal(18,2)");

            config.Property(t => t.Preis3)
                .HasColumnType("decimal(18,2)");

            config.Property(t => t.Berechnungsart);

            config.Property(t => t.StartAdresseID);

            config.Property(t => t.ZielAdresseID);

            config.Property(t => t.RouteModus);

            config.Property(t => t.RouteOptimierung);

            // With scale 0 the distance keeps no fractional part, so a route of 12.7 cannot be
            // stored with its decimal digits.
            config.Property(t => t.RouteEntfernung)
                .HasColumnType("decimal(18,0)");

            config.Property(t => t.Route);

            config.Property(t => t.Eigenschaften);

            config.ComplexPropertyValueType(t => t.Zeitraum, nameof(FahrkostenlistenTnPositionen.Zeitraum), false);
            config.ConfigureTechDatenProperty(true);


            // Both address keys point to the same address entity, so each relationship names its
            // own inverse collection. Without that pairing EF Core could not tell which collection
            // belongs to StartAdresseID and which to ZielAdresseID.
            config.HasOne(t => t.StartAdresse)
                .WithMany(t => t.FahrkostenPositionenStart)
                .HasForeignKey(t => t.StartAdresseID);

            config.HasOne(t => t.ZielAdresse)
                .WithMany(t => t.FahrkostenPositionenZiel)
                .HasForeignKey(t => t.ZielAdresseID);

            config.HasOne(t => t.FahrkostenlistenTn)
                .WithMany(t => t.Positionen)
                .HasForeignKey(t => t.FahrkostenlistenTnID);
        }

        protected virtual void MapGeldtransferlisten(EntityTypeBuilder<Geldtransferlisten> config)
        {
            config.ToTable("Geldtransferlisten", QcashSchemaName, tb => tb.UseSqlOutputClause(false));
            config.HasKey(t => t.ID);

            config.Property(t => t.ID)
                .ValueGeneratedOnAdd();

            config.Property(t => t.MandantID);

            config.Property(t => t.Status);

            // For a string property this becomes a NOT NULL column of at most 400 characters.
            config.Property(t => t.Bezeichnung)
                .IsRequired()
                .HasMaxLength(400);

            config.Property(t => t.AuftragID);

            config.Property(t => t.ProfilID);

            config.Property(t => t.Eigenschaften);

            // Controlling uses the helper's default third argument, whereas Zeitraum passes false,
            // as the other mappings in this class do.
            config.ComplexPropertyValueType(t => t.Controlling, nameof(Geldtransferlisten.Controlling));
            config.ComplexPropertyValueType(t => t.Zeitraum, nameof(Geldtransferlisten.Zeitraum), false);
            config.ConfigureTechDatenProperty(true);


            config.HasOne(t => t.Auftrag)
                .WithMany(t => t.Geldtransferlisten)
                .HasForeignKey(t => t.AuftragID);

            config.HasOne(t => t.Mandant)
                .WithMany(t => t.Geldtransferlisten)
                .HasForeignKey(t => t.MandantID);

            config.HasOne(t => t.Profil)
                .WithMany(t => t.Geldtransferlisten)
                .HasForeignKey(t => t.ProfilID);
        }

        protected virtual void MapGeldtransferlistenBuchungen(EntityTypeBuilder<GeldtransferlistenBuchungen> config)
        {
            config.ToTable("GeldtransferlistenBuchungen", QcashSchemaName, tb => tb.UseSqlOutputClause(false));
            config.HasKey(t => t.ID);

            config.Property(t => t.ID)
                .ValueGeneratedOnAdd();

            config.Property(t => t.GeldtransferlisteID);

            config.Property(t => t.TeilnahmeverlaufID);

            config.Property(t => t.KontaktID);

            config.Property(t => t.PraktikumID);

            config.Property(t => t.Transferdatum);

            // The column takes at most four characters.
            config.Property(t => t.TransferUser)
                .HasMaxLength(4);

            config.ConfigureTechDatenProperty(true);


            // A booking links to one Geldtransferlisten row and also to a Kontakt, a
            // Teilnahmeverlauf and a Praktikum, each through its own foreign-key property.
            config.HasOne(t => t.Kontakt)
                .WithMany(t => t.GeldtransferlistenBuchungen)
                .HasForeignKey(t => t.KontaktID);

            config.HasOne(t => t.Teilnahmeverlauf)
                .WithMany(t => t.GeldtransferlistenBuchungen)
                .HasForeignKey(t => t.TeilnahmeverlaufID);

            config.HasOne(t => t.Geldtransferliste)
                .WithMany(t => t.Buchungen)
                .HasForeignKey(t => t.GeldtransferlisteID);

            config.HasOne(t => t.Praktikum)
                .WithMany(t => t.GeldtransferlistenBuchungen)
                .HasForeignKey(t => t.PraktikumID);
        }

    }
}

/*
 * Maps contracts and their dependent tables into the Entity Framework Core model. Each Map method
 * receives the builder for one entity type and sets its table in the ValdelorSchemaName schema,
 * its key, its columns, its complex value types and its relationships. Contracts are keyed by
 * number plus version, so conditions, persons, locations and responsibilities refer back to one
 * specific version through a two-column foreign key. Every table here turns off the SQL OUTPUT
 * clause. Each method is protected virtual, so a derived builder can replace the mapping of a
 * single table.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data;

public partial class QlModelBuilder
{
    protected virtual void MapVerträge(EntityTypeBuilder<Verträge> config)
    {
        // With the OUTPUT clause off, EF Core on SQL Server reads back store-generated values with
        // a separate statement instead of OUTPUT during SaveChanges.
        config.ToTable("Verträge", ValdelorSchemaName,
            tb => tb.UseSqlOutputClause(false)
        );

        // Each version of a contract is its own row, so (1001, 1) and (1001, 2) can coexist under
        // one contract number. Version is not marked as generated, so the caller must set both
        // parts before inserting.
        config.HasKey(t => new { t.VertragsNr, t.Version });

        config.Property(t => t.VertragsNr);
        config.Property(t => t.VertragsartID);
        config.Property(t => t.KundeID);
        config.Property(t => t.ProduktID);
        config.Property(t => t.LaufzeitMonate);
        config.Property(t => t.ZahlPeriode);
        config.Property(t => t.BedingungenText);
        config.Property(t => t.Bemerkungen);
        config.Property(t => t.Tarifbezeichnung)
            .HasMaxLength(500);
        config.Property(t => t.WebBenutzername)
            .HasMaxLength(50);
        config.Property(t => t.WebbPasswort)
            .HasMaxLength(50);
        config.Property(t => t.Rechnungsform);
        config.Property(t => t.Version);
        // A required property gives a non-nullable column, and saving a contract whose
        // Versionshistory is null fails.
        config.Property(t => t.Versionshistory)
            .IsRequired();
        config.Property(t => t.Änderungsgrund);
        config.Property(t => t.ZahlungsbedingungID);
        config.Property(t => t.RahmenvertragsNr);
        config.Property(t => t.IstRahmenvertrag);
        config.Property(t => t.Auftragsdatum);
        config.Property(t => t.Präamble);
        config.Property(t => t.Eigenschaften);
        
        config.ComplexPropertyValueType(t => t.GeplanterZeitraum, "GeplanterZeitraum", false);
        config.ComplexPropertyValueType(t => t.Vertragszeitraum, "Vertragszeitraum", false);

        config.ConfigureTechDatenProperty(true, false);

        // No delete behavior is set on these four relationships, so EF Core's convention applies:
        // cascade when the foreign key is non-nullable, otherwise the foreign key of tracked
        // dependents is set to null.
        config.HasOne(t => t.Kunde)
            .WithMany(t => t.Verträge)
            .HasForeignKey(t => t.KundeID);

        config.HasOne(t => t.Produkt)
            .WithMany(t => t.Verträge)
            .HasForeignKey(t => t.ProduktID);

        config.HasOne(t => t.Zahlungsbedingung)
            .WithMany(t => t.Verträge)
            .HasForeignKey(t => t.ZahlungsbedingungID);

        config.HasOne(t => t.Vertragsart)
            .WithMany(t => t.Verträge)
            .HasForeignKey(t => t.VertragsartID);
    }

    protected virtual void MapVerträgeBedingungen(EntityTypeBuilder<VerträgeBedingungen> config)
    {
        config.ToTable("VerträgeBedingungen", ValdelorSchemaName,
            tb => tb.UseSqlOutputClause(false)
        );

        config.HasKey(t => t.ID);

        // The database assigns the ID on insert, and EF Core treats the CLR default value 0 on a
        // new entity as not yet set.
        config.Property(t => t.ID)
            .ValueGeneratedOnAdd();
        config.Property(t => t.VertragsNr);
        config.Property(t => t.Beschreibung)
            .IsRequired();
        config.Property(t => t.VertragVersion);
        config.Property(t => t.Eigenschaften);

        config.ComplexPropertyValueType(t => t.Gültigkeitszeitraum, "Gültigkeitszeitraum", false);

        config.ConfigureTechDatenProperty(true, false);

        // The foreign key properties must follow the order of the principal key, (VertragsNr,
        // Version), so VertragVersion pairs with Version. Deleting one contract version therefore
        // removes only the conditions of that version.
        config.HasOne(t => t.Vertrag)
            .WithMany(t => t.Bedingungen)
            .HasForeignKey(t => new
            {
                t.VertragsNr, t.VertragVersion
            })
            .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
    }

    protected virtual void MapVerträgePersonen(EntityTypeBuilder<VerträgePersonen> config)
    {
        config.ToTable("VerträgePersonen", ValdelorSchemaName,
            tb => tb.UseSqlOutputClause(false)
        );

        config.HasKey(t => t.ID);

        config.Property(t => t.ID)
            .ValueGeneratedOnAdd();
        config.Property(t => t.VertragsNr);
        config.Property(t => t.PersonID);
        config.Property(t => t.Art);
        config.Property(t => t.Bemerkungen);
        config.Property(t => t.VertragVersion);
        config.Property(t => t.Eigenschaften);

        config.ConfigureTechDatenProperty(true, false);

        config.HasOne(t => t.Person)
            .WithMany(t => t.VerträgePersonen)
            .HasForeignKey(t => t.PersonID);

        // This uses the same two-column link as the conditions, so persons are attached per
        // contract version, and a contract version's person rows are deleted with it.
        config.HasOne(t => t.Vertrag)
            .WithMany(t => t.Personen)
            .HasForeignKey(t => new
            {
                t.VertragsNr, t.VertragVersion
            })
            .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
    }

    protected virtual void MapVerträgeStandorte(EntityTypeBuilder<VerträgeStandorte> config)
    {
        config.ToTable("VerträgeStandorte", ValdelorSchemaName,
            tb => tb.UseSqlOutputClause(false)
        );

        config.HasKey(t => t.ID);

        config.Property(t => t.ID)
            .ValueGeneratedOnAdd();
        config.Property(t => t.VertragsNr);
        config.Property(t => t.FirmenAdressenID);
        config.Property(t => t.VertragVersion);
        config.Property(t => t.Berechnungsfaktor);
        // The column holds 18 digits with two after the point, so a price with more than two
        // decimal places does not come back unchanged from the database.
        config.Property(t => t.AbweichenderPreis)
            .HasColumnType("decimal(18,2)");
        config.Property(t => t.Bemerkungen);
        config.Property(t => t.Eigenschaften);

        config.ComplexPropertyValueType(t => t.Gültigkeitszeitraum, "Gültigkeitszeitraum", false);

        config.ConfigureTechDatenProperty(true, false);

        // This row has two cascading parents, so deleting either the company address or the
        // contract version also deletes the location row.
        config.HasOne(t => t.FirmenAdressen)
            .WithMany(t => t.VerträgeStandorte)
            .HasForeignKey(t => t.FirmenAdressenID)
            .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);

        config.HasOne(t => t.Vertrag)
            .WithMany(t => t.Standorte)
            .HasForeignKey(t => new
            {
                t.VertragsNr, t.VertragVersion
            })
            .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
    }

    protected virtual void MapVerträgeZuständigkeiten(EntityTypeBuilder<VerträgeZuständigkeiten> config)
    {
        // There is no HasKey call for this entity, so its key comes from EF Core's convention for
        // a property named ID. This is also the only table here configured without
        // ConfigureTechDatenProperty or an Eigenschaften column.
        config.ToTable("VerträgeZuständigkeiten", ValdelorSchemaName,
            tb =>
            {
                tb.UseSqlOutputClause(false);
                tb.Property(t => t.ID);
            }
        );

        config.Property(t => t.VertragVersion);
        config.Property(t => t.VertragVertragsNr);
        config.Property(t => t.PersonID);
        config.Property(t => t.Vertragsbestandteil);

        config.HasOne(t => t.Person)
            .WithMany(t => t.VerträgeZuständigkeiten)
            .HasForeignKey(t => t.PersonID);

        // The foreign key names differ from the other child tables (VertragVertragsNr), but their
        // order still matches (VertragsNr, Version). No OnDelete call is made here, unlike the
        // other three contract children.
        config.HasOne(t => t.Vertrag)
            .WithMany(t => t.Zuständigkeiten)
            .HasForeignKey(t => new
            {
                t.VertragVertragsNr,
                t.VertragVersion
            });
    }

    protected virtual void MapVertragsarten(EntityTypeBuilder<Vertragsarten> config)
    {
        config.ToTable("Vertragsarten", ValdelorSchemaName,
            tb => tb.UseSqlOutputClause(false)
        );

        config.HasKey(t => t.ID);

        config.Property(t => t.ID)
            .ValueGeneratedOnAdd();
        // A required name capped at 50 characters means an empty reference or a longer name is
        // rejected when saved.
        config.Property(t => t.Bezeichnung)
            .HasMaxLength(50)
            .IsRequired();
        config.Property(t => t.MandantID);
        config.Property(t => t.Eigenschaften);

        config.ConfigureTechDatenProperty(true, false);

        // Deleting a Mandant cascades to its contract types.
        config.HasOne(t => t.Mandant)
            .WithMany(t => t.Vertragsarten)
            .HasForeignKey(t => t.MandantID)
            .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade);
    }
}

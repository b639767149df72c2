/*
 * Configures Entity Framework Core's mapping of five entity types onto tables in the schema named
 * by QbaseSchemaName. Each method receives an entity type builder and sets the table, a
 * database-generated key, column limits and types, and foreign-key relationships to related
 * entities. Shared column groups go through the helpers ComplexPropertyValueType and
 * ConfigureTechDatenProperty. The methods are virtual, so a subclass of the partial QlModelBuilder
 * can replace the mapping for one entity.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Interfaces;
using Priletra.life.data.ValueTypeClasses;











using Raldero.Enums;

namespace Priletra.life.data;

public partial class QlModelBuilder
{
  protected virtual void MapProdukte(EntityTypeBuilder<Produkte> config)
  {
    // UseSqlOutputClause(false) makes EF Core read back generated values on insert without an
    // OUTPUT clause. SQL Server does not allow that clause on tables with enabled triggers.
    config.ToTable("Produkte", QbaseSchemaName, tb => tb.UseSqlOutputClause(false));
    config.HasKey(t => t.ID);
    // ValueGeneratedOnAdd leaves the key to the database on insert, so new rows should not be
    // given an ID in code.
    config.Property(t => t.ID).ValueGeneratedOnAdd();
    config.Property(t => t.ProduktgruppenID);
    config.Property(p => p.ProduktNr).HasMaxLength(50);
    config.Property(p => p.Bezeichnung).HasMaxLength(500).IsRequired();
    config.Property(p => p.Kurzbezeichnung).HasMaxLength(100).IsRequired();
    config.Property(p => p.Beschreibung);
    // The property KostenstelleAlt maps to the column "Kostenstelle", while the property
    // Kostenstelle maps to "KostenstelleStr". Renaming either property or column must keep these
    // pairings.
    config.Property(p => p.KostenstelleAlt).HasColumnName("Kostenstelle");
    config.Property(p => p.KostenträgerAlt).HasColumnName("Kostentraeger");
    config.Property(p => p.Erlöskonto);
    config.Property(p => p.Kostenkonto);
    // decimal(18,2) allows 16 digits before the point and 2 after, so 1234.5 is stored as 1234.50.
    config.Property(p => p.Preis).HasColumnType("decimal(18,2)");
    config.Property(p => p.SteuerartID);
    config.Property(p => p.Einheit).HasMaxLength(20);
    // decimal(18,4) keeps four fractional digits for quantities, for example 0.2500.
    config.Property(p => p.MengeProEinheit).HasColumnType("decimal(18,4)");
    config.Property(p => p.Buchungsschlüssel);
    config.Property(p => p.Kostenstelle).HasColumnName("KostenstelleStr").HasMaxLength(10);
    config.Property(p => p.Kostentraeger).HasColumnName("KostentraegerStr").HasMaxLength(10);
    config.Property(p => p.IstÄnderung);
    config.Property(p => p.OriginalProduktID);
    config.Property(p => p.Eigenschaften);
    config.Property(p => p.IstVariante);
    config.ComplexPropertyValueType(t => t.Gültigkeit, "Gültigkeit");
    config.ConfigureTechDatenProperty();
    // This is a self-reference: a product that records a change points through OriginalProduktID
    // to its original, and the original lists it in ProduktÄnderungen. Whether each relationship
    // here is required follows from the nullability of its foreign-key property.
    config.HasOne(t => t.OriginalProdukt).WithMany(t => t.ProduktÄnderungen).HasForeignKey(t => t.OriginalProduktID);
    config.HasOne(t => t.Produktgruppe).WithMany(t => t.Produkte).HasForeignKey(t => t.ProduktgruppenID);
    config.HasOne(t => t.Steuerart).WithMany(t => t.Produkte).HasForeignKey(t => t.SteuerartID);
  }
  protected virtual void MapProduktgruppen(EntityTypeBuilder<Produktgruppen> config)
  {
    config.ToTable("Produktgruppen", QbaseSchemaName, tb => tb.UseSqlOutputClause(false));
    config.HasKey(t => t.ID);
    config.Property(t => t.ID).ValueGeneratedOnAdd();
    config.Property(t => t.MandantenID);
    config.Property(t => t.Bezeichnung).IsRequired();
    config.Property(t => t.Eigenschaften);
    config.Property(t => t.AuftragstypID);
    config.ConfigureTechDatenProperty();
    // The Auftragstyp and Mandant relationships are configured from this side, each with its own
    // foreign key.
    config.HasOne(t => t.Auftragstyp).WithMany(t => t.Produktgruppen).HasForeignKey(t => t.AuftragstypID);
    config.HasOne(t => t.Mandant).WithMany(t => t.Produktgruppens).HasForeignKey(t => t.MandantenID);
  }
  protected virtual void MapReferenznummerarten(EntityTypeBuilder<Referenznummerarten> config)
  {
    config.ToTable("Referenznummerarten", QbaseSchemaName, tb => tb.UseSqlOutputClause(false));
    config.HasKey(t => t.ID);
    config.Property(t => t.ID).ValueGeneratedOnAdd();
    config.Property(t => t.MandantID);
    config.Property(t => t.Bezeichnung).HasMaxLength(100).IsRequired();
    config.Property(t => t.IstPerson);
    config.Property(t => t.IstFirma);
    config.Property(t => t.IstAuftrag);
    config.Property(t => t.Kurzname).HasMaxLength(20).IsRequired();
    // EnumID is mapped as a plain column with no relationship.
    config.Property(t => t.EnumID);
    config.Property(t => t.IstLehrplan);
    config.Property(t => t.IstGeschützt);
    config.Property(t => t.Beschreibung);
    config.Property(t => t.IstRechnung);
    config.Property(t => t.IstAdresse);
    config.Property(t => t.Eigenschaften);
    config.ConfigureTechDatenProperty();
    config.HasOne(t => t.Mandant).WithMany(t => t.Referenznummerarten).HasForeignKey(t => t.MandantID);
  }
  /// <summary>
  /// A reference number can point to an owner of any of several kinds, with one foreign-key column
  /// for each kind. The Ist flags on Referenznummerarten name the same kinds, but this mapping adds
  /// no rule tying a type's flags to the filled key.
  /// </summary>
  protected virtual void MapReferenznummern(EntityTypeBuilder<Referenznummern> config)
  {
    config.ToTable("Referenznummern", QbaseSchemaName, tb => tb.UseSqlOutputClause(false));
    config.HasKey(t => t.ID);
    config.Property(t => t.ID).ValueGeneratedOnAdd();
    config.Property(t => t.ArtID);
    // The Wert column holds at most 50 characters and must not be null.
    config.Property(t => t.Wert).HasMaxLength(50).IsRequired();
    config.Property(t => t.Bemerkungen).HasMaxLength(200);
    config.Property(t => t.PersonID);
    config.Property(t => t.FirmaID);
    config.Property(t => t.AuftragID);
    config.Property(t => t.AngebotID);
    config.Property(t => t.AusschreibungID);
    config.Property(t => t.LehrplanID);
    config.Property(t => t.AdresseID);
    config.Property(t => t.RechnungID);
    config.Property(t => t.AkquiseID);
    config.ConfigureTechDatenProperty();
    config.HasOne(t => t.Adresse).WithMany(t => t.Referenznummern).HasForeignKey(t => t.AdresseID);
    config.HasOne(t => t.Akquise).WithMany(t => t.Referenznummern).HasForeignKey(t => t.AkquiseID);
    config.HasOne(t => t.Angebot).WithMany(t => t.Referenznummern).HasForeignKey(t => t.AngebotID);
    config.HasOne(t => t.Auftrag).WithMany(t => t.Referenznummern).HasForeignKey(t => t.AuftragID);
    config.HasOne(t => t.Ausschreibung).WithMany(t => t.Referenznummern).HasForeignKey(t => t.AusschreibungID);
    config.HasOne(t => t.Firma).WithMany(t => t.Referenznummern).HasForeignKey(t => t.FirmaID);
    config.HasOne(t => t.Lehrplan).WithMany(t => t.Referenznummern).HasForeignKey(t => t.LehrplanID);
    config.HasOne(t => t.Person).WithMany(t => t.Referenznummern).HasForeignKey(t => t.PersonID);
    // ArtID links each number to its type in Referenznummerarten.
    config.HasOne(t => t.Art).WithMany(t => t.Referenznummern).HasForeignKey(t => t.ArtID);
    config.HasOne(t => t.Rechnung).WithMany(t => t.Referenznummern).HasForeignKey(t => t.RechnungID);
  }
  protected virtual void MapReisen(EntityTypeBuilder<Reisen> config)
  {
    config.ToTable("Reisen", QbaseSchemaName, tb => tb.UseSqlOutputClause(false));
    // This entity's key property is Id, unlike ID in the other mappings, and it declares no
    // relationships.
    config.HasKey(t => t.Id);
    config.Property(t => t.Id).ValueGeneratedOnAdd();
    config.Property(t => t.Bezeichnung).HasMaxLength(255).IsRequired();
    config.Property(t => t.Status);
    config.Property(t => t.Bemerkungen);
    config.Property(t => t.Eigenschaften);
    // Zeitraum is mapped as a complex value through the same helper as Gültigkeit on Produkte.
    config.ComplexPropertyValueType(t => t.Zeitraum, "Zeitraum");
    config.ConfigureTechDatenProperty();
  }
}

/*
 * Maps the invoicing entities onto tables in the QcashSchemaName schema for Entity Framework Core:
 * cost or service types, invoices, invoice payments, payment terms and per-tenant invoice
 * settings. Each method fills one EntityTypeBuilder with the table, key, column facets and
 * relationships of its entity. All of them read generated IDs without an OUTPUT clause and call
 * ConfigureTechDatenProperty with the same arguments. Payments depend on invoices and account
 * transactions, and invoices point to payment terms, so these mappings describe one linked model.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.data;

public partial class QlModelBuilder
{
    /// <summary>
    /// The entity is stored in the table "Kostenarten", so raw SQL or migrations must use that
    /// table name, not the class name.
    /// </summary>
    protected virtual void MapLeistungsarten(EntityTypeBuilder<Leistungsarten> config)
    {
        // With UseSqlOutputClause(false), EF Core fetches the database-generated ID on insert
        // without a plain OUTPUT clause.
        config.ToTable("Kostenarten", QcashSchemaName, tb => tb.UseSqlOutputClause(false));
        config.HasKey(t => t.ID);

        // The database assigns the key on insert, so a new entity whose ID is still at its default
        // gets its real ID after SaveChanges.
        config.Property(t => t.ID).ValueGeneratedOnAdd();
        config.Property(t => t.MandantID);
        // The length limits are enforced by the database column, not by EF before saving. A name
        // of 201 characters therefore fails when SaveChanges runs.
        config.Property(t => t.Bezeichnung).HasMaxLength(200).IsRequired();
        config.Property(t => t.SteuerartID);
        // This is a required column of exactly one character at most.
        config.Property(t => t.SH).HasMaxLength(1).IsRequired();

        config.Property(t => t.Konto);
        config.Property(t => t.Kostenstelle);
        config.Property(t => t.Kostenträger);

        config.ConfigureTechDatenProperty(true, false);

        // These relationships use no OnDelete, so their delete behaviour follows EF's convention
        // for the nullability of each foreign key.
        config.HasOne(t => t.Mandant).WithMany(b => b.Leistungsarten).HasForeignKey(t => t.MandantID);
        config.HasOne(t => t.Steuerart).WithMany(b => b.Leistungsarten).HasForeignKey(t => t.SteuerartID);
    }

    protected virtual void MapRechnungen(EntityTypeBuilder<Rechnungen> config)
    {
        config.ToTable("Rechnungen", QcashSchemaName, tb => tb.UseSqlOutputClause(false));
        config.HasKey(t => t.ID);

        config.Property(t => t.ID).ValueGeneratedOnAdd();
        config.Property(t => t.KreditorAdresseID);
        config.Property(t => t.Art);
        config.Property(t => t.ReNr);
        config.Property(t => t.DatumRe);
        config.Property(t => t.DatumDruck);
        config.Property(t => t.Status);
        config.Property(t => t.DruckStatus);
        config.Property(t => t.Titel).HasMaxLength(200);
        config.Property(t => t.Rechnungstext);
        config.Property(t => t.VorgängerReID);
        config.Property(t => t.DebitorNr);
        config.Property(t => t.Fußtext);
        config.Property(t => t.Fälligkeitsdatum);
        config.Property(t => t.Versandart);
        config.Property(t => t.VorlageGruppeID);
        config.Property(t => t.ZahlungsbedingungID);
        config.Property(t => t.SteuerNr).HasMaxLength(20);
        config.Property(t => t.UStIdNr).HasMaxLength(20);
        config.Property(t => t.MandantID);
        config.Property(t => t.VertragsNr);
        config.Property(t => t.VertragVersion);
        config.Property(t => t.ZahlStatus);
        // decimal(18,2) keeps 2 digits after the point and at most 16 before it.
        config.Property(t => t.GesamtbetragNetto).HasColumnType("decimal(18,2)");
        config.Property(t => t.GesamtbetragBrutto).HasColumnType("decimal(18,2)");
        config.Property(t => t.Export);
        config.Property(t => t.Kalkulationsmodus);
        config.Property(t => t.PersonID);
        config.Property(t => t.FirmaID);
        config.Property(t => t.KontextArt);
        config.Property(t => t.KontextId);
        config.Property(t => t.Empfängeradresse);
        config.Property(t => t.SchnittstellenArt);
        config.Property(t => t.SchnittstellenVersion).HasMaxLength(50);
        config.Property(t => t.DebitorAdresseID);
        config.Property(t => t.Quelle);
        config.Property(t => t.QuelleId);
        config.Property(t => t.QuelleBezeichnung).HasMaxLength(255);
        config.Property(t => t.Eigenschaften);
        config.Property(t => t.Bezeichnung).HasMaxLength(500);

        // Leistungszeitraum gets two column names, LeistungszeitraumVon and DatumLieferung, while
        // the others get one. LsKonto leaves out the trailing false, so it uses the helper's
        // default for that argument.
        config.ComplexPropertyValueType(t => t.Anschrift, "Anschrift", false);
        config.ComplexPropertyValueType(t => t.Firmenname, "Firmenname", false);
        config.ComplexPropertyValueType(t => t.Leistungszeitraum, "LeistungszeitraumVon", "DatumLieferung", false);
        config.ComplexPropertyValueType(t => t.LsKonto, "LsKonto");
        config.ComplexPropertyValueType(t => t.Personname, "Personname", false);

        config.ConfigureTechDatenProperty(true, false);

        // DebitorAdresse and KreditorAdresse each pair with their own collection, RechnungenAdr
        // and Rechnungen, so the two foreign keys stay separate relationships.
        config.HasOne(t => t.DebitorAdresse).WithMany(b => b.RechnungenAdr).HasForeignKey(t => t.DebitorAdresseID);
        config.HasOne(t => t.KreditorAdresse).WithMany(b => b.Rechnungen).HasForeignKey(t => t.KreditorAdresseID);
        config.HasOne(t => t.Firma).WithMany(b => b.Firmenrechnungen).HasForeignKey(t => t.FirmaID);
        config.HasOne(t => t.Mandant).WithMany(b => b.Rechnungen).HasForeignKey(t => t.MandantID);
        config.HasOne(t => t.Person).WithMany(b => b.Rechnungen).HasForeignKey(t => t.PersonID);
        config.HasOne(t => t.Zahlungsbedingung).WithMany(b => b.Rechnungen).HasForeignKey(t => t.ZahlungsbedingungID);
        config.HasOne(t => t.VorlageGruppe).WithMany(b => b.Rechnungen).HasForeignKey(t => t.VorlageGruppeID);
        // This composite foreign key must match the principal key of Vertrag in count, order and
        // types: VertragsNr first, then VertragVersion.
        config.HasOne(t => t.Vertrag).WithMany(b => b.Rechnungen).HasForeignKey(t => new { t.VertragsNr, t.VertragVersion });
    }

    protected virtual void MapRechnungenZahlungen(EntityTypeBuilder<RechnungenZahlungen> config)
    {
        config.ToTable("RechnungenZahlungen", QcashSchemaName, tb => tb.UseSqlOutputClause(false));
        config.HasKey(t => t.ID);

        config.Property(t => t.ID).ValueGeneratedOnAdd();
        config.Property(t => t.RechnungID);
        config.Property(t => t.Betrag).HasColumnType("decimal(18,2)");
        config.Property(t => t.Datum);
        config.Property(t => t.Bemerkungen);
        config.Property(t => t.Zahlungsweise);
        config.Property(t => t.KontoumsatzID);

        config.ConfigureTechDatenProperty(true, false);

        // Both relationships cascade. Deleting an account transaction or an invoice also deletes
        // its payment rows, both for tracked entities and, where migrations create the keys, in
        // the database.
        config.HasOne(t => t.Kontoumsatz).WithMany(b => b.RechnungenZahlungen).HasForeignKey(t => t.KontoumsatzID).OnDelete(DeleteBehavior.Cascade);
        config.HasOne(t => t.Rechnung).WithMany(b => b.Zahlungen).HasForeignKey(t => t.RechnungID).OnDelete(DeleteBehavior.Cascade);

    }

    /// <summary>
    /// No relationships are declared here. Invoices reach these rows through ZahlungsbedingungID,
    /// which MapRechnungen configures.
    /// </summary>
    protected virtual void MapRechnungenZahlungsbedingungen(EntityTypeBuilder<RechnungenZahlungsbedingungen> config)
    {
        config.ToTable("RechnungenZahlungsbedingungen", QcashSchemaName, tb => tb.UseSqlOutputClause(false));
        config.HasKey(t => t.ID);

        config.Property(t => t.ID).ValueGeneratedOnAdd();
        config.Property(t => t.Bezeichnung).HasMaxLength(200).IsRequired();
        config.Property(t => t.Zahlungsweise);
        config.Property(t => t.Rechnungstext);
        config.Property(t => t.Skonto);
        config.Property(t => t.SkontoTage);
        config.Property(t => t.ZahlungszielTage);
        config.Property(t => t.ZahlungszielArt);
        config.Property(t => t.Modus);
        config.Property(t => t.Eigenschaften);

        config.ConfigureTechDatenProperty(true, false);
    }

    /// <summary>
    /// Each row stores a Wert for a MandantID, Rechnungsart and KonfigArt. ID is the only key
    /// declared, so this mapping does not make that combination unique.
    /// </summary>
    protected virtual void MapRechnungskonfig(EntityTypeBuilder<Rechnungskonfig> config)
    {
        config.ToTable("Rechnungskonfig", QcashSchemaName, tb => tb.UseSqlOutputClause(false));
        config.HasKey(t => t.ID);

        config.Property(t => t.ID).ValueGeneratedOnAdd();
        config.Property(t => t.MandantID);
        config.Property(t => t.Rechnungsart);
        config.Property(t => t.KonfigArt);
        config.Property(t => t.Wert);

        config.ConfigureTechDatenProperty(true, false);

        // Settings hang off the tenant through MandantID and are exposed on it as the
        // Rechnungskonfig collection.
        config.HasOne(t => t.Mandant).WithMany(b => b.Rechnungskonfig).HasForeignKey(t => t.MandantID);
    }

}

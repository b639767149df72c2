/*
 * Maps four entity types to tables in the schema named by QbaseSchemaName with EF Core's fluent
 * API, one protected virtual method per entity so a derived builder can override a single mapping.
 * Each method sets the table and an ID key the database generates on insert. It then sets column
 * lengths and required flags, adds value-type and tech-data columns through helper extensions, and
 * defines one-to-many relationships whose foreign keys sit on the mapped entity.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data;
public partial class QlModelBuilder
{
    protected virtual void MapAdressenBase(EntityTypeBuilder<AdressenBase> config)
    {
        // Turning off the OUTPUT clause makes EF Core's SQL Server provider read back generated
        // values, such as the new ID, with a different statement form on save; every table in this
        // file sets the same switch.
        config.ToTable("AdressenBase", schema: QbaseSchemaName, t => t.UseSqlOutputClause(false));

        config.HasKey(t => t.ID);
        config.Property(t => t.ID).ValueGeneratedOnAdd();

        // HasMaxLength(255) bounds the column and IsRequired makes it NOT NULL, so the database
        // rejects an address row without a display name.
        config.Property(t => t.Anzeigename).HasMaxLength(255).IsRequired();
        // Properties listed with no further settings only make the conventional mapping explicit;
        // removing such a line leaves the column mapped the same way.
        config.Property(t => t.IstKorrespondenzanschrift);
        config.Property(t => t.IstHauptanschrift);
        config.Property(t => t.LandID);
        config.Property(t => t.BundeslandID);
        config.Property(t => t.RechnungSchnittstellenArt);
        config.Property(t => t.RechnungSchnittstellenVersion).HasMaxLength(50);
        config.Property(t => t.Eigenschaften);

        // The value-type helpers get true as their third argument here, while the Akquise mapping
        // passes false for its own value types.
        config.ComplexPropertyValueType(t => t.Anschrift, "Anschrift", true);
        config.ComplexPropertyValueType(t => t.Gueltigkeit, "Gueltigkeit", true);
        config.ComplexPropertyValueType(t => t.Kommunikation, "Kommunikation", true);
        config.ConfigureTechDatenProperty(true, true);

        // No IsRequired is set on these relationships, so whether a state or country is mandatory
        // follows the nullability of BundeslandID and LandID.
        config.HasOne(t => t.Bundesland)
           .WithMany(t => t.AdressenBase)
           .HasForeignKey(t => t.BundeslandID);

        config.HasOne(t => t.Land)
           .WithMany(t => t.AdressenBase)
           .HasForeignKey(t => t.LandID);
    }

    protected virtual void MapAdressenTelefonIndex(EntityTypeBuilder<AdressenTelefonIndex> config)
    {
        config.ToTable("AdressenTelefonIndex", schema: QbaseSchemaName, t => t.UseSqlOutputClause(false));

        config.HasKey(t => t.ID);
        config.Property(t => t.ID).ValueGeneratedOnAdd();

        config.Property(t => t.AdresseID);
        config.Property(t => t.Nummer).HasMaxLength(50).IsRequired();
        config.Property(t => t.Feld);
        config.Property(t => t.PersonID);
        config.Property(t => t.FirmaID);

        // A phone index row can point at an address, a company and a person at once, each through
        // its own foreign key and its own collection on the other side.
        config.HasOne(t => t.Adresse)
           .WithMany(t => t.TelefonIndex)
           .HasForeignKey(t => t.AdresseID);

        config.HasOne(t => t.Firma)
           .WithMany(t => t.TelefonIndexFirma)
           .HasForeignKey(t => t.FirmaID);

        config.HasOne(t => t.Person)
           .WithMany(t => t.TelefonIndexPerson)
           .HasForeignKey(t => t.PersonID);
    }

    protected virtual void MapAkquise(EntityTypeBuilder<Akquise> config)
    {
        config.ToTable("Akquise", schema: QbaseSchemaName, t => t.UseSqlOutputClause(false));

        config.HasKey(t => t.ID);
        config.Property(t => t.ID).ValueGeneratedOnAdd();

        config.Property(t => t.Akquisezweck);
        config.Property(t => t.Massnahmeziel).HasMaxLength(128);
        config.Property(t => t.Ausbildungsberuf).HasMaxLength(128);
        config.Property(t => t.Ausbildungsbetrieb).HasMaxLength(128);
        config.Property(t => t.Gesamtstunden);
        config.Property(t => t.StundenFoerderbereich).HasMaxLength(128);
        config.Property(t => t.LageVerteilungStdWoche).HasMaxLength(64);
        config.Property(t => t.SozPaedBetreuung);
        config.Property(t => t.BerufspraktischeInhalte);
        config.Property(t => t.Bemerkungen);
        config.Property(t => t.NachrichtGesendet);
        config.Property(t => t.NachrichtID);
        config.Property(t => t.Status);
        config.Property(t => t.Antragsdatum);
        config.Property(t => t.AuftragID);
        config.Property(t => t.DebitorID);
        config.Property(t => t.Aufnahmezeit);
        config.Property(t => t.StatusVermerk);
        config.Property(t => t.DebitorApID);
        config.Property(t => t.Eigenschaften);

        // Unlike AdressenBase, the tech-data helper gets false as its second argument here.
        config.ConfigureTechDatenProperty(true, false);
        config.ComplexPropertyValueType(t => t.TnAnschrift, "TnAnschrift", false);
        config.ComplexPropertyValueType(t => t.TnKommunikation, "TnKommunikation", false);
        config.ComplexPropertyValueType(t => t.TnName, "TnName", false);

        config.HasOne(t => t.Auftrag)
           .WithMany(t => t.Akquise)
           .HasForeignKey(t => t.AuftragID);

        // Debitor and DebitorAp each get their own foreign key; Debitor's collection is named
        // Akquiseliste, not Akquise as on the other related types.
        config.HasOne(t => t.DebitorAp)
           .WithMany(t => t.Akquise)
           .HasForeignKey(t => t.DebitorApID);

        config.HasOne(t => t.Debitor)
           .WithMany(t => t.Akquiseliste)
           .HasForeignKey(t => t.DebitorID);
    }

    protected virtual void MapAktivierung(EntityTypeBuilder<Aktivierung> config)
    {
        config.ToTable("Aktivierung", schema: QbaseSchemaName, t => t.UseSqlOutputClause(false));

        config.HasKey(t => t.ID);
        config.Property(t => t.ID).ValueGeneratedOnAdd();

        config.Property(t => t.MandantID);
        config.Property(t => t.PersonID);
        config.Property(t => t.TeilnahmeverlaufID);
        config.Property(t => t.Status);
        // Grund is the only column of Aktivierung marked required.
        config.Property(t => t.Grund).IsRequired();
        config.ConfigureTechDatenProperty(true, false);

        // Mandant, Person and Teilnahmeverlauf each expose a collection named Aktivierung, linked
        // through three independent foreign keys.
        config.HasOne(t => t.Mandant)
           .WithMany(t => t.Aktivierung)
           .HasForeignKey(t => t.MandantID);

        config.HasOne(t => t.Person)
           .WithMany(t => t.Aktivierung)
           .HasForeignKey(t => t.PersonID);

        config.HasOne(t => t.Teilnahmeverlauf)
           .WithMany(t => t.Aktivierung)
           .HasForeignKey(t => t.TeilnahmeverlaufID);
    }
}

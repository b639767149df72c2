/*
 * Configures the Entity Framework Core model for eight entities, one protected virtual method
 * each, setting table, schema, key, column limits and relationships on the EntityTypeBuilder it
 * receives. Saisonzeiten goes to the QRENT schema and the rest to the VALDELOR schema, using
 * schema-name members of this partial class. Every method turns off the SQL OUTPUT clause for its
 * table. Every method except the Telefonjournal one adds the shared TechDaten property through the
 * same helper.
 */
namespace Priletra.life.data
{
  using Microsoft.EntityFrameworkCore;
  using Microsoft.EntityFrameworkCore.Metadata.Builders;
  using Priletra.life.data.EntityClasses;
  using Priletra.life.data.ValueTypeClasses;

  /// <summary>
  /// Mapping der VALDELOR- und QRENT-Tabellen.
  /// </summary>
  public partial class QlModelBuilder
  {
    #region Saisonzeiten

    /// <summary>
    /// Each seasonal time references a tenant (Mandant) and a rental-object resource, and carries
    /// its own price, price unit and period.
    /// </summary>
    protected virtual void MapSaisonzeiten(EntityTypeBuilder<Saisonzeiten> config)
    {
      // With the OUTPUT clause off, EF Core reads back generated values on SQL Server by other
      // means than INSERT ... OUTPUT. SQL Server rejects that statement on tables that have
      // triggers.
      config.ToTable("Saisonzeiten", QrentSchemaName, tb => tb.UseSqlOutputClause(false));

      config.HasKey(t => t.ID);
      // The database generates the key on insert, and EF Core writes it into the entity after
      // SaveChanges.
      config.Property(t => t.ID).ValueGeneratedOnAdd();
      config.Property(t => t.MandantID);
      config.Property(t => t.MietobjektRessourceID);
      // Maps to a non-null column of at most 200 characters.
      config.Property(t => t.Bezeichnung).HasMaxLength(200).IsRequired();
      config.Property(t => t.MinMietzeitMinuten);
      // The column keeps two decimal places, so SQL Server stores a value such as 12.345 as 12.35.
      config.Property(t => t.Preis).HasColumnType("decimal(18,2)");
      config.Property(t => t.PreisEinheit);
      config.Property(t => t.Wiederholungsmuster);
      config.Property(t => t.Eigenschaften);
      // The period is mapped as a value type through the shared helper, with false as the third
      // argument. The version mappings in MapKbDokumente leave that argument at its default.
      config.ComplexPropertyValueType(t => t.Zeitraum, "Zeitraum", false);
      config.ConfigureTechDatenProperty(true, false);

      // Neither relationship sets OnDelete, so the delete behaviour follows EF Core's convention
      // for whether each foreign key is nullable.
      config.HasOne(t => t.Mandant)
        .WithMany(t => t.Saisonzeiten)
        .HasForeignKey(t => t.MandantID);
      config.HasOne(t => t.Mietobjekt)
        .WithMany(t => t.Saisonzeiten)
        .HasForeignKey(t => t.MietobjektRessourceID);
    }

    #endregion

    #region KbDokumente

    /// <summary>
    /// A knowledge-base document is the parent of the article, history and Vorgang-link mappings
    /// that follow.
    /// </summary>
    protected virtual void MapKbDokumente(EntityTypeBuilder<KbDokumente> config)
    {
      config.ToTable("KbDokumente", ValdelorSchemaName, tb => tb.UseSqlOutputClause(false));

      config.HasKey(t => t.ID);
      config.Property(t => t.ID).ValueGeneratedOnAdd();
      config.Property(t => t.Bezeichnung).HasMaxLength(500).IsRequired();
      config.Property(t => t.Zusammenfassung);
      config.Property(t => t.Relevanz).HasMaxLength(100);
      // The two version value types are kept apart only by the names passed here.
      config.ComplexPropertyValueType(t => t.MaxVersion, "MaxVersion");
      config.ComplexPropertyValueType(t => t.MinVersion, "MinVersion");
      config.ConfigureTechDatenProperty(true, false);
    }

    #endregion

    #region KbDokumenteArtikel

    protected virtual void MapKbDokumenteArtikel(EntityTypeBuilder<KbDokumenteArtikel> config)
    {
      config.ToTable("KbDokumenteArtikel", ValdelorSchemaName, tb => tb.UseSqlOutputClause(false));

      // Like every ID-keyed table here, the key is database-generated and read back after insert.
      config.HasKey(t => t.ID);
      config.Property(t => t.ID).ValueGeneratedOnAdd();
      config.Property(t => t.KbDokumentID);
      config.Property(t => t.Reihenfolge);
      config.Property(t => t.Überschrift).HasMaxLength(500).IsRequired();
      config.Property(t => t.Inhalt).IsRequired();
      config.ConfigureTechDatenProperty(true, false);

      // Deleting a document also deletes its articles in the database.
      config.HasOne(t => t.KbDokument)
        .WithMany(t => t.Artikel)
        .HasForeignKey(t => t.KbDokumentID)
        .OnDelete(DeleteBehavior.Cascade);
    }

    #endregion

    #region KbDokumenteHistorie

    protected virtual void MapKbDokumenteHistorie(EntityTypeBuilder<KbDokumenteHistorie> config)
    {
      config.ToTable("KbDokumenteHistorie", ValdelorSchemaName, tb => tb.UseSqlOutputClause(false));

      config.HasKey(t => t.ID);
      config.Property(t => t.ID).ValueGeneratedOnAdd();
      config.Property(t => t.KbDokumentID);
      config.Property(t => t.Beschreibung).IsRequired();
      config.ConfigureTechDatenProperty(true, false);

      // Unlike the articles, history entries set no cascade, so EF Core's convention applies.
      config.HasOne(t => t.KbDokument)
        .WithMany(t => t.Historie)
        .HasForeignKey(t => t.KbDokumentID);
    }

    #endregion

    #region KbDokumenteVorgänge

    protected virtual void MapKbDokumenteVorgänge(EntityTypeBuilder<KbDokumenteVorgänge> config)
    {
      config.ToTable("KbDokumenteVorgänge", ValdelorSchemaName, tb => tb.UseSqlOutputClause(false));

      // A link table between documents and Vorgänge. The composite key stores each pair once and
      // needs no generated ID.
      config.HasKey(t => new { t.KbDokumentID, t.VorgangID });
      config.Property(t => t.KbDokumentID);
      config.Property(t => t.VorgangID);
      config.ConfigureTechDatenProperty(true, false);

      config.HasOne(t => t.KbDokument)
        .WithMany(t => t.Vorgänge)
        .HasForeignKey(t => t.KbDokumentID);
      // Each side of the link has its own foreign key, so a row needs both a valid document and a
      // valid Vorgang.
      config.HasOne(t => t.Vorgang)
        .WithMany(t => t.KbDokumente)
        .HasForeignKey(t => t.VorgangID);
    }

    #endregion

    #region Sendeaufträge

    protected virtual void MapSendeaufträge(EntityTypeBuilder<Sendeaufträge> config)
    {
      config.ToTable("Sendeaufträge", ValdelorSchemaName, tb => tb.UseSqlOutputClause(false));

      config.HasKey(t => t.ID);
      config.Property(t => t.ID).ValueGeneratedOnAdd();
      config.Property(t => t.Bezeichnung).HasMaxLength(200).IsRequired();
      config.Property(t => t.GestartetZeit);
      config.Property(t => t.BeendetZeit);
      config.Property(t => t.MandantID);
      config.Property(t => t.Eigenschaften);
      config.ConfigureTechDatenProperty(true, false);

      // A send job belongs to a tenant, and its positions hang off it.
      config.HasOne(t => t.Mandant)
        .WithMany(t => t.Sendeaufträge)
        .HasForeignKey(t => t.MandantID);
    }

    #endregion

    #region SendeaufträgePositionen

    protected virtual void MapSendeaufträgePositionen(EntityTypeBuilder<SendeaufträgePositionen> config)
    {
      config.ToTable("SendeaufträgePositionen", ValdelorSchemaName, tb => tb.UseSqlOutputClause(false));

      config.HasKey(t => t.ID);
      config.Property(t => t.ID).ValueGeneratedOnAdd();
      // Recipient name and address are required, with limits of 200 and 500 characters.
      config.Property(t => t.Empfängername).HasMaxLength(200).IsRequired();
      config.Property(t => t.Empfängeradresse).HasMaxLength(500).IsRequired();
      config.Property(t => t.Sendemodus);
      config.Property(t => t.Betreff).IsRequired();
      config.Property(t => t.Text);
      config.Property(t => t.Fehlertext);
      config.Property(t => t.Übermittlungsbeginn);
      config.Property(t => t.Übermittlungsende);
      config.Property(t => t.Übermittlungsstatus);
      config.Property(t => t.SendeauftragID);
      config.ConfigureTechDatenProperty(true, false);

      // Deleting a send job also deletes all of its positions.
      config.HasOne(t => t.Sendeauftrag)
        .WithMany(t => t.Positionen)
        .HasForeignKey(t => t.SendeauftragID)
        .OnDelete(DeleteBehavior.Cascade);
    }

    #endregion

    #region Telefonjournal

    protected virtual void MapTelefonjournal(EntityTypeBuilder<Telefonjournal> config)
    {
      // The only table in this file that does not add the TechDaten property.
      config.ToTable("Telefonjournal", ValdelorSchemaName, tb => tb.UseSqlOutputClause(false));

      config.HasKey(t => t.ID);
      config.Property(t => t.ID).ValueGeneratedOnAdd();
      // All four participant number and name columns are non-null, so an unknown participant still
      // needs a value.
      config.Property(t => t.TnInternNr).HasMaxLength(50).IsRequired();
      config.Property(t => t.TnExternNr).HasMaxLength(50).IsRequired();
      config.Property(t => t.TnInternName).HasMaxLength(200).IsRequired();
      config.Property(t => t.TnExternName).HasMaxLength(200).IsRequired();
      config.Property(t => t.Leitungsstatus);
      config.Property(t => t.Eingang);
      config.Property(t => t.Ausgang);
      config.Property(t => t.Gelesen);
      config.Property(t => t.KontaktID);
      config.Property(t => t.PersonID);
      config.Property(t => t.MandantID);
      config.ComplexPropertyValueType(t => t.Zeitraum, "Zeitraum", false);

      // Deleting the contact deletes its journal entries.
      config.HasOne(t => t.Kontakt)
        .WithMany(t => t.Telefonjournal)
        .HasForeignKey(t => t.KontaktID)
        .OnDelete(DeleteBehavior.Cascade);
      // On the Mandant side the collection is named TelefonjournalMandant.
      config.HasOne(t => t.Mandant)
        .WithMany(t => t.TelefonjournalMandant)
        .HasForeignKey(t => t.MandantID);
      // Deleting the person also deletes its journal entries, in addition to the cascade from
      // Kontakt.
      config.HasOne(t => t.Person)
        .WithMany(t => t.Telefonjournal)
        .HasForeignKey(t => t.PersonID)
        .OnDelete(DeleteBehavior.Cascade);
    }

    #endregion
  }
}

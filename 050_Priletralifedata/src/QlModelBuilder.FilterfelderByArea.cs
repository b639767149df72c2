/*
 * Maps the filter-field tables to Entity Framework Core by table, key, column and relationships,
 * one protected virtual method per entity type, so a derived builder can replace a single mapping.
 * Every table goes into the schema named by FilterSchemaName and has the SQL OUTPUT clause turned
 * off. Most of the tables link a filter field to one other record, such as a group, contact,
 * membership, resource type, lesson or contract. Tables keyed by the pair of foreign keys hold at
 * most one row per pair. Tables with a generated ID allow several rows for the same pair.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Priletra.life.data;

public partial class QlModelBuilder
{
  /// <summary>
  /// Neubau
  /// </summary>
  protected virtual void MapFilterfelderEintraege(EntityTypeBuilder<Priletra.life.data.EntityClasses.FilterfelderEintraege> config)
  {
    // With the OUTPUT clause off, EF Core reads back generated values such as ID without an OUTPUT
    // clause on INSERT and UPDATE. All tables in this file are mapped the same way.
    config.ToTable("FilterfelderEintraege",
      FilterSchemaName,
      tb => tb.UseSqlOutputClause(false));

    // The surrogate key lets one filter field own any number of entries. The database fills ID on
    // insert, so new entities are added with the default ID.
    config.HasKey(t => t.ID);
    config.Property(t => t.ID)
      .ValueGeneratedOnAdd();

    // Not marked required, so whether the column allows NULL follows the property's CLR type.
    config.Property(t => t.FilterfeldID);
    //Pflichtfeld, kann aber nicht als required gemappt werden, weil das jeweilige parent nach dem children gelöscht wird (CreateById wäre null)
    config.Property(t => t.Eintrag)
      .HasMaxLength(100);

    config.Property(t => t.Reihenfolge);

    //Filterfeldfilter
    config.HasOne(t => t.Filterfeld).WithMany(t => t.Eintraege)
      .HasForeignKey(t => t.FilterfeldID);
  }

  /// <summary>
  /// Neubau
  /// </summary>
  protected virtual void MapFilterfelderGruppen(EntityTypeBuilder<Priletra.life.data.EntityClasses.FilterfelderGruppen> config)
  {
    config.ToTable("FilterfelderGruppen",
      FilterSchemaName,
      tb => tb.UseSqlOutputClause(false));

    // The composite key allows one row per filter field and group. Attaching a second row with the
    // same pair makes the change tracker throw before anything is saved.
    config.HasKey(t => new { t.FilterfeldID, t.GruppeID });
    config.Property(t => t.FilterfeldID);
    config.Property(t => t.GruppeID);
    config.Property(t => t.Eintrag);

    //FilterfeldGruppe
    config.HasOne(t => t.Gruppe).WithMany(t => t.FilterfelderGruppen)
      .HasForeignKey(t => t.GruppeID);

    //FilterfeldGruppeFilter
    config.HasOne(t => t.Filterfeld).WithMany(t => t.FilterfelderGruppen)
      .HasForeignKey(t => t.FilterfeldID);
  }

  /// <summary>
  /// Neubau
  /// </summary>
  protected virtual void MapFilterfelderKontakte(EntityTypeBuilder<Priletra.life.data.EntityClasses.FilterfelderKontakte> config)
  {
    config.ToTable("FilterfelderKontakte",
      FilterSchemaName,
      tb => tb.UseSqlOutputClause(false));

    // One row per filter field and contact. Contact.Filterfelder is the contact's collection of
    // these rows.
    config.HasKey(t => new { t.FilterfeldID, t.KontaktID });
    config.Property(t => t.FilterfeldID);
    config.Property(t => t.KontaktID);
    config.Property(t => t.Eintrag);

    //Filterfeldfilter
    config.HasOne(t => t.Filterfeld).WithMany(t => t.FilterfelderKontakte)
      .HasForeignKey(t => t.FilterfeldID);

    //Kontaktfilter
    config.HasOne(t => t.Kontakt).WithMany(t => t.Filterfelder)
      .HasForeignKey(t => t.KontaktID);
  }

  /// <summary>
  /// Neubau
  /// </summary>
  protected virtual void MapFilterfelderMitgliedschaften(EntityTypeBuilder<Priletra.life.data.EntityClasses.FilterfelderMitgliedschaften> config)
  {
    config.ToTable("FilterfelderMitgliedschaften",
      FilterSchemaName,
      tb => tb.UseSqlOutputClause(false));

    // One row per filter field and membership pair, as in the other link tables.
    config.HasKey(t => new { t.FilterfeldID, t.MitgliedschaftID });
    config.Property(t => t.FilterfeldID);
    config.Property(t => t.MitgliedschaftID);
    config.Property(t => t.Eintrag);

    //Filterfeldfilter
    config.HasOne(t => t.Filterfeld).WithMany(t => t.FilterfelderMitgliedschaften)
      .HasForeignKey(t => t.FilterfeldID);

    //Mitgliedschaftfilter
    config.HasOne(t => t.Mitgliedschaft).WithMany(t => t.FilterfelderMitgliedschaften)
      .HasForeignKey(t => t.MitgliedschaftID);
  }

  /// <summary>
  /// Neubau
  /// </summary>
  protected virtual void MapFilterfelderRessourcenarten(EntityTypeBuilder<Priletra.life.data.EntityClasses.FilterfelderRessourcenarten> config)
  {
    config.ToTable("FilterfelderRessourcenarten",
      FilterSchemaName,
      tb => tb.UseSqlOutputClause(false));

    // The pair (FilterfeldID, RessourcenartID) is the principal key that
    // FilterfelderRessourcenEinträge refers to, so changing this key also changes that mapping.
    config.HasKey(t => new { t.FilterfeldID, t.RessourcenartID });
    config.Property(t => t.FilterfeldID);
    config.Property(t => t.RessourcenartID);
    // Unlike most other Eintrag columns, this one is NOT NULL, so saving a row whose Eintrag is
    // null fails.
    config.Property(t => t.Eintrag).IsRequired();

    //Filterfeldfilter
    config.HasOne(t => t.Filterfeld).WithMany(t => t.Ressourcenarten)
      .HasForeignKey(t => t.FilterfeldID);

    //Ressourcenartfilter
    config.HasOne(t => t.Ressourcenart).WithMany(t => t.Filterfelder)
      .HasForeignKey(t => t.RessourcenartID);
  }

  /// <summary>
  /// Neubau
  /// </summary>
  protected virtual void MapFilterfelderRessourcenEinträge(EntityTypeBuilder<Priletra.life.data.EntityClasses.FilterfelderRessourcenEinträge> config)
  {
    config.ToTable("FilterfelderRessourcenEinträge",
      FilterSchemaName,
      tb => tb.UseSqlOutputClause(false));

    // The key is the resource plus both parts of the FilterfelderRessourcenarten key, which allows
    // one value per resource per resource-type entry. The two-part foreign key below must keep the
    // order FilterfeldID, RessourcenartID to match that principal key.
    config.HasKey(t => new { t.RessourceID, t.RessourcenartEintragFilterfeldID, t.RessourcenartEintragRessourcenartID });
    config.Property(t => t.RessourceID);
    config.Property(t => t.RessourcenartEintragFilterfeldID);
    config.Property(t => t.RessourcenartEintragRessourcenartID);
    config.Property(t => t.Eintrag).IsRequired();

    //RessourcenEintrageFilter
    config.HasOne(t => t.RessourcenartEintrag).WithMany(t => t.Einträge)
      .HasForeignKey(t => new { t.RessourcenartEintragFilterfeldID, t.RessourcenartEintragRessourcenartID });

    //EintragRessourceFilter
    config.HasOne(t => t.Ressource).WithMany(t => t.FilterfelderEinträge)
      .HasForeignKey(t => t.RessourceID);
  }

  /// <summary>
  /// Neubau
  /// </summary>
  protected virtual void MapFilterfelderTn(EntityTypeBuilder<Priletra.life.data.EntityClasses.FilterfelderTn> config)
  {
    config.ToTable("FilterfelderTn",
      FilterSchemaName,
      tb => tb.UseSqlOutputClause(false));

    // A generated ID instead of a composite key, so the same filter field can hold several rows
    // for one person or one participation record.
    config.HasKey(t => t.ID);
    config.Property(t => t.FilterfeldID);
    config.Property(t => t.TeilnahmeverlaufID);
    config.Property(t => t.Eintrag);
    // Besides the Eintrag column, the table has one typed column for each kind of value, along
    // with the links to a person and a participation record.
    config.Property(t => t.PersonID);
    config.Property(t => t.EintragBool);
    // Stored with two decimal places. For example, 12.345 is kept with only two decimals, so
    // reading it back does not give the original value.
    config.Property(t => t.EintragDec).HasColumnType("decimal(18,2)");
    config.Property(t => t.EintragDbl);
    config.Property(t => t.EintragDate);
    // The position of this call among the others does not matter. Fluent calls on the same
    // property combine, whatever their order.
    config.Property(t => t.ID)
      .ValueGeneratedOnAdd();

    //Teilnehmerfilter
    config.HasOne(t => t.Filterfeld).WithMany(t => t.TnEintraege)
      .HasForeignKey(t => t.FilterfeldID);

    //FilterTnFilter
    config.HasOne(t => t.Person).WithMany(t => t.FilterfelderTn)
      .HasForeignKey(t => t.PersonID);

    //TeilnahmeverlaufFilter
    config.HasOne(t => t.Teilnahmeverlauf).WithMany(t => t.FilterfelderTnEintraege)
      .HasForeignKey(t => t.TeilnahmeverlaufID);
  }

  /// <summary>
  /// Neubau
  /// </summary>
  protected virtual void MapFilterfelderUnterrichte(EntityTypeBuilder<Priletra.life.data.EntityClasses.FilterfelderUnterrichte> config)
  {
    config.ToTable("FilterfelderUnterrichte",
      FilterSchemaName,
      tb => tb.UseSqlOutputClause(false));

    // One row per filter field and lesson. Both navigations are named FilterfelderKurse on their
    // principal types.
    config.HasKey(t => new { t.FilterfeldID, t.UnterrichtID });
    config.Property(t => t.FilterfeldID);
    config.Property(t => t.UnterrichtID);
    config.Property(t => t.Eintrag);

    //Filterfeldfilter
    config.HasOne(t => t.Filterfeld).WithMany(t => t.FilterfelderKurse)
      .HasForeignKey(t => t.FilterfeldID);

    //Unterrichtfilter
    config.HasOne(t => t.Unterricht).WithMany(t => t.FilterfelderKurse)
      .HasForeignKey(t => t.UnterrichtID);
  }

  /// <summary>
  /// Neubau
  /// </summary>
  protected virtual void MapFilterfelderVerträge(EntityTypeBuilder<Priletra.life.data.EntityClasses.FilterfelderVerträge> config)
  {
    config.ToTable("FilterfelderVerträge",
      FilterSchemaName,
      tb => tb.UseSqlOutputClause(false));

    // Uses a surrogate key, unlike the other link tables, so one contract can carry several rows
    // for the same filter field.
    config.HasKey(t => t.ID);
    config.Property(t => t.ID)
      .ValueGeneratedOnAdd();
    config.Property(t => t.FilterfeldID);
    //Kann aktuell nicht IsRequired gesetzt werden.
    //Löschen eines Vertrages führt dazu, dass der Fremdschlüssel nachfolgend null gesetzt wird,
    //bevor er in der Datenbank hätte angelegt werden können.
    config.Property(t => t.VertragVersion);
    // Together with VertragVersion, this forms the foreign key to Vertrag. In HasForeignKey, the
    // order contract number, then version, has to match the order of Vertrag's key properties.
    config.Property(t => t.VertragVertragsNr);
    config.Property(t => t.Eintrag);

    //Vertragsmerkmale
    config.HasOne(t => t.Filterfeld).WithMany(t => t.Vertragsmerkmale)
      .HasForeignKey(t => t.FilterfeldID);

    //VertragMerkmal
    config.HasOne(t => t.Vertrag).WithMany(t => t.Merkmale)
      .HasForeignKey(t => new { t.VertragVertragsNr, t.VertragVersion });
  }
}

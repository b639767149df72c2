/*
 * Configures the Entity Framework Core mapping for three entity types, AghAbrechnungenEreignisse,
 * AghAbrechnungenTn and AghBerichte, each onto its own table in the schema named by
 * EmawSchemaName. Each method receives the EntityTypeBuilder for one type and sets, in turn, its
 * table, key, column types and lengths, and then its relationships. The first two types both point
 * to an Abrechnung through AbrechnungID, so they are its event-level and participant-level
 * collections. The methods read only EmawSchemaName, share no other state and do not depend on
 * each other's order. Being protected virtual, any one of them can be replaced in a subclass.
 */
namespace Priletra.life.data;

using System.ComponentModel.DataAnnotations;
using System.Text.Json;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Metadata.Conventions;

using Priletra.life.data.EntityClasses;

using Priletra.life.data.ValueTypeClasses;



public partial class QlModelBuilder
{
    /// <summary>
    /// Turning off the SQL OUTPUT clause makes EF Core read back generated values another way on
    /// save, which SQL Server requires when a table has triggers.
    /// </summary>
    protected virtual void MapAghAbrechnungenEreignisse(EntityTypeBuilder<AghAbrechnungenEreignisse> config)
    {
        // Declare table and schema names
        config.ToTable("AghAbrechnungenEreignisse", EmawSchemaName, tb => tb.UseSqlOutputClause(false));

        // Declare primary key
        config.HasKey(t => t.ID);

        // The database assigns ID on insert, and EF Core copies it into the entity after
        // SaveChanges, so new rows must leave ID at its default value.
        config.Property(t => t.ID).ValueGeneratedOnAdd();
        config.Property(t => t.AbrechnungID);
        config.Property(t => t.EreignisEreignisID);
        // decimal(18,2) keeps 16 digits before the decimal point and 2 after, so the largest
        // storable amount is 9999999999999999.99; the same type is used for every money column in
        // this file.
        config.Property(t => t.SummeFK).HasColumnType("decimal(18,2)");
        config.Property(t => t.SummeMKP).HasColumnType("decimal(18,2)");
        config.Property(t => t.SummeMAE).HasColumnType("decimal(18,2)");
        config.Property(t => t.SummeTNT);
        config.Property(t => t.SummeTnStunden);
        config.Property(t => t.SummeGesamt).HasColumnType("decimal(18,2)");

        // No OnDelete is given for these two relationships, so EF Core's convention picks the
        // delete behaviour from whether each foreign key property is nullable.
        config.HasOne(t => t.Abrechnung).WithMany(t => t.Ereignisse).HasForeignKey(t => t.AbrechnungID);
        config.HasOne(t => t.Ereignis).WithMany(t => t.AghAbrechnungenEreignisse).HasForeignKey(t => t.EreignisEreignisID);
    }

    /// <summary>
    /// Most properties here are declared without any settings, so their column names and types come
    /// from EF Core conventions; listing them only makes the mapping visible in one place.
    /// </summary>
    protected virtual void MapAghAbrechnungenTn(EntityTypeBuilder<AghAbrechnungenTn> config)
    {
        // Declare table and schema names
        config.ToTable("AghAbrechnungenTn", EmawSchemaName, tb => tb.UseSqlOutputClause(false));

        // Declare primary key
        config.HasKey(t => t.ID);


        config.Property(t => t.ID).ValueGeneratedOnAdd();
        config.Property(t => t.AbrechnungID);
        config.Property(t => t.TeilnahmeverlaufID);
        config.Property(t => t.LfdNr);
        // Programm becomes a NOT NULL column of at most 10 characters, so saving a row with a null
        // or longer value fails in the database.
        config.Property(t => t.Programm).HasMaxLength(10).IsRequired();
        config.Property(t => t.TnStundenWöchentlich);
        config.Property(t => t.TnTage);
        config.Property(t => t.MaeProStunde).HasColumnType("decimal(18,2)");
        config.Property(t => t.FahrkostenIndividuell).HasColumnType("decimal(18,2)");
        config.Property(t => t.CoSachID);
        // Each Beanstandung text column allows 128 characters and is paired with a Wert column
        // holding a value of the same kind as the field it refers to, such as decimal(18,2) for
        // the money fields.
        config.Property(t => t.BeanstandungEintritt).HasMaxLength(128);
        config.Property(t => t.BeanstandungAustritt).HasMaxLength(128);
        // The property name says Monatlich but the column is named Wöchentlich; HasColumnName
        // fixes the column name, so renaming the property does not change the database schema.
        config.Property(t => t.BeanstandungTnStundenMonatlich).HasColumnName("BeanstandungTnStundenWöchentlich").HasMaxLength(128);
        config.Property(t => t.BeanstandungTnTage).HasMaxLength(128);
        config.Property(t => t.BeanstandungMaeProStunde).HasMaxLength(128);
        config.Property(t => t.BeanstandungFahrkostenIndividuell).HasMaxLength(128);
        config.Property(t => t.BeanstandungEintrittWert);
        config.Property(t => t.BeanstandungAustrittWert);
        config.Property(t => t.BeanstandungTnStundenMonatlichWert).HasColumnName("BeanstandungTnStundenWöchentlichWert");
        config.Property(t => t.BeanstandungTnTageWert);
        config.Property(t => t.BeanstandungMaeProStundeWert).HasColumnType("decimal(18,2)");
        config.Property(t => t.BeanstandungFahrkostenIndividuellWert).HasColumnType("decimal(18,2)");
        config.Property(t => t.Status);
        config.Property(t => t.TnStundenMonatlich);
        config.Property(t => t.AnerkannteTeilnahmetage);
        config.Property(t => t.Anwesenheitstage);
        config.Property(t => t.FehltageEntschuldigt);
        config.Property(t => t.FehltageUnentschuldigt);
        config.Property(t => t.Praktikumstage);
        config.Property(t => t.Qualifizierungstage);
        config.Property(t => t.Teilnahmetage);
        config.Property(t => t.Urlaubstage);
        config.Property(t => t.BeanstandungAnerkannteTeilnahmetage).HasMaxLength(128);
        config.Property(t => t.BeanstandungAnerkannteTeilnahmetageWert);
        config.Property(t => t.BeanstandungAnwesenheitstage).HasMaxLength(128);
        config.Property(t => t.BeanstandungAnwesenheitstageWert);
        config.Property(t => t.BeanstandungFehltageEntschuldigt).HasMaxLength(128);
        config.Property(t => t.BeanstandungFehltageEntschuldigtWert);
        config.Property(t => t.BeanstandungFehltageUnentschuldigt).HasMaxLength(128);
        config.Property(t => t.BeanstandungFehltageUnentschuldigtWert);
        config.Property(t => t.BeanstandungPraktikumstage).HasMaxLength(128);
        config.Property(t => t.BeanstandungPraktikumstageWert);
        config.Property(t => t.BeanstandungQualifizierungstage).HasMaxLength(128);
        config.Property(t => t.BeanstandungQualifizierungstageWert);
        config.Property(t => t.BeanstandungTeilnahmetage).HasMaxLength(128);
        config.Property(t => t.BeanstandungTeilnahmetageWert);
        config.Property(t => t.BeanstandungUrlaubstage).HasMaxLength(128);
        config.Property(t => t.BeanstandungUrlaubstageWert);
        config.Property(t => t.FahrkostenMonatlich).HasColumnType("decimal(18,2)");
        config.Property(t => t.BeanstandungFahrkostenMonatlich).HasMaxLength(128);
        config.Property(t => t.BeanstandungFahrkostenMonatlichWert).HasColumnType("decimal(18,2)");
        config.Property(t => t.AuszahlungFK).HasColumnType("decimal(18,2)");
        config.Property(t => t.AuszahlungMKP).HasColumnType("decimal(18,2)");
        config.Property(t => t.AuszahlungMAE).HasColumnType("decimal(18,2)");
        // AuszahlungGesamt is stored in a column named just Gesamt, so raw SQL and reports must
        // use that name.
        config.Property(t => t.AuszahlungGesamt).HasColumnName("Gesamt").HasColumnType("decimal(18,2)");
        config.Property(t => t.AuszahlungBestätigtAm);
        config.Property(t => t.AuszahlungTnT);
        config.Property(t => t.AuszahlungTnStunden);
        config.Property(t => t.ZahlungExportDatum);
        config.Property(t => t.ZahlungExportBetrag).HasColumnType("decimal(18,2)");
        config.Property(t => t.VorabAusgezahlt).HasColumnType("decimal(18,2)");
        config.Property(t => t.VorabBemerkung);
        config.Property(t => t.VorabAuszahlungsdatum);
        config.Property(t => t.VerarbeitungTyp);
        config.Property(t => t.VerarbeitungZeit);
        config.Property(t => t.Eigenschaften);

        // Sub entity types
        config.ComplexPropertyValueType(t => t.Teilnahmezeitraum, "Teilnahmezeitraum", false);

        // custom mapping
        config.ConfigureTechDatenProperty(true, false);

        // Each participant row belongs to one Abrechnung (its Teilnehmer collection) and to one
        // Teilnahmeverlauf (its AghAbrechnungen collection).
        config.HasOne(t => t.Abrechnung).WithMany(t => t.Teilnehmer).HasForeignKey(t => t.AbrechnungID);
        config.HasOne(t => t.Teilnahmeverlauf).WithMany(t => t.AghAbrechnungen).HasForeignKey(t => t.TeilnahmeverlaufID);
    }
    /// <summary>
    /// Anforderung, Bericht and Erledigung are each mapped through ComplexPropertyValueType under
    /// their own name prefix.
    /// </summary>
    protected virtual void MapAghBerichte(EntityTypeBuilder<AghBerichte> config)
    {
        // Declare table and schema names
        config.ToTable("AghBerichte", EmawSchemaName, tb => tb.UseSqlOutputClause(false));

        // Declare primary key
        config.HasKey(t => t.ID);

        config.Property(t => t.ID).ValueGeneratedOnAdd();
        config.Property(t => t.AuftragID);
        config.Property(t => t.Berichttyp);
        config.Property(t => t.TerminBis);
        config.Property(t => t.Erledigungsdatum);
        config.Property(t => t.FormularID);
        config.Property(t => t.Eigenschaften);

        // Sub entity types
        config.ComplexPropertyValueType(t => t.Anforderung, "Anforderung", false);
        config.ComplexPropertyValueType(t => t.Bericht, "Bericht", false);
        config.ComplexPropertyValueType(t => t.Erledigung, "Erledigung", false);

        // custom mapping
        config.ConfigureTechDatenProperty(true, false);

        // With Cascade, deleting an Auftrag or a Formular also deletes every AghBerichte row that
        // references it.
        config.HasOne(t => t.Auftrag).WithMany(t => t.AghBerichte).HasForeignKey(t => t.AuftragID).OnDelete(DeleteBehavior.Cascade);
        config.HasOne(t => t.Formular).WithMany(t => t.AghBerichte).HasForeignKey(t => t.FormularID).OnDelete(DeleteBehavior.Cascade);
    }
}

/*
 * Maps entity classes to database tables with the Entity Framework Core fluent API, one protected
 * virtual method per entity, so a derived builder can replace a single mapping. Each method puts
 * its entity in a table of the same name under the schema held in QbaseSchemaName. It then sets
 * the key, column lengths and required flags, and links navigation properties through foreign
 * keys. The methods reference one another's entities: Ausschreibungen are parents of
 * AusschreibungenVergabearten, Betriebe are parents of Ausbildungsberufe and Tätigkeiten, Branchen
 * group Betriebe, and Beziehungsarten classify Beziehungen.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

#nullable disable

namespace Priletra.life.data
{
    public partial class QlModelBuilder
    {
        #region Entity Configuration Methods

        protected virtual void MapAusschreibungen(EntityTypeBuilder<Ausschreibungen> config)
        {
            // Turning off the SQL Server OUTPUT clause makes EF Core read back generated values on
            // save by another statement form. Every table in this file gets the same setting.
            config.ToTable("Ausschreibungen", QbaseSchemaName, tb => tb.UseSqlOutputClause(false));
            config.HasKey(t => t.ID);
            // The database assigns the key on insert, so new entities are saved with a default ID
            // and receive the generated value afterwards.
            config.Property<int>(t => t.ID).ValueGeneratedOnAdd();
            config.Property(t => t.MandantenID);
            // IsRequired(true) makes the column NOT NULL, so saving an Ausschreibung without a
            // Leistungstitel fails in the database.
            config.Property(t => t.Leistungstitel).IsRequired(true);
            config.Property(t => t.GesetzlicheGrundlage);
            config.Property(t => t.Leistungsbeschreibung);
            config.Property(t => t.Veroeffentlichungsdatum);
            config.Property(t => t.EndeAngebotsfrist);
            config.Property(t => t.GeplanterZuschlagstermin);
            config.Property(t => t.TypID);
            // With HasMaxLength(255), a 256-character Anzeigename is rejected by SQL Server when
            // changes are saved.
            config.Property(t => t.Anzeigename).HasMaxLength(255).IsRequired(true);
            config.ComplexPropertyValueType(t => t.Controlling, "Controlling");
            config.ConfigureTechDatenProperty(true);
            // Each Ausschreibung has one Typ and one Mandant, and the inverse collections let a
            // Typ or Mandant list all of its Ausschreibungen.
            config.HasOne(t => t.Typ).WithMany(t => t.Ausschreibungen).HasForeignKey(t => t.TypID);
            config.HasOne(t => t.Mandant).WithMany(t => t.Ausschreibungen).HasForeignKey(t => t.MandantenID);
        }

        protected virtual void MapAusschreibungenVergabearten(EntityTypeBuilder<AusschreibungenVergabearten> config)
        {
            config.ToTable("AusschreibungenVergabearten", QbaseSchemaName, tb => tb.UseSqlOutputClause(false));
            config.HasKey(t => t.ID);
            config.Property<int>(t => t.ID).ValueGeneratedOnAdd();
            config.Property(t => t.Bezeichnung).HasMaxLength(50).IsRequired(true);
            config.Property(t => t.AusschreibungenID);
            // The inverse collection on Ausschreibungen is named Vergabeart, so one Ausschreibung
            // can hold several of these rows, each pointing back through AusschreibungenID.
            config.HasOne(t => t.Ausschreibungen).WithMany(t => t.Vergabeart).HasForeignKey(t => t.AusschreibungenID);
        }

        protected virtual void MapBetriebe(EntityTypeBuilder<Betriebe> config)
        {
            config.ToTable("Betriebe", QbaseSchemaName, tb => tb.UseSqlOutputClause(false));
            config.HasKey(t => t.ID);
            // Unlike the other keys here, ID is not marked as generated, because the one-to-one
            // mapping below also uses it as the foreign key to Kontakt.
            config.Property(t => t.ID);
            config.Property(t => t.RankingWert);
            config.Property(t => t.BerufsfeldPrimaer);
            config.Property(t => t.BerufsfeldSekundaer);
            config.Property(t => t.IstPraktikumsbetrieb);
            config.Property(t => t.IstAusbildungsbetrieb);
            config.Property(t => t.ZustaendigerMitarbeiter);
            config.Property(t => t.KontaktNurZustaendigerMitarbeiter);
            config.Property(t => t.BrancheID);
            config.Property(t => t.Wz2008Code).HasMaxLength(10);
            config.HasOne(t => t.Branche).WithMany(t => t.Betriebe).HasForeignKey(t => t.BrancheID);
            // The generic HasForeignKey<Betriebe> makes Betriebe the dependent side, so a
            // Betrieb's ID must equal the key of an existing Kontakt. As a result, each Kontakt
            // has at most one Betrieb.
            config.HasOne(t => t.Kontakt).WithOne(p => p.Betrieb).HasForeignKey<Betriebe>(t => t.ID);
        }

        protected virtual void MapBetriebeAusbildungsberufe(EntityTypeBuilder<BetriebeAusbildungsberufe> config)
        {
            config.ToTable("BetriebeAusbildungsberufe", QbaseSchemaName, tb => tb.UseSqlOutputClause(false));
            config.HasKey(t => t.ID);
            config.Property<int>(t => t.ID).ValueGeneratedOnAdd();
            config.Property(t => t.Berufsbezeichnung).HasMaxLength(255).IsRequired(true);
            // DKZ allows up to 20 characters and is optional, because no IsRequired call follows.
            config.Property(t => t.DKZ).HasMaxLength(20);
            config.Property(t => t.MinSchulabschluss);
            config.Property(t => t.MinAlter);
            config.Property(t => t.Fuehrerscheinklassen).HasMaxLength(50);
            config.Property(t => t.Bemerkungen);
            config.Property(t => t.BetriebID);
            // Deleting or reassigning a Betrieb affects these rows through BetriebID, the key the
            // Betrieb's Ausbildungsberufe collection is built from.
            config.HasOne(t => t.Betrieb).WithMany(t => t.Ausbildungsberufe).HasForeignKey(t => t.BetriebID);
        }

        protected virtual void MapBetriebeTätigkeiten(EntityTypeBuilder<BetriebeTätigkeiten> config)
        {
            config.ToTable("BetriebeTätigkeiten", QbaseSchemaName, tb => tb.UseSqlOutputClause(false));
            config.HasKey(t => t.ID);
            config.Property<int>(t => t.ID).ValueGeneratedOnAdd();
            config.Property(t => t.BetriebID);
            config.Property(t => t.Tätigkeit).HasMaxLength(200).IsRequired(true);
            config.Property(t => t.Bemerkungen);
            config.Property(t => t.MinAlter);
            config.Property(t => t.DKZ).HasMaxLength(20);
            config.Property(t => t.MinSchulabschluss);
            config.Property(t => t.Führerscheinklassen).HasMaxLength(50);
            config.ConfigureTechDatenProperty(true);
            // Same parent link as BetriebeAusbildungsberufe, exposed on Betriebe as the
            // Tätigkeiten collection.
            config.HasOne(t => t.Betrieb).WithMany(t => t.Tätigkeiten).HasForeignKey(t => t.BetriebID);
        }

        protected virtual void MapBeziehungen(EntityTypeBuilder<Beziehungen> config)
        {
            config.ToTable("Beziehungen", QbaseSchemaName, tb => tb.UseSqlOutputClause(false));
            config.HasKey(t => t.ID);
            config.Property(t => t.BeziehungsartID);
            config.Property<int>(t => t.ID).ValueGeneratedOnAdd();
            config.Property(t => t.Person1ID);
            config.Property(t => t.Person2ID);
            config.Property(t => t.Firma1ID);
            config.Property(t => t.Firma2ID);
            config.Property(t => t.FallID);
            config.Property(t => t.Bemerkungen);
            // Each of these links needs its own inverse collection. EF Core cannot pair two
            // foreign keys to the same entity, such as Person1ID and Person2ID, with one
            // navigation.
            config.HasOne(t => t.Beziehungsart).WithMany(t => t.Beziehungen).HasForeignKey(t => t.BeziehungsartID);
            config.HasOne(t => t.Fall).WithMany(t => t.PersonenBeziehungen).HasForeignKey(t => t.FallID);
            config.HasOne(t => t.Firma1).WithMany(t => t.FirmenBeziehungen1).HasForeignKey(t => t.Firma1ID);
            config.HasOne(t => t.Firma2).WithMany(t => t.FirmenBeziehungen2).HasForeignKey(t => t.Firma2ID);
            // A Person appears in PersonenBeziehungen1 when it is on the first side of a Beziehung
            // and in PersonenBeziehungen2 when it is on the second, so finding all of a person's
            // Beziehungen means reading both collections.
            config.HasOne(t => t.Person1).WithMany(t => t.PersonenBeziehungen1).HasForeignKey(t => t.Person1ID);
            config.HasOne(t => t.Person2).WithMany(t => t.PersonenBeziehungen2).HasForeignKey(t => t.Person2ID);
        }

        protected virtual void MapBeziehungsarten(EntityTypeBuilder<Beziehungsarten> config)
        {
            config.ToTable("Beziehungsarten", QbaseSchemaName, tb => tb.UseSqlOutputClause(false));
            config.HasKey(t => t.ID);
            config.Property<int>(t => t.ID).ValueGeneratedOnAdd();
            // The property name differs from the column. Renaming Bezeichnung1Männlich in code
            // leaves the column Bezeichnung1 unchanged, and renaming the column requires changing
            // this string.
            config.Property(t => t.Bezeichnung1Männlich).HasColumnName("Bezeichnung1").HasMaxLength(200).IsRequired(true);
            config.Property(t => t.Bezeichnung2Männlich).HasColumnName("Bezeichnung2").HasMaxLength(200).IsRequired(true);
            config.Property(t => t.InternArt);
            config.Property(t => t.Name).HasMaxLength(200).IsRequired(true);
            // The female variants have no HasColumnName, so their columns keep the property names,
            // and they may be null.
            config.Property(t => t.Bezeichnung1Weiblich).HasMaxLength(200);
            config.Property(t => t.Bezeichnung2Weiblich).HasMaxLength(200);
            config.ConfigureTechDatenProperty(true);
        }

        protected virtual void MapBranchen(EntityTypeBuilder<Branchen> config)
        {
            config.ToTable("Branchen", QbaseSchemaName, tb => tb.UseSqlOutputClause(false));
            config.HasKey(t => t.ID);
            config.Property<int>(t => t.ID).ValueGeneratedOnAdd();
            // CodeNr is required and limited to 10 characters, while IsicCode shares that limit
            // but may be left empty.
            config.Property(t => t.CodeNr).HasMaxLength(10).IsRequired(true);
            config.Property(t => t.Bezeichnung).HasMaxLength(500).IsRequired(true);
            config.Property(t => t.IsicCode).HasMaxLength(10);
            // Unlike the Controlling call above, this call passes an extra false argument.
            config.ComplexPropertyValueType(t => t.Gültigkeitszeitraum, "Gültigkeitszeitraum", false);
        }

        #endregion
    }
}

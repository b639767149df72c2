/*
 * Maps the participant emaw records, the participant profile and the profile's four child lists
 * onto EF Core tables, all in the schema named by EmawSchemaName. Each protected virtual Map
 * method gets the EntityTypeBuilder for one entity and sets its table, key, column limits and
 * relationships, so a subclass can replace a single mapping. The methods share no state beyond
 * EmawSchemaName and the extension helpers ComplexPropertyValueType and
 * ConfigureTechDatenProperty. Teilnehmerprofil is keyed by its Teilnahmeverlauf's ID, and the
 * child tables point back to that same key through TeilnehmerprofilTeilnahmeverlaufID.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data {
    public partial class QlModelBuilder {

        #region TeilnehmerEmawDaten
        /// <summary>
        /// Configures a flat record whose grouped values are stored as complex properties in the
        /// same row, linked to a Verfahrenszweig and a Registrierung.
        /// </summary>
        protected virtual void MapTeilnehmerEmawDaten(EntityTypeBuilder<TeilnehmerEmawDaten> config) {
            // UseSqlOutputClause(false) makes the SQL Server provider read back generated values
            // without an OUTPUT clause, which SQL Server rejects on tables with enabled triggers;
            // every table in this file sets it the same way.
            config.ToTable("TeilnehmerEmawDaten", EmawSchemaName, tb => tb.UseSqlOutputClause(false));

            // Primary Key
            config.HasKey(t => t.ID);

            // Properties
            config.Property(t => t.ID)
                .ValueGeneratedOnAdd();

            // Only registered here so it can serve as the foreign key below; whether it is
            // nullable follows its CLR type.
            config.Property(t => t.RegistrierungID);

            // Required and at most 2 characters because it is the foreign key to Verfahrenszweig
            // and must match that entity's key values.
            config.Property(t => t.VerfahrenszweigNummer)
                .HasMaxLength(2).IsRequired();

            config.Property(t => t.ApName)
                .HasMaxLength(64);

            config.Property(t => t.ApAnrede)
                .HasMaxLength(32);

            config.Property(t => t.ApTelefon)
                .HasMaxLength(32);

            config.Property(t => t.ApEMail)
                .HasMaxLength(64);

            // With no HasMaxLength, the column width is left to the provider's default for the
            // property's type, unlike BemerkungCoSach which is capped at 1024.
            config.Property(t => t.Bemerkungen);

            config.Property(t => t.BemerkungCoSach)
                .HasMaxLength(1024);

            config.Property(t => t.Eigenschaften);

            // Complex PropertyTypes
            config.ComplexPropertyValueType(t => t.Kundendaten, "Kundendaten");
            // Each value type is flattened into columns of this table under the given name;
            // Kundendaten, Traeger and Massnahme use the helper's default for its third parameter,
            // while every call after them passes false.
            config.ComplexPropertyValueType(t => t.Traeger, "Traeger");
            config.ComplexPropertyValueType(t => t.Massnahme, "Massnahme");
            config.ComplexPropertyValueType(t => t.AbsageAA, "AbsageAA", false);
            config.ComplexPropertyValueType(t => t.AbsageTräger, "AbsageTräger", false);
            config.ComplexPropertyValueType(t => t.Anmeldung, "Anmeldung", false);
            config.ComplexPropertyValueType(t => t.AnmeldungKontakt, "AnmeldungKontakt", false);
            config.ComplexPropertyValueType(t => t.AsaPhase1Ende, "AsaPhase1Ende", false);
            config.ComplexPropertyValueType(t => t.Austritt, "Austritt", false);
            config.ComplexPropertyValueType(t => t.AustrittAblehnung, "AustrittAblehnung", false);
            config.ComplexPropertyValueType(t => t.AustrittBestätigung, "AustrittBestätigung", false);
            config.ComplexPropertyValueType(t => t.AustrittVorzeitigAA, "AustrittVorzeitigAA", false);
            config.ComplexPropertyValueType(t => t.AustrittVorzeitigTräger, "AustrittVorzeitigTräger", false);
            config.ComplexPropertyValueType(t => t.Eintritt, "Eintritt", false);
            config.ComplexPropertyValueType(t => t.FragebogenEsf, "FragebogenEsf", false);
            config.ComplexPropertyValueType(t => t.LöschungAusEmaw, "LöschungAusEmaw", false);
            config.ComplexPropertyValueType(t => t.NichtantrittAblehnung, "NichtantrittAblehnung", false);
            config.ComplexPropertyValueType(t => t.NichtantrittBestätigung, "NichtantrittBestätigung", false);
            config.ComplexPropertyValueType(t => t.NichtantrittTräger, "NichtantrittTräger", false);
            config.ComplexPropertyValueType(t => t.RueckmeldungKontakt, "RueckmeldungKontakt", false);
            config.ComplexPropertyValueType(t => t.ZusageAA, "ZusageAA", false);
            config.ComplexPropertyValueType(t => t.ZusageTräger, "ZusageTräger", false);

            // Relationships
            config.HasOne(t => t.Verfahrenszweig)
                .WithMany(t => t.TeilnehmerEmawDaten)
                .HasForeignKey(t => t.VerfahrenszweigNummer);

            // Many emaw records can belong to one registration, reachable from it through
            // EmawDaten.
            config.HasOne(t => t.Registrierung)
                .WithMany(t => t.EmawDaten)
                .HasForeignKey(t => t.RegistrierungID);
        }
        #endregion

        #region Teilnehmerprofil
        /// <summary>
        /// Configures the profile row that belongs to exactly one Teilnahmeverlauf and whose key is
        /// that Teilnahmeverlauf's ID.
        /// </summary>
        protected virtual void MapTeilnehmerprofil(EntityTypeBuilder<Teilnehmerprofil> config) {
            config.ToTable("Teilnehmerprofil", EmawSchemaName, tb => tb.UseSqlOutputClause(false));

            // Primary Key
            config.HasKey(t => t.TeilnahmeverlaufID);

            // Properties
            config.Property(t => t.TeilnahmeverlaufID);

            // This and the following plain properties take their column type and nullability from
            // the CLR types alone.
            config.Property(t => t.NachfrageTyp);

            config.Property(t => t.Entfernung);

            // The only length-limited column of the profile, capped at 100 characters.
            config.Property(t => t.Bildungsabschluss)
                .HasMaxLength(100);

            config.Property(t => t.Fuehrerschein);

            config.Property(t => t.Fahrzeug);

            config.Property(t => t.Eintrittstermin);

            config.Property(t => t.EveLiegtVor);

            config.Property(t => t.EveBelehrung);

            config.Property(t => t.EveBelehrungDatum);

            config.Property(t => t.AnBAGesendet);

            config.Property(t => t.DokumentID);

            config.Property(t => t.Eigenschaften);

            // Adds the shared technical-data columns through the extension helper with the flags
            // true and false.
            config.ConfigureTechDatenProperty(true, false);

            // Relationships
            config.HasOne(t => t.Dokument)
                .WithMany(t => t.Teilnehmerprofil)
                .HasForeignKey(t => t.DokumentID);

            // HasForeignKey<Teilnehmerprofil> names the dependent side, which EF Core cannot infer
            // for a one-to-one link; since the key itself is the foreign key, each
            // Teilnahmeverlauf has at most one profile and the profile's ID is not generated but
            // copied from the parent.
            config.HasOne(t => t.Teilnahmeverlauf)
                .WithOne(t => t.Teilnehmerprofil)
                .HasForeignKey<Teilnehmerprofil>(t => t.TeilnahmeverlaufID);
        }
        #endregion

        #region TeilnehmerprofilBerufsorte
        /// <summary>
        /// Each row is one postal-code/place pair attached to a profile; its own ID is generated on
        /// insert.
        /// </summary>
        protected virtual void MapTeilnehmerprofilBerufsorte(EntityTypeBuilder<TeilnehmerprofilBerufsorte> config) {
            config.ToTable("TeilnehmerprofilBerufsorte", EmawSchemaName, tb => tb.UseSqlOutputClause(false));

            // Primary Key
            config.HasKey(t => t.ID);

            // Properties
            config.Property(t => t.ID)
                .ValueGeneratedOnAdd();

            config.Property(t => t.PLZ)
                .HasMaxLength(10).IsRequired();

            config.Property(t => t.Ort)
                .HasMaxLength(64).IsRequired();

            // Foreign key to the profile's TeilnahmeverlaufID, so a profile can own any number of
            // places.
            config.Property(t => t.TeilnehmerprofilTeilnahmeverlaufID);

            // Relationships
            config.HasOne(t => t.Teilnehmerprofil)
                .WithMany(t => t.Berufsorte)
                .HasForeignKey(t => t.TeilnehmerprofilTeilnahmeverlaufID);
        }
        #endregion

        #region TeilnehmerprofilBerufswuensche
        /// <summary>
        /// Each row stores one desired occupation name of a profile, at most 64 characters and
        /// required.
        /// </summary>
        protected virtual void MapTeilnehmerprofilBerufswuensche(EntityTypeBuilder<TeilnehmerprofilBerufswuensche> config) {
            config.ToTable("TeilnehmerprofilBerufswuensche", EmawSchemaName, tb => tb.UseSqlOutputClause(false));

            // Primary Key
            config.HasKey(t => t.ID);

            // Properties
            config.Property(t => t.ID)
                .ValueGeneratedOnAdd();

            config.Property(t => t.TeilnehmerprofilTeilnahmeverlaufID);

            config.Property(t => t.Bezeichnung)
                .HasMaxLength(64).IsRequired();

            // Relationships
            config.HasOne(t => t.Teilnehmerprofil)
                .WithMany(t => t.Berufswuensche)
                .HasForeignKey(t => t.TeilnehmerprofilTeilnahmeverlaufID);
        }
        #endregion

        #region TeilnehmerprofilEigenschaften
        /// <summary>
        /// These rows fill the profile's Softskills collection, so the navigation name differs from
        /// the entity name.
        /// </summary>
        protected virtual void MapTeilnehmerprofilEigenschaften(EntityTypeBuilder<TeilnehmerprofilEigenschaften> config) {
            config.ToTable("TeilnehmerprofilEigenschaften", EmawSchemaName, tb => tb.UseSqlOutputClause(false));

            // Primary Key
            config.HasKey(t => t.ID);

            // Properties
            config.Property(t => t.ID)
                .ValueGeneratedOnAdd();

            config.Property(t => t.TeilnehmerprofilTeilnahmeverlaufID);

            // Gruppe has no length or required setting, so its mapping follows its CLR type.
            config.Property(t => t.Gruppe);

            config.Property(t => t.Teilkompetenz)
                .HasMaxLength(100).IsRequired();

            // Relationships
            config.HasOne(t => t.Teilnehmerprofil)
                .WithMany(t => t.Softskills)
                .HasForeignKey(t => t.TeilnehmerprofilTeilnahmeverlaufID);
        }
        #endregion

        #region TeilnehmerprofilKenntnisse
        /// <summary>
        /// These rows fill the profile's Hardskills collection, each pairing a knowledge name with
        /// its level.
        /// </summary>
        protected virtual void MapTeilnehmerprofilKenntnisse(EntityTypeBuilder<TeilnehmerprofilKenntnisse> config) {
            config.ToTable("TeilnehmerprofilKenntnisse", EmawSchemaName, tb => tb.UseSqlOutputClause(false));

            // Primary Key
            config.HasKey(t => t.ID);

            // Properties
            config.Property(t => t.ID)
                .ValueGeneratedOnAdd();

            config.Property(t => t.TeilnehmerprofilTeilnahmeverlaufID);

            config.Property(t => t.Bezeichnung)
                .HasMaxLength(64).IsRequired();

            // Auspraegung is required and capped at 50 characters, shorter than the 64 allowed for
            // Bezeichnung.
            config.Property(t => t.Auspraegung)
                .HasMaxLength(50).IsRequired();

            // Relationships
            config.HasOne(t => t.Teilnehmerprofil)
                .WithMany(t => t.Hardskills)
                .HasForeignKey(t => t.TeilnehmerprofilTeilnahmeverlaufID);
        }
        #endregion
    }
}

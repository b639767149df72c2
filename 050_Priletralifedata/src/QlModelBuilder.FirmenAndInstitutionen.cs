/*
 * Maps a group of entity classes onto SQL Server tables in the schema held by QbaseSchemaName,
 * using the EF Core fluent API. Each protected virtual method receives the EntityTypeBuilder for
 * one entity and sets its table, key, column lengths, required columns and foreign-key
 * relationships, so a derived builder can override any single mapping. Every table turns off the
 * SQL OUTPUT clause. Value-type members and the shared technical columns go through the helpers
 * ComplexPropertyValueType and ConfigureTechDatenProperty rather than through per-column calls
 * here.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
namespace Priletra.life.data
{
    public partial class QlModelBuilder
    {
        protected virtual void MapFälle(EntityTypeBuilder<Fälle> config)
        {
            // This method declares no HasKey; the table builder's Property call only adds
            // table-specific configuration for the ID column, so the key must be defined elsewhere
            // in the model, for example on a base type that Fälle shares a key with.
            config.ToTable("Fälle", QbaseSchemaName,
                tb =>
                {
                    // Without the OUTPUT clause, the SQL Server provider reads back generated
                    // values by other means. This is what allows inserts and updates on tables
                    // that have triggers, which reject a plain OUTPUT clause.
                    tb.UseSqlOutputClause(false);
                    tb.Property(t => t.ID);
                });
            // Becomes a NOT NULL column of at most 200 characters, so a longer value is refused by
            // the database on save, not by EF Core.
            config.Property(t => t.Fallbezeichnung)
                .HasMaxLength(200)
                .IsRequired();
            config.Property(t => t.MandantID);
            // MandantID is the foreign key, and Mandant.Fälle is the inverse collection, so both
            // navigations describe one relationship.
            config.HasOne(t => t.Mandant)
                .WithMany(t => t.Fälle)
                .HasForeignKey(t => t.MandantID);                
        }    
        
        protected virtual void MapFeiertage(EntityTypeBuilder<Feiertage> config)
        {
            config.ToTable("Feiertage", QbaseSchemaName,
                tb =>
                {
                    tb.UseSqlOutputClause(false);
                });

            // ValueGeneratedOnAdd leaves ID to the database on insert, so new Feiertage objects
            // are saved without setting it and receive the generated key afterwards.
            config.HasKey(t => t.ID);
            config.Property(t => t.ID)
                .ValueGeneratedOnAdd();
            config.Property(t => t.LandID);
            config.Property(t => t.Bezeichnung)
                .HasMaxLength(100)
                .IsRequired();
            config.Property(t => t.Tag);
            config.Property(t => t.Gültigkeit);
            config.Property(t => t.AwAutomatik);
            config.Property(t => t.MandantID);
            // The two flags select which technical columns are added. Geräte and
            // FeiertageBundesländer pass the same flags, while FirmenBase passes true for both.
            config.ConfigureTechDatenProperty(true, false);

            // A holiday belongs to one Land and also to one Mandant, each through its own key
            // column.
            config.HasOne(t => t.Land)
                .WithMany(t => t.Feiertage)
                .HasForeignKey(t => t.LandID);
            config.HasOne(t => t.Mandant)
                .WithMany(t => t.Feiertage)
                .HasForeignKey(t => t.MandantID);                
        }        
        
        /// <summary>
        /// Acts as a join entity between Feiertage and Bundesländer with its own surrogate ID and a
        /// remark column. This lets one holiday be linked to many Bundesländer, and one Bundesland
        /// to many holidays.
        /// </summary>
        protected virtual void MapFeiertageBundesländer(EntityTypeBuilder<FeiertageBundesländer> config)
        {
            config.ToTable("FeiertageBundesländer", QbaseSchemaName,
                tb =>
                {
                    tb.UseSqlOutputClause(false);
                });
            config.HasKey(t => t.ID);
            config.Property(t => t.ID)
                .ValueGeneratedOnAdd();
            config.Property(t => t.FeiertagID);
            config.Property(t => t.BundeslandID);
            config.Property(t => t.Bemerkungen);
            config.ConfigureTechDatenProperty(true, false);

            config.HasOne(t => t.Bundesland)
                .WithMany(t => t.Feiertage)
                .HasForeignKey(t => t.BundeslandID);
            config.HasOne(t => t.Feiertag)
                .WithMany(t => t.Bundesländer)
                .HasForeignKey(t => t.FeiertagID);                
        }    
        
        protected virtual void MapFirmenAbteilungen(EntityTypeBuilder<FirmenAbteilungen> config)
        {
            config.ToTable("FirmenAbteilungen", QbaseSchemaName,
                tb =>
                {
                    tb.UseSqlOutputClause(false);
                });
            config.HasKey(t => t.ID);
            config.Property(t => t.ID)
                .ValueGeneratedOnAdd();
            config.Property(t => t.FirmaID);
            config.Property(t => t.Bezeichnung)
                .HasMaxLength(200)
                .IsRequired();
            config.Property(t => t.IstAbteilung);
            config.Property(t => t.IstPosition);
            // These two IDs are mapped only as plain columns with no relationship configured here,
            // so EF Core does not load or check the superior department or person through them.
            config.Property(t => t.VorgesetzteAbteilungID);
            config.Property(t => t.VorgesetztePersonID);

            config.HasOne(t => t.Firma)
                .WithMany(t => t.Abteilungen)
                .HasForeignKey(t => t.FirmaID);                
        }    
        
        protected virtual void MapFirmenAdressen(EntityTypeBuilder<FirmenAdressen> config)
        {
            config.ToTable("FirmenAdressen", QbaseSchemaName,
                tb =>
                {
                    tb.UseSqlOutputClause(false);
                    tb.Property(t => t.ID);
                });
            config.Property(t => t.FirmaId);
            // Passing false here and true in MapFirmenBase sets the same value-type members up
            // differently for the two entities.
            config.ComplexPropertyValueType(t => t.Firmenname, "Firmenname", false);
            config.ComplexPropertyValueType(t => t.Name, "Name", false);
            config.HasOne(t => t.Firma)
                .WithMany(t => t.Adressen)
                .HasForeignKey(t => t.FirmaId);                
        }    
        
        /// <summary>
        /// This is the only mapping in this group that both declares its key and calls the two
        /// helpers, making FirmenBase a standalone table with its own generated ID.
        /// </summary>
        protected virtual void MapFirmenBase(EntityTypeBuilder<FirmenBase> config)
        {
            config.ToTable("FirmenBase", QbaseSchemaName,
                tb =>
                {
                    tb.UseSqlOutputClause(false);
                });
            config.HasKey(t => t.ID);
            config.Property(t => t.ID)
                .ValueGeneratedOnAdd();
            // A display name is mandatory and may hold up to 500 characters, which is wider than
            // the 200 used for Bezeichnung elsewhere.
            config.Property(t => t.Anzeigename)
                .HasMaxLength(500)
                .IsRequired();
            config.Property(t => t.Bemerkungen);
            config.Property(t => t.Gesellschaftsform);
            config.Property(t => t.BildungOrganisationsform);
            config.Property(t => t.Eigenschaften);
            config.ComplexPropertyValueType(t => t.Firmenname, "Firmenname", true);
            config.ComplexPropertyValueType(t => t.Name, "Name", true);
            config.ConfigureTechDatenProperty(true, true);
        }    
        
        /// <summary>
        /// Like Fälle, this declares only table-specific ID configuration and no key. The remaining
        /// calls list ordinary columns, several with length limits.
        /// </summary>
        protected virtual void MapMandanten(EntityTypeBuilder<Mandanten> config)
        {
            config.ToTable("Mandanten", QbaseSchemaName,
                tb =>
                {
                    tb.UseSqlOutputClause(false);
                    tb.Property(t => t.ID);
                });
            config.Property(t => t.SeltaniaKundenNr);
            config.Property(t => t.SeltaniaDBNr);
            config.Property(t => t.IstBg);
            config.Property(t => t.IstInterneBg);
            config.Property(t => t.Geschäftszweck)
                .HasMaxLength(200);
            config.Property(t => t.Gründungsdatum);
            config.Property(t => t.Registergericht)
                .HasMaxLength(200);
            config.Property(t => t.Registernummer)
                .HasMaxLength(50);
            config.Property(t => t.Freistellungsbescheid);
            // Limited to 11 characters, so a stored value such as "unbefristet" (11 characters)
            // fits exactly, and a 12-character value fails on save.
            config.Property(t => t.FreistellungGültigkeitsart)
                .HasMaxLength(11);
            config.Property(t => t.FreistellungsbescheidDatum);
            config.ComplexPropertyValueType(t => t.Freistellungszeitraum, "Freistellungszeitraum", false);
        }    
        
        protected virtual void MapGeräte(EntityTypeBuilder<Geräte> config)
        {
            config.ToTable("Geräte", QbaseSchemaName,
                tb =>
                {
                    tb.UseSqlOutputClause(false);
                });
            config.HasKey(t => t.ID);
            config.Property(t => t.ID)
                .ValueGeneratedOnAdd();
            config.Property(t => t.MandantenID);
            // IsRequired without HasMaxLength maps to an unbounded NOT NULL string column on SQL
            // Server, nvarchar(max).
            config.Property(t => t.Bezeichnung)
                .IsRequired();
            config.Property(t => t.Beschreibung);
            config.Property(t => t.RaumID);
            config.Property(t => t.Seriennummer)
                .IsRequired();
            // Called with only two arguments, so the helper's default is used for the remaining
            // parameter.
            config.ComplexPropertyValueType(t => t.Controlling, "Controlling");
            config.ConfigureTechDatenProperty(true, false);

            // The foreign key property is named MandantenID, and the inverse collection on
            // Mandanten is Geraete. These names must match the entity classes exactly for the
            // relationship to bind.
            config.HasOne(t => t.Mandant)
                .WithMany(t => t.Geraete)
                .HasForeignKey(t => t.MandantenID);                
        }        
        
        protected virtual void MapInstitutionsarten(EntityTypeBuilder<Institutionsarten> config)
        {
            config.ToTable("Institutionsarten", QbaseSchemaName,
                tb =>
                {
                    tb.UseSqlOutputClause(false);
                });
            config.HasKey(t => t.ID);
            config.Property(t => t.ID)
                .ValueGeneratedOnAdd();
            config.Property(t => t.Bezeichnung)
                .HasMaxLength(100)
                .IsRequired();
        }    
        
        /// <summary>
        /// The key comes from the type's model rather than from this method, and Nummer is capped
        /// at 20 characters.
        /// </summary>
        protected virtual void MapInstitutionen(EntityTypeBuilder<Institutionen> config)
        {
            config.ToTable("Institutionen", QbaseSchemaName,
                tb =>
                {
                    tb.UseSqlOutputClause(false);
                    tb.Property(t => t.ID);
                });
            config.Property(t => t.InsitutionsartID);
            config.Property(t => t.Nummer)
                .HasMaxLength(20);
            // Links each institution to its kind through InsitutionsartID.
            // Institutionsarten.Institutionen collects the inverse side.
            config.HasOne(t => t.Insitutionsart)
                .WithMany(t => t.Institutionen)
                .HasForeignKey(t => t.InsitutionsartID);                
        }

        protected virtual void MapInstitutionenAnsprechpartner(EntityTypeBuilder<InstitutionenAnsprechpartner> config)
        {
            config.ToTable("InstitutionenAnsprechpartner", QbaseSchemaName,
                tb =>
                {
                    tb.UseSqlOutputClause(false);
                    tb.Property(t => t.ID);
                });
            config.Property(t => t.InstitutionenID);
            // The navigation is named Institutionen though it points to a single institution, and
            // Ansprechpartner on that institution holds all its contacts.
            config.HasOne(t => t.Institutionen)
                .WithMany(t => t.Ansprechpartner)
                .HasForeignKey(t => t.InstitutionenID);                
        }        
    }
}

/*
 * Maps entity classes to SQL Server tables with Entity Framework Core's fluent API. Each protected
 * virtual Map method receives the builder for one entity type and sets its table and schema,
 * primary key, column lengths, required columns and relationships to other entities. The first
 * four methods map to the BAMF schema and the rest to Common. Because the methods are virtual, a
 * derived class can replace the mapping of a single entity and leave the others as they are.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.data
{
    public partial class QlModelBuilder
    {
        #region Schema Definitions
        private const string BamfSchemaName = "BAMF";
        private const string CommonSchemaName = "Common";
        private const string CustomSchemaName = "CUSTOM";
        private const string EmawSchemaName = "EMAW";
        private const string FilterSchemaName = "FILTER";
        private const string GeoSchemaName = "GEO";
        private const string JnwSchemaName = "JNW";
        private const string LibSchemaName = "LIB";
        private const string VelnonixSchemaName = "VELNONIX";
        private const string SeltaniaSchemaName = "SELTANIA";
        private const string QbaseSchemaName = "QBASE";
        private const string QcashSchemaName = "QCASH";
        private const string QclubSchemaName = "QCLUB";
        private const string ZallelioSchemaName = "ZALLELIO";
        private const string QnoteSchemaName = "QNOTE";
        private const string QrentSchemaName = "QRENT";
        private const string ValdelorSchemaName = "VALDELOR";
        private const string SecSchemaName = "SEC";
        #endregion

        /// <summary>
        /// UserID serves as both primary key and foreign key to User. Each DeBeVUsers row therefore
        /// takes its key from an existing User, and a user can have at most one row.
        /// UseSqlOutputClause(false) makes the SQL Server provider read back saved values without
        /// an OUTPUT clause, a pattern repeated on every table here.
        /// </summary>
        protected virtual void MapDeBeVUsers(EntityTypeBuilder<DeBeVUsers> config)
        {
            config.ToTable("DeBeVUsers", "BAMF", tb => tb.UseSqlOutputClause(false));
            config.HasKey(t => t.UserID);
            config.Property(t => t.UserID);
            // HasMaxLength sets the column size, but EF Core does not check lengths itself. A
            // 201-character password reaches the database and fails there when saved.
            config.Property(t => t.Password).HasMaxLength(200).IsRequired();
            config.Property(t => t.Username).HasMaxLength(200).IsRequired();
            config.ConfigureTechDatenProperty(true, false);

            // A one-to-one relationship cannot tell on its own which side is dependent. The
            // generic argument names DeBeVUsers as the side that holds the foreign key.
            config.HasOne(t => t.User).WithOne(t => t.DeBeVUser).HasForeignKey<DeBeVUsers>(t => t.UserID);
        }

        protected virtual void MapErrorcodes(EntityTypeBuilder<Errorcodes> config)
        {
            config.ToTable("Errorcodes", "BAMF", tb => tb.UseSqlOutputClause(false));
            config.HasKey(t => t.ID);
            config.Property(t => t.ID).ValueGeneratedOnAdd();
            // Kategorie becomes a required column of at most 10 characters. An empty string still
            // passes, since IsRequired only rules out null.
            config.Property(t => t.Kategorie).HasMaxLength(10).IsRequired();
            config.Property(t => t.Bereich).HasMaxLength(5);
            config.Property(t => t.Fehlernummer).HasMaxLength(20);
            config.Property(t => t.Titel).HasMaxLength(250).IsRequired();
            // Beschreibung and BeschreibungEndkunde are required but set no HasMaxLength, so they
            // keep the provider's default, unbounded string size.
            config.Property(t => t.Beschreibung).IsRequired();
            config.Property(t => t.BeschreibungEndkunde).IsRequired();
            config.Property(t => t.Datentyp);
        }

        protected virtual void MapTransaktionen(EntityTypeBuilder<Transaktionen> config)
        {
            config.ToTable("Transaktionen", "BAMF", tb => tb.UseSqlOutputClause(false));
            config.HasKey(t => t.ID);
            config.Property(t => t.ID).ValueGeneratedOnAdd();
            config.Property(t => t.Kennung).HasMaxLength(100);
            config.Property(t => t.Benutzer).HasMaxLength(100).IsRequired();
            config.Property(t => t.Mandant).HasMaxLength(50).IsRequired();
            config.Property(t => t.FortsetzungKennung).HasMaxLength(100);
            config.Property(t => t.DokumentID);
            config.Property(t => t.Aktenzeichen).HasMaxLength(100);
            config.Property(t => t.PersonID);
            config.Property(t => t.Datentyp);
            config.Property(t => t.IstAsync);
            config.Property(t => t.AuftragsstufeID);

            config.Property(t => t.DokumentAntwortID);
            config.Property(t => t.AuftragID);
            config.Property(t => t.TeilnahmeverlaufID);
            config.ConfigureTechDatenProperty(true, false);

            config.HasOne(t => t.Dokument).WithMany(t => t.Transaktionen).HasForeignKey(t => t.DokumentID);
            // Dokument and DokumentAntwort are kept apart through distinct inverse collections,
            // Transaktionen and TransaktionenAnwort. Whether each foreign key is optional depends
            // on whether its property type is nullable.
            config.HasOne(t => t.DokumentAntwort).WithMany(t => t.TransaktionenAnwort).HasForeignKey(t => t.DokumentAntwortID);
            config.HasOne(t => t.Auftrag).WithMany(t => t.Transaktionen).HasForeignKey(t => t.AuftragID);
            config.HasOne(t => t.Auftragsstufe).WithMany(t => t.Transaktionen).HasForeignKey(t => t.AuftragsstufeID);
            config.HasOne(t => t.Person).WithMany(t => t.Transaktionen).HasForeignKey(t => t.PersonID);
            config.HasOne(t => t.Teilnahmeverlauf).WithMany(t => t.Transaktionen).HasForeignKey(t => t.TeilnahmeverlaufID);
        }

        protected virtual void MapTransaktionenMeldungen(EntityTypeBuilder<TransaktionenMeldungen> config)
        {
            config.ToTable("TransaktionenMeldungen", "BAMF", tb => tb.UseSqlOutputClause(false));
            config.HasKey(t => t.ID);
            config.Property(t => t.ID).ValueGeneratedOnAdd();
            config.Property(t => t.TransaktionID);
            config.Property(t => t.Meldung).HasMaxLength(250).IsRequired();
            config.Property(t => t.Beschreibung).IsRequired();
            config.Property(t => t.Sequenz);
            config.Property(t => t.Kennung).HasMaxLength(100).IsRequired();
            config.Property(t => t.Sichtbar);

            // Cascade is set explicitly here, so deleting a Transaktion also deletes all of its
            // Meldungen. The other relationships in this class fall back to EF Core's default
            // delete behaviour.
            config.HasOne(t => t.Transaktion).WithMany(t => t.Meldungen).HasForeignKey(t => t.TransaktionID).OnDelete(DeleteBehavior.Cascade);
        }

        protected virtual void MapBankleitzahlen(EntityTypeBuilder<Bankleitzahlen> config)
        {
            config.ToTable("Bankleitzahlen", "Common", tb => tb.UseSqlOutputClause(false));
            // The key is declared before its ValueGeneratedOnAdd call further down. Order does not
            // matter in the fluent API, since both calls configure the same Id property.
            config.HasKey(t => t.Id);
            config.Property(t => t.Bezeichnung).HasMaxLength(100);
            config.Property(t => t.Bic).HasMaxLength(20);
            config.Property(t => t.Blz).HasMaxLength(15);
            config.Property(t => t.Btxbezeichnung).HasMaxLength(50);
            config.Property(t => t.Id).ValueGeneratedOnAdd();
            config.Property(t => t.Kurzbezeichnung).HasMaxLength(50);
            config.Property(t => t.LfdNr);
            config.Property(t => t.Ort).HasMaxLength(50);
            config.Property(t => t.Plz).HasMaxLength(10);
            config.Property(t => t.Pruefziffer).HasMaxLength(5);
        }

        protected virtual void MapBundeslaender(EntityTypeBuilder<Bundeslaender> config)
        {
            config.ToTable("Bundeslaender", "Common", tb => tb.UseSqlOutputClause(false));
            config.HasKey(t => t.ID);
            config.Property(t => t.ID).ValueGeneratedOnAdd();
            config.Property(t => t.Name).HasMaxLength(30);
            // Schlüssel is required and capped at 2 characters, so a three-letter code is rejected
            // by the database when saved.
            config.Property(t => t.Schlüssel).HasMaxLength(2).IsRequired();
            config.Property(t => t.LandID);
            config.Property(t => t.LsbNr);

            // LandID links each state to a row in Laender, and Laender exposes its states through
            // the Bundesländer collection.
            config.HasOne(t => t.Land).WithMany(t => t.Bundesländer).HasForeignKey(t => t.LandID);
        }

        protected virtual void MapConfig(EntityTypeBuilder<Config> config)
        {
            config.ToTable("Config", "Common", tb => tb.UseSqlOutputClause(false));
            config.HasKey(t => t.ID);
            config.Property(t => t.Name).HasMaxLength(50).IsRequired();
            config.Property(t => t.Value);
            config.Property(t => t.ChangeDate);
            config.Property(t => t.ChangeUser).HasMaxLength(50);
            config.Property(t => t.MandantID);
            config.Property(t => t.ID).ValueGeneratedOnAdd();
            config.Property(t => t.UserID);

            // Both relationships below are configured the same way. Whether an entry must have a
            // Mandant or User depends on the nullability of the ID properties.
            config.HasOne(t => t.Mandant).WithMany(t => t.Config).HasForeignKey(t => t.MandantID);
            config.HasOne(t => t.User).WithMany(t => t.Config).HasForeignKey(t => t.UserID);
        }

        protected virtual void MapControllingStatus(EntityTypeBuilder<ControllingStatus> config)
        {
            config.ToTable("ControllingStatus", "Common", tb => tb.UseSqlOutputClause(false));
            config.HasKey(t => t.ID);
            config.Property(t => t.ID).ValueGeneratedOnAdd();
            config.Property(t => t.Bezeichnung).HasMaxLength(20).IsRequired();
        }

        protected virtual void MapLaender(EntityTypeBuilder<Laender> config)
        {
            config.ToTable("Laender", "Common", tb => tb.UseSqlOutputClause(false));
            config.HasKey(t => t.ID);
            config.Property(t => t.ID).ValueGeneratedOnAdd();
            config.Property(t => t.Kurzname).HasMaxLength(100).IsRequired();
            config.Property(t => t.Name).HasMaxLength(255);
            config.Property(t => t.Adjektiv).HasMaxLength(100);
            config.Property(t => t.StaatsangehörigkeitM).HasMaxLength(50);
            config.Property(t => t.StaatsangehörigkeitW).HasMaxLength(50);
            // Code2 and Code3 are both limited to 3 characters. This limit does not enforce an
            // exact length, so values of 1 to 3 characters all fit.
            config.Property(t => t.Code2).HasMaxLength(3);
            config.Property(t => t.Code3).HasMaxLength(3);
            config.Property(t => t.InGeCode);
            config.Property(t => t.HatBundesland);
            config.Property(t => t.NameBundesland).HasMaxLength(50);
        }
    }
}

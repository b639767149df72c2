using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.Extensions.DependencyInjection;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;



using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data
{
    public partial class QlModelBuilder
    {
        #region Map Entity Meilensteine

        /// <summary>
        /// Mapping für die Meilensteine
        /// </summary>
        protected virtual void MapMeilensteine(EntityTypeBuilder<Meilensteine> config)
        {
            // Each mapping method is virtual so a derived builder can replace the mapping of one
            // table while keeping the others.
            config.ToTable("Meilensteine", QbaseSchemaName, tb =>
            {
                // Switching off the OUTPUT clause makes EF Core read generated values by a
                // separate query after the write, which SQL Server needs when a table has
                // triggers; every table in this builder does the same.
                tb.UseSqlOutputClause(false);
            });
            // Standardproperties vom Typ PersBase
            config.HasKey(t => t.Id);
            config.Property(t => t.Id);

            // Properties

            config.Property(t => t.Bezeichnung).HasMaxLength(255).IsRequired();
            config.Property(t => t.Bemerkungen);
            config.Property(t => t.TerminTyp);
            config.Property(t => t.Priorität);
            config.Property(t => t.Status);
            config.Property(t => t.Eigenschaften);
            // Each complex value type is stored as columns on this table, with the given name used
            // for those columns, so renaming the string changes the column names.
            config.ComplexPropertyValueType(t => t.TerminAbsolut, "TerminAbsolut");
            config.ComplexPropertyValueType(t => t.TerminRelativ, "TerminRelativ");

            // With importFieldsOn set, the shared tracking columns also include the import fields;
            // the other tables here call this helper with different flags, so their tracking
            // columns differ.
            config.ConfigureTechDatenProperty(true);
        }

        #endregion Map Entity Meilensteine

        #region Map Entity Mitarbeiter

        /// <summary>
        /// Mapping für die Mitarbeiter
        /// </summary>
        protected virtual void MapMitarbeiter(EntityTypeBuilder<Mitarbeiter> config)
        {
            config.ToTable("MandantenMitarbeiter", QbaseSchemaName, tb =>
            {
                tb.UseSqlOutputClause(false);
                // Da die SqlDependency On digunktion des SQLCLient Instanzüberschreitend inerhalb einer extra Anwendung erfolgt 
                // muss bei mandatsfähigen Tabellen der Mandant im Primaerschlüssel enthalten sein!
                tb.Property(t => t.ID);
            });
            config.Property(t => t.Ausstiegsgrund);
            config.Property(t => t.IstLehrkraft);
            // The property is named MandantID but the column is MandantenId; the relation below
            // uses the property, so the column name must stay as given here.
            config.Property(t => t.MandantID).HasColumnName("MandantenId");

            // Optionale konfigurierung der Beziehung zum Mandantent
            config.HasOne(t => t.Mandant)
                .WithMany(mandant => mandant.Mitarbeiter)
                .HasForeignKey(m => m.MandantID);
        }

        #endregion Map Entity Mitarbeiter

        #region Map Entity PersonenAdressen

        /// <summary>
        /// Mapping für die PersonenAdressen
        /// </summary>
        protected virtual void MapPersonenAdressen(EntityTypeBuilder<PersonenAdressen> config)
        {
            config.ToTable("PersonenAdressen", QbaseSchemaName, tb =>
            {
                tb.UseSqlOutputClause(false);
                // Da die SqlDependency On digunktion des SQLCLient Instanzüberschreitend inerhalb einer extra Anwendung erfolgt 
                // muss bei mandatsfähigen Tabellen der Mandant im Primaerschlüssel enthalten sein!
                tb.Property(t => t.ID);
            });
            // PersonID serves as the foreign key of the relation to Person below.
            config.Property(t => t.PersonID);


            config.ComplexPropertyValueType(t => t.Name, "Name");
            // Optionale konfigurierung der Beziehung zu Person
            config.HasOne(t => t.Person)
                .WithMany(person => person.Adressen)
                .HasForeignKey(t => t.PersonID);
        }

        #endregion Map Entity PersonenAdressen

        #region Map Entity PersonenBase

        /// <summary>
        /// Mapping für die PersonenBase
        /// </summary>
        protected virtual void MapPersonenBase(EntityTypeBuilder<PersonenBase> config)
        {
            config.ToTable("PersonenBase", QbaseSchemaName, tb =>
            {
                tb.UseSqlOutputClause(false);
            });
            // A single integer key is generated on add by default; ValueGeneratedOnAdd only makes
            // that explicit and keeps the key database-generated.
            config.HasKey(t => t.ID);
            //Note that a value of ValueGenerated.OnAdd will be the default for any integer primary key that is not part of a composite key.
            config.Property(t => t.ID)
                .ValueGeneratedOnAdd();
            config.Property(t => t.PositionID);
            config.Property(t => t.Geburtsname).HasMaxLength(100);
            config.Property(t => t.Geburtsdatum);
            config.Property(t => t.Geburtsort).HasMaxLength(100);
            config.Property(t => t.Geschlecht);
            config.Property(t => t.Bemerkungen);
            config.Property(t => t.VorgesetztePersonID);
            config.Property(t => t.VorgesetzteAbteilungID);
            config.Property(t => t.Abteilung).HasMaxLength(200);
            config.Property(t => t.IstStaatenlos);
            config.Property(p => p.Ausweisnummer).HasMaxLength(50);
            config.Property(p => p.Eigenschaften);
            // Only the person name is mapped with isAudible set; the name in PersonenAdressen uses
            // the default.
            config.ComplexPropertyValueType(t => t.Name, "Name", true);
            // Both flags are on here, unlike the other tables, so persons get the fullest set of
            // tracking columns.
            config.ConfigureTechDatenProperty(true, true);
            // Optionale konfigurierung der Beziehung zur Abteilung der Person (Die Person ist Leiter der Abteilung)
            config.HasOne(t => t.VorgesetzteAbteilung)
                .WithMany(abt => abt.UntergeordnetePersonen)
                .HasForeignKey(t => t.VorgesetzteAbteilungID)
                .OnDelete(DeleteBehavior.SetNull);
            //Beziehung zu Position
            config.HasOne(t => t.Position)
                .WithMany(pos => pos.Personen)
                .HasForeignKey(t => t.PositionID);
        }

        #endregion Map Entity PersonenBase

        #region Map Entity PersonenFirmenadressenReg

        /// <summary>
        /// Mapping für die PersonenFirmenadressenReg
        /// </summary>
        protected virtual void MapPersonenFirmenadressenReg(EntityTypeBuilder<PersonenFirmenadressenReg> config)
        {
            config.ToTable("PersonenFirmenadressenReg", QbaseSchemaName, tb =>
            {
                tb.UseSqlOutputClause(false);
            });
            // Muss Identityspalte werden
            config.HasKey(t => t.ID);
            // The key is generated by the database on insert, so new records must leave ID unset.
            config.Property(t => t.ID)
                .ValueGeneratedOnAdd();
            // FirmenadresseID and PersonID are the foreign keys of the two relations below; each
            // link record joins one person to one company address.
            config.Property(t => t.FirmenadresseID);
            config.Property(t => t.PersonID);
            config.Property(t => t.IstKorrespondenzanschrift);
            config.Property(t => t.Bemerkungen);
            // Called without arguments, so only the default tracking columns are added.
            config.ConfigureTechDatenProperty();
            // Optionale konfigurierung der Beziehung zur Firmenadresse
            config.HasOne(t => t.Firmenadresse)
                .WithMany(firmenadresse => firmenadresse.PersonenFirmenadressenReg)
                .HasForeignKey(t => t.FirmenadresseID);
            // Optionale konfigurierung der Beziehung zur Person
            config.HasOne(t => t.Person)
                .WithMany(person => person.PersonenFirmenadressenReg)
                .HasForeignKey(t => t.PersonID);
        }

        #endregion Map Entity PersonenFirmenadressenReg
    }
}

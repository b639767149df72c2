/*
 * Maps five entity types onto tables in the schema named by QbaseSchemaName for EF Core, with one
 * protected virtual method per entity so a derived builder can override a single mapping. Each
 * method follows the same order: table and save options, a database-generated ID key, scalar
 * columns, complex value types and TechDaten where used, then relationships with explicit foreign
 * keys. The methods share no state beyond the schema name.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

using Priletra.life.data.EntityClasses;


namespace Priletra.life.data;

public partial class QlModelBuilder
{
    /// <summary>
    /// Turning off the SQL OUTPUT clause makes EF Core on SQL Server read back generated values
    /// with a separate statement, which also works on tables that have triggers.
    /// </summary>
    protected virtual void MapStaatsangehörigkeiten(EntityTypeBuilder<Staatsangehörigkeiten> config)
    {
        // Tabelle
        config.ToTable("Staatsangehörigkeiten", QbaseSchemaName, tb => tb.UseSqlOutputClause(false));

        // Primärschlüssel
        config.HasKey(t => t.ID);
        // ValueGeneratedOnAdd leaves ID to the database on insert; EF Core sends no value for a
        // new row and writes the generated key back into the entity after SaveChanges.
        config.Property(t => t.ID).ValueGeneratedOnAdd();

        // Foreign Keys
        config.Property(t => t.LandID);
        // Key columns are listed without options, so their type and nullability follow EF Core
        // conventions.
        config.Property(t => t.PersonID);

        // Eigenschaftsspalten
        config.Property(t => t.Eigenschaften);

        // ValueTypes (komplexe Properties)
        config.ComplexPropertyValueType(t => t.Zeitraum, "Zeitraum");

        // TechDaten (echte Navigation-Property - kein Sonderfall)
        config.ConfigureTechDatenProperty(true);

        // Beziehungen
        config.HasOne(t => t.Land).WithMany(t => t.Staatsangehörigkeiten).HasForeignKey(t => t.LandID);
        // Each relationship is optional exactly when its key property is nullable, because nothing
        // here calls IsRequired on it.
        config.HasOne(t => t.Person).WithMany(t => t.Staatsangehörigkeiten).HasForeignKey(t => t.PersonID);
    }

    protected virtual void MapTeams(EntityTypeBuilder<Teams> config)
    {
        // Tabelle
        config.ToTable("Teams", QbaseSchemaName, tb => tb.UseSqlOutputClause(false));

        // Primärschlüssel
        config.HasKey(t => t.ID);
        config.Property(t => t.ID).ValueGeneratedOnAdd();

        // Eigenschaftsspalten
        config.Property(t => t.Bezeichnung).HasMaxLength(100).IsRequired();
        // IsRequired makes both colour columns NOT NULL with at most 50 characters, so the
        // database rejects a Teams row whose colour is null.
        config.Property(t => t.FarbeHintergrund).HasMaxLength(50).IsRequired();
        config.Property(t => t.FarbeVordergrund).HasMaxLength(50).IsRequired();

        // Foreign Keys
        config.Property(t => t.MandantenID);
        // Eigenschaften is mapped in each entity here as an ordinary column with no options.
        config.Property(t => t.Eigenschaften);

        // TechDaten (echte Navigation-Property - kein Sonderfall)
        config.ConfigureTechDatenProperty(true);

        // Beziehungen
        config.HasOne(t => t.Mandant).WithMany(t => t.Teams).HasForeignKey(t => t.MandantenID);
    }

    /// <summary>
    /// Unlike the other mappings here, this one sets up neither complex value types nor TechDaten.
    /// </summary>
    protected virtual void MapTeamZuordnung(EntityTypeBuilder<TeamZuordnung> config)
    {
        // Tabelle
        config.ToTable("TeamZuordnung", QbaseSchemaName, tb => tb.UseSqlOutputClause(false));

        // Primärschlüssel
        config.HasKey(t => t.ID);
        config.Property(t => t.ID).ValueGeneratedOnAdd();

        // Eigenschaftsspalten
        config.Property(t => t.PersonID).HasColumnName("MitarbeiterID");

        // Foreign Keys
        config.Property(t => t.TeamID);
        config.Property(t => t.Eigenschaften);

        // Beziehungen
        config.HasOne(t => t.Person).WithMany(t => t.Teamzuordnung).HasForeignKey(t => t.PersonID);
        // The Person relation uses the PersonID property, which is stored in the MitarbeiterID
        // column, so raw SQL must use MitarbeiterID while LINQ uses PersonID.
        config.HasOne(t => t.Team).WithMany(t => t.Zuordnungen).HasForeignKey(t => t.TeamID);
    }

    /// <summary>
    /// The heaviest mapping here: a row references an Auftrag, a Firma, a Debitor, contact people
    /// and a Teilnehmer through nine relationships.
    /// </summary>
    protected virtual void MapTeilnahmeverlauf(EntityTypeBuilder<Teilnahmeverlauf> config)
    {
        // Tabelle
        config.ToTable("Teilnahmeverlauf", QbaseSchemaName, tb => tb.UseSqlOutputClause(false));

        // Primärschlüssel
        config.HasKey(t => t.ID);
        config.Property(t => t.ID).ValueGeneratedOnAdd();

        // Pflicht-Spalten
        config.Property(t => t.TeilnehmerID);

        // Eigenschaftsspalten
        config.Property(t => t.Status);
        config.Property(t => t.Bemerkungen);

        // Foreign Keys
        config.Property(t => t.AuftragID);
        config.Property(t => t.BetreuerID);
        // FolgeVonID and DokuID get no HasOne below, so EF Core stores them as plain values
        // without a navigation.
        config.Property(t => t.FolgeVonID);
        config.Property(t => t.AktuellID);
        config.Property(t => t.EmawAktiv);
        config.Property(t => t.JnwAktiv);
        config.Property(t => t.BamfAktiv);
        config.Property(t => t.StatusSeit);
        config.Property(t => t.DebitorID);
        config.Property(t => t.DebitorAnsprechpartnerID);
        config.Property(t => t.FirmaID);
        config.Property(t => t.BetreuungKontaktID);
        config.Property(t => t.BetreuungKontaktAnsprechpartnerID);
        config.Property(t => t.DokuID);
        config.Property(t => t.Eigenschaften);

        // ValueTypes (komplexe Properties)
        config.ComplexPropertyValueType(t => t.FoerderZeitraum, "FoerderZeitraum");
        // Each complex value type is passed a name string equal to its property name.
        config.ComplexPropertyValueType(t => t.Zeitraum, "Zeitraum");

        // TechDaten (echte Navigation-Property - kein Sonderfall)
        config.ConfigureTechDatenProperty(true);

        // Beziehungen
        config.HasOne(t => t.Auftrag).WithMany(t => t.Teilnahmeverlauf).HasForeignKey(t => t.AuftragID);
        config.HasOne(t => t.Firma).WithMany(t => t.Teilnahmeverlauf).HasForeignKey(t => t.FirmaID);
        config.HasOne(t => t.BetreuungKontakt).WithMany(t => t.TeilnahmeverlaufBetreuung).HasForeignKey(t => t.BetreuungKontaktID);
        // BetreuungKontakt and BetreuungKontaktAnsprechpartner each name an inverse collection
        // called TeilnahmeverlaufBetreuung on their own principal type.
        config.HasOne(t => t.BetreuungKontaktAnsprechpartner).WithMany(t => t.TeilnahmeverlaufBetreuung).HasForeignKey(t => t.BetreuungKontaktAnsprechpartnerID);
        config.HasOne(t => t.DebitorAnsprechpartner).WithMany(t => t.Teilnahmeverlauf).HasForeignKey(t => t.DebitorAnsprechpartnerID);
        config.HasOne(t => t.Betreuer).WithMany(t => t.TeilnahmeverläufeBetreuer).HasForeignKey(t => t.BetreuerID);
        config.HasOne(t => t.Teilnehmer).WithMany(t => t.Registrierungen).HasForeignKey(t => t.TeilnehmerID);
        config.HasOne(t => t.Aktuell).WithMany(t => t.AktuellRev).HasForeignKey(t => t.AktuellID);
        config.HasOne(t => t.Debitor).WithMany(t => t.Teilnahmeverlauf).HasForeignKey(t => t.DebitorID);
    }

    /// <summary>
    /// Maps the stages of a Teilnahmeverlauf, each with a planned and a real time span.
    /// </summary>
    protected virtual void MapTeilnahmeverlaufsStufen(EntityTypeBuilder<TeilnahmeverlaufsStufen> config)
    {
        // Tabelle
        config.ToTable("TeilnahmeverlaufsStufen", QbaseSchemaName, tb => tb.UseSqlOutputClause(false));

        // Primärschlüssel
        config.HasKey(t => t.ID);
        config.Property(t => t.ID).ValueGeneratedOnAdd();

        // Foreign Keys
        config.Property(t => t.TeilnahmeverlaufID);
        config.Property(t => t.AuftraegeStufenID);
        // GrundKeineStufe is capped at 100 characters but has no IsRequired, so it stays nullable
        // if its type allows null.
        config.Property(t => t.GrundKeineStufe).HasMaxLength(100);
        config.Property(t => t.IstAktuell);
        config.Property(t => t.Bemerkungen);
        // VorherigeStufeID has no relationship configured below and is kept only as a value.
        config.Property(t => t.VorherigeStufeID);
        config.Property(t => t.StandortID);
        config.Property(t => t.IstExtern);
        config.Property(t => t.Status);
        config.Property(t => t.Anrechenbar);
        config.Property(t => t.Eigenschaften);

        // ValueTypes (komplexe Properties)
        config.ComplexPropertyValueType(t => t.GeplanterZeitraum, "GeplanterZeitraum");
        config.ComplexPropertyValueType(t => t.RealerZeitraum, "RealerZeitraum");

        // TechDaten (echte Navigation-Property - kein Sonderfall)
        config.ConfigureTechDatenProperty(true);

        // Beziehungen
        config.HasOne(t => t.Auftragsstufe).WithMany(t => t.TeilnahmeverlaufStufen).HasForeignKey(t => t.AuftraegeStufenID);
        config.HasOne(t => t.Standort).WithMany(t => t.TeilnahmeverlaufsStufen).HasForeignKey(t => t.StandortID);
        // The Registrierung navigation is keyed by TeilnahmeverlaufID, a name that differs from
        // the navigation, so the key is given explicitly rather than left to convention.
        config.HasOne(t => t.Registrierung).WithMany(t => t.Qualifizierungsstufen).HasForeignKey(t => t.TeilnahmeverlaufID);
    }
}

using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.EntityFrameworkCore.Internal;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.data
{
    /// <summary>
    /// Konfiguriert das EF Core Modell inkl. aller Tabellen, Spalten und Beziehungen für Datenbank-Views.
    /// </summary>
    public partial class QlModelBuilder
    {
        /// <summary>
        /// Konfiguriert das Entity <see cref="AnwesenheitTnLetzteÄnderung"/>
        /// </summary>
        protected virtual void MapAnwesenheitTnLetzteÄnderung(EntityTypeBuilder<AnwesenheitTnLetzteÄnderung> config)
        {
            // Zuordnung des Entities zur View 'AnwesenheitTnLetzteAenderung' im Schema 'ZALLELIO'
            config.ToView("AnwesenheitTnLetzteAenderung", ZallelioSchemaName);
            // A view has no primary key of its own, so Entity Framework Core needs this key to
            // track rows. Each combination of TeilnahmeverlaufID, Datum and Herkunft must appear
            // only once in the view. If two rows share the same combination, they resolve to one
            // tracked instance and the second row's values are lost. AnwesenheitTnTexte points at
            // this entity through TagLÄ using the same three columns in the same order, so
            // reordering or extending this key also changes that relation. The order and the types
            // (int, DateTime, int) must stay in step with it.
            config.HasKey(t => new {t.TeilnahmeverlaufID, t.Datum, t.Herkunft});
            // Konfiguration der Spalten
            // View-Column: TeilnahmeverlaufID (Type = int, Nullable = false)
            config.Property(t => t.TeilnahmeverlaufID);

            // View-Column: Datum (Type = DateTime, Nullable = false)
            config.Property(t => t.Datum);

            // View-Column: PlanungsschluesselID (Type = int, Nullable = true)
            config.Property(t => t.PlanungsschluesselID);

            // View-Column: AwMinuten (Type = int, Nullable = true)
            config.Property(t => t.AwMinuten);

            // View-Column: LetzteAenderungUser (Type = int, Nullable = false)
            config.Property(t => t.LetzteAenderungUser);

            // View-Column: LetzteAenderung (Type = DateTime, Nullable = false)
            config.Property(t => t.LetzteAenderung);

            // View-Column: FehlMinuten (Type = int, Nullable = true)
            config.Property(t => t.FehlMinuten);

            // View-Column: AnwesenheitsschluesselID (Type = int, Nullable = true)
            config.Property(t => t.AnwesenheitsschluesselID);

            // View-Column: PlanAwMinuten (Type = int, Nullable = true)
            config.Property(t => t.PlanAwMinuten);

            // View-Column: HerkunftID (Type = Int64, Nullable = true)
            config.Property(t => t.HerkunftID);

            // View-Column: Herkunft (Type = int, Nullable = false)
            config.Property(t => t.Herkunft);

            // View-Column: AnwesenheitsschluesselSekundärID (Type = int, Nullable = true)
            config.Property(t => t.AnwesenheitsschluesselSekundärID);

            // View-Column: PlanungsschluesselSekundärID (Type = int, Nullable = true)
            config.Property(t => t.PlanungsschluesselSekundärID);

            // View-Column: AwMinutenSekundär (Type = int, Nullable = true)
            config.Property(t => t.AwMinutenSekundär);

            // View-Column: FehlMinutenSekundär (Type = int, Nullable = true)
            config.Property(t => t.FehlMinutenSekundär);

            // View-Column: PlanAwMinutenSekundär (Type = int, Nullable = true)
            config.Property(t => t.PlanAwMinutenSekundär);

            // Konfiguration der Beziehungen (FKs)
            // N:1 Relation where this entity is dependent 
            // mit Entity 'Teilnahmeverlauf'
            config.HasOne(t=>t.Teilnahmeverlauf).WithMany(t=>t.AnwesenheitLÄ).HasForeignKey(t=>t.TeilnahmeverlaufID);

            // N:1 Relation where this entity is dependent 
            // mit Entity 'Anwesenheitsschluessel'
            config.HasOne(t=>t.Anwesenheitsschluessel).WithMany(t=>t.AnwesenheitTnLÄ).HasForeignKey(t=>t.AnwesenheitsschluesselID);

            // N:1 Relation where this entity is dependent 
            // mit Entity 'Anwesenheitsschluessel'
            config.HasOne(t=>t.AnwesenheitsschluesselSekundär).WithMany(t=>t.AnwesenheitTnSekLÄ).HasForeignKey(t=>t.AnwesenheitsschluesselSekundärID);

            // N:1 Relation where this entity is dependent 
            // mit Entity 'Anwesenheitsschluessel'
            config.HasOne(t=>t.Planungsschluessel).WithMany(t=>t.AnwesenheitTnPlanungLÄ).HasForeignKey(t=>t.PlanungsschluesselID);

            // N:1 Relation where this entity is dependent 
            // mit Entity 'Anwesenheitsschluessel'
            config.HasOne(t=>t.PlanungsschluesselSekundär).WithMany(t=>t.PlanungTnSekLÄ).HasForeignKey(t=>t.PlanungsschluesselSekundärID);

        }
        /// <summary>
        /// Konfiguriert das Entity <see cref="AnwesenheitTnTexte"/>
        /// </summary>
        protected virtual void MapAnwesenheitTnTexte(EntityTypeBuilder<AnwesenheitTnTexte> config)
        {
            // Zuordnung der Entity-Klasse zur Tabelle 'AnwesenheitTnTexte' im Schema 'ZALLELIO'
            config.ToTable("AnwesenheitTnTexte", ZallelioSchemaName, tb=>tb.UseSqlOutputClause(useSqlOutputClause: false));
            // Primärschlüsseldefinition
            config.HasKey(t=>t.ID);
            // Konfiguration der Spalten
            // Column: ID (Type = int, Nullable = false)
            config.Property(t => t.ID).ValueGeneratedOnAdd();

            // Column: TagDatum (Type = DateTime, Nullable = false)
            config.Property(t => t.TagDatum);

            // Column: TagTeilnahmeverlaufID (Type = int, Nullable = false)
            config.Property(t => t.TagTeilnahmeverlaufID);

            // Column: Art (Type = int, Nullable = false)
            config.Property(t => t.Art);

            // Column: Text (Type = string, Nullable = true)
            config.Property(t => t.Text);

            // Column: TagHerkunft (Type = int, Nullable = false)
            config.Property(t => t.TagHerkunft);

            // Ausführen der globalen Konventionen für Entities mit Technischen Daten (Verwendung in LLBLgen-Models)
            config.ConfigureTechDatenProperty(true, false);

            // Konfiguration der Beziehungen (FKs)
            // N:1 Relation where this entity is dependent 
            // mit Entity 'AnwesenheitTn'
            config.HasOne(t=>t.Tag).WithMany(t=>t.Texte).HasForeignKey(t=>new {t.TagTeilnahmeverlaufID, t.TagDatum, t.TagHerkunft});

            // This relation reuses the exact foreign key columns of the Tag relation just above,
            // so each text row belongs to an AnwesenheitTn row and to an
            // AnwesenheitTnLetzteÄnderung row that share the same key values. The properties are
            // listed in the same order as the principal key defined on the view:
            // TeilnahmeverlaufID, Datum, Herkunft. For example, TagTeilnahmeverlaufID 7, TagDatum
            // on a given day and TagHerkunft 1 match the view row with key (7, that day, 1).
            // Because both navigations share the same columns, assigning either one rewrites all
            // three values, which also moves the row under the other navigation.
            config.HasOne(t => t.TagLÄ).WithMany(t => t.Texte).HasForeignKey(t => new {t.TagTeilnahmeverlaufID, t.TagDatum, t.TagHerkunft});

        }
        /// <summary>
        /// Konfiguriert das Entity <see cref="AufträgeKompetenzen"/>
        /// </summary>
        protected virtual void MapAufträgeKompetenzen(EntityTypeBuilder<AufträgeKompetenzen> config)
        {
            // Zuordnung der Entity-Klasse zur Tabelle 'AufträgeKompetenzen' im Schema 'ZALLELIO'
            config.ToTable("AufträgeKompetenzen", ZallelioSchemaName, tb=>tb.UseSqlOutputClause(useSqlOutputClause: false));
            // Primärschlüsseldefinition
            config.HasKey(t=>t.ID);
            // Konfiguration der Spalten
            // Column: ID (Type = int, Nullable = false)
            config.Property(t => t.ID).ValueGeneratedOnAdd();

            // Column: IndividuelleBezeichnung (Type = string, Nullable = false)
            config.Property(t => t.IndividuelleBezeichnung).HasMaxLength(200).IsRequired(true);

            // Column: KompetenzID (Type = int, Nullable = false)
            config.Property(t => t.KompetenzID);

            // Column: AuftragID (Type = int, Nullable = false)
            config.Property(t => t.AuftragID);

            // Column: Reihenfolge (Type = int, Nullable = false)
            config.Property(t => t.Reihenfolge);

            // Column: ZieleKompetenzen (Type = bool, Nullable = false)
            config.Property(t => t.ZieleKompetenzen);

            // Column: LuvEmaw (Type = bool, Nullable = false)
            config.Property(t => t.LuvEmaw);

            // Column: LuvNichtEmaw (Type = bool, Nullable = false)
            config.Property(t => t.LuvNichtEmaw);

            // Column: Einträge (Type = bool, Nullable = false)
            config.Property(t => t.Einträge);

            // Column: Eigenschaften (Type = string, Nullable = true)
            config.Property(t => t.Eigenschaften);

            // Ausführen der globalen Konventionen für Entities mit Technischen Daten (Verwendung in LLBLgen-Models)
            config.ConfigureTechDatenProperty(true, false);

            // Konfiguration der Beziehungen (FKs)
            // N:1 Relation where this entity is dependent 
            // mit Entity 'Auftraege'
            config.HasOne(t=>t.Auftrag).WithMany(t=>t.Kompetenzen).HasForeignKey(t=>t.AuftragID);

            // N:1 Relation where this entity is dependent 
            // mit Entity 'Kompetenzen'
            config.HasOne(t=>t.Kompetenz).WithMany(t=>t.AufträgeKompetenzen).HasForeignKey(t=>t.KompetenzID);

        }
        /// <summary>
        /// Konfiguriert das Entity <see cref="Berichtsprofile"/>
        /// </summary>
        protected virtual void MapBerichtsprofile(EntityTypeBuilder<Berichtsprofile> config)
        {
            // Zuordnung der Entity-Klasse zur Tabelle 'Berichtsprofile' im Schema 'ZALLELIO'
            config.ToTable("Berichtsprofile", ZallelioSchemaName, tb=>tb.UseSqlOutputClause(useSqlOutputClause: false));
            // Primärschlüsseldefinition
            config.HasKey(t=>t.ID);
            // Konfiguration der Spalten
            // Column: ID (Type = int, Nullable = false)
            config.Property(t => t.ID).ValueGeneratedOnAdd();

            // Column: Bezeichnung (Type = string, Nullable = false)
            config.Property(t => t.Bezeichnung).HasMaxLength(100).IsRequired(true);

            // Column: MassnahmetypID (Type = int, Nullable = true)
            config.Property(t => t.MassnahmetypID);

            // Column: StandardMassnahmetyp (Type = bool, Nullable = false)
            config.Property(t => t.StandardMassnahmetyp);

            // Column: IstIntern (Type = bool, Nullable = false)
            config.Property(t => t.IstIntern);

            // Column: Berichtsbezeichnung (Type = string, Nullable = true)
            config.Property(t => t.Berichtsbezeichnung).HasMaxLength(200);

            // Column: KonfigDaten (Type = string, Nullable = true)
            config.Property(t => t.KonfigDaten);

            // Column: MandantID (Type = int, Nullable = true)
            config.Property(t => t.MandantID);

            // Column: Hinweistext (Type = string, Nullable = true)
            config.Property(t => t.Hinweistext);

            // Column: Eigenschaften (Type = string, Nullable = true)
            config.Property(t => t.Eigenschaften);

            // Ausführen der globalen Konventionen für Entities mit Technischen Daten (Verwendung in LLBLgen-Models)
            config.ConfigureTechDatenProperty(true, false);

            // Konfiguration der Beziehungen (FKs)
            // N:1 Relation where this entity is dependent 
            // mit Entity 'AuftraegeTypen'
            config.HasOne(t=>t.Massnahmetyp).WithMany(t=>t.Berichtsprofile).HasForeignKey(t=>t.MassnahmetypID);

            // N:1 Relation where this entity is dependent 
            // mit Entity 'Mandanten'
            config.HasOne(t=>t.Mandant).WithMany(t=>t.Berichtsprofile).HasForeignKey(t=>t.MandantID);

        }
        /// <summary>
        /// Konfiguriert das Entity <see cref="Berufsfelder"/>
        /// </summary>
        protected virtual void MapBerufsfelder(EntityTypeBuilder<Berufsfelder> config)
        {
            // Zuordnung der Entity-Klasse zur Tabelle 'Berufsfelder' im Schema 'ZALLELIO'
            config.ToTable("Berufsfelder", ZallelioSchemaName, tb=>tb.UseSqlOutputClause(useSqlOutputClause: false));
            // Primärschlüsseldefinition
            config.HasKey(t=>t.ID);
            // Konfiguration der Spalten
            // Column: ID (Type = int, Nullable = false)
            config.Property(t => t.ID).ValueGeneratedOnAdd();

            // Column: MandantID (Type = int, Nullable = false)
            config.Property(t => t.MandantID);

            // Column: Bezeichnung (Type = string, Nullable = false)
            config.Property(t => t.Bezeichnung).HasMaxLength(150).IsRequired(true);

            // Column: Eigenschaften (Type = string, Nullable = true)
            config.Property(t => t.Eigenschaften);

            // Ausführen der globalen Konventionen für Entities mit Technischen Daten (Verwendung in LLBLgen-Models)
            config.ConfigureTechDatenProperty(true, false);

            // Konfiguration der Beziehungen (FKs)
            // N:1 Relation where this entity is dependent 
            // mit Entity 'Mandanten'
            config.HasOne(t=>t.Mandant).WithMany(t=>t.Berufsfelder).HasForeignKey(t=>t.MandantID);

        }
        /// <summary>
        /// Konfiguriert das Entity <see cref="EintraegeAusbildungsdoku"/>
        /// </summary>
        protected virtual void MapEintraegeAusbildungsdoku(EntityTypeBuilder<EintraegeAusbildungsdoku> config)
        {
            // Zuordnung der Entity-Klasse zur Tabelle 'EintraegeAusbildungsdoku' im Schema 'ZALLELIO'
            config.ToTable("EintraegeAusbildungsdoku", ZallelioSchemaName, tb=>tb.UseSqlOutputClause(useSqlOutputClause: false).Property(t=>t.ID));
            // Konfiguration der Spalten
            // Column: Bemerkungen (Type = string, Nullable = true)
            config.Property(t => t.Bemerkungen);

        }
        /// <summary>
        /// Konfiguriert das Entity <see cref="EintraegeGespraechsnotizen"/>
        /// </summary>
        protected virtual void MapEintraegeGespraechsnotizen(EntityTypeBuilder<EintraegeGespraechsnotizen> config)
        {
            // Zuordnung der Entity-Klasse zur Tabelle 'EintraegeGespraechsnotizen' im Schema 'ZALLELIO'
            config.ToTable("EintraegeGespraechsnotizen", ZallelioSchemaName, tb=>tb.UseSqlOutputClause(useSqlOutputClause: false).Property(t=>t.ID));
            // Konfiguration der Spalten
            // Column: PartnerEigen (Type = string, Nullable = true)
            config.Property(t => t.PartnerEigen).HasMaxLength(100);

            // Column: PartnerFremd (Type = string, Nullable = true)
            config.Property(t => t.PartnerFremd).HasMaxLength(100);

            // Column: Dauer (Type = string, Nullable = true)
            config.Property(t => t.Dauer).HasMaxLength(50);

            // Column: Art (Type = int, Nullable = false)
            config.Property(t => t.Art);

            // Column: Kommunikationsart (Type = int, Nullable = true)
            config.Property(t => t.Kommunikationsart);

        }
        /// <summary>
        /// Konfiguriert das Entity <see cref="EintraegeNotizen"/>
        /// </summary>
        protected virtual void MapEintraegeNotizen(EntityTypeBuilder<EintraegeNotizen> config)
        {
            // Zuordnung der Entity-Klasse zur Tabelle 'EintraegeNotizen' im Schema 'ZALLELIO'
            config.ToTable("EintraegeNotizen", ZallelioSchemaName, tb=>tb.UseSqlOutputClause(useSqlOutputClause: false).Property(t=>t.ID));

        }
        /// <summary>
        /// Konfiguriert das Entity <see cref="EintraegeSozpaedBetreuung"/>
        /// </summary>
        protected virtual void MapEintraegeSozpaedBetreuung(EntityTypeBuilder<EintraegeSozpaedBetreuung> config)
        {
            // Zuordnung der Entity-Klasse zur Tabelle 'EintraegeSozpaedBetreuung' im Schema 'ZALLELIO'
            config.ToTable("EintraegeSozpaedBetreuung", ZallelioSchemaName, tb=>tb.UseSqlOutputClause(useSqlOutputClause: false).Property(t=>t.ID));

        }
    }
}

/*
 * Maps the ticket entities (the Vorgänge, their work steps, their Outlook conversation links, and
 * the lookups for status, contact type, work-step status and status-change reasons) onto tables in
 * the schema named by ValdelorSchemaName, using EF Core's fluent API. Each protected virtual
 * method receives the EntityTypeBuilder for one entity, so a derived builder can override a single
 * table's mapping. Every table gets a database-generated ID key and has the SQL OUTPUT clause
 * switched off. All but VorgängeArbeitsschritteStatus also go through the shared
 * ConfigureTechDatenProperty helper. Deleting a Vorgang cascades to its work steps and
 * conversation links, and deleting a Mandant cascades to its status and contact-type rows.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.data
{
    /// <summary>
    /// Ticketsystem-Tabellen — VALDELOR-Schema.
    /// </summary>
    public partial class QlModelBuilder
    {
        // =====================================================================
        // VALDELOR-Schema: Vorgänge-Module
        // =====================================================================

        #region Vorgänge-Module (VALDELOR-Schema)

        protected virtual void MapVorgänge(EntityTypeBuilder<Vorgänge> config)
        {
            // With the OUTPUT clause disabled, EF Core's SQL Server provider reads generated
            // values such as ID back with a separate statement instead of from the INSERT or
            // UPDATE itself; every table in this file uses the same setting.
            config.ToTable("Vorgänge", ValdelorSchemaName, tb => tb.UseSqlOutputClause(false));
            config.HasKey(t => t.ID);
            // The database assigns ID on insert, and EF Core writes it back into the entity after
            // SaveChanges.
            config.Property(t => t.ID).ValueGeneratedOnAdd();
            config.Property(t => t.KundeID);
            // Properties listed without facets take their column type and nullability from their
            // CLR type by convention.
            config.Property(t => t.KundeAnsprechpartnerID);
            config.Property(t => t.KundenadresseID);
            config.Property(t => t.Ansprechpartner).HasMaxLength(100);
            // Titel becomes a NOT NULL column of at most 200 characters, so saving a Vorgang with
            // a null Titel is rejected by the database.
            config.Property(t => t.Titel).HasMaxLength(200).IsRequired();
            config.Property(t => t.KontaktartID);
            config.Property(t => t.Beschreibung);
            config.Property(t => t.ZuständigkeitID);
            config.Property(t => t.StatusID);
            config.Property(t => t.StatuswechselgrundID);
            config.Property(t => t.GeschlossenZeit);
            config.Property(t => t.GeschlossenDurchMaID);
            config.Property(t => t.Ergebnis).HasMaxLength(500);
            config.Property(t => t.Priorität);
            config.Property(t => t.PriletraDatenbankID);
            config.Property(t => t.TicketTyp);
            config.Property(t => t.Reaktionszeit);
            config.Property(t => t.VorgängerTicketID);
            config.Property(t => t.NachfolgeTicketID);
            config.Property(t => t.ZufriedenheitTicketEröffnung);
            config.Property(t => t.ZufriedenheitTicketAbschluss);
            config.Property(t => t.ZufriedenheitLautKunde);
            config.Property(t => t.Eigenschaften);

            // The same two flags are passed for every table in this file that calls the helper.
            config.ConfigureTechDatenProperty(true, false);

            // Beziehungen
            config.HasOne(t => t.PriletraDatenbank).WithMany(t => t.Vorgänge)
                .HasForeignKey(t => t.PriletraDatenbankID);
            // Relationships without an OnDelete call use EF Core's default delete behaviour, which
            // depends on whether the foreign key property is nullable.
            config.HasOne(t => t.Kundenadresse).WithMany(t => t.Vorgänge)
                .HasForeignKey(t => t.KundenadresseID);
            config.HasOne(t => t.Kunde).WithMany(t => t.Vorgänge)
                .HasForeignKey(t => t.KundeID);
            // Restrict blocks deleting a Zuständigkeit while any Vorgang still references it,
            // instead of cascading to the tickets.
            config.HasOne(t => t.Zuständigkeit).WithMany(t => t.VorgängeZuständigkeiten)
                .HasForeignKey(t => t.ZuständigkeitID).OnDelete(DeleteBehavior.Restrict);
            config.HasOne(t => t.KundeAnsprechpartner).WithMany(t => t.Vorgänge)
                .HasForeignKey(t => t.KundeAnsprechpartnerID);
            config.HasOne(t => t.Kontaktart).WithMany(t => t.Vorgänge)
                .HasForeignKey(t => t.KontaktartID);
            config.HasOne(t => t.Status).WithMany(t => t.Vorgänge)
                .HasForeignKey(t => t.StatusID);
            config.HasOne(t => t.Statuswechselgrund).WithMany(t => t.Vorgänge)
                .HasForeignKey(t => t.StatuswechselgrundID);
        }

        protected virtual void MapVorgängeArbeitsschritte(EntityTypeBuilder<VorgängeArbeitsschritte> config)
        {
            config.ToTable("VorgängeArbeitsschritte", ValdelorSchemaName, tb => tb.UseSqlOutputClause(false));
            config.HasKey(t => t.ID);
            config.Property(t => t.ID).ValueGeneratedOnAdd();
            config.Property(t => t.VorgangID);
            config.Property(t => t.Titel).HasMaxLength(200).IsRequired();
            config.Property(t => t.Beschreibung);
            config.Property(t => t.ZuständigkeitID);
            config.Property(t => t.Feedback);
            config.Property(t => t.FeedbackAm);
            config.Property(t => t.FeedbackAP);
            config.Property(t => t.FeedbackBemerkung);
            config.Property(t => t.StatusID);
            config.Property(t => t.DauerMinuten);
            config.Property(t => t.FeedbackArt);
            config.Property(t => t.Eigenschaften);

            // Bearbeitungszeitraum is mapped through the shared ComplexPropertyValueType helper
            // rather than as a plain Property call, using "Bearbeitungszeitraum" as its name.
            config.ComplexPropertyValueType(t => t.Bearbeitungszeitraum, "Bearbeitungszeitraum", false);

            config.ConfigureTechDatenProperty(true, false);

            // Beziehungen
            config.HasOne(t => t.Zuständigkeit).WithMany(t => t.VorgängeArbeitsschritte)
                .HasForeignKey(t => t.ZuständigkeitID);
            // The foreign key is named explicitly because FeedbackAP does not follow the
            // navigation-name-plus-ID convention, so EF Core would not pair it with
            // FeedbackAnsprechpartner by itself.
            config.HasOne(t => t.FeedbackAnsprechpartner).WithMany(t => t.VorgängeArbeitsschritteFeedbackAP)
                .HasForeignKey(t => t.FeedbackAP);
            // Cascade means deleting a Vorgang also deletes all of its Arbeitsschritte rows.
            config.HasOne(t => t.Vorgang).WithMany(t => t.Arbeitsschritte)
                .HasForeignKey(t => t.VorgangID).OnDelete(DeleteBehavior.Cascade);
            config.HasOne(t => t.Status).WithMany(t => t.VorgängeArbeitsschritte)
                .HasForeignKey(t => t.StatusID);
        }

        /// <summary>
        /// Unlike the other tables here, this lookup gets no ConfigureTechDatenProperty call and
        /// has only ID and a required Bezeichnung of at most 200 characters.
        /// </summary>
        protected virtual void MapVorgängeArbeitsschritteStatus(EntityTypeBuilder<VorgängeArbeitsschritteStatus> config)
        {
            config.ToTable("VorgängeArbeitsschritteStatus", ValdelorSchemaName, tb => tb.UseSqlOutputClause(false));
            config.HasKey(t => t.ID);
            config.Property(t => t.ID).ValueGeneratedOnAdd();
            config.Property(t => t.Bezeichnung).HasMaxLength(200).IsRequired();
        }

        protected virtual void MapVorgängeKontaktarten(EntityTypeBuilder<VorgängeKontaktarten> config)
        {
            config.ToTable("VorgängeKontaktarten", ValdelorSchemaName, tb => tb.UseSqlOutputClause(false));
            config.HasKey(t => t.ID);
            config.Property(t => t.ID).ValueGeneratedOnAdd();
            config.Property(t => t.Bezeichnung).HasMaxLength(100).IsRequired();
            // The Mandant relationship below cascades, so removing a Mandant deletes its contact
            // types along with it.
            config.Property(t => t.MandantID);
            config.Property(t => t.Eigenschaften);

            config.ConfigureTechDatenProperty(true, false);

            // Beziehungen
            config.HasOne(t => t.Mandant).WithMany(t => t.VorgängeKontaktarten)
                .HasForeignKey(t => t.MandantID).OnDelete(DeleteBehavior.Cascade);
        }

        protected virtual void MapVorgängeOutlookConversations(EntityTypeBuilder<VorgängeOutlookConversations> config)
        {
            config.ToTable("VorgängeOutlookConversations", ValdelorSchemaName, tb => tb.UseSqlOutputClause(false));
            config.HasKey(t => t.ID);
            config.Property(t => t.ID).ValueGeneratedOnAdd();
            // ConversationID is required and limited to 50 characters, so a longer value fails
            // when it is saved.
            config.Property(t => t.ConversationID).HasMaxLength(50).IsRequired();
            // The relationship below cascades from Vorgänge, so deleting a Vorgang removes its
            // conversation links.
            config.Property(t => t.VorgangID);

            config.ConfigureTechDatenProperty(true, false);

            // Beziehungen
            config.HasOne(t => t.Vorgang).WithMany(t => t.OutlookConversations)
                .HasForeignKey(t => t.VorgangID).OnDelete(DeleteBehavior.Cascade);
        }

        protected virtual void MapVorgängeStatus(EntityTypeBuilder<VorgängeStatus> config)
        {
            config.ToTable("VorgängeStatus", ValdelorSchemaName, tb => tb.UseSqlOutputClause(false));
            config.HasKey(t => t.ID);
            config.Property(t => t.ID).ValueGeneratedOnAdd();
            // Status names are limited to 50 characters here, compared with 200 for work-step
            // status names.
            config.Property(t => t.Bezeichnung).HasMaxLength(50).IsRequired();
            // As with contact types, deleting the Mandant cascades to its status rows.
            config.Property(t => t.MandantID);
            config.Property(t => t.Eigenschaften);

            config.ConfigureTechDatenProperty(true, false);

            // Beziehungen
            config.HasOne(t => t.Mandant).WithMany(t => t.VorgängeStatus)
                .HasForeignKey(t => t.MandantID).OnDelete(DeleteBehavior.Cascade);
        }

        protected virtual void MapVorgängeStatuswechselGründe(EntityTypeBuilder<VorgängeStatuswechselGründe> config)
        {
            config.ToTable("VorgängeStatuswechselGründe", ValdelorSchemaName, tb => tb.UseSqlOutputClause(false));
            config.HasKey(t => t.ID);
            config.Property(t => t.ID).ValueGeneratedOnAdd();
            config.Property(t => t.Grund).HasMaxLength(300).IsRequired();
            // No relationship is configured for AlterStatus or NeuerStatus in this method, so it
            // declares no foreign key for them.
            config.Property(t => t.AlterStatus);
            config.Property(t => t.NeuerStatus);

            config.ConfigureTechDatenProperty(true, false);
        }

        #endregion

    }
}

/*
 * Maps contract entities and AI audit entities to SQL Server tables with the EF Core fluent API,
 * with one protected virtual method per entity type so a subclass can override a single mapping.
 * The two contract mappings sit in the Seltania schema. Each hangs off a contract version through
 * the composite key of contract number and version, and deleting that version cascades to them.
 * The two AI mappings sit in the QBASE schema and point at tenant and user rows without cascading.
 * Properties a method does not name are left to EF Core conventions.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data
{
    public partial class QlModelBuilder
    {
        #region Verträge

        /// <summary>
        /// Maps one condition row of a contract version. Besides the contract and a database, it
        /// references three products (base, module, storage), each through its own foreign key and
        /// its own inverse collection on the product, so one product can play different roles
        /// across rows.
        /// </summary>
        protected virtual void MapPriletraVerträgeBedingungen(EntityTypeBuilder<Priletra.life.data.EntityClasses.PriletraVerträgeBedingungen> config)
        {
            // With the OUTPUT clause switched off, EF Core reads the generated ID back with a
            // separate statement instead of OUTPUT INSERTED, which keeps SaveChanges working on
            // SQL Server tables that carry triggers.
            config.ToTable("PriletraVerträgeBedingungen", SeltaniaSchemaName, tb => tb.UseSqlOutputClause(false));

            //parent: Keys --------------------------------------------------------
            config.HasKey(t => t.ID);

            //parent: Properties --------------------------------------------------
            config.Property(t => t.ID).ValueGeneratedOnAdd();
            // Bare Property calls add no column settings, so type, nullability and length come
            // from the CLR type and EF Core conventions.
            config.Property(t => t.VertragsNr);
            config.Property(t => t.Beschreibung);
            config.Property(t => t.IstTextBedingung);
            config.Property(t => t.IstTnBedingung);
            config.Property(t => t.IstStoBedingung);
            config.Property(t => t.IstBenutzerBedingung);
            config.Property(t => t.IstAktivBedingung);
            config.Property(t => t.IstMitarbeiterBedingung);
            config.Property(t => t.AnzahlLizenzen);
            config.Property(t => t.Modul).HasMaxLength(50);
            config.Property(t => t.Speicherplatz);

            // Prices keep two decimal places and at most 16 digits before the point; a value such
            // as 12.345 is rounded by SQL Server to 12.35 on save.
            config.Property(t => t.Preis).HasColumnType("decimal(18,2)");
            config.Property(t => t.PreisProAnzahl).HasColumnType("decimal(18,2)");
            config.Property(t => t.PreisProSpeicherplatz).HasColumnType("decimal(18,2)");
            config.Property(t => t.BasisProduktId);
            config.Property(t => t.ModulProduktId);
            config.Property(t => t.SpeicherProduktId);
            config.Property(t => t.MandantID);
            config.Property(t => t.DatenbankID);
            config.Property(t => t.VertragVersion);
            config.Property(t => t.AnzahlInklLizenzen);
            config.Property(t => t.IstNichtTnvBedingung);
            config.Property(t => t.Eigenschaften);

            // The validity period is mapped as a complex value rather than a separate entity,
            // under the given name; its columns are defined by that helper, not here.
            config.ComplexPropertyValueType(t => t.Gültigkeitszeitraum, "Gültigkeitszeitraum");


            //parent: Value Type Properties -----------------------------------
            config.ConfigureTechDatenProperty(true, false);

            // --- Navigation: BasisProdukt ⇄ BasisQlVertragsBedingungen ---
            config.HasOne(t => t.BasisProdukt)
                .WithMany(t => t.BasisQlVertragsBedingungen)
                .HasForeignKey(t => t.BasisProduktId);

            // --- Navigation: ModulProdukt ⇄ ModulQlVertragsBedingungen ---
            config.HasOne(t => t.ModulProdukt)
                .WithMany(t => t.ModulQlVertragsBedingungen)
                .HasForeignKey(t => t.ModulProduktId);

            // --- Navigation: SpeicherProdukt ⇄ SpeicherQlVertragsBedingungen ---
            config.HasOne(t => t.SpeicherProdukt)
                .WithMany(t => t.SpeicherQlVertragsBedingungen)
                .HasForeignKey(t => t.SpeicherProduktId);

            // Datenbank
            config.HasOne(t => t.Datenbank)
                .WithMany(t => t.PriletraVerträgeBedingungen)
                .HasForeignKey(t => t.DatenbankID);

            // Vertrag (Composite FK)
            config.HasOne(t => t.Vertrag)
                .WithMany(t => t.PriletraBedingungen)
                .HasForeignKey(t => new { t.VertragsNr, t.VertragVersion })
                .OnDelete(DeleteBehavior.Cascade);
        }

        /// <summary>
        /// Maps the database records of a contract version. Deleting the contract version cascades
        /// to these rows just as it does to the conditions, and Bezeichnung is the only column here
        /// marked required.
        /// </summary>
        protected virtual void MapPriletraVerträgeDatenbanken(EntityTypeBuilder<Priletra.life.data.EntityClasses.PriletraVerträgeDatenbanken> config)
        {
            config.ToTable("PriletraVerträgeDatenbanken", SeltaniaSchemaName, tb => tb.UseSqlOutputClause(false));

            //parent: Keys --------------------------------------------------------
            config.HasKey(t => t.ID);

            //parent: Properties --------------------------------------------------
            config.Property(t => t.ID).ValueGeneratedOnAdd();
            config.Property(t => t.VertragsNr);
            config.Property(t => t.Bezeichnung).HasMaxLength(100).IsRequired();
            config.Property(t => t.DbName).HasMaxLength(50);
            config.Property(t => t.Server).HasMaxLength(50);
            config.Property(t => t.ConnectionString).HasMaxLength(500);
            config.Property(t => t.Benutzername).HasMaxLength(50);
            config.Property(t => t.Passwort).HasMaxLength(50);
            config.Property(t => t.AdminBenutzername).HasMaxLength(50);
            config.Property(t => t.AdminPasswort).HasMaxLength(50);
            config.Property(t => t.SupportBenutzername).HasMaxLength(50);
            config.Property(t => t.SupportPasswort).HasMaxLength(50);
            config.Property(t => t.IstQL5);
            config.Property(t => t.IstQL6);
            config.Property(t => t.Bemerkungen);
            config.Property(t => t.Timeout);
            config.Property(t => t.UseConnectionPooling);
            config.Property(t => t.VertragVersion);
            config.Property(t => t.Status);
            config.Property(t => t.Einrichtungszustand);
            config.Property(t => t.AdminArt);
            config.Property(t => t.Eigenschaften);

            config.ConfigureTechDatenProperty(true, false);

            // Without HasPrincipalKey, the pair (VertragsNr, VertragVersion) targets the
            // contract's primary key, so that key must consist of exactly these two values, in
            // this order and with matching types.
            config.HasOne(t => t.Vertrag)
                .WithMany(t => t.PriletraDatenbanken)
                .HasForeignKey(t => new { t.VertragsNr, t.VertragVersion })
                .OnDelete(DeleteBehavior.Cascade);
        }
        #endregion Verträge

        #region AI

        /// <summary>
        /// Mappt die <c>AiUsageLedger</c>-Tabelle im QBASE-Schema.
        /// </summary>
        protected virtual void MapAiUsageLedger(EntityTypeBuilder<Priletra.life.data.EntityClasses.AiUsageLedgerEntry> config)
        {
            // Ledger rows live in QBASE rather than the contract schema, but inserts use the same
            // no-OUTPUT path as the tables above.
            config.ToTable("AiUsageLedger", QbaseSchemaName, tb => tb.UseSqlOutputClause(false));

            // Keys
            config.HasKey(t => t.ID);

            // Properties
            config.Property(t => t.ID).ValueGeneratedOnAdd();
            config.Property(t => t.RequestId);
            config.Property(t => t.Timestamp);
            config.Property(t => t.PeriodStart);
            config.Property(t => t.PeriodEnd);
            config.Property(t => t.MandantID);
            config.Property(t => t.UserID);
            config.Property(t => t.AiFunction);
            config.Property(t => t.FoundryResource);
            config.Property(t => t.DeploymentName);
            config.Property(t => t.InputTokens);
            config.Property(t => t.OutputTokens);
            config.Property(t => t.TotalTokens);
            config.Property(t => t.DurationMs);
            config.Property(t => t.Success);
            config.Property(t => t.ErrorCode);
            config.Property(t => t.ProviderRequestId);
            config.Property(t => t.BillingMode);

            // Navigations: NoAction, damit ein Löschen eines Mandanten/Users nicht Audit-Historie mitlöscht.
            config.HasOne(t => t.Mandant)
                .WithMany()
                .HasForeignKey(t => t.MandantID)
                .OnDelete(DeleteBehavior.NoAction);

            // WithMany() with no collection makes the link one-sided, so a user has no navigation
            // to its ledger rows. With NoAction the database constraint does not cascade, so
            // ledger rows are not deleted together with a user.
            config.HasOne(t => t.User)
                .WithMany()
                .HasForeignKey(t => t.UserID)
                .OnDelete(DeleteBehavior.NoAction);

            // RequestId als alternativer Schlüssel — Idempotenz am Insert.
            config.HasAlternateKey(t => t.RequestId);
            // The composite indexes below lead with MandantID or UserID, so a query that filters
            // only on a period range relies on this separate PeriodStart index. For example, one
            // period across all tenants uses this index, while one tenant's period uses
            // (MandantID, PeriodStart).
            config.HasIndex(t => t.PeriodStart);
            config.HasIndex(t => new { t.MandantID, t.PeriodStart });
            config.HasIndex(t => new { t.UserID, t.PeriodStart });
        }

        /// <summary>
        /// Mappt die <c>AiSession</c>-Tabelle im QBASE-Schema. Eine Session erfasst einen
        /// Anwender-Aufruf mit originalem Input und vom Nutzer angenommenem Output.
        /// </summary>
        protected virtual void MapAiSession(EntityTypeBuilder<Priletra.life.data.EntityClasses.AiSession> config)
        {
            // A session row keeps one call's input and the output the user accepted; only those
            // two texts get explicit column types.
            config.ToTable("AiSession", QbaseSchemaName, tb => tb.UseSqlOutputClause(false));

            // Keys
            config.HasKey(t => t.ID);

            // Properties
            config.Property(t => t.ID).ValueGeneratedOnAdd();
            // SessionId becomes a unique, non-null alternate key. EF Core refuses to change it on
            // a tracked session, and inserting a second session with the same SessionId fails.
            config.HasAlternateKey(t => t.SessionId);
            // nvarchar(max) removes any length cap on both texts, unlike the bounded string
            // columns elsewhere in this class.
            config.Property(t => t.OriginalText).HasColumnType("nvarchar(max)");
            config.Property(t => t.AcceptedText).HasColumnType("nvarchar(max)");

            // Navigations: NoAction, damit ein Mandanten-/User-Delete keine Audit-Historie schluckt.
            config.HasOne(t => t.Mandant)
                .WithMany()
                .HasForeignKey(t => t.MandantID)
                .OnDelete(DeleteBehavior.NoAction);

            // As with the ledger, the user link has no inverse collection, and NoAction keeps
            // sessions from being removed when their user or tenant is deleted.
            config.HasOne(t => t.User)
                .WithMany()
                .HasForeignKey(t => t.UserID)
                .OnDelete(DeleteBehavior.NoAction);

            // Indizes für typische Abfragen: Mandant + Zeitraum (Dashboard), User + Zeitraum (Admin-Drilldown)
            config.HasIndex(t => new { t.MandantID, t.StartedAt });
            // Both session indexes lead with the owner column, so a StartedAt range query across
            // all tenants and users has no index of its own here.
            config.HasIndex(t => new { t.UserID, t.StartedAt });
        }

        #endregion
    }
}

/*
 * Maps four entity types onto tables in the schema named by SeltaniaSchemaName, one protected
 * virtual method per entity, each receiving the EntityTypeBuilder for its type. Each method sets
 * the table with the SQL OUTPUT clause disabled, makes ID a store-generated key, and sets column
 * limits and required flags. Some methods also map value-type members through the
 * ComplexPropertyValueType extension and add foreign-key relationships to parent entities. Because
 * the methods are virtual, a derived builder can replace the mapping for a single entity.
 */
using System;
using System.Text.Json;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.Extensions.DependencyInjection;

using Priletra.life.data.Extensions;
using Priletra.life.data.EntityClasses;

using Microsoft.EntityFrameworkCore.Metadata.Conventions;

using Raldero.Types.Enums;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data
{
    /// <summary>
    /// Erstellt aus dem Klassenmodell (Datenbankentitäten) ein EntityFramework-Modell
    /// </summary>
    public partial class QlModelBuilder
    {
        /// <summary>
        /// Product name is capped at 100 characters and Bezeichnung is mandatory. EF Core does not
        /// check lengths on save, so a longer value fails in the database rather than in the
        /// client.
        /// </summary>
        protected virtual void MapPriletraInstallations(EntityTypeBuilder<PriletraInstallations> config)
        {
            // The Seltania schema table; the SQL OUTPUT clause is turned off for saves, which SQL
            // Server requires when the table carries triggers, since it then reads generated
            // values back by a separate query.
            config.ToTable("PriletraInstallations", SeltaniaSchemaName, tb => tb.UseSqlOutputClause(false));

            config.HasKey(t => t.ID);

            // An ID left at its CLR default on insert is not sent, and EF reads back the value the
            // database generates.
            config.Property(t => t.ID).ValueGeneratedOnAdd();
            config.Property(t => t.Produkt).HasMaxLength(100).IsRequired();
            config.Property(t => t.Bezeichnung).IsRequired();
            // Properties listed without settings keep EF conventions, so column nullability
            // follows whether each CLR type is nullable.
            config.Property(t => t.Beschreibung);
            config.Property(t => t.Status);
            config.Property(t => t.Modus);
            config.Property(t => t.Priorität);
            config.Property(t => t.Freigabedatum);
            config.Property(t => t.Statusdatum);
            config.Property(t => t.Statusgrund);
            // Under EF's default-value rule, an enum value equal to the CLR default (0) is treated
            // as unset on insert, so the database default Both is stored instead.
            config.Property(t => t.PlatformArchitektur).IsRequired().HasDefaultValue(PlatformArchitektur.Both);
            config.Property(t => t.DownloadUrl);
            config.Property(t => t.BeschreibungUrl);
            config.Property(t => t.DownloadCrc);
            config.Property(t => t.DownloadHash);
            config.Property(t => t.DownloadGröße);
            config.Property(t => t.MsiCommandLine);
            config.Property(t => t.KundenNr);
            config.Property(t => t.RequiredIDs);
            config.Property(t => t.DownloadUrlAlternativ);
            config.Property(t => t.Bemerkung);
            config.Property(t => t.RegistryCondition);

            // MinVersion and Version go through the value-type helper instead of Property, each
            // with its own name string.
            config.ComplexPropertyValueType(t => t.MinVersion, "MinVersion");
            config.ComplexPropertyValueType(t => t.Version, "Version");
        }

        /// <summary>
        /// Each invoice participant row hangs off both a Datenbank and a Rechnungsposition.
        /// </summary>
        protected virtual void MapPriletraRechnungenTn(EntityTypeBuilder<PriletraRechnungenTn> config)
        {
            config.ToTable("PriletraRechnungenTn", SeltaniaSchemaName, tb => tb.UseSqlOutputClause(false));

            config.HasKey(t => t.ID);

            config.Property(t => t.ID).ValueGeneratedOnAdd();
            config.Property(t => t.RechnungspositionID);
            config.Property(t => t.TnVID);
            config.Property(t => t.DatenbankID);
            config.Property(t => t.AuftragID);
            config.Property(t => t.Auftragname).HasMaxLength(255).IsRequired();

            // These three value types pass false as the extra helper argument, unlike the
            // installation versions, which use the helper's default.
            config.ComplexPropertyValueType(t => t.AktivZeitraum, "AktivZeitraum", false);
            config.ComplexPropertyValueType(t => t.Name, "Name", false);
            config.ComplexPropertyValueType(t => t.Teilnahmezeitraum, "Teilnahmezeitraum", false);

            // Deleting a Datenbank also deletes its rows here: EF cascades tracked entities, and
            // the foreign key cascades the rest in the database.
            config.HasOne(t => t.Datenbank)
                .WithMany(p => p.PriletraRechnungenTn)
                .HasForeignKey(t => t.DatenbankID)
                .OnDelete(DeleteBehavior.Cascade);
            // Deleting an invoice position cascades the same way, and the back-navigation on the
            // position is InternQRT.
            config.HasOne(t => t.Rechnungsposition)
                .WithMany(p => p.InternQRT)
                .HasForeignKey(t => t.RechnungspositionID)
                .OnDelete(DeleteBehavior.Cascade);
        }

        protected virtual void MapPriletraSupportReports(EntityTypeBuilder<PriletraSupportReports> config)
        {
            config.ToTable("PriletraSupportReports", SeltaniaSchemaName, tb => tb.UseSqlOutputClause(false));

            config.HasKey(t => t.ID);

            config.Property(t => t.ID).ValueGeneratedOnAdd();
            config.Property(t => t.Datum);
            // Only the activation number, database name, user name, login, title and message text
            // are mandatory, and the activation number allows at most 10 characters.
            config.Property(t => t.AktivierungsNr).HasMaxLength(10).IsRequired();
            config.Property(t => t.DbName).HasMaxLength(50).IsRequired();
            config.Property(t => t.Benutzername).HasMaxLength(200).IsRequired();
            config.Property(t => t.BenutzerLoginName).HasMaxLength(50).IsRequired();
            config.Property(t => t.BenutzerEMail).HasMaxLength(100);
            config.Property(t => t.BenutzerTelefon).HasMaxLength(50);
            config.Property(t => t.BenutzerKommentar);
            config.Property(t => t.Titel).HasMaxLength(500).IsRequired();
            config.Property(t => t.MessageText).IsRequired();
            config.Property(t => t.Status);
            config.Property(t => t.PcEingenschaften);
            config.Property(t => t.MsgGuid);

            // The shared technical-data columns come from the generic extension, with flags true
            // and false.
            config.ConfigureTechDatenProperty<PriletraSupportReports>(true, false);
        }

        protected virtual void MapPriletraTnStatistik(EntityTypeBuilder<PriletraTnStatistik> config)
        {
            config.ToTable("PriletraTnStatistik", SeltaniaSchemaName, tb => tb.UseSqlOutputClause(false));

            config.HasKey(t => t.ID);

            config.Property(t => t.ID).ValueGeneratedOnAdd();
            config.Property(t => t.DatenbankID);
            config.Property(t => t.Tn);
            config.Property(t => t.TnAktiv);
            config.Property(t => t.TnInaktiv);
            config.Property(t => t.TnAbgebrochen);
            config.Property(t => t.TnBeendet);
            config.Property(t => t.Maßnahmen);
            config.Property(t => t.MaßnahmenEmaw);
            config.Property(t => t.MaßnahmenBamf);
            config.Property(t => t.Standorte);
            config.Property(t => t.Mandanten);
            config.Property(t => t.Ma);
            config.Property(t => t.MaAktiv);
            config.Property(t => t.Benutzer);
            config.Property(t => t.BenutzerAktiv);
            config.Property(t => t.Erfassungsdatum);
            // The counting period is stored through the value-type helper, with false as its extra
            // argument.
            config.ComplexPropertyValueType(t => t.Zeitraum, "Zeitraum", false);

            // No OnDelete is set, so EF convention decides. Deletes cascade when DatenbankID is
            // non-nullable, and the foreign key is set to null on tracked entities when it is
            // nullable.
            config.HasOne(t => t.Datenbank)
                .WithMany(p => p.PriletraTnStatistik)
                .HasForeignKey(t => t.DatenbankID);
        }
    }
}

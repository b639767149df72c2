/*
 * Maps the Unterrichtsplanung entity onto a table in the ZallelioSchemaName schema with the EF
 * Core fluent API. It sets column lengths and names, links each row to a Standort, a Lehrkraft and
 * a Teilnahmeverlauf, and maps seven weekday values plus a date range through the
 * ComplexPropertyValueType helper.
 */
using Priletra.life.data.EntityClasses;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Priletra.life.data
{
    /// <summary>
    /// Additional model builder for entries in this namespace
    /// </summary>
    public partial class QlModelBuilder
    {
        /// <summary>
        /// Extend as appropriate
        /// </summary>
        /// <param name="config">The fluent model builder for this type</param>
        protected virtual void MapUnterrichtsplanung(EntityTypeBuilder<Unterrichtsplanung> config)
        {
            //DB mapping
            config.ToTable("Unterrichtsplanung", ZallelioSchemaName, tb =>
            {
                // Makes EF Core's SQL Server provider save rows without an OUTPUT clause, so saves
                // still work if the table has triggers.
                tb.UseSqlOutputClause(false);
                tb.Property(t => t.ID);
            });

            //Property Min/Max Settings
            config.Property(t => t.Bemerkung);

            config.Property(t => t.Bezeichnung).HasMaxLength(100);
            // The text property LehrkraftQL5 is stored in the column "Lehrkraft"; the Lehrkraft
            // navigation below uses LehrkraftID, not this column.
            config.Property(t => t.LehrkraftQL5).HasColumnName("Lehrkraft").HasMaxLength(100);
            config.Property(t => t.LehrkraftID);
            config.Property(t => t.StandortID);
            config.Property(t => t.TeilnahmeverlaufID);
            config.Property(t => t.Lerninhalte);
            config.Property(t => t.Methoden);

            //Relationship
            config
                .HasOne(t => t.Standort)
                .WithMany(t => t.Unterrichtsplanung)
                .HasForeignKey(t => t.StandortID);

            // Deleting a Lehrkraft also deletes its planning rows; the other two relationships
            // keep EF Core's default delete behavior.
            config
                .HasOne(t => t.Lehrkraft)
                .WithMany(t => t.Unterrichtsplanung)
                .HasForeignKey(t => t.LehrkraftID)
                .OnDelete(DeleteBehavior.Cascade);

            config
                .HasOne(t => t.Teilnahmeverlauf)
                .WithMany(t => t.Unterrichtsplanung)
                .HasForeignKey(t => t.TeilnahmeverlaufID);

            // Each weekday value goes through the same helper, with its day abbreviation passed as
            // a name.
            config.ComplexPropertyValueType(t => t.Mo, "Mo");
            config.ComplexPropertyValueType(t => t.Di, "Di");
            config.ComplexPropertyValueType(t => t.Mi, "Mi");
            config.ComplexPropertyValueType(t => t.Do, "Do");
            config.ComplexPropertyValueType(t => t.Fr, "Fr");
            config.ComplexPropertyValueType(t => t.Sa, "Sa");
            config.ComplexPropertyValueType(t => t.So, "So");
            // Zeitraum is given two names, DatumVon and DatumBis, plus a false flag.
            config.ComplexPropertyValueType(t => t.Zeitraum, "DatumVon", "DatumBis", false);
        }




    }
}

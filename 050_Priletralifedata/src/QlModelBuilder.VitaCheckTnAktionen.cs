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
        protected virtual void MapVitaCheckTnAktionen(EntityTypeBuilder<VitaCheckTnAktionen> config)
        {
            //DB mapping
            config.ToTable("VitaCheckTnAktionen", ZallelioSchemaName, tb =>
            {
                // OUTPUT clause disabled as for the other tables, so generated values are fetched
                // by a separate query.
                tb.UseSqlOutputClause(false);
                tb.Property(t => t.ID);
            });

            //Property Min/Max Settings
            config.Property(t => t.VitaCheckTnKategorieID);
            // StatusID is stored in the column named Status, while the Status navigation uses this
            // key.
            config.Property(t => t.StatusID).HasColumnName("Status");
            // Zeitraum is free text of at most 100 characters here, not a date range.
            config.Property(t => t.Zeitraum).HasMaxLength(100);
            // Aktion is required; Ort is limited to 200 characters.
            config.Property(t => t.Aktion).IsRequired();
            config.Property(t => t.Ort).HasMaxLength(200);
            config.Property(t => t.Ergebnis);

            //Relationship
            config
                .HasOne(t => t.Kategorie)
                .WithMany(t => t.Aktionen)
                .HasForeignKey(t => t.VitaCheckTnKategorieID);

            // Actions point to a status row, so a status referenced by actions cannot be removed
            // without handling those rows.
            config
                .HasOne(t => t.Status)
                .WithMany(t => t.VitaCheckTnAktionen)
                .HasForeignKey(t => t.StatusID);
        }




    }
}

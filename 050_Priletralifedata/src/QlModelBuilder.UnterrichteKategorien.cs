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
        protected virtual void MapUnterrichteKategorien(EntityTypeBuilder<UnterrichteKategorien> config)
        {
            //DB mapping
            config.ToTable("UnterrichteKategorien", ZallelioSchemaName, tb => tb.UseSqlOutputClause(false));

            //PK Generation Settings
            config.HasKey(t => t.ID);
            // The database generates IDs, so an ID set by the caller before insert is not kept.
            config.Property(t => t.ID).ValueGeneratedOnAdd();

            //Property Min/Max Settings
            config.Property(t => t.MandantID);
            // Bezeichnung is mandatory and at most 200 characters; a longer value fails when
            // saved.
            config.Property(t => t.Bezeichnung).HasMaxLength(200).IsRequired();
            config.Property(t => t.Beschreibung);
            config.Property(t => t.Eigenschaften);

            // Shares the technical data settings with the absence and attendance tables.
            config.ConfigureTechDatenProperty(true, false);

            //Relationship
            config
                .HasOne(t => t.Mandant)
                .WithMany(t => t.UnterrichteKategorien)
                .HasForeignKey(t => t.MandantID);
        }




    }
}

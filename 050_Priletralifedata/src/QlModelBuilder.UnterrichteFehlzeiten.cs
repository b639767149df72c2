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
        protected virtual void MapUnterrichteFehlzeiten(EntityTypeBuilder<UnterrichteFehlzeiten> config)
        {
            //DB mapping
            config.ToTable("UnterrichteFehlzeiten", ZallelioSchemaName, tb => tb.UseSqlOutputClause(false));

            //PK Generation Settings
            config.HasKey(t => t.ID);
            // IDs come from the database on insert, so new entities must be saved before their ID
            // is used as a foreign key.
            config.Property(t => t.ID).ValueGeneratedOnAdd();

            //Property Min/Max Settings
            config.Property(t => t.KlassenbuchID);
            // A Fehlzeit belongs to both a Klassenbuch and a TnReg through independent keys.
            config.Property(t => t.TnRegID);
            config.Property(t => t.DauerMin);
            config.Property(t => t.Bemerkungen);
            config.Property(t => t.Eigenschaften);

            // Shared technical data columns are configured here, with the flags passed in the same
            // way as for the other Unterrichte tables.
            config.ConfigureTechDatenProperty(true, false);

            //Relationship
            config
                .HasOne(t => t.Klassenbuch)
                .WithMany(t => t.Fehlzeiten)
                .HasForeignKey(t => t.KlassenbuchID);

            // Deletion behavior follows the Entity Framework default, which depends on whether
            // TnRegID is nullable.
            config
                .HasOne(t => t.TnReg)
                .WithMany(t => t.UnterrichteFehlzeiten)
                .HasForeignKey(t => t.TnRegID);
        }




    }
}

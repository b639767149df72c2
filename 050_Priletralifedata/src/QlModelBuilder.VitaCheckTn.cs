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
        protected virtual void MapVitaCheckTn(EntityTypeBuilder<VitaCheckTn> config)
        {
            //DB mapping
            config.ToTable("VitaCheckTn", ZallelioSchemaName, tb =>
            {
                // Generated values are read back without an OUTPUT clause, which keeps inserts
                // working when the table has triggers.
                tb.UseSqlOutputClause(false);
                tb.Property(t => t.ID);
            });

            //Property Min/Max Settings
            config.Property(t => t.Bezeichnung).IsRequired();
            // Links the check to a participation; Vorlage is a separate, independent reference.
            config.Property(t => t.TeilnahmeverlaufID);
            config.Property(t => t.VorlageID);

            //Relationship
            config
                .HasOne(t => t.Teilnahmeverlauf)
                .WithMany(t => t.VitaCheck)
                .HasForeignKey(t => t.TeilnahmeverlaufID);

            // Deletion behavior with respect to the Vorlage follows the Entity Framework default
            // for the key's nullability.
            config
                .HasOne(t => t.Vorlage)
                .WithMany(t => t.VitaCheckTn)
                .HasForeignKey(t => t.VorlageID);
        }




    }
}

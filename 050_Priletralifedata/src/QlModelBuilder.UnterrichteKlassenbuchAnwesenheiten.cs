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
        protected virtual void MapUnterrichteKlassenbuchAnwesenheiten(EntityTypeBuilder<UnterrichteKlassenbuchAnwesenheiten> config)
        {
            //DB mapping
            config.ToTable("UnterrichteKlassenbuchAnwesenheiten", ZallelioSchemaName, tb => tb.UseSqlOutputClause(false));

            //PK Generation Settings
            config.HasKey(t => t.ID);
            // IDs are assigned by the database on insert.
            config.Property(t => t.ID).ValueGeneratedOnAdd();

            //Property Min/Max Settings
            config.Property(t => t.Bemerkungen);
            // Each attendance row is linked to one Klassenbuch and one TnReg; uniqueness of this
            // pair is not enforced by this mapping.
            config.Property(t => t.KlassenbuchID);
            config.Property(t => t.Status);
            config.Property(t => t.TnRegID);
            // Late and extension times are plain columns; their unit and range are not checked
            // here.
            config.Property(t => t.Verspätungszeit);
            config.Property(t => t.Verlängerungszeit);

            // Technical data columns use the same flags as the other class register tables.
            config.ConfigureTechDatenProperty(true, false);

            //Relationship
            config
                .HasOne(t => t.Klassenbuch)
                .WithMany(t => t.Anwesenheiten)
                .HasForeignKey(t => t.KlassenbuchID);

            // A TnReg reaches attendance records through Anwesenheiten and absences through
            // UnterrichteFehlzeiten.
            config
                .HasOne(t => t.TnReg)
                .WithMany(t => t.Anwesenheiten)
                .HasForeignKey(t => t.TnRegID);
        }




    }
}

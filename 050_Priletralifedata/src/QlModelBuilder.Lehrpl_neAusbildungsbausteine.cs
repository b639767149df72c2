/*
 * Maps the LehrpläneAusbildungsbausteine entity with Entity Framework Core onto its table in the
 * ZallelioSchemaName schema. Saves run without the SQL OUTPUT clause, and three text columns get
 * length limits.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.data
{

    public partial class QlModelBuilder
    {
        protected virtual void MapLehrpläneAusbildungsbausteine(EntityTypeBuilder<LehrpläneAusbildungsbausteine> config)
        {
            config
                .ToTable("LehrpläneAusbildungsbausteine", ZallelioSchemaName, tb =>
                {
                    // Without the OUTPUT clause, EF Core reads store-generated values back by
                    // other means, a mode SQL Server requires on tables that have triggers.
                    tb.UseSqlOutputClause(false);
                    tb
                        .Property(t => t.ID);
                })

                .Property(t => t.Berufsbezeichnung)
                .HasMaxLength(250);

            config.Property(t => t.StellungGesamtausbildung)
                  .HasMaxLength(255);
            config.Property(t => t.Ausbildungsjahr);
            config.Property(t => t.Anwendungsbereich)
                   .HasMaxLength(255);
        }
    }
}

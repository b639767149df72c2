/*
 * Maps LehrpläneQualifizierungsbausteine onto its table in the ZallelioSchemaName schema, turning
 * off the SQL OUTPUT clause on saves and limiting Berufsbezeichnung to 250 characters.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.data
{

    public partial class QlModelBuilder
    {
        protected virtual void MapLehrpläneQualifizierungsbausteine(EntityTypeBuilder<LehrpläneQualifizierungsbausteine> config)
        {
            config
                .ToTable("LehrpläneQualifizierungsbausteine", ZallelioSchemaName, tb =>
                {
                    tb.UseSqlOutputClause(false);
                    // Naming ID on the table builder only opens a per-table column override, and
                    // nothing is set on it here.
                    tb
                        .Property(t => t.ID);
                })

                .Property(t => t.Berufsbezeichnung)
                .HasMaxLength(250);
        }
    }
}

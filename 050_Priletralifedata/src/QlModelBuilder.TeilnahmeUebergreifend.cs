/*
 * Maps UnterrichteTnReg, a row joining a Unterricht to a Teilnahmeverlauf, onto its table without
 * the SQL OUTPUT clause. It has a database-generated key and a value-type complex property for a
 * differing period. Two relationships follow: to Teilnahmeverlauf, listed there as
 * UnterrichteTnReg, and to Unterricht, listed there as TnReg.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Priletra.life.data.EntityClasses;




using Raldero.Types;
using Raldero.Types.Enums;

using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data
{
    public partial class QlModelBuilder
    {

		protected virtual void MapUnterrichteTnReg(EntityTypeBuilder<UnterrichteTnReg> config)
        {
            config.ToTable("UnterrichteTnReg", ZallelioSchemaName, tb => { tb.UseSqlOutputClause(false); })
                .HasKey(t => t.ID);
            // The key is generated by the database on insert.
            config.Property(t => t.ID).ValueGeneratedOnAdd();
            
            config.Property(t => t.UnterrichtID);
            config.Property(t => t.TeilnahmeverlaufID);


            config.Property(t => t.Bemerkungen);
            config.Property(t => t.ÜbernahmeDoku);
            config.Property(t => t.Status);

            config.ComplexPropertyValueType(t => t.AbweichenderZeitraum, "AbweichenderZeitraum");
            
            // ──────────────────── Beziehungen ──────────────────── 
            config
                .HasOne(t => t.Teilnahmeverlauf)
                .WithMany(t => t.UnterrichteTnReg)
                .HasForeignKey(t => t.TeilnahmeverlaufID);
            config
                .HasOne(t => t.Unterricht)
                .WithMany(t => t.TnReg)
                .HasForeignKey(t => t.UnterrichtID);
                
                
             // The technical data columns are configured last, with the flags true and false.
             // Leistungen calls the same helper without arguments.
             config.ConfigureTechDatenProperty(true, false);
        }
    }
}

/*
 * Maps Unterrichtsdurchführung onto the table Unterrichtsdurchfuehrung, disabling the SQL OUTPUT
 * clause. Thema and LehrkraftQL5 are stored under other column names. The UE complex type is
 * spread over its own explicitly named columns plus a nested Zeitraum. Four relationships then
 * link each row to Lehrkraft, Teilnahmeverlauf, Unterricht and UnterrichteInhalt.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data
{

    public partial class QlModelBuilder
    {
        protected virtual void MapUnterrichtsdurchführung(EntityTypeBuilder<Unterrichtsdurchführung> config)
        {
            // The table name is spelled with "ue" while the entity uses "ü", so the string must
            // keep matching the table in the database.
            config
                .ToTable("Unterrichtsdurchfuehrung", ZallelioSchemaName, tb =>
                {
                    tb.UseSqlOutputClause(false);
                    tb
                        .Property(t => t.ID);
                })
                .Property(t => t.TeilnahmeverlaufID);
            
            config.Property(t => t.Bemerkung);
            // Thema is stored in the column Bezeichnung.
            config
                .Property(t=> t.Thema)
                .HasColumnName("Bezeichnung");

            // LehrkraftQL5 is free text in the column Lehrkraft, capped at 100 characters. It is
            // separate from LehrkraftID and the Lehrkraft relationship below.
            config.Property(t => t.LehrkraftQL5)
                .HasColumnName("Lehrkraft")
                  .HasMaxLength(100);
            config.Property(t => t.Lerninhalte);
            config.Property(t => t.KursbuchID);
            config.Property(t => t.LehrkraftID);
            config.Property(t => t.UnterrichteInhaltID);
            config.Property(t => t.UnterrichtID);
            config.Property(t => t.Methoden);
			// UE is stored inline in this table. Each of its members gets a fixed column name, so
			// renaming a member in code does not change the schema.
			config.ComplexProperty(t => t.UE, b =>
			{
				b.Property(t => t.IstBerechnet).HasColumnName("UEIstBerechnet");
				b.Property(t => t.UE).HasColumnName("UE");
				b.Property(t => t.UeBasis).HasColumnName("UEUeBasis");
				// The nested Zeitraum goes through the same helper that Leistungen uses for its
				// Zeitraum.
				b.ComplexPropertyValueType(t => t.Zeitraum, "Zeitraum");
				// Marking UE required means EF Core expects a UE value on every saved row rather
				// than allowing it to be null.
				b.IsRequired();
			});
            
            // ──────────────────── Beziehungen ──────────────────── 
            config
                .HasOne(t => t.Lehrkraft)
                .WithMany(t => t.Unterrichtsdurchführung)
                .HasForeignKey(t => t.LehrkraftID);
            config
                .HasOne(t => t.Teilnahmeverlauf)
                .WithMany(t => t.Unterrichtsdurchfuehrung)
                .HasForeignKey(t => t.TeilnahmeverlaufID);
            config
                .HasOne(t => t.Unterricht)
                .WithMany(t => t.Unterrichtsdurchführung)
                .HasForeignKey(t => t.UnterrichtID);
            // UnterrichteInhaltID links each row to the content entry it covers, and that entry
            // collects its rows in Unterrichtsdurchführung.
            config
                .HasOne(t => t.UnterrichteInhalt)
                .WithMany(t => t.Unterrichtsdurchführung)
                .HasForeignKey(t => t.UnterrichteInhaltID);
        }
    }
}

using Microsoft.EntityFrameworkCore.Migrations;

namespace Priletra.life.data.Migrations;

public partial class InitialCreate : Migration
{
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        migrationBuilder.CreateTable(
            name: "Unterrichte",
            constraints: table =>
            {
                // Each lesson row is identified by ID alone.
                table.PrimaryKey("PK_Unterrichte", x => x.ID);
                table.ForeignKey("FK_Unterrichte_Auftraege_AuftragID", x => x.AuftragID, "Auftraege", "ID", "QBASE");
                // LehrplanID and KategorieID reference tables in the ZALLELIO schema, while the other
                // keys point into QBASE; moving a principal table to another schema means changing
                // the schema argument here.
                table.ForeignKey("FK_Unterrichte_Lehrpläne_LehrplanID", x => x.LehrplanID, "Lehrpläne", "ID", "ZALLELIO");
                // The teacher key references the PersonenBase table, not a teacher-specific table.
                table.ForeignKey("FK_Unterrichte_PersonenBase_LehrkraftID", x => x.LehrkraftID, "PersonenBase", "ID", "QBASE");
                table.ForeignKey("FK_Unterrichte_Produkte_ProduktID", x => x.ProduktID, "Produkte", "ID", "QBASE");
                table.ForeignKey("FK_Unterrichte_UnterrichteKategorien_KategorieID", x => x.KategorieID, "UnterrichteKategorien", "ID", "ZALLELIO");
            });
    }
}

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Priletra.life.data.Migrations
{
    [DbContext(typeof(QlDataContext))]
    [Migration("20250103134155_InitialCreate")]
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Each row is removed when either its EntryBase row or its linked Teilnahmeverlauf row
            // is deleted, since both foreign keys cascade. The table is created without a schema
            // argument, so it lands in the default schema even though both principals sit in ZALLELIO
            // and QBASE.
            migrationBuilder.CreateTable(
                name: "Testergebnisse",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false),
                    TeilnahmeverlaufID = table.Column<int>(type: "int", nullable: true),
                    Leiter = table.Column<int>(type: "int", nullable: false),
                    Instruktor = table.Column<int>(type: "int", nullable: false),
                    KurSta = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Kurtst = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Kuerzel = table.Column<string>(type: "nvarchar(450)", nullable: false)
                },
                constraints: table =>
                {
                    // ID is both the primary key and the foreign key to EntryBase, so each base
                    // entry has at most one test result, and ID values come from EntryBase rather
                    // than from an identity column.
                    table.PrimaryKey("PK_Testergebnisse", x => x.ID);
                    table.ForeignKey(
                        name: "FK_Testergebnisse_EntryBase_ID",
                        column: x => x.ID,
                        principalTable: "EntryBase",
                        principalColumn: "ID",
                        principalSchema: "ZALLELIO",
                        onUpdate: ReferentialAction.NoAction,
                        onDelete: ReferentialAction.Cascade);
                    // TeilnahmeverlaufID is nullable, so a result may exist without a
                    // participation record; a null value never triggers this cascade.
                    table.ForeignKey(
                        name: "FK_Testergebnisse_Teilnahmeverlauf_TeilnahmeverlaufID",
                        column: x => x.TeilnahmeverlaufID,
                        principalTable: "Teilnahmeverlauf",
                        principalColumn: "ID",
                        principalSchema: "QBASE",
                        onUpdate: ReferentialAction.NoAction,
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}

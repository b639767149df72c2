/*
 * Creates the SozialanalyseTnProfile and ProfilingTn tables in the InitialCreate migration for
 * QlDataContext. Each row links to a QBASE.Teilnahmeverlauf row and to a row in a ZALLELIO table,
 * and stores an AusgabeJson text and a Transaktion number. Every foreign key cascades on delete.
 * The referenced tables must already exist when Up runs. The two new tables do not reference each
 * other, so their creation order does not matter.
 */
namespace Priletra.life.data.Migrations
{
    using System.Linq.Expressions;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

    [DbContext(typeof(QlDataContext))]
    [Migration("20250103134155_InitialCreate")]
    public partial class InitialCreate : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <summary>
        /// Generated API method.
        /// </summary>
        /// <param name="migrationBuilder">Migration builder.</param>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Both tables use ID as primary key and as a foreign key to ZALLELIO.EntryBase, so each
            // row shares its key with exactly one EntryBase row and cannot exist without it.
            migrationBuilder.CreateTable(
                name: "SozialanalyseTnProfile",
                columns: table => new
                {
                    ID = table.Column<long>(type: "bigint", nullable: false),
                    ProfilID = table.Column<int>(type: "int", nullable: false),
                    TeilnahmeverlaufID = table.Column<int>(type: "int", nullable: false),
                    AusgabeJson = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Transaktion = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // No schema is given for either new table, so both are created in the default
                    // schema, unlike the ZALLELIO and QBASE tables they point to.
                    table.PrimaryKey("PK_SozialanalyseTnProfile", x => x.ID);
                    table.ForeignKey(
                        name: "FK_SozialanalyseTnProfile_EntryBase_ID",
                        column: x => x.ID,
                        principalTable: "EntryBase",
                        principalColumn: "ID",
                        principalSchema: "ZALLELIO",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a Sozialanalyseprofile row also deletes every
                    // SozialanalyseTnProfile row whose ProfilID points to it.
                    table.ForeignKey(
                        name: "FK_SozialanalyseTnProfile_Sozialanalyseprofile_ProfilID",
                        column: x => x.ProfilID,
                        principalTable: "Sozialanalyseprofile",
                        principalColumn: "ID",
                        principalSchema: "ZALLELIO",
                        onDelete: ReferentialAction.Cascade);
                    // Both new tables cascade from Teilnahmeverlauf, so deleting one
                    // Teilnahmeverlauf row removes its rows in both tables.
                    table.ForeignKey(
                        name: "FK_SozialanalyseTnProfile_Teilnahmeverlauf_TeilnahmeverlaufID",
                        column: x => x.TeilnahmeverlaufID,
                        principalTable: "Teilnahmeverlauf",
                        principalColumn: "ID",
                        principalSchema: "QBASE",
                        onDelete: ReferentialAction.Cascade);
                });

            // No store types are given for these columns, so the provider derives them from the
            // CLR types and from maxLength. Unlike the first table, AusgabeJson and Transaktion
            // are nullable here.
            migrationBuilder.CreateTable(
                name: "ProfilingTn",
                columns: table => new
                {
                    ID = table.Column<long>(nullable: false),
                    ProfilvorlageID = table.Column<int>(nullable: false),
                    TeilnahmeverlaufID = table.Column<int>(nullable: false),
                    AusgabeJson = table.Column<string>(maxLength: 2147483647, nullable: true),
                    Transaktion = table.Column<int>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ProfilingTn", x => x.ID);
                    table.ForeignKey(
                        name: "FK_ProfilingTn_EntryBase_ID",
                        column: x => x.ID,
                        principalTable: "EntryBase",
                        principalColumn: "ID",
                        principalSchema: "ZALLELIO",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a ProfilingVorlagen row also deletes every ProfilingTn row that
                    // references it through ProfilvorlageID.
                    table.ForeignKey(
                        name: "FK_ProfilingTn_ProfilingVorlagen_ProfilvorlageID",
                        column: x => x.ProfilvorlageID,
                        principalTable: "ProfilingVorlagen",
                        principalColumn: "ID",
                        principalSchema: "ZALLELIO",
                        onDelete: ReferentialAction.Cascade);
                    // Teilnahmeverlauf lives in the QBASE schema while the other principals are in
                    // ZALLELIO, so this migration spans both schemas.
                    table.ForeignKey(
                        name: "FK_ProfilingTn_Teilnahmeverlauf_TeilnahmeverlaufID",
                        column: x => x.TeilnahmeverlaufID,
                        principalTable: "Teilnahmeverlauf",
                        principalColumn: "ID",
                        principalSchema: "QBASE",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}

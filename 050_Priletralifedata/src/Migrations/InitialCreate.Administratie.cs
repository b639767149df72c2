/*
 * Creates the Administratie table on SQL Server as the Up step of an Entity Framework Core
 * migration bound to QlDataContext. EF Core records the id in the Migration attribute in its
 * migrations history table once Up has run, so applying the migrations again skips this step.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(QlDataContext))]
    [Migration("20250103134155_InitialCreate")]
    public partial class InitialCreate : Migration {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The id column is an identity seeded at 1 and incremented by 1, so inserts leave it
            // to the database, and it alone forms PK_Administratie. Columns marked nullable:
            // false, such as naam, the int id columns, blokkade, Jaarafsluiting, ClonOmzetmdt and
            // ClonOmzeOscode, reject NULL on insert. Each maxLength becomes an nvarchar(n) limit:
            // a five-character Oscode exceeds nvarchar(4) and the write fails. No foreign keys or
            // indexes are declared, so tb_id, tarief_id, menu_id and onderdeel_id are plain int
            // columns here.
            migrationBuilder.CreateTable(
                name: "Administratie",
                columns: table => new
                {
                    id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    tenantid = table.Column<int>(type: "int", nullable: false),
                    naam = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: false),
                    code = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                    omschrijving = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    tb_id = table.Column<int>(type: "int", nullable: false),
                    tarief_id = table.Column<int>(type: "int", nullable: false),
                    opmerking = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    menu_id = table.Column<int>(type: "int", nullable: false),
                    weergavenaam = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                    onderdeel_id = table.Column<int>(type: "int", nullable: false),
                    blokkade = table.Column<bool>(type: "bit", nullable: false),
                    ingebruikmdt = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Oscode = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    ClonOmzetmdt = table.Column<DateTime>(type: "datetime2", nullable: false),
                    ClonOmzeOscode = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                    OmzetMdt = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Omzetoscode = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    Jaarafsluiting = table.Column<bool>(type: "bit", nullable: false),
                    JaarafMdt = table.Column<DateTime>(type: "datetime2", nullable: true),
                    JaarAfOscode = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    Versie = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    ProcesID = table.Column<int>(type: "int", nullable: true),
                    Proceserror = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table => table.PrimaryKey("PK_Administratie", x => x.id));
        }
    }
}

/*
 * Creates the Filterfelder table for an Entity Framework Core migration that this partial
 * declaration of InitialCreate takes part in. The DbContext attribute binds the migration to
 * QlDataContext. The Migration attribute gives the identifier EF Core uses to order migrations and
 * to record which ones have been applied. Up runs the schema steps in order: it declares every
 * column, then adds a primary key on the identity column ID and a foreign key from MandantID to
 * Mandanten in the QBASE schema.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Priletra.life.data.Migrations;

[DbContext(typeof(QlDataContext))]
[Migration("20250103134155_InitialCreate")]
public partial class InitialCreate : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // CreateTable passes no schema, so the table goes into the connection's default schema,
        // while the foreign key below names QBASE for its principal table. Every column is
        // declared nullable: false, so each insert must supply every column. The nvarchar lengths
        // are enforced by SQL Server; for example, a Kluser value of 21 characters is rejected.
        // ID's SqlServer:Identity annotation "1, 1" means seed 1 and increment 1, so the database
        // assigns 1, 2, 3 and so on. Callers therefore must not set ID. UeberFilter as
        // decimal(15,2) keeps 13 digits before the point and 2 after, so 12345.678 is stored as
        // 12345.68.
        migrationBuilder.CreateTable(
            name: "Filterfelder",
            columns: table => new
            {
                ID = table.Column<int>(type: "int", nullable: false)
                    .Annotation("SqlServer:Identity", "1, 1"),
                MandantID = table.Column<int>(type: "int", nullable: false),
                Kluser = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: false),
                Benutzerstufe = table.Column<short>(type: "smallint", nullable: false),
                AnwendungSubsystem = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: false),
                ReportNr = table.Column<string>(type: "nvarchar(10)", maxLength: 10, nullable: false),
                ReportSort = table.Column<string>(type: "nvarchar(10)", maxLength: 10, nullable: false),
                FarbprofilName = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: false),
                Fontsize = table.Column<string>(type: "nvarchar(15)", maxLength: 15, nullable: false),
                FilterSort = table.Column<int>(type: "int", nullable: false),
                VonFilter = table.Column<string>(type: "nvarchar(30)", maxLength: 30, nullable: false),
                BisFilter = table.Column<string>(type: "nvarchar(30)", maxLength: 30, nullable: false),
                UeberFilter = table.Column<decimal>(type: "decimal(15,2)", nullable: false),
                UntertypNr = table.Column<short>(type: "smallint", nullable: false),
                Votext = table.Column<string>(type: "nvarchar(30)", maxLength: 30, nullable: false),
                Hitext = table.Column<string>(type: "nvarchar(30)", maxLength: 30, nullable: false),
                FilterListe1 = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: false),
                FilterListe2 = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: false),
                FilterListe3 = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: false),
                FilterGroesse = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: false),
                FilterTeile = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: false),
                FilterExcel = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: false),
                FilterNet = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: false),
                FilterGewN = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: false),
                FilterGewB = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: false),
                FilterKzAla = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: false),
                FilterMaterial = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: false),
                FilterIdent = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: false),
                FilterZeile1 = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: false),
                FilterZeile2 = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: false),
                FilterZeile3 = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: false),
                FilterZeile4 = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: false),
                FilterZeile5 = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: false),
                FilterZeile6 = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: false),
                FilterZeile7 = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: false),
                BreiteArtikel = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: false),
                ErwFilter1 = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: false),
                ErwFilter2 = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: false),
                ErwFilter3 = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: false),
                ErwFilter4 = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: false),
                ErwFilter5 = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: false),
                ErwFilter6 = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: false),
                ErwFilter7 = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: false)
            },
            constraints: table =>
            {
                // The key named PK_Filterfelder covers only the generated ID. Nothing here makes
                // other columns unique, such as MandantID with Kluser and ReportNr, so duplicate
                // filter rows for the same client and user can be stored.
                table.PrimaryKey("PK_Filterfelder", x => x.ID);
                // With ReferentialAction.NoAction on both update and delete, SQL Server refuses to
                // delete a Mandanten row, or change its ID, while any Filterfelder row still
                // points to it. Those Filterfelder rows must be deleted or moved to another
                // MandantID first. Because MandantID is non-nullable, every Filterfelder row must
                // also reference an existing Mandanten ID when it is inserted.
                table.ForeignKey(
                    name: "FK_Filterfelder_Mandanten_MandantID",
                    column: x => x.MandantID,
                    principalTable: "Mandanten",
                    principalColumn: "ID",
                    principalSchema: "QBASE",
                    onUpdate: ReferentialAction.NoAction,
                    onDelete: ReferentialAction.NoAction);
            });
    }
}

/*
 * Extends the database schema in one migration step. It adds a nullable text column to
 * ProjektBase, then creates three identity-keyed tables that hang off existing tables through
 * foreign keys: Freizeitaktivität references Projektbase, BerufsdatenQualifikationen references
 * ZALLELIO.Berufsdaten, and Beziehungen references four QBASE tables. The operations run in the
 * order written, so every principal table has to be present beforehand. The three new tables do
 * not reference each other, so their order among themselves does not affect the keys.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(QlDataContext))]
    [Migration("20250103134155_InitialCreate")]
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is nullable and has no default, existing ProjektBase rows simply
            // get NULL, so the column can be added to a filled table without supplying values.
            migrationBuilder.AddColumn<string>(
                name: "QsysKOMP",
                table: "ProjektBase",
                type: "nvarchar(max)",
                nullable: true);

            // No schema is given, so the table is created in the connection's default schema,
            // unlike the QBASE and ZALLELIO principals. The principal tables must already exist when
            // Up runs, or creating the foreign keys fails.
            migrationBuilder.CreateTable(
                name: "Freizeitaktivität",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    QBASE = table.Column<int>(type: "int", nullable: true),
                    QBASE2 = table.Column<int>(type: "int", nullable: true),
                    QSYS = table.Column<int>(type: "int", nullable: true),
                    QSYS2 = table.Column<int>(type: "int", nullable: true),
                    QSYSOLD = table.Column<int>(type: "int", nullable: true),
                    QSYSOLD2 = table.Column<int>(type: "int", nullable: true),
                    QSYSKOMP = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ProjektID = table.Column<int>(type: "int", nullable: true)
                },
                constraints: table =>
                {
                    // With the identity annotation (seed 1, step 1), SQL Server generates the key:
                    // the first inserted row gets ID 1, the next gets 2, and inserts cannot set ID
                    // themselves unless IDENTITY_INSERT is switched on. The constraint names spell
                    // the table without the umlaut, so anything that later refers to them by name
                    // must use these exact spellings.
                    table.PrimaryKey("PK_Freizeitaktivitt", x => x.ID);
                    // No onDelete is given, so this key uses no action, and deleting a Projektbase
                    // row that is still referenced here fails. Because ProjektID is nullable, an
                    // activity can also exist with no project at all.
                    table.ForeignKey(
                        name: "FK_Freizeitaktivitt_Projektbase_ProjektID",
                        column: x => x.ProjektID,
                        principalTable: "Projektbase",
                        principalColumn: "ID");
                });

            // ErstelltVon, GeändertVon and ErstelltAm are non-nullable int columns without a
            // default, so every insert into this table has to supply all three along with
            // BerufsdatenTeilnehmerID.
            migrationBuilder.CreateTable(
                name: "BerufsdatenQualifikationen",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BerufsdatenTeilnehmerID = table.Column<int>(type: "int", nullable: false),
                    ErstelltVon = table.Column<int>(type: "int", nullable: false),
                    GeändertVon = table.Column<int>(type: "int", nullable: false),
                    QBASE = table.Column<int>(type: "int", nullable: true),
                    QBASE2 = table.Column<int>(type: "int", nullable: true),
                    QSYS = table.Column<int>(type: "int", nullable: true),
                    QSYS2 = table.Column<int>(type: "int", nullable: true),
                    QSYSOLD = table.Column<int>(type: "int", nullable: true),
                    QSYSOLD2 = table.Column<int>(type: "int", nullable: true),
                    QSYSKOMP = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ErstelltAm = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_BerufsdatenQualifikationen", x => x.ID);
                    // This key cascades, so deleting a participant's row in ZALLELIO.Berufsdaten
                    // removes all of its qualifications. SQL Server accepts TeilnehmerID as the
                    // principal only if it is that table's primary key or has a unique constraint.
                    table.ForeignKey(
                        name: "FK_BerufsdatenQualifikationen_Berufsdaten_BerufsdatenTeilnehmerID",
                        column: x => x.BerufsdatenTeilnehmerID,
                        principalSchema: "ZALLELIO",
                        principalTable: "Berufsdaten",
                        principalColumn: "TeilnehmerID",
                        onDelete: ReferentialAction.Cascade);
                });

            // Each row can link up to two persons, one case and two firms, and all of these links
            // are optional. Every row must still name its relationship type through the required
            // BeziehungsartID.
            migrationBuilder.CreateTable(
                name: "Beziehungen",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    Person1ID = table.Column<int>(type: "int", nullable: true),
                    Person2ID = table.Column<int>(type: "int", nullable: true),
                    FallID = table.Column<int>(type: "int", nullable: true),
                    Firma1ID = table.Column<int>(type: "int", nullable: true),
                    Firma2ID = table.Column<int>(type: "int", nullable: true),
                    ErstelltAm = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BeziehungsartID = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Beziehungen", x => x.ID);
                    // Deleting a row in QBASE.Beziehungsarten removes every relationship of that
                    // type. This is the only cascading key on the table.
                    table.ForeignKey(
                        name: "FK_Beziehungen_Beziehungsarten_BeziehungsartID",
                        column: x => x.BeziehungsartID,
                        principalSchema: "QBASE",
                        principalTable: "Beziehungsarten",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // Firma1ID and Firma2ID both point at FirmenBase with no action. A firm still
                    // named in either column cannot be deleted until those rows are removed or the
                    // column is set to NULL. Nothing in the schema stops both columns from holding
                    // the same firm ID.
                    table.ForeignKey(
                        name: "FK_Beziehungen_FirmenBase_Firma1ID",
                        column: x => x.Firma1ID,
                        principalSchema: "QBASE",
                        principalTable: "FirmenBase",
                        principalColumn: "ID");
                    table.ForeignKey(
                        name: "FK_Beziehungen_FirmenBase_Firma2ID",
                        column: x => x.Firma2ID,
                        principalSchema: "QBASE",
                        principalTable: "FirmenBase",
                        principalColumn: "ID");
                    // A case that is still referenced here blocks its own deletion. A row with a
                    // NULL FallID does not depend on any case.
                    table.ForeignKey(
                        name: "FK_Beziehungen_Fälle_FallID",
                        column: x => x.FallID,
                        principalSchema: "QBASE",
                        principalTable: "Fälle",
                        principalColumn: "ID");
                    // Person1ID and Person2ID follow the same rule as the firm pair. Either side
                    // may be NULL, and the schema does not check that the two differ, so a row can
                    // relate a person to itself.
                    table.ForeignKey(
                        name: "FK_Beziehungen_PersonenBase_Person1ID",
                        column: x => x.Person1ID,
                        principalSchema: "QBASE",
                        principalTable: "PersonenBase",
                        principalColumn: "ID");
                    table.ForeignKey(
                        name: "FK_Beziehungen_PersonenBase_Person2ID",
                        column: x => x.Person2ID,
                        principalSchema: "QBASE",
                        principalTable: "PersonenBase",
                        principalColumn: "ID");
                });
        }
    }
}

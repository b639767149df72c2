/*
 * Builds the Telefonjournal table as one step of an Entity Framework Core migration's Up method.
 * It defines an identity key, text columns with length limits, three flags and several integer
 * references. Three foreign keys point to tables in the QBASE schema, and each is set to cascade
 * on delete.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // No schema argument is passed, so the table is created in the default schema, while
            // its three referenced tables live in QBASE.
            migrationBuilder.CreateTable(
                name: "Telefonjournal",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    Datum = table.Column<DateTime>(type: "datetime2", nullable: true),
                    CreationTime = table.Column<DateTime>(type: "datetime2", nullable: true),
                    NUmmer = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: false),
                    TelCallType = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: false),
                    EmpfangenVon = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: false),
                    Ansprechpartner = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: false),
                    MandantID = table.Column<int>(type: "int", nullable: false),
                    isAbgeschlossen = table.Column<bool>(type: "bit", nullable: false),
                    isWichtig = table.Column<bool>(type: "bit", nullable: false),
                    isErledigt = table.Column<bool>(type: "bit", nullable: false),
                    PersonID = table.Column<int>(type: "int", nullable: true),
                    KontaktID = table.Column<int>(type: "int", nullable: true),
                    VzNutzerID = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // ID is both the primary key and a SQL Server identity with seed 1 and
                    // increment 1, so the first inserted row gets 1, the next 2, and so on.
                    table.PrimaryKey("PK_Telefonjournal", x => x.ID);
                    // KontaktID is nullable, so a row may have no company, and a null value is not
                    // checked. Deleting a FirmenBase row deletes every journal row that references
                    // it.
                    table.ForeignKey(
                        name: "FK_Telefonjournal_FirmenBase_KontaktID",
                        column: x => x.KontaktID,
                        principalSchema: "QBASE",
                        principalTable: "FirmenBase",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // MandantID is not nullable, so every row must point to an existing Mandanten
                    // row. Deleting that Mandant removes all its journal rows.
                    table.ForeignKey(
                        name: "FK_Telefonjournal_Mandanten_MandantID",
                        column: x => x.MandantID,
                        principalSchema: "QBASE",
                        principalTable: "Mandanten",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // PersonID is nullable like KontaktID. Deleting a PersonenBase row cascades to
                    // its journal rows.
                    table.ForeignKey(
                        name: "FK_Telefonjournal_PersonenBase_PersonID",
                        column: x => x.PersonID,
                        principalSchema: "QBASE",
                        principalTable: "PersonenBase",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}

/*
 * Builds the MandantenMitarbeiter table in the Up step of the InitialCreate migration. Each row
 * holds one employee's name, address and employment details. Through its keys, the row links to a
 * row in QBASE.Mandanten and shares its ID with a row in QBASE.PersonenBase. Those parent tables
 * must exist before this step runs, or the foreign keys cannot be created.
 */
#nullable disable

using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Priletra.life.data.Persistence;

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
            // ID has no identity setting, so the database generates no value for it and every
            // insert must supply one. Four string columns are capped at four characters through
            // both the column type and maxLength. MitarbeiterFestbis and MitarbeiterFestvon are
            // non-nullable, so an insert that leaves either empty fails.
            migrationBuilder.CreateTable(
                name: "MandantenMitarbeiter",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false),
                    MitarbeiterVorname = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    MitarbeiterNachname = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    MitarbeiterNamenszusatz = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    MitarbeiterStrasse = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    MitarbeiterStrasseZusatz = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    MitarbeiterPLZ = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    MitarbeiterOrt = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    MitarbeiterIstAktiv = table.Column<bool>(type: "bit", nullable: false),
                    MitarbeiterTatigbisAb = table.Column<DateTime>(type: "datetime2", nullable: true),
                    MitarbeiterAnstelltSeit = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    MitarbeiterFestvon = table.Column<DateTime>(type: "datetime2", nullable: false),
                    MitarbeiterFestbis = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                    MitarbeiterBeschaeftigtvon = table.Column<DateTime>(type: "datetime2", nullable: true),
                    MitarbeiterBeschaeftigtbis = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    MitarbeiterSchwerbehinert = table.Column<bool>(type: "bit", nullable: false),
                    MitarbeiterAusKuendigung = table.Column<DateTime>(type: "datetime2", nullable: true),
                    MitarbeiterAusSchlussAbrechnung = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    MitarbeiterAusTarifgruppe = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    MandantenId = table.Column<int>(type: "int", nullable: true),
                    Memo = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    // The primary key is declared on ID alone, so it is also the column that the
                    // PersonenBase foreign key below reuses.
                    table.PrimaryKey("PK_MandantenMitarbeiter", x => x.ID);
                    // MandantenId is nullable, so an employee row may belong to no Mandanten row.
                    // Rows that do reference one are deleted together with it, because the delete
                    // cascades.
                    table.ForeignKey(
                        name: "FK_MandantenMitarbeiter_Mandanten_MandantenId",
                        column: x => x.MandantenId,
                        principalTable: "Mandanten",
                        principalColumn: "ID",
                        principalSchema: "QBASE",
                        onDelete: ReferentialAction.Cascade);
                    // ID is both the primary key and a foreign key, which makes this a shared-key
                    // one-to-one link. An employee with ID 7 needs a PersonenBase row with ID 7,
                    // and deleting that person also deletes the employee row.
                    table.ForeignKey(
                        name: "FK_MandantenMitarbeiter_PersonenBase_ID",
                        column: x => x.ID,
                        principalTable: "PersonenBase",
                        principalColumn: "ID",
                        principalSchema: "QBASE",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}

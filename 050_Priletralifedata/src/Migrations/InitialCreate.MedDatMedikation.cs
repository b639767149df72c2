/*
 * Creates the MedDatMedikation table as part of the InitialCreate migration, which Entity
 * Framework Core runs through Up when the migration is applied. Each row is bound by foreign keys
 * to a row in EntryBase and to a row in MedDat, so removing either of those rows removes it too.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Priletra.life.data.Migrations {
    /// <inheritdoc />
    public partial class InitialCreate : Migration {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder) {
            // The table goes into the default schema, while both referenced tables sit in ZALLELIO
            // and must exist before this runs. Apart from the keys, Wirkstoff and WarningSet are
            // the only required columns.
            migrationBuilder.CreateTable(
                name: "MedDatMedikation",
                columns: table => new
                {
                    ID = table.Column<long>(type: "bigint", nullable: false),
                    CreatedDom = table.Column<DateTime>(type: "datetime2", nullable: true),
                    CreatedUser = table.Column<int>(type: "int", nullable: true),
                    Name = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                    DM = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BTM = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                    WarningSet = table.Column<bool>(type: "bit", nullable: false),
                    Dosierung = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                    Staerke = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                    Darreichungs_Formtyp = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                    Einheitentyp = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                    Wirkstoff = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: false),
                    ModifiedDom = table.Column<DateTime>(type: "datetime2", nullable: true),
                    ModifiedUser = table.Column<int>(type: "int", nullable: true),
                    MedDatTeilnehmerID = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table => {
                    // ID is the primary key but not an identity column, so each value must be
                    // supplied. The foreign key below requires it to be an existing EntryBase ID,
                    // which allows at most one row here per EntryBase row.
                    table.PrimaryKey("PK_MedDatMedikation", x => x.ID);
                    // With Cascade, deleting an EntryBase row also deletes the row here that
                    // shares its ID. With NoAction on update, changing a referenced EntryBase ID
                    // is rejected while a row here still uses it.
                    table.ForeignKey(
                        name: "FK_MedDatMedikation_EntryBase_ID",
                        column: x => x.ID,
                        principalTable: "EntryBase",
                        principalColumn: "ID",
                        principalSchema: "ZALLELIO",
                        onUpdate: ReferentialAction.NoAction,
                        onDelete: ReferentialAction.Cascade);
                    // Many rows can point at the same MedDat TeilnehmerID, and deleting that
                    // MedDat row deletes all of them. TeilnehmerID must be a primary or unique key
                    // of MedDat for this constraint to be created.
                    table.ForeignKey(
                        name: "FK_MedDatMedikation_MedDat_MedDatTeilnehmerID",
                        column: x => x.MedDatTeilnehmerID,
                        principalTable: "MedDat",
                        principalColumn: "TeilnehmerID",
                        principalSchema: "ZALLELIO",
                        onUpdate: ReferentialAction.NoAction,
                        onDelete: ReferentialAction.Cascade);
                });
            }
        }
}

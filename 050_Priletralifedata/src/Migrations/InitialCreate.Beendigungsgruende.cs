/*
 * Creates the Beendigungsgruende table in the InitialCreate migration's Up step. The table has an
 * identity key, a required MandantID, descriptive text, optional flags and codes, and the required
 * audit columns Benutzer and TS. Four foreign keys point to tables in the QBASE schema.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The identity annotation "1, 1" means seed 1 and increment 1, so the first inserted
            // row gets ID 1, the next 2, and so on. WertCode holds at most two characters, and
            // Beschreibung and Benutzer at most 256.
            migrationBuilder.CreateTable(
                name: "Beendigungsgruende",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    MandantID = table.Column<int>(type: "int", nullable: false),
                    Beschreibung = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: false),
                    StornoGrund = table.Column<bool>(type: "bit", nullable: true),
                    MitEU = table.Column<bool>(type: "bit", nullable: true),
                    WertCode = table.Column<string>(type: "nvarchar(2)", maxLength: 2, nullable: true),
                    TextStufe = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    AnzCC = table.Column<int>(type: "int", nullable: true),
                    AbschnittID = table.Column<int>(type: "int", nullable: true),
                    AuftragstypID = table.Column<int>(type: "int", nullable: true),
                    AuftragID = table.Column<int>(type: "int", nullable: true),
                    Benutzer = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: false),
                    TS = table.Column<DateTime>(type: "datetime2", nullable: false)
                },
                constraints: table =>
                {
                    // ID alone is the primary key, so it must be unique per row.
                    table.PrimaryKey("PK_Beendigungsgruende", x => x.ID);
                    // AbschnittID is nullable, so a row may have no AuftraegeStufen link. No
                    // onDelete is given, so the default NoAction applies and a referenced
                    // AuftraegeStufen row cannot be deleted while rows here point to it.
                    table.ForeignKey(
                        name: "FK_Beendigungsgruende_AuftraegeStufen_AbschnittID",
                        column: x => x.AbschnittID,
                        principalTable: "AuftraegeStufen",
                        principalColumn: "ID",
                        principalSchema: "QBASE");
                    // AuftragstypID is nullable and references AuftraegeTypen.ID with the same
                    // default delete behaviour.
                    table.ForeignKey(
                        name: "FK_Beendigungsgruende_AuftraegeTypen_AuftragstypID",
                        column: x => x.AuftragstypID,
                        principalTable: "AuftraegeTypen",
                        principalColumn: "ID",
                        principalSchema: "QBASE");
                    // AuftragID is nullable and references Auftraege.ID.
                    table.ForeignKey(
                        name: "FK_Beendigungsgruende_Auftraege_AuftragID",
                        column: x => x.AuftragID,
                        principalTable: "Auftraege",
                        principalColumn: "ID",
                        principalSchema: "QBASE");
                    // MandantID is not nullable, so every row must reference an existing Mandanten
                    // row.
                    table.ForeignKey(
                        name: "FK_Beendigungsgruende_Mandanten_MandantID",
                        column: x => x.MandantID,
                        principalTable: "Mandanten",
                        principalColumn: "ID",
                        principalSchema: "QBASE");
                });
        }
    }
}

/*
 * Creates the VitaCheckVorlagen table when this migration is applied. The table gets an identity
 * integer key, paired ...Am datetime2 and ...Mit nvarchar columns, bit flags, a version number and
 * a nullable MandantID. Up first lists the columns and then adds the constraints: a primary key on
 * ID, and a foreign key from MandantID to the ID column of Mandanten in the QBASE schema.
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
            // Columns with nullable: false need a value on every insert. The nvarchar(4) columns
            // reject strings longer than four characters, while AngelegtMit, as nvarchar(max), has
            // no length limit. SQL Server fills ID itself, starting at 1 and stepping by 1, so
            // inserts leave it out.
            migrationBuilder.CreateTable(
                name: "VitaCheckVorlagen",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    Versionsnummer = table.Column<int>(type: "int", nullable: true),
                    AngelegtAm = table.Column<DateTime>(type: "datetime2", nullable: false),
                    AngelegtMit = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Aktiv = table.Column<bool>(type: "bit", nullable: false),
                    Locked = table.Column<bool>(type: "bit", nullable: false),
                    ErstelltAm = table.Column<DateTime>(type: "datetime2", nullable: true),
                    ErstelltMit = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    BearbeitetAm = table.Column<DateTime>(type: "datetime2", nullable: false),
                    BearbeitetMit = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                    FreigegebenAm = table.Column<DateTime>(type: "datetime2", nullable: true),
                    FreigegebenMit = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    Veraendert = table.Column<bool>(type: "bit", nullable: false),
                    GesperrtAm = table.Column<DateTime>(type: "datetime2", nullable: true),
                    GesperrtMit = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    Fachbereich = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    MandantID = table.Column<int>(type: "int", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_VitaCheckVorlagen", x => x.ID);
                    // MandantID is nullable, so a row may have no Mandanten link at all. When it
                    // is set, it must match an existing Mandanten.ID in QBASE, or the insert or
                    // update fails.
                    table.ForeignKey(
                        name: "FK_VitaCheckVorlagen_Mandanten_MandantID",
                        column: x => x.MandantID,
                        principalSchema: "QBASE",
                        principalTable: "Mandanten",
                        principalColumn: "ID");
                });
        }
    }
}

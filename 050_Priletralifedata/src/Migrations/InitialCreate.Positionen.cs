/*
 * Builds the Positionen table as part of the InitialCreate migration's Up step, giving each row an
 * identity key and a required link to a row of QBASE.Mandanten. Applying the migration runs Up,
 * which issues one CREATE TABLE with the columns, primary key and foreign key defined below.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Priletra.life.data;

#nullable disable

namespace Priletra.life.data.Migrations;

/// <inheritdoc />
public partial class InitialCreate : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // The SqlServer identity annotation "1, 1" makes ID start at 1 and rise by 1 per insert.
        // AuflaufenderBeitrag3, 4 and 7 are the only required AuflaufenderBeitrag columns. The
        // nvarchar(4) columns hold at most four characters, so SQL Server rejects a longer value
        // rather than storing it.
        migrationBuilder.CreateTable(
            name: "Positionen",
            columns: table => new
            {
                ID = table.Column<int>(type: "int", nullable: false)
                    .Annotation("SqlServer:Identity", "1, 1"),
                Anlage = table.Column<string>(type: "nvarchar(max)", nullable: false),
                AnlageIstSaldo = table.Column<bool>(type: "bit", nullable: false),
                AuflaufenderBeitrag1 = table.Column<DateTime>(type: "datetime2", nullable: true),
                AuflaufenderBeitrag2 = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                AuflaufenderBeitrag3 = table.Column<DateTime>(type: "datetime2", nullable: false),
                AuflaufenderBeitrag4 = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                AuflaufenderBeitrag5 = table.Column<DateTime>(type: "datetime2", nullable: true),
                AuflaufenderBeitrag6 = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                AuflaufenderBeitrag7 = table.Column<bool>(type: "bit", nullable: false),
                AuflaufenderBeitrag8 = table.Column<DateTime>(type: "datetime2", nullable: true),
                AuflaufenderBeitrag9 = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                AutoeffektCode = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                Kategorie = table.Column<int>(type: "int", nullable: true),
                Klassifizierung = table.Column<string>(type: "nvarchar(max)", nullable: true),
                MandantID = table.Column<int>(type: "int", nullable: false)
            },
            constraints: table =>
            {
                // ID alone identifies a row, so no two Positionen share an ID.
                table.PrimaryKey("PK_Positionen", x => x.ID);
                // Every MandantID must match an existing QBASE.Mandanten ID, and that table must
                // exist when this runs. Deleting a Mandant also deletes all of its Positionen.
                table.ForeignKey(
                    name: "FK_Positionen_Mandanten_MandantID",
                    column: x => x.MandantID,
                    principalTable: "Mandanten",
                    principalColumn: "ID",
                    principalSchema: "QBASE",
                    onDelete: ReferentialAction.Cascade);
            });
    }
}

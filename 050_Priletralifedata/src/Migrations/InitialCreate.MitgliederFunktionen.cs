/*
 * Creates the MitgliederFunktionen table as part of the initial migration for QlDataContext. Each
 * row links a member in Mitglieder to a function in Funktionen for a time span, with an optional
 * remark and audit columns.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;
using Priletra.life.data.Persistence.Data;

#nullable disable

namespace Priletra.life.data.Migrations;

[DbContext(typeof(QlDataContext))]
[Migration("20250103134155_InitialCreate")]
public partial class InitialCreate : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Every column but Bemerkung is non-nullable, so each row needs a begin date, an end date,
        // and TimeStamp, UserID and AppID values.
        migrationBuilder.CreateTable(
            name: "MitgliederFunktionen",
            columns: table => new
            {
                ID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                MitgliedID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                FunktionID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                Funktionsbeginn = table.Column<DateTime>(type: "datetime2(7)", nullable: false),
                Funktionsende = table.Column<DateTime>(type: "datetime2(7)", nullable: false),
                Bemerkung = table.Column<string>(type: "nvarchar(MAX)", nullable: true),
                TimeStamp = table.Column<DateTime>(type: "datetime2(7)", nullable: false),
                UserID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                AppID = table.Column<Guid>(type: "uniqueidentifier", nullable: false)
            },
            constraints: table =>
            {
                // ID alone is the key, and no unique constraint on MitgliedID plus FunktionID is
                // set here, so one member may hold the same function in several rows, such as
                // separate terms.
                table.PrimaryKey("PK_MitgliederFunktionen", x => x.ID);
                // Deleting a row in QCLUB.Funktionen deletes every assignment of that function.
                table.ForeignKey(
                    name: "FK_MitgliederFunktionen_Funktionen_FunktionID",
                    column: x => x.FunktionID,
                    principalSchema: "QCLUB",
                    principalTable: "Funktionen",
                    principalColumn: "ID",
                    onDelete: ReferentialAction.Cascade);
                // Deleting a member likewise deletes all of that member's assignments, so no row
                // here outlives either side.
                table.ForeignKey(
                    name: "FK_MitgliederFunktionen_Mitglieder_MitgliedID",
                    column: x => x.MitgliedID,
                    principalSchema: "QCLUB",
                    principalTable: "Mitglieder",
                    principalColumn: "ID",
                    onDelete: ReferentialAction.Cascade);
            });
    }
}

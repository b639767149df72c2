/*
 * Creates the SQL Server table MietobjekteSperrzeiten as one step of an Entity Framework Core
 * migration, applied when Up runs against the QlDataContext database. Each row holds a label, date
 * and time-range columns, one bit flag per weekday, a weekday type and number, and change-tracking
 * fields, and may point to one row of QRENT.Mietobjekte.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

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
            // Every column except ID is nullable; the two default expressions only fill values
            // when an insert leaves the column out, so ID gets a server-generated sequential GUID
            // and AendDatum the current database time.
            migrationBuilder.CreateTable(
                name: "MietobjekteSperrzeiten",
                columns: table => new
                {
                    ID = table.Column<Guid>(type: "uniqueidentifier", nullable: false, defaultValueSql: "NEWSEQUENTIALID()"),
                    Bezeichnung = table.Column<string>(type: "nvarchar(255)", maxLength: 255, nullable: true),
                    Startdatum = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Enddatum = table.Column<DateTime>(type: "datetime2", nullable: true),
                    MietobjektRessourceID = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    ZeitraumStart = table.Column<DateTime>(type: "datetime2", nullable: true),
                    ZeitraumEnde = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Sonntag = table.Column<bool>(type: "bit", nullable: true),
                    Montag = table.Column<bool>(type: "bit", nullable: true),
                    Dienstag = table.Column<bool>(type: "bit", nullable: true),
                    Mittwoch = table.Column<bool>(type: "bit", nullable: true),
                    Donnerstag = table.Column<bool>(type: "bit", nullable: true),
                    Freitag = table.Column<bool>(type: "bit", nullable: true),
                    Samstag = table.Column<bool>(type: "bit", nullable: true),
                    WochentagsartBez = table.Column<string>(type: "nvarchar(10)", maxLength: 10, nullable: true),
                    WochentagsNummer = table.Column<int>(type: "int", nullable: true),
                    AendID = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    AendDatum = table.Column<DateTime>(type: "datetime2", nullable: true, defaultValueSql: "CURRENT_TIMESTAMP")
                },
                constraints: table =>
                {
                    // The primary key on ID relies on the NEWSEQUENTIALID() default so that
                    // inserts need not supply a key.
                    table.PrimaryKey("PK_MietobjekteSperrzeiten", x => x.ID);
                    // MietobjektRessourceID must match an existing RessourceID in
                    // QRENT.Mietobjekte unless it is null, which SQL Server does not check;
                    // deleting that Mietobjekte row also deletes every row here that refers to it.
                    table.ForeignKey(
                        name: "FK_MietobjekteSperrzeiten_Mietobjekte_MietobjektRessourceID",
                        column: x => x.MietobjektRessourceID,
                        principalTable: "Mietobjekte",
                        principalColumn: "RessourceID",
                        principalSchema: "QRENT",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}

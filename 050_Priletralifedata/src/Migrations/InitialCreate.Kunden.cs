/*
 * Builds the SQL Server table "Kunden" when Entity Framework Core applies this migration's Up
 * step, as one part of the partial InitialCreate migration. Each anonymous-object property in the
 * columns lambda becomes one column, and the constraints lambda then sets the key.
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
            // Id is an identity column seeded at 1 and stepping by 1, so the database assigns 1,
            // 2, 3 and so on. ErstelltId, ReferenzPartner, TempCardId, SchattenClearLock,
            // SessionsResetZeit, _UTicket and _uMonitorLockBool are not nullable, so every insert
            // must supply them. The nvarchar(4) columns reject longer text, so a five-character
            // value fails. ZustaendigText passes an explicit name, so the stored column name
            // differs from the property name.
            migrationBuilder.CreateTable(
                name: "Kunden",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    ErstelltId = table.Column<int>(type: "int", nullable: false),
                    Erstellt = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Geaendert = table.Column<DateTime>(type: "datetime2", nullable: true),
                    ReferenzPartner = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: false),
                    SchattenGedaechtnis = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Firma = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: true),
                    ZustaendigText = table.Column<string>(name: "Zust�ndigText", type: "nvarchar(200)", maxLength: 200, nullable: true),
                    TempUserId = table.Column<int>(type: "int", nullable: true),
                    TempCardId = table.Column<int>(type: "int", nullable: false),
                    SchattenClearLock = table.Column<bool>(type: "bit", nullable: false),
                    TempUserZeit = table.Column<DateTime>(type: "datetime2", nullable: true),
                    SchattenUpdated = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    SessionsResetZeit = table.Column<DateTime>(type: "datetime2", nullable: false),
                    _UTicket = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                    _UMonitorTicket = table.Column<DateTime>(type: "datetime2", nullable: true),
                    _UMonitorLock = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    _uMonitorLockBool = table.Column<bool>(type: "bit", nullable: false),
                    _UDatenTicket = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Q1 = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    MailTxtInfo = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    MailsGesendet = table.Column<int>(type: "int", nullable: true)
                },
                constraints: table =>
                {
                    // Makes the identity column Id the primary key under the constraint name
                    // PK_Kunden, so each row has a distinct, database-generated key.
                    table.PrimaryKey("PK_Kunden", x => x.Id);
                });
        }
    }
}

/*
 * Creates the Aktivierung table as part of the Up step of the InitialCreate migration, which EF
 * Core runs when the database is moved to this migration. No schema is given for the table, so it
 * goes into the connection's default schema, while its three foreign keys point to tables in the
 * QBASE schema, which must already exist when this statement runs. Column nullability decides
 * which links are optional: MandantID and TeilnahmeverlaufID are required, and PersonID may be
 * null.
 */
#nullable disable

using System;
using Microsoft.EntityFrameworkCore.Migrations;


#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Admin and Zertifikate are non-nullable bits with a database default of false, so
            // inserts that leave them out still succeed. String lengths map to nvarchar sizes:
            // MLogin holds up to 200 characters, PasswortEingabe up to 32, and UserId up to 450
            // (900 bytes).
            migrationBuilder.CreateTable(
                name: "Aktivierung",
                columns: table => new
                {
                    ID = table.Column<long>(type: "bigint", nullable: false),
                    PersonID = table.Column<int>(type: "int", nullable: true),
                    BasisID = table.Column<int>(type: "int", nullable: true),
                    TeilnahmeverlaufID = table.Column<int>(type: "int", nullable: false),
                    ControllID = table.Column<DateTime>(type: "datetime2", nullable: true),
                    AccGrpID = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Zertifikat1ID = table.Column<DateTime>(type: "datetime2", nullable: true),
                    UserLizenz1ID = table.Column<DateTime>(type: "datetime2", nullable: true),
                    UserLizenz2ID = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Assignment1ID = table.Column<DateTime>(type: "datetime2", nullable: true),
                    nameU = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Computer = table.Column<DateTime>(type: "datetime2", nullable: true),
                    CP = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Anmeldung = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Admin = table.Column<bool>(type: "bit", nullable: false, defaultValue: false),
                    MLogin = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: true),
                    Zertifikate = table.Column<bool>(type: "bit", nullable: false, defaultValue: false),
                    PasswortEingabe = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    gesamtLizenz1 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    gesamtLizenz2 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    MailDatum = table.Column<DateTime>(type: "datetime2", nullable: true),
                    MandantID = table.Column<int>(type: "int", nullable: false),
                    UserId = table.Column<string>(type: "nvarchar(450)", nullable: true)
                },
                constraints: table =>
                {
                    // ID alone forms the primary key. No identity annotation is set, so with a
                    // non-null column and no default, each insert must supply its own ID value.
                    table.PrimaryKey("PK_Aktivierung", x => x.ID);
                    // Deleting a Mandanten row cascades and removes every Aktivierung row that
                    // references it.
                    table.ForeignKey(
                        name: "FK_Aktivierung_Mandanten_MandantID",
                        column: x => x.MandantID,
                        principalTable: "Mandanten",
                        principalColumn: "ID",
                        principalSchema: "QBASE",
                        onDelete: ReferentialAction.Cascade);
                    // No onDelete is given, so EF Core uses NoAction, and SQL Server rejects
                    // deleting a PersonenBase row that is still referenced here. Rows whose
                    // PersonID is null are not checked.
                    table.ForeignKey(
                        name: "FK_Aktivierung_PersonenBase_PersonID",
                        column: x => x.PersonID,
                        principalTable: "PersonenBase",
                        principalColumn: "ID",
                        principalSchema: "QBASE");
                    // This key also uses NoAction. Because TeilnahmeverlaufID is non-nullable,
                    // every row must point at an existing Teilnahmeverlauf row.
                    table.ForeignKey(
                        name: "FK_Aktivierung_Teilnahmeverlauf_TeilnahmeverlaufID",
                        column: x => x.TeilnahmeverlaufID,
                        principalTable: "Teilnahmeverlauf",
                        principalColumn: "ID",
                        principalSchema: "QBASE");
                });
        }
    }
}

/*
 * Creates the VerträgeZuständigkeiten table in the initial EF Core migration. Each row shares its
 * ID with a ZustaendigkeitenBase row and can optionally point to a person in PersonenBase and to
 * one contract version in Verträge.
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
            // No schema is passed, so the table goes to the default schema rather than QBASE or
            // VALDELOR.
            migrationBuilder.CreateTable(
                name: "VerträgeZuständigkeiten",
                columns: table => new
                {
                    ID = table.Column<long>(type: "bigint", nullable: false),
                    PersonID = table.Column<long>(type: "bigint", nullable: true),
                    VertragVertragsNr = table.Column<int>(type: "int", nullable: true),
                    VertragVersion = table.Column<int>(type: "int", nullable: true)
                },
                constraints: table =>
                {
                    // ID is not generated; it must equal an existing ZustaendigkeitenBase ID,
                    // enforced by the last foreign key.
                    table.PrimaryKey("PK_VerträgeZuständigkeiten", x => x.ID);
                    // Without onDelete, a person still referenced here cannot be deleted; a null
                    // PersonID skips the check.
                    table.ForeignKey(
                        name: "FK_VerträgeZuständigkeiten_PersonenBase_PersonID",
                        column: x => x.PersonID,
                        principalSchema: "QBASE",
                        principalTable: "PersonenBase",
                        principalColumn: "ID");
                    // Both columns together must match one Verträge row, e.g. (1001, 2); deleting
                    // that contract version deletes these rows.
                    table.ForeignKey(
                        name: "FK_VerträgeZuständigkeiten_Verträge_VertragVertragsNr_VertragVersion",
                        columns: x => new { x.VertragVertragsNr, x.VertragVersion },
                        principalSchema: "VALDELOR",
                        principalTable: "Verträge",
                        principalColumns: new[] { "VertragsNr", "Version" },
                        onDelete: ReferentialAction.Cascade);
                    // Deleting the base row removes this row too, keeping the two tables
                    // one-to-one.
                    table.ForeignKey(
                        name: "FK_VerträgeZuständigkeiten_ZustaendigkeitenBase_ID",
                        column: x => x.ID,
                        principalSchema: "QBASE",
                        principalTable: "ZustaendigkeitenBase",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}

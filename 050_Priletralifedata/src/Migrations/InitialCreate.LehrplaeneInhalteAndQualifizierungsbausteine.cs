/*
 * Creates two tables for QlDataContext, both linked to the Lehrpläne table in the ZALLELIO schema.
 * LehrpläneInhalte rows pair a Lehrplan with a Kompetenz and carry an optional rank, flag,
 * timestamps and note. LehrpläneQualifizierungsbausteine holds at most one QNumber per Lehrplan.
 * The two CreateTable calls do not depend on each other, but their foreign keys need the ZALLELIO
 * principal tables to exist when Up runs.
 */
namespace Priletra.life.data.Migrations;

using System;
using Microsoft.EntityFrameworkCore.Migrations;

/// <inheritdoc />
[global::Microsoft.EntityFrameworkCore.Infrastructure.DbContextAttribute(typeof(global::Priletra.life.data.Persistence.QlDataContext))]
[global::Microsoft.EntityFrameworkCore.Migrations.MigrationAttribute("20250103134155_InitialCreate")]
public partial class InitialCreate : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
         // No schema is passed, so this table goes to the default schema while its principal
         // tables live in ZALLELIO.
         migrationBuilder.CreateTable(
                    name: "LehrpläneInhalte",
                    columns: table => new
            {
                ID = table.Column<int>(type: "int", nullable: false)
                    .Annotation("SqlServer:Identity", "1, 1"),
                LehrplanID = table.Column<int>(type: "int", nullable: false),
                KompetenzID = table.Column<int>(type: "int", nullable: false),
                RANG = table.Column<int>(type: "int", nullable: true),
                BBedarf = table.Column<bool>(type: "bit", nullable: true),
                CreationTimestamp = table.Column<DateTime>(type: "datetime", nullable: true),
                ChangeTimestamp = table.Column<DateTime>(type: "datetime", nullable: true),
                INFO = table.Column<string>(type: "nvarchar(250)", maxLength: 250, nullable: true)
            },
                    constraints: table =>
            {
                // ID is an identity column seeded at 1 with step 1, so the database numbers new
                // rows 1, 2, 3 and inserts normally leave it unset.
                table.PrimaryKey("PK_LehrpläneInhalte", x => x.ID);
                // With no onDelete given, this key uses no action, so the database rejects
                // deleting a Kompetenz that rows here still reference until those rows are
                // removed.
                table.ForeignKey(
                            name: "FK_LehrpläneInhalte_Kompetenzen_KompetenzID",
                            column: x => x.KompetenzID,
                            principalSchema: "ZALLELIO",
                            principalTable: "Kompetenzen",
                            principalColumn: "ID");
                // Deleting a Lehrplan makes the database delete all of its content rows too.
                table.ForeignKey(
                            name: "FK_LehrpläneInhalte_Lehrpläne_LehrplanID",
                            column: x => x.LehrplanID,
                            principalSchema: "ZALLELIO",
                            principalTable: "Lehrpläne",
                            principalColumn: "ID",
                            onDelete: ReferentialAction.Cascade);
            });

        
            migrationBuilder.CreateTable(
                name: "LehrpläneQualifizierungsbausteine",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false),
                    QNumber = table.Column<string>(type: "nvarchar(250)", maxLength: 250, nullable: true)
                },
                constraints: table =>
                {
                    // This ID is not an identity, so the caller supplies it, and it must match an
                    // existing Lehrplan ID.
                    table.PrimaryKey("PK_LehrpläneQualifizierungsbausteine", x => x.ID);
                    // The key column is also the foreign key, so each Lehrplan has at most one row
                    // here (Lehrplan 7 maps to row 7), and cascade delete removes that row with
                    // its Lehrplan.
                    table.ForeignKey(
                        name: "FK_LehrpläneQualifizierungsbausteine_Lehrpläne_ID",
                        column: x => x.ID,
                        principalSchema: "ZALLELIO",
                        principalTable: "Lehrpläne",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
    }
}

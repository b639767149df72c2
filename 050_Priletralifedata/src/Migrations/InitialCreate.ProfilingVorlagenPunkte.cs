using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Priletra.life.data.Model;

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
            // Creates the line-item table for profiling templates. Every column but ID is
            // nullable, so rows may exist with no template, points or flags set. No schema is
            // named here, so the table goes to the default schema, while the referenced template
            // table lives in the ZALLELIO schema.
            migrationBuilder.CreateTable(
                name: "ProfilingVorlagenPunkte",
                columns: table => new
                {
                    ID = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    VorlageID = table.Column<long>(type: "bigint", nullable: true),
                    Skill = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BestandAlt = table.Column<bool>(type: "bit", nullable: true),
                    GeltungBis = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Hinweisschlüsseln = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Hinweistext = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ICD = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ICDVorgabe = table.Column<int>(type: "int", nullable: true),
                    IstICD = table.Column<bool>(type: "bit", nullable: true),
                    IstMehrgewichtungErlaubt = table.Column<bool>(type: "bit", nullable: true),
                    IstNFAParameter = table.Column<bool>(type: "bit", nullable: true),
                    Mehrgewichtung = table.Column<bool>(type: "bit", nullable: true),
                    MODParameter = table.Column<long>(type: "bigint", nullable: true),
                    ORGParameter = table.Column<long>(type: "bigint", nullable: true),
                    Punkte = table.Column<int>(type: "int", nullable: true),
                    ZALLELIO = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Schlüssl = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    SichtHelper = table.Column<bool>(type: "bit", nullable: true),
                    SichtHOP = table.Column<bool>(type: "bit", nullable: true),
                    SichtMOD = table.Column<bool>(type: "bit", nullable: true),
                    SichtORG = table.Column<bool>(type: "bit", nullable: true),
                    SpeziellesHelper = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    StoreTime = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Text = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    VorgabenMask = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    VorlageTyp = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    WeitereFelder = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    // ID is an identity column starting at 1 and stepping by 1, so the database
                    // assigns it and inserts must not supply a value.
                    table.PrimaryKey("PK_ProfilingVorlagenPunkte", x => x.ID);
                    // VorlageID is nullable, so an item may reference no template. Deleting a
                    // template in ZALLELIO.ProfilingVorlagen deletes all its items through the
                    // cascade. This migration does not create the template table, so it must
                    // already exist when this step runs, or the foreign key will fail.
                    table.ForeignKey(
                        name: "FK_ProfilingVorlagenPunkte_ProfilingVorlagen_VorlageID",
                        column: x => x.VorlageID,
                        principalSchema: "ZALLELIO",
                        principalTable: "ProfilingVorlagen",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}

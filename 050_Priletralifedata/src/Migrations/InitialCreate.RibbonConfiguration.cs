/*
 * Creates the RibbonConfiguration table as an Entity Framework Core migration step, with an
 * identity key and a link to a Mandanten row in the QBASE schema; no schema is named for the new
 * table itself.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using System;

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(QlDataContext))]
    [Migration("20250103134155_InitialCreate")]
    public partial class InitialCreate: Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <inheritdoc />
        protected override void Up(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // ID is an identity column seeded at 1 and incremented by 1, so inserts must not
            // supply it; the two smalldatetime columns are nullable and store only minute
            // precision.
            migrationBuilder.CreateTable(
                name: "RibbonConfiguration",
                columns: table => new
                {
                    ID = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    UserDefinedName = table.Column<string>(type: "nvarchar(max)", maxLength: 128, nullable: false),
                    QBASE = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                    QMODIFIED = table.Column<DateTime>(type: "smalldatetime", nullable: true),
                    QCREATED = table.Column<DateTime>(type: "smalldatetime", nullable: true),
                    CreateUID = table.Column<string>(type: "nvarchar(64)", maxLength: 64, nullable: false),
                    MandantID = table.Column<int>(type: "int", nullable: false),
                    ConfigXML = table.Column<string>(type: "nvarchar(max)", maxLength: 128, nullable: false),
                    CaseSensitive = table.Column<int>(type: "int", maxLength: 10, nullable: false)
                },
                constraints: table =>
                {
                    // Every row is identified by its generated ID.
                    table.PrimaryKey("PK_RibbonConfiguration", x => x.ID);
                    // With NoAction on update and delete, removing or rekeying a referenced
                    // Mandanten row fails with a constraint error instead of cascading, and
                    // QBASE.Mandanten must already exist when this runs.
                    table.ForeignKey(
                        name: "FK_RibbonConfiguration_Mandanten_MandantID",
                        column: x => x.MandantID,
                        principalTable: "Mandanten",
                        principalColumn: "ID",
                        principalSchema: "QBASE",
                        onUpdate: ReferentialAction.NoAction,
                        onDelete: ReferentialAction.NoAction);
                });
        }
    }
}
